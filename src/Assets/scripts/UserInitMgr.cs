/*
 * Drives the first loading screen: it fills a progress bar to 60% while three start-up steps
 * finish, then settles the account state and hands off to the next view. The steps are the
 * free-space and optional Facebook nickname check, the Facebook init callback, and the CheckVerOk
 * event. Callbacks only set flags, and Update turns each flag into one increment of m_FinshNum.
 * When the count reaches m_NeedFinshNum, CheckShowPanel picks the login mode and sets m_StartNext.
 * The playerInfoOk event sets m_StartNext2, possibly after a resource pack loads, and with both
 * flags set at 0.6 the news and offers are fetched and ViewObj gets ShowGetServerInfo.
 */
using UnityEngine;

public class UserInitMgr : ViewBase,EventHandler
{
    public UserLoadingMgr MyLoading;
    public GameObject ViewObj;
    public UILabel LoadingNum;
    public UILabel LoadingNumP;
    public UISlider prog_Load;
    /// <summary>
    /// Passed to the resource helper's file deletion for the "active" folder; DeleteTimeRes is used
    /// the same way for "ms".
    /// </summary>
    public float DeleteTimeAct = 15;
    public float DeleteTimeRes = 15;

    /// <summary>
    /// Three completions are expected: m_CheckFreePlace, m_CheckFBFinsh and the CheckVerOk event
    /// each add one to m_FinshNum.
    /// </summary>
    private int m_NeedFinshNum = 3;

    bool m_CheckFreePlace = false;
    bool m_CheckFBFinsh = false;


    public string PackName = string.Empty;
    public string PackPath = string.Empty;


    int m_FinshNum = 0;

    bool m_StartNext = false;
    bool m_StartNext2 = false;

    //检测使用时间，远程包，时事弹窗
    void Start()
    {
        RegisterEventHandle(EM_GAMEEVENT.CheckVerOk, this);
        RegisterEventHandle(EM_GAMEEVENT.playerInfoOk, this);
        RegisterEventHandle(EM_GAMEEVENT.missionInfoOk, this);
        RegisterEventHandle(EM_GAMEEVENT.ActiveOk, this);

        CheckFreePlace();
        LoadingNum.text = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetWel();
        LoadingNum.enabled = true;

        prog_Load.sliderValue = 0f;
        LoadingNumP.text = (prog_Load.sliderValue * 100).ToString("n0"); 
        // Any exception from the analytics call is swallowed, so Start still completes.
        try
        {
            FB.AppEvents.LogEvent("complete_registration", null);
        }
        catch
        {
        }
    }

    void Update()
    {
        // Below 0.6 the bar grows by deltaTime/10 per frame and reaches 0.6 after about 6 seconds.
        // Once m_StartNext is set it grows by deltaTime/3, which covers the same span in about 1.8
        // seconds.
        if (prog_Load.sliderValue < 0.6f)
        {
            if (m_StartNext)
            {
                prog_Load.sliderValue += Time.deltaTime / 3;
            }
            else
            {
                prog_Load.sliderValue += Time.deltaTime / 10;
            }
            LoadingNumP.text = (prog_Load.sliderValue * 100).ToString("n0"); 
        }
        else
        {
            prog_Load.sliderValue = 0.6f;
            LoadingNumP.text = (prog_Load.sliderValue * 100).ToString("n0"); 
            // The hand-off needs both the account decision (m_StartNext) and the player data or
            // pack (m_StartNext2). Clearing both flags makes it run only once.
            if (m_StartNext&&m_StartNext2)
            {
                #region 收集库完毕
                m_StartNext2 = false;
                m_StartNext = false;
                m_ControlMgr.m_DBMgr.m_SettingDB.F_GetAllNews();
                m_ControlMgr.m_DBMgr.m_SettingDB.F_GetAllPreferential();
                ViewObj.SendMessage("ShowGetServerInfo");
                #endregion
            }
        }

        // Flags raised by callbacks are counted here in Update, one increment per flag.
        if (m_CheckFreePlace)
        {
            m_CheckFreePlace = false;
            m_FinshNum++;
        }

        if (m_CheckFBFinsh)
        {
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo == "0" && m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep1A)
            {
                m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep1A = false;
                m_ControlMgr.m_PhoneHelper.GetEventTrack("0_BeforeLogin_N_A", "TutorialStep", "Tutorial", 1);
            }

            m_CheckFBFinsh = false;
            m_FinshNum++;
        } 

        // Incrementing past m_NeedFinshNum afterwards (3 becomes 4) keeps CheckShowPanel from
        // running again on later frames.
        if (m_FinshNum == m_NeedFinshNum)
        {

            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo == "0" && m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep1C)
            {
                m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep1C = false;
                m_ControlMgr.m_PhoneHelper.GetEventTrack("0_BeforeLogin_N_C", "TutorialStep", "Tutorial", 1); 
            }

