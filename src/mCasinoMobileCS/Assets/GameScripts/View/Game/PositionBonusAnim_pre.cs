/*
 * Plays the mission's PositionBonus animation once at 256x256, then destroys itself and releases
 * the atlas resources registered under that name. Start builds the atlas and starts AnimHandle,
 * and Update advances it. The 16th PlayAnimLastFrame callback ends the run.
 */
using UnityEngine;

public class PositionBonusAnim_pre : ViewBase {
	
	public UISprite WildSpr;
	public UIAtlas WildAtlas;
	private bool m_PlayAnim = false;
	
	private int m_AnimCount = 0;
	private int m_AnimMaxCount = 16;
	private AnimHandle m_SpeedUpAnim = new AnimHandle ();
	
	void Start () {
		safeUseDB();
		
		string TargetStr = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		string AnimString = "PositionBonus";  
		
		Texture2D ImageIndex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(TargetStr, AnimString);
		UIAtlas NewAtlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(ImageIndex, AnimString, WildAtlas, "PositionBonus");
		WildSpr.transform.localScale = new Vector3(256, 256, 1);
		WildSpr.atlas = NewAtlas;
		WildSpr.spriteName = "01";
		
		m_SpeedUpAnim.F_AddAnimAtlas(WildSpr.atlas);
		m_SpeedUpAnim.F_SetPlayAnimObj(WildSpr);
		m_SpeedUpAnim.AnimPlaySpeed = 8;
	
		m_PlayAnim = true;
		WildSpr.enabled = true;
		
		if(!m_SpeedUpAnim.IsPlayingAnim) {
		  m_AnimCount = 0;
		  m_SpeedUpAnim.F_StartPlayAnim(true, true, gameObject, "PlayAnimLastFrame");	
		}

	}
	
	void Update () {
		if(m_PlayAnim){ 
		  m_SpeedUpAnim.F_Update();
		}
	}
	
	void PlayAnimLastFrame() {
		m_AnimCount ++;
		if(m_AnimCount >= m_AnimMaxCount){
		  F_PlayAnimEnd();
		}
	}
	
	public void F_PlayAnimEnd () {
		m_AnimCount= 0;
		m_SpeedUpAnim.F_StopPlayAnim();
		// Destroy takes effect only at the end of the frame, so the release below still runs on
		// this instance.
		Destroy(gameObject);
		
		m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("PositionBonus", false);
	}

}
