/*
 * Runs the main lobby scene. Start resets per-session slot flags, registers for game events, picks
 * a themed background, starts background music, re-submits any recorded last purchase to the shop
 * checks and then opens a chain of startup popups. CheckNeedShowOtherWin runs the popup checks in
 * a fixed order and stops at the first one that shows an alert. That alert gets this GameObject
 * and a method name (CloseOtherWin, CloseActive and so on), and those methods call back into the
 * chain so the next check runs. Update drives periodic server syncs on separate timers,
 * auto-closes the settings panel and works through the queue of mission resource packs to
 * download.
 */
using UnityEngine;
using System.Collections;

public class ScenceView : ViewBase, EventHandler
{
		/// <summary>
		/// Used only by CheckMissionInfo, which calls CheckTournament when the mission type is "1".
		/// </summary>
		public ScencePanelController_pre ScencePanelController;
		/// <summary>
		/// Start sets the material main texture of each of these atlases to null.
		/// </summary>
		public UIAtlas[] slotsAtlasArr;
	
		public GameObject SignButton;
		public GameObject SettingPanel;
		public GameObject ControlPanel;
		public UISprite SetNewImg;
		public UILabel vipLvNum;
		public UILabel DoublevipLvNum;
		public GameObject waitAnim;
		public GameObject NoviceTips;
		public GameObject SnowDown;
	
		public UIAtlas BackGroundAtlas;
		/// <summary>
		/// Sprite names looked up in BackGroundAtlas; each themed name falls back to m_BigBg when
		/// the atlas lacks it.
		/// </summary>
		private string m_BigBg = "big_bg";
		private string m_BigBgSnow = "big_bg_snow";
		private string m_BigBgNewYear = "big_bg_newyear";
		private string m_BigBgLove = "big_bg_Love";
		 
		public GameObject SnowDownEff;
		
		public UISprite BackGround;
		public UISprite BackGround2;
		public GameObject Center;
	
		public bool m_ShowSetting;
	
		/// <summary>
		/// Read once by the popup chain, which then clears it; the daily turntable opens only if
		/// V_NoviceTips is also 1.
		/// </summary>
		public bool m_NeedShowDayBonus;
		/// <summary>
		/// One-shot guards: once set, the matching check passes without showing its alert again.
		/// </summary>
		private bool m_checkBagFirst;
		private bool m_checkFBInviteFirst;
		private bool m_checkStartGameBagFirst;
		/// <summary>
		/// Period and accumulator pairs: each Update adds deltaTime to the accumulator and fires
		/// when it reaches the period. A nonzero start shortens the first wait, e.g. the jackpot
		/// sync first fires after 45 − 35 = 10 s.
		/// </summary>
		private float m_ReUpdate = 61f;
		private float m_PassTime;
		private float m_JackPotPassTime = 35f;
		private float m_JackPotReUpdate = 45f;
		private float m_JackPotReUpdate2 = 21f;
		private float m_JackPotPassTime2 = 0f;

		/// <summary>
		/// Set by CheckStartGameBag so that a GetBagOK event is acted on only after a start-game
		/// bag alert was offered.
		/// </summary>
		private bool ifBag;
		/// <summary>
		/// Snapshot of V_StartGameBagNum taken in Start; once numGoing reaches it,
		/// CheckStartGameBag stops offering bags.
		/// </summary>
		private int startGameBagNum;
		/// <summary>
		/// Counts claim attempts, with success and failure both counted.
		/// </summary>
		private int numGoing;
		
		/// <summary>
		/// True from Start until the chain first reaches the activity step, so activity popups run
		/// once per scene.
		/// </summary>
		public bool m_ifCheckActive;
		private bool m_ifCheckFirstBuy = true;
	
		/// <summary>
		/// Scratch values reused by the ActiveOk image download loop.
		/// </summary>
		private SettingDB.ActivityInfo m_activityTemp;
		private int m_ActivityNum;
		
		public GameObject BuyEffect;
		
		public GameObject VipObjX1;
		public UILabel LabVipObjX2;
		public UILabel ExpLabX2;
		public UILabel DoubleCoinX2;

		/// <summary>
		/// Starts 10 s short of m_ActivityReUpdate (181 − 171), so the first activity refresh comes
		/// about 10 s after scene start.
		/// </summary>
		public float m_ActivityPassTime = 171f;
		private float m_ActivityReUpdate = 181f;
		/// <summary>
		/// Local cache paths built as "active/" plus the MD5 of each image URL.
		/// </summary>
		private string m_BackImg = string.Empty;
		private string m_GoToImg = string.Empty;
		private string m_CloseImg = string.Empty;
		
		/// <summary>
		/// The accumulator starts equal to the period and the test is strict (&gt;), so the first
		/// queue check runs on the first frame with a positive deltaTime.
		/// </summary>
		private float m_CheckDownLoadNextLvlTime = 10f;
		private float m_CheckDownLoadNextLvlGo = 10f;
		 
		private MissionDB.MissionInfo m_missionInfo;
		private string m_MissionResPackPath;
	
		/// <summary>
		/// Settings auto-close timer: the panel closes itself 6 s after it is opened.
		/// </summary>
		private float m_CloseSetting = 0f;
		private float m_CloseSettingAll = 6f;
		
		/// <summary>
		/// Each of these popups is shown at most once per instance of this view.
		/// </summary>
		private bool CheckOnceCard;
		private bool CheckOnceFund;
	

		
		/// <summary>
		/// False until the first MissionAndPay_CallBack, so only the first response is passed on
		/// with false and later ones with true.
		/// </summary>
		private bool m_StartCheck;
		
		private bool m_IfCloseSetting;
		
		public AudioClip BGSound;
	
		/// <summary>
		/// Handle from the sound manager, kept so the loop can be stopped before a restart or on a
		/// ChangeSound "0" event.
		/// </summary>
		private AudioSource m_BGSound;
		
