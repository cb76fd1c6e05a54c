/*
 * Shows a speed-up highlight over one reel, either as a sprite animation built from a mission
 * texture or as an instantiated effect prefab. F_Init picks the mode once and records it in
 * m_IfPlayEff; F_StartAnim and F_StopAnim then show or hide whichever was prepared. In sprite mode
 * the handle calls back PlayAnimLastFrame, which counts callbacks and restarts playback through
 * F_PlayAnimEnd after m_AnimMaxCount of them, while Update steps the handle only while m_PlayAnim
 * is set.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpeedUpAnim_pre : ViewBase
{
    //Inspector赋值
    public UIAtlas m_speedUpAtlas;
    public UISprite SpecAnimImg;

    //私有变量
    private AnimHandle m_SpeedUpAnim = new AnimHandle();
    private Vector3 m_IconPos;

    private bool m_PlayAnim;

    private int m_AnimMaxCount = 15;
	private int m_AnimCount;

    public List<GameObject> SpeedEffList;

	private bool m_IfPlayEff;
	private GameObject tempEff;

    public void F_Init(int rowNum)
    {
		safeUseDB();

		// A non-empty V_SpeedUpType forces the prefab mode; otherwise the prefab is the fallback
		// when the texture is missing from the mission pack.
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpType != string.Empty)
		{
			m_IfPlayEff = true;
		}
		else
		{
			string animName = m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName;
			
			var specAnimAtlas = InitWildAnimRes(animName, m_speedUpAtlas);

			if (specAnimAtlas == null)
			{
				m_IfPlayEff = true;
			}
			else
			{
				int iconEachRowCount = m_ControlMgr.m_DBMgr.m_slotsDB.V_IconEachRow[rowNum];
				int chooseIcon = m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconEachRow[rowNum];
				
				//获取中心点偏移
				int chooseHalfHight = (int)(((float)iconEachRowCount - 1f) / 2 * m_ControlMgr.m_DBMgr.m_slotsDB.V_RowPexW);
				
				Vector3 midPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(chooseIcon);
				//实际的位置
				float pos2 = midPos.y + chooseHalfHight;
				
				SpecAnimImg.transform.localPosition = new Vector3(midPos.x, pos2, -0.5f);
								
				SpecAnimImg.atlas = InitWildAnimRes(animName, m_speedUpAtlas);
				SpecAnimImg.spriteName = "01";
				SpecAnimImg.MakePixelPerfect();
				
				
				m_SpeedUpAnim.F_AddAnimAtlas(SpecAnimImg.atlas);
				m_SpeedUpAnim.F_SetPlayAnimObj(SpecAnimImg);													
				
				m_SpeedUpAnim.AnimPlaySpeed = 15;
			}
		}

		if (m_IfPlayEff)
		{
			if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpType != string.Empty)
			{
				// V_SpeedUpType is a 1-based index into SpeedEffList, so "1" picks the first
				// prefab; a non-numeric value makes int.Parse throw, and a value past the list's
				// size throws on the index.
				int effIndex = int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpType);

				tempEff = (GameObject)Instantiate(SpeedEffList[effIndex - 1]);
			}
			else
			{
				tempEff = (GameObject)Instantiate(SpeedEffList[0]);
			}
			
			int chooseIcon = m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconEachRow[rowNum];
			
			m_IconPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(chooseIcon);
			
			tempEff.name = "SpeedEff";
			tempEff.transform.parent = this.transform;

			// On the 3-4-5-4-3 panel the effect is squashed and raised on shorter reels: rows 0
			// and 4 use y-scale 0.6 at y 20, rows 1 and 3 use 0.8 at y 10, row 2 and any other row
			// full size at y 0.
			if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.ThreeFourFiveFourThree)
			{
				switch (rowNum)
				{
				case 0:
					tempEff.transform.localScale = new Vector3(1, 0.6f, 1);
					tempEff.transform.localPosition = new Vector3(m_IconPos.x, 20, -20);
					break;

				case 1:
					tempEff.transform.localScale = new Vector3(1, 0.8f, 1);
					tempEff.transform.localPosition = new Vector3(m_IconPos.x, 10, -20);
					break;
				
				case 2:
					tempEff.transform.localScale = new Vector3(1, 1, 1);
					tempEff.transform.localPosition = new Vector3(m_IconPos.x, 0, -20);
					break;

				case 3:
					tempEff.transform.localScale = new Vector3(1, 0.8f, 1);
					tempEff.transform.localPosition = new Vector3(m_IconPos.x, 10, -20);
					break;

				case 4:
					tempEff.transform.localScale = new Vector3(1, 0.6f, 1);
					tempEff.transform.localPosition = new Vector3(m_IconPos.x, 20, -20);
						break;

				default:
					tempEff.transform.localScale = new Vector3(1, 1, 1);
					tempEff.transform.localPosition = new Vector3(m_IconPos.x, 0, -20);
					break;
				}

				
			}
			else
			{
				tempEff.transform.localScale = new Vector3(1, 1, 1);
				tempEff.transform.localPosition = new Vector3(m_IconPos.x, 0, -20);


            }

			// The effect stays hidden until F_StartAnim activates it.
			tempEff.SetActive(false);
		}
    }

	public void F_StartAnim()
	{
		if (m_IfPlayEff)
		{
			if (!tempEff.gameObject.activeSelf)
			{
				tempEff.gameObject.SetActive(true);
			}
		}
		else
		{
			// Starts only when idle, so repeated calls do not reset a running animation.
			if (!m_SpeedUpAnim.IsPlayingAnim)
			{
				m_PlayAnim = true;
				SpecAnimImg.enabled = true;
				
				m_SpeedUpAnim.F_StartPlayAnim(true, true, this.gameObject, "PlayAnimLastFrame");
			}
		}
	}

	public void F_StopAnim()
	{
		if (m_IfPlayEff)
		{
			tempEff.gameObject.SetActive(false);
		}
		else
		{
			m_PlayAnim = false;
			SpecAnimImg.enabled = false;
			
			m_SpeedUpAnim.F_StopPlayAnim();
		}
	}

	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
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
			// Returning null here is what makes F_Init fall back to the prefab effect.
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

		// With the limit of 15, the fifteenth callback restarts playback and resets the count to
		// 0, so the animation loops until F_StopAnim.
		if (m_AnimCount >= m_AnimMaxCount)
		{
			F_PlayAnimEnd();
		}
	}

	public void F_PlayAnimEnd()
	{
		m_AnimCount = 0;
		m_SpeedUpAnim.F_StopPlayAnim();
		m_SpeedUpAnim.F_StartPlayAnim(true, true, this.gameObject, "PlayAnimLastFrame");
	}
	#endregion
}
