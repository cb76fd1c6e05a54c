/*
 * Drives one closed box in a pick grid that opens to show a score. F_InitSelBox must set the cover
 * image name, touch size and index before Start, because Start loads the cover and sizes the
 * collider from them. A click on a closed box only asks the parent object, through SendMessage, to
 * handle opening. F_OpenItem or F_GameEnd then marks the box open, and Update waits half a second
 * before PlayOpenSelectItem shows the score and the result image. The miniGameEnd event starts a
 * timed show and hide cycle on boxes that are already open.
 */
using UnityEngine;

public class PickBox_pre : ViewBase, EventHandler {
	public BoxCollider SelectClickBox ;	
	public UISprite covertImg ;
	public UILabel ScoreNum ;
	public TweenAlpha ScoreTween ;
	
	public UIPanel SelPanel ;
	
	public UIAtlas OpenAnim ;
	public UISpriteAnimation OpenAnimControl ;
	
	private bool m_IsOpen = false ;
	private bool m_IsEndOpen = false ;
	
	private string m_coverImgName = string.Empty ;
	private int m_boxScore = 0 ;
	
	private float m_TouchX = 0.0f ;
	private float m_TouchY = 0.0f ;
	
	private float m_openWait = 0.5f ;
	private float m_waitCount = 0.0f ;
	
	/// <summary>
	/// Set by F_OpenItem; Update counts m_waitCount up to m_openWait and then runs
	/// PlayOpenSelectItem once.
	/// </summary>
	private bool m_IsClickOpen = false ;
	
	private AudioClip m_SelScore = null ;
	
	//高亮闪烁处理
	private bool m_IsNeedFlash = false ;
	private bool m_IsFlashShow = true ;
	private int m_FlashCount = 0 ;
	/// <summary>
	/// One cycle is 0.7 s shown and 0.3 s hidden, repeated m_FlashMaxCount times, so with these
	/// values flashing stops after about 2 s.
	/// </summary>
	private int m_FlashMaxCount = 2 ;
	private float m_FlashTimeCount = 0.0f ;
	private float m_FlashShowTime = 0.7f ;
	private float m_FlashHideTime = 0.3f ;
	private int m_Index = 0 ;
	
	private void Start () {
		RegisterEventHandle(EM_GAMEEVENT.miniGameEnd , this);
		SetImg() ;
		InitAudioRes();
	}
	
	private void Update () {
		if(m_IsClickOpen){
			m_waitCount +=Time.deltaTime ;
			// The comparison is strictly greater, so the reveal comes on the first frame after 0.5
			// s has passed.
			if(m_waitCount > m_openWait){
				m_IsClickOpen = false ;
				m_waitCount = 0.0f ;
				PlayOpenSelectItem();	
			}	
		}
		if(m_IsNeedFlash){
			m_FlashTimeCount += Time.deltaTime ;
			if(m_IsFlashShow){
				if(m_FlashTimeCount >= m_FlashShowTime){
					m_FlashTimeCount = 0.0f ;
					m_IsFlashShow = false ;
				}	
			}
			else{
				if(m_FlashTimeCount >= m_FlashHideTime){
					m_FlashTimeCount = 0.0f ;
					m_IsFlashShow = true ;
					// The count rises only at the end of a hidden phase; after the second cycle
					// flashing stops, with m_IsFlashShow back at true.
					++m_FlashCount;
					if(m_FlashCount >= m_FlashMaxCount){
						m_IsNeedFlash = false ;
						m_FlashCount = 0 ;
					}
				}
			}
		}
	}
	
	public void HandleEventMsg (EM_GAMEEVENT EventId , string Parameter1 , string Parameter2){
		// Only miniGameEnd is registered in Start, so EventId is not checked; boxes that are still
		// closed ignore the event.
		if(m_IsOpen){
			m_IsNeedFlash = true ;
		}
	}
	
