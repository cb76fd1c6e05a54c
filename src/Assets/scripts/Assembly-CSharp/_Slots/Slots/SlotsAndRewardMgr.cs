/*
 * Builds and drives the reward area around a slot machine's reels. On Awake it turns on one reel
 * panel, picked by the configured panel type. In Start it registers for four game events, creates
 * the feature bar prefabs that the slotsDB configuration strings ask for under DiamondPlane, and
 * moves and shrinks RewardFatherTf to make room for them. Many methods write RewardFatherTf's
 * position and scale, so the last one to run sets the layout. Update eases that transform toward a
 * target chosen by the minify string and can add the sprite and free-spin-change bars later.
 * HandleEventMsg sends race, hot symbol, respin and end-of-free-spin events to the methods that
 * handle them.
 */
using System;
using UnityEngine;

public class SlotsAndRewardMgr : ViewBase, EventHandler
{
    public SlotsWinLineMgr MySlotwin;
    public Transform BGDown;
    public UISprite slotsPlaneSprite;
    public UIAtlas slots3Atlas;
    public TweenPosition MovePanelTween;
    public TweenPosition MovePanelTween2;
    public Transform RewardFatherTf;
    public Transform DiamondPlaneFather;
    public Transform DiamondPlaneFatherFather;

    public GameObject AlightPre;
    public GameObject BigIconFlyPre;
    public GameObject TwoBirdWildPre;
    public GameObject JumpWild;

    public GameObject TimeBarPre;
    public GameObject SpriteBarPre;
    public GameObject MoveBarPre;
    public GameObject OnceJackpotBar;
    public GameObject TwoWildPre;
    public GameObject OnlyTwoWildPre;
    public GameObject FreeSpinChangePre;
    public GameObject ReSpinNewPre;
    public GameObject CollectIconJackPotBar;

    /// <summary>
    /// Delay gate for race panel switches: while m_ifDelayRace is true, a RaceOpenValue event sets
    /// m_ifDelayRacePanel instead of switching at once. Update clears the gate after
    /// m_DelayRaceTime seconds, here 1.0.
    /// </summary>
    private bool m_ifDelayRace = false;
    private float m_DelayRaceTimeGo = 0;
    private float m_DelayRaceTime = 1.0f;
    private bool m_ifDelayRacePanel = false;
    private float m_DelayRacePanelTimeGo = 0;
    private float m_DelayRacePanelTime = 0.6f;


    public GameObject SymbolObj;
    public HotSymbol_pre SymbolScr;

    /// <summary>
    /// Each of these flags lets Update spawn its bar once. Update sets it to false when the bar is
    /// made, and nothing in this class sets it back to true.
    /// </summary>
    public bool m_isPanelShow = true;
    public bool m_isPanelShow2 = true;
    /// <summary>
    /// Layout target read by SizeChange every frame: "min" eases to y -36 at scale 0.9, "minzhong"
    /// to y 0 at scale 0.9, and "max" to y 0 at scale 1. Any other value, including the empty start
    /// value, leaves RewardFatherTf where the init methods put it.
    /// </summary>
    public string minify = string.Empty;


    /// <summary>
    /// Indexed by the integer value of V_SlotPanel in Awake, so it needs one entry for each panel
    /// type value in use.
    /// </summary>
    public GameObject[] ObjLists;

    public GameObject BgTitlePre;
    GameObject BgTitleObj;

    public GameObject OneJackPotPre;

    public GameObject DiamondPlane;
    public GameObject DiamondPre;
    public GameObject TellersPre;
    public GameObject GeniesPre;
    public GameObject HattersPre;
    public GameObject WalletPre;
    public GameObject JackPotPre;
    public GameObject DragonsPre;

    /// <summary>
    /// The created objects and their scripts are kept so later calls can toggle or update them.
    /// Other prefabs are created into locals and not tracked.
    /// </summary>
    GameObject TimeBarObj;
    TimeBar_pre TimeBarScr;

    GameObject SpriteBarObj;
    /// <summary>
    /// Set by CheckNeedChangeBG during free spins when CollectTitle is non-zero. Update uses it as
    /// one of the conditions to spawn the sprite bar.
    /// </summary>
    bool SpriteBarOK = false;

    GameObject FreeSpinChangeObj;

    GameObject MoveBarObj;
    MoveBar_pre MoveBarScr;

    GameObject TwoWildObj;
    CollectWildTwoBar_pre TwoWildScr;

    GameObject OnlyTwoWildObj;
    OnlyWildTwoBar_pre OnlyTwoWildScr;

    GameObject OnceJackpotObj;
    OnceJackPotBar_pre OnceJackpotScr;

    GameObject CollectIconJackPotObj;
    CollectIconJackPotBar_pre CollectIconJackPotScr;


    GameObject AlightObj;
    Alight_pre AlightScr;

    GameObject BigIconFlyObj;
    BigIconFly_pre BigIconFlyScr;

    GameObject TwoBirdWildObj;
    TwoBirdWild_pre TwoBirdWildScr;

    GameObject JumpWildObj;
    JumpWild_pre JumpWildScr;