		/// <summary>
		/// Set once the chain gets past the card and fund checks; gates race reward polling and the
		/// ScenceViewRace bonus alert.
		/// </summary>
		private bool m_IfCheck;
	
		private void Start ()
		{
			safeUseDB ();
			// Clears any random activity type left over from the slots and race screens.
			m_ControlMgr.m_DBMgr.m_slotsDB.M_RandomActivityType = string.Empty;
			m_ControlMgr.m_DBMgr.m_RaceDB.M_RandomActivityType = string.Empty;
	
			m_ControlMgr.m_DBMgr.m_slotsDB.HasCollectIconJackPot = false;
			m_ControlMgr.m_DBMgr.m_slotsDB.HasCollectWild = false;
			m_ControlMgr.m_DBMgr.m_slotsDB.HasTopCollect = false;
			m_ControlMgr.m_DBMgr.m_slotsDB.m_hasOnceJackPotCollect = false;
			m_ControlMgr.m_DBMgr.m_slotsDB.m_hasCollectSprite = false;
	
			m_ControlMgr.m_DBMgr.m_ShopDB.F_GetShopInfo ();
	
			for (int i=0; i<slotsAtlasArr.Length; i++) {
				slotsAtlasArr [i].spriteMaterial.mainTexture = null;
			}
	
			// First sync happens here, so with m_PassTime starting at 0 the next one comes 61 s
			// later.
			SyncMissionAndPay ();
			// Loading timing is tracked only when a start time was recorded (nonzero).
			if (m_ControlMgr.m_PhoneHelper.m_StartTimeLoading != 0) {
				m_ControlMgr.m_PhoneHelper.GetTimingTrackLoading ();
			}
	
			// HandleEventMsg receives each of these events.
			RegisterEventHandle (EM_GAMEEVENT.CheckDayBonus, this);
			RegisterEventHandle (EM_GAMEEVENT.VipInfoOk, this);
			RegisterEventHandle (EM_GAMEEVENT.GetBagOK, this);
			RegisterEventHandle (EM_GAMEEVENT.GetBagNotOK, this);
			RegisterEventHandle (EM_GAMEEVENT.ActiveOk, this);
			RegisterEventHandle (EM_GAMEEVENT.ClearScence, this);
			RegisterEventHandle (EM_GAMEEVENT.ChangeSound, this);
			RegisterEventHandle (EM_GAMEEVENT.ScenceViewRace, this);
			RegisterEventHandle (EM_GAMEEVENT.FacebookBonusEvent, this);
			RegisterEventHandle (EM_GAMEEVENT.missionInfoOk, this);
	
			if (m_ControlMgr.m_DBMgr.m_LvDB.V_isNew) {
				m_ControlMgr.m_AlertMgr.F_ShowAlert (EM_AlertStyle.WelcomeBonus, string.Empty, null, string.Empty, true);
			}
			// Snapshot taken before the chain runs, so bags claimed during this scene do not
			// change the limit.
			startGameBagNum = m_ControlMgr.m_DBMgr.m_BagDB.V_StartGameBagNum;
			numGoing = 0;
	
			ShowSetIsNew ();
	
			// Must be set before CheckNeedShowOtherWin so the first pass reaches the activity
			// popups.
			m_ifCheckActive = true;
			
			m_ControlMgr.m_PhoneHelper.F_GetDailyTruetable ();
			CheckNeedShowOtherWin ();
	
			ShowVipInfo ();
	        
			// Theme 0 uses the default; 1 snow, 2 new year and 3 love use their sprite if the
			// atlas has it; any other value uses the default. For theme 1 without "big_bg_snow",
			// BackGround gets "big_bg", BackGround2 is untouched and both snow objects are still
			// enabled.
			if (m_ControlMgr.m_PhoneHelper.m_Theme == 0) {
				BackGround.spriteName = m_BigBg;
			
			} else if (m_ControlMgr.m_PhoneHelper.m_Theme == 1) {
				if (BackGroundAtlas.GetListOfSprites().Contains (m_BigBgSnow)) {
					BackGround.spriteName = m_BigBgSnow;
					BackGround2.spriteName = m_BigBgSnow;
				} else {
					BackGround.spriteName = m_BigBg;
				}
				SnowDown.SetActive (true);
				SnowDownEff.SetActive (true);
			} else if (m_ControlMgr.m_PhoneHelper.m_Theme == 2) {
				if (BackGroundAtlas.GetListOfSprites().Contains (m_BigBgNewYear)) {
					BackGround.spriteName = m_BigBgNewYear;
				} else {
					BackGround.spriteName = m_BigBg;
				}
			} else if (m_ControlMgr.m_PhoneHelper.m_Theme == 3) {
				if (BackGroundAtlas.GetListOfSprites().Contains (m_BigBgLove)) {
					BackGround.spriteName = m_BigBgLove;
				} else {
					BackGround.spriteName = m_BigBg;
				}
			} else {
				BackGround.spriteName = m_BigBg;
			}
			if (m_ControlMgr.m_DBMgr.m_ShopDB.V_BuyEffect == "1") {
				BuyEffect.SetActive (true);
			}
	        
			m_ControlMgr.m_WebHelper.V_IfDisconnect = true;
			PlayBGSound ();
	
			// Sends the "2_ChooseGame_N" tutorial event once, labelled Tutorial at level 1 and
			// Tutorial_Old above it; clearing V_TestSttep3 stops repeats. Levels below 1 send
			// nothing.
			if (m_ControlMgr.m_DBMgr.m_LvDB.V_Level == 1) {
	            
				if (m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo == "0") {
					if (m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep3) {
						m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep3 = false;
						m_ControlMgr.m_PhoneHelper.GetEventTrack ("2_ChooseGame_N", "TutorialStep", "Tutorial", 1);
					}
				}
			} else if (m_ControlMgr.m_DBMgr.m_LvDB.V_Level > 1) {
	            
				if (m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo == "0") {
					if (m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep3) {
						m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep3 = false;
						m_ControlMgr.m_PhoneHelper.GetEventTrack ("2_ChooseGame_N", "TutorialStep", "Tutorial_Old", 1);
					}
				}
			}
	        
			if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0) {
				m_ControlMgr.m_DBMgr.m_SettingDB.SaveNoviceTipsInfo ();
			}
			
