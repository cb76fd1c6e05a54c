/*
 * Unity component that connects the slot game to Android Java plugins, Google Play billing,
 * Facebook requests, ad SDKs and analytics, and runs the startup login against the game server.
 * Start reads configuration strings and Java class names from the string table, and the lazily
 * created Java handles use those names for every native call made later. F_CheckNewVersion posts
 * device and account fields to m_CheckVerAdd, and NewVersion_CallBack then follows a server
 * redirect, shows an error alert, or sets the server URL and passes each XML section to the
 * database objects. F_BuyItem records the product id that BuyItemInfo_CallBack later uses to route
 * the native purchase result, and m_ifBuyGoogle holds back the reload in Update while a purchase
 * is open. Ad playback picks its provider from m_IfVungle, which the Init methods set, and keeps
 * the not-enough-coins flag for the tracking calls in the ad callbacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using Facebook;
using System.Linq;
using LitJson;
using UnityEngine;
using UnityEngine.Advertisements;
using System.Security.Cryptography;
using System.Text;

public class PhoneHelper : ViewBase
{
    //------------------ ANDROID --------------------
    AndroidJavaClass m_javaGoogleAnaly;
    /// <summary>
    /// Cached handle to the utility Java class named by AndroidSlotUitlsClass. findJavaClass
    /// creates it on first use.
    /// </summary>
    AndroidJavaClass m_javaC;
    /// <summary>
    /// Billing Java instance. findJavaBillingClass creates it with two constructor arguments, but
    /// F_InitShopItem replaces it with a three-argument instance when that method runs first.
    /// </summary>
    AndroidJavaObject m_PayJaveObj;
    AndroidJavaClass m_NewJaveObj;
    //------------------ ANDROID --------------------
    public bool m_IsCheckVer = false;//是否检查以及验证了游戏版本
    public int m_Theme = 0;//主题多少 为0时没有详细概要
    private bool m_enableTestMode = false;//是否开启测试模式
    /// <summary>
    /// Ad provider selector read by CheckAd and StartADPlay: 0 is Unity Ads (the default and what
    /// InitUnity sets), 1 is Vungle, 2 is AppLovin.
    /// </summary>
    private int m_IfVungle = 0;//是否使用了Vungle
    public bool m_IfNotEnough = false;//用于区分金币不足是否弹出Vungle视频
    /// <summary>
    /// Purchase type stored by F_BuyItem and passed to F_CheckBuyIsSuccess when a regular shop
    /// purchase succeeds.
    /// </summary>
    private int m_DescType = 0;//购买金币为1
    /// <summary>
    /// Tick count taken in Start. GetTimingTrackQuit measures total play time from it.
    /// </summary>
    private long m_StartTime;
    /// <summary>
    /// Start ticks for the loading timers. Each one is set by its ...Start method and reset to 0
    /// after it is reported.
    /// </summary>
    public long m_StartTimeLoading = 0;
    public long m_StartTimeLelLoading = 0;
    public long m_StartTimeLelDownload = 0;

    public bool IfDebug = false;//是否为debug模式
    public bool IfADBag = false;
    public bool IFInitAd = false;
    public bool IfAdDownCoins = false;
    public int AppNum = 0;
    public int AppFileNum = 0;
    public bool IfGoogleBag = false;
    public int RateBonus = 0;
    public int IfNewServer = 0;//是否为新服务器
    public bool IfTouchSpin = false;
    public bool IfBigNum = false;//是否为大数值
    /// <summary>
    /// Set by F_BuyItem and cleared by BuyItemInfo_CallBack. While it is true, the timed reload in
    /// Update does not run.
    /// </summary>
    private bool m_ifBuyGoogle = false;//是否点击购买
    //检查版本：
    public bool CheckingVersion = false;//是否正在检查版本
    /// <summary>
    /// Once it is set in Update, every later frame that finds a ScenceView on "Camera" pulses
    /// V_ActivityOne and asks the scene to re-check its pop-up windows.
    /// </summary>
    public bool reLoadOK = false;//reLoad 成功
    public bool IfFacebookBonus = false;//是否facebook送金币成功
    //----------------------------------------异步 统计结束统计时间------------------------------------------
    static Dictionary<string, int> cd;
    //-----------------------------游戏的版本信息-----------------
    float m_gameVer = 1.2f;
    /// <summary>
    /// Both version floats are replaced in Start from string ids 50009 and 50012. The support email
    /// subject reports both.
    /// </summary>
    float m_gameVerSetting = 1.2f;
    string m_gamePlatform = "Google";
    /// <summary>
    /// Server base URL built from the "server" attribute in NewVersion_CallBack. F_InitGcm passes
    /// it to the native push registration, so it is empty until the version check succeeds.
    /// </summary>
    string m_serverUrl = string.Empty;
    /// <summary>
    /// Cache for F_GetUUID. Once filled, its prefix stays fixed even if m_CheckVerId changes later.
    /// </summary>
    string m_UUID = string.Empty;
    /// <summary>
    /// Java class names loaded in Start. The findJava... properties read them only on first access,
    /// so Start must run before any native call.
    /// </summary>
    string AndroidSlotUitlsClass = string.Empty;
    string AndroidBillingClass = string.Empty;
    string AndroidGoogleAnalyClass = string.Empty;
    string AndroidGNewClass = string.Empty;


    /// <summary>
    /// Sets the debug and big-number flags, loads configuration from the string table, and starts
    /// the play-time and reload timers. It must run before the native wrappers are used, because
    /// the Java class names and the billing public key come from here.
    /// </summary>
    void Start()
    {
        // Debug mode is on only when the serialized check address equals one of two fixed debug
        // values. GetEventTrack uses one of those same values to tag actions with "_Test".
        if (m_CheckVerAdd == "http://203.0.113.10:8080/slot/loading2" || m_CheckVerAdd == "http://192.168.0.134:8080/slot/loading2")
        {
            IfDebug = true;
        }
        // String id 50016 acts as a switch. NewVersion_CallBack checks it again after a server
        // redirect.
        if (ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(50016) == "BigNum")
        {
            IfBigNum = true;
        }
		// Test mode and the memory probes are turned on only for a debug build on the Google
		// platform. Other platforms leave m_enableTestMode unchanged.
		if (IfDebug) {
			Debuger.EnableLog = true;
			if(ViewBase.m_ControlMgr.PlatformType==EM_PlatformType.Google){
				m_enableTestMode = true;
                F_GetTotalMem();
                F_GetAvailMem();
				}

		} else {
			Debuger.EnableLog = false;
			if(ViewBase.m_ControlMgr.PlatformType==EM_PlatformType.Google){
				m_enableTestMode = false;
				}
		}

        // Runs before the string-table reads that follow. safeUseDB is not defined in this file.
        safeUseDB();

        //--------------------基本信息初始化----------------------
        m_CheckVerId = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(50000);
		// The ids from 50000 upward map to fixed configuration: game id, name, Facebook pages,
		// email, Java class names, billing key, versions and platform.
		m_GameName = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(50001);
        m_FBHomeAdd = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(50003);
		m_FBLikeAdd = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(50004);
        AndroidGNewClass = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(50015);
		m_EmailAdd = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(50005);
		AndroidSlotUitlsClass = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(50006);
		AndroidBillingClass = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(50007);
		m_PublicKey = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(50008);
		// InvariantCulture makes a stored "1.2" parse as 1.2 on devices whose locale uses a comma
		// as the decimal separator. A value that cannot be parsed throws here and stops the rest
		// of Start.
		m_gameVer = float.Parse(ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(50009), System.Globalization.CultureInfo.InvariantCulture);
		AndroidGoogleAnalyClass = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(50011);
		m_gameVerSetting = float.Parse(ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(50012), System.Globalization.CultureInfo.InvariantCulture);
		m_gamePlatform = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(50013);
        // Stored in ticks (100 ns units). GetTimingTrack divides the difference by 10000 to get
        // milliseconds.
        m_StartTime = DateTime.Now.Ticks;
        // Starts the reload timer that Update compares against.
        m_TimeOutReloadGo = System.DateTime.Now;

        // The preference is read as a string. Any value other than "open", including a missing
        // key, turns touch spin off.
        if (PlayerPrefs.GetString("TouchSpin") == "open")
        {
            ViewBase.m_ControlMgr.m_PhoneHelper.IfTouchSpin = true;
        }
        else
        {
            ViewBase.m_ControlMgr.m_PhoneHelper.IfTouchSpin = false;
        }
    }
    float GoTime = 1;
    /// <summary>
    /// Time of the previous Update frame in most cases. Update resets it on every frame that does
    /// not reload, so the 200-second test measures the gap between two frames rather than total
    /// idle time.
    /// </summary>
    DateTime m_TimeOutReloadGo;
    /// <summary>
    /// Cleared elsewhere to block the timed reload. Update sets it back only after a frame gap of
    /// more than one second.
    /// </summary>
    public bool canReLoad = true;
    #region
    /// <summary>
    /// Runs once per frame and performs the scene re-check and the timed reload. The reload needs
    /// the ScenceView on "Camera", no open purchase, and canReLoad.
    /// </summary>
    void Update()
    {
        if (IfDebug)
        {
            GoTime += Time.deltaTime;
            if (GoTime <= 0)
            {
                GoTime = 1;
                F_GetMyMem();
            }
        }
        // GameObject.Find("Camera") is called several times per frame while reLoadOK holds.
        // V_ActivityOne is true only for the duration of CheckNeedShowOtherWin.
        if (reLoadOK && GameObject.Find("Camera").GetComponent<ScenceView>() != null)
        {
            ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_ActivityOne = true;
            GameObject.Find("Camera").GetComponent<ScenceView>().m_ifCheckActive = true;
            GameObject.Find("Camera").GetComponent<ScenceView>().CheckNeedShowOtherWin();
            ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_ActivityOne = false;
        }
        // Because the branches below reset m_TimeOutReloadGo on each frame, this fires only after
        // one frame gap longer than 200 seconds, such as when the application stops updating while
        // paused. The reload then refetches the daily wheel, the version, the preferential offers
        // and the activity list, and sends ActiveOk.
        if (DateTime.Now.Subtract(m_TimeOutReloadGo).TotalSeconds > 200 && !m_ifBuyGoogle && canReLoad && GameObject.Find("Camera").GetComponent<ScenceView>() != null)
        {
            ViewBase.m_ControlMgr.m_PhoneHelper.m_IsCheckVer = true;
            reLoadOK = true;
            F_GetDailyTruetable();
            F_GetVersion();
            if (ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.F_CtrlsInfo(4) && ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_DailyTurntable.Count > 0)
            {
                GameObject.Find("Camera").GetComponent<ScenceView>().m_NeedShowDayBonus = true;
            }
            ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.F_GetAllPreferential();
            ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_ShowActiveIndex = 0;
            ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ActiveOk, null);
            m_TimeOutReloadGo = System.DateTime.Now;
        }
        else if (DateTime.Now.Subtract(m_TimeOutReloadGo).TotalSeconds > 1 && !canReLoad)
        {
            // Reached when canReLoad is false and the last frame gap exceeded one second. It
            // re-arms the reload and restarts the timer.
            m_TimeOutReloadGo = System.DateTime.Now;
            canReLoad = true;
        }
        else
        {
            // Normal frame: restarting the timer here keeps the 200-second test tied to a single
            // long gap.
            m_TimeOutReloadGo = System.DateTime.Now;
        }
    }
	


#endregion
    
	
    /// <summary>
    /// Creates the Java class from AndroidGNewClass on first access and returns the cached handle
    /// afterwards. The class name must already be loaded by Start.
    /// </summary>
    private AndroidJavaClass findJavaNewClass
    {
        get
        {
            if (m_NewJaveObj == null)
            {
                m_NewJaveObj = new AndroidJavaClass(AndroidGNewClass);
                if (m_NewJaveObj == null)
                {
                    throw new MissingReferenceException(string.Format("BelravexSlotUtils failed to load {0} class", AndroidGNewClass));
                }
            }
            return m_NewJaveObj;
        }
    }
    /// <summary>
    /// Lazily created analytics Java class. Every Get...Track method calls static methods on it, on
    /// Android only.
    /// </summary>
    private AndroidJavaClass findJavaGoogleAnalyClass
    {
        get
        {
            if (m_javaGoogleAnaly == null)
            {
                m_javaGoogleAnaly = new AndroidJavaClass(AndroidGoogleAnalyClass);
                if (m_javaGoogleAnaly == null) { throw new MissingReferenceException(string.Format("BelravexSlotUtils failed to load {0} class", AndroidGoogleAnalyClass)); }
            }
            return m_javaGoogleAnaly;
        }
    }
    /// <summary>
    /// Lazily created utility Java class used for the UUID, email, push notifications, clearing
    /// notifications and exiting.
    /// </summary>
    private AndroidJavaClass findJavaClass
    {
        get
        {
            if (m_javaC == null)
            {
                m_javaC = new AndroidJavaClass(AndroidSlotUitlsClass);
                if (m_javaC == null) { throw new MissingReferenceException(string.Format("BelravexSlotUtils failed to load {0} class", AndroidSlotUitlsClass)); }
            }
            return m_javaC;
        }
    }
    /// <summary>
    /// Creates the billing object with the public key and "DataMgr" if F_InitShopItem has not
    /// already built one. Later calls reuse the cached instance.
    /// </summary>
    private AndroidJavaObject findJavaBillingClass
    {
        get
        {
            if (m_PayJaveObj == null)
            {
                m_PayJaveObj = new AndroidJavaObject(AndroidBillingClass, new object[] { m_PublicKey, "DataMgr" });
            }
            return m_PayJaveObj;
        }
    }
    #region
    /// <summary>
    /// Handles rewards that were pending while the player was away, each keyed by a settings value
    /// that is cleared after use so it is handled once. The checks cover a pending rate bonus, a
    /// recorded app or file count, a recorded package to check, and the no-alert coin flag.
    /// </summary>
    public void CheckAppNum()
    {
        // A non-empty RateBonus means a rating reward is pending. The reward is marked as rated
        // and cleared before F_GetRateUsResult2 is requested.
        if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.RateBonus != "")
        {
            if (ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_IfRate != "1")
            {
                ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_IfRate = "1";
            }
            ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.RateBonus = "";
            Debuger.Log("F_GetRateUsResult2kill");
            ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.F_GetRateUsResult2();
        }
        // V_AppNum of zero means no count was recorded. Any other value is compared with the
        // current counts and then reset to 0 together with V_AppFileNum.
        if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_AppNum != 0)
        {
            Debuger.Log("V_AppNum:" + ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_AppNum + "GetAppNum():" + GetAppNum() + "V_AppNumType:" + ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_AppNumType);
            // Either count growing since it was recorded picks the branch that passes false as the
            // first argument to F_GetADCoins2. Otherwise true is passed.
            if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_AppNum < GetAppNum() || ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_AppFileNum < F_GetInternalFiles())
            {
                // The recorded type goes along only in this branch, and the third argument follows
                // V_AppIfNotEnough == 1. With an empty type the third argument is always false.
                if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_AppNumType != "")
                {
                    if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_AppIfNotEnough == 1)
                    {
                        ViewBase.m_ControlMgr.m_DBMgr.m_BagDB.F_GetADCoins2(false, ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_AppNumType, true);
                    }
                    else
                    {
                        ViewBase.m_ControlMgr.m_DBMgr.m_BagDB.F_GetADCoins2(false, ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_AppNumType, false);
                    }
                }
                else
                {
                    ViewBase.m_ControlMgr.m_DBMgr.m_BagDB.F_GetADCoins2(false, "", false);
                }
                Debuger.Log("F_GetADCoins2");
            }
            else
            {
                // Counts did not grow: the call passes true and an empty type, and the third
                // argument still follows V_AppIfNotEnough.
                if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_AppIfNotEnough == 1)
                {
                    ViewBase.m_ControlMgr.m_DBMgr.m_BagDB.F_GetADCoins2(true, "", true);
                }
                else
                {
                    ViewBase.m_ControlMgr.m_DBMgr.m_BagDB.F_GetADCoins2(true, "", false);
                }
                Debuger.Log("F_GetADCoins2-True");
            }
            ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_AppNum = 0;
            ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_AppFileNum = 0;
        }
        // V_GoogleNum holds a package name. F_GetGoogleBag receives V_GoogleFileNum only when
        // F_IsAppInstalled reports that package as installed.
        if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_GoogleNum != "")
        {
            Debuger.Log("V_AppNum:" + ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_GoogleNum + "GetAppNum():" + GetAppNum());
            if (F_IsAppInstalled(ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_GoogleNum))
            {
                ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.F_GetGoogleBag(ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_GoogleFileNum);
            }
            // Both fields are cleared whether or not the reward was granted, so each recorded
            // check runs once.
            ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_GoogleNum = "";
            ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_GoogleFileNum = "";

        }
        // The flag is reset to "0" first, so this block runs once for each time it is set.
        if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NoAlertCoins == "1")
        {
            // The tracking names split by whether the ad came from the not-enough-coins prompt or
            // the scene. The second event in each pair is sent only when the current counts exceed
            // AppNum or AppFileNum.
            ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NoAlertCoins = "0";
            if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_AppIfNotEnough == 1)
            {
                ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("vidoe_Coin_Bag_Kill_NoAlert_NotEn", "AD", "AD", 1);
                if (AppNum < GetAppNum() || AppFileNum < F_GetInternalFiles())
                {
                    ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("vidoe_Down_Scence_NoAlert_NotEn", "AD", "AD", 1);
                }
            }
            else
            {
                ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("vidoe_Coin_Bag_Kill_NoAlert_Scence", "AD", "AD", 1);
                if (AppNum < GetAppNum() || AppFileNum < F_GetInternalFiles())
                {
                    ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("vidoe_Down_Scence_NoAlert_Scence", "AD", "AD", 1);
                }
            }

            // The coin request always passes false and an empty type here, and only the third
            // argument follows V_AppIfNotEnough.
            if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_AppIfNotEnough == 1)
            {
                ViewBase.m_ControlMgr.m_DBMgr.m_BagDB.F_GetADCoins2(false, "", true);
            }
            else
            {
                ViewBase.m_ControlMgr.m_DBMgr.m_BagDB.F_GetADCoins2(false, "", false);
            }

        }
    }
    #endregion
    #region google
    /// <summary>
    /// google  play 支付
    /// </summary>
    public void F_GooglePlayPay()
    {
        // Opens the ShopNew2 alert on page "0" after resetting the alert's return value to forgo,
        // then logs the shop click.
        ViewBase.m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, "", "");
        ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShopNew2, "0");
        ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("click_shop", "CLICK", "UI", 1);
    }

    /// <summary>
    /// 去谷歌news商店页
    /// </summary>
    public void F_GotoNewPlayLike()
    {
        // m_UpdateUrl is filled from the "newurl" attribute by either version callback, so it is
        // empty until one of them has run.
        Application.OpenURL(m_UpdateUrl);
    }

    /// <summary>
    /// 初始化商店项
    /// </summary>
    /// <param name="BuyId">NeedID</param>
    public void F_InitShopItem(string BuyId)
    {
        // Replaces the cached billing object with one that also receives BuyId. Failures are
        // swallowed, so later calls fall back to the lazy two-argument instance when m_PayJaveObj
        // is still null.
        if (Application.platform == RuntimePlatform.Android)
        {
            try
            {
                m_PayJaveObj = new AndroidJavaObject(AndroidBillingClass, new object[] { m_PublicKey, "DataMgr", BuyId });
                if (m_PayJaveObj == null)
                {
                    Debug.LogError("初始化支付信息出错！");
                }
            }
            catch
            {
            }
        }
    }
    /// <summary>
    /// /支付
    /// </summary>
    /// <param name="pid">pid</param>
    /// <param name="reqCode">默认1</param>
    /// <param name="payload"></param>
    public void F_BuyItem(string pid, int reqCode = 1, string payload = "", int type = 0)
    {
        // Android only. Marks a purchase as open, asks the billing Java object to start it, and
        // saves the product id and type that BuyItemInfo_CallBack uses to route the result.
        if (Application.platform == RuntimePlatform.Android)
        {
            // Stays true until the native callback arrives, which holds back the timed reload in
            // Update for that whole time.
            m_ifBuyGoogle = true;//正在购买中
            ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("call_google_0", "IAP_BUY", "IAP_BUY", 1);
            try
            {
                // reqCode is sent to Java as a string. An exception from the native call is
                // swallowed, so the tracking and the bookkeeping below still run.
                findJavaBillingClass.Call("purchase", pid, reqCode.ToString(), payload);
            }
            catch(System.Exception e)
            {
                //测试机上，此处将会报错，已经确认下来 是这个函数的调用代码，所以暂时捕获异常 以防崩溃
            }
            ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("call_google_1", "IAP_BUY", "IAP_BUY", 1);
            // Only the latest product id is kept, so if a second purchase starts before the first
            // callback, the first result is routed by the second id.
            m_NowPidId = pid;
            m_DescType = type;
        }
        else
        {
            //IOS
        }
    }


    /// <summary>
    /// 购买失败回滚函数
    /// </summary>
    /// <param name="pid"></param>
    /// <param name="sign"></param>
    public void F_BuyItemUnSuccess(string pid, string sign)
    {
        // Calls the Java "consume" method with the fixed type "inapp", the product id and its
        // signature.
        if (Application.platform == RuntimePlatform.Android)
        {
            findJavaBillingClass.Call("consume", "inapp", pid, sign);
        }
        else
        {
            //IOS
        }
    }



    //提供给android进行回调的函数
    void BuyItemInfo_CallBack(string msg)
    {
        // Called from the native side with a JSON string that has "ret", "desc" and "sign", plus
        // "msg" on failure. It clears the open-purchase state, posts the raw message to
        // "payTrack", and hands the result to the ShopDB method that matches the saved product id.
        ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("google_callback", "IAP_BUY", "IAP_BUY", 1);

        // Restarts the reload timer so that the time spent in the purchase flow does not count as
        // a long frame gap.
        m_TimeOutReloadGo = System.DateTime.Now;

        m_ifBuyGoogle = false;//购买已经有回掉了 说明购买是有回应的
        try
        {
            // A missing key or invalid JSON throws into the catch at the end, which logs the error
            // and reports error_buy_callBack instead of finishing the purchase.
            JsonData jM = JsonMapper.ToObject(msg);
            Hashtable hs3 = new Hashtable();
            hs3.Add("msg", msg);
            // The raw message is posted before "ret" is read, so even a result that later fails to
            // parse is sent to the server.
            ViewBase.m_ControlMgr.m_WebHelper.F_PostInfoGetResult("payTrack", hs3, null);
            // Only the exact text "true" counts as success. Any other value goes down the failure
            // path.
            string ret = jM["ret"].ToString();
            if (ret == "true")
            {
                try//给facebook官方的统计请求值
                {
                    FB.AppEvents.LogEvent(
                        "purchase_success", null
                    );
                }
                catch (System.Exception) { } //在测试机上出错的

                ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("google_callback_success", "IAP_BUY", "IAP_BUY", 1);
                string desc = jM["desc"].ToString();
                string sign = jM["sign"].ToString();

				// The product ids are checked in a fixed order: daily-pay wheel, piggy bank, race
				// turntable (only when race end info exists), then the regular shop with the saved
				// m_DescType.
				if (m_NowPidId==ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerDayPayBonus.Pid2) {
                    ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.F_CheckBuyIsSuccessWheel(m_NowPidId, desc, sign);
                }
                else if (m_NowPidId == ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_PigInfo.PigPid) {
                    ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.F_CheckBuyIsSuccessPig(m_NowPidId, desc, sign);
                }
                else if (ViewBase.m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo!=null&&m_NowPidId == ViewBase.m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.TurntablePid)
                {
                    // Race turntable success. Unlike the failure path, no alert or event is raised
                    // here in this file.
                    Debug.Log("PayTurntablePid");
                    ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.F_CheckBuyIsSuccessRace(m_NowPidId, desc, sign);
                }
                else { Debug.Log("PayShop");
                    // Regular shop purchases are the only ones that also get the m_DescType saved
                    // by F_BuyItem.
                    ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.F_CheckBuyIsSuccess(m_NowPidId, desc, sign, m_DescType);
                }
			}
			else
			{
                // On failure the response text in "msg" is passed on with desc and sign. Only the
                // race and regular shop branches show the ShopPayEnd "false" alert and send
                // PayOver.
                ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("google_callback_false", "IAP_BUY", "IAP_BUY", 1);
                GetEventTrack("after_buy_faild", "GoogleBUY", "GoogleBUY", 1);
                string desc = jM["desc"].ToString();
                string sign = jM["sign"].ToString();
                string respnose = jM["msg"].ToString();
                if (m_NowPidId == ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerDayPayBonus.Pid2)
                {
                    ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.F_CheckBuyIsSuccessWheelFalse(m_NowPidId, desc, sign, respnose);
                }
                else if (m_NowPidId == ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_PigInfo.PigPid)
                {
                    ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.F_CheckBuyIsSuccessPigFalse(m_NowPidId, desc, sign, respnose);
                }
                else if (ViewBase.m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo != null && m_NowPidId == ViewBase.m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.TurntablePid)
                {
                    ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.F_CheckBuyIsSuccessRaceFalse(m_NowPidId, desc, sign, respnose);
                    ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShopPayEnd, "false");
                    ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PayOver, null);
                }
                else
                {
                    // The regular shop failure also sends CheckPay before the alert and PayOver.
                    ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.F_CheckBuyFalse(m_NowPidId, desc, sign,respnose);
                    ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckPay, null);
                    ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShopPayEnd, "false");
                    ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PayOver, null);
                }
            }
        }
        catch (Exception ex)
        {
                // Reached on any exception in the callback, including a JSON key that is missing.
                Debuger.Log("Buy_error"+ex.Message);
          GetExceptionTrack("error_buy_callBack", false);

        }
    }
    #endregion
    #region 设备性能指标
    public void F_GetTotalMem()
    {
    }
    public void F_GetAvailMem()
    {
    }
    public void F_GetMyMem()
    {
    }
    #endregion


    #region Platform

    /// <summary>
    /// 获取uuid
    /// </summary>
    /// <returns></returns>
    public string F_GetUUID()
    {
        // On Android the id is the game id, an underscore and the native UUID, built on the first
        // call and cached after that. Other platforms get a fixed literal.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (m_UUID == "")
            {
                // Uses m_CheckVerId as it is at the first call. A later change from a server
                // redirect does not change the cached id.
                m_UUID = m_CheckVerId + "_" + findJavaClass.CallStatic<string>("getUUID");
            }
            Debuger.Log("获得uuid为：" + m_UUID);
            return m_UUID;
        }
        else
        {
            // Non-Android platforms always get this same fixed id.
            return "3001_ffffffff-a11d-6fa6-ffff-f12123342221";
        }

    }

    //---------------------------导航信息------
    /// <summary>
    /// 去谷歌商店页
    /// </summary>
    /// <param name="GooglePlay"></param>
    public void F_GotoGolgleShop(string GooglePlay)
    {
        Application.OpenURL(GooglePlay);
    }
    public void F_GotoPlayLike()
    {
        Application.OpenURL(m_GooglePlayAdd);
    }

    public void F_GotoFBHome()
    {

        Application.OpenURL(m_FBHomeAdd);
    }
    public void F_SendEmail()
    {
        // A user id of "0" means the level data has no server id yet, so the id stored in settings
        // is used instead.
        string UseID = string.Empty;
        if (ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_UserId == "0")
        {
            UseID = ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_UsedUserId;
        }
        else
        {
            UseID = ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_UserId;
        }
        // Subject layout: text 30019, a space, user id, "_", level, "_", game id, "_v", setting
        // version, "_", game version. For example, user 88 at level 5 with both versions at 1.2
        // gives "<text> 88_5_<game id>_v1.2_1.2".
        string EmailTitle = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(30019) + " " + UseID + "_" + ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_Level + "_" + ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(50000) + "_v" + m_gameVerSetting + "_" + m_gameVer;
        // The body is only a "Details:" heading and a line break for the player to fill in.
        string EmailText = "Details:" + "\n";
        if (Application.platform == RuntimePlatform.Android)
        {
            // Sends the address, body and subject, in that order, to the native SendEmail method.
            // Other platforms send nothing.
            findJavaClass.CallStatic("SendEmail", m_EmailAdd, EmailText, EmailTitle);
        }
    }

    ///支持地址
    public void F_SupportUser()
    {
        Application.OpenURL("http://support.example");
    }
    public void F_LikeUs()
    {
        Application.OpenURL(m_FBLikeAdd);
    }


    //----------------GCM------------------
    public void F_LocalGcm(int time)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // Passes the delay value as given to the native getClaimAlarm call. This file does not
            // apply any unit conversion.
            findJavaClass.CallStatic("getClaimAlarm", time);
        }
    }

    public void F_InitGcm(string UserId)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // Amazon and Google call different native registration methods with the same
            // arguments. Any other platform type registers nothing.
            switch (ViewBase.m_ControlMgr.PlatformType)
            {
                case EM_PlatformType.Amazon:
                    findJavaClass.CallStatic("register", UserId, m_serverUrl, m_CheckVerId);
                    Debug.Log("F_InitGcmF_InitGcmF_InitGcm");
                    break;
                case EM_PlatformType.Google:
                    // m_serverUrl is set by NewVersion_CallBack before that callback calls this
                    // method.
                    findJavaClass.CallStatic("GcmMethod", UserId, m_serverUrl, m_CheckVerId);
                    break;
            }
        }
    }

    void AndroidDebug_CallBack(string msg)
    {
        Debug.Log("AndroidDebug_CallBack:" + msg);
    }

    public bool F_GetGcmState()
    {
        // Only a native status of exactly 1 counts as enabled. Other values and all non-Android
        // platforms give false.
        if (Application.platform == RuntimePlatform.Android)
        {
            int gcmStatus = 0;
            gcmStatus = findJavaClass.CallStatic<int>("getGcmOpenStatus");

            if (gcmStatus == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Maps true to 1 and false to 0 for the native setter, which is the same encoding
    /// F_GetGcmState reads back. Nothing happens outside Android.
    /// </summary>
    public void F_SetGcmState(bool isOpen)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            int gcmStatus = 0;
            if (isOpen)
            {
                gcmStatus = 1;
            }

            findJavaClass.CallStatic("setGcmOpenStatus", gcmStatus);

        }
        else
        {
        }
    }

    //-----------------FB---------------------
    //----邀请好友----
    public void F_FBInvitFriendDefault()
    {
        // Text 40009 is a format string whose {0} is replaced by the game name from id 50001. The
        // message is built the same way from text 40010.
        string title = string.Format(ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(40009), ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(50001));//在此填写邀请名字
        string msg = string.Format(ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(40010), ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(50001));
        // 邀请信息
        string message = msg;
        // This filter list is built but not passed on: the request below sends null filters and
        // null recipients, so the SDK's default friend selector is used.
        List<object> filters = new List<object>();
        filters.Add("None (default)");
        // 额外信息，玩家收到邀请后可以获得此信息，完成一些任务
        string data = "{}";
        string selectTxt = string.Empty; //"选中的好友：";
        string maxNum = string.Empty; //"上限数目";
        // maxNum is always empty here, so the parse is skipped and no maximum is sent.
        int? mmaxNum = null;
        if (maxNum != string.Empty)
        {
            try
            {
                mmaxNum = int.Parse(maxNum);
            }
            catch (Exception ex)
            {
                Debug.LogError("上限数目出错：" + ex.Message);
            }
        }
        // selectTxt is empty, so exclude is null and no friends are excluded.
        string[] exclude = selectTxt == string.Empty ? null : selectTxt.Split(',');
        // The data string "{}" goes along with the request, and InvitFriend_Callback handles the
        // result.
        FB.AppRequest(
            message,
            null,
            null,
            exclude,
            mmaxNum,
            data,
            title,
            InvitFriend_Callback
        );
    }


    public void F_FBInvitFriend(string[] FBIDInvite = null)
    {
        string title = string.Format(ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(40009), ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(50001));//在此填写邀请名字
        string msg = string.Format(ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(40010), ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(50001));
        // 邀请信息
        string message = msg;
        List<object> filters = new List<object>();
        // Restricts the selector to friends who do not use the app. The list always has one entry,
        // so it is always passed.
        filters.Add("app_non_users");
        // 额外信息，玩家收到邀请后可以获得此信息，完成一些任务
        string data = "{}";
        string selectTxt = string.Empty; //"选中的好友：";
        string maxNum = string.Empty; //"上限数目";
        int? mmaxNum = null;
        if (maxNum != string.Empty)
        {
            try
            {
                mmaxNum = int.Parse(maxNum);
            }
            catch (Exception ex)
            {
                Debug.LogError("上限数目出错：" + ex.Message);
            }
        }
        string[] exclude = selectTxt == string.Empty ? null : selectTxt.Split(',');
        // FBIDInvite, when given, is passed as the recipient list. Null leaves the selection to
        // the player.
        FB.AppRequest(
            message,
            FBIDInvite,
            filters.Count > 0 ? filters : null,
            exclude,
            mmaxNum,
            data,
            title,
            InvitFriend_Callback
        );
    }

    //邀请好友SDK回调
    void InvitFriend_Callback(FBResult result)
    {
        // An SDK error is only logged and no event is sent, unlike the empty-result cases below,
        // which send InviteSuccessNotOk.
        if (result.Error != null)
        {
            Debug.LogError("邀请好友出错：" + result.Error);
        }
        else
        {
            Debug.LogWarning("选择好友成功：" + result.Text);
            //FBSDK返回回来的已经是json格式
            string request = string.Empty;
            string to = string.Empty;//应该是facebook的id列表值
            string toIds = string.Empty;//将lfriendid 转化后的服务器friendid值
            List<object> FriendIds;
            string respnose = result.Text;
            // result.Text is parsed as a JSON object. A "request" id is required, and without it
            // the invite is treated as not completed.
            var dict = (Dictionary<string, object>)Facebook.MiniJSON.Json.Deserialize(respnose);
            if (dict.ContainsKey("request"))
            {
                request = (string)dict["request"];
            }
            else
            {
                ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.InviteSuccessNotOk, null);
                return;
            }
            // A response without "to" also sends InviteSuccessNotOk.
            if (dict.ContainsKey("to"))
            {
                FriendIds = (List<object>)dict["to"];
                bool first = true;
                // The first item gets no leading comma. For request "r1" and recipients ["a","b"],
                // to becomes "r1_a,r1_b" and toIds becomes "a,b".
                for (int i = 0; i < FriendIds.Count; i++)
                {
                    if (first)
                    {
                        first = false;
                    }
                    else
                    {
                        to += ",";
                        toIds += ",";
                    }
                    // Only toIds is passed on to the friend database. The request-prefixed list is
                    // only logged.
                    to += request + "_" + (string)FriendIds[i];
                    toIds += (string)FriendIds[i];
                }
                Debug.Log("收到好友信息" + to);
                Debug.Log("收到invitFriend好友信息" + toIds);
                // An empty recipient list sends InviteSuccessNotOk instead of reporting an invite.
                if (toIds != string.Empty)
                {
                    ViewBase.m_ControlMgr.m_DBMgr.m_FriendGiftDB.F_FBInviteFriend(toIds);
                }
                else
                {
                    ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.InviteSuccessNotOk, null);
                }
            }
            else
            {
                ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.InviteSuccessNotOk, null);
            }
        }
    }
    //-----------------送礼物----主要还是得MD5加密-----

    /// <summary>
    /// FB送礼物(暂时不用)
    /// </summary>
    public void F_FBSendGift()
    {
    }
    //送礼物SDK回调
    void SendGift_Callback(FBResult result)
    {
        // Joins the "to" recipient ids with commas, as the invite callback does, without the
        // request prefix.
        if (result.Error != null)
        {
            Debug.LogError("送礼物出错：" + result.Error);
        }
        else
        {
            Debug.LogError("送礼物成功：" + result.Text);
            //FBSKD返回回来的已经是json化的值
            string to = string.Empty;//应该是facebook的id列表值
            List<object> FriendIds;
            string respnose = result.Text;
            var dict = (Dictionary<string, object>)Facebook.MiniJSON.Json.Deserialize(respnose);
            if (dict.ContainsKey("to"))
            {
                FriendIds = (List<object>)dict["to"];
                bool first = true;
                for (int i = 0; i < FriendIds.Count; i++)
                {
                    if (first)
                    {
                        first = false;
                    }
                    else
                    {
                        to += ",";
                    }
                    to += (string)FriendIds[i];
                }
            }
            // Runs even when "to" is missing, in which case an empty id list is passed to
            // F_SendFriendGift.
            ViewBase.m_ControlMgr.m_DBMgr.m_FriendGiftDB.F_SendFriendGift(to);
        }
    }

    /// <summary>
    /// toWho is a comma-separated list of recipient ids. The title and data are sent empty, and
    /// Send_CallBack only logs the outcome.
    /// </summary>
    private void Request_Send(string InfoTitle, string msg, string toWho)
    {
        if (toWho != string.Empty)
        {
            //做不显示title的处理
            FacebookDelegate Request_Callback = Send_CallBack;
            // Split(',') turns "a,b" into two recipients. An empty string never reaches here
            // because of the check above.
            FB.AppRequest(
            msg,
            toWho.Split(','),
            null,
            null,
            null,
            string.Empty,
            string.Empty,
            Request_Callback);
        }
        else
        {
            Debug.LogWarning("玩家没有选择好友");
        }
    }

    void Send_CallBack(FBResult result)
    {
        if (result.Error != null)
        {
            Debug.LogError("确认信息发送出错：" + result.Error);
        }
        else
        {
            Debug.LogError("确认信息发送成功：" + result.Text);
        }
    }
    #endregion


    //服务器请求部分
    #region 用于获得此imi服务器的前置信息
    public float V_GameVer
    {
        get { return m_gameVer; }
    }
    public float V_gameVerSetting
    {
        get { return m_gameVerSetting; }
    }
    public string V_GameId
    {
        get { return m_CheckVerId; }
    }
    public string V_MaintainText
    {
        get { return m_maintainText; }
    }
    public string V_ManitainBtn
    {
        get { return m_manitainBtn; }
    }
    #endregion
    #region 接口
    /// <summary>
    /// 版本信息
    /// </summary>
    public void F_GetVersion()
    {

        // Asks the server for version data through WebHelper. The flag is set after the request is
        // posted and is cleared by the callback.
        ViewBase.m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getVersion", null, GetVersion_CallBackFirst);
        CheckingVersion = true;
    }
    /// <summary>
    /// Reads the root/game node of the version reply. It updates the release notes and the update
    /// URL, and shows NeedUpdateVer when the server version is higher.
    /// </summary>
    void GetVersion_CallBackFirst(string xml)
    {
        XmlDocument xmlXD = new XmlDocument();
        // A null resolver stops the XML parser from loading external resources named in the reply.
        xmlXD.XmlResolver = null;
        xmlXD.LoadXml(xml);
        XmlNode gamenode = xmlXD.SelectSingleNode("root/game");
        if (gamenode != null)
        {
            float newVersion = 0;
            if (gamenode.Attributes["version"] != null)
            {
                // A missing or non-numeric version leaves newVersion at 0, so no update alert is
                // shown.
                float.TryParse(gamenode.Attributes["version"].Value, out newVersion);
            }
            if (gamenode.Attributes["release"] != null)
            {
                // Turns the two-character sequence \n in the attribute into real line breaks for
                // display.
                m_UpdateMsg = gamenode.Attributes["release"].Value.Replace("\\n", "\n");
            }
            if (gamenode.Attributes["newurl"] != null)
            {
                m_UpdateUrl = gamenode.Attributes["newurl"].Value;
            }

            // For example, server version 1.3 against local 1.2 shows the update alert. An equal
            // or lower version only clears CheckingVersion.
            if (newVersion > m_gameVer)
            {//如果版本不正确
                ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.NeedUpdateVer, "0");
                CheckingVersion = false;
                return;
            }

            CheckingVersion = false;

        }
    }

    public void F_GetDailyTruetable()
    {
        Hashtable pParam = new Hashtable();
        // Fixed request fields "isnew"=1 and "stu"=0. The XML reply is parsed by
        // LvDB.DailyTruetable.
        pParam.Add("isnew", "1");
        pParam.Add("stu", "0");
        ViewBase.m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getPlayerDaily", pParam, GetDailyTruetable_CallBackFirst);
    }
    void GetDailyTruetable_CallBackFirst(string xml)
    {
        ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.DailyTruetable(xml);
    }

    //无论成功不成功 都要去获取乐活币的数量，以便重链成功的时候用
    public void SyncMissionAndPay()
    {
        // Requests the dynamic slot data with "box"=1. The fourth argument to F_PostInfoGetResult
        // is false here, unlike the other calls in this file, which leave it out.
        Hashtable hs = new Hashtable();
        hs.Add("box","1");
        ViewBase.m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getSlotDynamicInfo", hs, MissionAndPay_CallBack, false);
    }
    void MissionAndPay_CallBack(string xml)
    {
        Debug.Log(xml);
        // The same reply is given to both the mission database and the user-collect parser.
        ViewBase.m_ControlMgr.m_DBMgr.m_MissionDB.SlotsInfo_CallBack(xml, false);
        ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.UserCollect_CallBack(xml);
    }

    //--------------------第一次登陆，请求获取玩家信息
    //如果首次链接服务器失败的话，再次调用这个接口
    #region 获取玩家FB信息
    public void GetFBInfo()
    {
        // Fetches the Facebook nickname and friends first. The callback then sends the login post
        // without waiting for a reply.
        ViewBase.m_ControlMgr.m_FbHelper.FB_GetUserNickNameAndFriend(GetFBInfo_Callback);
    }
    /// <summary>
    /// Sends the same id, UUID, version, game id and Facebook fields as F_CheckNewVersion, but with
    /// no callback, so the reply is not handled here.
    /// </summary>
    void GetFBInfo_Callback(string json)
    {
        Hashtable hs2 = new Hashtable();
        hs2.Add("id", ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_UsedUserId);//当前服 设备ID
        hs2.Add("uuid", ViewBase.m_ControlMgr.m_PhoneHelper.F_GetUUID());
        hs2.Add("v", m_gameVer);//游戏版本
        hs2.Add("gameId", ViewBase.m_ControlMgr.m_PhoneHelper.V_GameId);
        hs2.Add("acc", ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_FBNickName);
        hs2.Add("accType", (int)ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_FBState);
        hs2.Add("aid", ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_UsedFBId);
        hs2.Add("icon", ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_FBHeadImgAddress);
        Debug.LogError("测试获取用户FB信息： " + ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_FBHeadImgAddress);
        hs2.Add("dailyTask", "true");
        hs2.Add("signMega", "true");
        Debuger.Log("m_CheckVerAdd");
        // Posts to the current check address, which may already have been replaced by a server
        // redirect.
        ViewBase.m_ControlMgr.m_WebHelper.F_PostInfoGetResultFirst(m_CheckVerAdd, hs2, null);
    }
    #endregion
    //---------------------检查服务器连接正常
    public string m_FeedAdd = string.Empty;
    public string m_GooglePlayAdd = string.Empty;
    public string m_FBHomeAdd = string.Empty;
    public string m_FBLikeAdd = string.Empty;
    public string m_GameName = string.Empty;
    public string m_UpdateMsg = string.Empty;
    /// <summary>
    /// Set from the "newurl" attribute. F_GotoNewPlayLike opens it.
    /// </summary>
    public string m_UpdateUrl = string.Empty;//更新游戏链接
    public string m_Desc = string.Empty;//活动概要

	string m_EmailAdd="support@mail.example";
    public string ClickAdType = "0";
    public string gameId = "YOUR_UNITY_ADS_GAME_ID";
    public string zoneId = "rewardedVideo";
    /// <summary>
    /// Serialized login and version-check address. A server redirect replaces it, and its debug
    /// values switch on IfDebug and the "_Test" tag on tracked events.
    /// </summary>
    [SerializeField] string m_CheckVerAdd = "http://server1.example/slot/loading2";//检查版本更新版地址
    /// <summary>
    /// Replaced in Start by string id 50000 and again by a redirect's "gameid". It prefixes the
    /// UUID and is sent as gameId.
    /// </summary>
    public string m_CheckVerId = "21345";
    /// <summary>
    /// Loaded in Start from string id 50008 and passed to the billing Java constructors.
    /// </summary>
    string m_PublicKey = string.Empty;//谷歌交换祕钥
    string m_maintainText = string.Empty;
    string m_manitainBtn = string.Empty;
    /// <summary>
    /// Product id of the latest F_BuyItem call. It decides which ShopDB handler receives the
    /// purchase result.
    /// </summary>
    string m_NowPidId = string.Empty;
    public string GoogleNum = string.Empty;
    public string GoogleFileNum = string.Empty;
    /// <summary>
    /// Posts the login and version-check request unless m_IsCheckVer is already set. In that case
    /// it raises CheckVerOk at once. NewVersion_CallBack calls it again after a redirect, and the
    /// error alert gets its name as the retry target.
    /// </summary>
    public void F_CheckNewVersion()
    {
        Debuger.Log("F_CheckNewVersion()()()");
        if (!m_IsCheckVer)
        {
            #region 服务器交互
            NetManager.RequestCallbackStringTable callback = NewVersion_CallBack;
            Hashtable hs2 = new Hashtable();
            hs2.Add("id", ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_UsedUserId);//当前服 设备ID
            hs2.Add("uuid", ViewBase.m_ControlMgr.m_PhoneHelper.F_GetUUID());
            hs2.Add("v", m_gameVer);//游戏版本
            hs2.Add("gameId", ViewBase.m_ControlMgr.m_PhoneHelper.V_GameId);
            hs2.Add("acc", ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_FBNickName);
            hs2.Add("accType", (int)ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_FBState);
            hs2.Add("aid", ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_UsedFBId);
            hs2.Add("icon", ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_FBHeadImgAddress);
            hs2.Add("dailyTask", "true");
            hs2.Add("signMega", "true");
            // The reply is handled by NewVersion_CallBack.
            ViewBase.m_ControlMgr.m_WebHelper.F_PostInfoGetResultFirst(m_CheckVerAdd, hs2, callback);
            #endregion
        }
        else
        {
            Debuger.Log("F_CheckNewVersion()()()false)");
            ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckVerOk, null);
        }
    }

    /// <summary>
    /// 新版本服务器回掉
    /// </summary>
    /// <param name="xml"></param>
    public void NewVersion_CallBack(string xml)
    {
        // Starts Facebook initialization on the init panel, if present, before the reply is
        // parsed. This happens for every reply, including redirects and errors.
        if (GameObject.Find("InitPanel") != null)
        {
            GameObject.Find("InitPanel").GetComponent<UserInitMgr>().CallFBInit();
        }
        Debug.Log("检查版本号内容返回" + xml);

        try
        {
            XmlDocument xmlXD = new XmlDocument();
            // External resource loading is disabled for the server XML, as in
            // GetVersion_CallBackFirst.
            xmlXD.XmlResolver = null;
            xmlXD.LoadXml(xml);
            XmlNode redirctnode = xmlXD.SelectSingleNode("root/redirct");

            // A redirect needs only the "server" attribute to be followed, but "gameid" is then
            // read without a check, so a redirect without it throws into the catch below.
            if (redirctnode != null && redirctnode.Attributes["server"] != null)
            {//需要跳转服务器的情况
                IfNewServer = 1;
                ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.LoadMissionInfo2();
                m_CheckVerAdd = "http://" + redirctnode.Attributes["server"].Value + "/slot/loading2";
                m_CheckVerId = redirctnode.Attributes["gameid"].Value;
                // Posts again to the new address right away. The big-number check below runs after
                // this call returns, and then the method returns without parsing anything else.
                F_CheckNewVersion();
                if (redirctnode.Attributes["server"].Value == "203.0.113.20" || redirctnode.Attributes["server"].Value == "server2.example" || ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(50016) == "BigNum")
                {
                    IfBigNum = true;
                }
                return;
            }
            // A root/game node means success. Otherwise root/error is used, and if neither exists
            // the final else shows error 99994.
            XmlNode gameError = xmlXD.SelectSingleNode("root/game");
            if (gameError == null)
            {
                gameError = xmlXD.SelectSingleNode("root/error");
            }
            XmlNodeList mallnodes;

            // The share URL is read for both the success and the error node.
            if (gameError !=null)
            {
                if (gameError.Attributes["shareurl"] != null)
                {
                    m_FeedAdd = gameError.Attributes["shareurl"].Value;
                }
                // An "id" attribute marks an error reply. Its "msg" and "btn" are stored for the
                // maintenance alert and read through V_MaintainText and V_ManitainBtn.
                if (gameError.Attributes["id"] != null)//有错误号时是id :error
                {
                    Debuger.Log("F_CheckNewVersionF_CheckNewVersion");
                    int intErrcode = 0;
                    int.TryParse(gameError.Attributes["id"].Value, out intErrcode);
                    intErrcode = 99994;
                    m_maintainText = gameError.Attributes["msg"].Value;
                    m_manitainBtn = gameError.Attributes["btn"].Value;
                    // The alert receives this GameObject and the method name "F_CheckNewVersion".
                    ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GameSysErr, intErrcode.ToString(), gameObject, "F_CheckNewVersion");

                    ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("LoadConnectSecond", "LoadConnect", "LoadConnect", 1);
                    ViewBase.m_ControlMgr.m_PhoneHelper.GetExceptionTrack("error_network_start", false);
                    // Replaces one fixed debug address with another, so that the next attempt goes
                    // to the other debug server.
                    if (m_CheckVerAdd == "http://192.168.1.134:8080/slot/loading2")
                    {
                        m_CheckVerAdd = "http://203.0.113.10:8080/slot/loading2";
                    }
                }
                else
                {
                    //url为最新版本即可获取的内容
                    float newVersion = 0;
                    // "version", "server", "fbapp" and "fbfans" are read without null checks. A
                    // reply missing any of them throws into the catch below before CheckVerOk is
                    // sent.
                    float.TryParse(gameError.Attributes["version"].Value, out newVersion);
                    //服务器地址
                    m_serverUrl = "http://" + gameError.Attributes["server"].Value + "/slot/";
                    // The rating page URL changes only when the reply carries "rate". Otherwise
                    // the previous value stays.
                    if (gameError.Attributes["rate"] != null)
                    {
                        m_GooglePlayAdd = gameError.Attributes["rate"].Value;

                    }
                    // These Facebook addresses override the ones loaded from the string table in
                    // Start.
                    m_FBHomeAdd = gameError.Attributes["fbapp"].Value;
                    m_FBLikeAdd = gameError.Attributes["fbfans"].Value;
                    if (gameError.Attributes["release"] != null)
                    {
                        m_UpdateMsg = gameError.Attributes["release"].Value.Replace("\\n", "\n");
                    }
                    if (gameError.Attributes["newurl"] != null)
                    {
                        m_UpdateUrl = gameError.Attributes["newurl"].Value;
                    }
                    // A missing theme attribute resets m_Theme to 0. A present one must be an
                    // integer or int.Parse throws.
                    if (gameError.Attributes["theme"] != null)//有活动系统开启才会有这个节点
                    {
                        m_Theme = int.Parse(gameError.Attributes["theme"].Value);
                    }
                    else
                    {
                        m_Theme = 0;
                    }
                    if (gameError.Attributes["guide"] != null)//检查新手引导开关
                    {
                        if (int.Parse(gameError.Attributes["guide"].Value) == 1)
                        {
                            ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips = 1;
                        }
                        else
                        {
                            ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips = 1;
                        }
                    }
                    // The activity summary is kept in m_Desc and saved through
                    // SettingDB.F_SaveWel.
                    if (gameError.Attributes["desc"] != null)
                    {
                        m_Desc = gameError.Attributes["desc"].Value;
                        ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.F_SaveWel(m_Desc);
                    }
                    // From here on, WebHelper requests go to the server named in this reply.
                    ViewBase.m_ControlMgr.m_WebHelper.V_WebUrl = m_serverUrl;
                    // Same comparison as in GetVersion_CallBackFirst: a higher server version
                    // shows the update alert in place of CheckVerOk. The sections below are parsed
                    // in both cases.
                    if (newVersion > m_gameVer)
                    {//如果版本不正确
                        ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.NeedUpdateVer, "0");
                    }
                    else
                    {
                        ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckVerOk, null);
                    }

                    //-----------解析账户信息----------
                    gameError = xmlXD.SelectSingleNode("root/account");
                    // The account and player nodes both go to UserInfo_CallBack as separate
                    // fragments. The mission and shop parsers that follow get the whole reply.
                    if (gameError != null)
                    {
                        ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.UserInfo_CallBack(gameError.OuterXml);
                    }
                    //-----------解析角色信息----------
                    gameError = xmlXD.SelectSingleNode("root/player");
                    if (gameError != null)
                    {
                        ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.UserInfo_CallBack(gameError.OuterXml);
                    }
                    //-------------解析mission信息-----------
                    ViewBase.m_ControlMgr.m_DBMgr.m_MissionDB.SlotsInfo_CallBack(xml, false);

                    //-------------解析商店信息-----------
                    ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.ShopInfo_CallBack(xml);
                    // Optional diamond section. Each node parser below is called only when its
                    // node is present.
                    gameError = xmlXD.SelectSingleNode("root/diams");
                    if (gameError != null)
                    {
                        ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.DiamInfo_CallBack(gameError.OuterXml);
                    }
                    // Every root/mall node is passed on one at a time, and V_IfShopProp is set
                    // once at least one exists.
                    mallnodes = xmlXD.SelectNodes("root/mall");
                    if (mallnodes.Count > 0 && mallnodes != null)
                    {
                        for (int i = 0; i < mallnodes.Count; i++)
                        {
                            ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.PropInfo_CallBack(mallnodes[i].OuterXml);
                        }
                        ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.V_IfShopProp = true;//这里查看仓库信息是否存在了
                    }
                    //-------------解析买得好信息
                    ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.FirstPurch_CallBack(xml);
                    //--------------解析vip信息
                    gameError = xmlXD.SelectSingleNode("root/vip");
                    if (gameError != null)
                    {
                        ViewBase.m_ControlMgr.m_DBMgr.m_VipDB.VipInfo_CallBack(gameError.OuterXml);
                    }
                    //-------------解析bag信息-------------
                    gameError = xmlXD.SelectSingleNode("root/win");
                    if (gameError != null)
                    {
                        ViewBase.m_ControlMgr.m_DBMgr.m_BagDB.StartGameBagInfo_CallBack(gameError.OuterXml);
                    }
                    //------------解析fund信息-------------
                    gameError = xmlXD.SelectSingleNode("root/fund");
                    if (gameError != null)
                    {
                        ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.FundInfo_CallBack(gameError.OuterXml, false);
                    }
                    //----------解析cards信息-----------
                    gameError = xmlXD.SelectSingleNode("root/cards");
                    if (gameError != null)
                    {
                        ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.CardInfo_CallBack(gameError.OuterXml, false, false);
                    }
                    //---------解析gift信息---------
                    gameError = xmlXD.SelectSingleNode("root/gift");
                    if (gameError != null)
                    {
                        ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.Novice_CallBack(gameError.OuterXml);
                    }
                    //--------解析控制器信息--------
                    gameError = xmlXD.SelectSingleNode("root/ctrls");
                    if (gameError != null)
                    {
                        ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.Ctrls_CallBack(gameError.OuterXml, true);
                    }
                    //---------解析每日任务---------
                    gameError = xmlXD.SelectSingleNode("root/task");
                    // A missing task node still resets the daily bar by passing an empty string to
                    // DailyBar_CallBack.
                    if (gameError != null)
                    {
                        ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.DailyBarFirst(gameError.OuterXml);
                    }
                    else
                    {
                        ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.DailyBar_CallBack(string.Empty);
                    }

                    // Push registration failures are swallowed, so that they cannot stop the login
                    // tracking and tutorial events below.
                    try
                    {
                        ViewBase.m_ControlMgr.m_PhoneHelper.F_InitGcm(ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_UsedUserId);
                    }
                    catch
                    {

                    }
                    // The settings user id is reported as the signed-in user under "user_login".
                    ViewBase.m_ControlMgr.m_PhoneHelper.GetUserSignIn(ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_UsedUserId, "user_login", "user_login");

                    //服务器侧对统计测试类的处理
                    if (ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_Level == 1)
                    {
                        // On the first server contact, with V_TestInfo "0" and V_TestSttep2 set,
                        // the tutorial login event is sent once and the flag is then cleared.
                        // Level 1 and higher levels differ only in the label.
                        if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo == "0" && ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep2)
                        {
                            ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep2 = false;
                            ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("1_UserLogin_N", "TutorialStep", "Tutorial", 1);
                        }

                    }
                    else if (ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_Level > 1)
                    {
                        if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo == "0" && ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep2)
                        {
                            ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep2 = false;
                            ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("1_UserLogin_N", "TutorialStep", "Tutorial_Old", 1);
                        }
                    }
                    // V_NewIfNoviceTips_3 is set to 1 before the event, so "3_SecondServer" is
                    // tracked once.
                    if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0 && ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_3 == 0)
                    {
                        ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_3 = 1;
                        ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("3_SecondServer", "TutorialStepNew", "TutorialNew", 1);
                    }
                }



                // Runs after either the error-id branch or the success branch, since both sit
                // inside the node check.
                ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("LoadConnectSuccess", "LoadConnect", "LoadConnect", 1);

            }
            else
            {
                // Neither root/game nor root/error was found, so the reply is treated as a
                // connection failure with code 99994.
                ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GameSysErr, 99994.ToString(), gameObject, "F_CheckNewVersion");
                ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("LoadConnectSecond", "LoadConnect", "LoadConnect", 1);
                ViewBase.m_ControlMgr.m_PhoneHelper.GetExceptionTrack("error_network_start", false);
                if (m_CheckVerAdd == "http://192.168.1.134:8080/slot/loading2")
                {
                    m_CheckVerAdd = "http://203.0.113.10:8080/slot/loading2";
                }
            }
        }
        catch (Exception e)
        {
            // On any exception during parsing, only the Google platform shows the error alert.
            // Every platform logs the exception message as the event category.
            switch (ViewBase.m_ControlMgr.PlatformType)
            {
                case EM_PlatformType.Google:
                    {
                        ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GameSysErr, 99994.ToString(), gameObject, "F_CheckNewVersion");
                    }
                    break;
            }

            ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack(e.Message, "PhoneHelpBug", "LoadErr", 1);
        }
    }
    /// <summary>
    /// Returns the same constant on every platform. The platform check does not change the result.
    /// </summary>
    public long F_GetCanUseSpace()
    {
        long Space = 0;
        if (Application.platform == RuntimePlatform.Android)
        {
            Space = 31457280;
        }
        else
        {
            Space = 31457280;
        }
        return Space;
    }
    #endregion
    //------------------------单个行为统计---------------------
    //-----------------------------统计游戏时间------------------
    public void GetTimingTrackQuit()
    {
        // Reports the time since Start under "game_time". The tick difference is turned into
        // milliseconds in GetTimingTrack.
        GetTimingTrack("game_time", DateTime.Now.Ticks - m_StartTime, "play game time", "time");
    }
    public void GetTimingTrackLoadingStart()
    {
        m_StartTimeLoading = DateTime.Now.Ticks;
    }
    public void GetTimingTrackLoading()
    {
        // Call GetTimingTrackLoadingStart first. With the start still at 0, the interval is the
        // full tick count of the current time. The start is reset afterward, so each start is
        // reported once.
        GetTimingTrack("first_loading", DateTime.Now.Ticks - m_StartTimeLoading, "first loading", "time");
        m_StartTimeLoading = 0;
    }
    public void GetTimingTrackLelLoadingStart()
    {
        m_StartTimeLelLoading = DateTime.Now.Ticks;
    }
    public void GetTimingTrackLelLoading()
    {
        // Same start-then-report pairing as the first loading timer, reported under
        // "level_loading".
        GetTimingTrack("level_loading", DateTime.Now.Ticks - m_StartTimeLelLoading, "level loading", "times");
        m_StartTimeLelLoading = 0;
    }
    public void GetTimingTrackLelDownloadStart()
    {
        m_StartTimeLelDownload = DateTime.Now.Ticks;
    }
    public void GetTimingTrackLelDownload()
    {
        // Pairs with GetTimingTrackLelDownloadStart and is reported under "level_download".
        GetTimingTrack("level_download", DateTime.Now.Ticks - m_StartTimeLelDownload, "level download", "timess");
        m_StartTimeLelDownload = 0;
    }

    /// <summary>
    /// 得到异常信息统计
    /// </summary>
    /// <param name="description"></param>
    /// <param name="fatal"></param>
    public void GetExceptionTrack(string description, bool fatal = false)
    {
        // Forwards to the native analytics class on Android only. Other platforms send nothing.
        if (Application.platform == RuntimePlatform.Android)
        {
            findJavaGoogleAnalyClass.CallStatic("getExceptionTrack", description, fatal);
        }
    }
    /// <summary>
    /// 得到社会化统计
    /// </summary>
    /// <param name="network"></param>
    /// <param name="action"></param>
    /// <param name="target"></param>
    public void GetSocialTrack(string network, string action, string target)
    {
        // Android-only forward of a social action to the native analytics class.
        if (Application.platform == RuntimePlatform.Android)
        {
            findJavaGoogleAnalyClass.CallStatic("getSocialTrack", network, action, target);
        }
    }
    /// <summary>
    /// 得到用户登陆统计
    /// </summary>
    /// <param name="userId"></param>
    /// <param name="category"></param>
    /// <param name="action"></param>
    public void GetUserSignIn(string userId, string category, string action)
    {
        // Android-only. NewVersion_CallBack uses it after a successful login.
        if (Application.platform == RuntimePlatform.Android)
        {
            findJavaGoogleAnalyClass.CallStatic("getUserSignIn", userId, category, action);
        }
    }
    /// <summary>
    /// 计时统计
    /// </summary>
    /// <param name="category"></param>
    /// <param name="timingInterval"></param>
    /// <param name="variable"></param>
    /// <param name="timingLabel"></param>
    public void GetTimingTrack(string category, long timingInterval, string variable, string timingLabel)
    {
        // Ticks are 100 ns, so dividing by 10000 gives milliseconds. For example, 3 seconds is
        // 30,000,000 ticks and is reported as 3000.
        timingInterval = timingInterval / 10000;

        // The division above runs on every platform, but the log and the native call happen only
        // on Android.
        if (Application.platform == RuntimePlatform.Android)
        {
            Debuger.Log("getTimingTrack:" + category + "_" + timingInterval.ToString());
            findJavaGoogleAnalyClass.CallStatic("getTimingTrack", category, timingInterval, variable, timingLabel);
        }
    }
    #region 更多富人富于活动行为统计

    public void GetEventTrackActiviesNum()
    {
    }
    public void GetEventTrackActiviesClickIndex(string index)
    {
        // For example, index "2" is tracked with the category "activies_click_2".
        string si = "activies_click_" + index;
        ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack(si, "CLICK", "ACTIVITIES", 1);
    }
    public void GetEventTrackActiviesShowIndex(string index)
    {
        // Show events use the same numbering as clicks, with the "activies_show_" prefix.
        string shi = "activies_show_" + index;
        ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack(shi, "SHOW", "ACTIVITIES", 1);
    }
    public void GetEventTrackActiviesClickNum()
    {
    }
    #endregion

    /// <summary>
    /// 记录事件类型统计
    /// </summary>
    /// <param name="category"></param>
    /// <param name="action"></param>
    /// <param name="label"></param>
    /// <param name="value"></param>
    public void GetEventTrack(string category, string action = "", string label = "", long value = 1)
    {
        // When the check address is the debug value that Start also tests, "_Test" is appended
        // first. The game version is then appended to every action.
        if (m_CheckVerAdd == "http://203.0.113.10:8080/slot/loading2")
        {
            action = action + "_Test";
        }
        // For example, action "AD" with version 1.2 becomes "AD1.2", or "AD_Test1.2" on the debug
        // address.
        action = action + m_gameVer.ToString();
        Debuger.Log("谷歌统计:" + category + "_" + action + "_" + label + "_" + value);

        // The log line is written on all platforms. Only Android forwards the event to the native
        // analytics class.
        if (Application.platform == RuntimePlatform.Android)
        {
            findJavaGoogleAnalyClass.CallStatic("getEventTrack", category, action, label, value);
        }
    }

    #region -------------ANDROID-------------
    public int GetAppNum()
    {
        int a = 0;
        return a;
    }
    //-------------------广告----------------
    /// <summary>
    /// //使用广告视频
    /// </summary>

    public void InitUnity(string getid, string zon)
    {
        // Selects Unity Ads. The id and zone arguments are not stored here, and zoneId keeps its
        // field value.
        m_IfVungle = 0;
    }


    public void InitVungle(string getid)
    {
        // Needs a "DataMgr" GameObject with a VungleScript. Vungle is selected only after InfoAD
        // returns.
        GameObject.Find("DataMgr").GetComponent<VungleScript>().InfoAD();
        m_IfVungle = 1;
    }

    public void InitApplovin()
    {
        // Selects AppLovin. CheckAd then reports no ad available, and StartADPlay only sends
        // tracking events.
        m_IfVungle = 2;
    }
    /// <summary>
    /// Reports whether the selected provider has an ad ready. It also saves IfNotEnough, which
    /// StartADPlay and the Vungle callbacks use to pick their tracking names.
    /// </summary>
    public bool CheckAd(bool IfNotEnough)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            m_IfNotEnough = IfNotEnough;
            bool result = false;
            if (m_IfVungle == 1)
            {
                if (IfNotEnough == true)
                {
                    // Vungle placement 1 serves the not-enough-coins prompt and placement 0 the
                    // player-opened chest. StartADPlay uses the same two placements for those
                    // cases.
                    result = Vungle.isAdvertAvailable(VungleScript.placements[1]);
                    Debuger.LogError("广告isAdvertAvailable：检查金币不足广告" + result);
                }
                else if (IfNotEnough == false)
                {
                    result = Vungle.isAdvertAvailable(VungleScript.placements[0]);
                    Debuger.LogError("广告isAdvertAvailable：检查主动点击宝箱广告" + result);
                }
            }
            else if (m_IfVungle == 0)
            {
                // Unity Ads uses one zone for every case, so IfNotEnough only affects tracking.
                result = Advertisement.IsReady(zoneId);
            }
            else if (m_IfVungle == 2)
            {
            }
            return result;
        }
        // Non-Android platforms always report that no ad is ready and leave m_IfNotEnough
        // unchanged.
        return false;
    }

    //当点击的时候调用2
    public void StartADPlay()
    {
        // Plays the ad on the provider chosen by m_IfVungle, after an event whose name comes from
        // the provider, m_IfNotEnough and IfAdDownCoins.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (m_IfVungle == 1)
            {
                // The clicked ad type is saved under "HasPlayAd" before playback, for the Vungle
                // path only.
                PlayerPrefs.SetString("HasPlayAd", ClickAdType);

                Debuger.Log("Vungle_Video_Start");
                // Three tracking cases: not enough coins, a scene ad with the coin alert
                // (IfAdDownCoins), or a scene ad without it.
                if (m_IfNotEnough)
                {
                    GetEventTrack("Vungle_Play_Start_NotEn", "AD", "AD", 1);
                }
                else
                {
                    if (IfAdDownCoins)
                    {
                        GetEventTrack("Vungle_Play_Start_Scence_Alert", "AD", "AD", 1);
                    }
                    else
                    {
                        GetEventTrack("Vungle_Play_Start_Scence_None", "AD", "AD", 1);
                    }
                }
                // "orientation" is passed as true to Vungle.playAd with the chosen placement.
                Dictionary<string, object> options = new Dictionary<string, object>();
                options["orientation"] = true;
                Debug.Log("点击播放广告");
                // ClickAdType picks the placement: "0" uses 1, "1" and "3" use 0, "2" uses 2. Any
                // other value plays nothing.
                switch (ClickAdType)
                {
                    case "0":
                        Vungle.playAd(options, VungleScript.placements[1]);
                        Debuger.LogError("金币不足广告");
                        break;
                    case "1":
                        Vungle.playAd(options, VungleScript.placements[0]);
                        Debuger.LogError("主动点击宝箱广告");
                        break;
                    case "2":
                        Vungle.playAd(options, VungleScript.placements[2]);
                        Debuger.LogError("退出几率广告");
                        break;
                    case "3":
                        Vungle.playAd(options, VungleScript.placements[0]);
                        Debuger.LogError("主动点击升级广告");
                        break;
                }
            }
            else if (m_IfVungle == 0)
            {
                Debuger.Log("Unity_Video_Start");
                if (m_IfNotEnough)
                {
                    GetEventTrack("Unity_Play_Start_NotEn", "AD", "AD", 1);
                }
                else
                {
                    if (IfAdDownCoins)
                    {
                        GetEventTrack("Unity_Play_Start_Scence_Alert", "AD", "AD", 1);
                    }
                    else
                    {
                        GetEventTrack("Unity_Play_Start_Scence_None", "AD", "AD", 1);
                    }
                }
                // The Unity Ads result arrives in HandleShowResult.
                var options = new ShowOptions { resultCallback = HandleShowResult };
                Advertisement.Show(zoneId, options);
            }
            else if (m_IfVungle == 2)
            {
                // The AppLovin branch sends only its start event. No ad call is made here.
                Debuger.Log("AppLovin_Video_Start");
                if (m_IfNotEnough)
                {
                    GetEventTrack("AppLovin_Play_Start_NotEn", "AD", "AD", 1);
                }
                else
                {
                    if (IfAdDownCoins)
                    {
                        GetEventTrack("AppLovin_Play_Start_Scence_Alert", "AD", "AD", 1);
                    }
                    else
                    {
                        GetEventTrack("AppLovin_Play_Start_Scence_None", "AD", "AD", 1);
                    }
                }
            }
        }
    }
    void HandleShowResult(ShowResult result)
    {
        // A finished video grants the reward through OnMBEResultReceived("CLOSE_FINISHED").
        // Skipped and failed videos report an error with a reason text.
        switch (result)
        {
            case ShowResult.Finished:
                GetEventTrack("Unity_Play_Success", "AD", "AD", 1);
                ViewBase.m_ControlMgr.OnMBEResultReceived("CLOSE_FINISHED");
                break;
            case ShowResult.Skipped:
                GetEventTrack("Unity_Play_Faild", "AD", "AD", 1);
                ViewBase.m_ControlMgr.OnSPBrandEngageErrorReceived("Video was skipped.");
                break;
            case ShowResult.Failed:
                GetEventTrack("Unity_Play_Faild", "AD", "AD", 1);
                ViewBase.m_ControlMgr.OnSPBrandEngageErrorReceived("Video failed to show.");
                break;
        }
    }

    void onAppLovinEventReceived(string ev)
    {
        // Events are matched by substring. Only an approved reward grants the reward, and a load
        // failure is reported as an error.
        if (ev.Contains("REWARDAPPROVEDINFO"))
        {
            GetEventTrack("AppLovin_Play_Success", "AD", "AD", 1);
            ViewBase.m_ControlMgr.OnMBEResultReceived("CLOSE_FINISHED");
        }
        else if (ev.Contains("LOADEDREWARDED"))
        {
        }
        else if (ev.Contains("LOADREWARDEDFAILED"))
        {
            // AppLovin load failures are tracked under the Unity failure event name.
            GetEventTrack("Unity_Play_Faild", "AD", "AD", 1);
            ViewBase.m_ControlMgr.OnSPBrandEngageErrorReceived("Video was LOADREWARDEDFAILED.");
        }
        else if (ev.Contains("HIDDENREWARDED"))
        {

        }
    }
    void onVideoView_CallBack()
    {
        Debug.Log("正在播放");
    }
    void onAdStart_CallBack()
    {
        Debug.Log("开始播放");
    }
    // Called by native plugin when an ad finished playing
    void onAdEnd_CallBack(string IfClick)
    {

        // The tracking name splits on m_IfNotEnough, which CheckAd saved earlier. The reward is
        // granted in either case.
        if (m_IfNotEnough)
        {
            //分开分不清楚广告来源
            GetEventTrack("Vungle_Play_Success_NotEn", "AD", "AD", 1);
        }
        else
        {
            GetEventTrack("Vungle_Play_Success_Scence", "AD", "AD", 1);
        }
        Debug.Log("播放成功结束:" + IfClick);
        ViewBase.m_ControlMgr.OnMBEResultReceived("CLOSE_FINISHED");
    }
    //Called by native plugin when isAdPlayable value changed
    void onAdPlayableChanged_CallBack(string isAdPlayable)
    {
        if (isAdPlayable == "true")
        {
            Debug.Log("onAdPlayableChanged_CallBack,true");
        }
        else
        {
            Debug.Log("onAdPlayableChanged_CallBack,false");
        }
    }
    //Called by native plugin when an ad is unavailable
    void onAdUnavailable_CallBack(string reason)
    {

        // Tracks the failure by ad source, then passes the native reason on unchanged.
        if (m_IfNotEnough)
        {
            GetEventTrack("Vungle_Play_Faild_NotEn", "AD", "AD", 1);
        }
        else
        {
            GetEventTrack("Vungle_Play_Faild_Scence", "AD", "AD", 1);
        }
        ViewBase.m_ControlMgr.OnSPBrandEngageErrorReceived(reason);
    }

    /// <summary>
    /// 播放广告
    /// </summary>
    public void F_MoneyNotEnoughVideoRequest()
    {
        // The three ad-request helpers below only forward to ControlMgr.
        ViewBase.m_ControlMgr.StartAd();
    }
    public void F_MoneyNotEnoughVideoFisrtRequest(bool IfNotEnough = false)
    {
        ViewBase.m_ControlMgr.StartAdFirst(IfNotEnough);
    }

    public void F_MoneyNotEnoughVideo()
    {
        ViewBase.m_ControlMgr.StartBrandEngage();
    }
    public void F_SendAppsFlyer(string PurchaseValue)
    {
    }

    public void F_SendChartboost(string sku, string Data, string token)
    {
    }

    public void F_GcmCleam()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            Debuger.Log("F_GcmCleamStart");
            // Android-only native call that clears notifications.
            findJavaClass.CallStatic("clearNf");
            Debuger.Log("F_GcmCleam");
        }
    }

    #endregion
    public bool F_IsAppInstalled(string packageName)
    {
        Debuger.Log("Before F_IsAppInstalled");
        bool result = false;
        return result;
    }

    public int F_GetInternalFiles()
    {
        int result = 0;
        return result;
    }

    /// <summary>
    /// Native callback. It sets IfFacebookBonus, sends FacebookBonusEvent with "-1", and then
    /// stores the message as FacebookBonusBid.
    /// </summary>
    void FacebookBonus_CallBack(string msg)
    {
        Debug.Log("PhoneHelperFb:" + msg);
        IfFacebookBonus = true;
        ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FacebookBonusEvent, "-1");
        FacebookBonusBid = msg;
    }
    public string FacebookBonusBid = string.Empty;
    // ---- Android Only ----
    public void OutApp()
    {
        // Unlike the other native wrappers, this one has no platform check, so call it only on
        // Android.
        findJavaClass.CallStatic("exit");
    }
    /// <summary>
    /// Entry point when a spin stops. It delegates so that pending fly animations can finish before
    /// the results are shown.
    /// </summary>
    public void StopSpinLate()
    {
        CheckBigAnimAndPlaySound();
    }
    void StopSpining()
    {
        // Announces the slot result first. Each pending icon list is cleared, with its end event,
        // only when its bar object exists in the scene. Otherwise the list is kept.
        ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.slotsResultOk, null);
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.AlightIconPos.Count != 0)
        {
            if (GameObject.Find("AlightBar"))
            {
                ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.AlightFlyEnd, null);
                ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.AlightIconPos.Clear();
            }
        }
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.BigIconFlyPos.Count != 0)
        {
            if (GameObject.Find("BigIconFlyBar"))
            {
                ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.BigIconFlyEnd, null);
                ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.BigIconFlyPos.Clear();
            }
        }
    }
    //every time click too fast must be final
    public bool CheckBigAnimAndPlaySound()
    {
        // && binds tighter than ||, so jump wilds count only when V_JumpWild is "JumpWild" and the
        // list is not empty. Returns true when the stop is delayed for animations, false when it
        // happened at once.
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.BigIconFlyPos.Count != 0 || ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.AlightIconPos.Count != 0||ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_JumpWild=="JumpWild"&&ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.JumpWildIconPos.Count!=0)
        {
            PlayBigAnim();
            return true;
        }
        else
        {
            StopSpining();
            return false;
        }
    }
    /// <summary>
    /// Sends a start event for each non-empty animation list, then schedules StopSpining after
    /// StopSpinTime seconds through Invoke, so the result follows the animations.
    /// </summary>
    void PlayBigAnim()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.BigIconFlyPos.Count != 0)
        {
                ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.hasBigIconFly, null);
        }
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.AlightIconPos.Count != 0)
        {
                ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.hasAlightFly, null);
        }
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_JumpWild == "JumpWild" && ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.JumpWildIconPos.Count != 0)
        {
            ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.hasJumpWild, null);
        }
        Invoke("StopSpining", ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.StopSpinTime);
    }


    /// <summary>
    /// Returns the MD5 of the UTF-8 bytes of input as 32 uppercase hex characters.
    /// </summary>
    public string CalculateMD5Hash(string input)
    {
        // step 1, calculate MD5 hash from input
        MD5 md5 = System.Security.Cryptography.MD5.Create();
        byte[] inputBytes = System.Text.Encoding.UTF8.GetBytes(input);
        byte[] hash = md5.ComputeHash(inputBytes);
        // step 2, convert byte array to hex string
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < hash.Length; i++)
        {
            // "X2" writes each byte as two uppercase hex digits: 0x0A becomes "0A" and 0xFF
            // becomes "FF".
            sb.Append(hash[i].ToString("X2"));
        }
        return sb.ToString();
    }
}
