/*
 * Three alert views for a slots game; each registers for alert events and closes itself by
 * unregistering and reporting a return value to the alert manager. AllJackPotReward_pre picks one
 * of two modes in Start. If both the slots bonus-type string and the alert parameter are
 * non-empty, it runs a pick game on a 4x4 diamond grid with three to five value panels. Otherwise
 * it shows a win animation and pays automatically. Update runs frame timers that count the win
 * label up, pay after closing and report the result, and F_ShowAlert must run before Start for the
 * pick mode to be chosen. BackToLobby_pre reports OK or forgo, and BeforeBigWin_pre shows one
 * effect with a sound for four seconds and then reports Cancel.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 送全金额，大类型 Alert类
/// </summary>

public class AllJackPotReward_pre : ViewBase, AlertHandler, EventHandler
{

	public UISprite JackpotBonus;
	public GameObject AllJackPotReward1;
	public GameObject AllJackPotReward2;
	public GameObject AllJackpotValue;
	public GameObject AllJackpotValueFather;
	public GameObject AllJackpotDia;
	public GameObject AllJackpotDiaFather;
	/// <summary>
	/// Holds the diamond scripts in creation order, so list position equals grid index 0 to 15.
	/// </summary>
	private List<AllJackPotDiamond_pre> m_DiaScpList = new List<AllJackPotDiamond_pre>();
	/// <summary>
	/// Holds the value panels in creation order (panel Index 1 first); OnClickDiamond reads it from
	/// the end.
	/// </summary>
	private List<AllJackPotValue_pre> m_ValueScpList = new List<AllJackPotValue_pre>();
	/// <summary>
	/// Counts picks made so far and is also the position in AllJackPotDia of the next revealed
	/// symbol.
	/// </summary>
	private int m_AlljackpotAdd = 0;
	/// <summary>
	/// Cleared once a symbol reaches three hits, after which diamond clicks are ignored.
	/// </summary>
	private bool m_StartGame = true;

	/// <summary>
	/// Hit count per symbol, where symbol s is stored at s - 1; one zero is added per panel.
	/// </summary>
	private List<int> m_JackpotValus = new List<int>();
	public GameObject AllObj;
	public BoxCollider bigBox;
	private int m_ThisRewardType;
	private MissionDB.MissionInfo m_myMission;

	//Win动画
	public GameObject WinCollectGo;

	public UILabel WinBouns_Lab;

	public GameObject[] WinAni_RewardObj;
	public UISprite WinAni_RewardMain;
	public GameObject WinAni_RewardObj2;

	/// <summary>
	/// Target payout; m_HalfWinBouns is the value currently shown while the label counts up to it.
	/// </summary>
	private double m_WinBouns = 0;
	private double m_HalfWinBouns = 0;
	private float m_DelayTime = 1f;
	private bool m_WaitTime_f = false;
	private float m_DelayTime2 = 1f;
	private double m_WaitGo = 0;

	//音效
	private bool m_IfDelay = false;
	private float m_DelayGo = 0;
	private bool m_IfDelay2 = false;
	private float m_DelayGo2 = 0;
	private bool m_IfDelay3 = false;
	private float m_DelayGo3 = 0;
	private float m_DelayTime3 = 3f;
	private bool m_IfDelay4 = false;
	private float m_DelayGo4 = 0;
	private float m_DelayTime4 = 4f;
	private bool m_IfDelay5 = false;
	private float m_DelayGo5 = 0;
	private float m_DelayTime5 = 3f;
	public AudioClip[] WinSoundEff;
	private AudioSource m_EffSource;
	private AudioClip BGAudio;
	private AudioSource BGAudioSource;

	/// <summary>
	/// Count-up duration in seconds, also used as the divisor for the per-second step: a win of
	/// 30000 rises by 2000 per second and reaches its total after 15 seconds.
	/// </summary>
	double NumSpeed = 15;
	private string m_EndDia = string.Empty;

	void Start()
	{

		safeUseDB ();
		RegisterEventHandle (EM_GAMEEVENT.EscCloseAlert, this);
		RegisterEventHandle (EM_GAMEEVENT.slotsResultOk, this);

		m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
		string missionName = m_myMission.name;
		BGAudio =  m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack (missionName, "JackPotBG");


		// Only an earlier non-empty F_ShowAlert parameter together with a non-empty bonus type
		// leads to the pick game.
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_AllJackPotBonusType != string.Empty &&
		    m_EndDia != string.Empty) 
		{
			AllJackPotReward2.SetActive (true);
			AllJackPotBonusInit ();		

			if(BGAudio && BGAudioSource 	== 	null ){
				BGAudioSource		=	m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(BGAudio, true);
			}

		} else {
			AllJackPotReward1.SetActive (true);
			EndJackPot(); //总送全金额, 自动领奖

			if(BGAudio && BGAudioSource 	== 	null ){
				BGAudioSource		=	m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(BGAudio, true);
			}
			if(	BGAudioSource !=null)
			{
				BGAudioSource.Stop();
			}

		}
	}

	
	/// <summary>
	/// Only whether the stored value is empty matters, and only if this runs before Start.
	/// </summary>
	public void F_ShowAlert(string Parameter)
	{
		m_EndDia = Parameter;
	}
	
	public void F_ClosedAlert()
	{
		safeUseDB();
		OnClickClose();    
	}

	//点击大关闭
	void OnClickClose()
	{
		// Disabling the collider blocks a second close, and m_IfDelay2 starts the one-second wait
		// before payment.
		bigBox.enabled = false;
		m_IfDelay2 = true;
		if (m_EffSource != null) {
			m_EffSource.Stop ();
		}
		if (BGAudioSource != null) {
			BGAudioSource.Stop ();
		}
		// A close during the count-up stops it and shows the full amount at once.
		if (m_WaitTime_f) {
			m_WaitTime_f = false;	
			WinBouns_Lab.text = ((int)m_WinBouns).ToString("n0");
		}
		m_ControlMgr.m_DBMgr.m_slotsDB.allJackPotPlaying  =   false;
	}
	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		// The EscCloseAlert branch is empty, so Escape does not close this alert.
		if (EventId == EM_GAMEEVENT.EscCloseAlert) 
		{
			
		}

	}
		
	//如果是送全钱，展示各种动画并派钱
	public void EndJackPot()  
	{
		// Type "0" or empty takes the mission's configured reward; "1" takes the single-jackpot
		// values; any other value leaves the type and amount at 0, so nothing is shown and no
		// coins are sent later.
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_AllJackPotBonusType == "0" || m_ControlMgr.m_DBMgr.m_slotsDB.V_AllJackPotBonusType == string.Empty) {
			m_ThisRewardType 			= 	m_myMission.AllJackPotType;
			m_WinBouns 					= 	m_myMission.AllJackPotBonus;
		} else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_AllJackPotBonusType == "1") {
			m_ThisRewardType 			= 	m_ControlMgr.m_DBMgr.m_slotsDB.V_OneJackPotBonusType;
			m_WinBouns 					= 	m_ControlMgr.m_DBMgr.m_slotsDB.V_OneJackPotBonusValue;
		}

		//展示获奖动画
		if (m_myMission.AllJackPotPanelType ==  0) {
			WinBouns_Lab.transform.localPosition = new Vector3(	0,	-344,	-1f);


			switch (m_ThisRewardType) {
			case 1:
				WinAni_RewardObj [0].SetActive (true);
				break;
			case 2:
				WinAni_RewardObj [1].SetActive (true);
				break;
			case 3:
				WinAni_RewardObj [2].SetActive (true);
				break;
			default:
				break;
			}
		} else {
			switch (m_ThisRewardType) {
			case 1:
				WinAni_RewardMain.spriteName = "AllJackpot1";
				WinAni_RewardObj2.SetActive (true);
				break;
			case 2:
				WinAni_RewardMain.spriteName =  "AllJackpot2";
				WinAni_RewardObj2.SetActive (true);
				break;
			case 3:
				WinAni_RewardMain.spriteName =  "AllJackpot3";
				WinAni_RewardObj2.SetActive (true);
				break;
			case 4:
				WinAni_RewardMain.spriteName =  "AllJackpot4";
				WinAni_RewardObj2.SetActive (true);
				break;
			case 5:
				WinAni_RewardMain.spriteName =  "AllJackpot5";
				WinAni_RewardObj2.SetActive (true);
				break;
			default:
				break;
			}
		}

		//如果开关开着，播获奖音效
		if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0) {
			// The source is kept so that closing can stop this clip.
			m_EffSource  = 		m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(WinSoundEff[0], false);		
		}


	}
	
	void Update()
	{

		//加钱
		if (m_WaitTime_f) {
			double Shang = m_WinBouns / NumSpeed;
			m_WaitGo += Time.deltaTime;
			m_HalfWinBouns += Time.deltaTime * Shang;
			if (m_WaitGo > NumSpeed) {
				m_WaitTime_f = false;
				m_HalfWinBouns = m_WinBouns;
			}
			WinBouns_Lab.text = ((int)m_HalfWinBouns).ToString("n0");
		}

		//1秒后打开bigBox
		if (!m_IfDelay) {
			m_DelayGo += Time.deltaTime;
			if (m_DelayGo > m_DelayTime) {
				m_IfDelay = true;
				bigBox.enabled = true;		

				m_WaitTime_f = true;	
				m_HalfWinBouns = 0;	
				WinBouns_Lab.text = ((int)m_HalfWinBouns).ToString("n0");		
				WinBouns_Lab.enabled = true;
			}		
		}

		//关闭1秒之后拉水表
		if (m_IfDelay2) {
			m_DelayGo2 += Time.deltaTime;
			if (m_DelayGo2 > m_DelayTime2) {
				m_IfDelay2 = false;
				m_IfDelay3 = true;
				AllObj.SetActive (false);
				//给钱
				if(m_WinBouns > 0 ){
					m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0f);
					m_ControlMgr.m_EventMgr.SendEvent(  EM_GAMEEVENT.OnlyAddCoinAdmin2,  ((long)m_WinBouns).ToString(), "false");
				}
			}				
		}

		//再3秒后关闭，送全钱
		if (m_IfDelay3) {
			m_DelayGo3 += Time.deltaTime;
			if (m_DelayGo3 > m_DelayTime3) {
				m_IfDelay3 = false;
				UnregisterObjEvent(this);
				m_myMission.AllJackPotType	= 0;
				
				//如果是送全钱，关闭弹窗循环
				m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo,string.Empty,string.Empty);
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OneJackPot,"1",null);
			}				
		}

		//如果选对了
		if (m_IfDelay4) {
			m_DelayGo4 += Time.deltaTime;
			if (m_DelayGo4 > m_DelayTime4) {
				m_IfDelay4 = false;
				if (BGAudioSource != null) {
					BGAudioSource.Stop ();
				}
				UnregisterObjEvent(this);
				m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo,string.Empty,string.Empty);
			}				
		}

		//最后3秒关闭，送全钱
		if (m_IfDelay5) {
			m_DelayGo5 += Time.deltaTime;
			if (m_DelayGo5 > m_DelayTime5) {
				m_IfDelay5 = false;
				UnregisterObjEvent(this);
				m_myMission.AllJackPotType	= 0;
				m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo,string.Empty,string.Empty);
			}				
		}
	}


	/// <summary>
	/// 初始化
	/// 
	/// </summary>
	private void AllJackPotBonusInit()
	{
		// Any other bonus type leaves m_WinBouns at its current value.
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_AllJackPotBonusType == "0") {
			m_WinBouns 				= 	m_myMission.AllJackPotBonus;
		} else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_AllJackPotBonusType == "1") {
			m_WinBouns 				= 	m_ControlMgr.m_DBMgr.m_slotsDB.V_OneJackPotBonusValue;
		}

		InitAllJackpotDia();
		InitAllJackpotValus();

		string BouusName 			= 	"JackpotBonus";
		string missionName 			= 	m_myMission.name;
		Texture2D BouusTex 			= 	m_ControlMgr.m_ResHelper.F_GetTextureInResPack(missionName,BouusName);
		
		if(BouusTex != null)
		{
			m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(JackpotBonus, BouusName, BouusTex, "AllPngWH","AllJackpot");
			JackpotBonus.MakePixelPerfect();
		}
	}
	
	
	/// <summary>
	/// 初始化奖池数值显示
	/// </summary>
	private void InitAllJackpotValus()
	{
		// NextY starts at 350 because the three-panel layout steps down from it on every pass.
		float NextX = 0;
		float NextY = 350;
		float NextXScal = 0;
		float NextYScal = 0;
		int num = 0;
		// Type "0" uses one panel per mission jackpot, type "1" always uses three, and any other
		// value creates none.
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_AllJackPotBonusType == "0") {
			num			=	m_myMission.AllJackPot.Count;		
		} else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_AllJackPotBonusType == "1") {
			num			=	3;		
		}

		for (int i = 1; i <= num; i++) {
			m_JackpotValus.Add (0);

			// With three panels, i = 1, 2 and 3 give y = 150, -30 and -190 with scales 1.2, 1.0
			// and 0.8. Four or five panels alternate x between 300 and 475 and step y down by 75
			// from 150. Any other count keeps x 0, y 350 and scale 0.
			if (num == 3) {
				NextX = 385;
				NextY = NextY - 200 + (i - 1) * 20;
				NextXScal = (float)(1.4 - 0.2 * i);
				NextYScal = (float)(1.4 - 0.2 * i);
			} else if (num == 4) {
				NextX = 300 + ((i - 1) % 2) * 175;
				NextY = 225 - i * 75;
				NextXScal = 0.8f;
				NextYScal = 0.8f;
			} else if (num == 5) {
				NextX = 300 + ((i - 1) % 2) * 175;
				NextY = 225 - i * 75;
				NextXScal = 0.8f;
				NextYScal = 0.8f;
			}
			CreateAllJackpotValue(i, NextX, NextY, NextXScal, NextYScal);
		}
	}


	
	/// <summary>
	/// 初始化 Diamond, 4x4钻石
	/// </summary>
	private void InitAllJackpotDia()
	{
		for (int i=0; i<16; i++) {
			CreateAllJackpotDia(i);
		}
	}

	private void CreateAllJackpotValue(int Index,float PosX,float PosY,float ScalX,float ScalY)
	{
		// Reads V_JackPotOld from its end, so Index 1 shows the last entry; the list needs at
		// least as many entries as there are panels.
		string DiamondNum = m_ControlMgr.m_DBMgr.m_slotsDB.V_JackPotOld[m_ControlMgr.m_DBMgr.m_slotsDB.V_JackPotOld.Count - Index].ToString("n2");
		GameObject tempObj = (GameObject)Object.Instantiate(AllJackpotValue);
		tempObj.name = "DiaSon";
		tempObj.transform.parent = AllJackpotValueFather.transform;	
		tempObj.transform.localPosition = new Vector3(PosX,PosY, -1);
		tempObj.transform.localScale =  new Vector3(ScalX,ScalY,  1);
		AllJackPotValue_pre tempScp = tempObj.GetComponent<AllJackPotValue_pre>();
		if (tempScp != null) {
			tempScp.InitAllJackpotValue(this.gameObject,Index,DiamondNum);
			m_ValueScpList.Add(tempScp);
		} else {
			Debug.LogError("没有找到CreateAllJackpotDia");
		}
	}


	private void CreateAllJackpotDia(int Index)
	{
		// Row-major 4x4 grid with 133-unit spacing: index 5 gives column 1, row 1, placed at
		// (-267, 27).
		int X = Index % 4;
		int Y = Index / 4;
		// AllJackPotDia must hold at least 16 entries, each a symbol from 1 up to the panel count.
		string DiamondNum = m_myMission.AllJackPotDia[Index].ToString();

		GameObject tempObj = (GameObject)Object.Instantiate(AllJackpotDia);
		tempObj.name = "DiaSon";
		tempObj.transform.parent = AllJackpotDiaFather.transform;	
		tempObj.transform.localPosition = new Vector3(-400 + X * 133,160 - Y * 133, -1);
		tempObj.transform.localScale =  new Vector3(1f,1f,  1);

		AllJackPotDiamond_pre tempScp = tempObj.GetComponent<AllJackPotDiamond_pre>();
		if (tempScp != null) {
			tempScp.InitAllJackpotDia(this.gameObject,Index,DiamondNum);
			m_DiaScpList.Add(tempScp);
		} else {
			Debug.LogError("没有找到CreateAllJackpotDia");
		}
	}

	/// <summary>
	/// 点击了钻石之后
	/// </summary>
	/// <param name="index">Index.</param>
	private void OnClickDiamond( int index )
	{
		// The clicked index only chooses which tile reveals. The symbol comes from AllJackPotDia
		// in pick order, so the outcome is fixed by the mission data. Symbol s lights panel Count
		// - s: with three panels, symbol 1 goes to the panel created with Index 3. The hit count
		// minus one (0 to 2) selects its mark.
		if (m_StartGame) {
			int JackpotSymbol = m_myMission.AllJackPotDia[m_AlljackpotAdd] - 1;
			m_JackpotValus[JackpotSymbol]++;

			m_DiaScpList[index].DiamondResult(true,m_myMission.AllJackPotDia[m_AlljackpotAdd]);
			m_AlljackpotAdd ++;

			m_ValueScpList[m_ValueScpList.Count - JackpotSymbol - 1].SetValueTrue(m_JackpotValus[JackpotSymbol] - 1);

			// On the third hit, every tile reveals its own symbol, the win effect is stopped, and
			// the four-second close timer starts.
			if (m_JackpotValus[JackpotSymbol] >= 3) {
				m_StartGame = false;

				for (int i=0; i<16; i++) {
					m_DiaScpList[i].DiamondResult(false,m_myMission.AllJackPotDia[i]);
				}
				m_IfDelay4	=	true;
				if(m_EffSource !=null)
				{
					m_EffSource.Stop();
				}
				PlaySoundEff();
			}		
	 	}
  	}
	/// <summary>
	/// Plays the mission's JackPotWin clip only when it exists and effects are enabled.
	/// </summary>
	private void PlaySoundEff()
	{

		
		string missionName 			= 	m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName,	"JackPotWin") 	!= 	null) {
			if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
			{
				m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip( m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName,	"JackPotWin"), false);	
			}
		}

	}
	

}



/// <summary>
/// 返回lobby, 大类型 Alert类
/// </summary>
public class BackToLobby_pre : ViewBase, AlertHandler, EventHandler
{
	public void F_ShowAlert(string Parameter)
	{

	}

	void Start()
	{

		RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
	}
	
	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		if (EventId == EM_GAMEEVENT.EscCloseAlert) 
		{
			OnClickClose();
		}
		
	}
	
	public void F_ClosedAlert()
	{
		safeUseDB();
		OnClickClose();    
	}
	
	/// <summary>
	/// Yes reports OK; a close click, Escape and F_ClosedAlert all report forgo through
	/// OnClickClose.
	/// </summary>
	void OnClickYes()
	{
		UnregisterObjEvent(this);
              m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.OK,string.Empty,string.Empty);
	}

	void  OnClickClose()
	{
		UnregisterObjEvent(this);
		m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo,string.Empty,string.Empty);
	}
}

/// <summary>
/// 大奖特效，播放4秒
/// </summary>
public class BeforeBigWin_pre : ViewBase, AlertHandler,EventHandler 
{
	/// <summary>
	/// Exactly one entry, chosen by V_BeforeBigWinEff, is activated in Start and destroyed when the
	/// timer ends.
	/// </summary>
	public GameObject[] EffList;
	private bool m_IfEffSound0;
	private float m_EffTimeSound0 = 4;
	private float m_EffTimeSoundGo0;
	private AudioClip m_IconAudio;
	private AudioSource m_IconSource;
	
	void Start()
	{

		safeUseDB();
		RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert,this);
		initSoundEff ();
		// Starts the four-second timer that ends this alert.
		m_IfEffSound0 = true;
		PlayIconSound();
		EffList[m_ControlMgr.m_DBMgr.m_slotsDB.V_BeforeBigWinEff].gameObject.SetActive(true);
	}
	
	public void F_ShowAlert(string Parameter)
	{
	}
	
	/// <summary>
	/// Empty, so an external close request has no effect; the alert ends only by timer or Escape.
	/// </summary>
	public void F_ClosedAlert()
	{
	}
	
	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		if (EventId == EM_GAMEEVENT.EscCloseAlert) {
			OnClickClose();
		}		
	}
	

	void OnClickClose()
	{
		UnregisterObjEvent(this);
		m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel,string.Empty,string.Empty);
	}
	
	void Update()
	{
		if (m_IfEffSound0) {
			m_EffTimeSoundGo0 += Time.deltaTime;
			// When the time passes, the effect is destroyed, the sound is stopped, SpinSound "10"
			// is sent and Cancel is reported.
			if (m_EffTimeSoundGo0 > m_EffTimeSound0) {
				m_EffTimeSoundGo0 = 0;
				m_IfEffSound0	= false;
				Destroy(EffList[m_ControlMgr.m_DBMgr.m_slotsDB.V_BeforeBigWinEff]);
				StopIconSound();
				OnClickClose();
			}

		}	
	}
	
	void OnClickEnd()
	{
		// Setting the elapsed time to the limit lets the next frame's deltaTime push it past the
		// strict comparison, so the alert ends on that frame.
		m_EffTimeSoundGo0	=	m_EffTimeSound0;
	}
	
	private void initSoundEff()
	{

		string missionName 			= 	m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		// The clip stays null when the mission has no BeforeBigWinSound.
		if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName,"BeforeBigWinSound") 				 != 	null) {
			 m_IconAudio 						=		m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName,"BeforeBigWinSound");
		} else {
			m_IconAudio 							= 		null;
		}
		
	}
	
	private  void PlayIconSound()
	{
		if( m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 )
		{
			m_IconSource =  m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_IconAudio,false);
		}
		// SpinSound "3" is sent even when effects are off.
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinSound,"3",null);
	}
	
	private void  StopIconSound()
	{
		if(m_IconSource != null  && m_IconSource.isPlaying)
		{
			m_IconSource.Stop();
		}
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinSound,"10",null);
	}
}
