/*
 * Runs the second loading stage, moving the progress bar from 0.6 to 1 in two phases and then
 * finishing the switch to the next scene. Phase one (m_IfStartMiddle) fills to 0.75 and waits for
 * m_IfLoadEnd, which is set at Start when no pack is awaited, or later by LoadResFinsh_CallBack.
 * Phase two (m_IfStartPrecent) decides once where to go: the Game scene with the loaded pack for a
 * first-run low-level player, the Scence scene otherwise, or a Facebook login alert whose callback
 * resumes the phase. When the bar reaches 1 and m_IfLoadEnd2 is set, the scene change is completed
 * once.
 */
using UnityEngine;
using System.Collections.Generic;

public class UserLoadingMgr : ViewBase,EventHandler
{
    public GameObject ViewObj;

    public GameObject LoadingAnim;
    public UISlider prog_Load;

    public UILabel LoadingNum;

    int m_complateNum = 0;

    bool m_NewInfoOk = false;
    bool m_IsFBLogin = false;
    bool m_IfStartPrecent = false;
    bool m_IfStartMiddle = false;
    bool m_StartNext = false;
    bool m_IfChangeScence = false;
    bool m_CheckFacebookLogin = false;

    bool m_IfLoadEnd = false;
    bool m_IfLoadEnd2 = false;


    List<string> m_DescList = new List<string>();
    public string PackNameRes = string.Empty;

    /// <summary>
    /// Stored in PlayerPrefs and saved on every write, so the "true" mark persists across sessions
    /// and Facebook info is requested only the first time.
    /// </summary>
    public string hasGetFBInfo
    {
        get { return PlayerPrefs.GetString("hasGetFBInfo"); }
        set { PlayerPrefs.SetString("hasGetFBInfo", value);PlayerPrefs.Save(); }
    }

    void Start()
    {
        safeUseDB();
        // Starts at 0.6, the value at which UserInitMgr's bar stops.
        prog_Load.sliderValue = 0.6f;
        LoadingNum.text = (prog_Load.sliderValue * 100).ToString("n0");
        CheckLoginStateLoading();
        string[] Descs = m_ControlMgr.m_PhoneHelper.m_Desc.Split('|');
        for (int i = 0; i < Descs.Length; i++)
        {
            m_DescList.Add(Descs[i]);
        }

        // Under the first-run test, the pack name is kept and m_IfLoadEnd waits for
        // LoadResFinsh_CallBack. Otherwise no pack is awaited and m_IfLoadEnd is set now.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0 && m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_000 == 0)
        {
            PackNameRes = m_ControlMgr.m_DBMgr.F_GetStrById(50014);
        }
        else
        {
            m_IfLoadEnd = true;
        }
    }

