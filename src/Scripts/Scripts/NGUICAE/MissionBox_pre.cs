/*
 * Drives one mission tile in a scrolling mission list, covering its icon, badges, lock and unlock
 * text, race countdown, jackpot ticker and resource-pack download state, and turns taps on it into
 * a download or a scene change. F_InitMission has to run before Start, because it subscribes to
 * the game events and loads the mission record that Start and every refresh read. Start builds the
 * icon child and fills the panels; the event handlers reload the record by index and run the same
 * refresh path again. Update drives the timed behaviour, which includes the panel alternation, the
 * jackpot count-up, throttled icon downloads, delayed tracking, the delayed scene change, the race
 * countdown, download-progress polling and icon-display retries. Download counters, the
 * entered-mission slot and pack names live on the shared m_ControlMgr objects, so tiles affect
 * each other through them.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MissionBox_pre : ViewBase ,EventHandler
{
	/// <summary>
	/// Sprite names for the race slider fill, chosen in CountRace by the elapsed fraction: up to
	/// 0.7 uses m_FullTime, above 0.7 up to 0.9 uses m_LittleTime, and above 0.9 uses m_LessTime.
	/// </summary>
	string m_FullTime="RaceTimeFont";
	string m_LittleTime="RaceTimeYello";
	string m_LessTime="RaceTimeRed";
	
	
	public UIAtlas IconAtlas;
	
		public	GameObject JackPotFather;		// 	jackpot的大父 grid上就是这个物件
		
		public GameObject RaceFather; 			// 	奖池小父
        public GameObject JackPot;
        public UILabel JackPotValue;
        public GameObject Hand;
	
	/// <summary>
	/// DownLoadFinsh_CallBack sets m_IsDownFinsh and Update consumes it, clearing it and redrawing
	/// the download widgets. m_IsDownAbort is raised with it on abort and cleared at the same
	/// point.
	/// </summary>
	bool m_IsDownFinsh;
	bool m_IsDownAbort;
	
	/// <summary>
	/// Set by ShowMissionDownLoad when the mission's resources are already present. OnClick uses it
	/// to choose between offering a download and entering the mission.
	/// </summary>
	bool m_IsResPackExits;
	public GameObject Hand2;
	public UIAtlas[] PrefabIconAtlas;
	
	/// <summary>
	/// Relative paths built from the mission name, such as "icon/&lt;name&gt;.png". An empty
	/// m_MissionIconPath means no icon path has been chosen yet, and comparing a new path against
	/// the stored one stops the same icon being requested twice.
	/// </summary>
	string m_MissionIconPath = string.Empty;
	string m_MissionIconAniPath = string.Empty;
	string m_MissionResPackPath = string.Empty;
	
	public MissionDB.MissionInfo m_missionInfo;
	
	public GameObject MissionIconPre; // 任务icon预置
		/// <summary>
		/// Component on the child created from MissionIconPre. CreaMissionIcon destroys that child
		/// and makes a new one, so this reference is replaced each time it runs.
		/// </summary>
		Img_MissionIcon_pre	MissionIconScp;	//	任务icon脚本
		
	public GameObject LockObj;
	public UILabel UnLockInfo;
	
	public GameObject RacePanel;
	public UISprite RacePanelBG;  //	bg
	public UILabel PoolNum; // 奖金池
	public UILabel PlayerNum; // 参与人数
	public UILabel CloseTime;  // 关闭时间的文字
		
		public	UISlider CloseSlider;  // 上升条
		public	UISprite SliderFontImg; // 上升条颜色
		
	public BoxCollider TouchBox;
	
	/// <summary>
	/// Collects frame time for the race countdown, so that CloseTime loses one unit per whole
	/// accumulated second.
	/// </summary>
	float m_Refresh=0;
	/// <summary>
	/// m_Index is the MissionDB index used to fetch the record again on each event. m_GroupIndex is
	/// written back to MissionDB when the mission is entered.
	/// </summary>
	int m_Index = 0;
	int m_GroupIndex=0;
	
	public GameObject DownObj;
	public UILabel DownObjLab;
	public UISprite NeedDownImg;
	public UISlider DownLoadSlider;
	public MissionAnim_pre MissionAnim;
	
	public UISprite FeatureGameIcon;
	public UISprite NewGameIcon;
	public UISprite HighRollerIcon;
	public UILabel HighRollerLab;
	public UISprite HotIcon;
	public UISprite VipIcon;		// 	vip专属

	public	UISprite FixBet;				//	固定bet
	
	public AudioClip EnterSound;
	public AudioClip NotEnterSound;
	public AudioClip DownSound;
	
	public GameObject LockAnim;
	private GameObject LockAnimObj;
	
	/// <summary>
	/// Becomes true only after IsExitsMissionIconAniTexture finds the animation atlas and loads it.
	/// MissionPlayAnim does nothing until then.
	/// </summary>
	private bool m_DownLoadedLevelAni=false;
	
	/// <summary>
	/// Set by LoadResFinsh_CallBack. Update then waits m_delayEnterTime, 0.1 s, before saving the
	/// entry time and switching scene.
	/// </summary>
	private bool m_delayEnter = false;
	private float m_delayEnterTimeGo = 0f;
	private float m_delayEnterTime = 0.1f;
	
	/// <summary>
	/// Icon display retry state. ShowMissonIcon sets the elapsed time to 2, which is past the 0.5 s
	/// interval, so the first attempt runs on the next frame. Each failed attempt resets the
	/// elapsed time to 0, so retries follow every 0.5 s until ShowIconTexture succeeds.
	/// </summary>
	private bool m_IfShowIcon = false;
	private float m_CheckIconTime = 0.5f;
	private float m_checkIconTimeGo = 0.5f;
    private bool m_IfIconShowed = false;
	private string m_IconId=string.Empty;
	
	public GameObject IconEffPre;
	private GameObject m_IconEff;


	/// <summary>
	/// Subscribes this tile to five game events and fetches its record by index. The record can be
	/// null, and Start and the event handlers treat that case as a coming-soon tile.
	/// </summary>
	public void F_InitMission(int index, int GroupIndex, GameObject Father = null)
	{
		RegisterEventHandle(EM_GAMEEVENT.missionInfoOk, this);
		RegisterEventHandle(EM_GAMEEVENT.DownLoadComplete, this);
		RegisterEventHandle(EM_GAMEEVENT.NewPlayerNotice, this);
		RegisterEventHandle(EM_GAMEEVENT.JackPotMissonOk, this);
		RegisterEventHandle(EM_GAMEEVENT.OnClickMissionInWindow, this);
		m_Index = index;
		m_GroupIndex=GroupIndex;
		m_missionInfo = m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoByIndex(index);
	}
	
	int i=0;
	/// <summary>
	/// Plays only when a record exists and the animation atlas has been loaded.
	/// </summary>
	public void MissionPlayAnim()
	{
		if (m_missionInfo != null) {
			i++;
			if (m_DownLoadedLevelAni)
				MissionAnim.F_StartPlay();
		}
	}
	
	public void MissionStopAnim()
	{
		MissionAnim.StopPlay();
	}
	
	// Use this for initialization
	float m_IconAniStartTime = 10f;
	/// <summary>
	/// Resets the shared MissionDB icon index to 0, which every tile does in its own Start. A
	/// jackpot is shown only when the last AllJackPot entry is zero or more. The icon animation
	/// start time is staggered by Index*0.2 s, so index 3 gives 10 + 0.6 = 10.6 s.
	/// </summary>
	void Start ()
	{
		m_ControlMgr.m_DBMgr.m_MissionDB.V_IconIndex=0;
		if(m_missionInfo!=null){
			CreaMissionIcon();
			if(m_missionInfo.IsCome)
			{
				MissionComingSoon();
			}
			else if(m_missionInfo.AllJackPot.Count>0&&m_missionInfo.AllJackPot[m_missionInfo.AllJackPot.Count-1]>=0)
			{
				ReFreshMissionJackPot();
			}
			else
			{
				m_IfStartJackPot=false;
				m_StartJackPotGo=0;
				JackPot.SetActive(false);
			}
			ReFreshAllMissionInfo();
		}else{
			CreaMissionIcon();
			MissionComingSoon();
		}
		
		if (m_missionInfo != null) {
			m_IconAniStartTime+=m_missionInfo.Index*0.2f;
		}
	}
	
	/// <summary>
	/// Length of the jackpot count-up in seconds, and the divisor ReFreshMissionJackPot uses for
	/// its speed.
	/// </summary>
	float m_StartJackPotTime=20f;
	
	/// <summary>
	/// Starts equal to the interval, so the first frame with both panels active switches to the
	/// jackpot view straight away.
	/// </summary>
	float m_JackPotGo=5f;
    float m_jackPotTime = 5f;
	bool m_IfJackpot =true;
	
	/// <summary>
	/// Update is called once per frame.
	/// </summary>
	void Update ()
	{
		// While the jackpot and the race panel are both visible, the two sub-panels swap every
		// m_jackPotTime seconds. Without a race panel, RaceFather is simply kept visible.
		if(JackPot.activeSelf){
			if(RacePanel.activeSelf){
			m_JackPotGo+=Time.deltaTime;
			if(m_JackPotGo>=m_jackPotTime){
				m_JackPotGo=0f;
				if(m_IfJackpot){
					m_IfJackpot=false;
					JackPotFather.SetActive(true);
					RaceFather.SetActive(false);
					
				}
				else
				{
					m_IfJackpot=true;
					JackPotFather.SetActive(false);
					RaceFather.SetActive(true);
				}
			}
			}else{
				RaceFather.SetActive(true);
			}
		}
		// The displayed value rises linearly at the speed from ReFreshMissionJackPot. After
		// m_StartJackPotTime seconds it snaps to the exact last jackpot entry, so accumulated
		// floating-point drift is never shown.
		if(m_IfStartJackPot){
			m_StartJackPotGo+=Time.deltaTime;
			
			m_JackPotValue+=Time.deltaTime*m_JackPotValueSpeed;
			if(m_StartJackPotGo>m_StartJackPotTime){
				if(m_missionInfo.AllJackPot.Count>0){
					m_JackPotValue=m_missionInfo.AllJackPot[m_missionInfo.AllJackPot.Count-1];
				}
				m_IfStartJackPot=false;
				m_StartJackPotGo=0f;
			}
			JackPotValue.text=m_JackPotValue.ToString("n0");
		}
		
		
		
		// Deferred icon download. On each timer expiry it proceeds only while
		// ResHelper.IconDownLoadNum is within IconDownLoadMax, otherwise it keeps waiting. The
		// counter goes up here and down in LoadIconFinsh_CallBack.
		if (m_IfDelayDownLoad) {
			m_DelayDownLoadGo+=Time.deltaTime;
			if(m_DelayDownLoadGo>m_DelayDownLoadTime){
				m_DelayDownLoadGo=0f;
				if(m_ControlMgr.m_ResHelper.IconDownLoadNum<=m_ControlMgr.m_ResHelper.IconDownLoadMax )
				{
					m_IfDelayDownLoad=false;
					m_ControlMgr.m_ResHelper.IconDownLoadNum++;
					m_ControlMgr.m_ResHelper.F_DownLoadFile(m_missionInfo.IconUrl, m_MissionIconPath,LoadIconFinsh_CallBack);
				}else{
					m_IfDelayDownLoad=true;
				}
			}
		}
		
		// After a finished download, waits 20 s before sending the download-timing track. The
		// track is sent only if a start time was recorded, and the timer is reset for the next
		// download.
		if (m_IfDelaySend) {
			DelayTime -= Time.deltaTime;
			if (DelayTime < 0) {
				DelayTime = 20f;
				m_IfDelaySend=false;
				if (m_ControlMgr.m_PhoneHelper.m_StartTimeLelDownload != 0) {
					m_ControlMgr.m_PhoneHelper.GetTimingTrackLelDownload();
				}
			}
		}
		
		// After an aborted download, waits 20 s and then reports the "error_download" exception
		// track once.
		if (m_IfDelaySendPause) {
			DelayTimePause -= Time.deltaTime;
			if (DelayTimePause < 0) {
				DelayTimePause = 20f;
				m_IfDelaySendPause=false;
				m_ControlMgr.m_PhoneHelper.GetExceptionTrack("error_download",false);
			}
		}
		
		// Runs the delayed entry set up by OnClick. It stores the current date-time parts against
		// the mission id, tracks the loading start, sends ChangeSound with "0" and loads the
		// "Game" scene.
		if (m_delayEnter) {
			m_delayEnterTimeGo += Time.deltaTime;
			if (m_delayEnterTimeGo > m_delayEnterTime) {
				m_delayEnter = false;
				m_delayEnterTimeGo = 0;
				
				List<int> Times = new List<int>();
				
				Times = m_ControlMgr.m_ResHelper.F_GetDateTime();
				
				m_ControlMgr.m_DBMgr.m_SettingDB.F_SaveMissionRes(m_missionInfo.Id, Times);
				
				m_ControlMgr.m_PhoneHelper.GetTimingTrackLelLoadingStart();
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ChangeSound,"0");
				m_ControlMgr.m_DBMgr.F_ChangeScence("Game",false,false,false);
			}
		}
		// Race countdown. Subtracting 1 instead of zeroing keeps the leftover fraction, so 1.03 s
		// becomes 0.03 s. When CloseTime reaches 0, isRace is cleared and ShowMissionInfo hides
		// the race panel.
		if(m_missionInfo!=null){ // 设置倒计时
			if(m_missionInfo.isRace){
				m_Refresh+=Time.deltaTime;
				if(m_Refresh>=1){
					m_Refresh=m_Refresh-1;
					m_missionInfo.CloseTime--;
					
					if(m_missionInfo.CloseTime<=0){
						m_missionInfo.isRace=false;
					}
					ShowMissionInfo();
				}
			}
		}
		
		// Progress is polled every frame, and a finish flagged by the download callback is acted
		// on right after that poll.
		CheckIsDownShow();
		if(m_IsDownFinsh)
		{
			m_IsDownFinsh = false;
			if (m_IsDownAbort) {
				m_IsDownAbort = false;
			}
			ShowMissionDownLoad();
		}
		
		// Retries ShowIconTexture on the 0.5 s interval until it succeeds.
		if (m_IfShowIcon) {
			if (m_checkIconTimeGo >= m_CheckIconTime) {
				m_IfIconShowed = ShowIconTexture();
				if (m_IfIconShowed)
					m_IfShowIcon = false;
				else {
					m_checkIconTimeGo = 0;
				}
			} else {
				m_checkIconTimeGo += Time.deltaTime;
			}
		}
	}
	
	/// <summary>
	/// Every tile receives each subscribed event, so each branch refetches this tile's own record
	/// by m_Index before acting on it.
	/// </summary>
	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		if (EventId == EM_GAMEEVENT.missionInfoOk) {
			if (Parameter1 == "1") {
				ShowMissonIcon("ICON");
				// m_IfMissionBox1 is true only during this refresh. That lets
				// ReFreshAllMissionInfo send missionInfoOk with "2" at most once, and "2" is
				// ignored by this branch, so the send does not loop.
				m_IfMissionBox1=true;
				m_missionInfo = m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoByIndex(m_Index);
				if(m_missionInfo!=null){
					if(m_missionInfo.IsCome)
					{
						MissionComingSoon();
					}
					else if(m_missionInfo.AllJackPot.Count>0&&m_missionInfo.AllJackPot[m_missionInfo.AllJackPot.Count-1]>=0)
					{
						ReFreshMissionJackPot();
					}
					else
					{
						m_IfStartJackPot=false;
						m_StartJackPotGo=0;
						JackPot.SetActive(false);
					}
					m_IconAniStartTime+=m_missionInfo.Index*0.2f;
					ReFreshAllMissionInfo();
				}else{
					HideMissionIcon2();
					MissionComingSoon();
				}
				m_IfMissionBox1=false;
			}
		}
		else if(EventId==EM_GAMEEVENT.DownLoadComplete)
		{
			// Passes "1" to DownLoadFinsh_CallBack, which maps the value through
			// NetManager.DownLoadType.
			DownLoadFinsh_CallBack("1");
		}
		else if(EventId==EM_GAMEEVENT.JackPotMissonOk)
		{
			// Refreshes only the jackpot. ReFreshMissionJackPot returns early while a count-up is
			// already running.
			if(Parameter1=="0"){
				m_missionInfo = m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoByIndex(m_Index);
				if(m_missionInfo!=null){
					
					if(m_missionInfo.AllJackPot.Count>0&&m_missionInfo.AllJackPot[m_missionInfo.AllJackPot.Count-1]>=0)
					{
						ReFreshMissionJackPot();
					}
					else
					{
						m_IfStartJackPot=false;
						m_StartJackPotGo=0;
						JackPot.SetActive(false);
					}
				}
			}
		}
		else if(EventId==EM_GAMEEVENT.OnClickMissionInWindow)
		{
			m_missionInfo=m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoByIndex(m_Index);
			if(m_missionInfo!=null){
				// Only the tile whose mission Id string matches the parameter reacts, as though it
				// had been tapped.
				if(Parameter1==m_missionInfo.Id.ToString())
				{
					OnClick();
				}
			}
		}
		else if(EventId==EM_GAMEEVENT.NewPlayerNotice)
		{
			// Tutorial pointer. The box is pulled forward to z -70 and its drag handler is
			// disabled so the list cannot be scrolled away from it. Tracking events are sent only
			// at level 1 with novice tips at 0.
			if(Parameter1=="0"&&Parameter2=="1"&& m_missionInfo != null)
			{
				if(m_missionInfo.Index==0){
					if(m_missionInfo.isNew==0){
					transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -70f);
					gameObject.GetComponent<UIDragPanelContents>().enabled = false;
					
                            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0 && m_ControlMgr.m_DBMgr.m_LvDB.V_Level == 1)
                            {
                                m_ControlMgr.m_PhoneHelper.GetEventTrack("5_ChooseGame", "TutorialStep","Tutorial", 1);
                                m_ControlMgr.m_PhoneHelper.GetEventTrack("5_ChooseGameCoins", "TutorialCoins", "Tutorial", m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint);
                            }
					
						Hand.SetActive(true);
					}
				}
				else if(m_missionInfo.Index==1)
				{
					// Box 1 takes the hand only when mission 0's isNew is non-zero, and box 0 only
					// when it is zero. Which of the two gets it therefore depends on the first
					// mission's isNew value.
					if(m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoByIndex(0).isNew!=0)
					{
						transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -70f);
						gameObject.GetComponent<UIDragPanelContents>().enabled = false;
						
                            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0 && m_ControlMgr.m_DBMgr.m_LvDB.V_Level == 1)
                            {
                                m_ControlMgr.m_PhoneHelper.GetEventTrack("5_ChooseGame", "TutorialStep","Tutorial", 1);
                                m_ControlMgr.m_PhoneHelper.GetEventTrack("5_ChooseGameCoins", "TutorialCoins", "Tutorial", m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint);
                            }
						
						Hand.SetActive(true);
					}
				}
			}
		}
	}
	
	
	/// <summary>
	/// Creates the lock animation only if none exists, so repeated taps on a locked tile reuse the
	/// same instance.
	/// </summary>
	void CreateLockAnim(){
		if(LockAnimObj==null){
			LockAnimObj=(GameObject)GameObject.Instantiate(LockAnim);
			LockAnimObj.transform.parent=transform;
			LockAnimObj.transform.localPosition=new Vector3(-283f,55,-8);
			LockAnimObj.transform.localScale = Vector3.one;
		}
	}
	
	/// <summary>
	/// Checks run in order: locked, client version too old, resource pack missing, max bet below
	/// MinBet, then entry. Each sound plays only when the effect setting is non-zero.
	/// </summary>
	void OnClick()
	{
		if(m_missionInfo==null){
			return ;
		}
		
		if(m_missionInfo.islcok)
		{
			if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect!=0)
				m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(NotEnterSound);
			CreateLockAnim();
		}
		else if(m_missionInfo.NeedVer>m_ControlMgr.m_PhoneHelper.V_GameVer)
		{
			m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.NeedUpdateVer,"1");
			if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect!=0)
				m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(NotEnterSound);
		}
		else if(!m_IsResPackExits)
		{
			// If the download in progress is this mission, an info alert is shown. Otherwise the
			// free-space check decides between the confirm prompt and error 30002.
			if(m_ControlMgr.m_ResHelper.V_IsDownFile ){
				if(m_ControlMgr.m_ResHelper.V_DownLoadName==m_missionInfo.name){
					m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.DownLoadInfo,"1");
				}
				else if (IsEnoughFreeSpace())
				{
					ShowConfirmDown();
				}
				else
				{
					m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GameSysErr,"30002");
				}
			}
			else if(IsEnoughFreeSpace())
			{
				ShowConfirmDown();
			}
			else
			{
				m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GameSysErr,"30002");
			}
			// The download sound plays whichever alert or prompt was shown above.
			if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect!=0)
				m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(DownSound);
		}
		else
		{
			// Tiles with isNew 4 skip the MinBet check.
			if (m_ControlMgr.m_DBMgr.m_LvDB.V_MaxBet < m_missionInfo.MinBet && m_missionInfo.isNew != 4) {
				if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect!=0)
					m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(NotEnterSound);
				m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GameSysErr,"30005");
				return;
			}
			
			if(m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips==0&&m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_9==0)
			{
				m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_9=1;
				m_ControlMgr.m_PhoneHelper.GetEventTrack("9_ScenceClick", "TutorialStepNew", "TutorialNew", 1);
			}
			
			
			
			m_ControlMgr.m_DBMgr.m_MissionDB.V_GroupScoreIndex=m_GroupIndex;
			m_ControlMgr.m_DBMgr.m_MissionDB.V_NeedIndexVal=m_GroupIndex;
			// A V_WantEnterMission value of -1 means no entry is pending. The first tap claims the
			// slot, so extra taps during the delay cannot start a second entry.
			// LoadResFinsh_CallBack only sets m_delayEnter, so the pack names assigned just after
			// it are in place before Update changes scene.
			if (m_ControlMgr.m_DBMgr.m_MissionDB.V_WantEnterMission==-1) {
				m_ControlMgr.m_DBMgr.m_MissionDB.V_WantEnterMission=m_missionInfo.Index;
				
				if(m_missionInfo.name==m_ControlMgr.m_DBMgr.m_SettingDB.F_GetNextLevel())
				{
					m_ControlMgr.m_DBMgr.m_SettingDB.F_SaveNextLevel("1");
				}
				
				LoadResFinsh_CallBack("1");
				m_ControlMgr.m_DBMgr.PackName=m_missionInfo.name;
				m_ControlMgr.m_DBMgr.PackNameRes=m_missionInfo.name;
				m_ControlMgr.m_DBMgr.PackPath=m_MissionResPackPath;
			}
			
            if (m_ControlMgr.m_DBMgr.m_LvDB.V_Level == 1)
            {
                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo == "0" && m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep4)
                {
                    m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep4 = false;
                    m_ControlMgr.m_PhoneHelper.GetEventTrack("3_ClickGame_N", "TutorialStep", "Tutorial", 1);
                }
            }
            else if (m_ControlMgr.m_DBMgr.m_LvDB.V_Level >1)
            {
                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo == "0" && m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep4)
                {
                    m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep4 = false;
                    m_ControlMgr.m_PhoneHelper.GetEventTrack("3_ClickGame_N", "TutorialStep", "Tutorial_Old", 1);

                }
            }
			
			
            if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect!=0)
				m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(EnterSound);
		}
	}
	
	/// <summary>
	/// Restarts the jackpot count-up toward the last AllJackPot entry. If the shown value is at or
	/// below the target, it restarts from half of it: a target of 1,000,000 starts at 500,000 and
	/// climbs at 25,000 per second over 20 s. A shown value above the target is kept and the speed
	/// comes out negative, so it counts down.
	/// </summary>
	void ReFreshMissionJackPot()
	{
		JackPot.SetActive(true);
		if(m_IfStartJackPot){
			return ;
		}
		double Value=0;
		if(m_missionInfo.AllJackPot.Count>0){

			 Value=m_missionInfo.AllJackPot[m_missionInfo.AllJackPot.Count-1];
		}
		if(m_JackPotValue<=Value){
			m_JackPotValue=Value/2;
		}
		JackPotValue.text=m_JackPotValue.ToString("n0");
		m_JackPotValueSpeed=(Value-m_JackPotValue)/m_StartJackPotTime;
		m_IfStartJackPot=true;
		m_StartJackPotGo=0;
	}
	
	/// <summary>
	/// Destroys any existing icon child, then adds a fresh one at the tile's local origin with unit
	/// scale.
	/// </summary>
	void CreaMissionIcon()
	{
		if(MissionIconScp!=null){
			GameObject.Destroy(MissionIconScp.gameObject);
			MissionIconScp=null;
		}
			GameObject MissionIcon1=(GameObject)GameObject.Instantiate(MissionIconPre);
			MissionIcon1.name="Img_MissionIcon";
			MissionIcon1.transform.parent=transform;
			MissionIcon1.transform.localPosition=Vector3.zero;
			MissionIcon1.transform.localScale=Vector3.one;
			MissionIconScp=MissionIcon1.GetComponent<Img_MissionIcon_pre>();
	}
	
	/// <summary>
	/// Three branches. An icon sprite named after the mission in a prefab atlas wins first, then
	/// coming-soon tiles, then downloaded icons. Sprite holds the previous icon path, and
	/// missionInfoOk "2" is sent only when a non-empty previous path was replaced during an event
	/// refresh.
	/// </summary>
	void ReFreshAllMissionInfo()
	{
		string Sprite=string.Empty;
		bool IfInPrefab=false;
		for(int i=0;i<PrefabIconAtlas.Length;i++)
		{
			// The loop does not stop at the first match; finding any match gives the same result.
			if(PrefabIconAtlas[i].GetListOfSprites().Contains(m_missionInfo.name))
			{
				IfInPrefab=true;
			}
		}
		
		if (IfInPrefab) {
			if(MissionIconScp!=null){
				MissionIconScp.SetPicPrefab(m_missionInfo.name);
			}else{
				CreaMissionIcon();
				MissionIconScp.SetPicPrefab(m_missionInfo.name);
			}
			string MissionIconPath1="icon/"+m_missionInfo.name+".png";
			if(MissionIconPath1!=m_MissionIconPath)
			{
				Sprite=m_MissionIconPath;
				m_MissionIconPath=MissionIconPath1;
				// The prefab branch still fetches the file icon if it is missing, but with no
				// callback, so it never touches IconDownLoadNum.
				if (!IsExitsMissionIconTexture())
					m_ControlMgr.m_ResHelper.F_DownLoadFile(m_missionInfo.IconUrl, m_MissionIconPath);
					
				if(Sprite!=string.Empty&&m_IfMissionBox1)
				{
					m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.missionInfoOk,"2");
					m_IfMissionBox1=false;
				}
			}
			
			m_MissionResPackPath="ms/"+m_missionInfo.name+".assetbundle";
			ShowMissionInfo();
			ShowMissionDownLoad();
			ShowMissionIcon2();
		}else if(m_missionInfo.IsCome)
		{
			string ComeIconPath="icon/"+m_missionInfo.name+"Come.png";
			if(ComeIconPath!=m_MissionIconPath)
			{
				Sprite=m_MissionIconPath;
				m_MissionIconPath=ComeIconPath;
				ShowMissionIcon();
				if(Sprite!=string.Empty&&m_IfMissionBox1)
				{
					m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.missionInfoOk,"2");
					m_IfMissionBox1=false;
				}
			}
		}
		else
		{
			if(m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips==0)
			{
				// With novice tips at 0, only missions with Index 5 or less get an icon path here.
				if(m_missionInfo.Index<=5){
					string MissionIconPath1="icon/"+m_missionInfo.name+".png";
					if(MissionIconPath1!=m_MissionIconPath)
					{
						Sprite=m_MissionIconPath;
						m_MissionIconPath=MissionIconPath1;
						ShowMissionIcon();
						if(Sprite!=string.Empty&&m_IfMissionBox1)
						{ 
							m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.missionInfoOk,"2");
							m_IfMissionBox1=false;
						}
					}
				}
			}
			else
			{
				string MissionIconPath2="icon/"+m_missionInfo.name+".png";
				if(MissionIconPath2!=m_MissionIconPath)
				{
					Sprite=m_MissionIconPath;
					m_MissionIconPath=MissionIconPath2;
					ShowMissionIcon();
					if(Sprite!=string.Empty&&m_IfMissionBox1)
					{
						m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.missionInfoOk,"2");
						m_IfMissionBox1=false;
					}
				}
			}
			m_MissionResPackPath="ms/"+m_missionInfo.name+".assetbundle";
			ShowMissionInfo();
			ShowMissionDownLoad();
		}
	}
	
	void ReFreshAllMissionAniInfo()
	{
		// Builds the animation icon path from the mission name and requests it only when that path
		// changes.
		string MissionIconPath2="icon/"+m_missionInfo.name+"Ani.png";
		if(MissionIconPath2!=m_MissionIconAniPath)
		{
			m_MissionIconAniPath=MissionIconPath2;
			ShowMissionIconAni();
		}
	}
	
	/// <summary>
	/// Coming-soon tiles are skipped. A missing icon is downloaded now if the shared counter allows
	/// it, otherwise it is deferred to Update through m_IfDelayDownLoad.
	/// </summary>
	void ShowMissionIcon()
	{
		if(!m_missionInfo.IsCome)
		{
			if (!IsExitsMissionIconTexture()) {
				if(m_ControlMgr.m_ResHelper.IconDownLoadNum<=m_ControlMgr.m_ResHelper.IconDownLoadMax)
				{
					m_ControlMgr.m_ResHelper.IconDownLoadNum++;
					m_ControlMgr.m_ResHelper.F_DownLoadFile(m_missionInfo.IconUrl, m_MissionIconPath,LoadIconFinsh_CallBack);
				}
				else
				{
					m_IfDelayDownLoad=true;
				}
			}
			
			ShowMissionIcon2();
		}
	}
	
	/// <summary>
	/// Each isNew value turns on its own badge, and any unlisted value hides all badges. For value
	/// 4, HighRoller is MinBet*OpenRule truncated, so 5000*2.5 gives 12,500. An askType of 2 shows
	/// the VIP icon.
	/// </summary>
	void ShowMissionIcon2()
	{
		if(!m_missionInfo.IsCome&&m_missionInfo!=null){
			if(m_missionInfo.isNew==1)
			{
				if(FeatureGameIcon!=null){
					FeatureGameIcon.enabled=true;
					
				}
			}
			else if(m_missionInfo.isNew==2)
			{
				if(NewGameIcon!=null){
					NewGameIcon.enabled=true;
					
				}
			}
			else if(m_missionInfo.isNew==4)
			{
				m_missionInfo.HighRoller=(int)(m_missionInfo.MinBet*m_missionInfo.OpenRule);
				if(HighRollerIcon!=null){
					HighRollerIcon.enabled=true;
					
				}
				HighRollerLab.text=m_missionInfo.HighRoller.ToString("n0");
				HighRollerLab.enabled = true;
			}
			else if(m_missionInfo.isNew==5)
			{
				if(HotIcon!=null){
					HotIcon.enabled=true;
					
				}
			}
			else if (m_missionInfo.isNew == 6)
			{
				if (FixBet != null) {
				    FixBet.enabled = true;
				}
			} 
			else
			{
				if (FeatureGameIcon != null) {
					FeatureGameIcon.enabled = false;
					NewGameIcon.enabled = false;
					HighRollerIcon.enabled = false;
					HighRollerLab.enabled = false;
					HotIcon.enabled = false;
					FixBet.enabled = false;
				}
			}
			
			if(m_missionInfo.askType==2){
				if(VipIcon!=null){
					VipIcon.enabled=true;
				
				}
			}
			else
			{
				if(VipIcon!=null){
					VipIcon.enabled=false;
				}
			}
		}
	}
	
	void ShowMissionIconAni()
	{
		// The callback re-runs this method, so once the file lands the existence check loads the
		// atlas.
		if(!IsExitsMissionIconAniTexture()){
			m_ControlMgr.m_ResHelper.F_DownLoadFile(m_missionInfo.IconAniUrl, m_MissionIconAniPath,LoadIconAniFinsh_CallBack);
		}
	}
	
	void ShowMissionInfo()
	{
		// The race panel is shown exactly while isRace is true, and the lock overlay follows
		// islcok.
		if(m_missionInfo.isRace){
			RacePanel.SetActive(true);
		}
		else
		{
			RacePanel.SetActive(false);
		}
		if(m_missionInfo.isRace){
			ShowRaceInfo();
		}
		LockObj.SetActive(m_missionInfo.islcok);
		ShowUnLockInfo();
	}
	
	void ShowRaceInfo()	// 比赛table界面
	{
		CountRace();
			PlayerNum.text=m_missionInfo.popleNum.ToString("n0");
			PoolNum.text=m_missionInfo.RacePool;
		
			if(m_missionInfo.RaceType==2){
				RacePanelBG.spriteName="RaceInfo2";
			}else if(m_missionInfo.RaceType==1){
				RacePanelBG.spriteName="RaceInfo";
			}
	}
	
	/// <summary>
	/// The hours field includes whole days, so 93,784 s prints as "26:03:04". The slider shows the
	/// elapsed fraction: CloseTime 600 with AllTime 3600 gives 1 - 0.167 = 0.833, which picks the
	/// yellow fill.
	/// </summary>
	void CountRace()
	{
		TimeSpan ts = new TimeSpan (0,0,m_missionInfo.CloseTime);
			float Slider=1-(float)m_missionInfo.CloseTime/(float)m_missionInfo.AllTime;
			CloseTime.text=string.Format("{0:0}:{1:00}:{2:00}",ts.Days*24+ts.Hours,ts.Minutes,ts.Seconds);
		
			CloseSlider.sliderValue = Slider;
			
			if(Slider <= 0.7f) {
				SliderFontImg.spriteName=m_FullTime;
			}else if(Slider > 0.7f && Slider <= 0.9f){
				SliderFontImg.spriteName=m_LittleTime;
			} else {
				SliderFontImg.spriteName=m_LessTime;
			}
	}
	
	/// <summary>
	/// askType 0 shows the required value, 1 shows "FB" and 2 shows "VIP" plus the value. Any other
	/// askType on a locked tile leaves the label as it was.
	/// </summary>
	void ShowUnLockInfo()
	{
		if(m_missionInfo.islcok)
		{
			if(m_missionInfo.askType==0)
			{
				UnLockInfo.text=m_missionInfo.askValue.ToString("n0");
				UnLockInfo.enabled = true;
			}
			else if(m_missionInfo.askType==1)
			{
				UnLockInfo.text="FB";
				UnLockInfo.enabled = true;
			}
			else if(m_missionInfo.askType==2)
			{
				UnLockInfo.text="VIP"+m_missionInfo.askValue.ToString("n0");
				UnLockInfo.enabled = true;
			}
		}
		else
		{
			UnLockInfo.enabled = false;
		}
		
	}
	
	/// <summary>
	/// Hides the lock, race, download and jackpot parts, leaving only the icon visible.
	/// </summary>
	void MissionComingSoon()
	{
		LockObj.SetActive(false);
		RacePanel.SetActive(false);
		DownObj.SetActive(false);
		JackPot.SetActive(false);
	}
	
	/// <summary>
	/// Tries the prefab atlas, then the stream copy, then the resources copy, and passes m_IconId
	/// to the two file loaders. Returning false makes Update try again 0.5 s later.
	/// </summary>
	public bool ShowIconTexture()
	{
		if(m_missionInfo!=null){
			bool IfInPrefab=false;
			for(int i=0;i<PrefabIconAtlas.Length;i++)
			{
				if(PrefabIconAtlas[i].GetListOfSprites().Contains(m_missionInfo.name))
				{
					IfInPrefab=true;
				}
			}
			
			if (IfInPrefab) {
				if(MissionIconScp!=null){
					MissionIconScp.SetPicPrefab(m_missionInfo.name);
				}else{
					CreaMissionIcon();
					MissionIconScp.SetPicPrefab(m_missionInfo.name);
				}
				return true;
			}
			if(m_ControlMgr.m_ResHelper.F_IsExitsFileInStream(m_MissionIconPath)){
				if(MissionIconScp!=null){
					MissionIconScp.SetPicFromStream(m_MissionIconPath,m_IconId);
				}else{
					CreaMissionIcon();
					MissionIconScp.SetPicFromStream(m_MissionIconPath,m_IconId);
				}
				
				return true;
			}
			else if(m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_MissionIconPath)){
				
				if(MissionIconScp!=null){
					MissionIconScp.SetPicFromRes(m_MissionIconPath,m_IconId,string.Empty);
				}else{
					CreaMissionIcon();
					MissionIconScp.SetPicFromRes(m_MissionIconPath,m_IconId,string.Empty);
				}
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Checks the stream file, then the resources file, then whether a prefab atlas holds a sprite
	/// with the mission's name.
	/// </summary>
	bool IsExitsMissionIconTexture()
	{
		if(m_ControlMgr.m_ResHelper.F_IsExitsFileInStream(m_MissionIconPath)){
			return true;
		}
		else if(m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_MissionIconPath)){
			return true;
		}
		for(int i=0;i<PrefabIconAtlas.Length;i++)
		{
			if(PrefabIconAtlas[i].GetListOfSprites().Contains(m_missionInfo.name))
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// More than a check: on success it also initialises the animation atlas and sets
	/// m_DownLoadedLevelAni.
	/// </summary>
	bool IsExitsMissionIconAniTexture()
	{
		if(m_ControlMgr.m_ResHelper.F_IsExitsFileInStream(m_MissionIconAniPath)){
			MissionAnim.F_InitAtlasFromStream(m_MissionIconAniPath);
			m_DownLoadedLevelAni = true;
			return true;
		}
		else if(m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_MissionIconAniPath)){
			MissionAnim.F_InitAtlasFromRes(m_MissionIconAniPath);
			m_DownLoadedLevelAni = true;
			return true;
		}
		return false;
	}
	
	void LoadResFinsh_CallBack(string xml)
	{
		m_delayEnter = true;
	}
	
	/// <summary>
	/// Frees a download slot, then runs ShowMissionIcon again, which re-checks the file and
	/// requests it once more if it is still missing.
	/// </summary>
	void LoadIconFinsh_CallBack(string xml)
	{
		m_ControlMgr.m_ResHelper.IconDownLoadNum--;
		ShowMissionIcon();
	}
	
	void LoadIconAniFinsh_CallBack(string xml)
	{
		ShowMissionIconAni();
	}
	
	bool IsNeedDownLoadResPack()
	{
		// Returns the inverse of ResHelper.F_IsLoadResPack for this mission's name.
		if(m_ControlMgr.m_ResHelper.F_IsLoadResPack(m_missionInfo.name)==true){
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Decides m_IsResPackExits from the loaded-resource check and the pack-file check. A missing
	/// pack shows either the progress bar or the need-download image, depending on whether any
	/// download is running.
	/// </summary>
	void ShowMissionDownLoad()
	{
		if(m_missionInfo!=null){
			if(!m_missionInfo.islcok){
				if(m_ControlMgr.m_ResHelper.F_IsHasMissionRes(m_missionInfo.name)){
					DownObj.SetActive(false);
					m_IsResPackExits=true;//已经是下载状态
				}
				else if(m_ControlMgr.m_ResHelper.F_IsExitsResPackFile(m_missionInfo.name)){
					DownObj.SetActive(false);
					m_IsResPackExits=true;
				}
				else
				{
					DownObj.SetActive(true);
					m_IsResPackExits=false;
					if(m_ControlMgr.m_ResHelper.V_IsDownFile ){
						NeedDownImg.gameObject.SetActive(false);
						DownLoadSlider.gameObject.SetActive(true);
						DownObjLab.enabled = true;
						
					}else {
						NeedDownImg.gameObject.SetActive(true);
						DownLoadSlider.gameObject.SetActive(false);
						DownObjLab.enabled = false;
					}
				}
			}else{
				DownObj.SetActive(false);
			}
		}
	}
	
	void ShowConfirmDown()
	{
		// While another download runs, a confirm alert is shown that calls back "Confirm_CallBack"
		// on this object by name. Otherwise the download starts at once.
		if(m_ControlMgr.m_ResHelper.V_IsDownFile){
			m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ConfireDownLoad,m_missionInfo.name,gameObject,"Confirm_CallBack");
		}
		else
		{
			Confirm_CallBack2();
		}
	}
	
	
	void Confirm_CallBack()
	{ 
		// On an alert return value of 0, stops the running download and starts this mission's
		// pack.
		if((int)(m_ControlMgr.m_AlertMgr.V_getLastAlertRetVal)==0){
			m_ControlMgr.m_ResHelper.StopDownLoad();
			m_ControlMgr.m_ResHelper.m_IfDownLoadNExtLevel=false;
			m_ControlMgr.m_ResHelper.F_StartDownLoadResPack(m_missionInfo.DownUrl,m_MissionResPackPath,m_missionInfo.name,DownLoadFinsh_CallBack);
		}
	}
	
	void Confirm_CallBack2()
	{
		m_ControlMgr.m_ResHelper.m_IfDownLoadNExtLevel=false;
		m_ControlMgr.m_ResHelper.F_StartDownLoadResPack(m_missionInfo.DownUrl,m_MissionResPackPath,m_missionInfo.name,DownLoadFinsh_CallBack);
	}
	
	bool IsEnoughFreeSpace()
	{
		// On success, records the pack size in ResHelper.V_DownFileSize, which CheckIsDownShow
		// uses as the divisor for FTP progress.
		long Space=m_ControlMgr.m_PhoneHelper.F_GetCanUseSpace();
		
		if(Space<m_missionInfo.FileSize)
		{
			return false;
		}
		
		
		
		
		m_ControlMgr.m_ResHelper.V_DownFileSize=m_missionInfo.FileSize;
		return true;
	}
	
	/// <summary>
	/// For the mission being downloaded, it rebinds ResHelper's finish callback to this tile every
	/// frame and shows progress capped at 0.99. For example, 3,500,000 of 5,000,000 bytes shows
	/// 70%. For any other download, it swaps to the need-download image.
	/// </summary>
	void CheckIsDownShow()
	{
		if(m_missionInfo!=null){
			if(m_ControlMgr.m_ResHelper.V_IsDownFile){
				if(m_ControlMgr.m_ResHelper.V_DownLoadName==m_missionInfo.name){
					DownObj.SetActive(true);
					NeedDownImg.gameObject.SetActive(false);
					DownLoadSlider.gameObject.SetActive(true);
					DownObjLab.enabled = true;
					
					m_ControlMgr.m_ResHelper.DownFinsh_CallBack=DownLoadFinsh_CallBack;
					float FinshProgress=0f;
					if(m_ControlMgr.m_ResHelper.m_IfFtp){
						FinshProgress=(float)m_ControlMgr.m_ResHelper.V_FinshFileSize/(float)m_ControlMgr.m_ResHelper.V_DownFileSize;
					}
					else if(m_ControlMgr.m_ResHelper.downRes!=null)
					{
						FinshProgress=m_ControlMgr.m_ResHelper.downRes.progress;
					}
					if(FinshProgress>1)
						FinshProgress=0.99f;
					DownLoadSlider.sliderValue = FinshProgress;
					DownObjLab.text=(FinshProgress*100f).ToString("n0")+"%";
				}
				else
				{
					NeedDownImg.gameObject.SetActive(true);
					DownLoadSlider.gameObject.SetActive(false);
					DownObjLab.enabled = false;
				}
			}
		}
	}
	
	void DownLoadFinsh_CallBack(string xml)
	{
		// int.Parse throws on non-numeric text. Values other than abort and downOk change nothing.
		int Retval=int.Parse(xml);
		switch (Retval) { 
		case (int)NetManager.DownLoadType.abort:
			m_IsDownAbort=true;
			m_IsDownFinsh=true;
			
			m_IfDelaySendPause = true;
			break;
		case (int)NetManager.DownLoadType.downOk:
			m_IsDownFinsh=true;
			m_IsDownAbort = false;
			
			m_IfDelaySend = true;
			break;
		}
	}
	
	/// <summary>
	/// Icon-download deferral timer and flag, read by Update.
	/// </summary>
	float m_DelayDownLoadGo=0;
	float m_DelayDownLoadTime=0;
	bool m_IfDelayDownLoad=false;
	
	/// <summary>
	/// Jackpot count-up state: the current shown value, its per-second change and the elapsed time.
	/// </summary>
	double m_JackPotValue=0;
	double m_JackPotValueSpeed=0; 
	bool m_IfStartJackPot=false;
	float m_StartJackPotGo=0;
	
	/// <summary>
	/// Countdowns for the delayed success and abort tracking calls, each reset to 20 s after
	/// firing.
	/// </summary>
	float DelayTime=20f;
	float DelayTimePause=20f;
	bool m_IfDelaySend=false;
	bool m_IfDelaySendPause=false;
	bool m_IfMissionBox1=false;
	
	/// <summary>
	/// Setting the elapsed time to 2, past the 0.5 s interval, makes Update try to show the icon on
	/// its very next frame.
	/// </summary>
	public void ShowMissonIcon(string IconId){
		m_IfShowIcon=true;
		m_checkIconTimeGo=2f;
		m_IconId=IconId;
	}
	
	/// <summary>
	/// Stops retries and replaces the icon with a blank fresh child, but only when a record exists.
	/// HideMissionIcon2 does the same without needing a record.
	/// </summary>
	public void HideMissionIcon(){
		m_IfShowIcon=false;
		if(m_missionInfo!=null&&MissionIconScp!=null){
			GameObject.Destroy(MissionIconScp.gameObject);
			MissionIconScp=null;
			CreaMissionIcon();
		}
	}
	
	public void HideMissionIcon2(){
		m_IfShowIcon=false;
		if(MissionIconScp!=null){
			GameObject.Destroy(MissionIconScp.gameObject);
			MissionIconScp=null;
			CreaMissionIcon();
		}
	}

	/// <summary>
	/// Coming-soon tiles and tiles without a record keep their collider state unchanged.
	/// </summary>
	public	void	SetBox(bool ENABLE) {
		if (m_missionInfo != null && !m_missionInfo.IsCome) {
			TouchBox.enabled = ENABLE;
		}
	}
	
	/// <summary>
	/// Destroys the effect instance that CreateEff last stored, on real-mission tiles only.
	/// </summary>
	public	void	DeleteEff() {
		if (m_missionInfo != null && !m_missionInfo.IsCome) {
			if (m_IconEff != null) {
				GameObject.Destroy(m_IconEff);
			}
		}
	}
	
	/// <summary>
	/// Adds the highlight effect as a child at the tile centre, scaled up to 1.1.
	/// </summary>
	public	void	CreateEff() {
		if (m_missionInfo != null && !m_missionInfo.IsCome) {
			m_IconEff = (GameObject)Instantiate(IconEffPre);
			m_IconEff.name = "MissionEff";
			m_IconEff.transform.parent = transform;
			m_IconEff.transform.localPosition = Vector3.zero;
			m_IconEff.transform.localScale = new Vector3(1.1f,1.1f,1.1f);
		}
	}
	
	void OnDestroy(){

		// Removes the event subscriptions made in F_InitMission, so a destroyed tile receives no
		// further events.
		UnregisterObjEvent(this);
	}
	
}
