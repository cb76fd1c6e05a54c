/*
 * Drives one selectable box of a mini game: a cover image that, once opened, reveals a score or
 * fail image with a label. F_InitSelBox must run before Start, because Start sizes the cover image
 * and click box from the names, touch size and index it stores. A click sends askOpenOther with
 * the box index to the parent. F_OpenItem fetches the score from the redouble DB, and Update
 * reveals it half a second later. When the miniGameEnd event arrives, unopened boxes open greyed
 * out and an opened box with no score flashes.
 */
using UnityEngine;

public class SelectBox_pre : ViewBase,EventHandler{
	
	public BoxCollider SelectClickBox;
	public UISprite covertImg;
	public TweenAlpha m_covertTweenShow; 
	public UISprite ContentImg;
	public TweenAlpha ContentTween;
	public UILabel ScoreNum;
	public TweenAlpha ScoreTween;
	public UIPanel SelPanel;
	
	private bool m_IsOpen = false;
	private bool m_IsEndOpen = false;
	private int m_boxScore = 0;
	private float m_TouchX = 0.0f;
	private float m_TouchY = 0.0f;
	private string m_showImgName = string.Empty;
	private string m_coverImgName = string.Empty;
	private string m_scoreImgName = string.Empty;
	private string m_FailsImgName = string.Empty;
	private float m_waitCount = 0.0f;
	/// <summary>
	/// Delay in seconds between F_OpenItem and the reveal in PlayOpenSelectItem.
	/// </summary>
	private float m_openWait = 0.5f;
	private bool m_IsClickOpen = false;
	private AudioClip m_SelScore = null;
	private AudioClip m_SelFails = null;
	private bool m_IsNeedFlash = false;
	/// <summary>
	/// Flash timing: the content image stays visible for 0.7 s and hidden for 0.3 s, and one cycle
	/// counts on each hide-to-show switch. With m_FlashMaxCount at 2, the flash lasts about 2 s and
	/// ends visible.
	/// </summary>
	private int m_FlashCount = 0;
	private bool m_IsFlashShow = true;
	private int m_FlashMaxCount = 2;
	private float m_FlashTimeCount = 0.0f;
	private float m_FlashShowTime = 0.7f;
	private float m_FlashHideTime = 0.3f;
	private int m_Index = 0;
	
	void Start () {
		RegisterEventHandle(EM_GAMEEVENT.miniGameEnd, this);
		SetImg();
		InitAudioRes();
	}
	void Update () {
		if(m_IsClickOpen)
		{
			m_waitCount += Time.deltaTime;
			if(m_waitCount > m_openWait)
			{
				m_IsClickOpen = false;
				m_waitCount = 0.0f;
				PlayOpenSelectItem();
			}
		}
		
		if(m_IsNeedFlash)
		{
			m_FlashTimeCount += Time.deltaTime;
			if(m_IsFlashShow)
			{
				//显示状态时
				if(m_FlashTimeCount >= m_FlashShowTime)
				{
					m_FlashTimeCount = 0.0f;
					m_IsFlashShow = false;
					ContentImg.enabled = false;
				}
			}else
			{
				//隐藏状态时
				if(m_FlashTimeCount >= m_FlashHideTime)
				{
					m_FlashTimeCount = 0.0f;
					m_IsFlashShow = true;
					ContentImg.enabled = true;
					m_FlashCount++;
					if(m_FlashCount >= m_FlashMaxCount)
					{
						//结束闪烁
						m_IsNeedFlash = false;
						m_FlashCount = 0;
					}
				}
			}
		}
	}

