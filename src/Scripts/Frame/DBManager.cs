/*
 * Long-lived object, kept across scenes by DontDestroyOnLoad, that builds the config tables and
 * game data stores in Awake. It serves strings, row counts, paths, screen size and a global
 * key/value store to the rest of the game. It also runs scene changes behind a loading screen:
 * F_ChangeScence records the request and reaches OnChangeAnimPlayEnd, which starts an async load
 * with scene activation held back. Update then moves a displayed percentage toward the real load
 * progress through SetLoadingPercentage. Past 100 the scene is released, with teardown at once or
 * after a 0.7 s delay when the screen is shown, and V_IfChangeing blocks new changes until
 * teardown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class DBManager : ViewBase
{
    public GameObject MissionIconPre;
    private Img_MissionIconNew_pre MissionIconScp;
    public GameObject LoadingTip;
    private UILoadingTips LoadingTipScp;
    public GameObject NewLoadingResBag;
    private NewLoadingResBag_pre NewLoadingResBagScp;
    public GameObject LoadingObjLab;

    public UIAtlas[] PrefabIconAtlas;

    /// <summary>
    /// Screen size is read once in Awake and not refreshed later.
    /// </summary>
    private int m_ScreenWidth;
    private int m_ScreenHeight;

    /// <summary>
    /// PackName and PackPath must both be non-empty, together with IfGame, to take the game-scene
    /// path of OnChangeAnimPlayEnd, which then clears them. PackNameRes is kept and names the
    /// chapter and the mission icon.
    /// </summary>
    public string PackName = string.Empty;
    public string PackNameRes = string.Empty;
    public string PackPath = string.Empty;

    private string m_wantScence = string.Empty;
    /// <summary>
    /// While V_WaitForBet is true, Update neither advances nor shows the bar. It is set when the
    /// current mission has a non-empty btc value.
    /// </summary>
    public bool V_IfHide = true;
    public bool m_IfNotice = false;
    public bool V_WaitForBet = false;

    //*数据管理
    #region 数据管理

    public LevelDB m_LvDB;
    public MissionDB m_MissionDB;
    public SlotsMachineDB m_slotsDB;
    public RedoubleDB m_RedoubleDB;
    public SettingDB m_SettingDB;
    public RaceDB m_RaceDB;
    public ShopDB m_ShopDB;
    public FriendGiftDB m_FriendGiftDB;
    public VIPDB m_VipDB;
    public BagDB m_BagDB;

    public UISlider prog_Load;
    public GameObject prog_LoadBG;
    public GameObject LoadingObjFather;
    public GameObject LoadingObj;
    public UILabel LoadingValue;
    public UISprite MissionIcon;

    #endregion
    //*数据管理结束

    //*配置文件
    #region 配置文件数据
    public StringInfoConfig m_StringConfig;
    public RewardInfoConfig m_RewardConfig;
    public RuleInfoConfig m_RuleConfig;

    #endregion
    //*配置文件结束

    public bool IfIcon = false;
    public bool V_IfChangeing = false;
    public bool V_IfOnlyIcon = false;

    /// <summary>
    /// When m_IfNeedGetInfo is true, Update raises m_IsNeedGetInfo every 120 s, and the same Update
    /// call consumes it by calling GetPostInfo.
    /// </summary>
    bool m_IsNeedGetInfo = false;
    float m_NeedGetInfoTime = 120.0f;
    float m_NeedGetInfoGo = 0.0f;

    bool m_IfNeedGetInfo = false;

    bool m_IfGame = false;


    /// <summary>
    /// Holds values set through F_SetGlobalVal; missing keys read back as the caller's default.
    /// </summary>
    Dictionary<EM_GlobalKey, string> m_GlobalKey = new Dictionary<EM_GlobalKey, string>();
    private float V_LoadingSpeed = 1.0f;

 

    #region Start
    //*Start
    // Use this for initialization
    void Awake()
    {
        // Kept across scene loads, so the stores created below live for the whole session and
        // OnLevelWasLoaded fires here on every load.
        DontDestroyOnLoad(gameObject);
        CreatConfigDB();
        CreatGameDB();
        safeUseDB();
        m_ScreenWidth = Screen.width;
        m_ScreenHeight = Screen.height;
    }

    void Update()
    {
        // The displayed progress follows the real load. With progress 40 and op.progress 0.5, 0.4
        // < 0.5, so it advances; at 50 it waits. Async loads with activation held stop at 0.9, so
        // the 0.9 test lets the bar run on from 90 to 100.
        if (LoadingObj.activeSelf && op != null && m_IfHideDelay == false)
        {
            if (progress / 100 < op.progress || op.progress == 0.9f || op.isDone == true)
            {
                if (V_WaitForBet == false)
                {
                    prog_Load.gameObject.SetActive(true);
                    LoadingValue.gameObject.SetActive(true);
                    SetLoadingPercentage();
                }
            }
        }

        // After the 0.7 s delay, the tutorial step E event is sent once, since V_TestSttepRes is
        // cleared here. The loading screen is then torn down.
        if(m_IfHideDelay == true)
        {
            m_HideDelayGo+=Time.deltaTime;
            if(m_HideDelayGo>=m_HideDelayTime)
            {
                if (ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_Level == 1)
                {
                    if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo == "0")
                    {
                        if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttepRes == true)
                        {
                            ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("6_EnterGame_E_N", "TutorialStep", "Tutorial", 1);
                            ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttepRes = false;
                        }
                            
                    }
                        
                }
                else if (ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_Level > 1)
                {
                    if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo == "0")
                    {
                        if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttepRes == true)
                        {
                            ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("6_EnterGame_E_N", "TutorialStep", "Tutorial_Old", 1);
                            ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttepRes = false;
                        }
                            
                    }
                        
                }


                m_IfHideDelay = false;
                m_HideDelayGo = 0.0f;
                prog_LoadBG.SetActive(false);
                SetLoadingPercentage2();

            }
        }

        if (m_IfNeedGetInfo == true)
        {
            m_NeedGetInfoGo += Time.deltaTime;
            if (m_NeedGetInfoGo > m_NeedGetInfoTime)
            {
                m_NeedGetInfoGo = 0.0f;
                m_IsNeedGetInfo = true;
            }
        }

        if (m_IsNeedGetInfo == true)
        {
            m_IsNeedGetInfo = false;
            GetPostInfo();
        }
    }

    void Start()
    {
        // Tracks a launch event. If OutLogOpen is set, it adds the OutLog component after 5 s
        // through Invoke by method name.
        ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("launch", "launch", "launch", 1);
        if (OutLogOpen)
        {
            Invoke("WaitForOutLog", 5.0f);
        }

    }

    void WaitForOutLog()
    {
        gameObject.AddComponent<OutLog>();
    }
    #endregion

    #region 数据库相关

    #region 游戏数据库
    //*游戏数据库
    void CreatGameDB()
    {
        //*创建游戏数据
        #region 游戏数据
        m_LvDB = new LevelDB();
        m_LvDB.F_InitData();
        m_MissionDB = new MissionDB();
        m_MissionDB.F_InitData();
        m_slotsDB = new SlotsMachineDB();
        m_slotsDB.F_InitData();
        m_RedoubleDB = new RedoubleDB();
        m_RedoubleDB.F_InitData();
        m_SettingDB = new SettingDB();
        m_SettingDB.F_InitData();
        m_RaceDB = new RaceDB();
        m_RaceDB.F_InitData();
        m_ShopDB = new ShopDB();
        m_ShopDB.F_InitData();
        m_FriendGiftDB = new FriendGiftDB();
        m_FriendGiftDB.F_InitData();
        m_VipDB = new VIPDB();
        m_VipDB.F_InitData();
        m_BagDB = new BagDB();
        m_BagDB.F_InitData();

        #endregion

    }
    #endregion

    #region 配置数据
    //*配置文件数据
    void CreatConfigDB()
    {
        //*创建配置表
        m_StringConfig = new StringInfoConfig();
        m_StringConfig.F_LoadConfig();


        m_RewardConfig = new RewardInfoConfig();

        m_RuleConfig = new RuleInfoConfig();
        m_RuleConfig.F_LoadConfig();
    }
    #endregion
    #region 公共配置表调用方法
    //*公共配置表调用方法结束


    public string F_GetStrById(int strId)
    {
        return m_StringConfig.F_GetStrById(strId);

    }

    public int F_GetStrRowNum(int fontNumInLine, string str)
    {
        int retNum = 1;
        int lineOneCharNum = 0;
        int lineMaxNum = fontNumInLine * 2;
        // Literal backslash-n pairs from config text count as line breaks, just like real
        // newlines.
        string tempStr = str.Replace("\\n", "\n");
        int strLong = tempStr.Length;
        for (int i = 0; i < strLong; i++)
        {
            char tempChar = tempStr[i];
            if (tempChar == '\n')
            {
                lineOneCharNum = 0;
                retNum++;
            }
            else
            {
                //*去除表情[000]
                if (tempChar == '[' && i + 2 < strLong)
                {
                    if (tempStr[i + 1] == '-' && tempStr[i + 2] == ']')
                    {
                        i += 2;
                        continue;
                    }
                    if (i + 7 < strLong && tempStr[i + 7] == ']')
                    {
                        i += 7;
                        continue;
                    }
                }

                if (tempChar >= 0x0000 && tempChar <= 0x00ff)
                {
                    if (lineOneCharNum + 1 > lineMaxNum)
                    {
                        lineOneCharNum = 1;
                        retNum++;

                    }
                    else
                    {
                        lineOneCharNum += 1;
                    }
                }
                else
                {
                    if (lineOneCharNum + 2 > lineMaxNum)
                    {
                        lineOneCharNum = 2;
                        retNum++;

                    }
                    else
                    {
                        lineOneCharNum += 2;
                    }
                }
            }
        }
        return retNum;
    }

    #endregion

    #endregion 数据库相关

    #region xml仓库
    //*缓存路径
    public string V_ResPath
    {
        // Application.persistentDataPath, the writable per-app folder used as cache.
        get { return Application.persistentDataPath; }
    }
    //*数据路径
    public string V_StreamPath
    {
        // Read-only StreamingAssets folder shipped with the build.
        get { return Application.streamingAssetsPath; }
    }

    public string V_GetWantScenceName
    {
        get
        {
            return m_wantScence;
        }
    }

    public int V_ScreenW
    {
        get
        {
            return m_ScreenWidth;
        }
    }
    public int V_ScreenH
    {
        get
        {
            return m_ScreenHeight;
        }
    }
    #endregion

    #region 场景切换
    /// <summary>
    /// Requests are ignored while a change is running, and IfIcon follows IfOnlyIcon except for
    /// "test". A shown (IfHide false) change to "Game" that is not flagged IfGame is redirected to
    /// "test" with all defaults. That call plays the transition animation and hides the loading
    /// screen. With IfNotice the load starts at once; otherwise AlertMgr plays the change animation
    /// with this object.
    /// </summary>
    public void F_ChangeScence(string scenceName, bool IfNotice = false, bool IfHide = true, bool IfOnlyIcon = false, bool IfGame = false)
    {
        if (V_IfChangeing)
        {
            return;
        }
        if (scenceName != "test")
        {
            IfIcon = IfOnlyIcon;
        }

        m_IfGame = IfGame;

        if (IfHide == false && scenceName == "Game" && IfGame == false)
        {
            F_ChangeScence("test");
            return;
        }


        V_IfChangeing = true;
        m_IfNotice = IfNotice;
        V_IfHide = IfHide;
        V_IfOnlyIcon = IfOnlyIcon;

        m_wantScence = scenceName;
        if (m_IfNotice == true)
        {
            OnChangeAnimPlayEnd();
        }
        else
        {
            ViewBase.m_ControlMgr.m_AlertMgr.F_PlayChangeAnim(true, this.gameObject);
        }
    }

    /// <summary>
    /// Clearing m_IfNotice lets SetLoadingPercentage, which holds at 100 while it is set, release
    /// the scene on a later frame.
    /// </summary>
    public void F_ChangeScenceEnd()
    {
        m_IfNotice = false;
    }

    /// <summary>
    /// op is the pending async load; progress is the displayed percentage, from 0 to just over 100.
    /// </summary>
    AsyncOperation op;
    float progress = 0.0f;

    private void OnChangeAnimPlayEnd()
    {
        LoadingObjLab.SetActive(false);

        // The game-scene path needs PackName, PackPath and m_IfGame. It clears the pack names and
        // calls LoadResFinsh_CallBack directly, which prepares the slots and starts the load. When
        // the screen is shown, it also adds the tip, the resource bag and the mission icon.
        if (PackName != string.Empty && PackPath != string.Empty && m_IfGame == true)
        {

            LoadingObj.SetActive(true);
            if (V_IfHide == false)
            {
                LoadingObjFather.SetActive(true);
            }
            else
            {
                LoadingObjFather.SetActive(false);
            }

            // m_IfWaitRes slows the bar, but LoadResFinsh_CallBack below sets it back to false in
            // this same call.
            m_IfWaitRes = true;
            LoadingValue.enabled = false;
            prog_Load.gameObject.SetActive(false);
            


            PackName = string.Empty;
            PackPath = string.Empty;
            LoadResFinsh_CallBack(string.Empty);

            if (V_IfHide == false)
            {
                // GameObject.Find compared with false is true when no object of that name exists,
                // so each of these is created at most once while it stays in the scene.
                if (GameObject.Find("LoadingTip") == false && ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.btc != string.Empty)
                {
                    GameObject tempObj = (GameObject)Instantiate(LoadingTip);
                    tempObj.name = "LoadingTip";
                    tempObj.transform.parent = LoadingObjFather.transform;
                    tempObj.transform.localPosition = new Vector3(25.0f, -280.0f, 150.0f);
                    tempObj.transform.localScale = Vector3.one;
                    LoadingTipScp = tempObj.GetComponent<UILoadingTips>();
                }
                if (GameObject.Find("NewLoadingResBag") == false)
                {
                    GameObject tempObj = (GameObject)Instantiate(NewLoadingResBag);
                    tempObj.name = "NewLoadingResBag";
                    tempObj.transform.parent = LoadingObjFather.transform;
                    tempObj.transform.localPosition = new Vector3(250.0f, 80.0f, -150.0f);
                    tempObj.transform.localScale = Vector3.one;
                    NewLoadingResBagScp = tempObj.GetComponent<NewLoadingResBag_pre>();
                }


                GameObject MissionIconObj = (GameObject)Instantiate(MissionIconPre);
                MissionIconObj.name = "Img_MissionIcon";
                MissionIconObj.transform.parent = LoadingObjFather.transform;

                // With a mission btc value, the icon moves aside and the bar stays hidden through
                // V_WaitForBet.
                if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.btc != string.Empty)
                {
                    MissionIconObj.transform.localPosition = new Vector3(-305.0f, 175.0f, -15.0f);
                    V_WaitForBet = true;
                    prog_Load.gameObject.SetActive(false);
                    LoadingValue.gameObject.SetActive(false);
                }
                else
                {
                    MissionIconObj.transform.localPosition = new Vector3(0.0f, 80.0f, -15.0f);
                }


                MissionIconObj.transform.localScale = Vector3.one;
                MissionIconScp = MissionIconObj.GetComponent<Img_MissionIconNew_pre>();

                // If any atlas in PrefabIconAtlas has a sprite named PackNameRes, that sprite is
                // used directly. Otherwise the image is loaded from "icon/" + name + ".png", e.g.
                // "Farm" gives "icon/Farm.png".
                bool IfGetPrepatAtlas = false;
                for (int n = 0; n < PrefabIconAtlas.Length; n++)
                {
                    if (PrefabIconAtlas[n].GetListOfSprites().Contains(PackNameRes))
                    {
                        IfGetPrepatAtlas = true;
                    }
                }

                if (IfGetPrepatAtlas)
                {
                    MissionIconScp.SetPicPrefab(PackNameRes);
                }
                else
                {
                    string iconPath = "icon/" + PackNameRes + ".png";
                    MissionIconScp.SetPicFromRes(iconPath, "icon", string.Empty);
                }
            }



            // Tutorial tracking is sent only when V_TestInfo is "0" and V_TestSttepRes is true. It
            // is tagged "Tutorial" at level 1 and "Tutorial_Old" above it, and level 0 or less
            // sends nothing. Steps A to E share this test, and only step E in Update clears the
            // flag.
            if (ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_Level == 1)
            {
                if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo == "0")
                {
                    if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttepRes == true)
                        ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("6_EnterGame_A_N", "TutorialStep", "Tutorial", 1);
                }
            }
            else if (ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_Level > 1)
            {
                if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo == "0")
                {
                    if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttepRes == true)
                        ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("6_EnterGame_A_N", "TutorialStep", "Tutorial_Old", 1);
                }

            }

        }
        else
        {
            // The non-game path loads m_wantScence straight away. IfOnlyIcon replaces the bar and
            // percentage with a label and the mission icon.
            progress = 0.0f;
            StartCoroutine(StartLoading());
            LoadingValue.text = "0%";
            prog_Load.sliderValue = 0.0f;
            LoadingObj.SetActive(true);

            if (V_IfHide == false)
            {
                LoadingObjFather.SetActive(true);
                if (V_IfOnlyIcon)
                {
                    LoadingValue.enabled = false;
                    prog_Load.gameObject.SetActive(false);
                    LoadingObjLab.SetActive(true);
                    GameObject tempGo = (GameObject)Instantiate(MissionIconPre);
                    tempGo.name = "Img_MissionIcon";
                    tempGo.transform.parent = LoadingObjFather.transform;
                    tempGo.transform.localPosition = new Vector3(0.0f, 90.0f, -15.0f);
                    tempGo.transform.localScale = Vector3.one;
                    MissionIconScp = tempGo.GetComponent<Img_MissionIconNew_pre>();

                    bool IfGetPrepatAtlas = false;
                    for (int n = 0; n < PrefabIconAtlas.Length; n++)
                    {
                        if (PrefabIconAtlas[n].GetListOfSprites().Contains(PackNameRes))
                        {
                            IfGetPrepatAtlas = true;
                        }
                    }

                    if (IfGetPrepatAtlas)
                    {
                        MissionIconScp.SetPicPrefab(PackNameRes);
                    }
                    else
                    {
                        string iconPath = "icon/" + PackNameRes + ".png";
                        MissionIconScp.SetPicFromRes(iconPath, "icon", string.Empty);
                    }
                }

            }
            else
            {
                LoadingObjFather.SetActive(false);
            }

            m_IfWaitRes = false;


        }


    }


    /// <summary>
    /// Activation is held back so the new scene appears only once SetLoadingPercentage sets
    /// allowSceneActivation. StopAllCoroutines after the load stops every coroutine on this
    /// component, not just this one.
    /// </summary>
    IEnumerator StartLoading()
    {
        op = Application.LoadLevelAsync(m_wantScence);
        op.allowSceneActivation = false;

        yield return op;

        StopAllCoroutines();
    }

    /// <summary>
    /// Teardown after the hide delay resets the bar and destroys the icon, tip and bag objects. It
    /// frees "icon"-tagged resources and clears V_IfChangeing so the next change can start.
    /// </summary>
    private void SetLoadingPercentage2()
    {
        LoadingValue.text = "0%";
        prog_Load.sliderValue = 0.0f;
        LoadingObj.SetActive(false);
        if (MissionIconScp != null)
        {
            Destroy(MissionIconScp.gameObject);
            MissionIconScp = null;
            ViewBase.m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("icon", false);
        }

        if (LoadingTipScp != null)
        {
            Destroy(LoadingTipScp.transform.gameObject);
            LoadingTipScp = null;
        }

        if (NewLoadingResBagScp != null)
        {
            Destroy(NewLoadingResBagScp.gameObject);
            NewLoadingResBagScp = null;
        }

        V_IfChangeing = false;
    }

    bool m_IfWaitRes = false;

    /// <summary>
    /// Called from Update on each qualifying frame. Speed is 2 per call, or 0.5 while m_IfWaitRes,
    /// with a stop above 90. From 0 at 2 per call, progress passes 100 on the 51st call (102). Past
    /// 100, m_IfNotice holds it at 100. With the screen shown, it starts the 0.7 s hide delay and
    /// releases the scene; when hidden, it tears down and releases at once.
    /// </summary>
    private void SetLoadingPercentage()
    {
        if (m_IfWaitRes)
        {
            V_LoadingSpeed = 0.5f;
            if (progress > 90.0f)
            {
                return;
            }
        }
        else
        {
            V_LoadingSpeed = 2.0f;
        }

        progress += V_LoadingSpeed;

        if (progress > 100.0f)
        {
            if (m_IfNotice)
            {
                progress = 100.0f;
                return;
            }
            else
            {
                if (V_IfHide == false)
                {
                    if (ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_Level == 1)
                    {
                        if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo == "0")
                        {
                            if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttepRes == true)
                                ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("6_EnterGame_D_N", "TutorialStep", "Tutorial", 1);
                        }
                    }
                    else if (ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_Level > 1)
                    {
                        if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo == "0")
                        {
                            if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttepRes == true)
                                ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("6_EnterGame_D_N", "TutorialStep", "Tutorial_Old", 1);
                        }
                    }

                    prog_LoadBG.SetActive(true);

                    m_HideDelayGo = 0.0f;
                    
                    m_IfHideDelay = true;

                    op.allowSceneActivation = true;

                    Debuger.Log("6_EnterGame_D1");
                }
                else
                {
                    LoadingValue.text = "0%";
                    prog_Load.sliderValue = 0.0f;
                    LoadingObj.SetActive(false);
                    if (MissionIconScp != null)
                    {
                        Destroy(MissionIconScp.gameObject);
                        MissionIconScp = null;
                    }

                    if (LoadingTipScp != null)
                    {
                        Destroy(LoadingTipScp.transform.gameObject);
                        LoadingTipScp = null;
                    }

                    if (NewLoadingResBagScp != null)
                    {
                        Destroy(NewLoadingResBagScp.gameObject);
                        NewLoadingResBagScp = null;
                    }

                    V_IfChangeing = false;

                    op.allowSceneActivation = true;
                }
            }



        }
        else
        {
            if (V_IfHide == false)
            {
                // progress / 100 maps the 0 to 100 percentage onto the slider's 0 to 1 range.
                LoadingValue.text = progress.ToString("n0") + "%";
                prog_Load.sliderValue = progress / 100;
            }
            else
            {
                LoadingValue.text = progress.ToString("n0") + "%";
                prog_Load.sliderValue = progress / 100;
            }


        }

    }

    /// <summary>
    /// m_IfHideDelay pauses progress updates while Update counts m_HideDelayGo up to 0.7 s.
    /// </summary>
    private bool m_IfHideDelay = false;

    float m_HideDelayGo = 0.0f;
    float m_HideDelayTime = 0.7f;

    /// <summary>
    /// The step B and C tracking events wrap the real work. Slots are initialised from the chapter
    /// named PackNameRes, the bar is reset to 0 and the async load starts.
    /// </summary>
    private void LoadResFinsh_CallBack(string xml)
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_Level == 1)
        {
            if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo == "0")
            {
                if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttepRes == true)
                    ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("6_EnterGame_B_N", "TutorialStep", "Tutorial", 1);
            }
        }
        else if (ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_Level > 1)
        {
            if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo == "0")
            {
                if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttepRes == true)
                    ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("6_EnterGame_B_N", "TutorialStep", "Tutorial_Old", 1);
            }
        }

        ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.F_InitSlots(ViewBase.m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoByName(PackNameRes));
        //*进度reset
        progress = 0.0f;
        LoadingValue.enabled = true;
        prog_Load.gameObject.SetActive(true);
        LoadingValue.text = "0%";
        prog_Load.sliderValue = 0.0f;
        StartCoroutine(StartLoading());
        if (ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_Level == 1)
        {
            if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo == "0")
            {
                if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttepRes == true)
                    ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("6_EnterGame_C_N", "TutorialStep", "Tutorial", 1);
            }
                
        }
        else if (ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_Level > 1)
        {
            if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo == "0")
            {
                if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttepRes == true)
                    ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("6_EnterGame_C_N", "TutorialStep", "Tutorial_Old", 1);
            }
        }

        m_IfWaitRes = false;
    }

    /// <summary>
    /// Every level load drops all atlases and plays the closing side (false) of the change
    /// animation, passing this object.
    /// </summary>
    void OnLevelWasLoaded(int level)
    {

        if (ViewBase.m_ControlMgr != null)
        {
            ViewBase.m_ControlMgr.m_AtlasMgr.F_RemoveAllAtlas();
        }

        ViewBase.m_ControlMgr.m_AlertMgr.F_PlayChangeAnim(false, this.gameObject);
    }

    #endregion 场景切换结束

    public bool OutLogOpen = false;

    /// <summary>
    /// Always ends with key mapped to value; the "-1" insert is replaced straight away.
    /// </summary>
    public void F_SetGlobalVal(EM_GlobalKey key, string value)
    {
        if (!m_GlobalKey.ContainsKey(key))
        {
            m_GlobalKey.Add(key, "-1");
        }
        m_GlobalKey[key] = value;
    }

    /// <summary>
    /// Missing keys return DefRetVal, which is "-1" unless given.
    /// </summary>
    public string F_GetGlobalVal(EM_GlobalKey key, string DefRetVal = "-1")
    {
        if (!m_GlobalKey.ContainsKey(key))
        {
            return DefRetVal;
        }
        return m_GlobalKey[key];
    }

    /// <summary>
    /// Hands the periodic fetch to SettingDB.
    /// </summary>
    private void GetPostInfo()
    {
        m_SettingDB.F_GetPostInfo();

    }
}
