/*
 * Loops a 256-scale wild animation whose atlas is named by InitRewardAnim, which must run before
 * Start. Start reuses a cached atlas or builds one from the mission pack texture and WildAtlas256.
 * If neither yields an atlas, nothing plays.
 */
using UnityEngine;

public class RewardAnim256_pre : ViewBase {
	
	public UISprite WildSpr;
	public UIAtlas WildAtlas256;
	private int m_AnimMaxCount = 16; 
	private string m_AnimName = string.Empty;
	private bool m_PlayAnim = false;
	private AnimHandle m_SpeedUpAnim = new AnimHandle();
	private int m_AnimCount = 0;
	
	public void InitRewardAnim(string AnimName)
	{
		m_AnimName = AnimName;
	}
	
	void Start () 
	{
		safeUseDB();
		UIAtlas mAnim = m_ControlMgr.m_AtlasMgr.F_IsResInResDic(m_AnimName);
		if(mAnim == null)
		{
			string pack = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
			Texture2D m_imgAnimRes = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(pack, m_AnimName);	
			if(m_imgAnimRes != null)
			{
				mAnim = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(m_imgAnimRes,m_AnimName,WildAtlas256,"line");
			}
		}
		if(mAnim != null)
		{
			WildSpr.atlas = mAnim;
			WildSpr.spriteName = "01";
			m_SpeedUpAnim.F_AddAnimAtlas(WildSpr.atlas);
			m_SpeedUpAnim.F_SetPlayAnimObj(WildSpr);
			m_SpeedUpAnim.AnimPlaySpeed = 7;
			WildSpr.transform.localScale = new Vector3(256.0f,256.0f,1.0f);
			m_PlayAnim = true;
			WildSpr.enabled = true;
			if(!m_SpeedUpAnim.IsPlayingAnim)
			{
				m_AnimCount = 0;
				m_SpeedUpAnim.F_StartPlayAnim(true, true, gameObject, "PlayAnimLastFrame");
			}
		}
	}
	void Update () 
	{
		// Frames advance only once Start has found an atlas.
		if(m_PlayAnim)
		{
			m_SpeedUpAnim.F_Update();
		}
	}
	
	/// <summary>
	/// Counts calls to the callback registered with the AnimHandle. On the 16th call, F_PlayAnimEnd
	/// resets the count and restarts the animation, so playback keeps looping.
	/// </summary>
	void PlayAnimLastFrame()
	{
		m_AnimCount++;
		if(m_AnimCount >= m_AnimMaxCount)
		{
			F_PlayAnimEnd();
		}
	}
	
	public void F_PlayAnimEnd()
	{
		m_AnimCount = 0;
		m_SpeedUpAnim.F_StopPlayAnim();
		m_SpeedUpAnim.F_StartPlayAnim(true, true, gameObject, "PlayAnimLastFrame");
	}
}