    OneJackPotBar_pre OneJackPotScr;


    public GameObject RespinBar;
    /// <summary>
    /// Null means no respin bar exists now. The Respin event handler tests this to avoid creating a
    /// second bar and clears it after destroying the bar.
    /// </summary>
    RespinBar_pre m_RespinBarScr;
    AudioClip m_RespinAudio;
    /// <summary>
    /// Holds only the source returned by the latest PlayRespinSound call; StopRespinSound acts on
    /// that one.
    /// </summary>
    AudioSource m_RespinSource;

    public GameObject IndiaImgPre;
    GameObject IndiaImgObj;

    public GameObject AllJackPotPre;
    GameObject AllJackPotObj;
    // Use this for initialization


    void Awake()
    {
        // safeUseDB runs before the first read through m_ControlMgr here and in every later
        // method.
        safeUseDB();
        // Only the panel for the current type is turned on; this code never turns the others on or
        // off.
        ObjLists[(int)m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel].SetActive(true);
    }

    void Start()
    {
        RegisterEventHandle(EM_GAMEEVENT.RaceOpenValue, this);
        RegisterEventHandle(EM_GAMEEVENT.HotSymbol, this);
        RegisterEventHandle(EM_GAMEEVENT.Respin, this);
        RegisterEventHandle(EM_GAMEEVENT.EndFreeSpin, this);

        // The bar name picks at most one diamond-style bar. "TellersBar" and "ArcticBar" share one
        // prefab, and a name that matches no branch creates nothing.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "DiamondBar")
        {
            InitDiamondBar();
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "TellersBar" || m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "ArcticBar")
        {
            InitTellersBar();
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "WalletBar")
        {
            InitWalletBar();
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "GeniesBar")
        {
            InitGeniesBar();
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "HattersBar")
        {
            InitHattersBar();
        }

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_JackPotBarName == "JackPotBar")
        {
            InitJackPotBar();
        }


