/*
 * Plays a tall wild-symbol frame animation from the current mission's resource pack, then loops or
 * removes itself. InitBigRankWildAnim sets the end mode before Start. Start picks a 256- or
 * 184-wide atlas, starts AnimHandle with PlayAnimLastFrame as its callback and plays a sound.
 * Update drives AnimHandle, and the callback counts passes until F_PlayAnimEnd restarts or
 * destroys the object.
 */
using UnityEngine;

public class BigRankWildAnim_pre : ViewBase {
	
	public UISprite WildSpr;
	public UIAtlas WildAtlas;
	public UIAtlas WildAtlas256;
	private bool m_PlayAnim = false;
	private int m_AnimCount = 0;
	private int m_AnimMaxCount;
	
	private AnimHandle m_SpeedUpAnim = new AnimHandle ();
	/// <summary>
	/// A value of 1 restarts the animation without end. Any other value destroys the object,
	/// including the default 0 left when InitBigRankWildAnim is not called before Start.
	/// </summary>
	private int m_EndType;
	
	public void InitBigRankWildAnim(int EndType) {
		m_EndType= EndType;
	}

	void Start () {
		safeUseDB ();
		
		string TargetStr = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		
		string AnimString = "BigRankWild"; 
		// A non-empty V_LongAnimNew256 selects the 256-wide atlas with 16 passes at speed 8.
		// Otherwise the 184-wide atlas runs 22 passes at speed 11.
		if(m_ControlMgr.m_DBMgr.m_slotsDB.V_LongAnimNew256 != string.Empty){
			m_AnimMaxCount = 16;  //256
			Texture2D ImageIndex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(TargetStr, AnimString);
			UIAtlas NewAtlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(ImageIndex, "BigRankWildAnim256" + AnimString, WildAtlas256, "BigRankWild");
			WildSpr.transform.localScale = new Vector3(256, 552, 1);
			WildSpr.atlas = NewAtlas;
			WildSpr.spriteName = "01";
			m_SpeedUpAnim.F_AddAnimAtlas(WildSpr.atlas);
			m_SpeedUpAnim.F_SetPlayAnimObj(WildSpr);
			m_SpeedUpAnim.AnimPlaySpeed = 8;		
		} else {
		    m_AnimMaxCount = 22;   //184
			Texture2D ImageIndex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(TargetStr, AnimString);
		    UIAtlas NewAtlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(ImageIndex, "BigRankWildAnim" + AnimString, WildAtlas, "BigRankWild");
		    WildSpr.transform.localScale = new Vector3(184, 552, 1);
		    WildSpr.atlas = NewAtlas;
		    WildSpr.spriteName = "01";
		    m_SpeedUpAnim.F_AddAnimAtlas(WildSpr.atlas);
		    m_SpeedUpAnim.F_SetPlayAnimObj(WildSpr);
		    m_SpeedUpAnim.AnimPlaySpeed = 11;
		}
	
		m_PlayAnim = true;
		WildSpr.enabled = true;
		
		if(!m_SpeedUpAnim.IsPlayingAnim) {
		  m_AnimCount = 0;
		  m_SpeedUpAnim.F_StartPlayAnim(true, true, gameObject, "PlayAnimLastFrame");	
		}
		
		PlayLockWildSoundEff();
	}
	
	void Update () {
		if(m_PlayAnim){ 
		  m_SpeedUpAnim.F_Update();
		}
	}
	
	/// <summary>
	/// Each call counts one AnimHandle callback, so the run ends on the 16th call in the 256-wide
	/// case and on the 22nd in the other.
	/// </summary>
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
	
	private void PlayLockWildSoundEff () {
		string TargetStr = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		// Nothing plays when the mission's pack has no clip under this name.
		if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(TargetStr, "LongIconChange") != null) {
			m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(TargetStr, "LongIconChange"), false);
		}
	}

}