	/// <summary>
	/// EventId is not checked, so any event registered to this handler ends the box; Start
	/// registers only miniGameEnd.
	/// </summary>
	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{	 
		 if((!m_IsOpen))
		 {
		 	F_GameEnd();
		 }else if(m_boxScore == 0)
		 {
		 	m_IsNeedFlash = true;
		 }
	}
	private void SetImg()
	{
		string pack = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		Texture2D m_imgIconRes = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(pack, m_coverImgName);
		m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(covertImg,m_coverImgName,m_imgIconRes,"AllPngWH",string.Empty);
		SelectClickBox.size = new Vector3(m_TouchX,m_TouchY,1.0f);
		ScoreNum.transform.localPosition = new Vector3(m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.UpLabPos.x,m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.UpLabPos.y,-1.0f);
		ScoreNum.transform.localScale = new Vector3(m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.UpLabSize.x,m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.UpLabSize.y,1.0f);
		// Multiplies the scale the cover holds at this point by the per-index zoom, so a zoom of
		// 0.5 on a 200 x 200 sprite gives 100 x 100.
		float mScaleX = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.CovertImgZoom[m_Index]* covertImg.transform.localScale.x;
		float mScaleY = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.CovertImgZoom[m_Index]* covertImg.transform.localScale.y;
		covertImg.transform.localScale = new Vector3(mScaleX,mScaleY,1.0f);
	}

	/// <summary>
	/// Stores setup values: the touch sizes become the click box size, and Index selects the zoom
	/// in CovertImgZoom.
	/// </summary>
	public void F_InitSelBox(string CovImgName,string scoreName,string failsName,float touchX,float touchY,int Index)
	{
		m_scoreImgName = scoreName;
		m_FailsImgName = failsName;
		m_coverImgName = CovImgName;
		m_TouchX = touchX;
		m_TouchY = touchY;
		m_Index = Index;
	}
	
	private void InitAudioRes()
	{
		string pack = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		m_SelScore = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(pack, "MiniGameHitScore");
		m_SelFails = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(pack, "MiniGameHitFails");
	}
	
	private void OnClick()
	{
		// An opened box ignores clicks.
		if(!m_IsOpen)
		{
			//用户打开
			transform.parent.gameObject.SendMessage("askOpenOther", m_Index);
		}
	}
	public void F_GameEnd()
	{
		// Marks the open as game-driven, so PlayOpenSelectItem greys the content and skips the
		// sound.
		m_IsEndOpen = true;
		F_OpenItem();
	}
	
	public bool V_IsOpen
	{
		get
		{
			return m_IsOpen;
		}
	}
	
	public void F_OpenItem()
	{
		m_IsOpen = true;
		m_IsClickOpen = true;
		m_boxScore = m_ControlMgr.m_DBMgr.m_RedoubleDB.F_GetShowScore();
	}
	
	private void SetScoreLab()
	{
		ScoreNum.color = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.ScoreColor;
	}
	private void PlayAudio()
	{
		if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
		{
			// A score of zero or less counts as a miss.
			if(m_boxScore > 0)
			{
				//中奖
				m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_SelScore, false);
			}
			else
			{
				//没中
				m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_SelFails, false);
			}
		}
	}
	
	private void PlayOpenSelectItem()
	{
		if(m_boxScore > 0)
		{
			//中奖
			SetScoreLab();
			// Formats with group separators, so 12345 shows as 12,345 in an English culture.
			ScoreNum.text = m_boxScore.ToString("n0");
			m_showImgName+= m_scoreImgName;
		}else
		{
			//没中
			ScoreNum.text = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.LabFails;
			m_showImgName+= m_FailsImgName;
		}
		
		string pack = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		Texture2D m_imgIconRes = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(pack, m_showImgName);
		m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(ContentImg,m_showImgName,m_imgIconRes,"AllPngWH",string.Empty);
		float mScaleX = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.CovertImgZoom[m_Index]* ContentImg.transform.localScale.x;
		float mScaleY = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.CovertImgZoom[m_Index]* ContentImg.transform.localScale.y;
		ContentImg.transform.localScale = new Vector3(mScaleX,mScaleY,1.0f);
		ContentTween.enabled = true;
		ScoreTween.enabled = true;
		m_covertTweenShow.Play(false);
		if(m_IsEndOpen)
		{
			//为游戏主动打开时需要设置为无效果
			ContentImg.color = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.NotSelColor;
			ScoreNum.color = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.NotSelColor;
		}else
		{
			//用户打开时播放音效
			PlayAudio();
		}
	}
}