    void Update()
    {
        if (m_IfStartMiddle)
        {
            if (prog_Load.sliderValue < 0.75f)
            {
                // The else branch further down sets m_StartNext on the first frame, so the slow
                // deltaTime/10 rate applies only briefly. At deltaTime/3 the span from 0.6 to 0.75
                // takes about 0.45 seconds.
                if (m_StartNext)
                {
                    prog_Load.sliderValue += Time.deltaTime / 3;
                }
                else
                {
                    prog_Load.sliderValue += Time.deltaTime / 10;
                }
            }
            else
            {
                prog_Load.sliderValue = 0.75f;
                // Phase two starts only with the bar at 0.75 and the pack finished (m_IfLoadEnd).
                if (m_StartNext && m_IfLoadEnd)
                {
                    m_IfStartMiddle = false;
                    m_StartNext = false;
                    m_IfStartPrecent = true;
                }
            }
            LoadingNum.text = (prog_Load.sliderValue * 100).ToString("n0");
        }

        if (m_IfStartPrecent)
        {
            // m_CheckFacebookLogin makes this decision run only once. Showing the alert also
            // clears m_IfStartPrecent, which pauses the bar until CloseFacebookLogin.
            if (!m_CheckFacebookLogin)
            {
                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_FBState == EM_AccoutStyle.FaceBook || m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0 || m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo == "0" || m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0)
                {
                    m_CheckFacebookLogin = true;
                    if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0 && m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_000 == 0)
                    {
                        m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_000 = 1;
                        // A first-run player already past level 1 is marked as done with the
                        // novice flow and shown the Facebook login alert instead of the game
                        // scene.
                        if (m_ControlMgr.m_DBMgr.m_LvDB.V_Level > 1)
                        {
                            m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips = 1;
                            m_ControlMgr.m_DBMgr.m_SettingDB.SaveNewNoviceTipsInfo();

                            Debuger.Log("V_LevelCloseFacebookLogin");
                            m_IfStartPrecent = false;
                            m_ControlMgr.m_ResHelper.F_CleanAllLoadResPack();
                            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FacebookLogin, string.Empty, this.gameObject, "CloseFacebookLogin", true);
                        }
                        else
                        {
                            Debuger.Log("V_LevelGame");
                            m_ControlMgr.m_DBMgr.m_slotsDB.F_InitSlots(m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoByName(PackNameRes));
                            m_ControlMgr.m_DBMgr.F_ChangeScence("Game", true);
                            m_IfLoadEnd2 = true;
                        }
                    }
                    else
                    {
                        Debuger.Log("Scence");
                        m_ControlMgr.m_ResHelper.F_CleanAllLoadResPack();
                        //用新方法进商城
                        m_ControlMgr.m_DBMgr.F_ChangeScence("Scence", true);
                        m_IfLoadEnd2 = true;
                    }
                }
                else if (prog_Load.sliderValue >= 0.75f)
                {
                    // Phase two is entered at 0.75, so this holds on its first frame whenever none
                    // of the conditions above match.
                    m_CheckFacebookLogin = true;
                    m_IfStartPrecent = false;
                    m_ControlMgr.m_ResHelper.F_CleanAllLoadResPack();
                    m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FacebookLogin, string.Empty, this.gameObject, "CloseFacebookLogin", true);
                }
            }

            // From 0.75 at deltaTime/3 the bar reaches 1 in about 0.75 seconds and is then
            // clamped.
            prog_Load.sliderValue += Time.deltaTime / 3;
            if (prog_Load.sliderValue >= 1)
            {
                prog_Load.sliderValue = 1;
            }
            LoadingNum.text = (prog_Load.sliderValue * 100).ToString("n0");
        }
        else
        {
            if (!m_CheckFacebookLogin)
            {
                m_StartNext = true;
                LoadingAnim.SetActive(false);
            }
        }


        // Completes the scene change once, after the bar is full and m_IfLoadEnd2 is set by the
        // branch above or by CloseFacebookLogin.
        if (!m_IfChangeScence)
        {
            if (prog_Load.sliderValue >= 1f)
            {
                if (m_IfLoadEnd2)
                {
                    m_IfLoadEnd2 = false;
                    m_IfChangeScence = true;
                    m_ControlMgr.m_ResHelper.F_CheckResFileNoWrite();
                    m_ControlMgr.m_DBMgr.F_ChangeScenceEnd();

                    if (m_ControlMgr.m_DBMgr.m_SettingDB.V_FBState == EM_AccoutStyle.FaceBook)
                    {
                        if (hasGetFBInfo != "true")
                        {
                            //玩家当前还没请求过玩家好友和昵称
                            m_ControlMgr.m_PhoneHelper.GetFBInfo();
                            hasGetFBInfo = "true";
                        }
                    }
                }
            }
        }



        if (m_NewInfoOk)
        {
            m_NewInfoOk = false;
            // A nickname reply restarts phase one only while m_IsFBLogin is set and at least one
            // reply has been counted.
            if (m_IsFBLogin && m_complateNum >= 1)
            {
                m_IsFBLogin = false;
                m_IfStartMiddle = true;
            }
        }
    }

    //资源包下载完毕
    public void LoadResFinsh_CallBack(string xml)
    {
        // The tracking event fires only on the first such call, guarded by V_NewIfNoviceTips_4.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0 && m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_4 == 0)
        {
            m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_4 = 1;
            m_ControlMgr.m_PhoneHelper.GetEventTrack("4_LoadMission", "TutorialStepNew", "TutorialNew", 1);
        }
        m_IfLoadEnd = true;
    }


    void CloseFacebookLogin()
    {
        // Alert callback: resumes phase two and allows the scene change to complete once the bar
        // is full. m_CheckFacebookLogin stays true, so no new decision is made.
        m_IfStartPrecent = true;
        m_IfLoadEnd2 = true;
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
    }

    #region 自己改的
    private void CheckLoginStateLoading()
    {
        // Starts phase one and sends the one-shot tracking events guarded by their settings flags.
        m_IfStartMiddle = true;

        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo == "0" && m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep1D)
        {
            m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep1D = false;
            m_ControlMgr.m_PhoneHelper.GetEventTrack("0_BeforeLogin_N_D", "TutorialStep", "Tutorial", 1);
        }

        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0 && m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_1 == 0)
        {
            m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_1 = 1;
            m_ControlMgr.m_PhoneHelper.GetEventTrack("1_BeforeLogin", "TutorialStepNew", "TutorialNew", 1);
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
        // Only raises flags; Update consumes them on the next frame.
        m_NewInfoOk = true;
        m_complateNum++;
    }
    #endregion
}
