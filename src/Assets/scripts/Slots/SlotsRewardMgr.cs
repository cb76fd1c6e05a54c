/*
 * Drives the reward-stage effects drawn over a slot panel. It spawns prefab objects at icon
 * positions for changing wilds, shooting wilds, locked wilds and icons, stand wilds, respin
 * markers and several full-panel feature animations, and it destroys most of them again when a
 * spin starts. Per-frame timers in Update step through the multi-stage sequences: row-by-row wild
 * reveals, the delay before shots, timed circle stops, the wait before a movie and the end delays.
 * When a sequence finishes, the caller is notified with SendMessage on a stored object and method
 * name. Spin events registered in Start reach HandleEventMsg, which runs lock checks, circle
 * audio, the big free-spin wild and background swaps. Several sequences share
 * m_CallBackObj/m_CallBackFun, so starting one replaces the callback target of any sequence still
 * running.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// m_ControlMgr and safeUseDB are used but not declared in this class, so they come through the
/// ViewBase base. The EventHandler interface is what lets HandleEventMsg receive the events that
/// Start registers.
/// </summary>
public class SlotsRewardMgr : ViewBase, EventHandler
{

	#region 独有属性
    /// <summary>
    /// Panel whose jackpot displays are switched off when free spins are shown (CheckNeedChangeBG)
    /// and switched back on when they end (ResetSlotRes).
    /// </summary>
    [@SerializeField]
	public SlotsAndRewardMgr SlotsAndReward;

    /// <summary>
    /// Spawned at the end of the CollectEffNum "5" sequence unless ChWildNum67 is 1. The instance
    /// is kept in ChWildDoubleObj so that CleanWildObj can destroy it on the next spin.
    /// </summary>
    [@SerializeField]
    public GameObject ChWildDouble_pre;
    private GameObject ChWildDoubleObj;

    [@SerializeField]
    public GameObject LockIcon_pre;

    [@SerializeField]
    public GameObject RewardAnim_pre;

    [@SerializeField]
    public GameObject ChangeingAnim_pre;

    [@SerializeField]
    public GameObject ShootingAnim_pre;

    [@SerializeField]
    public GameObject ChangeIconAnim_pre;

    /// <summary>
    /// Indexed by CollectEffNum minus one. An empty slot is filled lazily from Resources on first
    /// use. CollectEffsKillTime is the lifetime passed to Destroy, and modes "7" and "8" raise it
    /// to 6 seconds.
    /// </summary>
    [@SerializeField]
    public GameObject[] CollectEffs;
    private float CollectEffsKillTime = 5f;

    [@SerializeField]
    public GameObject CombBoxAnim_pre;

    [@SerializeField]
    public GameObject BigIconAnim_pre;

    /// <summary>
    /// Indexed by V_FreeSpinResNameEff parsed as an integer. That entry is activated while free
    /// spins remain and deactivated when they end.
    /// </summary>
    [@SerializeField]
    public GameObject[] BackGroundEff;
    /// <summary>
    /// Background sprite whose texture is swapped between free-spin and normal art. The three
    /// sprites below are only marked as changed by RefrushOtherImg, so they redraw after a swap.
    /// </summary>
    [@SerializeField]
    public UISprite BackGroundImg;
    [@SerializeField]
    public UISprite FontGroundImg;
    [@SerializeField]
    public UISprite UpFontImg;
    [@SerializeField]
    public UISprite DownFontImg;
    [@SerializeField]
    public Slots_5_3Pre Slot5_3Obj;


    #region 变幻特效相关
    //---变幻特效
    /// <summary>
    /// 每帧变幻特效列表
    /// </summary>
    private List<GameObject> m_ChangeWildList = new List<GameObject>();

    /// <summary>
    /// 射击特效列表
    /// </summary>
    private List<ShootWild_pre> m_ShootWildList = new List<ShootWild_pre>();

    /// <summary>
    /// The AudioSource fields keep the source returned when a clip starts, so the matching Stop
    /// helpers can stop that exact playback later.
    /// </summary>
    private AudioClip m_ChangeIconAudio;
    private AudioSource m_ChangeIconSource;

    private AudioClip m_StandWildAudio;
    private AudioSource m_StandWildSource;

    private AudioClip m_ChangeWildAudio;

    private AudioClip m_SantaSleighAudio;
    private AudioSource m_SantaSleighSource;

    /// <summary>
    /// When m_IfEndDelay is set, Update waits m_EndDelayTime (2 s), then sends the shared callback
    /// and stops the change-icon sound. The flag is public, so other code can also start this
    /// delay.
    /// </summary>
    private float m_EndDelayTime = 2f;
    public bool m_IfEndDelay = false;
    private float m_EndDelayTimeGo = 0f;

    /// <summary>
    /// Second delay used by respin. CreateRespinMain sets m_IfEndDelay2, and 2 s later Update plays
    /// the sleigh sound once.
    /// </summary>
    private float m_EndDelayTime2 = 2f;
    private bool m_IfEndDelay2 = false;
    private float m_EndDelayTimeGo2 = 0f;

    /// <summary>
    /// Filled in Start from the DB screen size. The width/height ratio is compared with 1.65 to
    /// choose which background textures are tried.
    /// </summary>
    private float m_ScenceWidth = 0f;
    private float m_ScenceHigh = 0f;

    /// <summary>
    /// Single callback target shared by the change-wild, shoot, circle and stand-wild sequences.
    /// Each starter overwrites it.
    /// </summary>
    private GameObject m_CallBackObj;
    private string m_CallBackFun = string.Empty;
    /// <summary>
    /// m_TimeDaly is the interval between row reveals (0.6 s by default). Modes "7" and "8" change
    /// it and nothing here sets it back. m_TimeDaly2 is the total wait of the free-spin change (4
    /// s), and m_TimeDaly3 is the warm-up before mode "5" starts revealing rows (2 s).
    /// </summary>
    private float m_TimeDaly = 0.6f;
    private float m_TimeDaly2 = 4f;
    private float m_TimeDaly3 = 2f;
    /// <summary>
    /// Highest row index. The right-to-left sequence walks it down from 4 to -1 and then restores
    /// it. The left-to-right sequences stop once m_BackRow reaches m_NowRow + 1, so they cover rows
    /// 0 to 4.
    /// </summary>
    private int m_NowRow = 4;

    /// <summary>
    /// m_TimeCount is shared by sequences 1, 3 and 5 and by the second stage of sequence 4, so only
    /// one of these should run at a time. m_TimeCount2 and m_TimeCount3 belong to sequence 2 and to
    /// the warm-up of sequence 4.
    /// </summary>
    private float m_TimeCount = 0f;
    private float m_TimeCount2 = 0f;
    private float m_TimeCount3 = 0f;
    /// <summary>
    /// Row cursor for sequences 3, 4 and 5. Each sequence resets it to its own starting row when it
    /// finishes.
    /// </summary>
    private int m_BackRow = 0;

    //射击图导部分
    private bool m_IsStartShootWild = false;
    /// <summary>
    /// After F_StartChangeWildAnim arms shooting, CheckShootWildAnim waits m_ShootTimeDaly (1.2 s)
    /// before the shot objects are spawned.
    /// </summary>
    private float m_ShootTimeCount = 0f;
    private float m_ShootTimeDaly = 1.2f;

    /// <summary>
    /// Origin icon index for shots. CreateChangeWildAnim sets it, and CreatShootWildObj reads it
    /// and may step it down. m_ShootNum is the number of targets, and m_ShootNumGo counts the hits
    /// reported back.
    /// </summary>
    private int m_StartShootIcon = 0;
    private int m_ShootNumGo = 0;
    private int m_ShootNum = 0;

    //368额外滚轴特效
    private int StopRankNum = 0;

    /// <summary>
    /// The inspector clips are replaced by the mission resource-pack versions whenever the pack has
    /// them.
    /// </summary>
    [@SerializeField]
    private AudioClip m_CircleAminStop;

    [@SerializeField]
    private AudioClip m_CircleAminAudio;

    /// <summary>
    /// m_Source holds the one-shot stop sound, and m_SourceStop holds the looping circle audio that
    /// CircleAminCallBack stops.
    /// </summary>
    private AudioSource m_Source;
    private AudioSource m_SourceStop;

    /// <summary>
    /// Index into WildCircle of the next circle to stop, and also a running count compared with
    /// CircleAminAllDic.Count to detect the last circle.
    /// </summary>
    private int CircleAminPlayNum = 0;
    /// <summary>
    /// Once circle audio has been scheduled in a spin, later BeginStop events skip the circle
    /// check. The StartSpin event resets this flag and the column counter below.
    /// </summary>
    private bool WildCircleAudioisPlay = false;
    private int WildCircleBeginStopColumn = 0;

    //362炸弹动画
    private Dictionary<int, GameObject> CircleAminAllDic = new Dictionary<int, GameObject>();
    /// <summary>
    /// Each circle stops 1.5 s after the previous one. Keys of CircleAminAllDic are panel position
    /// ids built in F_StartCircleWildStop.
    /// </summary>
    private float CircleAminDelayTime = 1.5f;
    private bool CircleAminGo = false;
    private float CircleAminTimeGo = 0f;

    /// <summary>
    /// Random 0 or 1 picked in mode "6" to choose the reveal direction. It is public so other code
    /// can read the choice.
    /// </summary>
    public int RffNum = 0;

    //470从左至右变wild,居中公牛
    private bool m_IsStartChangeWild = false;
    /// <summary>
    /// One flag per reveal sequence, each polled by CheckChangeWildAnim. The EffOk flag marks that
    /// the 2 s warm-up of sequence 4 is over.
    /// </summary>
    private bool m_IsStartChangeWild2 = false;
    private bool m_IsStartChangeWild3 = false;
    private bool m_IsStartChangeWild4 = false;
    private bool m_IsStartChangeWild4EffOk = false;
    private bool m_IsStartChangeWild5 = false;

    
    //---变幻特效
    #endregion

    #region 狙击线特效



    #endregion

    #region 特效处理相关


    private EM_IconBlockType m_BlockType;

    /// <summary>
    /// Combined-block animation shown by ShowCombBox and destroyed by CleanBlockAnim at the next
    /// StartSpin.
    /// </summary>
    private GameObject m_BlockAnim;

    private EM_BigAdminType m_BigIconAnimType;

    /// <summary>
    /// Big-icon animation and the caller to notify. BigIconAnim_pre reports back through
    /// playBigIconAnimEnd, which forwards the notice and then destroys the object.
    /// </summary>
    private GameObject m_BigIconAnim;

    private GameObject m_BigIconAnimCallBackObj;

    private string m_BigIconAnimCallBackFun = string.Empty;


    private GameObject m_MovieCallBackObj;

    private string m_MovieCallBackFun = string.Empty;

    /// <summary>
    /// Set by F_StartMoviePlay. CheckCanPlayMovie counts m_WaitCount up to m_WaitMax (1 s) before
    /// the movie check runs.
    /// </summary>
    private bool m_IsWaitPlay = false;

    private float m_WaitMax = 1f;

    private float m_WaitCount = 0f;

    #endregion


    #region wild处理相关

    /// <summary>
    /// Keyed by icon index, so repeated SpinEnd events never create a second lock icon at the same
    /// cell.
    /// </summary>
    private Dictionary<int, GameObject> m_LockIconObj = new Dictionary<int, GameObject>();

    /// <summary>
    /// 万能图标物体列表
    /// </summary>
    static public Dictionary<int, GameObject> m_LockWildObj = new Dictionary<int, GameObject>();

    # region 免费旋转 7个大wild
    [@SerializeField]
    public GameObject FreeSpinBigWildPre;
    /// <summary>
    /// The single big wild shown during free spins. BigWildObjDic holds the per-column big wilds
    /// created in keep-all mode, keyed by column so that each column gets at most one.
    /// </summary>
    private GameObject FreeSpinBigWildObj;
    private Dictionary<int, GameObject> BigWildObjDic = new Dictionary<int, GameObject>();
    #endregion

    // 进入免费旋转的wildstand效果
    [@SerializeField]
    public GameObject StandWildAnim_pre;
    [@SerializeField]
    public GameObject StandIconAnim_pre;
    /// <summary>
    /// Positions that already got a stand wild while V_StandWildLock is on. It is cleared only when
    /// free spins run out at StartSpin.
    /// </summary>
    private List<int> StandWildLock = new List<int>();
    private List<GameObject> StandWildList = new List<GameObject>();
    private List<GameObject> StandIconList = new List<GameObject>();
    #endregion

    # region jackpot
    [@SerializeField]
    public GameObject JackPotMainPre;

    /// <summary>
    /// Each feature below follows the same pattern: a public F_Play/F_Create method stores a
    /// callback and instantiates its prefab, and the spawned script is given this gameObject. The
    /// matching End method forwards the callback and, for most features, destroys the instance.
    /// </summary>
    private JackPotMain_pre JackPotScp;

    private GameObject m_JackPotCallBackObj;

    private string m_JackPotCallBackFun = string.Empty;

    #endregion

    # region dragon
    [@SerializeField]
    public GameObject DragonsMainPre;

    private DragonsMain_pre DragonsScp;

    private GameObject m_DragonsCallBackObj;

    private string m_DragonsCallBackFun = string.Empty;
    #endregion

    #region  Respin
    [@SerializeField]
    public GameObject ReSpinLabObj1;
    [@SerializeField]
    public GameObject ReSpinLabObj2;
    [@SerializeField]
    public GameObject RespinMainPre;

    [@SerializeField]
    public GameObject[] RespinMainPreEff;

    /// <summary>
    /// Respin marker objects keyed by icon index. A repeated index does not create a new object; it
    /// restarts every existing marker instead.
    /// </summary>
    private Dictionary<int,GameObject> m_RespinObj = new Dictionary<int, GameObject>();

    private GameObject m_RespinCallBackObj;

    private string m_RespinCallBackFun = string.Empty;

    /// <summary>
    /// Once-guards armed by CreateRespinMain. m_OnceEnd lets EndRespin act only once, and
    /// m_OnceEnd2 lets FirstEndRespin act only once per respin.
    /// </summary>
    private bool m_OnceEnd = false;

    private bool m_OnceEnd2 = false;

    /// <summary>
    /// True when the respin was entered from a spin result (V_RespinAnim) and false when it comes
    /// from mission configuration.
    /// </summary>
    private bool m_IfSpin = false;

    private AudioClip m_RespinAudio;
    private AudioSource m_RespinSource;

    #endregion

    #region 热点进度条

    [@SerializeField]
    public GameObject HotSymbolMainPre;

    private HotSymbolMain_pre HotSymbolScp;

    private GameObject m_HotSymbolCallBackObj;

    private string m_HotSymbolCallBackFun = string.Empty;

    #endregion 

    #region 位置触发奖励

    [@SerializeField]
    public GameObject PositionBonusMainPre;

    private PositionBonusMain_pre PositionBonusScp;

    private GameObject m_PositionBonusCallBackObj;

    private string m_PositionBonusCallBackFun = string.Empty;

    #endregion

    #region 指南针Wild

    [@SerializeField]
    public GameObject CompassWildMainPre;

    private CompassWildMain_pre CompassWildScp;

    private GameObject m_CompassWildCallBackObj;

    private string m_CompassWildCallBackFun = string.Empty;

    #endregion

    #region NtoNWild

    [@SerializeField]
    public GameObject NtoNWildMainPre;

    private NtoNWildMain_pre NtoNWildScp;

    private GameObject m_NtoNWildCallBackObj;

    private string m_NtoNWildCallBackFun = string.Empty;
    #endregion

    #region IconWild 骰子
    [@SerializeField]
    public GameObject IconWildMainPre;

    private IconWildMain_pre IconWildScp;

    private GameObject m_IconWildCallBackObj;

    private string m_IconWildCallBackFun = string.Empty;
    #endregion

    #region RankWild 大wild
    [@SerializeField]
    public GameObject BigRankWildMainPre;

    private BigRankWildMain_pre BigRankWildScp;

    private GameObject m_BigRankWildCallBackObj;

    private string m_BigRankWildCallBackFun = string.Empty;
    #endregion

    #region Reveal 变形金刚揭开

    [@SerializeField]
    public GameObject RevealMainPre;

    private RevealMain_pre RevealScp;

    private GameObject m_RevealCallBackObj;

    private string m_RevealCallBackFun = string.Empty;
    #endregion

    #region WildProp 天赋石

    [@SerializeField]
    public GameObject WildPropMainPre;

    private WildPropMain_pre WildPropScp;

    private GameObject m_WildPropCallBackObj;

    private string m_WildPropCallBackFun = string.Empty;
    #endregion

    #region 中奖是面积图标动画以及DoubleDipMagic小动物特效

    [@SerializeField]
    public GameObject MiddleBigIconMainPre;

    private MiddleBigIconMain_pre MiddleBigIconScp;

    private GameObject m_MiddleBigIconCallBackObj;

    private string m_MiddleBigIconCallBackFun = string.Empty;

    private GameObject m_MiddleBigIconEventCallBackObj;

    private string m_MiddleBigIconEventCallBackFun = string.Empty;
    #endregion

    #region FreeSpinAni 73
    [@SerializeField]
    public GameObject FreeSpinAniAnim_pre;

    [@SerializeField]
    public GameObject FreeSpinAniAnim_pre2;

    private List<GameObject> freeSpinAniList = new List<GameObject>();
    #endregion

    #endregion

    #region 初始化

    // Use this for initialization
    void Start()
    {
        // The DB must be made usable before the screen size and mission data are read below.
        safeUseDB();

        m_ScenceWidth = m_ControlMgr.m_DBMgr.V_ScreenW;
        m_ScenceHigh = m_ControlMgr.m_DBMgr.V_ScreenH;

        //初始化事件监听
        RegisterEventHandle(EM_GAMEEVENT.SpinEnd, this);
        // Events that drive this class. Most of the logic reacts to them in HandleEventMsg instead
        // of being called directly.
        RegisterEventHandle(EM_GAMEEVENT.EndFreeSpin, this);

        RegisterEventHandle(EM_GAMEEVENT.BeginStop, this);
        RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);

        RegisterEventHandle(EM_GAMEEVENT.StartPlayIconAnim, this);
        // Loads the sound clips this mission needs. CheckNeedChangeBG then applies free-spin
        // visuals at once if the scene opens while free spins remain.
        InitScenceSpinEff();
        //364
        CheckNeedChangeBG();
    }

    /// <summary>
    /// Plays the one-shot sound for a single circle stopping. Update calls it for each circle in
    /// turn.
    /// </summary>
    public void PlayCircleAminStopSound()
    {
        // The mission name doubles as the resource-pack name for every clip lookup here.
        string CircleAminName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;

        // Stops the previous stop sound first, so circles stopping 1.5 s apart never stack.
        if (m_Source != null && m_Source.isPlaying)
        {
            m_Source.Stop();
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(CircleAminName, "WildCircleStop") != null)
        {
            m_CircleAminStop = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(CircleAminName, "WildCircleStop");
        }
        // A sound plays only when the effect setting V_Effect is nonzero. The clip is still
        // resolved either way.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_CircleAminStop, false);
        }
    }

    /// <summary>
    /// Starts the looping circle audio at half volume. PlayCircleAminAudio schedules it 0.3 s
    /// ahead, and CircleAminCallBack stops it after the last circle.
    /// </summary>
    public void PlayCircleAminAudioSound()
    {
        string CircleAminName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(CircleAminName, "CircleAminAudio") != null)
        {
            m_CircleAminAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(CircleAminName, "CircleAminAudio");
        }
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_SourceStop = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_CircleAminAudio, true);
            m_SourceStop.volume = 0.5f;
        }
    }

    /// <summary>
    /// Runs 1 s after the last circle stops. It silences the loop and hands control back to whoever
    /// called F_StartCircleWildStop.
    /// </summary>
    void CircleAminCallBack()
    {
        if (m_SourceStop != null && m_SourceStop.isPlaying)
        {
            m_SourceStop.Stop();
        }

        if (m_CallBackObj != null)
        {
            m_CallBackObj.SendMessage(m_CallBackFun);
        }
    }

    #endregion

    #region 逻辑处理
    // Update is called once per frame
    void Update()
    {
        // Each WildCircle entry has the form "position_mark". For example, "7_1" stops the circle
        // stored under key 7 with mark "1". Circles stop in list order, and every listed position
        // must have an entry in CircleAminAllDic or the lookup throws.
        if (CircleAminGo)
        {
            CircleAminTimeGo += Time.deltaTime;

            if (CircleAminTimeGo > CircleAminDelayTime)
            {
                PlayCircleAminStopSound();

                int PosId = int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.WildCircle[CircleAminPlayNum].Split('_')[0]);
                string DestroyMark = m_ControlMgr.m_DBMgr.m_slotsDB.WildCircle[CircleAminPlayNum].Split('_')[1];

                CircleAminAllDic[PosId].GetComponent<WildCircle_pre>().StopCircleAnim(DestroyMark);

                CircleAminPlayNum++;
                CircleAminTimeGo = 0f;

                // Compares against the dictionary size, so the number of WildCircle entries and
                // the number of circles found must match for the sequence to end.
                if (CircleAminPlayNum == CircleAminAllDic.Count)
                {
                    CircleAminGo = false;
                    CircleAminPlayNum = 0;
                    CircleAminAllDic.Clear();

                    Invoke("CircleAminCallBack", 1f);
                }
            }


        }
        // Respin delay: the sleigh sound plays once, 2 s after CreateRespinMain.
        if (m_IfEndDelay2)
        {
            m_EndDelayTimeGo2 += Time.deltaTime;
            if (m_EndDelayTimeGo2 > m_EndDelayTime2)
            {
                m_EndDelayTimeGo2 = 0f;
                m_IfEndDelay2 = false;
                PlaySantaSleighEff();
            }
        }

        // Shared end delay: notifies the caller 2 s after a reveal, shot or stand-wild sequence
        // and stops the change-icon sound. Both happen only once, because the flag is cleared
        // first.
        if (m_IfEndDelay)
        {
            m_EndDelayTimeGo += Time.deltaTime;
            if (m_EndDelayTimeGo > m_EndDelayTime)
            {
                m_EndDelayTimeGo = 0f;
                m_IfEndDelay = false;
                if (m_CallBackObj != null)
                {
                    m_CallBackObj.SendMessage(m_CallBackFun);
                }
                StopChangeIconEff();
            }
        }

        //替换特效检测
        CheckChangeWildAnim();
        //射击特效
        CheckShootWildAnim();
        //播放视频
        CheckCanPlayMovie();
    }

    //=====================================================================================
    /// <summary>
    /// 清除所有wild
    /// </summary>
    public void StartSpin()
    {
        // Clears the previous spin's effects. Stand wilds survive while V_StandWildLock is on and
        // free spins remain; otherwise they are removed. Lock wilds and respin markers are not
        // touched here.
        CleanBlockAnim();
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_StandWildLock)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum <= 0)
            {
                CleanAllStandAnimObj();
                StandWildLock.Clear();
            }
        }
        else
        {
            CleanAllStandAnimObj();
        }
        CleanWildObj();
        CleanIconWild();
        CleanBigRankWild();
        CleanAllFreeSpinAniObj();

    }

    /// <summary>
    /// 接收事件处理
    /// </summary>
    /// <param name="EventId"></param>
    /// <param name="Parameter1"></param>
    /// <param name="Parameter2"></param>
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        // StartSpin resets the per-spin circle state and the BeginStop counter used for the big
        // free-spin wild.
        if (EventId == EM_GAMEEVENT.StartSpin)
        {
            WildCircleAudioisPlay = false;
            WildCircleBeginStopColumn = 0;
            //368额外滚轴特效

            StopRankNum = 0;

        }

        // When a win is shown with a ChWildPos75 layout, the big free-spin wild is removed so the
        // icon animations can be seen.
        if (EventId == EM_GAMEEVENT.StartPlayIconAnim)
        {
            //364 大wild消失
            if (m_ControlMgr.m_DBMgr.m_slotsDB.ChWildPos75 != null && m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin > 0)
            {
                DestoryFreeSpinBigWild();
            }
        }


        if (EventId == EM_GAMEEVENT.BeginStop)
        {
            //364 大wild出现	有免费旋转获得的开始下落时

            if (m_ControlMgr.m_DBMgr.m_slotsDB.ChWildPos75 != null && m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin > 0)
            {
                // StopRankNum counts BeginStop events in the spin. On the third event (value 2),
                // the big wild is created over column 3, which is V_AddIconEachRow[2].
                if (StopRankNum == 2)
                {
                    CreateFreeSpinBigWild(3);
                }
                StopRankNum++;
            }

            //362-366有炸弹的滚轴动画
            if (m_ControlMgr.m_DBMgr.m_slotsDB.WildCircle != null && !WildCircleAudioisPlay)
            {
                foreach (string Pos in m_ControlMgr.m_DBMgr.m_slotsDB.WildCircle)
                {
                    int PosId = int.Parse(Pos.Split('_')[0]);
                    switch (PosId)
                    {
                        case 0:
                            if (WildCircleBeginStopColumn == 0)
                            {
                                PlayCircleAminAudio();
                            }
                            break;
                        case 1:
                            if (WildCircleBeginStopColumn == 0)
                            {
                                PlayCircleAminAudio();
                            }
                            break;
                        case 2:
                            if (WildCircleBeginStopColumn == 0)
                            {
                                PlayCircleAminAudio();
                            }
                            break;
                        case 3:
                            if (WildCircleBeginStopColumn == 1)
                            {
                                PlayCircleAminAudio();
                            }
                            break;
                        case 4:
                            if (WildCircleBeginStopColumn == 1)
                            {
                                PlayCircleAminAudio();
                            }
                            break;
                        case 5:
                            if (WildCircleBeginStopColumn == 1)
                            {
                                PlayCircleAminAudio();
                            }
                            break;
                        case 6:
                            if (WildCircleBeginStopColumn == 2)
                            {
                                PlayCircleAminAudio();
                            }
                            break;
                        case 7:
                            if (WildCircleBeginStopColumn == 2)
                            {
                                PlayCircleAminAudio();
                            }
                            break;
                        case 8:
                            if (WildCircleBeginStopColumn == 2)
                            {
                                PlayCircleAminAudio();
                            }
                            break;
                        case 9:
                            if (WildCircleBeginStopColumn == 3)
                            {
                                PlayCircleAminAudio();
                            }
                            break;
                        case 10:
                            if (WildCircleBeginStopColumn == 3)
                            {
                                PlayCircleAminAudio();
                            }
                            break;
                        case 11:
                            if (WildCircleBeginStopColumn == 3)
                            {
                                PlayCircleAminAudio();
                            }
                            break;
                        case 12:
                            if (WildCircleBeginStopColumn == 4)
                            {
                                PlayCircleAminAudio();
                            }
                            break;
                        case 13:
                            if (WildCircleBeginStopColumn == 4)
                            {
                                PlayCircleAminAudio();
                            }
                            break;
                        case 14:
                            if (WildCircleBeginStopColumn == 4)
                            {
                                PlayCircleAminAudio();
                            }
                            break;
                    }
                }
                WildCircleBeginStopColumn++;
            }
        }
        else if (EventId == EM_GAMEEVENT.SpinEnd)
        {
            // At spin end, lock wilds and lock icons are synced with the positions the DB now
            // holds.
            CheckLockWild();
            CheckLockIcon();
        }
        else if (EventId == EM_GAMEEVENT.EndFreeSpin)
        {
            // Parameter1 "0" means free spins are being entered, so free-spin art is applied. Any
            // other value restores the normal art.
            if (Parameter1 == "0")
            {
                //364
                CheckNeedChangeBG();
            }
            else
            {
                //364
                ResetSlotRes();
            }
        }
    }

    /// <summary>
    /// Delays the loop by 0.3 s and sets the flag so later BeginStop events stop checking circles.
    /// </summary>
    void PlayCircleAminAudio()
    {
        Invoke("PlayCircleAminAudioSound", 0.3f);
        WildCircleAudioisPlay = true;
    }

    /// <summary>
    /// 检测振奋剂特效
    /// </summary>
    void InitScenceSpinEff()
    {
        // Clips are loaded only for the features this mission uses. A feature that is absent
        // leaves its clip null, and the Stand and SantaSleigh play helpers check for that.
        string MissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;

        if (m_ControlMgr.m_DBMgr.m_slotsDB.F_IsExitsSlotsType(EM_SlotsGameStyle.WildChange))
        {
            m_ChangeIconAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName, "Cracker");
        }
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ZeroResName != string.Empty)
        {
            m_StandWildAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName, "StandWild");
        }
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.CollectEffNum != string.Empty)
        {
            m_ChangeWildAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName, "ChangeWild");
        }
    }

    /// <summary>
    /// 开始Wild圈圈动画
    /// </summary>
    public void F_StartCircleWildStop(GameObject backObj, string backFun)
    {

        // Position ids are column * 3 plus 0, 1 or 2, chosen by the circle's local y. For example,
        // a circle in Row_2 at y 4600 gets key 1 + 1 * 3 = 4. Dictionary.Add throws if a column
        // has two circles at the same height. If no circle is found, nothing starts and no
        // callback is sent from here.
        safeUseDB();
        m_CallBackObj = backObj;
        m_CallBackFun = backFun;
        CircleAminPlayNum = 0;
        CircleAminAllDic.Clear();
        for (int i = 0; i < 5; i++)
        {
            GameObject[] Arr = GameObject.Find("Row_" + (i + 1)).GetComponentInChildren<Slots_RowPre>().CircleObjArr;
            for (int j = 0; j < Arr.Length; j++)
            {
                if (Arr[j] != null)
                {
                    if (Arr[j].transform.localPosition.y == 4784)
                    {
                        CircleAminAllDic.Add(2 + i * 3, Arr[j]);
                    }
                    else if (Arr[j].transform.localPosition.y == 4600)
                    {
                        CircleAminAllDic.Add(1 + i * 3, Arr[j]);
                    }
                    else if (Arr[j].transform.localPosition.y == 4416)
                    {
                        CircleAminAllDic.Add(0 + i * 3, Arr[j]);
                    }
                }
            }
        }
        if (CircleAminAllDic.Count > 0)
        {
            CircleAminGo = true;
        }
    }

    /// <summary>
    /// 开始Wild替换动画
    /// </summary>
    public void F_StartChangeWildAnim(GameObject backObj, string backFun)
    {
        // Picks one reveal sequence from V_ChangeWildConfig. Free-spin wilds take precedence, then
        // CollectEffNum "5", "6", "7", "8", any other non-empty value, and finally none. Shooting
        // is used only when active is empty.
        safeUseDB();
        m_CallBackObj = backObj;
        m_CallBackFun = backFun;
        CreateChangeWildAnim();
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.active != string.Empty)
        {
            // In free spins every row is revealed at once, and the callback follows after the
            // fixed 4 s of sequence 2.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.FreeSpinWild != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin)
            {
                PlayChangeIconEff();
                for (int i = 0; i < m_ControlMgr.m_DBMgr.m_slotsDB.V_RowCount; i++)
                {
                    CreateWildAnimInRow(i);
                }
                m_IsStartChangeWild2 = true;
            }
            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.CollectEffNum == "5")
            {
                // Mode "5": after the 2 s warm-up, rows 0 to 4 are revealed left to right, and the
                // double-wild object may follow.
                m_IsStartChangeWild4 = true;
                PlayChangeWildEff();
                CreateChangingCollectEffs();
            }
            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.CollectEffNum == "6")
            {
                // The integer Random.Range excludes its upper bound, so RffNum is 0 or 1. With 0,
                // rows are revealed from 0 upward; with 1, from 4 downward.
                RffNum = UnityEngine.Random.Range(0, 2);
                GameObject.Find("TwoBirdWildBar").GetComponent<TwoBirdWild_pre>().FlyOneEff();
                if (RffNum == 0)
                {
                    m_BackRow = 0;
                    m_IsStartChangeWild3 = true;
                }
                else
                {
                    m_BackRow = 4;
                    m_IsStartChangeWild5 = true;
                }
                PlayChangeWildEff();
                CreateChangingCollectEffs();
            }
            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.CollectEffNum == "7")
            {
                // Starting the counter at -4.2 holds the first row back. The first reveal comes
                // 4.4 s in (4.2 + 0.2), and each further row follows 0.2 s later, from row 4 down
                // to row 0.
                m_BackRow = 4;
                CollectEffsKillTime = 6f;
                m_TimeCount = -4.2f;
                m_TimeDaly = 0.2f;
                m_IsStartChangeWild5 = true;
                PlayChangeWildEff();
                CreateChangingCollectEffs();
            }
            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.CollectEffNum == "8")
            {
                // Mode "8" reveals rows right to left every 0.8 s. Because the counter starts at
                // 0, the first row appears after 0.8 s.
                m_BackRow = 4;
                CollectEffsKillTime = 6f;
                m_TimeCount = 0;
                m_TimeDaly = 0.8f;
                m_IsStartChangeWild5 = true;
                PlayChangeWildEff();
                CreateChangingCollectEffs();
            }
            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.CollectEffNum != string.Empty)
            {
                // Any other non-empty value reveals rows left to right. "-1" also lands here; it
                // plays no collect effect, because CreateChangingCollectEffs returns at once for
                // it.
                m_IsStartChangeWild3 = true;
                PlayChangeWildEff();
                CreateChangingCollectEffs();
            }
            else
            {
                // With no collect effect, rows are revealed right to left behind the generic
                // changing animation.
                m_IsStartChangeWild = true;
                CreateChangingAnim();
            }

        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.shoot != string.Empty || m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.shootThree != string.Empty)
        {
            // Shooting: one shot per V_ChangeWildIndex entry, fired after the 1.2 s delay. The end
            // delay starts only after all hits have been reported.
            m_IsStartShootWild = true;
            m_ShootNumGo = 0;
            m_ShootNum = m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildIndex.Count;
        }
    }

    /// <summary>
    /// 变幻wild
    /// </summary>
    private void CheckChangeWildAnim()
    {
        // Sequence 1 reveals rows 4 down to 0 every m_TimeDaly. With the default 0.6 s, five rows
        // take 3 s, then the 2 s end delay runs before the callback.
        if (m_IsStartChangeWild)
        {
            m_TimeCount += Time.deltaTime;
            if (m_TimeCount >= m_TimeDaly)
            {
                m_TimeCount = 0;
                CreateWildAnimInRow(m_NowRow);
                m_NowRow--;
                if (m_NowRow < 0)
                {
                    m_IsStartChangeWild = false;
                    m_NowRow = 4;
                    m_IfEndDelay = true;
                }
            }
        }
        // Sequence 2 spawns nothing itself. It only waits 4 s, notifies the caller directly and
        // silences the change-icon sound.
        if (m_IsStartChangeWild2)
        {
            m_TimeCount2 += Time.deltaTime;
            if (m_TimeCount2 >= m_TimeDaly2)
            {
                m_TimeCount2 = 0;

                m_IsStartChangeWild2 = false;
                if (m_CallBackObj != null)
                {
                    m_CallBackObj.SendMessage(m_CallBackFun);
                }
                StopChangeIconEff();
            }
        }
        // Sequence 3 reveals rows from m_BackRow up to m_NowRow. Starting at 0, that is rows 0 to
        // 4, one every m_TimeDaly.
        if (m_IsStartChangeWild3)
        {
            m_TimeCount += Time.deltaTime;
            if (m_TimeCount >= m_TimeDaly)
            {
                m_TimeCount = 0;
                CreateWildAnimInRow(m_BackRow);
                m_BackRow++;
                if (m_BackRow >= m_NowRow + 1)
                {
                    m_IsStartChangeWild3 = false;
                    m_BackRow = 0;
                    m_IfEndDelay = true;
                }
            }
        }
        // Sequence 5 walks m_BackRow down to 0 and then restores it to 4 for the next run.
        if (m_IsStartChangeWild5)
        {
            m_TimeCount += Time.deltaTime;
            if (m_TimeCount >= m_TimeDaly)
            {
                m_TimeCount = 0;
                CreateWildAnimInRow(m_BackRow);
                m_BackRow--;
                if (m_BackRow < 0)
                {
                    m_IsStartChangeWild5 = false;
                    m_BackRow = 4;
                    m_IfEndDelay = true;
                }
            }
        }
        // Sequence 4 first waits m_TimeDaly3 on its own counter, then reveals rows 0 to 4. At the
        // end it either shows the double-wild object or starts the end delay. On the double-wild
        // path this method does not set m_IfEndDelay, so Update sends no callback for it.
        if (m_IsStartChangeWild4)
        {
            m_TimeCount3 += Time.deltaTime;
            if (!m_IsStartChangeWild4EffOk && m_TimeCount3 >= m_TimeDaly3)
            {
                m_TimeCount3 = 0;
                m_IsStartChangeWild4EffOk = true;
            }
            if (m_IsStartChangeWild4EffOk)
            {
                m_TimeCount += Time.deltaTime;
                if (m_TimeCount >= m_TimeDaly)
                {
                    m_TimeCount = 0;
                    CreateWildAnimInRow(m_BackRow);
                    m_BackRow++;
                    if (m_BackRow >= m_NowRow + 1)
                    {
                        m_IsStartChangeWild4 = false;
                        m_BackRow = 0;
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.ChWildNum67 != 1)
                        {
                            ChWildDoubleObj = (GameObject)GameObject.Instantiate(ChWildDouble_pre);
                            ChWildDoubleObj.name = "ChWildDouble";
                            ChWildDoubleObj.transform.parent = this.transform;
                            ChWildDoubleObj.transform.localPosition = new Vector3(0, 0, 0);
                            ChWildDoubleObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                        }
                        else
                        {
                            m_IfEndDelay = true;
                        }
                        m_IsStartChangeWild4EffOk = false;
                    }
                }
            }

        }
    }

    /// <summary>
    /// 射击wild
    /// </summary>
    private void CheckShootWildAnim()
    {
        // Fires only once per arming: the flag is cleared before the shot objects are created.
        if (m_IsStartShootWild)
        {
            m_ShootTimeCount += Time.deltaTime;
            if (m_ShootTimeCount > m_ShootTimeDaly)
            {
                m_ShootTimeCount = 0;
                m_IsStartShootWild = false;
                CreateShootgingAnim();
            }
        }
    }

    /// <summary>
    /// 创建wild变幻特效
    /// </summary>
    private void CreateChangeWildAnim()
    {
        // In shootThree mode every row in V_ChangeWildRow gets three cells. For example, row 2
        // gives cells 6, 7 and 8, and m_StartShootIcon is left on the last cell of the last row.
        // Otherwise every changeWild icon gets a marker, and the origin is the last one found.
        m_StartShootIcon = 0;
        bool IfHaveWild = false;
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.shootThree != string.Empty)
        {
            for (int i = 0; i < m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildRow.Count; i++)
            {
                m_StartShootIcon = m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildRow[i];
                m_StartShootIcon = m_StartShootIcon * 3;

                CreatWildObj(m_StartShootIcon, ChangeIconAnim_pre, false);
                m_StartShootIcon = m_StartShootIcon + 1;
                CreatWildObj(m_StartShootIcon, ChangeIconAnim_pre, false);
                m_StartShootIcon = m_StartShootIcon + 1;
                CreatWildObj(m_StartShootIcon, ChangeIconAnim_pre, false);
            }
            IfHaveWild = true;
        }
        else
        {
            for (int i = 0; i < m_ControlMgr.m_DBMgr.m_slotsDB.V_AllIconCount; i++)
            {
                if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconByIndex(i) == ((int)EM_SoltsIconInfo.icon_changeWild).ToString())
                {
                    m_StartShootIcon = i;
                    CreatWildObj(m_StartShootIcon, ChangeIconAnim_pre, false);
                    IfHaveWild = true;
                }
            }
        }
        // The crack sound plays only if at least one marker was created.
        if (IfHaveWild)
        {
            PlayChangeIconEff();
        }
    }

    /// <summary>
    /// 创建wild变幻特效
    /// </summary>
    private void CreateWildAnimInRow(int row)
    {
        // A row covers three cells, or four on FourToFive panels. For example, row 2 covers
        // indices 6 to 8, or 8 to 11. Only V_ChangeWildIndex entries in that range get a reward
        // animation.
        int index = row * 3;
        int indexEnd = index + 3;

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.FourToFive)
        {
            index = row * 4;
            indexEnd = index + 4;
        }
        
        int indexPos = 0;
        List<int> PosList = m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildIndex;
        for (int i = 0; i < PosList.Count; ++i)
        {
            indexPos = PosList[i];
            if (indexPos >= index && indexPos < indexEnd)
            {
                CreatWildObj(indexPos, RewardAnim_pre);
            }
        }
    }

    /// <summary>
    /// 创建wild物体
    /// </summary>
    /// <param name="index"></param>
    public void CreatWildObj(int index, GameObject preObj, bool ifBoom = false)
    {
        
        // Every spawned wild plays the lock-wild sound. PlayLockWildEffNew does not check whether
        // it is already playing.
        PlayLockWildEffNew();


        Vector3 PanelPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(index);
        GameObject wildObj = (GameObject)GameObject.Instantiate(preObj);
        wildObj.name = "wildAnim_" + index;
        wildObj.transform.parent = this.transform;
        wildObj.transform.localPosition = PanelPos;
        // With variable icon counts, the object is pushed back in z depending on the cell's
        // V_AddIconDList value. For example, a value of 100 gives 4 - 0.1 - 0.2 = 3.7.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumLow.Count > 0 || m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumHigh.Count > 0)
        {
            float z_size = 4f - m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconDList[index] * 0.001f - 0.2f;
            wildObj.transform.localPosition = new Vector3(wildObj.transform.localPosition.x, wildObj.transform.localPosition.y,
                wildObj.transform.localPosition.z + z_size);
        }
        wildObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        // Tracked so that CleanWildObj removes it at the next StartSpin.
        m_ChangeWildList.Add(wildObj);

        // Both setup calls require a RewardAnim_pre component on the prefab. Change-icon prefabs
        // passed here must therefore carry it too whenever these options are set.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.FristCollectEffNum != string.Empty)
        {
            wildObj.GetComponent<RewardAnim_pre>().F_InitFristEff(m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.FristCollectEffNum);
        }

        // Only wilds created from a finished shot (ifBoom true) get the boom effect, and only when
        // shootBoom is configured.
        if (ifBoom&& m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.shootBoom!=string.Empty)
        {
            wildObj.GetComponent<RewardAnim_pre>().F_InitBoom();
        }
        
    }


    private void CreatShootWildObj(int index, GameObject preObj)
    {
        Vector3 PanelPos;
        // In shootThree mode each shot starts one cell lower than the previous one, stopping at 0.
        // For example, an origin of 8 with four targets fires from 8, 7, 6 and 5. Otherwise every
        // shot starts at the same origin.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.shootThree != string.Empty)
        {
            PanelPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(m_StartShootIcon);
            m_StartShootIcon = m_StartShootIcon - 1;
            if (m_StartShootIcon < 0)
            {
                m_StartShootIcon = 0;
            }

        }
        else
        {
            PanelPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(m_StartShootIcon);
        }
        Vector3 ShootEndPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(index);

        GameObject wildObj = (GameObject)GameObject.Instantiate(preObj);
        wildObj.name = "wildAnimShoot_" + index;
        wildObj.transform.parent = this.transform;
        wildObj.transform.localPosition = PanelPos;
        wildObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        // The shot script gets the target index and end coordinates. Only shots that have the
        // script are tracked for cleanup.
        ShootWild_pre scp = wildObj.GetComponent<ShootWild_pre>();
        if (scp)
        {
            scp.F_Init(index, ShootEndPos.x, ShootEndPos.y);
            m_ShootWildList.Add(scp);
        }
    }

    /// <summary>
    /// A full-panel changing animation at the panel origin. It is not tracked here, so nothing in
    /// this class destroys it.
    /// </summary>
    private void CreateChangingAnim()
    {
        GameObject wildObj = (GameObject)GameObject.Instantiate(ChangeingAnim_pre);
        wildObj.name = "ChangingAnim";
        wildObj.transform.parent = this.transform;
        wildObj.transform.localPosition = new Vector3(0, 0, 0);
        wildObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
    }

    private void CreateChangingCollectEffs()
    {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.CollectEffNum == "-1")
        {
            return;
        }
        // For example, CollectEffNum "3" uses slot 2 and, if that slot is empty, loads
        // "AllEff/ChangingCollectEff/2_ChangingCollectEffPrefab". A non-numeric value makes
        // int.Parse throw, and the index must be within the CollectEffs array.
        int index = int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.CollectEffNum) - 1;

        if (CollectEffs[index] == null)
        {
            string effName = index + "_ChangingCollectEffPrefab";
            CollectEffs[index] = Resources.Load("AllEff/ChangingCollectEff/" + effName) as GameObject;
        }

        GameObject wildObj = (GameObject)GameObject.Instantiate(CollectEffs[index]);
        wildObj.name = "CollectEffs";
        wildObj.transform.parent = this.transform;
        // Placed at z -90 and destroyed automatically after CollectEffsKillTime seconds.
        wildObj.transform.localPosition = new Vector3(0, 0, -90);
        wildObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        Destroy(wildObj, CollectEffsKillTime);
    }
    /// <summary>
    /// One shot object per target index, all created in the same frame.
    /// </summary>
    private void CreateShootgingAnim()
    {
        int indexPos = 0;
        List<int> PosList = m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildIndex;
        for (int i = 0; i < PosList.Count; ++i)
        {
            indexPos = PosList[i];
            CreatShootWildObj(indexPos, ShootingAnim_pre);
        }
        
    }

    /// <summary>
    /// 射击结束后删除射击物体变成wild
    /// </summary>
    /// <param name="index"></param>
    private void CleanShootWildObjAndCreatWild(int index)
    {
        // Each reported hit turns its cell into a boom wild. When the hit count reaches
        // m_ShootNum, every shot object is destroyed, the ShootWild atlas entries are released and
        // the end delay starts. Both branches start the end delay the same way.
        m_ShootNumGo++;
        CreatWildObj(index, RewardAnim_pre, true);
        if (m_ShootNumGo >= m_ShootNum)
        {
            m_ShootNumGo = 0;
            if (m_ShootWildList.Count > 0)
            {
                for (int i = 0; i < m_ShootWildList.Count; i++)
                {
                    Destroy(m_ShootWildList[i].gameObject);
                }
                m_ShootWildList.Clear();
                m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("ShootWild", false);
            }
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.shootThree != string.Empty)
            {
                m_IfEndDelay = true;
            }
            else
            {
                m_IfEndDelay = true;
            }
        }

    }
    /// <summary>
    /// 删除wild
    /// </summary>
    private void CleanWildObj()
    {
        // Also removes the double-wild object, so a spin never starts with effects left over from
        // the previous change.
        if (m_ChangeWildList.Count > 0)
        {
            for (int i = 0; i < m_ChangeWildList.Count; i++)
            {
                Destroy(m_ChangeWildList[i]);
            }
            m_ChangeWildList.Clear();
        }
        if (ChWildDoubleObj != null)
        {
            Destroy(ChWildDoubleObj);
            ChWildDoubleObj = null;
        }
    }

    /// <summary>
    /// The change-icon and change-wild sounds start only when not already playing, so many markers
    /// created at once produce one sound. Only some of the sources are stored for stopping later.
    /// </summary>
    private void PlayChangeIconEff()
    {
        if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_ChangeIconAudio))
        {
            m_ChangeIconSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_ChangeIconAudio, false);
        }
    }
    private void PlayChangeWildEff()
    {
        if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_ChangeWildAudio))
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_ChangeWildAudio, false);
        }
    }
    private void PlayStandWildEff()
    {
        if (m_StandWildAudio && !m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_StandWildAudio))
        {
            m_StandWildSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_StandWildAudio, false);
        }
    }
    private void PlaySantaSleighEff()
    {
        if (m_SantaSleighAudio && !m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_SantaSleighAudio))
        {
            m_SantaSleighSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_SantaSleighAudio, false);
        }
    }
    /// <summary>
    /// Stops only the stored source, and only while its clip is playing.
    /// </summary>
    private void StopStandWildEff()
    {
        if (m_StandWildAudio && m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_StandWildAudio) && m_StandWildSource != null)
        {
            m_StandWildSource.Stop();
        }
    }
    private void StopSantaSleighEff()
    {
        if (m_SantaSleighAudio && m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_SantaSleighAudio) && m_SantaSleighSource != null)
        {
            m_SantaSleighSource.Stop();
        }
    }
    private void StopChangeIconEff()
    {
        if (m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_ChangeIconAudio) && m_ChangeIconSource != null)
        {
            m_ChangeIconSource.Stop();
        }
    }
    //
    ///////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// 开始方块图标动画
    /// </summary>
    public void F_StartBlockIconAnim(EM_IconBlockType NowType)
    {
        // The block animation stays until the next StartSpin; it has no callback.
        m_BlockType = NowType;
        ShowCombBox();
    }

    private void ShowCombBox()
    {

        //进入 图标增开方案W X H - 方块的位置 +（W/2，- H/2）
        Vector3 PanelPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(m_ControlMgr.m_DBMgr.m_slotsDB.V_BlockStartIconIndex);
        // The anchor is moved 92 units left and 92 up from the start icon's position, and the
        // animation is placed at z -21.
        PanelPos.x -= 92;
        PanelPos.y += 92;
        Vector3 BlockAnimPos = new Vector3(PanelPos.x, PanelPos.y, -21f);

        m_BlockAnim = (GameObject)GameObject.Instantiate(CombBoxAnim_pre);
        m_BlockAnim.name = "block";

        m_BlockAnim.transform.parent = this.transform;
        m_BlockAnim.transform.localPosition = BlockAnimPos;
        m_BlockAnim.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        CombBlockAnim_pre CobmBlockScp = m_BlockAnim.GetComponent<CombBlockAnim_pre>();
        if (CobmBlockScp != null)
        {
            CobmBlockScp.Init(m_BlockType);
        }

    }

    private void CleanBlockAnim()
    {
        if (m_BlockAnim != null)
        {
            Destroy(m_BlockAnim);
            m_BlockAnim = null;
        }
    }


    /// <summary>
    /// 开始大图标动画
    /// </summary>
    public void F_StartBigIconAnim(EM_BigAdminType NowType, GameObject backObj, string backFun)
    {
        // The end notification comes from BigIconAnim_pre through playBigIconAnimEnd on this
        // object. That method calls the caller back and then destroys the animation.
        m_BigIconAnimCallBackObj = backObj;
        m_BigIconAnimCallBackFun = backFun;

        m_BigIconAnimType = NowType;
        ShowBigIconAnim();
    }

    private void ShowBigIconAnim()
    {

        //进入 图标增开方案W X H - 方块的位置 +（W/2，- H/2）
        Vector3 PanelPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(m_ControlMgr.m_DBMgr.m_slotsDB.V_BigIconAdminIndex);
        // Shifted by half of V_RowPexL to the left and half of V_RowPexW upward, from the position
        // of V_BigIconAdminIndex.
        PanelPos.x -= m_ControlMgr.m_DBMgr.m_slotsDB.V_RowPexL / 2;
        PanelPos.y += m_ControlMgr.m_DBMgr.m_slotsDB.V_RowPexW / 2;
        Vector3 BlockAnimPos = new Vector3(PanelPos.x, PanelPos.y, -10f);

        m_BigIconAnim = (GameObject)GameObject.Instantiate(BigIconAnim_pre);
        m_BigIconAnim.name = "BigIconAnim";

        m_BigIconAnim.transform.parent = this.transform;
        m_BigIconAnim.transform.localPosition = BlockAnimPos;
        m_BigIconAnim.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        BigIconAnim_pre BigIconAnimScp = m_BigIconAnim.GetComponent<BigIconAnim_pre>();
        if (BigIconAnimScp != null)
        {
            BigIconAnimScp.Init(m_BigIconAnimType, this.gameObject, "playBigIconAnimEnd");
        }

    }

    private void playBigIconAnimEnd()
    {
        if (m_BigIconAnimCallBackObj != null)
        {
            m_BigIconAnimCallBackObj.SendMessage(m_BigIconAnimCallBackFun);
        }
        CleanBigIconAnim();
    }

    private void CleanBigIconAnim()
    {
        if (m_BigIconAnim != null)
        {
            Destroy(m_BigIconAnim);
            m_BigIconAnim = null;
            // The BigIconAnim atlas resources are released only when an animation actually
            // existed.
            m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("BigIconAnim", false);
        }
    }

    /// <summary>
    /// 开始播放视频
    /// </summary>
    public void F_StartMoviePlay(GameObject backObj, string backFun)
    {
        // The movie check runs 1 s later from Update. If the mission does not list CombBlock in
        // requireMovie, no alert is shown and playMovieEnd, which notifies the caller, never runs.
        m_MovieCallBackObj = backObj;
        m_MovieCallBackFun = backFun;
        m_IsWaitPlay = true;
    }

    private void CheckCanPlayMovie()
    {
        if (m_IsWaitPlay)
        {
            m_WaitCount += Time.deltaTime;
            if (m_WaitCount >= m_WaitMax)
            {
                m_WaitCount = 0;
                m_IsWaitPlay = false;
                CheckPlayMovieInfo();
            }
        }
    }
    private void CheckPlayMovieInfo()
    {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.requireMovie.Contains(EM_PlayMovieTrigger.CombBlock))
        {
            string MovieCilp = m_ControlMgr.m_DBMgr.m_slotsDB.V_CombBlockInfo.Same3x3;
            //播放视频
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.PlayGameMovie, MovieCilp, this.gameObject, "playMovieEnd", true);
        }
    }

    private void playMovieEnd()
    {
        if (m_MovieCallBackObj != null)
        {
            m_MovieCallBackObj.SendMessage(m_MovieCallBackFun);
        }
    }
    /// <summary>
    /// 检测keepall
    /// </summary>
    private void CheckLockWild()
    {
        // Only for freeLockWild missions. Every listed index gets a lock wild once. An empty list
        // clears them all, except when the top collect name is CollectWildTwo or OnlyWildTwo.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.F_IsExitsSlotsType(EM_SlotsGameStyle.freeLockWild))
        {
            int Count = m_ControlMgr.m_DBMgr.m_slotsDB.V_LockWildIndex.Count;
            if (Count > 0)
            {
                for (int i = 0; i < Count; i++)
                {
                    CreatLockWildObj(m_ControlMgr.m_DBMgr.m_slotsDB.V_LockWildIndex[i], RewardAnim_pre);
                }
            }
            else
            {
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName != "CollectWildTwo" && m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName != "OnlyWildTwo")
                {
                    CleanAllLockWild();
                }

            }

        }
    }

    /// <summary>
    /// 创建lockwild物体
    /// </summary>
    /// <param name="index"></param>
    private void CreatLockWildObj(int index, GameObject preObj)
    {
        // m_LockWildObj is static, so the dictionary is shared across all instances and remains
        // after this object is gone. The index check stops duplicates on repeated SpinEnd events.
        if (!m_LockWildObj.ContainsKey(index))
        {
            
            PlayLockWildEffNew();
            Vector3 PanelPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(index);
            GameObject wildObj = (GameObject)GameObject.Instantiate(preObj);
            wildObj.name = "wildAnim_" + index;
            wildObj.transform.parent = this.transform;
            wildObj.transform.localPosition = PanelPos;
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumLow.Count > 0 || m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumHigh.Count > 0)
            {
                float z_size = 4f - m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconDList[index] * 0.001f - 0.2f;
                wildObj.transform.localPosition = new Vector3(wildObj.transform.localPosition.x, wildObj.transform.localPosition.y,
                    wildObj.transform.localPosition.z + z_size);
            }
            wildObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            m_LockWildObj.Add(index, wildObj);
        }

    }


    /// <summary>
    /// 删除所有keepwild物体
    /// </summary>
    private void CleanAllLockWild()
    {
        // Also releases the lockWild atlas entries, but only when something was actually
        // destroyed.
        if (m_LockWildObj.Count > 0)
        {
            foreach (KeyValuePair<int, GameObject> item in m_LockWildObj)
            {
                Destroy(item.Value);
            }
            m_LockWildObj.Clear();
            m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("lockWild", false);
        }
    }

    private void CheckLockIcon()
    {
        // Lock icons follow V_LockIconIndex. Existing ones stay, new indices are added, and an
        // empty list removes them all.
        int Count = m_ControlMgr.m_DBMgr.m_slotsDB.V_LockIconIndex.Count;
        if (Count > 0)
        {
            for (int i = 0; i < Count; i++)
            {
                CreatLockIconObj(m_ControlMgr.m_DBMgr.m_slotsDB.V_LockIconIndex[i]);
            }
        }
        else
        {

            CleanAllLockIcon();

        }


    }

    /// <summary>
    /// 创建LockIcon图标动画
    /// </summary>
    private void CreatLockIconObj(int index)
    {
        if (!m_LockIconObj.ContainsKey(index))
        {
            Vector3 PanelPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(index);
            string IconType = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconByIndex(index);
            GameObject LockObj = (GameObject)GameObject.Instantiate(LockIcon_pre);
            LockObj.name = "IconAnim_" + index;
            LockObj.transform.parent = this.transform;
            LockObj.transform.localPosition = PanelPos;

            LockIcon_pre Lock_Scp = LockObj.GetComponent<LockIcon_pre>();
            if (Lock_Scp != null)
            {
                // The lock icon is told which icon type the DB holds at that cell.
                Lock_Scp.InitLockIcon(IconType);
            }
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumLow.Count > 0 || m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumHigh.Count > 0)
            {
                float z_size = 4f - m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconDList[index] * 0.001f - 0.2f;
                LockObj.transform.localPosition = new Vector3(LockObj.transform.localPosition.x, LockObj.transform.localPosition.y,
                    LockObj.transform.localPosition.z + z_size);
            }
            LockObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            m_LockIconObj.Add(index, LockObj);
        }
    }

    /// <summary>
    /// 删除LockIcon物体
    /// </summary>
    private void CleanAllLockIcon()
    {
        if (m_LockIconObj.Count > 0)
        {
            foreach (KeyValuePair<int, GameObject> item in m_LockIconObj)
            {
                Destroy(item.Value);
            }
            m_LockIconObj.Clear();
        }
    }


    /// <summary>
    /// 创建大wild
    /// </summary>
    public void CreateFreeSpinBigWild(int RowNum)
    {
        // RowNum is 1-based. For example, 3 reads V_AddIconEachRow[2] for the x position, while y
        // is fixed at 62 and z at -3. Any previous big wild is destroyed first, so only one exists
        // at a time.
        DestoryFreeSpinBigWild();//再次弹出FreeSpin时不重复创建
        int IndexPos = m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconEachRow[RowNum - 1];
        Vector3 PanelPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(IndexPos);
        FreeSpinBigWildObj = (GameObject)GameObject.Instantiate(FreeSpinBigWildPre);
        FreeSpinBigWildObj.transform.parent = this.transform;
        FreeSpinBigWildObj.transform.localPosition = new Vector3(PanelPos.x, 62f, -3f);
        FreeSpinBigWildObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        BigRankWildAnim_pre scp = FreeSpinBigWildObj.GetComponent<BigRankWildAnim_pre>();
        if (scp != null)
        {
            scp.InitBigRankWildAnim(1);
        }
        else
        {
            Debug.LogError("没有找到standWild动画");
        }
    }

    private void DestoryFreeSpinBigWild()
    {
        if (FreeSpinBigWildObj != null)
        {
            Destroy(FreeSpinBigWildObj.gameObject);
            FreeSpinBigWildObj = null;
        }
    }

    /// <summary>
    /// keepall下创建大wild
    /// </summary>
    public void CreateLockBigWild(int indexPos)
    {
        // indexPos is a 0-based column. The dictionary check makes repeated calls for the same
        // column do nothing. The y scale of 1.015 differs from the free-spin big wild.
        if (BigWildObjDic.ContainsKey(indexPos))
        {
            return;
        }
        int IndexPos = m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconEachRow[indexPos];
        Vector3 PanelPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(IndexPos);
        GameObject WildBig = (GameObject)GameObject.Instantiate(FreeSpinBigWildPre);
        WildBig.transform.parent = this.transform;
        WildBig.transform.localPosition = new Vector3(PanelPos.x, 62f, -3f);
        WildBig.transform.localScale = new Vector3(1.0f, 1.015f, 1.0f);
        BigRankWildAnim_pre scp = WildBig.GetComponent<BigRankWildAnim_pre>();
        BigWildObjDic.Add(indexPos, WildBig);
        if (scp != null)
        {
            scp.InitBigRankWildAnim(1);
        }
        else
        {
            Debug.LogError("没有找到standWild动画");
        }
    }

    /// <summary>
    /// keepall下删除大wild
    /// </summary>
    public void DestoryLockBigWild(int indexPos)
    {
        // Removes the column's big wild if present; absent columns are ignored.
        if (BigWildObjDic.ContainsKey(indexPos))
        {

            Destroy(BigWildObjDic[indexPos]);

            BigWildObjDic.Remove(indexPos);
        }

    }

    /// <summary>
    /// Everything here applies only while V_FreeSpinNum &gt; 0. ResetSlotRes undoes the same steps
    /// once free spins reach zero.
    /// </summary>
    private void CheckNeedChangeBG()
    {
        // 创建大wild
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinBigWild != 0 && m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0)
        {
            CreateFreeSpinBigWild(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinBigWild);
        }

        // jackpot 
        if ((m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.AllJackPotPanelType == 1 || m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.AllJackPotPanelType == 0)
            && m_ControlMgr.m_DBMgr.m_slotsDB.V_FlyWildRankNum != 2)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0)
            {
                SlotsAndReward.SetAllJackpotStatus3(false);

            }
        }
        else
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0)
            {
                SlotsAndReward.SetAllJackpotStatus2(false);

            }
        }


        // && binds tighter than ||, so this tests OneJackPot, or ALLjackPot together with a panel
        // type other than 0.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_OneJackPotName == "OneJackPot" || m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLjackPotName == "ALLjackPot" && m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.AllJackPotPanelType != 0)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0)
            {
                SlotsAndReward.SetAllJackpotStatus(false);
            }
        }

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinResName != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0)
        {
            string missionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
            Texture2D TextureImg = null;
            // On wide screens (for example 1920/1080 ≈ 1.78) the mission's V_FreeSpinResName
            // texture is used, falling back to freeSlot2. On narrower screens (for example
            // 1024/768 ≈ 1.33) freeSlot2 is tried, then freeSlot scaled to 1280 by 900.
            if (m_ScenceWidth / m_ScenceHigh > 1.65f)
            {
                // 获取图片
                TextureImg = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(missionName, m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinResName);
                if (TextureImg == null)
                {
                    TextureImg = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(missionName, "freeSlot2");
                }
                m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(BackGroundImg, TextureImg);


            }
            else
            {
                TextureImg = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(missionName, "freeSlot2");
                m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(BackGroundImg, TextureImg);
                if (TextureImg == null)
                {
                    TextureImg = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(missionName, "freeSlot");
                    m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(BackGroundImg, TextureImg);
                    BackGroundImg.transform.localScale = new Vector3(1280, 900, 0);

                }
            }
            RefrushOtherImg();
        }
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinResNameEff != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0)
        {
            // Turns on the background effect whose index is V_FreeSpinResNameEff parsed as a
            // number.
            BackGroundEff[int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinResNameEff)].SetActive(true);
        }
    }

    private void ResetSlotRes()
    {
        // 销毁大wild
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinBigWild != 0 && m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum <= 0)
        {
            DestoryFreeSpinBigWild();
        }


        if ((m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.AllJackPotPanelType == 1 || m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.AllJackPotPanelType == 0)
            && m_ControlMgr.m_DBMgr.m_slotsDB.V_FlyWildRankNum != 2)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum <= 0)
            {
                SlotsAndReward.SetAllJackpotStatus3(true);

            }
        }
        else
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum <= 0)
            {
                SlotsAndReward.SetAllJackpotStatus2(true);

            }
        }

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_OneJackPotName == "OneJackPot" || m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLjackPotName == "ALLjackPot" && m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.AllJackPotPanelType != 0)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum <= 0)
            {
                SlotsAndReward.SetAllJackpotStatus(true);
            }
        }
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinResName != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum <= 0)
        {
            string missionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
            Texture2D TextureImg = null;
            // Restores normal art by trying slots3, then slots2, then slots. The last fallback is
            // applied and rescaled only on screens with a ratio of 1.65 or below.
            TextureImg = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(missionName, "slots3");
            m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(BackGroundImg, TextureImg);
            if (TextureImg == null)
            {
                TextureImg = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(missionName, "slots2");
                m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(BackGroundImg, TextureImg);
                if (TextureImg == null)
                {
                    TextureImg = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(missionName, "slots");
                    if (m_ScenceWidth / m_ScenceHigh <= 1.65f)
                    {
                        m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(BackGroundImg, TextureImg);
                        BackGroundImg.transform.localScale = new Vector3(1280, 900, 0);
                    }
                }
            }

            RefrushOtherImg();
        }

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinResNameEff != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum <= 0)
        {
            BackGroundEff[int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinResNameEff)].SetActive(false);
        }
    }

    /// <summary>
    /// After a background swap, the icons and overlay sprites are refreshed so they redraw with the
    /// new texture.
    /// </summary>
    private void RefrushOtherImg()
    {
        Slot5_3Obj.F_RefrushAllIcon();
        FontGroundImg.MarkAsChangedLite();
        UpFontImg.MarkAsChangedLite();
        DownFontImg.MarkAsChangedLite();
    }

    /// <summary>
    /// 进入免费轮播放动画
    /// </summary>
    /// <param name="backObj"></param>
    /// <param name="backFun"></param>
    public void F_PlayStandWildAnim(GameObject backObj, string backFun)
    {
        // The end delay is armed at once, so the caller is notified 2 s later, however long the
        // stand wild animations run.
        m_CallBackObj = backObj;
        m_CallBackFun = backFun;
        m_IfEndDelay = true;
        CreateStandWildAnim();
    }

    /// <summary>
    /// 创建碎片直立wild动画
    /// </summary>
    private void CreateStandWildAnim()
    {
        PlayStandWildEff();
        string NewPos = string.Empty;
        string[] PosArr = m_ControlMgr.m_DBMgr.m_slotsDB.V_StandWildPos.Split(',');
        
        // Outside free spins, with no lone icon set, only the first listed position is shown, and
        // the rest is written back. For example, "3,7,11" shows 3 and stores "7,11", so each call
        // takes one position.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_LoneIconIcon == string.Empty && !m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin)
        {
            for (int i = 0; i < PosArr.Length; i++)
            {
                if (i > 0)
                {
                    NewPos += PosArr[i];
                    if (i < PosArr.Length - 1)
                    {
                        NewPos += ",";
                    }
                }
            }

            CreateStandWildObj(int.Parse(PosArr[0]));
            m_ControlMgr.m_DBMgr.m_slotsDB.V_StartStandWildPos = NewPos;
            m_ControlMgr.m_DBMgr.m_slotsDB.V_StandWildPos = NewPos;
        }
        else
        {

            // In lock mode, positions already in StandWildLock are skipped, so each cell gets a
            // stand wild only once across the free spins. Both position strings are cleared
            // afterwards.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_StandWildLock)
            {
                for (int i = 0; i < PosArr.Length; i++)
                {
                    int IndexPos = int.Parse(PosArr[i]);
                    if (!StandWildLock.Contains(IndexPos))
                    {
                        CreateStandWildObj(IndexPos);
                        StandWildLock.Add(IndexPos);
                    }

                }

            }
            else
            {
                for (int i = 0; i < PosArr.Length; i++)
                {
                    CreateStandWildObj(int.Parse(PosArr[i]));
                }
            }
            m_ControlMgr.m_DBMgr.m_slotsDB.V_StartStandWildPos = string.Empty;
            m_ControlMgr.m_DBMgr.m_slotsDB.V_StandWildPos = string.Empty;
        }
    }


    /// <summary>
    /// Stand icons go into StandIconList and are destroyed together with the stand wilds by
    /// CleanAllStandAnimObj.
    /// </summary>
    public void CreateIconStand(int pos, string AnimName)
    {
        Vector3 PanelPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(pos);

        GameObject StandWildObj = (GameObject)GameObject.Instantiate(StandIconAnim_pre);
        StandWildObj.name = "StandIcon_" + pos;
        StandWildObj.transform.parent = this.transform;
        StandWildObj.transform.localPosition = new Vector3(PanelPos.x, PanelPos.y, -13f);
        StandWildObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        RewardAnim256_pre scp = StandWildObj.GetComponent<RewardAnim256_pre>();
        if (scp != null)
        {
            scp.InitRewardAnim(AnimName);

        }
        else
        {
            Debuger.LogError("没有找到standWild动画");
        }
        StandIconList.Add(StandWildObj);
    }

    /// <summary>
    /// 创建碎片直立wild动画
    /// </summary>
    private void CreateStandWildObj(int pos)
    {

        Vector3 PanelPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(pos);

        int IconID = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(pos);

        int rowNum = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetRowNum(pos);
        GameObject StandWildObj = (GameObject)GameObject.Instantiate(StandWildAnim_pre);
        StandWildObj.name = "StandWild_" + pos;
        StandWildObj.transform.parent = this.transform;
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_LoneIconIcon != string.Empty)
        {
            int FirstStart = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetExitsBigIconStartByRow(rowNum);
            float standY = 0;
            Vector3 AddPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconEachRow[rowNum]);
            // In lone-icon mode, y is the row's added-icon y plus V_RowPexW * (FirstStart - 1 +
            // (count % 2 - 1) * 0.5). For example, FirstStart 2 with 4 icons in the row gives an
            // offset of 0.5 rows, and with 5 icons, 1 row. Otherwise y is fixed at 57.
            standY = AddPos.y + m_ControlMgr.m_DBMgr.m_slotsDB.V_RowPexW * (FirstStart - 1 + (m_ControlMgr.m_DBMgr.m_slotsDB.V_IconEachRow[rowNum] % 2 - 1) * 0.5f);
            StandWildObj.transform.localPosition = new Vector3(PanelPos.x, standY, -13f);
        }
        else
        {
            StandWildObj.transform.localPosition = new Vector3(PanelPos.x, 57f, -13f);
        }

        StandWildObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        StandWildAnim_pre scp = StandWildObj.GetComponent<StandWildAnim_pre>();
        if (scp != null)
        {
            scp.F_Init(this, rowNum, IconID);

        }
        else
        {
            Debuger.LogError("没有找到standWild动画");
        }
        StandWildList.Add(StandWildObj);
    }

    //删除所有直立Wild
    private void CleanAllStandAnimObj()
    {
        // Stops the stand-wild sound and releases the StandWild atlas entries before the lists are
        // cleared.
        if (StandWildList.Count > 0)
        {
            StopStandWildEff();
            for (int i = 0; i < StandWildList.Count; i++)
            {
                Destroy(StandWildList[i]);
            }
            StandWildList.Clear();
            m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("StandWild", false);
        }

        if (StandIconList.Count > 0)
        {
            StopStandWildEff();
            for (int i = 0; i < StandIconList.Count; i++)
            {
                Destroy(StandIconList[i]);
            }
            StandIconList.Clear();
        }
    }

    public void F_PlayJackPot(GameObject backObj, string backFun)
    {
        m_JackPotCallBackObj = backObj;
        m_JackPotCallBackFun = backFun;
        CreateJackPotMain();
    }

    private void CreateJackPotMain()
    {
        // The jackpot object is created only when V_JackPotBarName is "JackPotBar". On any other
        // value no object exists, and EndJackPot neither notifies the caller nor destroys
        // anything.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_JackPotBarName == "JackPotBar")
        {
            GameObject JackPotObj = (GameObject)GameObject.Instantiate(JackPotMainPre);
            JackPotObj.name = "JackPot";
            JackPotObj.transform.parent = this.transform;
            JackPotObj.transform.localPosition = new Vector3(0, 0, -1);
            JackPotObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            JackPotScp = JackPotObj.GetComponent<JackPotMain_pre>();

            if (JackPotScp != null)
            {
                JackPotScp.Init(this.gameObject);
            }
            else
            {
                Debuger.LogError("没有找到JackPot动画");
            }
        }
    }

    private void EndJackPot()
    {
        if (JackPotScp != null)
        {
            if (m_JackPotCallBackObj != null)
            {
                m_JackPotCallBackObj.SendMessage(m_JackPotCallBackFun);
            }
            Destroy(JackPotScp.gameObject);
        }
    }

    public void F_PlayDragons(GameObject backObj, string backFun)
    {
        m_DragonsCallBackObj = backObj;
        m_DragonsCallBackFun = backFun;
        CreateDragonsMain();
    }

    private void CreateDragonsMain()
    {
        // Same gate as the jackpot: without "DragonsBar", nothing is created and EndDragons does
        // nothing.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DragonsBarName == "DragonsBar")
        {
            GameObject DragonsObj = (GameObject)GameObject.Instantiate(DragonsMainPre);
            DragonsObj.name = "Dragons";
            DragonsObj.transform.parent = this.transform;
            DragonsObj.transform.localPosition = new Vector3(0, 0, -1);
            DragonsObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            DragonsScp = DragonsObj.GetComponent<DragonsMain_pre>();

            if (DragonsScp != null)
            {
                DragonsScp.Init(this.gameObject);
            }
            else
            {
                Debuger.LogError("没有找到Dragons动画");
            }
        }
    }

    private void EndDragons()
    {
        if (DragonsScp != null)
        {
            if (m_DragonsCallBackObj != null)
            {
                m_DragonsCallBackObj.SendMessage(m_DragonsCallBackFun);
            }
            Destroy(DragonsScp.gameObject);
        }
    }

    private void initRespinSound()
    {
        // The respin clip is looked up once per instance and reused afterwards. It stays null if
        // the pack has no RespinTrigger clip.
        if (m_RespinAudio == null)
        {
            string MissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
            if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName, "RespinTrigger") != null)
            {
                m_RespinAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName, "RespinTrigger");
            }
        }
    }

    private void PlayRespinSound()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_RespinSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_RespinAudio, false);
        }
    }

    private void StopRespinSound()
    {
        if (m_RespinSource != null && m_RespinSource.isPlaying)
        {
            m_RespinSource.Stop();
        }
    }

    /// <summary>
    /// 进入respin
    /// </summary>
    public void F_PlayRespin(GameObject backObj, string backFun,bool IfSpin)
    {
        // The markers are created before the trigger sound starts, and the sound plays only when
        // the effect setting is on.
        m_IfSpin = IfSpin;
        m_RespinCallBackObj = backObj;
        m_RespinCallBackFun = backFun;
        CreateRespinMain();
        initRespinSound();
        PlayRespinSound();
    }

    private void CreateRespinMain()
    {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Respin != "0")
        {
            // V_Respin "0" means no extra effect. Otherwise the value, minus one, picks the
            // RespinMainPreEff entry, and the sleigh sound is scheduled 2 s later.
            GameObject EffObj = (GameObject)GameObject.Instantiate(RespinMainPreEff[int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_Respin) - 1]);
            EffObj.name = "wildAnimEff_";
            EffObj.transform.parent = this.transform;
            EffObj.transform.localPosition = Vector3.zero;
            EffObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            if (m_SantaSleighAudio == null)
            {
                string MissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
                m_SantaSleighAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName, "SantaSleigh");
            }
            m_IfEndDelay2 = true;
        }

        Dictionary<int, List<int>> AnimArr = new Dictionary<int, List<int>>();
      
        if (m_IfSpin)
        {
            // A spin-triggered respin announces itself with the Respin event "1" and takes its
            // positions from V_RespinAnim. Otherwise the mission's RespinAnim configuration is
            // used.
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.Respin, "1");
            AnimArr = m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinAnim;            
        }
        else
        {
            AnimArr = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinAnim;
        }
   

        // Keys are icon ids and values are lists of icon indices. Every index gets a marker
        // initialised with its key's icon id.
        foreach (int i in AnimArr.Keys)
        {
            foreach (int Index in AnimArr[i])
            {
                CreatRespinObj(Index, i, RespinMainPre);
            }
        }
        // Arms both once-guards, so FirstEndRespin and EndRespin each act only once for this
        // respin.
        m_OnceEnd = true;
        m_OnceEnd2 = true;

    }

    private void CreatRespinObj(int index, int icon, GameObject preObj)
    {
        if (!m_RespinObj.ContainsKey(index))
        {
            Vector3 PanelPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(index);
            GameObject wildObj = (GameObject)GameObject.Instantiate(preObj);
            wildObj.name = "wildAnim_" + index;
            wildObj.transform.parent = this.transform;
            wildObj.transform.localPosition = PanelPos;
            // The same z push-back as the wild objects when variable icon counts are configured. A
            // log line records the object's name.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumLow.Count > 0 || m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumHigh.Count > 0)
            {
                Debuger.Log("wildAnim_" + index);
                float z_size = 4f - m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconDList[index] * 0.001f - 0.2f;
                wildObj.transform.localPosition = new Vector3(wildObj.transform.localPosition.x, wildObj.transform.localPosition.y,
                    wildObj.transform.localPosition.z + z_size);
            }
            wildObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            RespinMain_pre RespinObj = wildObj.GetComponent<RespinMain_pre>();
            if (RespinObj != null)
            {
                RespinObj.Init(icon, this.gameObject);
            }

            m_RespinObj.Add(index, wildObj);
        }
        else
        {
            //增加三次机会
            foreach (int i in m_RespinObj.Keys)
            {
                // A repeated index restarts the animation on every existing marker, including ones
                // created earlier in the same loop.
                m_RespinObj[i].GetComponent<RespinMain_pre>().StartAdmin();
            }
        }
    }

    public void CleanAllRespin()
    {
        // Destroys all markers and releases both atlas tags. The Respin event "0" is sent even
        // when no markers existed.
        if (m_RespinObj.Count > 0)
        {
            foreach (KeyValuePair<int, GameObject> item in m_RespinObj)
            {
                Destroy(item.Value);
            }
            m_RespinObj.Clear();
            m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("lockWild", false);
            m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("Respin", false);
        }
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.Respin, "0");
    }

    private void FirstEndRespin()
    {
        if (m_OnceEnd2)
        {
            if(!m_IfSpin)
            { 
                // A configured respin copies its counts from the mission; a spin-triggered one
                // keeps the DB's values. The label shown matches the remaining count, 2 or 1; any
                // other count shows neither.
                m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinNum;
                m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinAll = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinAll;
            }
            m_OnceEnd2 = false;
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum == 2)
            {
               
                ReSpinLabObj1.SetActive(true);
            }
            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum == 1)
            {
               
                ReSpinLabObj2.SetActive(true);
            }
        }
    }

    private void EndRespin()
    {
        // Hides both labels, notifies the caller once and stops the trigger sound.
        if (m_OnceEnd)
        {
            ReSpinLabObj1.SetActive(false);
            ReSpinLabObj2.SetActive(false);
            m_OnceEnd = false;
            if (m_RespinCallBackObj != null)
            {
                m_RespinCallBackObj.SendMessage(m_RespinCallBackFun);
            }
            StopRespinSound();
        }
    }

    public void F_PlayHotSymbol(GameObject backObj, string backFun)
    {
        m_HotSymbolCallBackObj = backObj;
        m_HotSymbolCallBackFun = backFun;
        CreateHotSymbolMain();
    }

    private void CreateHotSymbolMain()
    {
        GameObject HotSymbolObj = (GameObject)GameObject.Instantiate(HotSymbolMainPre);
        HotSymbolObj.name = "HotSymbol";
        HotSymbolObj.transform.parent = this.transform;
        HotSymbolObj.transform.localPosition = new Vector3(0, 0, -1);
        HotSymbolObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        HotSymbolScp = HotSymbolObj.GetComponent<HotSymbolMain_pre>();

        if (HotSymbolScp != null)
        {
            HotSymbolScp.Init(this.gameObject);
        }
        else
        {
            Debuger.LogError("没有找到HotSymbol动画");
        }
    }

    /// <summary>
    /// EndHotSymbol, like EndPositionBonus, EndCompassWild, EndNtoNWild, EndReveal and EndWildProp,
    /// destroys the object stored by its Create method. It therefore expects that method to have
    /// run first.
    /// </summary>
    private void EndHotSymbol()
    {
        if (m_HotSymbolCallBackObj != null)
        {
            m_HotSymbolCallBackObj.SendMessage(m_HotSymbolCallBackFun);
        }
        Destroy(HotSymbolScp.gameObject);
    }

    public void F_PlayPositionBonus(GameObject backObj, string backFun)
    {
        m_PositionBonusCallBackObj = backObj;
        m_PositionBonusCallBackFun = backFun;
        CreatePositionBonusMain();
    }

    private void CreatePositionBonusMain()
    {
        GameObject PositionBonusObj = (GameObject)GameObject.Instantiate(PositionBonusMainPre);
        PositionBonusObj.name = "PositionBonus";
        PositionBonusObj.transform.parent = this.transform;
        PositionBonusObj.transform.localPosition = new Vector3(0, 0, -1);
        PositionBonusObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        PositionBonusScp = PositionBonusObj.GetComponent<PositionBonusMain_pre>();

        if (PositionBonusScp != null)
        {
            PositionBonusScp.Init(this.gameObject);
        }
        else
        {
            Debuger.LogError("没有找到PositionBonus动画");
        }
    }

    private void EndPositionBonus()
    {
        if (m_PositionBonusCallBackObj != null)
        {
            m_PositionBonusCallBackObj.SendMessage(m_PositionBonusCallBackFun);
        }
        Destroy(PositionBonusScp.gameObject);
    }

    public void F_PlayCompassWild(GameObject backObj, string backFun)
    {
        m_CompassWildCallBackObj = backObj;
        m_CompassWildCallBackFun = backFun;
        CreateCompassWildMain();
    }

    private void CreateCompassWildMain()
    {
        GameObject CompassWildObj = (GameObject)GameObject.Instantiate(CompassWildMainPre);
        CompassWildObj.name = "CompassWild";
        CompassWildObj.transform.parent = this.transform;
        CompassWildObj.transform.localPosition = new Vector3(0, 0, -1);
        CompassWildObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        CompassWildScp = CompassWildObj.GetComponent<CompassWildMain_pre>();

        if (CompassWildScp != null)
        {
            CompassWildScp.Init(this.gameObject);
        }
        else
        {
            Debuger.LogError("没有找到CompassWild动画");
        }
    }

    private void EndCompassWild()
    {
        if (m_CompassWildCallBackObj != null)
        {
            m_CompassWildCallBackObj.SendMessage(m_CompassWildCallBackFun);
        }
        Destroy(CompassWildScp.gameObject);
    }

    public void F_PlayNtoNWild(GameObject backObj, string backFun)
    {
        m_NtoNWildCallBackObj = backObj;
        m_NtoNWildCallBackFun = backFun;
        CreateNtoNWildMain();
    }

    private void CreateNtoNWildMain()
    {
        GameObject NtoNWildObj = (GameObject)GameObject.Instantiate(NtoNWildMainPre);
        NtoNWildObj.name = "NtoNWild";
        NtoNWildObj.transform.parent = this.transform;
        NtoNWildObj.transform.localPosition = new Vector3(0, 0, -1);
        NtoNWildObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        NtoNWildScp = NtoNWildObj.GetComponent<NtoNWildMain_pre>();

        if (NtoNWildScp != null)
        {
            NtoNWildScp.Init(this.gameObject);
        }
        else
        {
            Debuger.LogError("没有找到NtoNWild动画");
        }
    }

    private void EndNtoNWild()
    {
        if (m_NtoNWildCallBackObj != null)
        {
            m_NtoNWildCallBackObj.SendMessage(m_NtoNWildCallBackFun);
        }
        Destroy(NtoNWildScp.gameObject);
    }

    //===
    public void F_CreateIconWildMain(GameObject backObj, string backFun)
    {
        m_IconWildCallBackObj = backObj;
        m_IconWildCallBackFun = backFun;
        CreateIconWildMain();
    }

    private void CreateIconWildMain()
    {
        GameObject IconWildObj = (GameObject)GameObject.Instantiate(IconWildMainPre);
        IconWildObj.name = "IconWild";
        IconWildObj.transform.parent = this.transform;
        IconWildObj.transform.localPosition = new Vector3(0, 0, -1);
        IconWildObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        IconWildScp = IconWildObj.GetComponent<IconWildMain_pre>();

        if (IconWildScp != null)
        {
            IconWildScp.Init(this.gameObject);
        }
        else
        {
            Debuger.LogError("没有找到IconWild动画");
        }
    }

    /// <summary>
    /// Unlike most End methods, this one leaves the object alive. CleanIconWild destroys it at the
    /// next StartSpin and releases the IconWild atlas entries.
    /// </summary>
    private void EndIconWild()
    {
        if (m_IconWildCallBackObj != null)
        {
            m_IconWildCallBackObj.SendMessage(m_IconWildCallBackFun);
        }
    }

    private void CleanIconWild()
    {
        if (IconWildScp != null)
        {
            Destroy(IconWildScp.gameObject);
            m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("IconWild", false);
        }
    }
    //===
    public void F_CreateBigRankWildMain(GameObject backObj, string backFun)
    {
        m_BigRankWildCallBackObj = backObj;
        m_BigRankWildCallBackFun = backFun;
        CreateBigRankWildMain();
    }

    private void CreateBigRankWildMain()
    {
        GameObject BigRankWildObj = (GameObject)GameObject.Instantiate(BigRankWildMainPre);
        BigRankWildObj.name = "BigRankWild";
        BigRankWildObj.transform.parent = this.transform;
        BigRankWildObj.transform.localPosition = new Vector3(0, 0, -1);
        BigRankWildObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        BigRankWildScp = BigRankWildObj.GetComponent<BigRankWildMain_pre>();

        if (BigRankWildScp != null)
        {
            // The big rank wild script also receives V_BigRankWild. As with IconWild, the object
            // remains until CleanBigRankWild runs at StartSpin.
            BigRankWildScp.Init(this.gameObject, m_ControlMgr.m_DBMgr.m_slotsDB.V_BigRankWild);
        }
        else
        {
            Debuger.LogError("没有找到BigRankWild动画");
        }
    }

    private void EndBigRankWild()
    {
        if (m_BigRankWildCallBackObj != null)
        {
            m_BigRankWildCallBackObj.SendMessage(m_BigRankWildCallBackFun);
        }
    }

    private void CleanBigRankWild()
    {
        if (BigRankWildScp != null)
        {
            Destroy(BigRankWildScp.gameObject);
            m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("BigRankWild", false);
        }
    }

    public void F_PlayReveal(GameObject backObj, string backFun)
    {
        m_RevealCallBackObj = backObj;
        m_RevealCallBackFun = backFun;
        CreateRevealMain();
    }

    private void CreateRevealMain()
    {
        GameObject RevealObj = (GameObject)GameObject.Instantiate(RevealMainPre);
        RevealObj.name = "Reveal";
        RevealObj.transform.parent = this.transform;
        RevealObj.transform.localPosition = new Vector3(0, 0, -1);
        RevealObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        RevealScp = RevealObj.GetComponent<RevealMain_pre>();

        if (RevealScp != null)
        {
            RevealScp.Init(this.gameObject);
        }
        else
        {
            Debuger.LogError("没有找到JackPot动画");
        }
    }

    private void EndReveal()
    {
        if (m_RevealCallBackObj != null)
        {
            m_RevealCallBackObj.SendMessage(m_RevealCallBackFun);
        }
        Destroy(RevealScp.gameObject);
    }

    public void F_PlayWildProp(GameObject backObj, string backFun)
    {
        m_WildPropCallBackObj = backObj;
        m_WildPropCallBackFun = backFun;
        CreateWildPropMain();
    }

    private void CreateWildPropMain()
    {
        GameObject WildPropObj = (GameObject)GameObject.Instantiate(WildPropMainPre);
        WildPropObj.name = "WildProp";
        WildPropObj.transform.parent = this.transform;
        WildPropObj.transform.localPosition = new Vector3(0, 0, -1);
        WildPropObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        WildPropScp = WildPropObj.GetComponent<WildPropMain_pre>();

        if (WildPropScp != null)
        {
            WildPropScp.Init(this.gameObject);
        }
        else
        {
            Debuger.LogError("没有找到JackPot动画");
        }
    }

    private void EndWildProp()
    {
        if (m_WildPropCallBackObj != null)
        {
            m_WildPropCallBackObj.SendMessage(m_WildPropCallBackFun);
        }
        Destroy(WildPropScp.gameObject);
    }

    public void F_PlayMiddleBigIcon(GameObject backObj, string backFun)
    {
        m_MiddleBigIconCallBackObj = backObj;
        m_MiddleBigIconCallBackFun = backFun;
        CreateMiddleBigIconMain();
    }

    private void CreateMiddleBigIconMain()
    {
        GameObject MiddleBigIconObj = (GameObject)GameObject.Instantiate(MiddleBigIconMainPre);
        MiddleBigIconObj.name = "MiddleBigIcon";
        MiddleBigIconObj.transform.parent = this.transform;
        MiddleBigIconObj.transform.localPosition = new Vector3(0, 0, -1);
        MiddleBigIconObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        MiddleBigIconScp = MiddleBigIconObj.GetComponent<MiddleBigIconMain_pre>();

        if (MiddleBigIconScp != null)
        {
            MiddleBigIconScp.Init(this.gameObject);
        }
        else
        {
            Debuger.LogError("没有找到JackPot动画");
        }
    }

    /// <summary>
    /// First phase of the middle big icon. It notifies the caller and, when no follow-up event is
    /// configured, only hides the object, which F_PlayMiddleBigIconEff then destroys.
    /// </summary>
    private void EndMiddleBigIcon()
    {
        if (m_MiddleBigIconCallBackObj != null)
        {
            m_MiddleBigIconCallBackObj.SendMessage(m_MiddleBigIconCallBackFun);
        }
        if (!m_ControlMgr.m_DBMgr.m_slotsDB.V_IfMiddleBigIconEvent)
        {
            MiddleBigIconScp.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Without the event flag, the caller is notified at once and the hidden object is destroyed.
    /// With the flag, the effect starts and the callback is kept until EndMiddleBigIconEff. Either
    /// way MiddleBigIconScp must already exist.
    /// </summary>
    public void F_PlayMiddleBigIconEff(GameObject backObj, string backFun)
    {
        if (!m_ControlMgr.m_DBMgr.m_slotsDB.V_IfMiddleBigIconEvent)
        {
            if (backObj != null)
            {
                backObj.SendMessage(backFun);
            }
            Destroy(MiddleBigIconScp.gameObject);
        }
        else
        {
            MiddleBigIconScp.StartEff();
            m_MiddleBigIconEventCallBackObj = backObj;
            m_MiddleBigIconEventCallBackFun = backFun;
        }
    }

    /// <summary>
    /// Final phase: notifies the event caller, destroys the object and releases the MiddleBig atlas
    /// entries.
    /// </summary>
    private void EndMiddleBigIconEff()
    {
        if (m_MiddleBigIconEventCallBackObj != null)
        {
            m_MiddleBigIconEventCallBackObj.SendMessage(m_MiddleBigIconEventCallBackFun);
        }
        Destroy(MiddleBigIconScp.gameObject);
        m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("MiddleBig", false);
    }


    public void F_PlayFreeSpinAniAnim()
    {
        CreateFreeSpinAniAnim();
    }

    public void F_DesFreeSpinAniAnim()
    {
        CleanAllFreeSpinAniObj();
    }

    private void CreateFreeSpinAniAnim()
    {
        safeUseDB();
        // V_FreeSpinAniPos is a comma-separated list of icon indices, and each entry is parsed and
        // given one animation.
        string[] PosArr = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAniPos.Split(',');
        for (int i = 0; i < PosArr.Length; i++)
        {
            CreateFreeSpinAniObj(int.Parse(PosArr[i]));
        }
    }

    /// <summary>
    /// 创建动画
    /// </summary>
    private void CreateFreeSpinAniObj(int pos)
    {
        int rowNum = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetRowNum(pos);
        int FirstStart = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetExitsBigIconStartByRow(rowNum);
        GameObject FreeSpinAniObj = null;
        // If the row has a big-icon start (FirstStart above -1), the second prefab is used. All
        // animations sit at the panel origin, and the script receives position, row and start.
        if (FirstStart > -1)
        {
            FreeSpinAniObj = (GameObject)GameObject.Instantiate(FreeSpinAniAnim_pre2);
        }
        else
        {
            FreeSpinAniObj = (GameObject)GameObject.Instantiate(FreeSpinAniAnim_pre);
        }
        FreeSpinAniObj.name = "FreeSpinAni" + pos;
        FreeSpinAniObj.transform.parent = this.transform;
        FreeSpinAniObj.transform.localPosition = new Vector3(0, 0, -2f);
        FreeSpinAniObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);


        FreeSpinAniAnim_pre scp = FreeSpinAniObj.GetComponent<FreeSpinAniAnim_pre>();
        if (scp != null)
        {
            scp.F_Init(pos, rowNum, FirstStart);

        }
        else
        {
            Debuger.LogError("没有找到FreeSpinAni动画");
        }
        freeSpinAniList.Add(FreeSpinAniObj);
    }

    //删除动画
    private void CleanAllFreeSpinAniObj()
    {
        // Destroys every animation and releases the FreeSpinAni atlas entries. StartSpin and
        // F_DesFreeSpinAniAnim both call it.
        if (freeSpinAniList.Count > 0)
        {
            for (int i = 0; i < freeSpinAniList.Count; i++)
            {
                Destroy(freeSpinAniList[i]);
            }
            freeSpinAniList.Clear();
            m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("FreeSpinAni", false);
        }
    }

    private void PlayLockWildEffNew()
    {
        // The clip is looked up in the mission pack on every call and played as a new one-shot, so
        // many wilds spawned together each add a sound.
        string CircleAminName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(CircleAminName, "LockWildEff") != null)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(CircleAminName, "LockWildEff"), false);
        }
    }

    #endregion
}