			if (m_ControlMgr.m_DBMgr.m_LvDB.F_CtrlsInfo (4)) {
			}
	 
			m_ControlMgr.m_DBMgr.m_MissionDB.F_GetMissionDownload (m_ControlMgr.m_DBMgr.m_LvDB.V_Level);
	
	        
			// Each V_NewIfNoviceTips flag is raised to 1 so its step runs once; step 7 also sends
			// its tracking event.
			if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0 && m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_00 == 0) {
				m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_00 = 1;
			}
	        
			if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0 && m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_7 == 0) {
				m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_7 = 1;
				m_ControlMgr.m_PhoneHelper.GetEventTrack ("7_BackHome", "TutorialStepNew", "TutorialNew", 1);
			}
	        
			if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0) {
				m_ControlMgr.m_DBMgr.m_SettingDB.SaveNewNoviceTipsInfo ();
			}
	       
			CheckADHasPlay ();

			m_ControlMgr.m_PhoneHelper.CheckAppNum();
	        
	        
			// PurchaseType selects the shop check to repeat, and argument order differs by type: 1
			// and 2 pass Value3, Value1, Value2; 3 passes Value4, Value1, Value2, Value3; 4 passes
			// Value3, Value1, Value2, Value4. Other types are ignored.
			if (m_ControlMgr.m_DBMgr.m_SettingDB.IfLastPurchase ()) {
				switch (m_ControlMgr.m_DBMgr.m_SettingDB.GetLastPurchase ().PurchaseType) {
				case 1:
					m_ControlMgr.m_DBMgr.m_ShopDB.F_CheckBuyIsSuccessPig2 (
						m_ControlMgr.m_DBMgr.m_SettingDB.GetLastPurchase ().PurchaseValue3, 
						m_ControlMgr.m_DBMgr.m_SettingDB.GetLastPurchase ().PurchaseValue1, 
						m_ControlMgr.m_DBMgr.m_SettingDB.GetLastPurchase ().PurchaseValue2
					);
					break;
				case 2:
					m_ControlMgr.m_DBMgr.m_ShopDB.F_CheckBuyIsSuccessWheel2 (
						m_ControlMgr.m_DBMgr.m_SettingDB.GetLastPurchase ().PurchaseValue3, 
						m_ControlMgr.m_DBMgr.m_SettingDB.GetLastPurchase ().PurchaseValue1, 
						m_ControlMgr.m_DBMgr.m_SettingDB.GetLastPurchase ().PurchaseValue2
					);
					break;
				case 3:
					m_ControlMgr.m_DBMgr.m_ShopDB.F_CheckBuyIsSuccess2 (
						m_ControlMgr.m_DBMgr.m_SettingDB.GetLastPurchase ().PurchaseValue4, 
						m_ControlMgr.m_DBMgr.m_SettingDB.GetLastPurchase ().PurchaseValue1, 
						m_ControlMgr.m_DBMgr.m_SettingDB.GetLastPurchase ().PurchaseValue2, 
						m_ControlMgr.m_DBMgr.m_SettingDB.GetLastPurchase ().PurchaseValue3
					);
					break;
				case 4:
					m_ControlMgr.m_DBMgr.m_ShopDB.F_CheckBuyIsSuccessRace2 (
						m_ControlMgr.m_DBMgr.m_SettingDB.GetLastPurchase ().PurchaseValue3, 
						m_ControlMgr.m_DBMgr.m_SettingDB.GetLastPurchase ().PurchaseValue1, 
						m_ControlMgr.m_DBMgr.m_SettingDB.GetLastPurchase ().PurchaseValue2, 
						m_ControlMgr.m_DBMgr.m_SettingDB.GetLastPurchase ().PurchaseValue4
					);
					break;
				default:
					break;
				}
			}
		}
	
		/// <summary>
		/// Any stored value other than the literal "false" counts as a played ad. It is copied to
		/// ClickAdType, V_NoAlertCoins is set to "1" and the key is deleted so this runs once per
		/// stored value.
		/// </summary>
		private void CheckADHasPlay ()
		{
			if (PlayerPrefs.GetString ("HasPlayAd", "false") != "false") {
				m_ControlMgr.m_PhoneHelper.ClickAdType = PlayerPrefs.GetString ("HasPlayAd");
				m_ControlMgr.m_DBMgr.m_SettingDB.V_NoAlertCoins = "1";
				PlayerPrefs.DeleteKey ("HasPlayAd");
			}
		}
	
		/// <summary>
		/// Needs m_missionInfo set first. A free space equal to FileSize passes, and only on
		/// success is the size stored in V_DownFileSize.
		/// </summary>
		private bool IsEnoughFreeSpace ()
		{
			long freeSpace = m_ControlMgr.m_PhoneHelper.F_GetCanUseSpace ();
			if (freeSpace < m_missionInfo.FileSize) {
				return false;
			}
	
			m_ControlMgr.m_ResHelper.V_DownFileSize = m_missionInfo.FileSize;
			return true;
		}
		
		/// <summary>
		/// The string is the numeric EM_DownState; a non-numeric value makes int.Parse throw. On
		/// success the queue advances; on failure the head entry stays queued for the next timed
		/// retry in Update.
		/// </summary>
		private void DownLoadFinsh_CallBack (string xml)
		{
			int tempState = int.Parse (xml);
			switch (tempState) {
			case (int)EM_DownState.DownSuccess:
				DownLoadNextLevel ();
				break;
			case (int)EM_DownState.DownFaile:
				break;
			default:
				break;
			}
		}
		
		/// <summary>
		/// Works on the head of V_NextOpenMission. An entry whose resources are already loaded or
		/// whose pack file exists is removed, and the method recurses to the next one. Otherwise a
		/// download starts only if none is running and space suffices, and the entry stays queued.
		/// Example: queue [A, B] with A on disk removes A and checks B in the same call.
		/// </summary>
		private void DownLoadNextLevel ()
		{
			if (m_ControlMgr.m_DBMgr.m_LvDB.V_NextOpenMission.Count > 0) {
				m_missionInfo = m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoByName (m_ControlMgr.m_DBMgr.m_LvDB.V_NextOpenMission [0]);
				m_MissionResPackPath = "ms/" + m_missionInfo.name + ".assetbundle";
					
				if (!m_ControlMgr.m_ResHelper.F_IsHasMissionRes (m_missionInfo.name)) {
					if (!m_ControlMgr.m_ResHelper.F_IsExitsResPackFile (m_missionInfo.name)) {
						if (!m_ControlMgr.m_ResHelper.V_IsDownFile && IsEnoughFreeSpace ()) {
							m_ControlMgr.m_ResHelper.m_IfDownLoadNExtLevel = true;
							m_ControlMgr.m_ResHelper.F_StartDownLoadResPack (m_missionInfo.DownUrl, m_MissionResPackPath, m_missionInfo.name, DownLoadFinsh_CallBack);
						}
					} else {
						m_ControlMgr.m_DBMgr.m_LvDB.V_NextOpenMission.RemoveAt (0);
						DownLoadNextLevel ();
					}
				} else {
					m_ControlMgr.m_DBMgr.m_LvDB.V_NextOpenMission.RemoveAt (0);
					DownLoadNextLevel ();
				}
			}
		}
	
		private void Update ()
		{
			// Android Escape and Menu presses are tracked as "back_home"; Escape is also handled
			// below on every platform.
			if (Application.platform == RuntimePlatform.Android) {
				if (Input.GetKeyDown (KeyCode.Escape)) {
					m_ControlMgr.m_PhoneHelper.GetEventTrack ("back_home", "QUIT", "QUIT", 1);
				}
			}
        
			if (Application.platform == RuntimePlatform.Android) {
				if (Input.GetKeyDown (KeyCode.Menu)) {
					m_ControlMgr.m_PhoneHelper.GetEventTrack ("back_home", "QUIT", "QUIT", 1);
				}
			}
	        
	        
			// The timer only advances while the queue is non-empty and is reset to 0 when it
			// fires, so any overshoot is dropped.
			if (m_ControlMgr.m_DBMgr.m_LvDB.V_NextOpenMission.Count > 0) {
				m_CheckDownLoadNextLvlGo += Time.deltaTime;
				if (m_CheckDownLoadNextLvlGo > m_CheckDownLoadNextLvlTime) {
					m_CheckDownLoadNextLvlGo = 0;
					DownLoadNextLevel ();
				}
			}
	        
	        
			// Escape closes the top alert through EscCloseAlert; with no alert open it asks for
			// quit confirmation and records quit timing.
			if (Input.GetKeyDown (KeyCode.Escape)) {
	            
				if (m_ControlMgr.m_AlertMgr.F_IsHasAlert ()) {
					m_ControlMgr.m_EventMgr.SendEvent (EM_GAMEEVENT.EscCloseAlert, null, null);
				} else {
					m_ControlMgr.m_AlertMgr.F_ShowAlert (EM_AlertStyle.QuitConfirm, string.Empty, null, string.Empty, true);
					m_ControlMgr.m_PhoneHelper.GetTimingTrackQuit ();
				}
			}
	        
			m_PassTime += Time.deltaTime;
	        
			if (m_PassTime >= m_ReUpdate) {
				m_PassTime = 0f;
				SyncMissionAndPay ();
			}
			
	        
			m_JackPotPassTime += Time.deltaTime;
	        
			if (m_JackPotPassTime >= m_JackPotReUpdate) {
				m_JackPotPassTime = 0f;
				SyncJackPot ();
			}
			
	        
			// Race reward polling starts only after the chain sets m_IfCheck, which also resets
			// this timer to 0.
			if(m_IfCheck){
				m_JackPotPassTime2 += Time.deltaTime;
	            
				if (m_JackPotPassTime2 >= m_JackPotReUpdate2) {
					m_JackPotPassTime2 = 0f;
					SyncRaceReward ();
				}
			}
			
	        
			m_ActivityPassTime += Time.deltaTime;
	        
			if (m_ActivityPassTime >= m_ActivityReUpdate) {
				m_ActivityPassTime = 0f;
				ActivitySyncMissionAndPay ();
				m_ControlMgr.m_DBMgr.m_LvDB.F_GetVideo777Info ();
			}
	        
	        
			// Armed only while the panel is shown, so the OnClickSetting toggle here always closes
			// it.
			if (m_IfCloseSetting) {
				m_CloseSetting += Time.deltaTime;
	            
				if (m_CloseSetting >= m_CloseSettingAll) {
					m_CloseSetting = 0f;
					m_IfCloseSetting = false;
					OnClickSetting ();
				}
			}
		}
		
		/// <summary>
		/// Handles the events registered in Start; CheckDayBonus is accepted but does nothing.
		/// </summary>
		public void HandleEventMsg (EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
		{
			if (EventId == EM_GAMEEVENT.CheckDayBonus) {
			} else if (EventId == EM_GAMEEVENT.VipInfoOk) {
				ShowVipInfo ();
			} else if (EventId == EM_GAMEEVENT.GetBagOK) {
				if (ifBag) {
					getStartGameBag ();
					ifBag = false;
				}
			} else if (EventId == EM_GAMEEVENT.GetBagNotOK) {
				getRewardNotSuccess ();
			} else if (EventId == EM_GAMEEVENT.ClearScence) {
				// Destroys the Center object itself, so later access to Center finds a destroyed
				// object.
				Destroy (Center.gameObject);
			} else if (EventId == EM_GAMEEVENT.ChangeSound) {
				// "0" stops the music, "1" restarts it, and any other value is ignored.
				if (Parameter1 == "0") {
					StopBGSound ();
				} else if (Parameter1 == "1") {
					PlayBGSound ();
				}
			} else if (EventId == EM_GAMEEVENT.ActiveOk) {
				// Effect 6 active hides VipObjX1 and inactive shows it, in both cases only when
				// F_CtrlsInfo(3) holds. Effects 1 and 8 fill their labels from string ids 10144
				// and 10143 with "n0" grouping (2000 becomes "2,000" under an English culture). A
				// label keeps its old text when its effect is −1.
				int activeEff = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetActiveEff (6);
	            
				if (activeEff != -1) {
					if (m_ControlMgr.m_DBMgr.m_LvDB.F_CtrlsInfo (3)) {
						VipObjX1.SetActive (false);
					}
				} else {
					if (m_ControlMgr.m_DBMgr.m_LvDB.F_CtrlsInfo (3)) {
						VipObjX1.SetActive (true);
					}
				}
	            
				activeEff = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetActiveEff (1);
	            
				if (activeEff != -1) {
					ExpLabX2.text = string.Format (m_ControlMgr.m_DBMgr.F_GetStrById (10144), activeEff.ToString ("n0"));
				}
	            
				activeEff = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetActiveEff (8);
	            
				if (activeEff != -1) {
					DoubleCoinX2.text = string.Format (m_ControlMgr.m_DBMgr.F_GetStrById (10143), activeEff.ToString ("n0"));
				}
	            
				if (m_ControlMgr.m_DBMgr.m_SettingDB.F_GetActiveEff (9) != -1) {
	                
				}
	            
	            
				m_ActivityNum = m_ControlMgr.m_DBMgr.m_SettingDB.V_ActivityInfoNum;
				if (m_ActivityNum > 0) {
					for (int i=0; i<m_ActivityNum; i++) {
						m_activityTemp = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetActiveByIndex (i);
						m_BackImg = "active/" + m_ControlMgr.m_PhoneHelper.CalculateMD5Hash (m_activityTemp.ActiveImgAdd);
						m_GoToImg = "active/" + m_ControlMgr.m_PhoneHelper.CalculateMD5Hash (m_activityTemp.GotoImgAdd);
						m_CloseImg = "active/" + m_ControlMgr.m_PhoneHelper.CalculateMD5Hash (m_activityTemp.CloseImgAdd);
	                    
						// Only the background image is checked in the cache; when it is absent,
						// all three images are downloaded.
						if (!m_ControlMgr.m_ResHelper.F_IsExitsFileInRes (m_BackImg)) {
							m_ControlMgr.m_ResHelper.F_DownLoadFile (m_activityTemp.ActiveImgAdd, m_BackImg, null);
							m_ControlMgr.m_ResHelper.F_DownLoadFile (m_activityTemp.GotoImgAdd, m_GoToImg, null);
							m_ControlMgr.m_ResHelper.F_DownLoadFile (m_activityTemp.CloseImgAdd, m_CloseImg, null);
						}
					}
				}
	            
			} else if (EventId == EM_GAMEEVENT.ScenceViewRace) {
				// Shown only when a rank bonus exists, the chain has reached m_IfCheck and race
				// end info is present.
				if (m_ControlMgr.m_DBMgr.m_RaceDB.V_HasRankBonus () && m_IfCheck && m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo != null) {
					m_ControlMgr.m_AlertMgr.F_ShowAlert (EM_AlertStyle.EndHasBonus, "0", null, string.Empty, true);
	           
				}
			} else if (EventId == EM_GAMEEVENT.FacebookBonusEvent) {
				// Clears the flag first so CheckFacebookBonus will not show the same alert again
				// when the chain re-runs.
				if (Parameter1 == "-1") {
					m_ControlMgr.m_PhoneHelper.IfFacebookBonus = false;
					m_ControlMgr.m_AlertMgr.F_ShowAlert (EM_AlertStyle.FaceBookBonus, "0", gameObject, "CloseOtherWin", true);
				}
			} else if (EventId == EM_GAMEEVENT.missionInfoOk) {
				if (Parameter1 != "2") {
					CheckMissionInfo ();
				}
			}
		}
	
		private void OnClickGetMoreGold ()
		{   
			// Passes a fixed 2000 to F_ChangePlayerPoint.
			m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPoint (2000);
		}
	
		private void OnClickAbout ()
		{
			m_ControlMgr.m_AlertMgr.F_ShowAlert (EM_AlertStyle.ContactUs, string.Empty, null, string.Empty, true);
		}
	
		private void OnClickSign ()
		{
			m_ControlMgr.m_AlertMgr.F_ShowAlert (EM_AlertStyle.DayBonusNew4, "0", null, string.Empty, true);
		}
	
		/// <summary>
		/// Opening arms the 6 s auto-close timer and closing disarms it; both reset the elapsed
		/// time.
		/// </summary>
		public void OnClickSetting ()
		{
			m_ShowSetting = !m_ShowSetting; 
	       
			if (m_ShowSetting) {
				SettingPanel.SetActive (true);
				m_IfCloseSetting = true;
				m_CloseSetting = 0f;
			} else {
				SettingPanel.SetActive (false);
				m_IfCloseSetting = false;
				m_CloseSetting = 0f;
			}
	        
			m_ControlMgr.m_PhoneHelper.GetEventTrack ("click_setting", "CLICK", "UI", 1);
		}
	
		private void OnClickRank ()
		{
			m_ControlMgr.m_AlertMgr.F_ShowAlert (EM_AlertStyle.Top100, string.Empty, null, string.Empty, true);
	        
			m_ControlMgr.m_PhoneHelper.GetEventTrack ("click_rank", "CLICK", "UI", 1);
		}
	
		private void OnClickQuit ()
		{
			m_ControlMgr.m_DBMgr.F_ChangeScence ("Quit", false, true, false, false);
		}
		
		private void OnClickOpenVip ()
		{
			m_ControlMgr.m_AlertMgr.F_ShowAlert (EM_AlertStyle.VipShowInfo, string.Empty, null, string.Empty, true);
	        
			m_ControlMgr.m_PhoneHelper.GetEventTrack ("click_vip", "CLICK", "UI", 1);
			
		}
	
		/// <summary>
		/// Returns true only when no activity is left at V_ShowActiveIndex. Otherwise it rolls a
		/// value in [0, 1] against RateFirst while V_ActivityOne is set, or Rate otherwise. It
		/// shows the ActiveInfoBox if the roll is lower, or goes straight to CloseActive if not,
		/// and returns false either way so the caller stops; CloseActive carries the chain on.
		/// </summary>
		public bool StartShowActive ()
		{
	        
			if (m_ControlMgr.m_DBMgr.m_SettingDB.V_ShowActiveIndex < m_ControlMgr.m_DBMgr.m_SettingDB.V_ActivityInfoNum) {
				var tempRandom = Random.Range (0f, 1f);
	            
				if (m_ControlMgr.m_DBMgr.m_LvDB.V_ActivityOne) {
					if (tempRandom < m_ControlMgr.m_DBMgr.m_SettingDB.F_GetActiveByIndex (m_ControlMgr.m_DBMgr.m_SettingDB.V_ShowActiveIndex).RateFirst) {
						m_ControlMgr.m_AlertMgr.F_ShowAlert (EM_AlertStyle.ActiveInfoBox, m_ControlMgr.m_DBMgr.m_SettingDB.V_ShowActiveIndex.ToString (), gameObject, "CloseActive", true);
	                
						return false;
					} else {
						CloseActive ();
						return false;
					}
				} else {
					if (tempRandom < m_ControlMgr.m_DBMgr.m_SettingDB.F_GetActiveByIndex (m_ControlMgr.m_DBMgr.m_SettingDB.V_ShowActiveIndex).Rate) {
						m_ControlMgr.m_AlertMgr.F_ShowAlert (EM_AlertStyle.ActiveInfoBox, m_ControlMgr.m_DBMgr.m_SettingDB.V_ShowActiveIndex.ToString (), gameObject, "CloseActive", true);
	                
						return false;
					} else {
						CloseActive ();
						return false;
					}
				}
			}
			
			return true;
		}
	
		/// <summary>
		/// Advances to the next activity. Example: two activities with Rate 0 are both skipped, the
		/// index reaches 2, and CloseOtherWin re-enters the chain with m_ifCheckActive already
		/// false.
		/// </summary>
		private void CloseActive ()
		{
			m_ControlMgr.m_DBMgr.m_SettingDB.V_ShowActiveIndex += 1;
			if (m_ControlMgr.m_DBMgr.m_SettingDB.V_ShowActiveIndex < m_ControlMgr.m_DBMgr.m_SettingDB.V_ActivityInfoNum) {
				StartShowActive ();
			} else {
				CloseOtherWin ();
			}
		}
		
		/// <summary>
		/// V_NewsTime holds six underscore-separated integers read as year, month, day, hour,
		/// minute and second, and fewer parts throw. A first part of "0" shows the badge outright.
		/// Otherwise the badge shows only when the stored time is earlier than the time of the news
		/// item at index 0. With no news, the badge is left as it is.
		/// </summary>
		private void ShowSetIsNew ()
		{
			if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewInfoNum > 0) {
				var temp = new System.Collections.Generic.List<int> ();
				string[] timeParts = m_ControlMgr.m_DBMgr.m_SettingDB.V_NewsTime.Split ('_');
	            
				if (timeParts [0] == "0") {
					SetNewImg.enabled = true;
				} else {
					foreach (string part in timeParts) {
						temp.Add (int.Parse (part));
					}
	                 
					var time_1 = new System.DateTime (temp [0], temp [1], temp [2], temp [3], temp [4], temp [5]);
	                
					timeParts = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetNewByIndex (0).NewsTime.Split ('_');
	                    
					temp.Clear ();
	                
					foreach (string part in timeParts) {
						temp.Add (int.Parse (part));
					}
	                
					var time_2 = new System.DateTime (temp [0], temp [1], temp [2], temp [3], temp [4], temp [5]);
	                
					if (System.DateTime.Compare (time_1, time_2) < 0) {
						SetNewImg.enabled = true;
					} else {
						SetNewImg.enabled = false;
					}
				}
	            
			}
		}
		
		/// <summary>
		/// Runs only when V_Effect is nonzero, and stops the previous clip first so this view keeps
		/// one playing handle.
		/// </summary>
		private void PlayBGSound ()
		{
			if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0) {
				if (m_BGSound != null) {
					if (m_BGSound.isPlaying) {
						m_BGSound.Stop ();
					}
				}
               
				m_BGSound = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip (BGSound, true);
			}
		}
       
		private void StopBGSound ()
		{
			if (m_BGSound != null) {
				if (m_BGSound.isPlaying) {
					m_BGSound.Stop ();
				}
			}
		}


		public void SetOff ()
		{
			SetNewImg.enabled = false;
		}
		
		/// <summary>
		/// Shows the tips object and halts the chain while either tips flag is 0.
		/// </summary>
		private bool CheckNoviceTips ()
		{
			if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0 || m_ControlMgr.m_DBMgr.m_SettingDB.V_IfNoviceTipsThird == 0) {
				NoviceTips.SetActive (true);
				return false;
			}
	        
			return true;
		}
		
		/// <summary>
		/// Rolls against V_RateFirst or V_Rate, as in StartShowActive. The offer appears only while
		/// V_IfFirstPurch is set and the VIP level is −1.
		/// </summary>
		private bool CheckFirstBuy ()
		{
			var tempRandom = Random.Range (0f, 1f);
	        
			if (m_ControlMgr.m_DBMgr.m_LvDB.V_ActivityOne) {
				if (tempRandom < m_ControlMgr.m_DBMgr.m_SettingDB.V_RateFirst) {
					if (m_ControlMgr.m_DBMgr.m_SettingDB.V_IfFirstPurch && m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv == -1) {
						m_ControlMgr.m_AlertMgr.F_ShowAlert (EM_AlertStyle.FirstPurch, string.Empty, gameObject, "CloseOtherWin", true);
						return false;
					}
				}
			} else {
				if (tempRandom < m_ControlMgr.m_DBMgr.m_SettingDB.V_Rate) {
					if (m_ControlMgr.m_DBMgr.m_SettingDB.V_IfFirstPurch && m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv == -1) {
						m_ControlMgr.m_AlertMgr.F_ShowAlert (EM_AlertStyle.FirstPurch, string.Empty, gameObject, "CloseOtherWin", true);
						return false;
					}
				}
			}
	        
			return true;
		}
        
		private bool CheckFacebookBonus ()
		{
			if (m_ControlMgr.m_PhoneHelper.IfFacebookBonus) {
				m_ControlMgr.m_PhoneHelper.IfFacebookBonus = false;
				m_ControlMgr.m_AlertMgr.F_ShowAlert (EM_AlertStyle.FaceBookBonus, "0", gameObject, "CloseOtherWin", true);
				return false;
			}
	        
			return true;
		}
		
		private bool CheckFBNewPlayer ()
		{
			if (m_ControlMgr.m_DBMgr.m_LvDB.V_IsFBFirstLogin) {
				m_ControlMgr.m_AlertMgr.F_ShowAlert (EM_AlertStyle.GameSysErr, "99998", gameObject, "CloseOtherWin", true);
				return false;
			}
	        
			return true;
		}
		
		private bool CheckHasFBInviteBonus ()
		{
			// Checked only on the first call; a later call passes even if the invite flag is still
			// set.
			if (!m_checkFBInviteFirst) {
				m_checkFBInviteFirst = true;
				if (m_ControlMgr.m_DBMgr.m_FriendGiftDB.V_IsFBFriendInvited) {
					m_ControlMgr.m_AlertMgr.F_ShowAlert (EM_AlertStyle.GameSysErr, "100000", gameObject, "CloseFBInviteBonus", true);	
					return false;
				}
			}
			return true;
		}
	
		private bool CheckHasBagBonus ()
		{
			if (!m_checkBagFirst) {
				m_checkBagFirst = true;
				if (m_ControlMgr.m_DBMgr.m_BagDB.V_BagBonusList.Count > 0) {
					m_ControlMgr.m_AlertMgr.F_ShowAlert (EM_AlertStyle.GameSysErr, "99995", gameObject, "CloseBagBonus", true);	
					return false;
				}
			}
			return true;
		}
	
		private bool CheckStartGameBag ()
		{
			// Once numGoing reaches the Start snapshot the check is disabled. Example: a snapshot
			// of 2 allows two claim attempts.
			if (numGoing >= startGameBagNum) {
				m_checkStartGameBagFirst = true;
			}
			ifBag = true;
			if (!m_checkStartGameBagFirst) {
				if (m_ControlMgr.m_DBMgr.m_BagDB.V_StartGameBagNum > 0) {
					m_ControlMgr.m_AlertMgr.F_ShowAlert (EM_AlertStyle.GameSysErr, "100001", gameObject, "CloseStartGameBag", true);	
					return false;
				} else {
					m_checkStartGameBagFirst = true;
				}
			}
			return true;
		}
	
		private void ShowPlayerDayBonusNew ()
		{
			m_ControlMgr.m_AlertMgr.F_ShowAlert (EM_AlertStyle.DailyTurntable, string.Empty, gameObject, "CloseDayBonus", true);
		}
		
		/// <summary>
		/// Checks run in order and the first that shows an alert returns. Every close callback
		/// re-enters from the top, and one-shot flags let already-handled steps pass. A version
		/// check in progress aborts the whole pass.
		/// </summary>
		public void CheckNeedShowOtherWin ()
		{
			if (m_ControlMgr.m_PhoneHelper.CheckingVersion) {
				return;
			}
			
			m_ControlMgr.m_PhoneHelper.reLoadOK = false;
			
			if (CheckFacebookBonus () == false)
				return;
			if (CheckNoviceTips () == false)
				return;
			if (CheckFBNewPlayer () == false)
				return;
			m_ControlMgr.m_DBMgr.m_SettingDB.F_GetAllNews ();
			if (!CheckOnceCard) {
				if (m_ControlMgr.m_DBMgr.m_LvDB.V_IfCanCollectCard) {
					CheckOnceCard = true;
					Debuger.Log ("222");
					m_ControlMgr.m_AlertMgr.F_ShowAlert (EM_AlertStyle.CardInfo, "1", gameObject, "CloseOtherWin", true);	
					return;
				}
			}
			
			if (!CheckOnceFund) {
				if (m_ControlMgr.m_DBMgr.m_LvDB.V_BuyFundCollectMax != -1) {
					// Shown when the max tier is set and not yet collected. Example: max 5 with
					// collected [1, 2] shows the popup; [1, 5] skips it.
					if (m_ControlMgr.m_DBMgr.m_LvDB.V_BuyFundCollect.Count == 0 || (m_ControlMgr.m_DBMgr.m_LvDB.V_BuyFundCollect.Count > 0 && !(m_ControlMgr.m_DBMgr.m_LvDB.V_BuyFundCollect.Contains (m_ControlMgr.m_DBMgr.m_LvDB.V_BuyFundCollectMax)))) {
						CheckOnceFund = true;
						m_ControlMgr.m_AlertMgr.F_ShowAlert (EM_AlertStyle.FundInfo, "1", gameObject, "CloseOtherWin", true);	
						return;
					}
				}
			}
			
			m_IfCheck = true;
			m_JackPotPassTime2 = 0;
	        
			// The turntable does not halt the chain, so the activity step below still runs in the
			// same pass.
			if (m_NeedShowDayBonus) {
				m_NeedShowDayBonus = false;
				if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1) {
					ShowPlayerDayBonusNew ();
				}
			}
	        
			if (m_ifCheckActive) {
				m_ifCheckActive = false;
				m_ControlMgr.m_DBMgr.m_SettingDB.V_ShowActiveIndex = 0;
	            
				if (!StartShowActive ()) {
					return;
				}
			}
	        
			if (m_ifCheckFirstBuy) {
				CheckFirstBuy ();
				m_ifCheckFirstBuy = false;
			}
			
			// Reached only on a pass that is not stopped by the activity step; afterwards rolls
			// use Rate rather than RateFirst.
			m_ControlMgr.m_DBMgr.m_LvDB.V_ActivityOne = false;
		}
		
		private void DayBonusAddCoinAnim ()
		{
			StartCoroutine (WaitForDayBonus ());
		}
		
		private void CloseDayBonus ()
		{   
			CheckNeedShowOtherWin ();
		}
		
		/// <summary>
		/// After 2 s the current alert's return value is set to forgo.
		/// </summary>
		IEnumerator WaitForDayBonus ()
		{
			yield return new WaitForSeconds (2f);
	        
			m_ControlMgr.m_AlertMgr.F_AfterSetAlertRetVal (EM_AlertRetVal.forgo);
		}
		
		private void CloseOtherWin ()
		{
			CheckNeedShowOtherWin ();
		}
		
		private void CloseFBInviteBonus ()
		{
			CheckNeedShowOtherWin ();
		}
		
		/// <summary>
		/// Requests the gift by V_StartGameBagID and shows the wait animation until GetBagOK or
		/// GetBagNotOK arrives.
		/// </summary>
		private void CloseStartGameBag ()
		{
			m_ControlMgr.m_DBMgr.m_BagDB.F_GetGiftById (m_ControlMgr.m_DBMgr.m_BagDB.V_StartGameBagID, 0);
			waitAnim.SetActive (true);
		}
	
		/// <summary>
		/// Counts the attempt, drops the first start-game bag entry and resumes the chain.
		/// </summary>
		private void getStartGameBag ()
		{
			numGoing++;
			waitAnim.SetActive (false);
			m_ControlMgr.m_DBMgr.m_BagDB.V_StartGameBagList.RemoveAt (0);
			CheckNeedShowOtherWin ();
		}
	
		/// <summary>
		/// A failed claim still counts toward the snapshot limit, so a failing bag is not offered
		/// forever.
		/// </summary>
		private void getRewardNotSuccess ()
		{
			numGoing++;
			waitAnim.SetActive (false);
			CheckNeedShowOtherWin ();
		}
	
		private void CloseBagBonus ()
		{
			if (m_ControlMgr.m_DBMgr.m_BagDB.V_BagBonusList.Count > 0) {
				m_ControlMgr.m_DBMgr.m_BagDB.V_BagBonusList.Clear ();
			}
			CheckNeedShowOtherWin ();
		}
		
		/// <summary>
		/// Posts "getSlotDynamicInfo" with box=1; the response goes to MissionAndPay_CallBack.
		/// </summary>
		private void SyncMissionAndPay ()
		{
			Hashtable xml = new Hashtable ();
			
			xml.Add ("box", "1");
	        
			m_ControlMgr.m_WebHelper.F_PostInfoGetResult ("getSlotDynamicInfo", xml, MissionAndPay_CallBack, false);
		}
        

		private void ActivitySyncMissionAndPay ()
		{
			m_ControlMgr.m_DBMgr.m_SettingDB.F_GetAllPreferential ();
		}
		
		/// <summary>
		/// The same response feeds both the user-collect and the slots-info handlers.
		/// </summary>
		void MissionAndPay_CallBack (string xml)
		{
			m_ControlMgr.m_DBMgr.m_LvDB.UserCollect_CallBack (xml);
			if (m_StartCheck) {
				m_ControlMgr.m_DBMgr.m_MissionDB.SlotsInfo_CallBack (xml, true);
			} else {
				m_ControlMgr.m_DBMgr.m_MissionDB.SlotsInfo_CallBack (xml, false);
			}
	        
			m_StartCheck = true;
		}
		
		
		/// <summary>
		/// Only type "1" leads to an action; the other listed types and unlisted ones do nothing.
		/// </summary>
		void CheckMissionInfo ()
		{
			switch (m_ControlMgr.m_DBMgr.m_MissionDB.V_NeedMissionType) {
			case "0":
				break;
			case "1":
				ScencePanelController.CheckTournament ();
				break;
			case "2":
				break;
			case "3":
				break;
			}
		}
		
		private void SyncJackPot ()
		{
			m_ControlMgr.m_DBMgr.m_MissionDB.F_GetJackPotInfo ();
			m_ControlMgr.m_DBMgr.m_MissionDB.F_GetRaceInfo ();
		}
	
		
		private void SyncRaceReward ()
		{
			m_ControlMgr.m_DBMgr.m_RaceDB.F_GetRaceReward ();
		}
	
		/// <summary>
		/// A negative level (no VIP) is shown as "0", and both labels are enabled in every case.
		/// </summary>
		private void ShowVipInfo ()
		{
			int tempLv = m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv;
	        
			if (tempLv >= 0) {
				vipLvNum.enabled = true;
				vipLvNum.text = tempLv.ToString ();
				DoublevipLvNum.enabled = true;
				DoublevipLvNum.text = tempLv.ToString ();
			} else {
				vipLvNum.text = "0";
				vipLvNum.enabled = true;
				DoublevipLvNum.text = "0";
				DoublevipLvNum.enabled = true;
			}
		}
}