        // The checks below are independent, so several may run. Each one that resizes
        // RewardFatherTf overwrites the one before it. For example, "CollectIconJackPot" sets y
        // -55 and scale 0.8, but a later InitAllJackPot call resets it to -36 and 0.9.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_BgTitle != string.Empty)
        {
            InitBgTitle();
        }
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarPlay != string.Empty)
        {
            InitTimeBar();
        }
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_OneJackPotName == "OneJackPot")
        {
            InitOneJackPot();
        }

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName == "ALLTopCollect")
        {
            InitAllTopCollect();
            InitMoveBar();
        }

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName == "CollectWildTwo")
        {
            InitAllTopCollect();
            InitTwoWild();
        }

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName == "ReSpinNew")
        {
            InitAllTopCollect();
            InitReSpinNew();
        }

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FlyWildRankNum == 2)
        {
            InitTwoBirdWild();
            InitAllTopCollect();
        }



        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName == "OnlyWildTwo")
        {
            InitOnlyWildTwo();
        }
        

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_AlightName == "Phoenix")
        {
            InitAlight();
        }
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_BigIconFly == "Jadeprincess")
        {
            InitBigIconFly();
        }
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_JumpWild == "JumpWild")
        {
            InitJumpWild();
        }


        if (m_ControlMgr.m_DBMgr.m_slotsDB.OnceJackPotBarOpen != 0)
        {
            InitAllTopCollect();
            InitOnceJackpotBar();
        }

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName == "CollectIconJackPot")
        {
            InitAllTopCollect2();
            InitCollectIconJackPotBar();
        }

        // AllJackPotPanelType other than -1 enables the all-jackpot panel even when the name is
        // not "ALLjackPot".
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLjackPotName == "ALLjackPot" || m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.AllJackPotPanelType != -1)
        {
            InitAllJackPot();
        }       

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DragonsBarName == "DragonsBar")
        {
            InitDragonsBar();
        }

        // A mission that starts in respin gets its bar here, without waiting for a Respin event.
        // The bar is made only when V_Respin is "0", but the sound plays either way.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.IfRespin)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Respin == "0")
            {
                InitReSpinBarFromScence();
            }
            initRespinSound();
            PlayRespinSound();
        }

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_addIconBgDown != string.Empty)
        {
            // Moves BGDown down by the configured amount; for example, "20" with a y of 0 gives
            // -20. float.Parse throws on text that is not a number, which would end Start before
            // the checks below run.
            BGDown.localPosition = new Vector3(BGDown.localPosition.x, BGDown.localPosition.y - float.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_addIconBgDown), BGDown.localPosition.z);
        }

        // Matches any icon string that contains the character '1' anywhere, such as "1" or "21".
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotIcon.Contains("1"))
        {
            BGDown.GetComponent<UISprite>().atlas = slots3Atlas; 
            slotsPlaneSprite.atlas = slots3Atlas;
            slotsPlaneSprite.transform.localPosition =new Vector3( 0,60,0);
        }

        // Runs after all bars exist so the free-spin state can hide BgTitleObj and the time bar
        // that were just created. It may also set SpriteBarOK for Update.
        CheckNeedChangeBG();
        CheckNeedChangeBG2();


       
    }

    void Update()
    {

        if (m_ifDelayRace)
        {
            // Counts up while the race delay is active and clears the gate once more than
            // m_DelayRaceTime seconds have passed.
            m_DelayRaceTimeGo += Time.deltaTime;
            if (m_DelayRaceTimeGo > m_DelayRaceTime)
            {
                m_ifDelayRace = false;
                m_DelayRaceTimeGo = 0;
            }
        }

        if (m_ifDelayRacePanel)
        {
            m_DelayRaceTimeGo += Time.deltaTime;
            if (m_DelayRacePanelTimeGo > m_DelayRacePanelTime)
            {
                m_ifDelayRacePanel = false;
                m_DelayRacePanelTimeGo = 0;
                ChangeSlotsPanel();
            }
        }


        // Runs every frame, so the easing below moves RewardFatherTf a bit further each frame.
        SizeChange();


        // Spawns the sprite bar only during free spins, with CollectTitle set and SpriteBarOK
        // armed. GameObject.Find checks for an active object named "SpriteBarObj", the name
        // InitSpriteBar gives it, so an existing bar blocks a duplicate.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum >0&&m_isPanelShow && m_ControlMgr.m_DBMgr.m_slotsDB.CollectTitle != 0&&SpriteBarOK&& !GameObject.Find("SpriteBarObj"))
        {
            m_isPanelShow = false;
            SpriteBarOK = false;
            InitSpriteBar();
            minify = "min";

        }

        // Unlike the sprite bar, this one does not wait for free spins; it needs only
        // FreeSpinChangeTitle and the absence of an active "FreeSpinChangeObj".
        if (m_isPanelShow2 && m_ControlMgr.m_DBMgr.m_slotsDB.FreeSpinChangeTitle != 0 && !GameObject.Find("FreeSpinChangeObj"))
        {
            m_isPanelShow2 = false;
            InitFreeSpinChangeBar();
            minify = "minzhong";
        }
    }


    /// <summary>
    /// Lerp with t 0.1 closes a tenth of the remaining gap each frame, so the speed depends on
    /// frame rate. For example, going from y 0 toward -36 gives -3.6 after one frame and -6.84
    /// after two. X is always forced to 0.
    /// </summary>
    void SizeChange()
    {
        if(minify=="min")
        {
            RewardFatherTf.localPosition = new Vector3(0,Mathf.Lerp(RewardFatherTf.localPosition.y,-36,0.1f),RewardFatherTf.localPosition.z);
            RewardFatherTf.localScale = new Vector3(Mathf.Lerp(RewardFatherTf.localScale.x, 0.9f, 0.1f), Mathf.Lerp(RewardFatherTf.localScale.y, 0.9f, 0.1f), Mathf.Lerp(RewardFatherTf.localScale.z, 0.9f, 0.1f)); ;
        }
        // Not chained to the "min" test, but minify holds a single value, so at most one of the
        // three branches runs.
        if (minify == "minzhong")
        {
            RewardFatherTf.localPosition = new Vector3(0, Mathf.Lerp(RewardFatherTf.localPosition.y, 0, 0.1f), RewardFatherTf.localPosition.z);
            RewardFatherTf.localScale = new Vector3(Mathf.Lerp(RewardFatherTf.localScale.x, 0.9f, 0.1f), Mathf.Lerp(RewardFatherTf.localScale.y, 0.9f, 0.1f), Mathf.Lerp(RewardFatherTf.localScale.z, 0.9f, 0.1f)); ;
        }
        else if (minify=="max")
        {
            RewardFatherTf.localPosition = new Vector3(0, Mathf.Lerp(RewardFatherTf.localPosition.y, 0, 0.1f), RewardFatherTf.localPosition.z); ;
            RewardFatherTf.localScale = new Vector3(Mathf.Lerp(RewardFatherTf.localScale.x, 1, 0.1f), Mathf.Lerp(RewardFatherTf.localScale.y, 1, 0.1f), Mathf.Lerp(RewardFatherTf.localScale.z, 1, 0.1f));
        }
    }



    void InitDiamondBar()
    {
        // Every Init method below sets the parent first and then the local position and scale, so
        // the values given are relative to DiamondPlane.
        GameObject LampObj = (GameObject)Instantiate(DiamondPre);
        LampObj.name = "DiamondBar";
        LampObj.transform.parent = DiamondPlane.transform;
        LampObj.transform.localPosition = new Vector3(0, -235,-20);
        LampObj.transform.localScale = new Vector3(1, 1, 1);

        // Each bar script is set up only if the prefab carries that component; a prefab without it
        // still appears, but with no script set up.
        DiamondBar_pre LampScr = LampObj.GetComponent<DiamondBar_pre>();
        if (LampScr != null)
        {
            LampScr.InitDiamond();
        }
    }

    void InitTellersBar()
    {
        GameObject LampObj = (GameObject)Instantiate(TellersPre);
        LampObj.name = "TellersBar";
        LampObj.transform.parent = DiamondPlane.transform;
        LampObj.transform.localPosition = new Vector3(508, -100, -20);
        LampObj.transform.localScale = new Vector3(1, 1, 1);

        DiamondBar_pre LampScr = LampObj.GetComponent<DiamondBar_pre>();
        if (LampScr != null)
        {
            LampScr.InitTellers();
        }
    }

    void InitHattersBar()
    {
        GameObject LampObj = (GameObject)Instantiate(HattersPre);
        LampObj.name = "Hatters";
        LampObj.transform.parent = DiamondPlane.transform;
        LampObj.transform.localPosition = new Vector3(484, -77, -20);
     
        LampObj.transform.localScale = new Vector3(1, 1, 1);

        DiamondBar_pre LampScr = LampObj.GetComponent<DiamondBar_pre>();
        if (LampScr != null)
        {
            // This prefab is set up with InitGenies, like the Genies bar.
            LampScr.InitGenies();
        }
    }

    void InitGeniesBar()
    {
        GameObject LampObj = (GameObject)Instantiate(GeniesPre);
        LampObj.name = "GeniesBar";
        LampObj.transform.parent = DiamondPlane.transform;
        LampObj.transform.localPosition = new Vector3(508, -100, -20);
        LampObj.transform.localScale = new Vector3(1, 1, 1);

        DiamondBar_pre LampScr = LampObj.GetComponent<DiamondBar_pre>();
        if (LampScr != null)
        {
            LampScr.InitGenies();
        }
    }

    void InitWalletBar()
    {
        GameObject LampObj = (GameObject)Instantiate(WalletPre);
        LampObj.name = "WallerBar";
        LampObj.transform.parent = DiamondPlane.transform;
        LampObj.transform.localPosition = new Vector3(0, -224, -20);
        LampObj.transform.localScale = new Vector3(1, 1, 1);

        DiamondBar_pre LampScr = LampObj.GetComponent<DiamondBar_pre>();
        if (LampScr != null)
        {
            LampScr.InitWallet();
        }
    }

    void InitJackPotBar()
    {
        GameObject LampObj = (GameObject)Instantiate(JackPotPre);
        LampObj.name = "JackPotBar";
        LampObj.transform.parent = DiamondPlane.transform;
        LampObj.transform.localPosition = new Vector3(0, -569, -19.5f);
        LampObj.transform.localScale = new Vector3(1, 1, 1);

        JackPotBar_pre LampScr = LampObj.GetComponent<JackPotBar_pre>();
        if (LampScr != null)
        {
            LampScr.InitJackPot();
        }
    }

    void InitBgTitle()
    {
        // The title sits above the reels, so the reward area is moved down 36 and scaled to 0.9.
        // ResetSlotRes restores these same values when the title comes back.
        RewardFatherTf.localPosition = new Vector3(0, -36, 0);
        RewardFatherTf.localScale = new Vector3(0.9f, 0.9f, 0.9f);
        BgTitleObj = (GameObject)Instantiate(BgTitlePre);
        BgTitleObj.name = "BgTitleObj";
        BgTitleObj.transform.parent = DiamondPlane.transform;
        BgTitleObj.transform.localScale = new Vector3(1, 1, 1);
        BgTitleObj.transform.localPosition = new Vector3(0, 50, -18);
    }

    void InitTimeBar()
    {
        // TimeBarScr is kept so CheckNeedChangeBG and ResetSlotRes can switch the bar off during
        // free spins and back on after.
        TimeBarObj = (GameObject)Instantiate(TimeBarPre);
        TimeBarObj.name = "TimeBarObj";
        TimeBarObj.transform.parent = DiamondPlane.transform;
        TimeBarObj.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
        TimeBarObj.transform.localPosition = new Vector3(0, 40, -18);
        TimeBarScr = TimeBarObj.GetComponent<TimeBar_pre>();
        if (TimeBarScr != null)
        {
            TimeBarScr.InitScr(this.gameObject);
        }
    }

    void InitSpriteBar()
    {
        // The name must stay "SpriteBarObj" because Update finds the bar by that name. InitScr is
        // called without a null check, so the prefab must carry SpriteBar_pre.
        SpriteBarObj = (GameObject)Instantiate(SpriteBarPre);
        SpriteBarObj.name = "SpriteBarObj";
        SpriteBarObj.transform.parent = DiamondPlane.transform;
        SpriteBarObj.transform.localScale = new Vector3(1, 1, 1);
        SpriteBarObj.transform.localPosition = new Vector3(0, 5, -30);
        SpriteBarObj.GetComponent<SpriteBar_pre>().InitScr(this.gameObject);
    }

    void InitFreeSpinChangeBar()
    {
        // The name must stay "FreeSpinChangeObj" because Update finds it by that name. As with the
        // sprite bar, the prefab must carry FreeSpinChangeBar_Pre.
        FreeSpinChangeObj = (GameObject)Instantiate(FreeSpinChangePre);
        FreeSpinChangeObj.name = "FreeSpinChangeObj";
        FreeSpinChangeObj.transform.parent = DiamondPlane.transform;
        FreeSpinChangeObj.transform.localScale = new Vector3(1, 1, 1);
        FreeSpinChangeObj.transform.localPosition = new Vector3(0, 0, 30);
        FreeSpinChangeObj.GetComponent<FreeSpinChangeBar_Pre>().InitScr(this.gameObject);
    }

    void InitTwoWild()
    {
        TwoWildObj = (GameObject)Instantiate(TwoWildPre);
        TwoWildObj.name = "CollectWildTwoBar";
        TwoWildObj.transform.parent = DiamondPlane.transform;
        TwoWildObj.transform.localScale = new Vector3(1.12f, 1.12f, 1.0f);
        TwoWildObj.transform.localPosition = new Vector3(0, 180, -10);
        TwoWildScr = TwoWildObj.GetComponent<CollectWildTwoBar_pre>();
        if (TwoWildScr != null)
        {
            TwoWildScr.InitScr(this.gameObject);
        }
    }

    void InitReSpinNew()
    {
        // The bar and its script are not stored; this class creates it once in Start and does not
        // use it again.
        GameObject tmpObj = (GameObject)Instantiate(ReSpinNewPre);
        tmpObj.name = "ReSpinNewBar";
        tmpObj.transform.parent = DiamondPlane.transform;
        tmpObj.transform.localScale = new Vector3(1.12f, 1.12f, 1.0f);
        tmpObj.transform.localPosition = new Vector3(0, 40, -10);
        ReSpinNew_pre tmpObjScr = tmpObj.GetComponent<ReSpinNew_pre>();
        if (tmpObjScr != null)
        {
            tmpObjScr.InitScr(this.gameObject);
        }
    }

    void InitOnlyWildTwo()
    {
        OnlyTwoWildObj = (GameObject)Instantiate(OnlyTwoWildPre);
        OnlyTwoWildObj.name = "OnlyWildTwoBar";
        OnlyTwoWildObj.transform.parent = DiamondPlane.transform;
        OnlyTwoWildObj.transform.localScale = new Vector3(1, 1, 1);
        OnlyTwoWildObj.transform.localPosition = new Vector3(0, 0, -30);
        OnlyTwoWildScr = OnlyTwoWildObj.GetComponent<OnlyWildTwoBar_pre>();
        if (OnlyTwoWildScr != null)
        {
            OnlyTwoWildScr.InitScr(this.gameObject);
        }
    }

    void InitMoveBar()
    {
        MoveBarObj = (GameObject)Instantiate(MoveBarPre);
        MoveBarObj.name = "MoveBarObj";
        MoveBarObj.transform.parent = DiamondPlane.transform;
        MoveBarObj.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
        MoveBarObj.transform.localPosition = new Vector3(0, 45, -30);
        MoveBarScr = MoveBarObj.GetComponent<MoveBar_pre>();
        if (MoveBarScr != null)
        {
            MoveBarScr.InitScr(this.gameObject);
        }
    }

    void InitOnceJackpotBar()
    {
        OnceJackpotObj = (GameObject)Instantiate(OnceJackpotBar);
        OnceJackpotObj.name = "OnceJackpotBarObj";
        OnceJackpotObj.transform.parent = DiamondPlane.transform;
        OnceJackpotObj.transform.localScale = new Vector3(1, 1, 1);
        OnceJackpotObj.transform.localPosition = new Vector3(0, 0, -18);
        OnceJackpotScr = OnceJackpotObj.GetComponent<OnceJackPotBar_pre>();
        if (OnceJackpotScr != null)
        {
            OnceJackpotScr.InitScr(this.gameObject);
        }
    }

    void InitCollectIconJackPotBar()
    {
        CollectIconJackPotObj = (GameObject)Instantiate(CollectIconJackPotBar);
        CollectIconJackPotObj.name = "CollectIconJackPotBarObj";
        CollectIconJackPotObj.transform.parent = DiamondPlane.transform;
        CollectIconJackPotObj.transform.localScale = new Vector3(1.2f, 1.2f, 1);
        CollectIconJackPotObj.transform.localPosition = new Vector3(0, 0, -18);
        CollectIconJackPotScr = CollectIconJackPotObj.GetComponent<CollectIconJackPotBar_pre>();
        if (CollectIconJackPotScr != null)
        {
            CollectIconJackPotScr.InitScr(this.gameObject);
        }
    }

    void InitOneJackPot()
    {
        // Same reward layout as the title bar. OneJackPotScr is kept so SetAllJackpotStatus can
        // toggle its title.
        RewardFatherTf.localPosition = new Vector3(0, -36, 0);
        RewardFatherTf.localScale = new Vector3(0.9f, 0.9f, 0.9f);

        GameObject tmpObj = (GameObject)Instantiate(OneJackPotPre);
        tmpObj.name = "OneJackPot";
        tmpObj.transform.parent =DiamondPlaneFather;
        tmpObj.transform.localScale = new Vector3(1, 1, 1);
        // The final parent is DiamondPlane, so the local position set next is relative to it.
        tmpObj.transform.parent = DiamondPlane.transform;
        tmpObj.transform.localPosition = new Vector3(20, 50, -18);
        OneJackPotScr = tmpObj.GetComponent<OneJackPotBar_pre>();
        if (OneJackPotScr != null)
        {
            OneJackPotScr.InitOneJackPot();
        }
    }

    /// <summary>
    /// Only moves the reward area, for features whose bars cover the top of the reels.
    /// </summary>
    void InitAllTopCollect()
    {
        RewardFatherTf.localPosition = new Vector3(0, -36, 0);
        RewardFatherTf.localScale = new Vector3(0.9f, 0.9f, 0.9f);
    }

    void InitAllTopCollect2()
    {
        // Moves lower and shrinks more than InitAllTopCollect: y -55 and scale 0.8.
        RewardFatherTf.localPosition = new Vector3(0, 5 - 60, 0);
        RewardFatherTf.localScale = new Vector3(0.8f, 0.8f, 0.8f);
    }

    void InitAllJackPot()
    {
        RewardFatherTf.localPosition = new Vector3(0, -36, 0);
        RewardFatherTf.localScale = new Vector3(0.9f, 0.9f, 0.9f);
        AllJackPotObj = (GameObject)Instantiate(AllJackPotPre);
        AllJackPotObj.name = "AllJackPot";
        AllJackPotObj.transform.parent = DiamondPlane.transform;
        AllJackPotObj.transform.localPosition = new Vector3(0, 50, -50);

        // The India image is made only for panel type 0. IndiaImgObj stays null otherwise, and the
        // status setters skip it.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.AllJackPotPanelType == 0)
        {
            InitIndiaImg();
        }
       


        AllJackPotObj.transform.localScale = new Vector3(1, 1, 1);

        AllJackPot_pre AllJackPotScr = AllJackPotObj.GetComponent<AllJackPot_pre>();
        if (AllJackPotScr != null)
        {
            AllJackPotScr.LabelInit();
        }
    }

    /// <summary>
    /// Shows or hides the all-jackpot panel and lets SizeChange animate the reward area through
    /// minify instead of snapping it. Does nothing when no all-jackpot panel was created.
    /// </summary>
    public void SetAllJackpotStatus3(bool IfStart)
    {
        if (AllJackPotObj != null)
        {
            if (IfStart)
            {
                minify = "min";
            }
            else
            {
                minify = "max";
            }

            if (IndiaImgObj != null)
            {
                IndiaImgObj.SetActive(IfStart);
            }

            AllJackPotObj.SetActive(IfStart);
        }
    }

    /// <summary>
    /// Snaps the reward area instead of easing it. When both the all-jackpot panel and OneJackPot
    /// exist, the second block runs last and wins. On hide it gives y 0 and scale 1 even for
    /// ThreeFourFiveFourThree, which would otherwise get y -30 and scale 0.9.
    /// </summary>
    public void SetAllJackpotStatus(bool IfStart)
    {
        


        if (AllJackPotObj != null)
        {
            if (IfStart)
            {
                RewardFatherTf.localPosition = new Vector3(0, -36, 0);
                RewardFatherTf.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            }
            else
            {
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.ThreeFourFiveFourThree)
                {
                    RewardFatherTf.localPosition = new Vector3(0, -30, 0);
                    RewardFatherTf.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                }
                else
                {
                    RewardFatherTf.localPosition = new Vector3(0, 0, 0);
                    RewardFatherTf.localScale = new Vector3(1, 1, 1);
                }
            }

            if (IndiaImgObj != null)
            {
                IndiaImgObj.SetActive(IfStart);
            }

            AllJackPotObj.SetActive(IfStart);
            // Called after each layout change so MySlotwin runs against the new position.
            MySlotwin.CreateBoxNew2();
        }

        if (OneJackPotScr != null)
        {
            if (IfStart)
            {
                RewardFatherTf.localPosition = new Vector3(0, -36, 0);
                RewardFatherTf.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            }
            else
            {
                RewardFatherTf.localPosition = new Vector3(0, 0, 0);
                RewardFatherTf.localScale = new Vector3(1, 1, 1);
            }
            OneJackPotScr.ActiveTitle(IfStart);
            MySlotwin.CreateBoxNew2();
        }

    }

    /// <summary>
    /// Moves only ThreeFourFiveFourThree panels: y 0 when starting and -30 when ending. Scale is
    /// left unchanged, and other panel types only get the CreateBoxNew2 call.
    /// </summary>
    public void SetAllJackpotStatus2(bool IfStart)
    {
        if (IfStart)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.ThreeFourFiveFourThree)
            {
                RewardFatherTf.localPosition = new Vector3(0, 0, 0);
            }
        }
        else
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.ThreeFourFiveFourThree)
            {
                RewardFatherTf.localPosition = new Vector3(0, -30, 0);
            }
        }

        MySlotwin.CreateBoxNew2();
    }

    void InitDragonsBar()
    {
        GameObject LampObj = (GameObject)Instantiate(DragonsPre);
        LampObj.name = "DragonsBar";
        LampObj.transform.parent = DiamondPlane.transform;
        LampObj.transform.localPosition = new Vector3(0, 0,0);
        LampObj.transform.localScale = new Vector3(1, 1, 1);

        DragonsBar_pre LampScr = LampObj.GetComponent<DragonsBar_pre>();
        if (LampScr != null)
        {
            LampScr.InitDragons();
        }
    }

    void InitBigIconFly()
    {
        BigIconFlyObj = (GameObject)Instantiate(BigIconFlyPre);
        BigIconFlyObj.name = "BigIconFlyBar";
        BigIconFlyObj.transform.parent = DiamondPlane.transform;
        BigIconFlyObj.transform.localScale = new Vector3(1, 1, 1);
        BigIconFlyObj.transform.localPosition = new Vector3(0, 0, -10);
        BigIconFlyScr = BigIconFlyObj.GetComponent<BigIconFly_pre>();
        if (BigIconFlyScr != null)
        {
            BigIconFlyScr.InitScr(this.gameObject);
        }
    }

    void InitTwoBirdWild()
    {
        TwoBirdWildObj = (GameObject)Instantiate(TwoBirdWildPre);
        TwoBirdWildObj.name = "TwoBirdWildBar";
        TwoBirdWildObj.transform.parent = DiamondPlane.transform;
        TwoBirdWildObj.transform.localScale = new Vector3(1, 1, 1);
        TwoBirdWildObj.transform.localPosition = new Vector3(0, 0, -100);
        TwoBirdWildScr = TwoBirdWildObj.GetComponent<TwoBirdWild_pre>();
        if (TwoBirdWildScr != null)
        {
            TwoBirdWildScr.InitScr(this.gameObject);
        }
    }

    void InitAlight()
    {
        AlightObj = (GameObject)Instantiate(AlightPre);
        AlightObj.name = "AlightBar";
        AlightObj.transform.parent = DiamondPlane.transform;
        AlightObj.transform.localScale = new Vector3(1, 1, 1);
        AlightObj.transform.localPosition = new Vector3(0, 0, 35);
        AlightScr = AlightObj.GetComponent<Alight_pre>();
        if (AlightScr != null)
        {
            AlightScr.InitScr(this.gameObject);
        }
    }

    void InitJumpWild()
    {
        JumpWildObj = (GameObject)Instantiate(JumpWild);
        JumpWildObj.name = "JumpWildBar";
        JumpWildObj.transform.parent = DiamondPlane.transform;
        JumpWildObj.transform.localScale = new Vector3(1, 1, 1);
        JumpWildObj.transform.localPosition = new Vector3(0, 0, -10);
        JumpWildScr = JumpWildObj.GetComponent<JumpWild_pre>();
        if (JumpWildScr != null)
        {
            JumpWildScr.InitScr(this.gameObject);
        }
    }

    void InitReSpinBarFromScence()
    {
        // Same placement as InitReSpinBarFromGame; the two differ only in which RespinBar_pre
        // setup they call. Storing the script in m_RespinBarScr lets the Respin event find and
        // destroy this bar.
        GameObject tmpObj = (GameObject)Instantiate(RespinBar);
        tmpObj.name = "RespinBar";
        tmpObj.transform.parent = DiamondPlane.transform;
        tmpObj.transform.localPosition = new Vector3(0, 334, -20);
        tmpObj.transform.localScale = new Vector3(1, 1, 1);

        m_RespinBarScr = tmpObj.GetComponent<RespinBar_pre>();
        if (m_RespinBarScr != null)
        {
            m_RespinBarScr.InitRespinBarFromScence();
        }
    }

    void InitReSpinBarFromGame()
    {
        GameObject tmpObj = (GameObject)Instantiate(RespinBar);
        tmpObj.name = "RespinBar";
        tmpObj.transform.parent = DiamondPlane.transform;
        tmpObj.transform.localPosition = new Vector3(0, 334, -20);
        tmpObj.transform.localScale = new Vector3(1, 1, 1);

        m_RespinBarScr = tmpObj.GetComponent<RespinBar_pre>();
        if (m_RespinBarScr != null)
        {
            m_RespinBarScr.InitReSpinBarFromGame();
        }
    }

    void InitIndiaImg()
    {
        IndiaImgObj = (GameObject)Instantiate(IndiaImgPre);
        IndiaImgObj.name = "IndiaImgUp";
        IndiaImgObj.transform.parent = DiamondPlane.transform;
        IndiaImgObj.transform.localPosition = new Vector3(0, 71, -18);
        IndiaImgObj.transform.localScale = new Vector3(1, 1, 1);
    }


    /// <summary>
    /// Ignored when no respin bar exists.
    /// </summary>
    void ChangeReSpinBarFromGame()
    {
        if (m_RespinBarScr != null)
        {
            m_RespinBarScr.ChangeReSpinBarFromGame();
        }
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.RaceOpenValue)
        {
            // With no delay active, the panel switches at once; otherwise the switch is left to
            // Update through m_ifDelayRacePanel.
            if (m_ifDelayRace == false)
            {
                ChangeSlotsPanel();
            }
            else
            {
                m_ifDelayRacePanel = true;
            }
        }
        else if (EventId == EM_GAMEEVENT.HotSymbol)
        {
            // The first event turns the symbol object on and sets it up; later events only show it
            // again.
            if (SymbolObj.activeSelf == false)
            {
                SymbolObj.SetActive(true);
                SymbolScr.InitSymbol();
            }
            else if (SymbolObj.activeSelf == true)
            {
                SymbolScr.ShowSymbol();
            }
        }
        else if (EventId == EM_GAMEEVENT.Respin)
        {
            // Parameter1 "1" starts a respin, "0" ends it, and "2" updates the bar; any other
            // value does nothing.
            if (Parameter1 == "1")
            {
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Respin == "0")
                {
                    // Guarding on m_RespinBarScr keeps repeated start events from stacking bars.
                    if (m_RespinBarScr == null)
                    {
                        InitReSpinBarFromGame();
                    }
                }

                // The clip is loaded once and cached, but each start event plays a new source and
                // replaces m_RespinSource.
                initRespinSound();
                PlayRespinSound();
            }
            else if (Parameter1 == "0")
            {
                StopRespinSound();
                if (m_RespinBarScr != null)
                {
                    Destroy(m_RespinBarScr.gameObject);
                }
                // Cleared even when the bar was already gone, so the next "1" event creates a new
                // bar.
                m_RespinBarScr = null;
                
            }
            else if (Parameter1 == "2")
            {
                // Unity's bool conversion is false for a destroyed object, so this also skips a
                // bar destroyed elsewhere.
                if (m_RespinBarScr)
                {
                    ChangeReSpinBarFromGame();
                }
            }
        }
        else if (EventId == EM_GAMEEVENT.EndFreeSpin)
        {
            // "0" applies the free-spin layout; any other value restores the normal layout once
            // free spins run out.
            if (Parameter1 == "0")
            {
                CheckNeedChangeBG();
            }
            else
            {
                ResetSlotRes();
            }
        }
    }

    void ChangeSlotsPanel()
    {
        // The race-open flag sets the direction: both tweens play forward when a race is open and
        // in reverse when it is not.
        if (m_ControlMgr.m_DBMgr.m_RaceDB.V_IsOpenRace)
        {
            MovePanelTween.Play(true);
            MovePanelTween2.Play(true);
        }
        else
        {
            MovePanelTween.Play(false);
            MovePanelTween2.Play(false);
        }

    }

    /// <summary>
    /// Applies the free-spin layout when V_FreeSpinNum is above 0. It arms the sprite bar for
    /// Update, hides the title, restores the full-size reward area (y 0, scale 1), and turns the
    /// time bar off. When no free spins remain, it changes nothing.
    /// </summary>
    void CheckNeedChangeBG()
    {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.CollectTitle != 0)
            {
                SpriteBarOK = true;
            }
        }

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_BgTitle != string.Empty && BgTitleObj != null)
            {
                BgTitleObj.SetActive(false);

                RewardFatherTf.localPosition = new Vector3(0, 0, 0);
                RewardFatherTf.localScale = new Vector3(1, 1, 1);
            }

            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarPlay != string.Empty && TimeBarObj != null && TimeBarScr != null)
            {
                TimeBarScr.SetTimeBarOnOff(false);
            }
        }
    }

    /// <summary>
    /// Called only from Start: with no free spins left and a time bar configured, it asks the slots
    /// data to update the time bar from the server.
    /// </summary>
    void CheckNeedChangeBG2()
    {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum <= 0)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarPlay != string.Empty)
            {
                m_ControlMgr.m_DBMgr.m_slotsDB.F_TimeBarServer();
            }
        }
    }

    /// <summary>
    /// Reverse of CheckNeedChangeBG, and only when V_FreeSpinNum is 0 or less. It shows the title
    /// again with the reward area at y -36 and scale 0.9, and turns the time bar back on.
    /// </summary>
    void ResetSlotRes()//重制旋转奖励
    {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum <= 0)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_BgTitle != string.Empty && BgTitleObj != null)
            {
                BgTitleObj.SetActive(true);
                RewardFatherTf.localPosition = new Vector3(0, -36, 0);
                RewardFatherTf.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            }

            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarPlay != string.Empty && TimeBarObj != null && TimeBarScr != null)
            {
                TimeBarScr.SetTimeBarOnOff(true);
            }
        }
    }

    void initRespinSound()
    {
        string tmpGameName=m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;

        // Looks up the clip by the current mission's name only while none is cached. If the lookup
        // returns null, the field stays null and the lookup is tried again on the next call.
        if (m_RespinAudio == null)
        {
            if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(tmpGameName, "ReSpin") != null)
            {
                m_RespinAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(tmpGameName, "ReSpin");
            }
            else
            {
                m_RespinAudio = null;
            }
        }
    }

    void PlayRespinSound()
    {
        // With effects set to 0, nothing plays and m_RespinSource keeps whatever source it held
        // before.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_RespinSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_RespinAudio, true);
        }
    }

    void StopRespinSound()
    {
        // Checks isPlaying so a source that has already finished is left alone.
        if (m_RespinSource != null && m_RespinSource.isPlaying)
        {
            m_RespinSource.Stop();
        }
    }

}