            CheckShowPanel();
            m_FinshNum++;
        }
    }

    //请求用户的id，昵称以及好友
    private void GetFBUserInfo()
    {
        Debug.Log("玩家fbID为：" + FB.UserId + "开始请求玩家昵称好友");
        m_ControlMgr.m_FbHelper.FB_GetUserNickNameAndFriend(NickNameAndFriend_CallBack);
    }

    //昵称和好友返回数据
    void NickNameAndFriend_CallBack(string json)
    {
        m_CheckFreePlace = true;
        CheckOtherNeed();
    }

    //事件
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        switch (EventId)
        {
            case EM_GAMEEVENT.playerInfoOk:
                #region 玩家信息下载完毕
                //记录账号id
                m_ControlMgr.m_DBMgr.m_SettingDB.V_UsedUserId = m_ControlMgr.m_DBMgr.m_LvDB.V_UserId;
                if (m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin)
                {
                    m_ControlMgr.m_DBMgr.m_SettingDB.V_FBNickName = m_ControlMgr.m_DBMgr.m_LvDB.V_UserNickName;
                }

                // Only players at level 1 or below on the first novice run load the resource pack.
                // Its name comes from F_GetStrById(50014) and its path is ms/<name>.assetbundle,
                // and LoadResFinsh_CallBack is named as the completion callback that sets
                // m_StartNext2.
                if (m_ControlMgr.m_DBMgr.m_LvDB.V_Level <= 1)
                {
                    if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0 && m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_000 == 0)
                    {
                        Debuger.Log("F_LoadResPack");
                        PackName = m_ControlMgr.m_DBMgr.F_GetStrById(50014);
                        PackPath = "ms/" + m_ControlMgr.m_DBMgr.F_GetStrById(50014) + ".assetbundle";
                        m_ControlMgr.m_ResHelper.F_LoadResPack(PackName, PackPath, this.gameObject, "LoadResFinsh_CallBack");
                    }
                    else
                    {
                        m_StartNext2 = true;
                    }
                }
                else
                {
                    // Higher levels skip the pack and go straight through the same callback with
                    // an empty string, so UserLoadingMgr is still notified.
                    LoadResFinsh_CallBack(string.Empty);
                }
                #endregion
                break;
            case EM_GAMEEVENT.missionInfoOk:
                #region 可能会删文件
                // Parameter1 "0" triggers pruning of files under "ms" with DeleteTimeRes; other
                // values leave the files alone.
                if (Parameter1 == "0")
                {
                    //需要删除文件
                    m_ControlMgr.m_ResHelper.F_DeleteFileNearRes("ms", DeleteTimeRes);
                }
                #endregion
                break;
            case EM_GAMEEVENT.ActiveOk:
                m_ControlMgr.m_ResHelper.F_DeleteFileNearActive("active", DeleteTimeAct);
                break;
            case EM_GAMEEVENT.CheckVerOk:
                #region 检测新版本返回
                //检测版本号
                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo == "0" && m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep1B)
                {
                    m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep1B = false;
                    m_ControlMgr.m_PhoneHelper.GetEventTrack("0_BeforeLogin_N_B", "TutorialStep", "Tutorial", 1);
                }

                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0&&m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_2==0)
                {
                    m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_2 = 1;
                    m_ControlMgr.m_PhoneHelper.GetEventTrack("2_FirstServer", "TutorialStepNew", "TutorialNew", 1);
                }

                // The version check counts as one of the three required completions whatever
                // Parameter1 holds.
                m_FinshNum++;
                #endregion
                break;
            default:
                break;
        }
    }

    //资源包下载完毕
    public void LoadResFinsh_CallBack(string xml)
    {
        // Sets the second hand-off flag and forwards the result to MyLoading so the next loading
        // view can continue.
        m_StartNext2 = true;
        MyLoading.LoadResFinsh_CallBack(xml);
        //准备运行下一个界面
    }

    public void CallFBInit()
    {
        Debug.LogError("FB初始化执行");
        m_ControlMgr.m_FbHelper.FB_CallFBInit(OnInitComplete);
    }

    void OnInitComplete(string xml)
    {
        Debug.LogError("FB初始化完成");
        // Only a flag is set; Update counts it toward m_FinshNum on the next frame.
        m_CheckFBFinsh = true;
    }

    //检测fb状态，再显示相应的创建页面
    private void CheckShowPanel()
    {
        // Facebook mode with a live session stores the current Facebook id. Facebook mode without
        // one falls back to the stored V_UsedFBId with V_IsFbLogin false. State value 0 reuses the
        // saved user id as a guest, and anything else starts a fresh guest with id "0". Every
        // branch sets m_StartNext.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_FBState == EM_AccoutStyle.FaceBook)
        {
            if (FB.IsLoggedIn&&FB.UserId != string.Empty)
            {
                Debuger.Log("玩家登录过,fbid=" + FB.UserId + "是否登陆过：" + FB.IsLoggedIn + "玩家旧id为：" + m_ControlMgr.m_DBMgr.m_SettingDB.V_UsedFBId);
                m_ControlMgr.m_DBMgr.m_SettingDB.F_FBUserLogin(true, FB.UserId);
                m_ControlMgr.m_DBMgr.m_LvDB.V_FBAccount = FB.UserId;
                m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin = true;
                m_ControlMgr.m_DBMgr.m_SettingDB.V_FBState = EM_AccoutStyle.FaceBook;
                m_ControlMgr.m_DBMgr.m_LvDB.V_UserNickName = m_ControlMgr.m_DBMgr.m_SettingDB.V_FBNickName;
                m_StartNext = true;
            }
            else
            {

                Debuger.LogWarning("上次是fb登录，本次初始化fb有问题，没有正常登陆");
                m_ControlMgr.m_DBMgr.m_SettingDB.F_FBUserLogin(true, m_ControlMgr.m_DBMgr.m_SettingDB.V_UsedFBId);
                m_ControlMgr.m_DBMgr.m_LvDB.V_FBAccount = m_ControlMgr.m_DBMgr.m_SettingDB.V_UsedFBId;
                m_ControlMgr.m_DBMgr.m_LvDB.V_UserNickName = m_ControlMgr.m_DBMgr.m_SettingDB.V_FBNickName;
                m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin = false;
                m_ControlMgr.m_DBMgr.m_SettingDB.V_FBState = EM_AccoutStyle.FaceBook;
                m_StartNext = true;
            }
        }
        else if ((int)m_ControlMgr.m_DBMgr.m_SettingDB.V_FBState == 0)
        {
            Debuger.Log("以前匿名登录过，直接获得信息");
            m_ControlMgr.m_DBMgr.m_LvDB.V_UserId = m_ControlMgr.m_DBMgr.m_SettingDB.V_UsedUserId;
            m_ControlMgr.m_DBMgr.m_LvDB.V_UserNickName = "0";
            m_ControlMgr.m_DBMgr.m_LvDB.V_FBAccount = "0";
            m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin = false;
            m_ControlMgr.m_DBMgr.m_SettingDB.F_FBUserLogin(false, "0");
            m_ControlMgr.m_DBMgr.m_SettingDB.V_FBState = EM_AccoutStyle.Guest;
            m_StartNext = true;
        }
        else
        {
            m_ControlMgr.m_DBMgr.m_LvDB.V_UserId = "0";
            m_ControlMgr.m_DBMgr.m_SettingDB.F_FBUserLogin(false, "0");
            m_ControlMgr.m_DBMgr.m_LvDB.V_FBAccount = "0";
            m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin = false;
            m_ControlMgr.m_DBMgr.m_SettingDB.V_FBState = EM_AccoutStyle.Guest;
            m_StartNext = true;
        }
    }

    private void CheckVerAgain()
    {
        m_ControlMgr.m_PhoneHelper.GetEventTrack("LoadConnectFirst", "LoadConnect", "LoadConnect", 1);
        m_ControlMgr.m_PhoneHelper.F_CheckNewVersion();
    }

    private void CheckFreePlace()
    {
        // Below 1048576 (1024 × 1024), as reported by F_GetCanUseSpace, an alert is shown whose
        // callback CallBack_FreeSpace runs this check again, so loading waits until enough space
        // is free.
        if (m_ControlMgr.m_PhoneHelper.F_GetCanUseSpace() < 1048576)
        {
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GameSysErr, ((int)(EM_ErrType.FreeSpaceNotEnough)).ToString(), this.gameObject, "CallBack_FreeSpace",true);
        }
        else
        {
            // Facebook users wait for the nickname and friends reply before this step counts,
            // while guests count it at once. Both paths then start the version check.
            if (m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin)
            {
                GetFBUserInfo();
            }
            else
            {
                m_CheckFreePlace = true;
                CheckOtherNeed();
            }
        }
    }

    private void CheckOtherNeed()
    {
        // Logs a tracking event and starts the version check; CheckVerAgain makes the same two
        // calls.
        m_ControlMgr.m_PhoneHelper.GetEventTrack("LoadConnectFirst", "LoadConnect", "LoadConnect", 1);
        m_ControlMgr.m_PhoneHelper.F_CheckNewVersion();
    }

    void CallBack_FreeSpace()
    {
        CheckFreePlace();
    }

}
