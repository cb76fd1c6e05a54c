/*
 * Plays a 256x256 symbol animation chosen by icon index, then loops or destroys itself.
 * InitICONAnim sets the index and the end mode before Start. Start builds the atlas and starts
 * AnimHandle, and Update advances it. After 16 PlayAnimLastFrame callbacks, F_PlayAnimEnd runs.
 */
using UnityEngine;

public class ICONAnim_pre : ViewBase {
	
	public UISprite WildSpr;
	public UIAtlas[] WildAtlasList;
	private bool m_PlayAnim = false;
	
	private int m_AnimCount = 0;
	private int m_AnimMaxCount = 16;
	private AnimHandle m_SpeedUpAnim = new AnimHandle ();
	private int m_IconIndex;
	private int m_EndType;
	
	public void InitICONAnim(int index, int EndType) {
		m_IconIndex= index;
		m_EndType = EndType;
	}

	void Start () {
		safeUseDB();
		
		string TargetStr = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		string AnimString = string.Empty;
		int AtlasIndex = 0;
		// Index 8 uses atlas slot 0 and index 9 uses slot 1. Index 13 uses the scatter animation
		// in slot 3, and any other index uses the wild animation in slot 2, so WildAtlasList needs
		// four entries.
		if (m_IconIndex == 8) {
			AnimString = "icon_8_Anim"; 
			AtlasIndex = 0;
		} else if (m_IconIndex == 9) {
			AnimString = "icon_9_Anim"; 
			AtlasIndex = 1;
		} else if (m_IconIndex == 13) {
			AnimString = "ScatterAnim";
			AtlasIndex = 3;
		} else {
			AnimString = "WildAnim";
			AtlasIndex = 2;
		}
		
		Texture2D ImageIndex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(TargetStr, AnimString);
		// The ICONAnim prefix keeps this atlas name apart from the unprefixed name FreeBetAnim_pre
		// builds from the same icon textures.
		UIAtlas NewAtlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(ImageIndex, "ICONAnim" + AnimString, WildAtlasList[AtlasIndex], "IconWild");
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
		if(m_EndType == 1){
		  m_SpeedUpAnim.F_StartPlayAnim(true, true, gameObject, "PlayAnimLastFrame");
		} else {
		  Destroy(gameObject);
		}
	}

}
