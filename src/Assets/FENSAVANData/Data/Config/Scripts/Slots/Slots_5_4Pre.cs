/*
 * Drives a five-row slot display in which each row holder, Row_1 to Row_5, carries Slots_Row5_4Pre
 * strips of four icons each. Icons are addressed by a shared index 0–19, read row by row. Update
 * starts the rows rolling one by one on a short timer. When the slotsResultOk event arrives,
 * StopRollRow stops the rows in sequence: RowStartEnd re-enters it and advances m_RecvCount, and
 * each row's stop mode comes from the respin, clone and bonus/scatter speed-up rules. RowInEnd
 * counts landed rows, creates clones and fresh strips, and flags the end so that Update raises
 * SpinEnd; the counts, flags, clone objects, animation objects and cached sounds are fields shared
 * by all these steps.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 出Slots图像
/// </summary>
public class Slots_5_4Pre : ViewBase, EventHandler
{
    //-------输出图像--------------
    //出图模板
    public GameObject RowImgPreObj;
    //图标奖励管理
    public SlotsRewardMgr SlotsReward;
    
    //行1
    public Transform Row_1;
    //行2
    public Transform Row_2;
    //行3
    public Transform Row_3;
    //行4
    public Transform Row_4;
    //行5
    public Transform Row_5;

    /// <summary>
    /// Read only in the scatter sound threshold of StopRollRow case 3 and in the landed-row check
    /// of RowInEnd. Every loop that walks the rows uses a literal 5, so changing this value alone
    /// does not change how many rows are started or stopped.
    /// </summary>
    public int RowCount = 5;
    /// <summary>
    /// Used as the stride that turns a row and slot into the shared index (row * IconInRowCount +
    /// slot) and as a one-row look-ahead in the scatter thresholds. GetRowBySlotsIconIndex, the
    /// respin checks and the clone hiding in RowInEnd all assume four icons per row, whatever this
    /// holds.
    /// </summary>
    public int IconInRowCount = 4;

    //clone的物体
    public GameObject SlotClone;
    
    //管理所有的clone物体
    private List<Slots_Clone> m_CloneScr = new List<Slots_Clone>();

    /// <summary>
    /// Index of the next row to start rolling. Update starts that row and then advances the index
    /// once per delay tick, wrapping it back to 0 after the fifth row.
    /// </summary>
    private int m_StartRow = 0;
    /// <summary>
    /// Number of row stops requested in the current spin, which StopRollRow switches on: 0 to 4
    /// stop Row_1 to Row_5 and 5 runs the end step. RowStartEnd increments it before each call
    /// after the first, and it is set back to 0 only when SpinEnd is raised, either in Update or in
    /// the IconStopChangeClone handler.
    /// </summary>
    private int m_RecvCount = 0;

    private Slots_Row5_4Pre m_RowPre_1;
    /// <summary>
    /// Set by RowInEnd once every row has landed and consumed by Update on its next call. Update
    /// then stops the speed-up loop sound and, unless a fifth-row clone is pending, resets
    /// m_RecvCount and raises SpinEnd.
    /// </summary>
    private bool m_IsSendEndMsg = false;
    /// <summary>
    /// Handshake between the start timer and the row starter. The m_IfWait block in Update sets it
    /// when m_WaitGo passes m_DelayTime, and the same Update call clears it after starting exactly
    /// one row.
    /// </summary>
    private bool m_IsStartRollRow = false;
    /// <summary>
    /// Set once after the resting strips built in Start have waited m_DelayTime. Update raises a
    /// single SpinEnd for it and clears it, so nothing else fires it again.
    /// </summary>
    private bool m_IsFirstOk = false;
    //当余额不足本次所需的时候
    private bool m_IsMoneyNotSpin = false;

    //小时级剩余时间
    private bool m_IfWait = false;
    //是否第一次进入游戏
    private bool m_IfFirst = false;

    /// <summary>
    /// Seconds between the starts of consecutive rows, and also the wait before the first SpinEnd
    /// after Start. At 0.05 the five rows start roughly 0.05 s, 0.10 s and so on up to 0.25 s after
    /// StartRun. The timer only advances once per frame, so long frames stretch the gaps.
    /// </summary>
    private float m_DelayTime = .05f;
    //出图计时器
    private float m_WaitGo = 0;
    //第一次载入静止图的计时器
    private float m_FirstGo = 0;

    //判断跳行的状态
    private int m_bounsGOing = 0;
    /// <summary>
    /// Together with m_bounsGOing, this counts landed rows that held at least one icon of the kind,
    /// not icons. All three progress counters here are zeroed only by CleanAllBounsScatterValue,
    /// not by initScatterBonusCount.
    /// </summary>
    private int m_scatterGOing = 0;
    /// <summary>
    /// Running total of scatter icons in the landed rows, fed only while V_SpeedScattarNum is set
    /// and compared against that value parsed as an integer. For example, rows holding 1 and then 2
    /// scatters bring it to 3.
    /// </summary>
    private int m_scatterNumGOing = 0;
    /// <summary>
    /// First argument of each strip's F_RecvEnd in modes 1 and 2. It also decides whether Row_3 to
    /// Row_5 stop with the delay option when they hold bonus or scatter icons. StopRollRow sets it
    /// once enough bonus or scatter rows have landed and clears it when the target is reached;
    /// initScatterBonusCount clears it for each new result.
    /// </summary>
    private bool m_ifStartBounsScatterEvent = false;
    /// <summary>
    /// Starts the retroactive bonus animations for earlier rows, and the matching sound switch, at
    /// most once per result. It is cleared only by initScatterBonusCount.
    /// </summary>
    private bool m_ifStartBounsEvent = false;
    /// <summary>
    /// The scatter counterpart of m_ifStartBounsEvent, set when the scatter speed-up starts. In the
    /// V_SpeedUpSoundName mode it also marks that unfinished scatter animations may be removed.
    /// </summary>
    private bool m_ifStartScatterEvent = false;
    /// <summary>
    /// One-shot guard so that the first landed bonus row switches a strip's speed sound only once
    /// per result.
    /// </summary>
    private bool m_ifStartBounsSoundEvent = false;
    /// <summary>
    /// One-shot guard for the first scatter sound switch. With V_SpeedScattarNum set, Row_4's stop
    /// also requires the total plus two rows of look-ahead to reach the target.
    /// </summary>
    private bool m_ifStartScatterSoundEvent = false;
    /// <summary>
    /// Second one-shot scatter sound guard, used only with V_SpeedScattarNum set, for the stop at
    /// which a second scatter row has landed.
    /// </summary>
    private bool m_ifStartScatterSoundEvent2 = false;
    /// <summary>
    /// Guards the StartBeforeBounsScatterAnim call made when a third scatter row has landed but the
    /// V_SpeedScattarNum total is still short, so that animation happens once per result.
    /// </summary>
    private bool m_ifStartScatterAdminEvent = false;
    /// <summary>
    /// Records that the bonus speed-up has reached its end, after a third bonus row. The
    /// V_SpeedUpSoundName mode reads it so that it stops re-arming m_ifStartBounsScatterEvent.
    /// </summary>
    private bool m_ifEndBounsSoundEvent = false;
    /// <summary>
    /// Records that the scatter target was reached. In the V_SpeedUpSoundName mode, scatter
    /// animations are no longer removed once it is set.
    /// </summary>
    private bool m_ifEndScatterSoundEvent = false;
    //行的bonus个数
    private List<int> m_bonusList = new List<int>();
    //行的scatter个数
    private List<int> m_scatterList = new List<int>();
    /// <summary>
    /// Shared indices (0–19) of every scatter icon in the result, in row-major scan order. The
    /// first-scatter and second-scatter animations read entries 0 and 1 only after one or two
    /// scatter rows have landed, so those entries exist whenever they are read.
    /// </summary>
    private List<int> m_scatterPos = new List<int>();

    //跳行的音效
    public AudioClip SpeedSoundDelayDef;
    //跳行的停止音效
    public AudioClip SpeedSoundStopDef;
    /// <summary>
    /// Looping speed-up clip, either the mission's SpcSpeedUp or the inspector default. The source
    /// playing it is kept so that StopBonusScatterEff can end the loop and a replay can stop the
    /// old source first.
    /// </summary>
    private AudioClip m_BonusScatterDelayAudio;
    private AudioSource m_BonusScatterDelaySource;
    /// <summary>
    /// Clip used for the single-row stop sound, either the mission's SpcStop or SpeedSoundStopDef.
    /// The last source playing it is kept so that a replay can cut it short.
    /// </summary>
    private AudioClip m_NewSpeedAudio;
    private AudioSource m_NewSpeedSource;
    
    //clone停止的时候先停row_4，然后再进行克隆
    private bool m_CloneDelayStop = false;
    //clone后到下一行就需要改图
    private bool m_CloneChangeIcon = false;
    //clone时停的ID
    private int m_CloneChangeIconID = 0;
    //clone的时候从第5行到第4行停
    private bool m_Clone5To4 = false;

    //clone相关参数
    private int m_CloneHide = 0;

    //延迟删除clone
    private bool m_CleanAllCloneObjDelay = false;
    //delay的计时器
    private float m_CloneDelayGo = 0;
    //delay时间
    private float m_CloneDelayTime = .5f;
    //是否在clone停止之后还有时间停止
    private bool m_AfterClone = false;
    
    /// <summary>
    /// Set when a third scatter row lands during Row_4's stop while the V_SpeedScattarNum total is
    /// still short. Row_5's stop then skips a second sound switch for the same condition. It is
    /// cleared with the other counters in CleanAllBounsScatterValue.
    /// </summary>
    private bool m_SpeedFiveSound2 = false;


    //克隆途中的图标不是永久替换
    //--------------------------------------------------------------------

    //锁定wild的音效
    private AudioClip m_LockWildAudio;
    //变大wild的音效
    private AudioClip m_FreeSpinWildAudio;

    //respin音效
    private AudioClip m_RespinAudio;
    //前面几行符合条件就触发respin，只会触发一次
    private bool m_RespinRow2 = false;
    /// <summary>
    /// m_RespinRow2 to m_RespinRow5 are set the first time their row lands with all four icons
    /// among codes 8, 9 and 11, and all four are cleared when V_RespinNum is 2. While a flag is
    /// set, a full row stops in mode 1 without the respin animation.
    /// </summary>
    private bool m_RespinRow3 = false;
    private bool m_RespinRow4 = false;
    private bool m_RespinRow5 = false;

    //当出现next节目的信号后面越过stop的时候就不需要停顿了，直接到stop
    private bool m_IfSpinStop = false;

    //动画预设
    public GameObject speedUpAnim_pre;
    //第一个动画
    public GameObject FirstSpeedUpAnim_pre;
    /// <summary>
    /// The first-scatter and second-scatter animations are each allowed once per result.
    /// initScatterBonusCount sets both flags to true, and the scatter checks in StopRollRow clear
    /// them when the animation is placed.
    /// </summary>
    private bool m_ifFirstAnim;
    private bool m_ifSecondAnim;

    //动画的var管理
    private List<GameObject> BonusspeedUpList = new List<GameObject>();
    /// <summary>
    /// Speed-up objects made by CreateFreeSpinAniObj are split by kind, so that
    /// CleanAllScatterSpeedUpObj can drop the scatter ones alone while CleanAllSpeedUpObj drops
    /// both kinds.
    /// </summary>
    private List<GameObject> ScatterspeedUpList = new List<GameObject>();

    /// <summary>
    /// Counts the rows whose in-animation has finished, via RowInEnd. Once it reaches RowCount and
    /// all five stops have been requested, the end of the spin is flagged and the counter goes back
    /// to 0.
    /// </summary>
    private int m_StopRowNum = 0;//每次停比较5行的情况下行数对应的数量一样


    /// <summary>
    /// 初始化respin音效
    /// </summary>
    private void initRespinSound()
    {
        // Loaded only while the field is still null, so repeated calls keep the first clip found.
        // If the mission pack has no RespinTrigger clip, the field stays null. The lookup runs
        // twice when the clip is found: once to test and once to store.
        if (m_RespinAudio == null)
        {
            // Every clip in this class is looked up by mission name plus clip name in the current
            // mission's resource pack.
            string missionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
            string audioName = "RespinTrigger";
            if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, audioName) != null)
            {
                m_RespinAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, audioName);
            }
        }
    }

    /// <summary>
    /// 播放respin音效
    /// </summary>
    private void PlayRespinSound()
    {
        // A V_Effect value of 0 turns sound effects off. Every play and stop helper in this class
        // checks it before touching audio.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_RespinAudio, false);
        }
    }

    void Start()
    {
        // Subscribes HandleEventMsg to the result, stop, icon-animation, clone and icon-change
        // events. This includes SpinEnd, which this class also raises itself from Update.
        RegisterEventHandle(EM_GAMEEVENT.slotsResultOk, this);
        RegisterEventHandle(EM_GAMEEVENT.StartPlayIconAnim, this);
        RegisterEventHandle(EM_GAMEEVENT.EndPlayIconAnim, this);
        RegisterEventHandle(EM_GAMEEVENT.EndFreeSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.SpinEnd, this);
        RegisterEventHandle(EM_GAMEEVENT.IconStopChangeClone, this);
        RegisterEventHandle(EM_GAMEEVENT.StartClone, this);
        RegisterEventHandle(EM_GAMEEVENT.ChangeIconPic, this);
        RegisterEventHandle(EM_GAMEEVENT.ChangeIconPicAlpha, this);
        RegisterEventHandle(EM_GAMEEVENT.PropWildAnim, this);
        RegisterEventHandle(EM_GAMEEVENT.SpinStop, this);
        // Builds the resting strips in all five rows and arms the one-off SpinEnd that Update
        // raises after m_DelayTime.
        initAllRow();
        // The speed-up sounds are loaded when either an animation name or a sound name is set.
        // This is the same condition under which StopRollRow runs the bonus/scatter bookkeeping.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != "" || m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpSoundName != "")//Bonus Scatter加速音效
        {
            initSoundEff();
            initNewSpeedSoundEff();
        }
        
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_LockWildSound != "")//LockWild音效
        {
            InitLockWildSoundEff();
        }
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreespinWildSound != "")//FreeSpinWild音效
        {
            InitFreeSpinWildSoundEff();
        }
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Respin != "")
        {
            initRespinSound();
        }
    }

    /// <summary>
    /// 开始Spin游戏图像
    /// </summary>
    public void StartSpin()
    {
        // Rows do not move within this call. StartRun only shows all icons and arms the timer, and
        // Update then starts one row per delay tick.
        StartRun();
        if(m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName!= "")
        {
            // For these two reward styles, the SpinEnd handler leaves the speed-up animations in
            // place while rewards play. They are removed here, at the start of the next spin,
            // instead.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle == EM_RewardStyle.goldAndSpecial || m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle == EM_RewardStyle.SpecialReward)//播放奖励的时候要删除所有加速动画
            {
                F_DesSpeedUpAnim();
            }
        }
    }


    /// <summary>
    /// 收到信息
    /// </summary>
    /// <param name="EventId"></param>
    /// <param name="Parameter1"></param>
    /// <param name="Parameter2"></param>
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.slotsResultOk)
        {
            // A new result clears any earlier SpinStop, so the rows use their normal stop modes
            // again.
            m_IfSpinStop = false;

            //余额不足就直接停止
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NotEnoughMoney == true)
            {
                // With too little balance, every row is stopped at once in mode 0.
                // m_IsMoneyNotSpin then keeps RowStartEnd from chaining further stops; it still
                // counts them, so RowInEnd can end the spin.
                m_IsMoneyNotSpin = true;
                StopAllRowRun();
            }
            else
            {
                m_IsMoneyNotSpin = false;

                // When a middle big icon is configured and queued, the stop chain waits until
                // SlotsReward calls back. The callback is passed as this GameObject plus the
                // method name MiddleBigIconShowEnd as a string, so renaming that method breaks the
                // link. Otherwise the rows start stopping immediately.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_MiddleBigIcon != string.Empty)//播放中心大图标
                {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_MiddleBigIconListCount > 0)
                    {
                        SlotsReward.F_PlayMiddleBigIcon(gameObject, "MiddleBigIconShowEnd");
                    }
                    else
                    {
                        StopRowRunCommon();
                    }
                }
                else
                {
                    StopRowRunCommon();
                }
            }
        }
        //判断结果相关表现
        else if (EventId == EM_GAMEEVENT.SpinStop)//结果已经计算完毕，直接停在结果上
        {
            // From here on, StopRollRow stops every remaining row in mode 3, and the end step
            // returns early. The end step or the next result clears this flag again.
            m_IfSpinStop = true;
            StopBonusScatterEff();
        }
        else if (EventId == EM_GAMEEVENT.PropWildAnim)//道具切换图标
        {
            // Parameter1 is the times index and Parameter2 the shared icon index; a times index of
            // 0 does nothing. int.Parse throws on text that is not a whole number, as in the other
            // branches.
            if (int.Parse(Parameter1) != 0)
            {
                PropWildAnim(int.Parse(Parameter1), int.Parse(Parameter2));
            }
        }

        //对图标开始播放动画统一处理
        else if (EventId == EM_GAMEEVENT.StartPlayIconAnim)//开始播放图标效果
        {
            // Parameter1 is a shared icon index (0–19) whose icon is hidden while its animation
            // plays. EndPlayIconAnim shows every row's icons again, not just that one.
            HideIcon(int.Parse(Parameter1));
        }
        else if (EventId == EM_GAMEEVENT.EndPlayIconAnim)//结束播放图标效果
        {
            ShowIcon();
        }
        else if (EventId == EM_GAMEEVENT.EndFreeSpin || EventId == EM_GAMEEVENT.SpinEnd)//freespin结束开始触发加速Spin
        {
            // Progress counters are reset after each spin or free-spin run, so the next result
            // counts from zero. The speed-up objects go too, except for the two reward styles that
            // StartSpin cleans up.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != "")
            {
                CleanAllBounsScatterValue();
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle != EM_RewardStyle.goldAndSpecial && m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle != EM_RewardStyle.SpecialReward)//播放奖励的时候要删除所有加速动画
                {
                    F_DesSpeedUpAnim();
                }
            }
            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpSoundName != "")
            {
                CleanAllBounsScatterValue();
            }
        }
        //图标替换克隆相关
        //----------------------------------------------------------
        else if (EventId == EM_GAMEEVENT.IconStopChangeClone)
        {
            // The id the clone settles on is stored before either branch, so the row stop that
            // follows can use it.
            m_CloneChangeIconID = int.Parse(Parameter1);
            // A fifth-row clone ends the spin here rather than in Update. RowStartEnd advances the
            // count first; then Row_4's strips get the stored id through F_RealEndChangeIcon,
            // m_RecvCount returns to 0 and SpinEnd is raised.
            if (m_Clone5To4)
            {
                RowStartEnd();
                StopRow_4Run();
                m_RecvCount = 0;
                m_Clone5To4 = false;
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinEnd, null, null);
            }
            else
            {
                // Otherwise, the next mode 1 or mode 2 stop consumes both flags on its first
                // strip. That strip's icon is changed to the stored id, and the strip is stopped
                // with F_RecvEnd(false, false, false), overriding the respin and delay choices.
                m_AfterClone = true;
                m_CloneChangeIcon = true;
                RowStartEnd();
            }
        }
        else if (EventId == EM_GAMEEVENT.StartClone)//开始克隆
        {
            // Rebuilds the per-row bonus and scatter counts and the scatter positions from the
            // current result. Unlike initScatterBonusCount, it leaves every event flag and the
            // once-per-result animation flags as they are.
            initClone();
        }
        else if (EventId == EM_GAMEEVENT.ChangeIconPic)//改变图标的图
        {
            // Parameter1 is the shared icon index and Parameter2 the new icon value. The alpha
            // variant below takes the same pair.
            ChangeIcon(int.Parse(Parameter1), int.Parse(Parameter2));
        }
        else if (EventId == EM_GAMEEVENT.ChangeIconPicAlpha)
        {
            ChangeIconAlpha(int.Parse(Parameter1), int.Parse(Parameter2));
        }
        //----------------------------------------------------------
    }

    // Update is called once per frame
    void Update()
    {
        // Staggered row start: whenever the timer passes m_DelayTime, a row-start request is
        // raised, and the block further down in this same call services it.
        if (m_IfWait == true)
        {
            m_WaitGo += Time.deltaTime;

            if (m_WaitGo >= m_DelayTime)
            {
                m_WaitGo = 0;
                m_IsStartRollRow = true;
            }
        }
        // One-off timer armed by initAllRow. It clears its own flag when it fires, so the first
        // SpinEnd is sent only once.
        if (m_IfFirst == true)
        {
            m_FirstGo += Time.deltaTime;
            if (m_FirstGo >= m_DelayTime)
            {
                m_FirstGo = 0;
                m_IfFirst = false;
                m_IsFirstOk = true;
            }
        }
        // Clone objects are destroyed once more than m_CloneDelayTime (0.5 s) has passed since the
        // end step flagged them. They therefore stay on screen while the last row settles.
        if (m_CleanAllCloneObjDelay == true)
        {
            m_CloneDelayGo += Time.deltaTime;
            if (m_CloneDelayGo > m_CloneDelayTime)//比这一行停止时间过去一段时间了再清除clone
            {
                m_CloneDelayGo = 0;
                m_CleanAllCloneObjDelay = false;
                CleanAllCloneObj();
            }
        }

        // Deferred end of spin. When m_Clone5To4 is set, raising SpinEnd and resetting m_RecvCount
        // are left to the IconStopChangeClone handler.
        if (m_IsSendEndMsg == true)
        {
            m_IsSendEndMsg = false;
            StopBonusScatterEff();
            if (m_Clone5To4 == false)
            {
                m_RecvCount = 0;
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinEnd, null, null);
            }
        }
        // Raises the single SpinEnd that follows the initial strip build in Start.
        if (m_IsFirstOk == true)//startenginFinish
        {
            m_IsFirstOk = false;
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinEnd, null, null);
        }
        // m_StartRow picks the row to start. After the fifth start, both the counter and the wait
        // timer are switched off, so no row starts twice in one spin.
        if (m_IsStartRollRow == true)//开始每一行的动画
        {
            m_IsStartRollRow = false;
            StartRollRow();
            m_StartRow++;
            if (m_StartRow == 5)
            {
                m_IfWait = false;
                m_StartRow = 0;
            }
        }
    }

    /// <summary>
    /// 播放中心大图标结束
    /// </summary>
    private void MiddleBigIconShowEnd()
    {
        // Resumes the same stop path the result handler takes when no middle icon is shown.
        StopRowRunCommon();
    }


    #region 初始化行图片，在行进去后创建新图
    /// <summary>
    /// 初始化bonus和scatter个数
    /// </summary>
    private void initScatterBonusCount()
    {
        // Clears every once-per-result event flag and rebuilds the per-row counts from the new
        // result. The running progress counters are left alone; CleanAllBounsScatterValue resets
        // those at SpinEnd or EndFreeSpin.
        m_ifStartBounsScatterEvent = false;
        m_ifStartBounsEvent = false;
        m_ifStartScatterEvent = false;
        m_ifStartBounsSoundEvent = false;
        m_ifStartScatterSoundEvent = false;
        m_ifStartScatterSoundEvent2 = false;
        m_ifStartScatterAdminEvent = false;
        m_ifEndBounsSoundEvent = false;
        m_ifEndScatterSoundEvent = false;
        m_bonusList.Clear();
        m_scatterList.Clear();
        m_scatterPos.Clear();
        m_ifFirstAnim = true;
        m_ifSecondAnim = true;
        //5行
        for (int i = 0; i < 5; i++)
        {
            // Each row gets one entry in both lists before its icons are scanned, so index 0–4
            // always exists in both lists after this call.
            m_bonusList.Add(0);
            m_scatterList.Add(0);
            for (int j = 0; j < IconInRowCount; j++)
            {
                // The shared index is row * IconInRowCount + slot, so with four per row, row 2
                // slot 3 is index 11. Codes 12 and 17 count toward m_bonusList and code 13 toward
                // m_scatterList, and scatter positions are appended in scan order.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(i * IconInRowCount + j) == 12 
                    || m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(i * IconInRowCount + j) == 17)
                {
                    m_bonusList[i]++;
                }
                if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(i * IconInRowCount + j) == 13)
                {
                    m_scatterList[i]++;
                    m_scatterPos.Add(i * IconInRowCount + j);
                }
            }
        }
    }

    /// <summary>
    /// 初始化bonus和scatter个数，但是不清空播放次数
    /// </summary>
    private void initClone()
    {
        // Same scan as initScatterBonusCount, run when cloning may have changed the result, but
        // without resetting the flags.
        m_bonusList.Clear();
        m_scatterList.Clear();
        m_scatterPos.Clear();

        //5行
        for (int i = 0; i < 5; i++)
        {
            m_bonusList.Add(0);
            m_scatterList.Add(0);

            for (int j = 0; j < IconInRowCount; j++)
            {
                //bonis相关
                if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(i * IconInRowCount + j) == 12 || m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(i * IconInRowCount + j) == 17)
                {
                    m_bonusList[i]++;
                }
                //scatter相关
                if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(i * IconInRowCount + j) == 13)
                {
                    m_scatterList[i]++;
                    m_scatterPos.Add(i * IconInRowCount + j);
                }
            }
        }
    }

    /// <summary>
    /// 清除bonus和scatter的播放次数
    /// </summary>
    private void CleanAllBounsScatterValue()
    {
        // Zeroes the running counts and m_SpeedFiveSound2. initScatterBonusCount does not touch
        // them, so they carry over between results until SpinEnd or EndFreeSpin arrives.
        m_bounsGOing = 0;
        m_scatterGOing = 0;
        m_scatterNumGOing = 0;
        m_SpeedFiveSound2 = false;
    }

    /// <summary>
    /// 初始化每一行的粗图片
    /// </summary>
    private void initAllRow()
    {
        // Each row holder gets its first strip at the resting position, with the row index 0–4
        // handed to the strip.
        CreateRowImg(Row_1, 0, true);
        CreateRowImg(Row_2, 1, true);
        CreateRowImg(Row_3, 2, true);
        CreateRowImg(Row_4, 3, true);
        CreateRowImg(Row_5, 4, true);
        // Arms Update to raise the first SpinEnd after m_DelayTime.
        m_IfFirst = true;
    }

    /// <summary>
    /// 创建每行大图
    /// </summary>
    /// <param name="PanelObj"></param>
    private void CreateRowImg(Transform PanelObj, int rowNum, bool isFirst = false)
    {
        // First strips sit at y = -207 inside the row holder. The replacement strips created by
        // RowLevelOutEnd start at y = 621 instead; z is -1 for both.
        float createY = -207;
        if (isFirst == false)
        {
            createY = 621;
        }
        GameObject newPanel = (GameObject)Instantiate(RowImgPreObj);
        newPanel.name = "rowImg_" + rowNum;
        // Strips are parented under the row holder. Every later row operation finds them there
        // through GetComponentsInChildren, so a strip moved elsewhere no longer receives run, stop
        // or icon calls.
        newPanel.transform.parent = PanelObj;
        newPanel.transform.localPosition = new Vector3(0, createY, -1);
        newPanel.transform.localScale = new Vector3(1, 1, 1);
        //获取预设物
        Slots_Row5_4Pre scr = newPanel.GetComponent<Slots_Row5_4Pre>();
        if (scr != null)
        {
            // The strip gets this GameObject as recvObj before F_InitImg runs, so the reference is
            // already set during its initialisation.
            scr.recvObj = gameObject;
            scr.F_InitImg(rowNum, isFirst);
        }
        else
        {
            Debug.LogError("创建单行图标元素时无法找到指定脚本！");
        }
    }
    #endregion


    #region 开始滚动行
    /// <summary>
    /// 转轴开始（转轴内顺序执行）
    /// </summary>
    private void StartRun()
    {
        // Icons hidden by an earlier animation or clone are shown again before rolling. m_IfWait
        // then lets Update start one row per delay tick.
        ShowAllRowIcon();
        m_IfWait = true;
    }

    /// <summary>
    /// 开始滚动行
    /// </summary>
    void StartRollRow()
    {
        // m_StartRow values 0 to 4 map to Row_1 to Row_5; any other value starts nothing.
        switch (m_StartRow)
        {
            case 0:
                RunRowImg(Row_1);
                break;
            case 1:
                RunRowImg(Row_2);
                break;
            case 2:
                RunRowImg(Row_3);
                break;
            case 3:
                RunRowImg(Row_4);
                break;
            case 4:
                RunRowImg(Row_5);
                break;
        }
    }

    /// <summary>
    /// 成功Run行图片
    /// </summary>
    void RunRowImg(Transform PanelObj)
    {
        Slots_Row5_4Pre[] panelChilds = PanelObj.GetComponentsInChildren<Slots_Row5_4Pre>();
        for (int i = 0; i < panelChilds.Length; i++)
        {
            // F_RunOut receives true only while free spins remain and V_NoviceTips is 1; every
            // other case passes false.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0 && m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1)
            {
                panelChilds[i].F_RunOut(true);
            }
            else
            {
                panelChilds[i].F_RunOut(false);
            }
        }
    }

    //----------------------------------------------------------
    /// <summary>
    /// 创建克隆器
    /// </summary>
    private void CreateClone(int index)
    {
        // Clones are parented to this object, not to the row holder, and copy the holder's
        // localPosition. They only line up with the row when the holders are themselves direct
        // children of this object.
        GameObject newPanel = (GameObject)Instantiate(SlotClone);
        newPanel.name = "Clone_" + index;
        newPanel.transform.parent = transform;
        newPanel.transform.localScale = new Vector3(1, 1, 1);
        switch (index)
        {
            case 0:
                newPanel.transform.localPosition = Row_1.localPosition;
                Slots_Clone scr = newPanel.GetComponent<Slots_Clone>();
                if (scr != null)
                {
                    // Rows 0 to 3 pass 184 and their index plus 1, while row 4 passes -184 and 3.
                    // The icon text comes from V_ChangeIcon keyed by row index; StopRollRow arms a
                    // clone only for rows whose index is a key there.
                    scr.F_Init(184, m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeIcon[0].ToString(),1);
                    m_CloneScr.Add(scr);
                }
                break;
            case 1:
                newPanel.transform.localPosition = Row_2.localPosition;
                Slots_Clone scr2 = newPanel.GetComponent<Slots_Clone>();
                if (scr2 != null)
                {
                    scr2.F_Init(184, m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeIcon[1].ToString(), 2);
                    m_CloneScr.Add(scr2);
                }
                break;
            case 2:
                newPanel.transform.localPosition = Row_3.localPosition;
                Slots_Clone scr3 = newPanel.GetComponent<Slots_Clone>();
                if (scr3 != null)
                {
                    scr3.F_Init(184, m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeIcon[2].ToString(), 3);
                    m_CloneScr.Add(scr3);
                }
                break;
            case 3:
                newPanel.transform.localPosition = Row_4.localPosition;
                Slots_Clone scr4 = newPanel.GetComponent<Slots_Clone>();
                if (scr4 != null)
                {
                    scr4.F_Init(184, m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeIcon[3].ToString(), 4);
                    m_CloneScr.Add(scr4);
                }
                break;
            case 4:
                newPanel.transform.localPosition = Row_5.localPosition;
                Slots_Clone scr5 = newPanel.GetComponent<Slots_Clone>();
                if (scr5 != null)
                {
                    scr5.F_Init(-184, m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeIcon[4].ToString(), 3);
                    m_CloneScr.Add(scr5);
                }
                break;
        }
    }

    /// <summary>
    /// 清除所有克隆物体
    /// </summary>
    private void CleanAllCloneObj()
    {
        // Destroys every clone's GameObject and empties the list. Update runs this after the delay
        // that the end step starts.
        for (int i = 0; i < m_CloneScr.Count; i++)
        {
            Destroy(m_CloneScr[i].gameObject);
        }
        m_CloneScr.Clear();
    }

    #endregion


    #region 落座的操作
    //----------------------------------------------------------

    void StopRollRow()
    {
        // Called once per row stop, with m_RecvCount naming the row (0 to 4) or the end step (5).
        // Each row case checks for a forced stop first, then arms a clone if V_ChangeIcon has that
        // row, then updates the speed-up state from the row that already landed, and finally
        // chooses the stop mode from the respin or speed-up state.
        switch (m_RecvCount)
        {
            case 0:
                // Row_1 has no earlier row to count and no respin check. It stops in mode 1 unless
                // SpinStop forces mode 3.
                if (m_IfSpinStop == true)
                {
                    StopRowRun(Row_1, 3);
                }
                else
                {
                    // Arms the clone for this row. m_CloneDelayStop makes the strip stop through
                    // F_RecvEndDelay, and m_CloneHide holds the row number (1–5) that RowInEnd
                    // matches when that row lands.
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Clone != "" && m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeIcon.ContainsKey(0))//是否需要clone
                    {
                        m_CloneDelayStop = true;
                        m_CloneHide = 1;
                    }

                    StopRowRun(Row_1, 1);
                }
                break;
            // Stopping Row_2. Every speed-up decision from here on sees only the rows that have
            // already landed.
            case 1:
                if (m_IfSpinStop == true)
                {
                    StopRowRun(Row_2, 3);
                }
                else
                {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Clone != "" && m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeIcon.ContainsKey(1))//是否需要clone
                    {
                        m_CloneDelayStop = true;
                        m_CloneHide = 2;
                    }
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != "" || m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpSoundName != "")//Bonus Scatter加速
                    {
                        // Counts row index 0, the row that already landed. Each later case
                        // likewise counts the row before the one it stops.
                        EveryRowBonusScatterCount(0);

                        // With a first-scatter animation configured, it is placed at the first
                        // scatter's position once exactly one scatter row has landed. Both sound
                        // branches do the same at this row.
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstSpeedUpAnimName != "")
                        {
                            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpSoundName != "")
                            {
                                if (m_scatterGOing == 1 && m_ifFirstAnim)
                                {
                                    m_ifFirstAnim = false;
                                    CreateFirstFreeSpinAniObj(m_scatterPos[0]);
                                }
                            }
                            else
                            {
                                if (m_scatterGOing == 1 && m_ifFirstAnim)
                                {
                                    m_ifFirstAnim = false;
                                    CreateFirstFreeSpinAniObj(m_scatterPos[0]);
                                }
                            }
                        }

                        // The first landed bonus row switches the speed sound on the strips of the
                        // row that just landed, once per result through its guard flag.
                        if (m_bounsGOing > 0 && m_ifStartBounsSoundEvent == false)
                        {
                            m_ifStartBounsSoundEvent = true;
                            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != "" || m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedFiveSoundName != "")
                            {
                                StopRowRunSound(Row_1);
                            }
                        }
                        // With V_SpeedScattarNum set, the check uses the summed scatter icons
                        // instead of the row count. After only Row_1 has been counted, the two are
                        // above zero in exactly the same cases.
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedScattarNum != "")
                        {
                            if (m_scatterNumGOing > 0 && m_ifStartScatterSoundEvent == false)
                            {
                                m_ifStartScatterSoundEvent = true;
                                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != "" || m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedFiveSoundName != "")
                                {
                                    StopRowRunSound(Row_1);
                                }
                            }
                        }
                        else
                        {
                            if (m_scatterGOing > 0 && m_ifStartScatterSoundEvent == false)
                            {
                                m_ifStartScatterSoundEvent = true;
                                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != "" || m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedFiveSoundName != "")
                                {
                                    StopRowRunSound(Row_1);
                                }
                            }
                        }
                    }
                    // Respin handling applies whenever V_RespinNum is not -1. At V_RespinNum 2 the
                    // respin sound plays and all four per-row respin flags are cleared first.
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum != -1)//Respin滚轴
                    {
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum == 2)
                        {
                            PlayRespinSound();
                            m_RespinRow2 = false;
                            m_RespinRow3 = false;
                            m_RespinRow4 = false;
                            m_RespinRow5 = false;
                        }
                        // Row_2 holds indices 4 to 7. Only a full row (all four among 8, 9 and 11)
                        // already flagged stops in mode 1; every other case stops in mode 2 and
                        // adds a scatter-list animation for row 1. For example, [8, 9, 11, 8] the
                        // first time sets the flag and uses mode 2; the same row again uses mode
                        // 1; [8, 3, 9, 11] uses mode 2 every time.
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(4) == 8 ||
                            m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(4) == 9 ||
                            m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(4) == 11)
                        {
                            if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(5) == 8 ||
                             m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(5) == 9 ||
                            m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(5) == 11)
                            {
                                if ((m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(6) == 8 ||
                                    m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(6) == 9 ||
                                    m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(6) == 11) &&
                                    (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(7) == 8 ||
                                    m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(7) == 9 ||
                                    m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(7) == 11))
                                {
                                    if (m_RespinRow2 == false)
                                    {
                                        m_RespinRow2 = true;
                                        StopRowRun(Row_2, 2);
                                        CreateFreeSpinAniObj(1, true);
                                    }
                                    else
                                    {
                                        StopRowRun(Row_2, 1);
                                    }
                                }
                                else
                                {
                                    StopRowRun(Row_2, 2);
                                    CreateFreeSpinAniObj(1, true);
                                }
                            }
                            else
                            {
                                StopRowRun(Row_2, 2);
                                CreateFreeSpinAniObj(1, true);
                            }
                        }
                        else
                        {
                            StopRowRun(Row_2, 2);
                            CreateFreeSpinAniObj(1, true);
                        }
                    }
                    else
                    {
                        // Without respin, Row_2 always stops in mode 1 without the delay option.
                        StopRowRun(Row_2, 1);
                    }
                }
                break;
            // Stopping Row_3 after counting row index 1.
            case 2:
                if (m_IfSpinStop == true)
                {
                    StopRowRun(Row_3, 3);
                }
                else
                {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Clone != "" && m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeIcon.ContainsKey(2))//是否需要clone
                    {
                        m_CloneDelayStop = true;
                        m_CloneHide = 3;
                    }
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != "" || m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpSoundName != "")//Bonus Scatter加速
                    {
                        EveryRowBonusScatterCount(1);

                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstSpeedUpAnimName != "")
                        {
                            // In the sound-only mode, only the second-scatter animation is placed
                            // here. Otherwise the first is placed while just one scatter row has
                            // landed, or the second once two have.
                            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpSoundName != "")//没有第一次特效
                            {
                                if (m_scatterGOing == 2 && m_ifSecondAnim)
                                {
                                    m_ifSecondAnim = false;
                                    CreateFirstFreeSpinAniObj(m_scatterPos[1]);
                                }
                            }
                            else
                            {
                                if (m_scatterGOing == 1 )//第一个Stactter的特效
                                {
                                    if (m_ifFirstAnim)
                                    {
                                        m_ifFirstAnim = false;
                                        CreateFirstFreeSpinAniObj(m_scatterPos[0]);
                                    }
                                }
                                //第二个Stactter的特效
                                else if (m_scatterGOing == 2 && m_ifSecondAnim)
                                {
                                    m_ifSecondAnim = false;
                                    CreateFirstFreeSpinAniObj(m_scatterPos[1]);
                                }
                            }
                        }

                        if (m_bounsGOing > 0 && m_ifStartBounsSoundEvent == false)
                        {
                            m_ifStartBounsSoundEvent = true;
                            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != "" || m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedFiveSoundName != "")
                            {
                                StopRowRunSound(Row_2);
                            }
                        }
                        // With a V_SpeedScattarNum target, the sound switches on any landed
                        // scatter. It switches once more, under its own guard, when a second
                        // scatter row has landed.
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedScattarNum != "")
                        {
                            if (m_scatterNumGOing > 0 && m_ifStartScatterSoundEvent == false)
                            {
                                m_ifStartScatterSoundEvent = true;
                                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedFiveSoundName != "")
                                {
                                    StopRowRunSound(Row_2);
                                }
                            }
                            if (m_scatterGOing > 1 && m_ifStartScatterSoundEvent2 == false)
                            {
                                m_ifStartScatterSoundEvent2 = true;
                                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedFiveSoundName != "")
                                {
                                    StopRowRunSound(Row_2);
                                }
                            }
                        }
                        else
                        {
                            if (m_scatterGOing > 0 && m_ifStartScatterSoundEvent == false)
                            {
                                m_ifStartScatterSoundEvent = true;
                                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != "")
                                {
                                    StopRowRunSound(Row_2);
                                }
                            }
                        }

                        // Two landed bonus rows start the bonus speed-up. The event flag makes
                        // later rows stop with the delay option, and StartAllBeforeBounsAnim(1)
                        // animates rows 0 and 1 wherever they hold bonus icons.
                        if (m_bounsGOing > 1)//bonus个数
                        {
                            if (m_ifStartBounsScatterEvent == false)
                            {
                                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != "" || m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedFiveSoundName != "")
                                {
                                    StopRowRunSound(Row_2);
                                }
                                m_ifStartBounsScatterEvent = true;
                            }
                            if (m_ifStartBounsEvent == false)
                            {
                                m_ifStartBounsEvent = true;
                                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != "")
                                {
                                    StartAllBeforeBounsAnim(1);
                                }
                            }
                        }
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedScattarNum != "")//scatter个数
                        {
                            // Threshold with one row of look-ahead: the scatters seen so far plus
                            // a full row of IconInRowCount must reach the target. With a target of
                            // 5, one landed scatter gives 1 + 4 = 5 and starts the scatter
                            // speed-up, while none gives 0 + 4 and falls short.
                            if (m_scatterNumGOing + IconInRowCount >= int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedScattarNum))
                            {
                                if (m_ifStartBounsScatterEvent == false)
                                {
                                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != "" || m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedFiveSoundName != "")
                                    {
                                        StopRowRunSound(Row_2);
                                    }
                                    m_ifStartBounsScatterEvent = true;
                                }
                                if (m_ifStartScatterEvent == false)
                                {
                                    m_ifStartScatterEvent = true;
                                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != "")
                                    {
                                        StartAllBeforeScatterAnim(1);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Without a numeric target, two landed scatter rows start the scatter
                            // speed-up.
                            if (m_scatterGOing > 1)//从第二个开始
                            {
                                if (m_ifStartBounsScatterEvent == false)
                                {
                                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != "" || m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedFiveSoundName != "")
                                    {
                                        StopRowRunSound(Row_2);
                                    }
                                    m_ifStartBounsScatterEvent = true;
                                }
                                if (m_ifStartScatterEvent == false)
                                {
                                    m_ifStartScatterEvent = true;
                                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != "")
                                    {
                                        StartAllBeforeScatterAnim(1);
                                    }
                                }
                            }
                        }
                    }
                    // Row_3 respin check on indices 8 to 11, following the same rules as the Row_2
                    // check.
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum != -1)//Respin滚轴
                    {
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(8) == 8 ||
                            m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(8) == 9 ||
                            m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(8) == 11)
                        {
                            if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(9) == 8 ||
                             m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(9) == 9 ||
                            m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(9) == 11)
                            {
                                if ((m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(10) == 8 ||
                                    m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(10) == 9 ||
                                    m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(10) == 11) &&
                                    (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(11) == 8 ||
                                    m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(11) == 9 ||
                                    m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(11) == 11))
                                {
                                    if (m_RespinRow3 == false)
                                    {
                                        m_RespinRow3 = true;
                                        StopRowRun(Row_3, 2);
                                        CreateFreeSpinAniObj(2, true);
                                    }
                                    else
                                    {
                                        StopRowRun(Row_3, 1);
                                    }
                                }
                                else
                                {
                                    StopRowRun(Row_3, 2);
                                    CreateFreeSpinAniObj(2, true);
                                }
                            }
                            else
                            {
                                StopRowRun(Row_3, 2);
                                CreateFreeSpinAniObj(2, true);
                            }
                        }
                        else
                        {
                            StopRowRun(Row_3, 2);
                            CreateFreeSpinAniObj(2, true);
                        }
                    }
                    else if (m_ifStartBounsScatterEvent == true)
                    {
                        // During a bonus or scatter speed-up, a row that holds a bonus or scatter
                        // icon stops with the delay option. A row holding neither stops normally
                        // but still passes the event flag to F_RecvEnd.
                        if (m_scatterList[2] > 0 || m_bonusList[2] > 0)
                        {
                            StopRowRun(Row_3, 1, true);
                        }
                        else
                        {
                            StopRowRun(Row_3, 1);
                        }
                    }
                    else
                    {
                        StopRowRun(Row_3, 1);
                    }
                }
                break;
            // Stopping Row_4 after counting row index 2. This case both starts late speed-ups and
            // can already end them.
            case 3:

                if (m_IfSpinStop == true)
                {
                    StopRowRun(Row_4, 3);
                }
                else
                {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Clone != "" && m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeIcon.ContainsKey(3))//是否需要clone
                    {
                        m_CloneDelayStop = true;
                        m_CloneHide = 4;
                    }
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != "" || m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpSoundName != "")//Bonus Scatter加速
                    {
                        EveryRowBonusScatterCount(2);

                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstSpeedUpAnimName != "")
                        {
                            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpSoundName != "")//没有第一次特效
                            {

                            }
                            else
                            {
                                if (m_scatterGOing == 1 && m_ifFirstAnim)//第一个Stactter的特效
                                {
                                    m_ifFirstAnim = false;
                                    CreateFirstFreeSpinAniObj(m_scatterPos[0]);
                                }
                                //第二个Stactter的特效
                                else if (m_scatterGOing == 2 && m_ifSecondAnim)
                                {
                                    m_ifSecondAnim = false;
                                    CreateFirstFreeSpinAniObj(m_scatterPos[1]);
                                }
                            }
                        }

                        if (m_bounsGOing > 0 && m_ifStartBounsSoundEvent == false)
                        {
                            m_ifStartBounsSoundEvent = true;
                            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != "" || m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedFiveSoundName != "")
                            {
                                StopRowRunSound(Row_3);
                            }
                        }

                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedScattarNum != "")
                        {
                            // This sound look-ahead spans two rows: (RowCount - 3) *
                            // IconInRowCount = 8. With a target of 5, one landed scatter already
                            // qualifies (1 + 8 ≥ 5), but zero never does.
                            if (m_scatterNumGOing > 0 && m_scatterNumGOing + (RowCount - 3) * IconInRowCount >= int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedScattarNum) && m_ifStartScatterSoundEvent == false)
                            {
                                m_ifStartScatterSoundEvent = true;
                                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedFiveSoundName != "")
                                {
                                    StopRowRunSound(Row_3);
                                }
                            }
                            // Past two scatter rows the sound switches without a one-shot guard.
                            // With exactly two it is guarded by m_ifStartScatterSoundEvent2.
                            if (m_scatterGOing > 2)
                            {
                                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedFiveSoundName != "")
                                {
                                    StopRowRunSound(Row_3);
                                }
                            }
                            else if (m_scatterGOing > 1 && m_ifStartScatterSoundEvent2 == false)
                            {
                                m_ifStartScatterSoundEvent2 = true;
                                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedFiveSoundName != "")
                                {
                                    StopRowRunSound(Row_3);
                                }
                            }
                        }
                        else
                        {
                            if (m_scatterGOing > 0 && m_ifStartScatterSoundEvent == false)
                            {
                                m_ifStartScatterSoundEvent = true;
                                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != "")
                                {
                                    StopRowRunSound(Row_3);
                                }
                            }
                        }

                        // A bonus speed-up that began on Row_3 is not restarted. If it starts only
                        // now, the flags are set, the landed row's sound switches, and rows 0 to 2
                        // that hold bonus icons get animations.
                        if (m_bounsGOing > 1)//bonus个数
                        {
                            if (m_ifStartBounsScatterEvent == false && m_ifStartBounsEvent == false)
                            {
                                m_ifStartBounsScatterEvent = true;
                            }
                            if (m_ifStartBounsEvent == false)//给之前的动画的触发条件
                            {
                                m_ifStartBounsEvent = true;
                                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != "" || m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedFiveSoundName != "")
                                {
                                    StopRowRunSound(Row_3);
                                }
                                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != "")
                                {
                                    StartAllBeforeBounsAnim(2);
                                }
                            }
                        }
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedScattarNum != "")//scatter个数
                        {
                            // Here the scatter start also requires V_SpeedUpSoundName to be empty.
                            // The threshold is the same one-row look-ahead used for Row_3.
                            if (m_scatterNumGOing + IconInRowCount >= int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedScattarNum) && m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpSoundName == "")
                            {
                                if (m_ifStartBounsScatterEvent == false)
                                {
                                    m_ifStartBounsScatterEvent = true;
                                }
                                if (m_ifStartScatterEvent == false)
                                {
                                    m_ifStartScatterEvent = true;
                                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedFiveSoundName != "")
                                    {
                                        StopRowRunSound(Row_3);
                                    }
                                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != "")
                                    {
                                        StartAllBeforeScatterAnim(2);
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (m_scatterGOing > 1 && m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpSoundName == "")//从第二个开始
                            {
                                if (m_ifStartBounsScatterEvent == false)
                                {
                                    m_ifStartBounsScatterEvent = true;
                                }
                                if (m_ifStartScatterEvent == false)
                                {
                                    m_ifStartScatterEvent = true;
                                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != "")
                                    {
                                        StopRowRunSound(Row_3);
                                    }
                                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != "")
                                    {
                                        StartAllBeforeScatterAnim(2);
                                    }
                                }
                            }
                        }
                        // Ending the speed-up: a third bonus row, the V_SpeedScattarNum total
                        // being reached, or (without a target) a third scatter row clears the
                        // event flag, switches the sound and animates row 2. Short of the total, a
                        // third scatter row only animates once and sets m_SpeedFiveSound2, leaving
                        // the speed-up running.
                        if (m_ifStartBounsScatterEvent == true)
                        {
                            if (m_bounsGOing > 2)//到第3行没有满足的时候
                            {
                                m_ifEndBounsSoundEvent = true;
                                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != "" || m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedFiveSoundName != "")
                                {
                                    StopRowRunSound(Row_3);
                                }
                                m_ifStartBounsScatterEvent = false;
                                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != "")
                                {
                                    StartBeforeBounsScatterAnim(2);
                                }
                            }
                            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedScattarNum != "")
                            {
                                if (m_scatterNumGOing >= int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedScattarNum))
                                {
                                    m_ifEndScatterSoundEvent = true;
                                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != "" || m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedFiveSoundName != "")
                                    {
                                        StopRowRunSound(Row_3);
                                    }
                                    m_ifStartBounsScatterEvent = false;
                                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != "")
                                    {
                                        StartBeforeBounsScatterAnim(2);
                                    }
                                }
                                else if (m_scatterGOing > 2 && m_ifStartScatterAdminEvent == false)
                                {
                                    m_ifStartScatterAdminEvent = true;
                                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != "")
                                    {
                                        StartBeforeBounsScatterAnim(2);
                                    }
                                    m_SpeedFiveSound2 = true;
                                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedFiveSoundName != "")
                                    {
                                        StopRowRunSound(Row_3);
                                    }
                                }
                            }
                            else if (m_scatterGOing > 2)
                            {
                                m_ifEndScatterSoundEvent = true;
                                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != "" || m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedFiveSoundName != "")
                                {
                                    StopRowRunSound(Row_3);
                                }
                                m_ifStartBounsScatterEvent = false;
                                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != "")
                                {
                                    StartBeforeBounsScatterAnim(2);
                                }
                            }
                        }
                        // Sound-only mode. With V_NoBonus set, the event flag is always cleared
                        // here and unfinished scatter animations are removed. Without V_NoBonus, a
                        // started scatter speed-up clears the flag and removes unfinished scatter
                        // animations, but a bonus speed-up that has not ended sets the flag back.
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpSoundName != "" && m_ControlMgr.m_DBMgr.m_slotsDB.V_NoBonus != "")
                        {
                            m_ifStartBounsScatterEvent = false;
                            if (m_ifStartScatterEvent == true && m_ifEndScatterSoundEvent == false)
                            {
                                CleanAllScatterSpeedUpObj();
                            }
                        }
                        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpSoundName != "")
                        {
                            if (m_ifStartScatterEvent == true)
                            {
                                m_ifStartBounsScatterEvent = false;
                            }
                            if (m_ifStartScatterEvent == true && m_ifEndScatterSoundEvent == false)
                            {
                                CleanAllScatterSpeedUpObj();
                            }
                            if (m_ifStartBounsEvent == true && m_ifEndBounsSoundEvent == false)
                            {
                                m_ifStartBounsScatterEvent = true;
                            }
                        }
                    }
                    // Row_4 respin check on indices 12 to 15, following the same rules as the
                    // Row_2 check.
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum != -1)//Respin滚轴
                    {
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(12) == 8 ||
                            m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(12) == 9 ||
                            m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(12) == 11)
                        {
                            if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(13) == 8 ||
                             m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(13) == 9 ||
                            m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(13) == 11)
                            {
                                if ((m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(14) == 8 ||
                                    m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(14) == 9 ||
                                    m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(14) == 11) &&
                                    (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(15) == 8 ||
                                    m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(15) == 9 ||
                                    m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(15) == 11))
                                {
                                    if (m_RespinRow4 == false)
                                    {
                                        m_RespinRow4 = true;
                                        StopRowRun(Row_4, 2);
                                        CreateFreeSpinAniObj(3, true);
                                    }
                                    else
                                    {
                                        StopRowRun(Row_4, 1);
                                    }
                                }
                                else
                                {
                                    StopRowRun(Row_4, 2);
                                    CreateFreeSpinAniObj(3, true);
                                }
                            }
                            else
                            {
                                StopRowRun(Row_4, 2);
                                CreateFreeSpinAniObj(3, true);
                            }
                        }
                        else
                        {
                            StopRowRun(Row_4, 2);
                            CreateFreeSpinAniObj(3, true);
                        }
                    }
                    else if (m_ifStartBounsScatterEvent == true)
                    {
                        // Same stop choice as for Row_3, using row index 3.
                        if (m_scatterList[3] > 0 || m_bonusList[3] > 0)
                        {
                            StopRowRun(Row_4, 1, true);
                        }
                        else
                        {
                            StopRowRun(Row_4, 1);
                        }
                    }
                    else
                    {
                        StopRowRun(Row_4, 1);
                    }
                }
                break;
            case 4:

                // Stopping Row_5 after counting row index 3. When no speed-up is running, it also
                // counts row 4 ahead of time to place that row's end animations.
                if (m_IfSpinStop == true)
                {
                    StopRowRun(Row_5, 3);
                }
                else
                {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Clone != "" && m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeIcon.ContainsKey(4))//是否需要clone
                    {
                        m_CloneDelayStop = true;
                        // A fifth-row clone sets m_Clone5To4. This keeps Update from raising
                        // SpinEnd, because the IconStopChangeClone handler does it instead.
                        m_Clone5To4 = true;
                        m_CloneHide = 5;
                    }
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != "" || m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpSoundName != "")//Bonus Scatter加速
                    {
                        EveryRowBonusScatterCount(3);

                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstSpeedUpAnimName != "")
                        {
                            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpSoundName != "")//没有第一次特效
                            {

                            }
                            else
                            {
                                if (m_scatterGOing == 2 && m_ifSecondAnim)//第二个Stactter的特效
                                {
                                    m_ifSecondAnim = false;
                                    CreateFirstFreeSpinAniObj(m_scatterPos[1]);
                                }
                            }
                        }

                        // Sound-only mode with V_NoBonus: the event flag is cleared, Row_5 stops
                        // by the same respin or plain rules as below, and the break leaves the
                        // switch, so the rest of this case is skipped.
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpSoundName != "" && m_ControlMgr.m_DBMgr.m_slotsDB.V_NoBonus != "")
                        {
                            m_ifStartBounsScatterEvent = false;
                            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum != -1)//Respin滚轴
                            {
                                if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(16) == 8 ||
                                    m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(16) == 9 ||
                                    m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(16) == 11)
                                {
                                    if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(17) == 8 ||
                                    m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(17) == 9 ||
                                    m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(17) == 11)
                                    {
                                        if ((m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(18) == 8 ||
                                            m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(18) == 9 ||
                                            m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(18) == 11) &&
                                            (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(19) == 8 ||
                                            m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(19) == 9 ||
                                            m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(19) == 11))
                                        {
                                            if (m_RespinRow5 == false)
                                            {
                                                m_RespinRow5 = true;
                                                StopRowRun(Row_5, 2);
                                                CreateFreeSpinAniObj(4, true);
                                            }
                                            else
                                            {
                                                StopRowRun(Row_5, 1);
                                            }
                                        }
                                        else
                                        {
                                            StopRowRun(Row_5, 2);
                                            CreateFreeSpinAniObj(4, true);
                                        }
                                    }
                                    else
                                    {
                                        StopRowRun(Row_5, 2);
                                        CreateFreeSpinAniObj(4, true);
                                    }
                                }
                                else
                                {
                                    StopRowRun(Row_5, 2);
                                    CreateFreeSpinAniObj(4, true);
                                }
                            }
                            else if (m_ifStartBounsScatterEvent == true)
                            {
                                if (m_scatterList[4] > 0 || m_bonusList[4] > 0)
                                {
                                    StopRowRun(Row_5, 1, true);
                                }
                                else
                                {
                                    StopRowRun(Row_5, 1);
                                }
                            }
                            else
                            {
                                StopRowRun(Row_5, 1);
                            }
                            break;
                        }
                        // Same late bonus start as in Row_4's stop, one row further on, animating
                        // rows 0 to 3.
                        if (m_bounsGOing > 1)//bonus个数
                        {
                            if (m_ifStartBounsScatterEvent == false && m_ifStartBounsEvent == false)
                            {
                                m_ifStartBounsScatterEvent = true;
                            }
                            if (m_ifStartBounsEvent == false)//给之前的动画的触发条件
                            {
                                m_ifStartBounsEvent = true;
                                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != "" || m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedFiveSoundName != "")
                                {
                                    StopRowRunSound(Row_4);
                                }
                                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != "")
                                {
                                    StartAllBeforeBounsAnim(3);
                                }
                            }
                        }
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedScattarNum != "")//scatter个数
                        {
                            if (m_scatterNumGOing + IconInRowCount >= int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedScattarNum) && m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpSoundName == "")
                            {
                                if (m_ifStartBounsScatterEvent == false)
                                {
                                    m_ifStartBounsScatterEvent = true;
                                }
                                if (m_ifStartScatterEvent == false)
                                {
                                    m_ifStartScatterEvent = true;
                                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedFiveSoundName != "")
                                    {
                                        StopRowRunSound(Row_4);
                                    }
                                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != "")
                                    {
                                        StartAllBeforeScatterAnim(3);
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (m_scatterGOing > 1 && m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpSoundName == "")//从第二个开始
                            {
                                if (m_ifStartBounsScatterEvent == false)
                                {
                                    m_ifStartBounsScatterEvent = true;
                                }
                                if (m_ifStartScatterEvent == false)
                                {
                                    m_ifStartScatterEvent = true;
                                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != "")
                                    {
                                        StopRowRunSound(Row_4);
                                    }
                                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != "")
                                    {
                                        StartAllBeforeScatterAnim(3);
                                    }
                                }
                            }
                        }
                        // If the speed-up is still on after row 3 is counted, a third bonus row or
                        // the scatter target ends it and animates row 3. EndBeforeBounsAnim leaves
                        // m_bonusList as it is, while EndBeforeScatterAnim zeroes the scatter
                        // count.
                        if (m_ifStartBounsScatterEvent == true)
                        {
                            if (m_bounsGOing > 2)//到第3行没有满足的时候
                            {
                                if (m_ifEndBounsSoundEvent == false)
                                {
                                    m_ifEndBounsSoundEvent = true;
                                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != "" || m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedFiveSoundName != "")
                                    {
                                        StopRowRunSound(Row_4);
                                    }
                                }
                                m_ifStartBounsScatterEvent = false;
                                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != "")
                                {
                                    EndBeforeBounsAnim(3);
                                }
                            }
                            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpSoundName == "")
                            {
                                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedScattarNum != "")
                                {
                                    if (m_scatterNumGOing >= int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedScattarNum))
                                    {
                                        if (m_ifEndScatterSoundEvent == false)
                                        {
                                            m_ifEndScatterSoundEvent = true;
                                            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedFiveSoundName != "")
                                            {
                                                StopRowRunSound(Row_4);
                                            }
                                        }
                                        m_ifStartBounsScatterEvent = false;
                                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != "")
                                        {
                                            EndBeforeScatterAnim(3);
                                        }
                                    }
                                    else if (m_scatterGOing > 3)
                                    {
                                        // Past three scatter rows but still short of the total,
                                        // row 3 is animated and the sound switched, with no
                                        // one-shot guard.
                                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != "")
                                        {
                                            StartBeforeBounsScatterAnim(3);
                                        }
                                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedFiveSoundName != "")
                                        {
                                            StopRowRunSound(Row_4);
                                        }
                                    }
                                    else if (m_scatterGOing > 2)
                                    {
                                        if (m_ifStartScatterAdminEvent == false)
                                        {
                                            m_ifStartScatterAdminEvent = true;
                                            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != "")
                                            {
                                                StartBeforeBounsScatterAnim(3);
                                            }
                                        }
                                        // When Row_4's stop has already switched the sound for the
                                        // third-scatter condition, m_SpeedFiveSound2 is set and
                                        // the switch is not repeated here.
                                        if (m_SpeedFiveSound2 == false)
                                        {
                                            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedFiveSoundName != "")
                                            {
                                                StopRowRunSound(Row_4);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    if (m_scatterGOing > 2)
                                    {
                                        if (m_ifEndScatterSoundEvent == false)
                                        {
                                            m_ifEndScatterSoundEvent = true;
                                            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != "")
                                            {
                                                StopRowRunSound(Row_4);
                                            }
                                        }

                                        m_ifStartBounsScatterEvent = false;
                                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != "")
                                        {
                                            EndBeforeScatterAnim(3);
                                        }
                                    }
                                }
                            }
                        }
                        // Once no speed-up is running, row 4 is counted early, so the landed row 3
                        // and the incoming row 4 get their end animations before Row_5 stops. The
                        // end step counts row 4 only while the speed-up is still on, so row 4 is
                        // never counted twice.
                        if (m_ifStartBounsScatterEvent == false)
                        {
                            if (m_bounsGOing > 2 && m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != "")
                            {
                                EndBeforeBounsAnim(3);
                            }
                            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpSoundName == "")
                            {
                                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedScattarNum != "")
                                {
                                    if (m_scatterNumGOing >= int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedScattarNum) && m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != "")
                                    {
                                        EndBeforeScatterAnim(3);
                                    }
                                }
                                else if (m_scatterGOing > 2 && m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != "")
                                {
                                    EndBeforeScatterAnim(3);
                                }
                            }

                            EveryRowBonusScatterCount(4);//第5行

                            if (m_bounsGOing > 3 && m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != "")
                            {
                                EndBeforeBounsAnim(4);
                            }
                            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpSoundName == "")
                            {
                                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedScattarNum != "")
                                {
                                    if (m_scatterNumGOing >= int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedScattarNum) && m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != "")
                                    {
                                        EndBeforeScatterAnim(4);
                                    }
                                }
                                else if (m_scatterGOing > 3 && m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != "")
                                {
                                    EndBeforeScatterAnim(4);
                                }
                            }
                        }
                    }
                    // Row_5 respin check on indices 16 to 19, identical to the one in the
                    // V_NoBonus branch above.
                    if(m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum != -1)//Respin滚轴
                    {
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(16) == 8 ||
                            m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(16) == 9 ||
                            m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(16) == 11)
                        {
                            if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(17) == 8 ||
                             m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(17) == 9 ||
                            m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(17) == 11)
                            {
                                if ((m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(18) == 8 ||
                                    m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(18) == 9 ||
                                    m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(18) == 11) &&
                                    (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(19) == 8 ||
                                    m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(19) == 9 ||
                                    m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(19) == 11))
                                {
                                    if (m_RespinRow5 == false)
                                    {
                                        m_RespinRow5 = true;
                                        StopRowRun(Row_5, 2);
                                        CreateFreeSpinAniObj(4, true);
                                    }
                                    else
                                    {
                                        StopRowRun(Row_5, 1);
                                    }
                                }
                                else
                                {
                                    StopRowRun(Row_5, 2);
                                    CreateFreeSpinAniObj(4, true);
                                }
                            }
                            else
                            {
                                StopRowRun(Row_5, 2);
                                CreateFreeSpinAniObj(4, true);
                            }
                        }
                        else
                        {
                            StopRowRun(Row_5, 2);
                            CreateFreeSpinAniObj(4, true);
                        }
                    }
                    else if (m_ifStartBounsScatterEvent == true)
                    {
                        // The count read here may already be 0 if EndBeforeScatterAnim(4) ran
                        // above, because the animation helpers zero the counts they use.
                        if (m_scatterList[4] > 0 || m_bonusList[4] > 0)
                        {
                            StopRowRun(Row_5, 1, true);
                        }
                        else
                        {
                            StopRowRun(Row_5, 1);
                        }
                    }
                    else
                    {
                        StopRowRun(Row_5, 1);
                    }
                }
                break;
            //结束
            case 5:
                // End step, reached by the fifth RowStartEnd. In clone mode it clears m_CloneHide,
                // schedules clone removal through Update and shows every icon again.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Clone != "" && m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeIcon.Count > 0)//是否需要clone
                {
                    m_CloneHide = 0;
                    m_CleanAllCloneObjDelay = true;
                    ShowIcon();
                    // After SpinStop with a clone on row 4, this end step raises
                    // IconStopChangeClone with that row's icon itself. m_Clone5To4 is set first,
                    // so the handler ends the spin.
                    if (m_IfSpinStop == true)
                    {
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeIcon.ContainsKey(4))
                        {
                            m_Clone5To4 = true;
                            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.IconStopChangeClone, m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeIcon[4].ToString(), null);
                        }
                    }
                }
                // A forced stop skips the final speed-up bookkeeping. The flag is cleared here so
                // the next spin stops normally.
                if (m_IfSpinStop == true)
                {
                    m_IfSpinStop = false;
                    return;
                }
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != "" || m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpSoundName != "")//Bonus Scatter加速
                {
                    // Sound-only mode with V_NoBonus places no end-of-spin animations; the flag is
                    // simply cleared.
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpSoundName != "" && m_ControlMgr.m_DBMgr.m_slotsDB.V_NoBonus != "")
                    {
                        m_ifStartBounsScatterEvent = false;
                        break;
                    }
                    // A speed-up still running at the end is closed in the same way as in Row_5's
                    // stop, this time for row 4, which is counted now.
                    if (m_ifStartBounsScatterEvent == true)//最后结束时间
                    {
                        EveryRowBonusScatterCount(4);

                        if (m_bounsGOing > 2)
                        {
                            if (m_bounsGOing > 2 && m_ifEndBounsSoundEvent == false)
                            {
                                m_ifEndBounsSoundEvent = true;
                                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != "" || m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedFiveSoundName != "")
                                {
                                    StopRowRunSound(Row_5);
                                }
                            }
                            m_ifStartBounsScatterEvent = false;
                            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != "" && m_ControlMgr.m_DBMgr.m_slotsDB.V_NoBonus == "")
                            {
                                StartBeforeBounsScatterAnim(4);
                            }
                        }
                        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedScattarNum != "")
                        {
                            if (m_scatterNumGOing >= int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedScattarNum))
                            {
                                if (m_ifEndScatterSoundEvent == false)
                                {
                                    m_ifEndScatterSoundEvent = true;
                                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedFiveSoundName != "")
                                    {
                                        StopRowRunSound(Row_5);
                                    }
                                }
                                m_ifStartBounsScatterEvent = false;
                                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != "" && m_ControlMgr.m_DBMgr.m_slotsDB.V_NoBonus == "")
                                {
                                    StartBeforeBounsScatterAnim(4);
                                }
                            }
                        }
                        else
                        {
                            if (m_scatterGOing > 2)
                            {
                                if (m_ifEndScatterSoundEvent == false)
                                {
                                    m_ifEndScatterSoundEvent = true;
                                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != "")
                                    {
                                        StopRowRunSound(Row_5);
                                    }
                                }
                                m_ifStartBounsScatterEvent = false;
                                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != "" && m_ControlMgr.m_DBMgr.m_slotsDB.V_NoBonus == "")
                                {
                                    StartBeforeBounsScatterAnim(4);
                                }
                                else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != "" )
                                {
                                    StartBeforeBounsScatterAnim(4);
                                }
                            }
                        }
                    }
                }
                break;
        }
    }

    /// <summary>
    /// 每一行的Bonus和Scatter个数
    /// </summary>
    private void EveryRowBonusScatterCount(int index)
    {
        // A non-empty V_NoBonusSpeed means bonus rows are never counted, so the bonus speed-up
        // never starts. The Count checks cover lists that were never filled. Example: scatter
        // counts 0, 2, 1 over indices 0 to 2 give m_scatterGOing 2, and with a target set,
        // m_scatterNumGOing 3.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NoBonusSpeed != "")
        {
        }
        else if (m_bonusList.Count > index && m_bonusList[index] > 0)
        {
            m_bounsGOing++;
        }
        if (m_scatterList.Count > index)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedScattarNum != "")
            {
                m_scatterNumGOing += m_scatterList[index];
                if (m_scatterList[index] > 0)
                {
                    m_scatterGOing++;
                }
            }
            else
            {
                if (m_scatterList[index] > 0)
                {
                    m_scatterGOing++;
                }
            }
        }
    }

    /// <summary>
    /// Clone从第五行到第四行停在对应的图上
    /// </summary>
    private void StopRow_4Run()
    {
        // Applies the clone's stored icon id to every Row_4 strip when a fifth-row clone ends the
        // spin.
        Slots_Row5_4Pre[] panelChilds = Row_4.GetComponentsInChildren<Slots_Row5_4Pre>();
        for (int i = 0; i < panelChilds.Length; i++)
        {
            panelChilds[i].F_RealEndChangeIcon(m_CloneChangeIconID);
        }
    }

    /// <summary>
    /// 停止行Run
    /// </summary>
    /// <param name="PanelObj"></param>
    /// <param name="Type">0：有问题的情况停  1：正常停（不判断是够大奖的时候）  2：判断是否开启respin</param>
    void StopRowRun(Transform PanelObj, int Type, bool ifDelay = false)
    {
        // Modes 0 and 3 stop every strip directly, and only mode 3 passes true as the second
        // argument. Modes 1, 2 and any other value go through the clone and delay flags.
        Slots_Row5_4Pre[] panelChilds = PanelObj.GetComponentsInChildren<Slots_Row5_4Pre>();
        if (Type == 0)
        {
            for (int i = 0; i < panelChilds.Length; i++)
            {
                panelChilds[i].F_RecvEnd(false, false, false);
            }
        }
        else if (Type == 3)
        {
            for (int i = 0; i < panelChilds.Length; i++)
            {
                panelChilds[i].F_RecvEnd(false, true, false);
            }
        }
        else
        {
            for (int i = 0; i < panelChilds.Length; i++)
            {
                // The clone flags are one-shot: the first strip in the holder consumes them, so a
                // holder with several strips applies the clone handling to one strip only.
                if (m_CloneDelayStop == true)//延迟5.6行停止
                {
                    m_CloneDelayStop = false;
                    panelChilds[i].F_RecvEndDelay();
                }
                if (m_CloneChangeIcon == true)//一行停完之后开始改图
                {
                    m_CloneChangeIcon = false;
                    panelChilds[i].F_EndChangeIcon(m_CloneChangeIconID);
                }
                // The stop right after a clone that is not on the fifth row always uses
                // F_RecvEnd(false, false, false), overriding the respin mode and the delay option.
                if (m_AfterClone == true)
                {
                    m_AfterClone = false;
                    panelChilds[i].F_RecvEnd(false, false, false);
                }
                else if (Type == 2)
                {
                    panelChilds[i].F_RecvEnd(true, false, false);
                }
                else if (ifDelay == true)
                {
                    // The third argument carries the delay choice that StopRollRow makes for rows
                    // holding bonus or scatter icons during a speed-up.
                    panelChilds[i].F_RecvEnd(m_ifStartBounsScatterEvent, false, true);
                }
                else
                {
                    panelChilds[i].F_RecvEnd(m_ifStartBounsScatterEvent, false, false);
                }
            }
        }
    }

    /// <summary>
    /// 行Run 跳行音效停止
    /// </summary>
    /// <param name="PanelObj"></param>
    void StopRowRunSound(Transform PanelObj)
    {
        // Calls F_ChangeSpeedSound on every strip in the given row; StopRollRow passes the row
        // that most recently landed.
        Slots_Row5_4Pre[] panelChilds = PanelObj.GetComponentsInChildren<Slots_Row5_4Pre>();
        for (int i = 0; i < panelChilds.Length; i++)
        {
            panelChilds[i].F_ChangeSpeedSound();
        }
    }
    #endregion

    #region 每行出图的结束
    /// <summary>
    /// 行出去动画结束，创建新的行图
    /// </summary>
    void RowLevelOutEnd(int rowNum)
    {
        // A row whose strip has finished coming in gets a fresh strip at the upper start position.
        // Row numbers outside 0 to 4 create nothing.
        switch (rowNum)
        {
            case 0:
                CreateRowImg(Row_1, rowNum);
                break;
            case 1:
                CreateRowImg(Row_2, rowNum);
                break;
            case 2:
                CreateRowImg(Row_3, rowNum);
                break;
            case 3:
                CreateRowImg(Row_4, rowNum);
                break;
            case 4:
                CreateRowImg(Row_5, rowNum);
                break;
        }
    }

    /// <summary>
    /// 行进去动画结束
    /// </summary>
    void RowInEnd(int rowNum)
    {
        // Counts landed rows. m_CloneHide equals the landed row index plus 1 only for the row that
        // StopRollRow armed for cloning.
        m_StopRowNum++;
        if (m_CloneHide == 1 + rowNum && m_CloneHide != 0)//行停掉之后创建对应的克隆器
        {
            // The clone is created for the landed row, and that row's four shared indices are
            // hidden through the Spec hide path.
            if (m_CloneHide == 1)
            {
                CreateClone(0);
                HideIconSpec(0);
                HideIconSpec(1);
                HideIconSpec(2);
                HideIconSpec(3);
            }
            else if (m_CloneHide == 2)
            {
                CreateClone(1);
                HideIconSpec(4);
                HideIconSpec(5);
                HideIconSpec(6);
                HideIconSpec(7);
            }
            else if (m_CloneHide == 3)
            {
                // For a clone on row 2 with V_SpeedFiveSoundName set, the speed-up is dropped and
                // its scatter animations removed before the clone is created.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedFiveSoundName != "")
                {
                    m_ifStartBounsScatterEvent = false;
                    if (m_ifStartScatterEvent == true)
                    {
                        CleanAllScatterSpeedUpObj();
                    }
                }
                CreateClone(2);
                HideIconSpec(8);
                HideIconSpec(9);
                HideIconSpec(10);
                HideIconSpec(11);
            }
            else if (m_CloneHide == 4)
            {
                CreateClone(3);
                HideIconSpec(12);
                HideIconSpec(13);
                HideIconSpec(14);
                HideIconSpec(15);
            }
            else if (m_CloneHide == 5)
            {
                CreateClone(4);
                HideIconSpec(16);
                HideIconSpec(17);
                HideIconSpec(18);
                HideIconSpec(19);
            }
            
            // Cleared so that the clone is made only once per spin.
            m_CloneHide = 0;
        }
        RowLevelOutEnd(rowNum);

        // The end is flagged only after all five stops have been requested and RowCount rows have
        // landed. Both branches do the same thing, and the second covers any row number.
        if (m_RecvCount >= 5 && rowNum == 4 && m_StopRowNum >= RowCount)
        {
            m_IsSendEndMsg = true;
            m_StopRowNum = 0;
        }
        else if (m_RecvCount >= 5 && m_StopRowNum >= RowCount)
        {
            m_IsSendEndMsg = true;
            m_StopRowNum = 0;
        }
    }

    /// <summary>
    /// 行开始动画结束
    /// </summary>
    void RowStartEnd()
    {
        // Advances to the next row and stops it, unless the whole reel was stopped for lack of
        // balance. With m_RecvCount past 5, StopRollRow matches no case and does nothing.
        m_RecvCount++;
        if (m_IsMoneyNotSpin == false)
        {
            StopRollRow();
        }
    }
    #endregion

    #region 图标状态
    /// <summary>
    /// 刷新图标的状态(把アイコンセット中以外转变成固定状态)
    /// </summary>
    public void F_RefrushAllIcon()
    {
        // Calls F_RefrushIcon on every strip in every row.
        RefrushIcon(Row_1);
        RefrushIcon(Row_2);
        RefrushIcon(Row_3);
        RefrushIcon(Row_4);
        RefrushIcon(Row_5);
    }

    /// <summary>
    /// 刷新单行图标
    /// </summary>
    /// <param name="PanelObj"></param>
    void RefrushIcon(Transform PanelObj)
    {
        Slots_Row5_4Pre[] panelChilds = PanelObj.GetComponentsInChildren<Slots_Row5_4Pre>();
        for (int i = 0; i < panelChilds.Length; i++)
        {
            panelChilds[i].F_RefrushIcon();
        }
    }

    /// <summary>
    /// 隐藏Clone不动得那一行的图片用于隐藏信号给的结果
    /// </summary>
    /// <param name="IconIndex"></param>
    void HideIconSpec(int IconIndex)
    {
        int rowIconIndex;
        // Maps the shared index to its row and slot, then hides that slot through the Spec variant
        // used for clones.
        Transform slotRow = GetRowBySlotsIconIndex(IconIndex, out rowIconIndex);
        SetSlotsIconStateSpec(slotRow, rowIconIndex);
    }

    /// <summary>
    /// 隐藏图标（用于Slots图标中将本体隐藏）
    /// </summary>
    /// <param name="IconIndex"></param>
    void HideIcon(int IconIndex)
    {
        int rowIconIndex;
        Transform slotRow = GetRowBySlotsIconIndex(IconIndex, out rowIconIndex);
        // Hides one slot in its row. SetSlotsIconState treats a slot of -1 as "show all", so an
        // index of -1 shows Row_1's icons instead of hiding one.
        SetSlotsIconState(slotRow, rowIconIndex);
    }

    /// <summary>
    /// 改变图标的图
    /// </summary>
    /// <param name="IconIndex"></param>
    void ChangeIcon(int IconIndex, int Result)
    {
        int rowIconIndex;
        // Maps the shared index and passes the new icon value to that row's strips.
        Transform slotRow = GetRowBySlotsIconIndex(IconIndex, out rowIconIndex);
        ChangeSlotsIconPic(slotRow, rowIconIndex, Result);
    }

    /// <summary>
    /// Wild道具出现动画
    /// </summary>
    void PropWildAnim(int TimesIndex, int IconIndex)
    {
        int rowIconIndex;
        // The shared index is the second parameter here; the times index travels on as the Result
        // argument.
        Transform slotRow = GetRowBySlotsIconIndex(IconIndex, out rowIconIndex);
        StartPropWildAnim(slotRow, rowIconIndex, TimesIndex);
    }

    /// <summary>
    /// 改变图标的图(带渐变)
    /// </summary>
    /// <param name="IconIndex"></param>
    void ChangeIconAlpha(int IconIndex, int Result)
    {
        int rowIconIndex;
        Transform slotRow = GetRowBySlotsIconIndex(IconIndex, out rowIconIndex);
        ChangeSlotsIconPicAlpha(slotRow, rowIconIndex, Result);
    }

    /// <summary>
    /// 显示图标（用于图标隐藏后再显示）
    /// </summary>
    void ShowIcon()
    {
        // Showing is all-or-nothing: every strip in every row gets F_ShowHideIcon.
        ShowAllRowIcon();
    }

    /// <summary>
    /// 显示所有行图标
    /// </summary>
    void ShowAllRowIcon()
    {
        SetSlotsIconState(Row_1, -1);
        SetSlotsIconState(Row_2, -1);
        SetSlotsIconState(Row_3, -1);
        SetSlotsIconState(Row_4, -1);
        SetSlotsIconState(Row_5, -1);
    }

    /// <summary>
    /// 隐藏Clone行图标，用于隐藏信号给的结果
    /// </summary>
    /// <param name="PanelObj"></param>
    /// <param name="IconIndex"></param>
    void SetSlotsIconStateSpec(Transform PanelObj, int IconIndex)
    {
        Slots_Row5_4Pre[] panelChilds = PanelObj.GetComponentsInChildren<Slots_Row5_4Pre>();
        for (int i = 0; i < panelChilds.Length; i++)
        {
            // A slot of -1 shows the strips' hidden icons instead of hiding one.
            if (IconIndex != -1)
            {
                panelChilds[i].F_HideIconByIndexSpec(IconIndex);
            }
            else
            {
                panelChilds[i].F_ShowHideIcon();
            }
        }
    }

    /// <summary>
    /// 设置单行图标显示情况
    /// </summary>
    /// <param name="PanelObj"></param>
    /// <param name="IconIndex"></param>
    void SetSlotsIconState(Transform PanelObj, int IconIndex)
    {
        Slots_Row5_4Pre[] panelChilds = PanelObj.GetComponentsInChildren<Slots_Row5_4Pre>();
        for (int i = 0; i < panelChilds.Length; i++)
        {
            // A slot of -1 shows the strips' hidden icons; any other value hides that slot in each
            // strip.
            if (IconIndex != -1)
            {
                panelChilds[i].F_HideIconByIndex(IconIndex);
            }
            else
            {
                panelChilds[i].F_ShowHideIcon();
            }
        }
    }

    /// <summary>
    /// 改变图标图片
    /// </summary>
    /// <param name="PanelObj"></param>
    /// <param name="IconIndex"></param>
    /// <param name="Result"></param>
    void ChangeSlotsIconPic(Transform PanelObj, int IconIndex, int Result)
    {
        Slots_Row5_4Pre[] panelChilds = PanelObj.GetComponentsInChildren<Slots_Row5_4Pre>();
        for (int i = 0; i < panelChilds.Length; i++)
        {
            // A slot of -1 is accepted but changes nothing; the same holds in the two helpers
            // below.
            if (IconIndex != -1)
            {
                panelChilds[i].F_ChangeIconPicByIndex(IconIndex,Result);
            }
            else
            {
            }
        }
    }

    /// <summary>
    /// Wild道具出现动画
    /// </summary>
    /// <param name="PanelObj"></param>
    /// <param name="IconIndex"></param>
    /// <param name="Result"></param>
    void StartPropWildAnim(Transform PanelObj, int IconIndex, int Result)
    {
        Slots_Row5_4Pre[] panelChilds = PanelObj.GetComponentsInChildren<Slots_Row5_4Pre>();
        for (int i = 0; i < panelChilds.Length; i++)
        {
            if (IconIndex != -1)
            {
                // Result here is the times index that PropWildAnim passes in.
                panelChilds[i].F_StartPropWildAnim(IconIndex, Result);
            }
            else
            {
            }
        }
    }

    /// <summary>
    /// 改变图标图片（带效果）
    /// </summary>
    /// <param name="PanelObj"></param>
    /// <param name="IconIndex"></param>
    /// <param name="Result"></param>
    void ChangeSlotsIconPicAlpha(Transform PanelObj, int IconIndex, int Result)
    {
        Slots_Row5_4Pre[] panelChilds = PanelObj.GetComponentsInChildren<Slots_Row5_4Pre>();
        for (int i = 0; i < panelChilds.Length; i++)
        {
            if (IconIndex != -1)
            {
                panelChilds[i].F_ChangeIconPicByIndexAlpha(IconIndex, Result);
            }
            else
            {
            }
        }
    }

    /// <summary>
    /// 根据Slots公用索引得到返回的行索引及行对应的RowIconIndex(行中索引，0--3)
    /// </summary>
    /// <param name="iconIndex">Slots中的索引(0――19)</param>
    /// <param name="rowIconIndex">返回行中索引</param>
    /// <returns></returns>
    private Transform GetRowBySlotsIconIndex(int iconIndex, out int rowIconIndex)
    {
        // Maps a shared index to its row holder and slot, four per row. For example, 13 - 15 is
        // not above 0 but 13 - 11 is, giving Row_4, slot 1, and 4 gives Row_2, slot 0. Values
        // below 0 fall through to Row_1 with the same negative slot, and values above 19 give
        // Row_5 with a slot above 3.
        if (iconIndex - 15 > 0)
        {
            rowIconIndex = iconIndex - 16;
            return Row_5;
        }
        else if (iconIndex - 11 > 0)
        {
            rowIconIndex = iconIndex - 12;
            return Row_4;
        }
        else if (iconIndex - 7 > 0)
        {
            rowIconIndex = iconIndex - 8;
            return Row_3;
        }
        else if (iconIndex - 3 > 0)
        {
            rowIconIndex = iconIndex - 4;
            return Row_2;
        }
        else
        {
            rowIconIndex = iconIndex;
            return Row_1;
        }
    }
    #endregion

    #region LockWild音效
    /// <summary>
    /// 初始化LockWild音效
    /// </summary>
    private void InitLockWildSoundEff()
    {
        // Start loads this only when V_LockWildSound is set; otherwise the clip stays null.
        string missionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        string LockWildSoundName = m_ControlMgr.m_DBMgr.m_slotsDB.V_LockWildSound;
        m_LockWildAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, LockWildSoundName);
    }

    /// <summary>
    /// 初始化FreeSpinWild音效
    /// </summary>
    private void InitFreeSpinWildSoundEff()
    {
        string missionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        string FreeSpinWildSoundName = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreespinWildSound;
        m_FreeSpinWildAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, FreeSpinWildSoundName);
    }

    /// <summary>
    /// 执行LockWild音效
    /// </summary>
    public void PlayLockWildEff()
    {
        // Plays once, without looping, using whatever clip Start loaded.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_LockWildAudio, false);
        }
    }

    /// <summary>
    /// 执行FreeSpinWild音效
    /// </summary>
    public void PlayFreeSpinWildEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_FreeSpinWildAudio, false);
        }
    }
    #endregion

    #region Bonus Scatter加速音效
    /// <summary>
    /// 初始化Bonus Scatter加速音效
    /// </summary>
    private void initSoundEff()
    {
        string missionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        // The clip is tested through Unity's object truth check. Without a SpcSpeedUp clip in the
        // mission pack, the inspector default SpeedSoundDelayDef is used.
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, "SpcSpeedUp")) 
        {
            m_BonusScatterDelayAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, "SpcSpeedUp");
        }
        else
        {
            m_BonusScatterDelayAudio = SpeedSoundDelayDef;
        }
    }

    /// <summary>
    /// 执行Bonus Scatter加速音效
    /// </summary>
    public void PlayBonusScatterEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            // Keeps a single loop: if the clip is already playing, the stored source is stopped,
            // and a new looping source is started and stored.
            if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_BonusScatterDelayAudio))
            {
                m_BonusScatterDelaySource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_BonusScatterDelayAudio,true);
            }
            else
            {
                if (m_BonusScatterDelaySource)
                {
                    m_BonusScatterDelaySource.Stop();
                }
                m_BonusScatterDelaySource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_BonusScatterDelayAudio,true);
            }
        }
    }

    /// <summary>
    /// 停止Bonus Scatter加速音效
    /// </summary>
    public void StopBonusScatterEff()
    {
        // Stops the stored loop, but only while effects are on.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            if (m_BonusScatterDelaySource)
            {
                m_BonusScatterDelaySource.Stop();
            }
        }
    }
    #endregion

    #region 单行停止音效
    /// <summary>
    /// 初始化单行停止音效
    /// </summary>
    private void initNewSpeedSoundEff()
    {
        string missionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        // Same fallback scheme as the speed-up sound, using SpcStop and SpeedSoundStopDef.
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, "SpcStop"))
        {
            m_NewSpeedAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, "SpcStop");
        }
        else
        {
            m_NewSpeedAudio = SpeedSoundStopDef;
        }
    }

    /// <summary>
    /// 执行单行停止音效
    /// </summary>
    public void PlayNewSpeedEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            // Does not loop. A repeat while the sound is still playing stops the stored source and
            // starts a new one.
            if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_NewSpeedAudio))
            {
                m_NewSpeedSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_NewSpeedAudio, false);
            }
            else
            {
                if (m_NewSpeedSource)
                {
                    m_NewSpeedSource.Stop();
                }
                m_NewSpeedSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_NewSpeedAudio, false);
            }
        }
    }
    #endregion


    #region 加速动画
    /// <summary>
    /// 创建之前所有有bonus的行的加速动画
    /// </summary>
    /// <param name="index">到第几行为止</param>
    private void StartAllBeforeBounsAnim(int index)
    {
        // The range includes index, so StartAllBeforeBounsAnim(2) walks rows 0, 1 and 2. Each
        // animated row's bonus count is zeroed, so the later bonus helpers skip it until the
        // counts are rebuilt.
        for (int i = 0; i <= index; i++)
        {
            if (m_bonusList[i] > 0)
            {
                m_bonusList[i] = 0;
                CreateFreeSpinAniObj(i, false);
            }
        }
    }

    /// <summary>
    /// 创建之前所有有scatter的行的加速动画
    /// </summary>
    /// <param name="index">到第几行为止</param>
    private void StartAllBeforeScatterAnim(int index)
    {
        for (int i = 0; i <= index; i++)
        {
            // Scatter rows get animations stored in the scatter list, which
            // CleanAllScatterSpeedUpObj can remove on its own.
            if (m_scatterList[i] > 0)
            {
                m_scatterList[i] = 0;
                CreateFreeSpinAniObj(i, true);
            }
        }
    }

    /// <summary>
    /// 创建当前行bonus和scatter的加速动画
    /// </summary>
    /// <param name="index">行数</param>
    private void StartBeforeBounsScatterAnim(int index)
    {
        // Animates one row for both kinds and zeroes each count it uses.
        if (m_bonusList[index] > 0)
        {
            m_bonusList[index] = 0;
            CreateFreeSpinAniObj(index, false);
        }
        if (m_scatterList[index] > 0)
        {
            m_scatterList[index] = 0;
            CreateFreeSpinAniObj(index, true);
        }
    }

    /// <summary>
    /// 结束时创建当前行bonus的加速动画
    /// </summary>
    /// <param name="index">行数</param>
    private void EndBeforeBounsAnim(int index)
    {
        // Animates the row if it holds bonus icons; it leaves the bonus count as it is.
        if (m_bonusList[index] > 0)
        {
            CreateFreeSpinAniObj(index, false);
        }
    }

    /// <summary>
    /// 结束时创建当前行scatter的加速动画
    /// </summary>
    /// <param name="index">行数</param>
    private void EndBeforeScatterAnim(int index)
    {
        // Animates the row if it holds scatter icons and zeroes that count.
        if (m_scatterList[index] > 0)
        {
            m_scatterList[index] = 0;
            CreateFreeSpinAniObj(index, true);
        }
    }
    #endregion

    /// <summary>
    /// 创建加速动画
    /// </summary>
    /// <param name="rowNum">行数（做为判断第几个出图动画）</param>
    private void CreateFreeSpinAniObj(int rowNum,bool ifScatter = false)
    {
        // Each animation is a new prefab instance at this object's origin, named after the row
        // index that is also handed to F_Init.
        GameObject newPanel = (GameObject)Instantiate(speedUpAnim_pre);
        newPanel.name = "speedUp" + rowNum;
        newPanel.transform.parent = transform;
        newPanel.transform.localPosition = new Vector3(0, 0, 0);
        newPanel.transform.localScale = new Vector3(1, 1, 1);
        //获取预设脚本
        SpeedUpAnim_pre scr = newPanel.GetComponent<SpeedUpAnim_pre>();
        if (scr != null)
        {
            scr.F_Init(rowNum);
        }
        else
        {
            Debug.LogError("没有找到FreeSpinAni动画");
        }

        // The list chosen here decides which clean-up method removes the object.
        if (ifScatter == true)
        {
            ScatterspeedUpList.Add(newPanel);
        }
        else
        {
            BonusspeedUpList.Add(newPanel);
        }
    }

    /// <summary>
    /// 创建第一个scatter出图后面的动画
    /// </summary>
    /// <param name="PosNum">动画出图的位置</param>
    private void CreateFirstFreeSpinAniObj(int PosNum)
    {
        // Named speedUp plus the shared index, and added to neither list, so the clean-up methods
        // in this class do not remove it.
        GameObject newPanel = (GameObject)Instantiate(FirstSpeedUpAnim_pre);
        newPanel.name = "speedUp" + PosNum;
        newPanel.transform.parent = transform;
        newPanel.transform.localPosition = new Vector3(0, 0, 0);
        newPanel.transform.localScale = new Vector3(1, 1, 1);
        //获取预设脚本
        firstSpeedUpAnim_pre scr = newPanel.GetComponent<firstSpeedUpAnim_pre>();
        if (scr != null)
        {
            scr.F_Init(PosNum);
        }
        else
        {
            Debug.LogError("没有找到FreeSpinAni动画");
        }
    }

    /// <summary>
    /// 删除所有为scatter的加速动画
    /// </summary>
    private void CleanAllScatterSpeedUpObj()
    {
        // Destroys and forgets only the scatter-kind speed-up objects.
        if (ScatterspeedUpList.Count > 0)
        {
            for (int i = 0; i < ScatterspeedUpList.Count; i++)
            {
                Destroy(ScatterspeedUpList[i]);
            }
            ScatterspeedUpList.Clear();
        }
    }

    /// <summary>
    /// 删除所有的加速动画
    /// </summary>
    private void CleanAllSpeedUpObj()
    {
        // Destroys both kinds of speed-up objects and empties both lists.
        if (ScatterspeedUpList.Count > 0)
        {
            for (int i = 0; i < ScatterspeedUpList.Count; i++)
            {
                Destroy(ScatterspeedUpList[i]);
            }
            ScatterspeedUpList.Clear();
        }
        if (BonusspeedUpList.Count > 0)
        {
            for (int i = 0; i < BonusspeedUpList.Count; i++)
            {
                Destroy(BonusspeedUpList[i]);
            }
            BonusspeedUpList.Clear();
        }
    }

    /// <summary>
    /// 清除添加的变大的动画
    /// </summary>
    public void F_DesSpeedUpAnim()
    {
        // Public entry point that removes all speed-up objects of both kinds.
        CleanAllSpeedUpObj();
    }

    /// <summary>
    /// 马上停止状态下的落轮方式
    /// </summary>
    private void StopRowRunCommon()
    {
        // Per-row counts are rebuilt from the new result only when speed-up is configured.
        // StopRollRow then stops the row selected by m_RecvCount, which is 0 after a completed
        // spin.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != "" || m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpSoundName != "")//Bonus Scatter加速
        {
            initScatterBonusCount();
        }
        StopRollRow();
    }

    /// <summary>
    /// 立刻停止状态下，能立刻停下来的行统一处理
    /// </summary>
    private void StopAllRowRun()
    {
        // Stops every row at once in mode 0 without touching m_RecvCount.
        StopRowRun(Row_1, 0);
        StopRowRun(Row_2, 0);
        StopRowRun(Row_3, 0);
        StopRowRun(Row_4, 0);
        StopRowRun(Row_5, 0);
    }
}