	private void SetImg()
	{
		var strMissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		Texture2D redoubleMisTexture= m_ControlMgr.m_ResHelper.F_GetTextureInResPack(strMissionName,m_coverImgName);
		m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(covertImg,m_coverImgName,redoubleMisTexture,"AllPngWH",string.Empty);	
		
		SelectClickBox.size = new Vector3(m_TouchX , m_TouchY , 1.0f ) ;
		
		ScoreNum.transform.localPosition = new Vector3(m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.UpLabPos.x , m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.UpLabPos.y , -1.0f ) ;
		ScoreNum.transform.localScale = new Vector3(m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.UpLabSize.x , m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.UpLabSize.y , 1.0f ) ;
		
		// The zoom multiplies the current scale rather than setting it, e.g. a zoom of 1.2 on a
		// scale of 100 gives 120. CovertImgZoom needs an entry for m_Index.
		float x = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.CovertImgZoom[m_Index] * covertImg.transform.localScale.x;
		float y = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.CovertImgZoom[m_Index] * covertImg.transform.localScale.y;
		covertImg.transform.localScale = new Vector3(x , y , 1.0f ) ;
		
	}
	
	public void F_InitSelBox(string CovImgName , float touchX , float touchY , int Index)
	{
		m_coverImgName = CovImgName ;
		m_TouchX = touchX ;
		m_TouchY = touchY ;
		m_Index = Index ;
	}
	
	private void InitAudioRes()
	{
		var strMissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		m_SelScore = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(strMissionName,"MiniGameHitScore");
	}
	
	void OnClick()
	{
		if(!m_IsOpen){
			// Opening is left to the parent's askOpenOther handler, which receives this box's
			// index.
			transform.parent.gameObject.SendMessage("askOpenOther" , m_Index);	
		}
	}
	
	public void F_GameEnd(int score)
	{
		// Marks a reveal made at game end, so PlayOpenSelectItem colours it with NotSelColor and
		// skips the sound and the open animation.
		m_IsEndOpen = true;
		F_OpenItem(score);
	}
	public bool V_IsOpen{
		get{ return m_IsOpen ;}	
	}
	
	public void F_OpenItem(int score)
	{
		m_IsOpen = true ;
		// A second call while a wait is pending does not restart the timer; only the score is
		// replaced.
		m_IsClickOpen = true;
		m_boxScore = score ;
	}
	
	private void SetScoreLab()
	{
		ScoreNum.color = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.ScoreColor ;
	}
	
	private void PlayAudio()
	{
		if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0){
			m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_SelScore , false );
		}	
	}
	
	private void PlayOpenSelectItem()
	{
		SetScoreLab();
		// "n0" formats with group separators and no decimals, e.g. 12345 shows as 12,345 under a
		// culture that groups with commas.
		ScoreNum.text = m_boxScore.ToString("n0");
		if(m_IsEndOpen)
		{
			ScoreNum.color = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.NotSelColor;
		}
		else
		{
			PlayAudio();
			// An empty OpenAnim setting leaves the cover atlas in place, and no open animation
			// plays.
			if(m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.OpenAnim != string.Empty){
				covertImg.atlas = OpenAnim ;
				OpenAnimControl.enabled = true ;	
			}
		}
		
		// Result images are chosen by this box's index, so a non-empty list needs at least m_Index
		// + 1 entries.
		if(m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.ResultImgList != null && m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.ResultImgList.Count > 0)
		{
			string resName = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.ResultImgList[m_Index];
			var strMissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
			Texture2D resTexture= m_ControlMgr.m_ResHelper.F_GetTextureInResPack(strMissionName,resName);
			m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(covertImg,resName,resTexture,"AllPngWH",string.Empty);			
			
			// The zoom is applied again on top of the scale from SetImg, so with a zoom of 1.2 a
			// scale of 100 becomes 144 after opening.
			float x = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.CovertImgZoom[m_Index] * covertImg.transform.localScale.x;
			float y = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.CovertImgZoom[m_Index] * covertImg.transform.localScale.y;
			covertImg.transform.localScale = new Vector3(x , y , 1.0f ) ;
		}
	}
	
}
