/*
 * Drives a slot machine's collection bar: it shows collected and full icon counts, a progress
 * slider, a per-bet icon value and a bonus, and plays the collect animation after a spin. A
 * DiamondPoint event starts the sequence, which splits by the bar name held in the slots DB.
 * DiamondBar and ArcticBar go straight to heart flights. The other bars first play an icon
 * animation, and EndIcon16_Anim then starts hearts or wallet points. Update runs the heart waves,
 * a finish delay and a collect delay, then copies DB values into the mission, refreshes the labels
 * and sends DiamondPointEnd.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Several frame-driven phases are chained through boolean flags, and each phase sets the next flag
/// when its timer expires, so state must be reset by the Init* methods before a new sequence.
/// </summary>
public class DiamondBar_pre : ViewBase , EventHandler{
	public UILabel Bonus;
	public UILabel Diamond;
	public UISprite DiamondBar;
	public UILabel NowDiamond;
	public UILabel FullDiamond;

	public UILabel CollectValue;		//南太平洋收集图标显示数值

	public UISlider DiamondSlide;

	public UILabel TellerPre;			//雪女收集进度百分比显示

	public GameObject DiamondPre;
	public GameObject Icon_16Pre;
	public GameObject WalletPointPre;
	public GameObject TellersAnimPre;

	public GameObject WalletEff;

	public AudioClip DiamondFinishAudioDef;		//收集飘心音效
	public AudioClip DiamondStartAudioDef;		//收集图标开始飞时的音效

	private AudioClip m_DiamondFinishAudio;		//收集飘心音效
	private AudioSource m_DiamondFinishSource;
	private AudioClip m_DiamondStartAudio;		//收集图标开始飞时的音效
	private AudioSource m_DiamondStartSource;
	private AudioClip m_DiamondWaitAudio;		//收集潘多拉的等待音效
	
	/// <summary>
	/// Set by InitDiamondPoint; while true, Update spawns heart waves until m_DiamondPointNumsGo
	/// reaches m_DiamondPointNums.
	/// </summary>
	private bool m_IfDiamondPoint = false;		//心飞
	/// <summary>
	/// Set after the last heart wave or by EndWalletPoint; Update then waits m_DiamondFinishTime
	/// seconds before choosing the per-bar collect step.
	/// </summary>
	private bool m_IfPointFinish = false;		//心飞结束
	private float m_DiamondFinishTime = 0.5f;
	private float m_DiamondFinishTimeGo = 0;
	/// <summary>
	/// With the value 1 and a 0.4 s interval, exactly one wave is spawned about 0.4 s after
	/// InitDiamondPoint, and each wave spawns one heart per collected icon.
	/// </summary>
	private int m_DiamondPointNums = 1;			//次数
	private int m_DiamondPointNumsGo = 0;
	private float m_DiamondPointTime = 0.4f;	//每次出心的间隔
	private float m_DiamondPointTimeGo = 0;

	/// <summary>
	/// Mirrors of the mission's counts, compared against the DB values in ChangeDiamondValue and
	/// ChangeWalletValue to detect a change.
	/// </summary>
	private int m_FullDiamond = 0;				//满格图标数
	private int m_NowDiamond = 0;				//当前图标数
	/// <summary>
	/// Guards so each sound plays at most once until the flag is reset before the next play.
	/// </summary>
	private bool m_IsPlayedDiamondFinishEff = false;
	private bool m_IsPlayedDiamondStartEff = false;

	/// <summary>
	/// Assigned by the Init* methods; ChangeDiamondBet, ShowCollectValue and the Change*Value
	/// methods read it, so one of those initialisers must run first.
	/// </summary>
	private MissionDB.MissionInfo m_myMission = null;
	private MissionDB.MissionInfo CollectMission = null;
	private List<DiamondPoint_pre> DiaPointScr = new List<DiamondPoint_pre>();	//钻石飞行脚本列表
	private List<Icon_16Anim_pre> Icon_16Scr = new List<Icon_16Anim_pre>();		//16个Icon飞行脚本列表
	private List<WalletPoint_pre> WalletPoitnScr = new List<WalletPoint_pre>();	//钱包飞行脚本列表


	/// <summary>
	/// Both delay phases share m_DelayCollectTimeGo, which is reset whenever either one completes.
	/// </summary>
	private bool m_IfDelayCollectWallet = false;		//钱包延迟结算标志
	private bool m_IfDelayCollect = false;				//延迟结算标志
	private float m_DelayCollectTime = 1;				//钱包和心型延迟结算的时间


	private float m_DelayCollectTimeGo = 0;

	/// <summary>
	/// True when the sequence was started from the turntable (DiamondPoint "0"); hearts then start
	/// from a fixed turntable point and the end message differs.
	/// </summary>
	private bool m_DiamondPointTurnTable = false;		//从轮盘出心
	

	/// <summary>
	/// Registers for bet changes, spin results and DiamondPoint events, then loads sounds; the wait
	/// sound is only loaded for WalletBar, so it stays null for other bars.
	/// </summary>
	void Start(){
		safeUseDB ();
		RegisterEventHandle (EM_GAMEEVENT.slotsInfoChange, this);
		RegisterEventHandle (EM_GAMEEVENT.slotsResultOk, this);
		RegisterEventHandle (EM_GAMEEVENT.DiamondPoint, this);
		initSoundEff();
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "WalletBar") {
			initWaitSoundEff();
		}
	}

	void Update(){
	
		//-------钱包结算延迟计时----------------
		if (m_IfDelayCollectWallet) {
			m_DelayCollectTimeGo += Time.deltaTime;
			if (m_DelayCollectTimeGo > m_DelayCollectTime) {
				m_IfDelayCollectWallet = false;
				m_DelayCollectTimeGo = 0;
				
				ChangeWalletValue();
				
				//发送消息钻石飞行结束
				m_ControlMgr.m_EventMgr.SendEvent (EM_GAMEEVENT.DiamondPointEnd, null, null);
				Debuger.Log("1");
			}
		}
		//-------------------------------------

		//--------心形结算延迟计时-------------
		if (m_IfDelayCollect) {
			m_DelayCollectTimeGo += Time.deltaTime;
			if (m_DelayCollectTimeGo > m_DelayCollectTime) {
				if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "ArcticBar") {
					EndShowCollectValue();
				}

				m_IfDelayCollect = false;
				m_DelayCollectTimeGo = 0;
				
				ChangeDiamondValue();
				
				//发送消息钻石飞行结束
				if (m_DiamondPointTurnTable) {
					m_DiamondPointTurnTable = false;
					//从sub map点击轮盘的情况，锁定图弹出可领取奖励提示
					m_ControlMgr.m_EventMgr.SendEvent (EM_GAMEEVENT.DiamondPoint, "1", null);
				} else {
					m_ControlMgr.m_EventMgr.SendEvent (EM_GAMEEVENT.DiamondPointEnd, null, null);
				}
				
			}
		}
		//-------------------------------------

		//--------心形飞行----------------
		if (m_IfDiamondPoint) {
			if (m_DiamondPointNumsGo < m_DiamondPointNums) {
				m_DiamondPointTimeGo += Time.deltaTime;
				if (m_DiamondPointTimeGo > m_DiamondPointTime ) {
					m_DiamondPointTimeGo = 0;
					m_DiamondPointNumsGo ++;

					// The list only tracks the scripts of the current wave; clearing it does not
					// destroy the earlier objects.
					DiaPointScr.Clear ();		//清空上次心形路径脚本列表
					if (m_DiamondPointTurnTable) {
						//轮盘上原点位置出心
						GameObject g = GameObject.FindGameObjectWithTag("SlotsAndReward");
						// The single turntable heart mirrors the tagged object's local x and uses
						// fixed y and z values.
						Vector3 Pos = new Vector3 (-g.transform.localPosition.x,33,-230);
						CreateDiamondPoint(Pos);
					}else{
						//收集图标
						foreach (int i in m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondList) {
							Vector3 Pos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex (i);			//取图标位置
							CreateDiamondPoint (Pos);
						}
					}
					
					if (m_DiamondPointNumsGo == m_DiamondPointNums) {
						m_IfPointFinish = true;			//心形飞行结束
					}
				}
			}
			else{
				m_DiamondPointNumsGo = 0;
				m_IfDiamondPoint = false;
			}
		}
		//------------------------------

		//--------心形飞行结束----------------
		if (m_IfPointFinish) {
			m_DiamondFinishTimeGo += Time.deltaTime;
			if(m_DiamondFinishTimeGo > m_DiamondFinishTime ){
				m_DiamondFinishTimeGo = 0;
				m_IfPointFinish = false;
				m_IsPlayedDiamondFinishEff = false;
				PlayDiamondFinishEff();
				
				if(m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "DiamondBar"){
					m_IfDelayCollect = true;
				}else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "ArcticBar"){
					m_IfDelayCollect = true;
					ShowCollectValue();						//南太平洋特殊处理部分，增添收集值文字显示。
				}else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "TellersBar"){
					// TellersBar sets no delay flag; its value update and DiamondPointEnd come
					// from EndDelayAnim once the delay animation reports back.
					ShowCollectValue();						//雪女特殊处理部分，增添收集值文字显示。
					InitDelayAnim();						//雪女延时动画，锁定图敲门动画设定为金币雨效果
				}else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "WalletBar"){
					m_IfDelayCollectWallet = true;
					// Toggling off then on restarts the wallet effect even if it is already
					// active.
					WalletEff.SetActive(false);
					WalletEff.SetActive(true);
				}
				else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName=="GeniesBar" || m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName=="HattersBar"){
					m_IfDelayCollect = true;
				}
				
			}
		}
		//------------------------------
	
	
	
	}






	/// <summary>
	/// Bet changes update the per-icon value label. DiamondPoint "0" starts the turntable variant
	/// with a single icon animation, and "-1" starts the normal collection for the current bar;
	/// other parameters are ignored.
	/// </summary>
	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		switch(EventId)
		{
			case EM_GAMEEVENT.slotsInfoChange:
				ChangeDiamondBet();
				break;

			case EM_GAMEEVENT.DiamondPoint:
				if(Parameter1 == "0"){
					m_DiamondPointTurnTable = true;
					InitIcon_16Point2();
				}else if(Parameter1 == "-1"){	//收集图标切换成功
					
					if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName=="DiamondBar" || 
					    m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName=="ArcticBar") {
						InitDiamondPoint();
					} else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName=="TellersBar"){
						InitIcon_16Point();			//不飞心，在图标上出小钻石收集效果
					} else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName=="WalletBar"){
						InitIcon_16Point();			//不飞心，在图标上出钻石聚集效果
						if(m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "WalletBar"){
							PlayDiamondWaitEff();	//潘多拉（钱包），移动到弹窗时播放一遍音效
						}
						
					}else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName=="GeniesBar" || m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName=="HattersBar"){
						InitIcon_16Point();			//不飞心，在图标上出钻石聚集效果
					}
					
				}
				break;

		}

	}


	/// <summary>
	/// Entry point for the wallet flow's end: jumps straight to the finish phase, which for
	/// WalletBar then starts the wallet collect delay.
	/// </summary>
	public void EndWalletPoint(){
		m_IfPointFinish = true;
	}



	//初始化音效
	private void initSoundEff(){
		string MissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName,"CollectStart") != null) {
			m_DiamondStartAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName,"CollectStart");
		} else {
			m_DiamondStartAudio = DiamondStartAudioDef;
		}
		
		if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName,"CollectFinish") != null) {
			m_DiamondFinishAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName,"CollectFinish");
		} else {
			m_DiamondFinishAudio = DiamondFinishAudioDef;
		}
	}

	//初始化等待音效
	private void initWaitSoundEff(){
		string MissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName,"WaitCollect") != null) {
			m_DiamondWaitAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName,"WaitCollect");
		}
	}

	/// <summary>
	/// Wallet bar setup: it sets only the background, slider and bonus, not the count labels or the
	/// per-bet value.
	/// </summary>
	public void InitWallet(){		//钱包的初始化

		safeUseDB ();

		if(m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName != System.String.Empty){		//背景框
			string BarName = m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName;
			string MissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
			Texture2D myTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack (MissionName,BarName);		//获取这张图片
			
			m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(DiamondBar,BarName,myTexture,"AllPngWH",System.String.Empty);
			
			// The sprite's localScale is used as its pixel size here, giving a fixed 335 by 20
			// bar, unlike the MakePixelPerfect sizing in InitTellers and InitGenies.
			float width = 335;
			float height = 20;
			
			this.DiamondBar.transform.localScale = new Vector3(width , height , 1);
		}


		m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;			//当前任务信息
		
		// Progress is IconNowNum / IconFullNum, and any nonzero value under 8% is raised to 0.08
		// so a small start stays visible, e.g. 3/50 = 0.06 shows as 0.08; a zero full count leaves
		// the slider untouched.
		if (m_myMission.IconFullNum != 0) {
			float i = 0;
			float NowNum = (float)m_myMission.IconNowNum;
			float FullNum = (float)m_myMission.IconFullNum;
			i = NowNum/FullNum;
			if(i != 0 && i < 0.08f){
				i = 0.08f;
			}
			
			this.DiamondSlide.sliderValue = i;
		}

		// A fractional bonus shows two decimals (1.5 gives "1.50"), and a whole one shows none (3
		// gives "3").
		if ((m_myMission.IconBonus - (int)m_myMission.IconBonus) > 0f) {
			this.Bonus.text = m_myMission.IconBonus.ToString ("n2");
		} else {
			this.Bonus.text = m_myMission.IconBonus.ToString ("n0");
		}
	}
	

	/// <summary>
	/// Like InitWallet, but it also shows the per-bet icon value and the counts, and stores
	/// IconNowNum and IconFullNumOld in the slots DB for later comparison.
	/// </summary>
	public void InitDiamond(){			//收集图标（阿拉丁神灯，南太平洋宝箱，雪女门及特殊处理）的初始化

		safeUseDB ();

		if(m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName != System.String.Empty){
			string BarName = m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName;
			string MissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
			Texture2D myTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack (MissionName,BarName);		//获取这张图片
			
			m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(DiamondBar,BarName,myTexture,"AllPngWH",System.String.Empty);
			
			float width = 335;
			float height = 20;
			
			this.DiamondBar.transform.localScale = new Vector3(width , height , 1);
		}


		m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;			//当前任务信息
		
		
		float p = m_ControlMgr.m_DBMgr.m_slotsDB.V_SelMult;
		// V_SelMult is truncated to an int to index IconBet, so it must be a valid index into that
		// array.
		this.Diamond.text = m_myMission.IconBet [(int)p].ToString ();
		
		m_NowDiamond = m_myMission.IconNowNum;
		this.NowDiamond.text = m_NowDiamond.ToString();
		m_ControlMgr.m_DBMgr.m_slotsDB.V_IconNowNum = m_myMission.IconNowNum;
		
		m_FullDiamond = m_myMission.IconFullNum;
		m_ControlMgr.m_DBMgr.m_slotsDB.V_IconFullNumOld = m_myMission.IconFullNum;
		this.FullDiamond.text = m_FullDiamond.ToString();
		
		if (m_myMission.IconFullNum != 0) {
			float i = 0;
			float NowNum = (float)m_myMission.IconNowNum;
			float FullNum = (float)m_myMission.IconFullNum;
			i = NowNum/FullNum;
			
			if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "TellersBar" || 
			    m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "ArcticBar") {		//收集图标进度==（雪女和南太平洋）特殊处理
				// The percent label uses the raw ratio before the 8% floor and has no upper clamp,
				// e.g. 25/40 gives "62".
				this.TellerPre.text = ((int)(i*100)).ToString();
			}
			
			if(i != 0 && i < 0.08f){
				i = 0.08f;
			}
			
			this.DiamondSlide.sliderValue = i;
		}
		
		// Unlike InitWallet, this always uses "n0", so a fractional bonus is shown rounded.
		this.Bonus.text = (m_myMission.IconBonus).ToString ("n0");
	}



	/// <summary>
	/// Same data setup as InitDiamond, but the bar keeps its texture's native size; ArcticBar is
	/// also moved to a fixed position.
	/// </summary>
	public void InitTellers(){		//雪女到锁定图时

		safeUseDB ();

		if(m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName != System.String.Empty){
			string BarName = m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName;
			string MissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
			Texture2D myTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack (MissionName,BarName);		//获取这张图片
			
			m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(DiamondBar,BarName,myTexture,"AllPngWH",System.String.Empty);
			
			DiamondBar.MakePixelPerfect();
			
			if(m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "ArcticBar"){		//南太平洋比较特殊，位置往下移一点
				DiamondBar.transform.localPosition = new Vector3(0,28,0);
			}

		}

		m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;			//当前任务信息
		
		
		float p = m_ControlMgr.m_DBMgr.m_slotsDB.V_SelMult;
		this.Diamond.text = m_myMission.IconBet [(int)p].ToString ();
		
		m_NowDiamond = m_myMission.IconNowNum;
		this.NowDiamond.text = m_NowDiamond.ToString();
		m_ControlMgr.m_DBMgr.m_slotsDB.V_IconNowNum = m_myMission.IconNowNum;

		m_FullDiamond = m_myMission.IconFullNum;
		m_ControlMgr.m_DBMgr.m_slotsDB.V_IconFullNumOld = m_myMission.IconFullNum;
		this.FullDiamond.text = m_FullDiamond.ToString();
		
		if (m_myMission.IconFullNum != 0) {
			float i = 0;
			float NowNum = (float)m_myMission.IconNowNum;
			float FullNum = (float)m_myMission.IconFullNum;
			i = NowNum/FullNum;
			
			if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName=="TellersBar" || 
			    m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName=="ArcticBar") {		//收集图标进度==（雪女和南太平洋）特殊处理
				this.TellerPre.text = ((int)(i*100)).ToString();
			}
			
			if(i != 0 && i < 0.08f){
				i = 0.08f;
			}
			
			this.DiamondSlide.sliderValue = i;
		}
		
		this.Bonus.text = (m_myMission.IconBonus).ToString("n0");
	}

	/// <summary>
	/// Genies setup: it skips the per-bet value and bonus and clamps progress to the range 0.08–1
	/// before showing the percent, so the label reads at least 8 for any nonzero progress.
	/// </summary>
	public void InitGenies(){		//阿拉丁神灯到收集界面时

		safeUseDB ();

		if(m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName != System.String.Empty){		//背景条
			string BarName = m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName;
			string MissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
			Texture2D myTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack (MissionName,BarName);		//获取这张图片
			
			m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(DiamondBar,BarName,myTexture,"AllPngWH",System.String.Empty);
			
			DiamondBar.MakePixelPerfect();			
		}

		m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;			//当前任务信息

		m_NowDiamond = m_myMission.IconNowNum;
		this.NowDiamond.text = m_NowDiamond.ToString();
		m_ControlMgr.m_DBMgr.m_slotsDB.V_IconNowNum = m_NowDiamond;
		
		m_FullDiamond = m_myMission.IconFullNum;
		m_ControlMgr.m_DBMgr.m_slotsDB.V_IconFullNumOld = m_FullDiamond;
		this.FullDiamond.text = m_FullDiamond.ToString();
		
		if (m_myMission.IconFullNum != 0) {
			float i = 0;
			float NowNum = (float)m_myMission.IconNowNum;
			float FullNum = (float)m_myMission.IconFullNum;
			i = NowNum/FullNum;
			if(i != 0 && i < 0.08f){
				i = 0.08f;
			}else if(i>1){
				i = 1;
			}

			this.TellerPre.text = ((int)(i*100)).ToString();
			this.DiamondSlide.sliderValue = i;
		}
	}




	
	/// <summary>
	/// Plays only when the effect setting is nonzero and the guard is clear; the returned source is
	/// kept so StopDiamondFinishEff can stop it.
	/// </summary>
	private void PlayDiamondFinishEff() {
		
		if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 && !m_IsPlayedDiamondFinishEff) {
			m_IsPlayedDiamondFinishEff = true;
			m_DiamondFinishSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_DiamondFinishAudio, false);
		}
		
	}
	private void PlayDiamondStartEff() {
		
		if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 && !m_IsPlayedDiamondStartEff) {
			m_IsPlayedDiamondStartEff = true;
			m_DiamondStartSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_DiamondStartAudio, false);
		}
		
	}

	/// <summary>
	/// No once-guard here; if the WaitCollect clip was not found, m_DiamondWaitAudio is still null
	/// when it is passed to the sound manager.
	/// </summary>
	private void PlayDiamondWaitEff(){
		//潘多拉专用的等到音效
		if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 ) {
			m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_DiamondWaitAudio, false);
		}
	}

	
	/// <summary>
	/// Stops the clip only if a source was created and it is still playing.
	/// </summary>
	private void StopDiamondFinishEff() {
		
		if (m_DiamondFinishSource != null) {
			if (m_DiamondFinishSource.isPlaying) {
				m_DiamondFinishSource.Stop();
			}
		}
		
	}
	private void StopDiamondStartEff() {
		
		if (m_DiamondStartSource != null) {
			if (m_DiamondStartSource.isPlaying) {
				m_DiamondStartSource.Stop();
			}
		}
		
	}


	//南太平洋的收集值文字显示

	private void ShowCollectValue(){
		
		float p = m_ControlMgr.m_DBMgr.m_slotsDB.V_SelMult;
		int CollectNum = m_myMission.IconBet [(int)p];
		int Num = m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondList.Count;
		Num = CollectNum * Num;			//显示的数值为总数值
		
		CollectValue.text = Num.ToString ();
		CollectValue.gameObject.SetActive(true);
	}
	
	private void EndShowCollectValue(){			
		CollectValue.gameObject.SetActive(false);
	}

	
	/// <summary>
	/// The IconBet null check covers missions without a bet table; m_myMission itself must already
	/// be set.
	/// </summary>
	private void ChangeDiamondBet(){		//改变图标值,根据押注修改
		float p = m_ControlMgr.m_DBMgr.m_slotsDB.V_SelMult;
		if (m_myMission.IconBet != null) {
			this.Diamond.text = m_myMission.IconBet [(int)p].ToString ();
		}
	}

	
	/// <summary>
	/// Wallet counterpart of ChangeDiamondValue: it copies the DB counts and bonus into the mission
	/// and slider but leaves the count labels unchanged.
	/// </summary>
	private void ChangeWalletValue(){		//潘多拉钱包改变收集数值
		//当前钻石值
		if (m_NowDiamond != m_ControlMgr.m_DBMgr.m_slotsDB.V_IconNowNum) {
			m_NowDiamond = m_ControlMgr.m_DBMgr.m_slotsDB.V_IconNowNum;
			m_myMission.IconNowNum = m_NowDiamond;
		}

		//满格钻石值
		m_FullDiamond = m_ControlMgr.m_DBMgr.m_slotsDB.V_IconFullNum;
		m_myMission.IconFullNum = m_FullDiamond;

		//进度条
		if (m_myMission.IconFullNum != 0) {
			float i = 0;
			float NowNum = (float)m_NowDiamond;
			float FullNum = (float)m_FullDiamond;
			i = NowNum / FullNum;
			
			if (i != 0 && i < 0.08f) {
				i = 0.08f;
			}
			this.DiamondSlide.sliderValue = i;
		}

		//串奖倍数
		if ((m_ControlMgr.m_DBMgr.m_slotsDB.V_IconBonus - (int)m_ControlMgr.m_DBMgr.m_slotsDB.V_IconBonus) > 0f) {
			this.Bonus.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_IconBonus.ToString ("n2");
		} else {
			this.Bonus.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_IconBonus.ToString ("n0");
		}
		m_myMission.IconBonus = m_ControlMgr.m_DBMgr.m_slotsDB.V_IconBonus;
	}

	
	/// <summary>
	/// Copies V_IconNowNum, V_IconFullNum and V_IconBonus from the DB into the labels, the slider
	/// and m_myMission, so the mission stays in step with the spin result.
	/// </summary>
	private void ChangeDiamondValue(){		//正常处理收集值的变化
		//当前钻石值
		if (m_NowDiamond != m_ControlMgr.m_DBMgr.m_slotsDB.V_IconNowNum) {
			m_NowDiamond = m_ControlMgr.m_DBMgr.m_slotsDB.V_IconNowNum;
			this.NowDiamond.text = m_NowDiamond.ToString();
			m_myMission.IconNowNum = m_NowDiamond;
		} else {
			this.NowDiamond.text = m_NowDiamond.ToString();
		}
		m_FullDiamond = m_ControlMgr.m_DBMgr.m_slotsDB.V_IconFullNum;
		this.FullDiamond.text = m_FullDiamond.ToString();
		m_myMission.IconFullNum = m_FullDiamond;
		
		if (m_myMission.IconFullNum != 0) {
			float i = 0;
			float NowNum = (float)m_NowDiamond;
			float FullNum = (float)m_FullDiamond;
			i = NowNum / FullNum;
			
			// For these bars the percent is clamped at 100 but taken before the 8% floor, so 1/50
			// shows "2" while the slider sits at 0.08.
			if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "TellersBar" 
			    || m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "ArcticBar" 
			    || m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "GeniesBar" 
			    || m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "HattersBar") {		//收集图标进度==（雪女和南太平洋和G和哈特）特殊处理
				if (i > 1) {
					i = 1;
				}
				this.TellerPre.text = ((int)(i * 100)).ToString();
			}
			if (i != 0 && i < 0.08f) {
				i = 0.08f;
			}
			this.DiamondSlide.sliderValue = i;
		}
		this.Bonus.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_IconBonus.ToString ("n0");
		m_myMission.IconBonus = m_ControlMgr.m_DBMgr.m_slotsDB.V_IconBonus;
	}

	//-----------钻石飞行相关---------------------
	private void CreateDiamondPoint(Vector3 Pos){
		GameObject DiaPoint = (GameObject)Instantiate (DiamondPre);
		DiaPoint.name = "new_" + m_DiamondPointNumsGo;
		DiaPoint.transform.parent = this.transform;
		DiaPoint.transform.position = new Vector3 (Pos.x, Pos.y, Pos.z - 1);
		DiaPoint.transform.localScale = new Vector3 (1f, 1f, 1f);
		
		DiamondPoint_pre scr = DiaPoint.GetComponent<DiamondPoint_pre> ();		//钻石脚本
		
		//坐标参数处理
		float bg_x = this.transform.localPosition.x;
		float bg_y = this.transform.localPosition.y;
		float bgArmy_x = NowDiamond.transform.localPosition.x;
		float bgArmy_y = NowDiamond.transform.localPosition.y;
		
		if (scr != null) {
			scr.F_Init (bg_x, bg_y, bgArmy_x, bgArmy_y, Pos.z - 1);
			DiaPointScr.Add (scr);
		}
	}

	//初始化 潘多拉（钱包）
	private void InitWalletPoint(){
		m_IsPlayedDiamondStartEff = false;
		PlayDiamondStartEff();
		
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondList.Count == 0) {
			//如果当前没有图标，则直接发送消息钻石飞行结束
			m_ControlMgr.m_EventMgr.SendEvent (EM_GAMEEVENT.DiamondPointEnd, null, null);
			Debuger.Log("3");
		}
		WalletPoitnScr.Clear ();		//清空上次路径脚本列表
		foreach (int i in m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondList) {
			Vector3 Pos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex (i);			//取图标位置
			CreateWalletPoint (Pos);
		}
		
	}

	private void CreateWalletPoint(Vector3 Pos){
		GameObject WalletPoint = (GameObject)Instantiate (WalletPointPre);
		WalletPoint.name = "WalletPointPre";
		WalletPoint.transform.parent = this.transform;
		// The icon position is shifted by the bar's local position to place the point in the bar's
		// local space, at z = -1.
		WalletPoint.transform.localPosition = new Vector3 (Pos.x-this.transform.localPosition.x , Pos.y-this.transform.localPosition.y , -1);
		WalletPoint.transform.localScale = new Vector3 (1f, 1f, 1f);
		
		WalletPoint_pre scr = WalletPoint.GetComponent<WalletPoint_pre> ();		//钱包脚本
		
		//坐标参数处理
		float bg_x = WalletPoint.transform.localPosition.x;
		float bg_y = WalletPoint.transform.localPosition.y;
		float target_x = this.Diamond.transform.localPosition.x;
		float target_y = this.Diamond.transform.localPosition.y;
		
		if (scr != null) {
			scr.F_Init (bg_x, bg_y, target_x, target_y);
			WalletPoitnScr.Add (scr);
		}
	}

	//初始化心飞
	private void InitDiamondPoint(){
		m_IsPlayedDiamondStartEff = false;
		PlayDiamondStartEff();
		
		m_IfDiamondPoint = true;
		m_IfOnceMessage = true;

		m_DiamondPointNumsGo = 0;
		m_DiamondPointTimeGo = 0;
	}

	//初始化IconAnim
	private void InitIcon_16Point(){
		//如果当前没有图标，则直接发送消息钻石飞行结束
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondList.Count == 0) {
			m_ControlMgr.m_EventMgr.SendEvent (EM_GAMEEVENT.DiamondPointEnd, null, null);
			Debuger.Log("4");
		}
		Icon_16Scr.Clear ();		//清空上次路径脚本列表
		foreach (int i in m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondList) {
			Vector3 Pos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex (i);			//取图标位置
			CreateIcon_16Point (Pos);
		}
	}

	//初始化IconAnim for 轮盘
	private void InitIcon_16Point2(){
		GameObject g = GameObject.FindGameObjectWithTag("SlotsAndReward");
		Vector3 Pos = new Vector3 (-g.transform.localPosition.x,33,-230);
		CreateIcon_16Point(Pos);
	}
	
	//创建IconAnim
	private void CreateIcon_16Point(Vector3 Pos){
		GameObject DiaPoint = (GameObject)Instantiate (Icon_16Pre);
		DiaPoint.name = "new_Icon_16";
		DiaPoint.transform.parent = this.transform;
		DiaPoint.transform.position = new Vector3 (Pos.x, Pos.y, Pos.z - 4);
		DiaPoint.transform.localScale = new Vector3 (1f, 1f, 1f);
		
		Icon_16Anim_pre scr = DiaPoint.GetComponent<Icon_16Anim_pre> ();		//Icon出心脚本
		
		//坐标参数处理
		float bg_x = this.transform.localPosition.x;
		float bg_y = this.transform.localPosition.y;
		
		if (scr != null) {
			scr.F_Init (bg_x, bg_y, Pos.z - 4 , this.gameObject);
			Icon_16Scr.Add (scr);
		}
	}

	//Icon_16飞行结束后开始钻石飞行处理
	public void EndIcon16_Anim(){
		
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "WalletBar") {
			InitWalletPoint ();
		} else {
			InitDiamondPoint ();
		}
		
	}
	
	//-----------钻石飞行相关完毕-------------------------------------


	//-----------雪女延时动画初始化-------------------------------------
	private void InitDelayAnim(){
		Vector3 Pos = Bonus.transform.position;
		CreateDelayAnim(Pos);
	}

	/// <summary>
	/// The animation is spawned at the Bonus label, shifted to z + 5 and scaled 2x, and is
	/// initialised at (0, 0).
	/// </summary>
	private void CreateDelayAnim(Vector3 Pos){
		GameObject DelayAnim = (GameObject)Instantiate (TellersAnimPre);
		DelayAnim.name = "DelayAnim";
		DelayAnim.transform.parent = this.transform;
		DelayAnim.transform.position = new Vector3 (Pos.x, Pos.y, Pos.z + 5);
		DelayAnim.transform.localScale = new Vector3 (2f,2f,2f);
		
		DelayAnim_pre scr = DelayAnim.GetComponent<DelayAnim_pre> ();		
		
		//初始坐标参数处理
		float bg_x = 0;
		float bg_y = 0;
		
		if (scr != null) {
			scr.F_Init (bg_x, bg_y);
		}
	}

	//延时动画结束
	private bool m_IfOnceMessage = false;		
	/// <summary>
	/// Runs only while m_IfOnceMessage is set, so repeated calls after one heart flight send
	/// DiamondPointEnd and refresh the counts just once.
	/// </summary>
	public void EndDelayAnim(){
		if (m_IfOnceMessage) {
			m_IfOnceMessage = false;
			EndShowCollectValue();					//隐藏南太平洋Diamond值
			ChangeDiamondValue();					//图标计数
			m_ControlMgr.m_EventMgr.SendEvent (EM_GAMEEVENT.DiamondPointEnd, null, null);
			Debuger.Log("5");
		}
	}

}
