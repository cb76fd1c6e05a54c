/*
 * Plays a short speed-up animation at one board position after a brief delay, hiding it after a
 * fixed number of playback callbacks. F_Init chooses the resource by type and database flags and
 * prepares the sprite. StartAnim switches between the gold and normal resource for the position,
 * moves the sprite there and arms the delay. Update waits out the delay, starts the AnimHandle,
 * then steps it every frame.
 */
using System;
using System.Linq;
using UnityEngine;

public class firstSpeedUpAnim_pre : ViewBase
{
    //Inspector赋值
    public UIAtlas m_speedUpAtlas;

	public UIAtlas m_speedUpAtlas2;

    public UISprite SpecAnimImg;

    //私有变量
    private AnimHandle m_SpeedUpAnim = new AnimHandle();

	private Vector3 m_IconPos;

    private bool m_PlayAnim;

	private int m_AnimMaxCount = 7;
	private int m_AnimCount;

	private bool m_DelayPlayAnim;

	private float m_DelayPlayAnimTime = 0.2f;
	private float m_DelayPlayAnimGo;

    public void F_Init(int type = 0)
    {
		string animName = string.Empty;
		// Type 0 uses V_FirstSpeedUpAnimName, 1 uses V_FirstSpeedUpAnimName2, and any other value
		// the first name with Free appended.
		if (type == 0)
		{
			animName = m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstSpeedUpAnimName;
		}
		else if (type == 1)
		{
			animName = m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstSpeedUpAnimName2;
		}
		else
		{
			animName = m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstSpeedUpAnimName;
			animName += "Free";
		}

		UIAtlas specAnimAtlas = null;
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstSpeedUpAnimNameNew != string.Empty)
		{
			m_SpeedUpAnim.AnimPlaySpeed = 12;
			specAnimAtlas = InitWildAnimRes(animName, m_speedUpAtlas2);
			m_AnimMaxCount = 11;
		}
		else
		{
			m_SpeedUpAnim.AnimPlaySpeed = 8;
			specAnimAtlas = InitWildAnimRes(animName, m_speedUpAtlas);
			m_AnimMaxCount = 7;
		}
		


		// With no texture found, the method returns before the sprite gets an atlas, so no
		// animation is set up.
		if (specAnimAtlas == null)
		{
			return;
		}

		safeUseDB();
		
		SpecAnimImg.atlas = InitWildAnimRes(animName, m_speedUpAtlas);
		SpecAnimImg.spriteName = "01";
		SpecAnimImg.MakePixelPerfect();

		m_SpeedUpAnim.F_AddAnimAtlas(SpecAnimImg.atlas);
		m_SpeedUpAnim.F_SetPlayAnimObj(SpecAnimImg);    
	}

	public void StartAnim(int PosNum)
	{
		// Positions listed in GoldSelectIcon switch to firstSpeedUpGold; a later position not in
		// the list switches a gold sprite back to firstSpeedUp. Both set speed 12 and a limit of
		// 11 callbacks.
		if (m_ControlMgr.m_DBMgr.m_slotsDB.GoldSelectIcon.Contains(PosNum.ToString()))
		{
			m_SpeedUpAnim.F_ReSet();
			m_SpeedUpAnim.AnimPlaySpeed = 12;
			m_AnimMaxCount = 11;
			SpecAnimImg.atlas = InitWildAnimRes("firstSpeedUpGold", m_speedUpAtlas);
			SpecAnimImg.spriteName = "01";
			SpecAnimImg.MakePixelPerfect();
			
			m_SpeedUpAnim.F_AddAnimAtlas(SpecAnimImg.atlas);
			m_SpeedUpAnim.F_SetPlayAnimObj(SpecAnimImg);
		}
		else if (SpecAnimImg.atlas.name == "firstSpeedUpGold")
		{
			m_SpeedUpAnim.F_ReSet();
			m_SpeedUpAnim.AnimPlaySpeed = 12;
			m_AnimMaxCount = 11;
			SpecAnimImg.atlas = InitWildAnimRes("firstSpeedUp", m_speedUpAtlas);
			SpecAnimImg.spriteName = "01";
			SpecAnimImg.MakePixelPerfect();
			
			m_SpeedUpAnim.F_AddAnimAtlas(SpecAnimImg.atlas);
			m_SpeedUpAnim.F_SetPlayAnimObj(SpecAnimImg);
		}

		Vector3 Pos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(PosNum);
		SpecAnimImg.transform.localPosition = new Vector3(Pos.x, Pos.y, -10f);

		// A call before the delay ends restarts the wait; a call while playing stops and restarts
		// the animation once the new delay ends.
		m_DelayPlayAnimGo = 0f;
		m_DelayPlayAnim = true;
	}

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
		if (m_DelayPlayAnim)
		{
			m_DelayPlayAnimGo += UnityEngine.Time.deltaTime;
			
			// At a steady 60 frames per second deltaTime is about 0.0167, so the strict comparison
			// with 0.2 seconds starts playback after about 12 frames.
			if (m_DelayPlayAnimGo > m_DelayPlayAnimTime)
			{
				m_DelayPlayAnim = false;
				m_PlayAnim = true;
				SpecAnimImg.enabled = true;
				
				m_AnimCount = 0;
				m_SpeedUpAnim.F_StopPlayAnim();
				m_SpeedUpAnim.F_StartPlayAnim(true, true, this.gameObject, "PlayAnimLastFrame");
			}		
		}

        if (m_PlayAnim)
            m_SpeedUpAnim.F_Update();
    }

	#region
	UIAtlas InitWildAnimRes(string resName, UIAtlas modelAtlas)
	{
		UIAtlas atlas = m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);
		if (atlas == null)
		{
			string spinMissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
			
			var asset = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(spinMissionName, resName);
			if (asset == null)
			{
				return null;
			}
			
			atlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(asset, resName, modelAtlas, string.Empty);
		}
		
		return atlas;
	}

	void PlayAnimLastFrame()
	{
		m_AnimCount++;
		
		// After m_AnimMaxCount callbacks (7 or 11) the animation is stopped and the sprite hidden;
		// m_PlayAnim stays true, so Update keeps stepping the stopped handle.
		if (m_AnimCount >= m_AnimMaxCount)
		{
			F_PlayAnimEnd();
		}
	}
	
	void F_PlayAnimEnd()
	{
		m_AnimCount = 0;
		m_SpeedUpAnim.F_StopPlayAnim();

		SpecAnimImg.enabled = false;
	}
#endregion


}
