/*
 * Drives a five-reel slot display with four icons per reel, addressed by a flat icon index 0-19
 * (column * 4 + slot). It builds one row-image strip per reel, starts the reels one at a time from
 * Update, and stops them in a chain: each report through RowStartEnd advances m_RecvCount, and
 * StopRollRow then stops the next reel. Events from the event manager feed in the spin result,
 * forced stops, clone triggers and per-icon changes, and SpinEnd goes back out once every reel has
 * reported through RowInEnd. While reels stop, per-column counts of bonus and scatter icons from
 * the slots database decide when speed-up sounds play and when highlight animation objects are
 * created; those objects are kept in two lists and destroyed later. Clone columns, respin checks
 * and the middle big icon step share the same stop chain through one-shot flags that StopRowRun
 * and RowInEnd consume.
 */
using UnityEngine;
using System.Collections.Generic;

public class Slots3_1_3_pre : ViewBase, EventHandler
{
    /// <summary>
    /// Prefab that CreateRowImg instantiates for each reel strip. It needs a Slots_Row5_4Pre
    /// component; without one an error is logged and the strip is left in the scene uninitialised.
    /// </summary>
    public GameObject RowImgPreObj;
    /// <summary>
    /// Plays the middle big icon step. It is given this gameObject and the name
    /// MiddleBigIconShowEnd, the method that resumes the deferred stop chain.
    /// </summary>
    public SlotsRewardMgr SlotsReward;
    /// <summary>
    /// Parents of the five reels, left to right. Column index 0-4 in the other methods maps to
    /// Row_1-Row_5, and every per-reel command goes to the Slots_Row5_4Pre strips found under these
    /// transforms.
    /// </summary>
    public Transform Row_1;
    public Transform Row_2;
    public Transform Row_3;
    public Transform Row_4;
    public Transform Row_5;
    /// <summary>
    /// Prefab that CreateClone instantiates over a reel whose column has an entry in V_ChangeIcon.
    /// </summary>
    public GameObject SlotClone;

    /// <summary>
    /// Read only by the end-of-spin test in RowInEnd and by one scatter threshold in StopRollRow.
    /// The switches, the flat-index tables and the scan loops are fixed to five reels, so changing
    /// this value alone does not change the number of reels.
    /// </summary>
    public int RowCount = 5;
    /// <summary>
    /// Icons per reel, used to build flat indexes (column * IconInRowCount + slot) and scatter
    /// thresholds. GetRowBySlotsIconIndex and the respin checks use fixed ranges of four: for
    /// example column 2, slot 3 is flat index 11.
    /// </summary>
    public int IconInRowCount = 4;
    /// <summary>
    /// Next reel that Update will start. It advances after each StartRollRow and goes back to 0
    /// after the fifth reel.
    /// </summary>
    private int m_StartRow = 0;
    /// <summary>
    /// Number of RowStartEnd reports in the current stop chain. StopRollRow switches on it: 0-4
    /// stop Row_1-Row_5 and 5 runs the wrap-up. It is reset to 0 wherever this class sends SpinEnd.
    /// </summary>
    private int m_RecvCount = 0;
    /// <summary>
    /// Clone components created by CreateClone. CleanAllCloneObj destroys them together.
    /// </summary>
    private List<Slots_Clone> m_CloneScr = new List<Slots_Clone>();
    private Slots_Row5_4Pre m_RowPre_1;
    /// <summary>
    /// Set by RowInEnd once all reels have reported. The next Update consumes it and sends SpinEnd.
    /// </summary>
    private bool m_IsSendEndMsg = false;
    /// <summary>
    /// Set by the stagger timer in Update and consumed in the same Update call to start exactly one
    /// reel.
    /// </summary>
    private bool m_IsStartRollRow = false;
    /// <summary>
    /// Set after m_DelayTime has passed since Start. It makes Update send one SpinEnd.
    /// </summary>
    private bool m_IsFirstOk = false;
    /// <summary>
    /// While true, RowStartEnd does not continue the stop chain, because StopAllRowRun has already
    /// stopped every reel.
    /// </summary>
    private bool m_IsMoneyNotSpin = false;
    /// <summary>
    /// Keeps the start-stagger timer running until all five reels have been started.
    /// </summary>
    private bool m_IfWait = false;
    private bool m_IfFirst = false;
    private float m_WaitGo = 0f;
    /// <summary>
    /// Shared interval for the start stagger and for the initial SpinEnd. At 0.05 s the reels start
    /// roughly 0.05, 0.10 … 0.25 s after StartSpin, frame rate permitting, because Update starts at
    /// most one reel per frame.
    /// </summary>
    private float m_DelayTime = 0.05f;
    private float m_FirstGo = 0f;

    /// <summary>
    /// Running total of columns, among those counted so far, that hold at least one bonus icon.
    /// EveryRowBonusScatterCount fills it and CleanAllBounsScatterValue resets it.
    /// </summary>
    private int m_bounsGOing = 0;
    /// <summary>
    /// Running total of counted columns that hold at least one scatter icon.
    /// </summary>
    private int m_scatterGOing = 0;
    /// <summary>
    /// Running total of scatter icons in the counted columns. It is filled only while
    /// V_SpeedScattarNum is set, and compared against that setting.
    /// </summary>
    private int m_scatterNumGOing = 0;

    /// <summary>
    /// True while a speed-up is pending for the reels still spinning. StopRowRun passes it to
    /// F_RecvEnd for type-1 stops. StopRollRow sets it when enough bonus or scatter columns have
    /// landed and clears it once the speed-up is resolved or the configuration drops it.
    /// </summary>
    private bool m_ifStartBounsScatterEvent = false;
    /// <summary>
    /// One-shot guards so that each sound or animation trigger fires at most once per spin.
    /// initScatterBonusCount clears all of them.
    /// </summary>
    private bool m_ifStartBounsEvent = false;
    private bool m_ifStartScatterEvent = false;
    private bool m_ifStartBounsSoundEvent = false;
    private bool m_ifStartScatterSoundEvent = false;
    private bool m_ifStartScatterSoundEvent2 = false;
    private bool m_ifStartScatterAdminEvent = false;
    private bool m_ifEndBounsSoundEvent = false;
    private bool m_ifEndScatterSoundEvent = false;

    /// <summary>
    /// Per-column counts, index 0-4, of bonus icons (ids 12 or 17). The animation helpers zero a
    /// column's count once its animation has been created, so later triggers skip it.
    /// </summary>
    private List<int> m_bonusList = new List<int>();
    /// <summary>
    /// Per-column counts of scatter icons (id 13). Like the bonus counts, they are zeroed once the
    /// column's scatter animation has been created.
    /// </summary>
    private List<int> m_scatterList = new List<int>();
    /// <summary>
    /// Flat positions of the scatter icons, in scan order, which gives column-major order.
    /// CreateFirstFreeSpinAniObj reads entries 0 and 1.
    /// </summary>
    private List<int> m_scatterPos = new List<int>();

    /// <summary>
    /// Inspector fallbacks, used when the mission pack has no SpcSpeedUp or SpcStop clip.
    /// </summary>
    public AudioClip SpeedSoundDelayDef;
    public AudioClip SpeedSoundStopDef;
    private AudioClip m_BonusScatterDelayAudio;
    /// <summary>
    /// The source returned by the last play is kept so that a replay, or StopBonusScatterEff, can
    /// stop it.
    /// </summary>
    private AudioSource m_BonusScatterDelaySource;
    private AudioClip m_NewSpeedAudio;
    private AudioSource m_NewSpeedSource;
    /// <summary>
    /// One-shot flags for the clone step. The first strip handled in StopRowRun's type 1/2 path
    /// consumes them.
    /// </summary>
    private bool m_CloneDelayStop = false;
    private bool m_CloneChangeIcon = false;
    /// <summary>
    /// Icon id taken from the IconStopChangeClone event. It is passed to F_EndChangeIcon or
    /// F_RealEndChangeIcon.
    /// </summary>
    private int m_CloneChangeIconID = 0;

    /// <summary>
    /// Set when column 4 is a clone column. While it is set, the end-of-spin path in Update skips
    /// SpinEnd, and the IconStopChangeClone handler sends SpinEnd instead.
    /// </summary>
    private bool m_Clone5To4 = false;
    /// <summary>
    /// Column number plus one (1-5) of the clone column that RowInEnd should turn into a clone when
    /// that reel reports; 0 means none is pending.
    /// </summary>
    private int m_CloneHide = 0;

    private AudioClip m_LockWildAudio;
    private AudioClip m_FreeSpinWildAudio;
    /// <summary>
    /// Makes the first strip of the next type 1/2 StopRowRun stop with plain arguments and skip its
    /// type-specific stop.
    /// </summary>
    private bool m_AfterClone = false;
    /// <summary>
    /// Set in case 3 of StopRollRow when three scatter columns play the speed sound. It stops case
    /// 4 from replaying that sound.
    /// </summary>
    private bool m_SpeedFiveSound2 = false;
    /// <summary>
    /// Requests CleanAllCloneObj once m_CloneDelayTime (0.5 s) has passed. Case 5 of StopRollRow
    /// sets it.
    /// </summary>
    private bool m_CleanAllCloneObjDelay = false;
    private float m_CloneDelayGo = 0f;
    private float m_CloneDelayTime = 0.5f;

    private AudioClip m_RespinAudio;
    /// <summary>
    /// Per-reel respin flags. A reel whose four icons all qualify plays its respin animation only
    /// while its flag is still false. The flags are cleared only when V_RespinNum is 2 as Row_2
    /// stops.
    /// </summary>
    private bool m_RespinRow2 = false;
    private bool m_RespinRow3 = false;
    private bool m_RespinRow4 = false;
    private bool m_RespinRow5 = false;

    /// <summary>
    /// Forced stop. Reels stopped while it is set take the type-3 path, which skips clone, speed-up
    /// and respin handling. It is cleared on slotsResultOk and in the wrap-up.
    /// </summary>
    private bool m_IfSpinStop = false; 

    /// <summary>
    /// Per-column speed-up animation prefab for CreateFreeSpinAniObj, and the single-position
    /// prefab for CreateFirstFreeSpinAniObj.
    /// </summary>
    public GameObject speedUpAnim_pre;
    public GameObject FirstSpeedUpAnim_pre;

    /// <summary>
    /// Arm the first-scatter animation for the first and second scatter positions once per spin.
    /// initScatterBonusCount sets both to true.
    /// </summary>
    private bool m_ifFirstAnim = false;
    private bool m_ifSecondAnim = false;

    /// <summary>
    /// Count of RowInEnd reports in the current spin. It is reset to 0 when the end-of-spin flag is
    /// raised.
    /// </summary>
    private int m_StopRowNum = 0;

    /// <summary>
    /// Animation objects from CreateFreeSpinAniObj, split by bonus and scatter so the scatter ones
    /// can be cleared on their own.
    /// </summary>
    private List<GameObject> BonusspeedUpList = new List<GameObject>();
    private List<GameObject> ScatterspeedUpList = new List<GameObject>();

    /* 初始化Respin音频资源 */
    private void initRespinSound()
    {
        // Loaded once. The clip comes from the resource pack named after the current mission and
        // stays null if that pack has no RespinTrigger clip.
        if (m_RespinAudio == null)
        {
            string packName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
            if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(packName, "RespinTrigger") != null)
            {
                m_RespinAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(packName, "RespinTrigger");
            }
        }
    }

    /* 播放Respin音效 */
    private void PlayRespinSound()
    {
        // Plays only while the effect setting is non-zero. The Row_2 stop in StopRollRow calls it
        // when V_RespinNum is 2.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_RespinAudio, false);
        }
    }

    void Start()
    {
        // Registers all eleven events that HandleEventMsg branches on. SpinEnd is among them, so
        // the SpinEnd this class sends also reaches its own cleanup branch.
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
        


        // Builds one strip per reel at its resting position and arms the timer that sends the
        // initial SpinEnd.
        initAllRow();

        // Both speed-up clips are loaded whenever either a speed-up animation or a speed-up sound
        // is configured. StopRowRunCommon and StopRollRow gate the speed-up logic on the same pair
        // of settings.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty || m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpSoundName != string.Empty)
        {
            initSoundEff();
            initNewSpeedSoundEff();
        }

        // Optional wild clips are loaded only when their sound names are configured; otherwise
        // PlayLockWildEff and PlayFreeSpinWildEff pass a null clip.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_LockWildSound != string.Empty)
        {
            InitLockWildSoundEff();
        }

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreespinWildSound != string.Empty)
        {
            InitFreeSpinWildSoundEff();
        }

        // The respin clip is loaded only when a respin setting exists.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Respin != "")
        {
            initRespinSound();
        }
    }

    public void StartSpin()
    {
        // Makes all icons visible again, then lets Update start the reels one by one, m_DelayTime
        // apart.
        StartRun();

        // Cleanup is split by reward style. For goldAndSpecial and SpecialReward, the speed-up
        // objects outlive SpinEnd and are destroyed here when the next spin starts; for other
        // styles, the SpinEnd branch of HandleEventMsg destroys them.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle == EM_RewardStyle.goldAndSpecial || m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle == EM_RewardStyle.SpecialReward)
            {
                F_DesSpeedUpAnim();
            }
        }
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        // The spin result has arrived. Unless funds are short, this starts the stop chain at
        // whatever reel m_RecvCount selects, which is Row_1 after the counter was reset at the
        // previous SpinEnd.
        if (EventId == EM_GAMEEVENT.slotsResultOk)
        {
            m_IfSpinStop = false;

            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NotEnoughMoney)
            {
                // Short of money: every reel stops at once with type 0, and RowStartEnd is told
                // not to continue the chain.
                m_IsMoneyNotSpin = true;
                StopAllRowRun();
            }
            else
            {
                m_IsMoneyNotSpin = false;

                // With a middle big icon configured and a non-empty list, the reels keep spinning
                // until SlotsReward finishes and calls MiddleBigIconShowEnd. An empty list stops
                // the reels at once.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_MiddleBigIcon != string.Empty)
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
        else if (EventId == EM_GAMEEVENT.SpinStop)
        {
            // Forced stop. Any reel stopped after this goes down the type-3 path in StopRollRow,
            // and the looping speed-up sound is cut.
            m_IfSpinStop = true;
            StopBonusScatterEff();
        }

        else if (EventId == EM_GAMEEVENT.PropWildAnim)
        {
            // Parameter1 is the times value and Parameter2 the flat icon index; a times value of 0
            // does nothing. int.Parse throws on a null or non-numeric parameter, here and in the
            // branches below.
            if (int.Parse(Parameter1) != 0)
            {
                PropWildAnim(int.Parse(Parameter1), int.Parse(Parameter2));
            }
        }
        else if (EventId == EM_GAMEEVENT.StartPlayIconAnim)
        {
            // Parameter1 is a flat icon index 0-19. GetRowBySlotsIconIndex maps it to a reel.
            HideIcon(int.Parse(Parameter1));
        }
        else if (EventId == EM_GAMEEVENT.EndPlayIconAnim)
        {
            // Shows every icon on all five reels, not only the one that was hidden.
            ShowIcon();
        }
        else if (EventId == EM_GAMEEVENT.EndFreeSpin || EventId == EM_GAMEEVENT.SpinEnd)
        {
            // Both branches reset the per-spin counters. Speed-up objects are destroyed here only
            // for reward styles other than the two that StartSpin handles.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty)
            {
                CleanAllBounsScatterValue();

                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle != EM_RewardStyle.goldAndSpecial && m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle != EM_RewardStyle.SpecialReward)
                {
                    F_DesSpeedUpAnim();
                }
            }
            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpSoundName != string.Empty)
            {
                CleanAllBounsScatterValue();
            }
        }
        else if (EventId == EM_GAMEEVENT.IconStopChangeClone)
        {
            // The id is kept for F_EndChangeIcon in StopRowRun or for StopRow_4Run.
            m_CloneChangeIconID = int.Parse(Parameter1);
            // Column-4 clone path, which ends the spin itself. With m_RecvCount already at 5,
            // RowStartEnd moves it to 6, where StopRollRow does nothing. Row_4's strips then get
            // the final icon, the counter and flag are reset, and SpinEnd is sent because Update
            // skipped it while the flag was set.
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
                // Otherwise the chain continues to the next reel. Its first strip in StopRowRun
                // consumes both flags, takes the new icon and stops plainly.
                m_AfterClone = true;
                m_CloneChangeIcon = true;
                RowStartEnd();
            }
        }
        else if (EventId == EM_GAMEEVENT.StartClone)
        {
            // Recounts the per-column bonus and scatter icons from the database.
            initClone();
        }
        else if (EventId == EM_GAMEEVENT.ChangeIconPic)
        {
            ChangeIcon(int.Parse(Parameter1), int.Parse(Parameter2));
        }
        else if (EventId == EM_GAMEEVENT.ChangeIconPicAlpha)
        {
            ChangeIconAlpha(int.Parse(Parameter1), int.Parse(Parameter2));
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Start stagger. It fires every m_DelayTime while m_IfWait is set, and the flag it raises
        // is consumed further down in this same call.
        if (m_IfWait)
        {
            m_WaitGo += Time.deltaTime;
            if (m_WaitGo >= m_DelayTime)
            {
                m_WaitGo = 0f;
                m_IsStartRollRow = true;
            }
        }
        // One-time timer from Start. It raises m_IsFirstOk, which this same call turns into a
        // SpinEnd.
        if (m_IfFirst)
        {
            m_FirstGo += Time.deltaTime;
            if (m_FirstGo >= m_DelayTime)
            {
                m_FirstGo = 0f;
                m_IfFirst = false;
                m_IsFirstOk = true;
            }
        }
        // Clones are destroyed once more than m_CloneDelayTime has passed since case 5 of
        // StopRollRow requested it; the comparison is strict.
        if (m_CleanAllCloneObjDelay)
        {
            m_CloneDelayGo += Time.deltaTime;

            if (m_CloneDelayGo > m_CloneDelayTime)
            {
                m_CloneDelayGo = 0f;
                m_CleanAllCloneObjDelay = false;
                CleanAllCloneObj();
            }
        }
        if (m_IsSendEndMsg)
        {
            m_IsSendEndMsg = false;

			// The looping speed-up sound is stopped on every spin end, including the column-4
			// clone case that does not send SpinEnd here.
			StopBonusScatterEff();


            // When column 4 is a clone column, SpinEnd and the m_RecvCount reset are left to the
            // IconStopChangeClone handler, so the spin does not end before the clone swap.
            if (!m_Clone5To4)
            {
                m_RecvCount = 0;
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinEnd, null, null);
            }
        }
        if (m_IsFirstOk)
        {
            m_IsFirstOk = false;
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinEnd, null, null);
        }
        // Starts the reel selected by m_StartRow. After Row_5 (m_StartRow reaches 5) the timer
        // stops and the counter goes back to 0 for the next spin.
        if (m_IsStartRollRow)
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

    private void MiddleBigIconShowEnd()
    {
        // Resumes the stop chain that slotsResultOk deferred while the middle big icon played.
        StopRowRunCommon();
    }

    /// <summary>
    /// 初始化每列Scatter/Bonus数量
    /// </summary>
    private void initScatterBonusCount()
    {
        // Starts a new spin's speed-up tracking: every one-shot guard is cleared and both
        // first-scatter guards are armed before the columns are scanned again.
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
        // Scans five columns whatever RowCount holds, at flat index i * IconInRowCount + j. Ids 12
        // and 17 count as bonus and 13 as scatter. For example, a 13 at column 1, slot 2 adds 1 to
        // m_scatterList[1] and appends 6 to m_scatterPos.
        for (int i = 0; i < 5; i++)
        {
            m_bonusList.Add(0);
            m_scatterList.Add(0);
            for (int j = 0; j < IconInRowCount; j++)
            {
                if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(i * IconInRowCount + j) == 12 || m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(i * IconInRowCount + j) == 17)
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
    /// 初始化每列Scatter/Bonus数量
    /// </summary>
    private void initClone()
    {
        // Same scan as initScatterBonusCount, but the trigger guards and first-scatter flags are
        // left as they are, so triggers that already fired this spin are not re-armed.
        m_bonusList.Clear();
        m_scatterList.Clear();
        m_scatterPos.Clear();
        for (int i = 0; i < 5; i++)
        {
            m_bonusList.Add(0);
            m_scatterList.Add(0);
            for (int j = 0; j < IconInRowCount; j++)
            {
                if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(i * IconInRowCount + j) == 12 || m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(i * IconInRowCount + j) == 17)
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

    private void CleanAllBounsScatterValue()
    {
        // Clears the running totals that EveryRowBonusScatterCount builds, and the case-3 sound
        // mark.
        m_bounsGOing = 0;
        m_scatterGOing = 0;
        m_scatterNumGOing = 0;
        m_SpeedFiveSound2 = false;
    }


    private void initAllRow()
    {
        // All five strips are created at the resting y of -207 (isFirst true).
        CreateRowImg(Row_1, 0, true);
        CreateRowImg(Row_2, 1, true);
        CreateRowImg(Row_3, 2, true);
        CreateRowImg(Row_4, 3, true);
        CreateRowImg(Row_5, 4, true);
        m_IfFirst = true;
    }

    private void CreateRowImg(Transform PanelObj, int rowNum, bool isFirst = false)
    {
        // First strips sit at local y -207. Replacement strips created by RowLevelOutEnd start at
        // 621 instead.
        float startY = -207f;
        if (!isFirst)
        {
            startY = 621f;
        }
        GameObject rowImgObj = (GameObject)Instantiate(RowImgPreObj);
        rowImgObj.name = "rowImg_" + rowNum;
        // The parent is set first so that the local position and scale below are relative to the
        // reel panel.
        rowImgObj.transform.parent = PanelObj;
        rowImgObj.transform.localPosition = new Vector3(0f, startY, -1f);
        rowImgObj.transform.localScale = new Vector3(1f, 1f, 1f);

        Slots_Row5_4Pre imgScr = rowImgObj.GetComponent<Slots_Row5_4Pre>();
        if (imgScr != null)
        {
            // The strip gets this gameObject as its recvObj before F_InitImg receives the column
            // and the first-strip flag.
            imgScr.recvObj = gameObject;
            imgScr.F_InitImg(rowNum, isFirst);
        }
        else
        {
            Debug.LogError("创建单行图标元素时无法找到指定脚本！");
        }
    }
    private void StartRun()
    {
        //显示所有图标
        ShowAllRowIcon();
        // Arms the stagger timer. Update then starts Row_1 to Row_5, one per elapsed interval.
        m_IfWait = true;
    }

    #region 滚动控制相关函数

    private void StartRollRow()
    {
        // m_StartRow 0-4 picks Row_1-Row_5; any other value starts nothing.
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
            default:
                break;
        }
    }

    private void RunRowImg(Transform PanelObj)
    {
        // Every strip under the reel is started, including a replacement created by
        // RowLevelOutEnd. F_RunOut gets true only during free spins (V_FreeSpinNum > 0) with
        // V_NoviceTips equal to 1.
        Slots_Row5_4Pre[] PanelAry = PanelObj.GetComponentsInChildren<Slots_Row5_4Pre>();
        for (int i = 0; i < PanelAry.Length; i++)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0 && m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1)
            {
                PanelAry[i].F_RunOut(true);
            }
            else
            {
                PanelAry[i].F_RunOut(false);
            }
        }
    }
    #endregion
    #region 克隆函数
    /// <summary>
    /// 创建克隆
    /// </summary>
    /// <param name="index"></param>
    private void CreateClone(int index)
    {
        // Places a clone at the reel panel's local position under this transform. Its V_ChangeIcon
        // entry exists, because m_CloneHide is set only after ContainsKey. Columns 0-3 pass 184
        // and 1-4; column 4 passes -184 and 3. Without Slots_Clone the object is not tracked, so
        // CleanAllCloneObj will not remove it.
        GameObject cloneObj = (GameObject)Instantiate(SlotClone);
        cloneObj.name = "Clone_" + index;
        cloneObj.transform.parent = transform;
        cloneObj.transform.localScale = new Vector3(1f, 1f, 1f);
        switch (index)
        {
            case 0:
                cloneObj.transform.localPosition = Row_1.localPosition;
                Slots_Clone clone_1 = cloneObj.GetComponent<Slots_Clone>();
                if (clone_1 != null)
                {
                    clone_1.F_Init(184f, m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeIcon[0].ToString(), 1);
                    m_CloneScr.Add(clone_1);
                }
                break;
            case 1:
                cloneObj.transform.localPosition = Row_2.localPosition;
                Slots_Clone clone_2 = cloneObj.GetComponent<Slots_Clone>();
                if (clone_2 != null)
                {
                    clone_2.F_Init(184f, m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeIcon[1].ToString(), 2);
                    m_CloneScr.Add(clone_2);
                }
                break;
            case 2:
                cloneObj.transform.localPosition = Row_3.localPosition;
                Slots_Clone clone_3 = cloneObj.GetComponent<Slots_Clone>();
                if (clone_3 != null)
                {
                    clone_3.F_Init(184f, m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeIcon[2].ToString(), 3);
                    m_CloneScr.Add(clone_3);
                }
                break;
            case 3:
                cloneObj.transform.localPosition = Row_4.localPosition;
                Slots_Clone clone_4 = cloneObj.GetComponent<Slots_Clone>();
                if (clone_4 != null)
                {
                    clone_4.F_Init(184f, m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeIcon[3].ToString(), 4);
                    m_CloneScr.Add(clone_4);
                }
                break;
            case 4:
                cloneObj.transform.localPosition = Row_5.localPosition;
                Slots_Clone clone_5 = cloneObj.GetComponent<Slots_Clone>();
                if (clone_5 != null)
                {
                    clone_5.F_Init(-184f, m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeIcon[4].ToString(), 3);
                    m_CloneScr.Add(clone_5);
                }
                break;
            default:
                break;
        }


    }

    /// <summary>
    /// 清除所有克隆物体
    /// </summary>
    private void CleanAllCloneObj()
    {
        // Destroys every tracked clone and empties the list. It runs through the delayed flag in
        // Update.
        foreach (Slots_Clone Clone in m_CloneScr)
        {
            Destroy(Clone.gameObject);
        }
        m_CloneScr.Clear();
    }
    #endregion


    /// <summary>
    /// Stops one reel per call, chosen by m_RecvCount. After a forced stop each case takes the
    /// type-3 path. Otherwise it marks a clone column, counts the column before the reel being
    /// stopped, fires speed-up sounds and animations, and picks the stop type from the respin rules
    /// and the pending speed-up flag.
    /// </summary>
    private void StopRollRow()
    {
        switch (m_RecvCount)
        {
            case 0:
                if (m_IfSpinStop)
                {
                    StopRowRun(Row_1, 3);
                }
                else
                {
                    // Column 0 is a clone column. The strip's stop is delayed through
                    // F_RecvEndDelay in StopRowRun, and RowInEnd turns it into a clone when Row_1
                    // reports.
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Clone != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeIcon.ContainsKey(0))
                    {
                        m_CloneDelayStop = true;
                        m_CloneHide = 1;
                    }
                    // Row_1 has no respin or speed-up handling and stops with type 1.
                    StopRowRun(Row_1, 1);
                }
                break;
            case 1:
                if (m_IfSpinStop)
                {
                    StopRowRun(Row_2, 3);
                }
                else
                {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Clone != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeIcon.ContainsKey(1))
                    {
                        m_CloneDelayStop = true;
                        m_CloneHide = 2;
                    }
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty || m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpSoundName != string.Empty)
                    {
                        // Counting runs one column behind the reel being stopped. Row_1 has
                        // already stopped, so column 0 is added now, before Row_2 stops.
                        EveryRowBonusScatterCount(0);

                        // With exactly one scatter column so far, the first-scatter animation is
                        // created once at m_scatterPos[0]. m_scatterGOing equal to 1 guarantees
                        // that list has an entry. Both sound branches do the same thing here.
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstSpeedUpAnimName != string.Empty)
                        {
                            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpSoundName != string.Empty)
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
                        // First column with a bonus: Row_1's strips get F_ChangeSpeedSound, once
                        // per spin.
                        if (m_bounsGOing > 0 && !m_ifStartBounsSoundEvent)
                        {
                            m_ifStartBounsSoundEvent = true;
                            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty || m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedFiveSoundName != string.Empty)
                            {
                                StopRowRunSound(Row_1);
                            }
                        }
                        // With V_SpeedScattarNum set, the trigger is any scatter icon at all;
                        // otherwise it is any scatter column. Either way it fires once per spin
                        // through m_ifStartScatterSoundEvent.
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedScattarNum != string.Empty)
                        {
                            if (m_scatterNumGOing > 0 && !m_ifStartScatterSoundEvent)
                            {
                                m_ifStartScatterSoundEvent = true;
                                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty || m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedFiveSoundName != string.Empty)
                                {
                                    StopRowRunSound(Row_1);
                                }
                            }
                        }
                        else
                        {
                            if (m_scatterGOing > 0 && !m_ifStartScatterSoundEvent)
                            {
                                m_ifStartScatterSoundEvent = true;
                                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty || m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedFiveSoundName != string.Empty)
                                {
                                    StopRowRunSound(Row_1);
                                }
                            }
                        }
                    }
                    // Respin mode, meaning V_RespinNum is not -1. At exactly 2 the respin sound
                    // plays and the flags for Row_2-Row_5 are cleared, so each of those reels can
                    // play its respin animation again.
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum != -1)
                    {
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum == 2)
                        {
                            PlayRespinSound();
                            m_RespinRow2 = false;
                            m_RespinRow3 = false;
                            m_RespinRow4 = false;
                            m_RespinRow5 = false;
                        }

                        // Row_2 holds flat indexes 4-7. Only when all four are 8, 9 or 11 and the
                        // reel has already played its animation does it stop plainly with type 1.
                        // Every other outcome stops with type 2 and creates a scatter-list
                        // animation for column 1.
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(4) == 8 || m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(4) == 9 || m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(4) == 11)
                        {
                            if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(5) == 8 || m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(5) == 9 || m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(5) == 11)
                            {
                                if ((m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(6) == 8 || m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(6) == 9 || m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(6) == 11) && (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(7) == 8 || m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(7) == 9 || m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(7) == 11))
                                {
                                    if (!m_RespinRow2)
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
                        // Outside respin mode, Row_2 stops with type 1 carrying the pending
                        // speed-up flag.
                        StopRowRun(Row_2, 1);
                    }
                }
                break;
            case 2:
                if (m_IfSpinStop)
                {
                    StopRowRun(Row_3, 3);
                }
                else
                {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Clone != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeIcon.ContainsKey(2))
                    {
                        m_CloneDelayStop = true;
                        m_CloneHide = 3;
                    }
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty || m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpSoundName != string.Empty)
                    {
                        // Column 1 is counted while Row_3 is still spinning.
                        EveryRowBonusScatterCount(1);

                        // With a speed-up sound configured, only a second scatter column triggers
                        // the first-scatter animation here, at m_scatterPos[1]. Without one, a
                        // first scatter column that missed its animation in case 1 still gets it
                        // at m_scatterPos[0].
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstSpeedUpAnimName != string.Empty)
                        {
                            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpSoundName != string.Empty)
                            {
                                if (m_scatterGOing == 2 && m_ifSecondAnim)
                                {
                                    m_ifSecondAnim = false;
                                    CreateFirstFreeSpinAniObj(m_scatterPos[1]);
                                }
                            }
                            else
                            {
                                if (m_scatterGOing == 1)
                                {
                                    if (m_ifFirstAnim)
                                    {
                                        m_ifFirstAnim = false;
                                        CreateFirstFreeSpinAniObj(m_scatterPos[0]);
                                    }
                                }
                                else if (m_scatterGOing == 2 && m_ifSecondAnim)
                                {
                                    m_ifSecondAnim = false;
                                    CreateFirstFreeSpinAniObj(m_scatterPos[1]);
                                }
                            }
                        }
                        if (m_bounsGOing > 0 && !m_ifStartBounsSoundEvent)
                        {
                            m_ifStartBounsSoundEvent = true;
                            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty || m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedFiveSoundName != string.Empty)
                            {
                                StopRowRunSound(Row_2);
                            }
                        }
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedScattarNum != string.Empty)
                        {
                            if (m_scatterNumGOing > 0 && !m_ifStartScatterSoundEvent)
                            {
                                m_ifStartScatterSoundEvent = true;
                                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedFiveSoundName != string.Empty)
                                {
                                    StopRowRunSound(Row_2);
                                }
                            }
                            // A second scatter column replays the speed sound once, guarded
                            // separately from the first.
                            if (m_scatterGOing > 1 && !m_ifStartScatterSoundEvent2)
                            {
                                m_ifStartScatterSoundEvent2 = true;
                                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedFiveSoundName != string.Empty)
                                {
                                    StopRowRunSound(Row_2);
                                }
                            }
                        }
                        else
                        {
                            if (m_scatterGOing > 0 && !m_ifStartScatterSoundEvent)
                            {
                                m_ifStartScatterSoundEvent = true;
                                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty)
                                {
                                    StopRowRunSound(Row_2);
                                }
                            }
                        }
                        // Two bonus columns among columns 0-1: the speed-up becomes pending for
                        // the remaining reels, and one animation is created for each bonus column
                        // up to column 1.
                        if (m_bounsGOing > 1)
                        {
                            if (!m_ifStartBounsScatterEvent)
                            {
                                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty || m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedFiveSoundName != string.Empty)
                                {
                                    StopRowRunSound(Row_2);
                                }
                                m_ifStartBounsScatterEvent = true;
                            }
                            if (!m_ifStartBounsEvent)
                            {
                                m_ifStartBounsEvent = true;
                                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty)
                                {
                                    StartAllBeforeBounsAnim(1);
                                }
                            }
                        }

                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedScattarNum != string.Empty)
                        {
                            // The estimate allows the next column to add up to IconInRowCount
                            // scatters. Example with V_SpeedScattarNum "5" and IconInRowCount 4:
                            // one scatter in columns 0-1 gives 1 + 4 = 5, which meets the
                            // threshold, while none gives 4, which does not. int.Parse throws if
                            // the setting is not an integer string.
                            if (m_scatterNumGOing + IconInRowCount >= int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedScattarNum))
                            {
                                if (!m_ifStartBounsScatterEvent)
                                {
                                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty || m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedFiveSoundName != string.Empty)
                                    {
                                        StopRowRunSound(Row_2);
                                    }
                                    m_ifStartBounsScatterEvent = true;
                                }

                                if (!m_ifStartScatterEvent)
                                {
                                    m_ifStartScatterEvent = true;
                                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty)
                                    {
                                        StartAllBeforeScatterAnim(1);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Without a count threshold, two scatter columns are enough to make
                            // the speed-up pending.
                            if (m_scatterGOing > 1)
                            {
                                if (!m_ifStartBounsScatterEvent)
                                {
                                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty || m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedFiveSoundName != string.Empty)
                                    {
                                        StopRowRunSound(Row_2);
                                    }
                                    m_ifStartBounsScatterEvent = true;
                                }

                                if (!m_ifStartScatterEvent)
                                {

                                    m_ifStartScatterEvent = true;
                                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty)
                                    {
                                        StartAllBeforeScatterAnim(1);
                                    }
                                }
                            }
                        }
                    }
                    // Row_3 uses the same respin rule as Row_2 on flat indexes 8-11, with its own
                    // flag and animation for column 2.
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum != -1)
                    {
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(8) == 8 || m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(8) == 9 || m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(8) == 11)
                        {
                            if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(9) == 8 || m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(9) == 9 || m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(9) == 11)
                            {
                                if ((m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(10) == 8 || m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(10) == 9 || m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(10) == 11) && (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(11) == 8 || m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(11) == 9 || m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(11) == 11))
                                {
                                    if (!m_RespinRow3)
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
                    else if (m_ifStartBounsScatterEvent)
                    {
                        // Outside respin mode with a speed-up pending, ifDelay is true when column
                        // 2 itself holds a bonus or scatter icon.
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
            case 3:
                if (m_IfSpinStop)
                {
                    StopRowRun(Row_4, 3);
                }
                else
                {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Clone != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeIcon.ContainsKey(3))
                    {
                        m_CloneDelayStop = true;
                        m_CloneHide = 4;
                    }
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty || m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpSoundName != string.Empty)
                    {
                        // Column 2 is counted while Row_4 is still spinning.
                        EveryRowBonusScatterCount(2);

                        // With a speed-up sound configured nothing happens here. Otherwise the
                        // first or second scatter column gets its first-scatter animation, each at
                        // most once per spin.
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstSpeedUpAnimName != string.Empty)
                        {
                            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpSoundName != string.Empty)
                            {

                            }
                            else
                            {
                                if (m_scatterGOing == 1)
                                {
                                    if (m_ifFirstAnim)
                                    {
                                        m_ifFirstAnim = false;
                                        CreateFirstFreeSpinAniObj(m_scatterPos[0]);
                                    }
                                }
                                else if (m_scatterGOing == 2 && m_ifSecondAnim)
                                {
                                    m_ifSecondAnim = false;
                                    CreateFirstFreeSpinAniObj(m_scatterPos[1]);
                                }
                            }
                        }
                        if (m_bounsGOing > 0 && !m_ifStartBounsSoundEvent)
                        {
                            m_ifStartBounsSoundEvent = true;
                            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty || m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedFiveSoundName != string.Empty)
                            {
                                StopRowRunSound(Row_3);
                            }
                        }
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedScattarNum != string.Empty)
                        {
                            // The sound plays if the scatters so far, plus the most the two
                            // unstopped columns could add, reach the threshold. With RowCount 5
                            // and IconInRowCount 4 that is m_scatterNumGOing + 8; for example, 1
                            // scatter against a threshold of 9 gives 9 >= 9.
                            if (m_scatterNumGOing > 0 && m_scatterNumGOing + (RowCount - 3) * IconInRowCount >= int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedScattarNum) && !m_ifStartScatterSoundEvent)
                            {
                                m_ifStartScatterSoundEvent = true;
                                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedFiveSoundName != string.Empty)
                                {
                                    StopRowRunSound(Row_3);
                                }
                            }

                            // Three or more scatter columns replay the speed sound on each case-3
                            // call, with no guard.
                            if (m_scatterGOing > 2)
                            {
                                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedFiveSoundName != string.Empty)
                                {
                                    StopRowRunSound(Row_3);
                                }
                            }
                            else if (m_scatterGOing > 1 && !m_ifStartScatterSoundEvent2)
                            {
                                m_ifStartScatterSoundEvent2 = true;
                                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedFiveSoundName != string.Empty)
                                {
                                    StopRowRunSound(Row_3);
                                }
                            }
                        }
                        else
                        {
                            if (m_scatterGOing > 0 && !m_ifStartScatterSoundEvent)
                            {
                                m_ifStartScatterSoundEvent = true;
                                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty)
                                {
                                    StopRowRunSound(Row_3);
                                }
                            }
                        }
                        // Bonus icons in two of columns 0-2: the speed-up becomes pending and
                        // animations are created for all bonus columns up to column 2, once per
                        // spin.
                        if (m_bounsGOing > 1)
                        {
                            if (!m_ifStartBounsScatterEvent)
                            {
                                m_ifStartBounsScatterEvent = true;
                            }
                            if (!m_ifStartBounsEvent)
                            {
                                m_ifStartBounsEvent = true;
                                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty || m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedFiveSoundName != string.Empty)
                                {
                                    StopRowRunSound(Row_3);
                                }
                                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty)
                                {
                                    StartAllBeforeBounsAnim(2);
                                }
                            }
                        }


                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedScattarNum != string.Empty)
                        {
                            // Applies only without a speed-up sound. The estimate again allows
                            // IconInRowCount more scatters from the next column.
                            if (m_scatterNumGOing + IconInRowCount >= int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedScattarNum) && m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpSoundName == string.Empty)
                            {

                                if (!m_ifStartBounsScatterEvent)
                                {
                                    m_ifStartBounsScatterEvent = true;
                                }


                                if (!m_ifStartScatterEvent)
                                {
                                    m_ifStartScatterEvent = true;
                                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedFiveSoundName != string.Empty)
                                    {
                                        StopRowRunSound(Row_3);
                                    }
                                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty)
                                    {
                                        StartAllBeforeScatterAnim(2);
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (m_scatterGOing > 1 && m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpSoundName == string.Empty)
                            {
                                if (!m_ifStartBounsScatterEvent)
                                {
                                    m_ifStartBounsScatterEvent = true;
                                }


                                if (!m_ifStartScatterEvent)
                                {

                                    m_ifStartScatterEvent = true;
                                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty)
                                    {
                                        StopRowRunSound(Row_3);
                                    }
                                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty)
                                    {
                                        StartAllBeforeScatterAnim(2);
                                    }
                                }
                            }
                        }

                        // With a speed-up pending, this checks whether it is already satisfied
                        // after column 2. Three bonus columns, the scatter total reaching
                        // V_SpeedScattarNum, or (without that setting) three scatter columns end
                        // it, and StartBeforeBounsScatterAnim plays column 2's animations.
                        if (m_ifStartBounsScatterEvent)
                        {
                            if (m_bounsGOing > 2)
                            {
                                m_ifEndBounsSoundEvent = true;
                                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty || m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedFiveSoundName != string.Empty)
                                {
                                    StopRowRunSound(Row_3);
                                }
                                m_ifStartBounsScatterEvent = false;
                                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty)
                                {
                                    StartBeforeBounsScatterAnim(2);
                                }
                            }
                            else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedScattarNum != string.Empty)
                            {
                                if (m_scatterNumGOing >= int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedScattarNum))
                                {
                                    m_ifEndScatterSoundEvent = true;
                                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty || m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedFiveSoundName != string.Empty)
                                    {
                                        StopRowRunSound(Row_3);
                                    }
                                    m_ifStartBounsScatterEvent = false;
                                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty)
                                    {
                                        StartBeforeBounsScatterAnim(2);
                                    }
                                }
                                else if (m_scatterGOing > 2 && !m_ifStartScatterAdminEvent)
                                {
                                    m_ifStartScatterAdminEvent = true;
                                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty)
                                    {
                                        StartBeforeBounsScatterAnim(2);
                                    }
                                    m_SpeedFiveSound2 = true;
                                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedFiveSoundName != string.Empty)
                                    {
                                        StopRowRunSound(Row_3);
                                    }
                                }
                            }
                            else 
                            {
                                if (m_scatterGOing > 2)
                                {
                                    m_ifEndScatterSoundEvent = true;
                                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty || m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedFiveSoundName != string.Empty)
                                    {
                                        StopRowRunSound(Row_3);
                                    }
                                    m_ifStartBounsScatterEvent = false;
                                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty)
                                    {
                                        StartBeforeBounsScatterAnim(2);
                                    }
                                }
                            }
                        }



                        // With a speed-up sound and V_NoBonus, the pending flag is dropped after
                        // column 2, and scatter animations that started but never reached their
                        // end are destroyed. With a speed-up sound alone, a started scatter event
                        // is dropped the same way, but a bonus event that has not ended keeps the
                        // speed-up pending.
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpSoundName != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_NoBonus != string.Empty)
                        {
                            m_ifStartBounsScatterEvent = false;

                            if (m_ifStartScatterEvent && !m_ifEndScatterSoundEvent)
                            {
                                CleanAllScatterSpeedUpObj();
                            }
                            
                        }
                        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpSoundName != string.Empty)
                        {
                            if (m_ifStartScatterEvent)
                            {
                                m_ifStartBounsScatterEvent = false;
                            }
                            if (m_ifStartScatterEvent && !m_ifEndScatterSoundEvent)
                            {
                                CleanAllScatterSpeedUpObj();
                            }
                            if (m_ifStartBounsEvent && !m_ifEndBounsSoundEvent)
                            {
                                m_ifStartBounsScatterEvent = true;
                            }
                        }
                    }
                    // Row_4 uses the same respin rule on flat indexes 12-15, with its own flag and
                    // animation for column 3.
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum != -1)
                    {
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(12) == 8 || m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(12) == 9 || m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(12) == 11)
                        {
                            if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(13) == 8 || m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(13) == 9 || m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(13) == 11)
                            {
                                if ((m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(14) == 8 || m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(14) == 9 || m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(14) == 11) && (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(15) == 8 || m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(15) == 9 || m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(15) == 11))
                                {
                                    if (!m_RespinRow4)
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
                    else if (m_ifStartBounsScatterEvent)
                    {
                        // With a speed-up pending, ifDelay is true when column 3 holds a bonus or
                        // scatter icon.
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
                if (m_IfSpinStop)
                {
                    StopRowRun(Row_5, 3);
                }
                else
                {
                    // Column 4 is a clone column. Besides the delayed stop, m_Clone5To4 hands the
                    // end of the spin to the IconStopChangeClone handler.
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Clone != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeIcon.ContainsKey(4))
                    {
                        
                        m_CloneDelayStop = true;
                        m_Clone5To4 = true;
                        m_CloneHide = 5;
                    }
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty || m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpSoundName != string.Empty)
                    {
                        // Column 3 is counted while Row_5 is still spinning.
                        EveryRowBonusScatterCount(3);
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstSpeedUpAnimName != string.Empty)
                        {
                            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpSoundName != string.Empty)
                            {

                            }
                            else
                            {
                                if (m_scatterGOing == 2 && m_ifSecondAnim)
                                {
                                    m_ifSecondAnim = false;
                                    CreateFirstFreeSpinAniObj(m_scatterPos[1]);
                                }
                            }

                        }
                        // This configuration stops Row_5 here, with its own respin check on flat
                        // indexes 16-19. It then leaves the switch, so the generic Row_5 stop
                        // further down does not run a second time.
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpSoundName != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_NoBonus != string.Empty)
                        {
                            m_ifStartBounsScatterEvent = false;

                            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum != -1)
                            {
                                if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(16) == 8 || m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(16) == 9 || m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(16) == 11)
                                {
                                    if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(17) == 8 || m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(17) == 9 || m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(17) == 11)
                                    {
                                        if ((m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(18) == 8 || m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(18) == 9 || m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(18) == 11) && (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(19) == 8 || m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(19) == 9 || m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(19) == 11))
                                        {
                                            if (!m_RespinRow5)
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
                            else if (m_ifStartBounsScatterEvent)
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

                        // Same bonus and scatter arming as in case 3, now over columns 0-3.
                        if (m_bounsGOing > 1)
                        {
                            if (!m_ifStartBounsScatterEvent)
                            {
                                m_ifStartBounsScatterEvent = true;
                            }
                            if (!m_ifStartBounsEvent)
                            {
                                m_ifStartBounsEvent = true;
                                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty || m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedFiveSoundName != string.Empty)
                                {
                                    StopRowRunSound(Row_4);
                                }
                                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty)
                                {
                                    StartAllBeforeBounsAnim(3);
                                }
                            }
                        }


                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedScattarNum != string.Empty)
                        {
                            if (m_scatterNumGOing + IconInRowCount >= int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedScattarNum) && m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpSoundName == string.Empty)
                            {

                                if (!m_ifStartBounsScatterEvent)
                                {

                                    m_ifStartBounsScatterEvent = true;
                                }

                                if (!m_ifStartScatterEvent)
                                {

                                    m_ifStartScatterEvent = true;
                                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedFiveSoundName != string.Empty)
                                    {
                                        StopRowRunSound(Row_4);
                                    }
                                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty)
                                    {
                                        StartAllBeforeScatterAnim(3);
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (m_scatterGOing > 1 && m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpSoundName == string.Empty)
                            {

                                if (!m_ifStartBounsScatterEvent)
                                {

                                    m_ifStartBounsScatterEvent = true;
                                }

                                if (!m_ifStartScatterEvent)
                                {
                                    m_ifStartScatterEvent = true;
                                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty)
                                    {
                                        StopRowRunSound(Row_4);
                                    }
                                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty)
                                    {
                                        StartAllBeforeScatterAnim(3);
                                    }
                                }
                            }
                        }

                        // A pending speed-up ends once three bonus columns, or enough scatters
                        // without a speed-up sound, have landed in columns 0-3. EndBeforeBounsAnim
                        // plays column 3's bonus animation without clearing its count.
                        if (m_ifStartBounsScatterEvent)
                        {

                            if (m_bounsGOing > 2)
                            {
                                if (!m_ifEndBounsSoundEvent)
                                {
                                    m_ifEndBounsSoundEvent = true;
                                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty || m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedFiveSoundName != string.Empty)
                                    {
                                        StopRowRunSound(Row_4);
                                    }
                                }
                                m_ifStartBounsScatterEvent = false;
                                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty)
                                {
                                    EndBeforeBounsAnim(3);
                                }
                            }
                            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpSoundName == string.Empty)
                            {
                                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedScattarNum != string.Empty)
                                {
                                    if (m_scatterNumGOing >= int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedScattarNum))
                                    {
                                        if (!m_ifEndScatterSoundEvent)
                                        {
                                            m_ifEndScatterSoundEvent = true;
                                            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedFiveSoundName != string.Empty)
                                            {
                                                StopRowRunSound(Row_4);
                                            }
                                        }
                                        m_ifStartBounsScatterEvent = false;
                                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty)
                                        {
                                            EndBeforeScatterAnim(3);
                                        }
                                    }
                                    else if (m_scatterGOing > 3)
                                    {
                                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty)
                                        {
                                            StartBeforeBounsScatterAnim(3);
                                        }
                                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedFiveSoundName != string.Empty)
                                        {
                                            StopRowRunSound(Row_4);
                                        }
                                    }
                                    else if (m_scatterGOing > 2)
                                    {
                                        if (!m_ifStartScatterAdminEvent)
                                        {
                                            m_ifStartScatterAdminEvent = true;
                                            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty)
                                            {
                                                StartBeforeBounsScatterAnim(3);
                                            }
                                        }
                                        // Skipped when case 3 already played the sound for three
                                        // scatter columns.
                                        if (!m_SpeedFiveSound2)
                                        {
                                            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedFiveSoundName != string.Empty)
                                            {
                                                StopRowRunSound(Row_4);
                                            }
                                        }
                                    }
                                }
                                else if (m_scatterGOing > 2)
                                {
                                    if (!m_ifEndScatterSoundEvent)
                                    {
                                        m_ifEndScatterSoundEvent = true;
                                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty)
                                        {
                                            StopRowRunSound(Row_4);
                                        }
                                    }
                                    m_ifStartBounsScatterEvent = false;
                                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty)
                                    {
                                        EndBeforeScatterAnim(3);
                                    }
                                }
                            }
                        }

                        // Runs when nothing is pending, including when the block above has just
                        // cleared the flag. Column 3's satisfied animations play first. Column 4
                        // is then counted ahead of Row_5's stop, and its animations play if the
                        // totals reach four bonus columns, the scatter threshold, or four scatter
                        // columns.
                        if (!m_ifStartBounsScatterEvent)
                        {
                            if (m_bounsGOing > 2)
                            {
                                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty)
                                {
                                    EndBeforeBounsAnim(3);
                                }
                            }
                            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpSoundName == string.Empty)
                            {

                                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedScattarNum != string.Empty)
                                {
                                    if (m_scatterNumGOing >= int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedScattarNum))
                                    {
                                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty)
                                        {
                                            EndBeforeScatterAnim(3);
                                        }
                                    }
                                }
                                else
                                {
                                    if (m_scatterGOing > 2)
                                    {
                                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty)
                                        {
                                            EndBeforeScatterAnim(3);
                                        }
                                    }
                                }
                            }

                            EveryRowBonusScatterCount(4);

                            if (m_bounsGOing > 3)
                            {
                                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty)
                                {
                                    EndBeforeBounsAnim(4);
                                }
                            }

                            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpSoundName == string.Empty)
                            {

                                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedScattarNum != string.Empty)
                                {
                                    if (m_scatterNumGOing >= int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedScattarNum))
                                    {
                                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty)
                                        {
                                            EndBeforeScatterAnim(4);
                                        }
                                    }
                                }
                                else
                                {
                                    if (m_scatterGOing > 3)
                                    {
                                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty)
                                        {
                                            EndBeforeScatterAnim(4);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Row_5 uses the same respin rule on flat indexes 16-19, with its own flag and
                    // animation for column 4.
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum != -1)
                    {
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(16) == 8 || m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(16) == 9 || m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(16) == 11)
                        {
                            if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(17) == 8 || m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(17) == 9 || m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(17) == 11)
                            {
                                if ((m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(18) == 8 || m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(18) == 9 || m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(18) == 11) && (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(19) == 8 || m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(19) == 9 || m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(19) == 11))
                                {
                                    if (!m_RespinRow5)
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
                    else if (m_ifStartBounsScatterEvent)
                    {
                        // With a speed-up pending, ifDelay is true when column 4 holds a bonus or
                        // scatter icon.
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
            case 5:
                // Wrap-up after Row_5's report. With a clone configuration, the pending clone is
                // cleared, clone destruction is scheduled 0.5 s later and all icons are shown.
                // After a forced stop, a column-4 change icon is announced through
                // IconStopChangeClone, which this class also handles, with m_Clone5To4 set so that
                // handler ends the spin.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Clone != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeIcon.Count > 0)
                {
                    m_CloneHide = 0;
                    m_CleanAllCloneObjDelay = true;
                    ShowIcon();
                    if (m_IfSpinStop && m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeIcon.ContainsKey(4))
                    {
                        m_Clone5To4 = true;
                        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.IconStopChangeClone, m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeIcon[4].ToString(), null);
                    }
                }

                // A forced stop only clears its own flag here; the speed-up bookkeeping below is
                // skipped.
                if (m_IfSpinStop)
                {
                    m_IfSpinStop = false;
                }
                else
                {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty || m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpSoundName != string.Empty)
                    {
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpSoundName != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_NoBonus != string.Empty)
                        {
                            m_ifStartBounsScatterEvent = false;

                        }
                        else if (m_ifStartBounsScatterEvent)
                        {
                            // Column 4 is counted here only while a speed-up is still pending,
                            // that is, when case 4 did not resolve it.
                            EveryRowBonusScatterCount(4);

                            if (m_bounsGOing > 2)
                            {
                                if (m_bounsGOing > 2 && !m_ifEndBounsSoundEvent)
                                {
                                    m_ifEndBounsSoundEvent = true;
                                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty || m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedFiveSoundName != string.Empty)
                                    {
                                        StopRowRunSound(Row_5);
                                    }
                                }
                                m_ifStartBounsScatterEvent = false;
                                // Under V_NoBonus, column 4's animation is skipped in the bonus
                                // path and the count path.
                                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_NoBonus == string.Empty)
                                {
                                    StartBeforeBounsScatterAnim(4);
                                }
                            }
                            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedScattarNum != string.Empty)
                            {
                                if (m_scatterNumGOing >= int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedScattarNum))
                                {
                                    if (!m_ifEndScatterSoundEvent)
                                    {
                                        m_ifEndScatterSoundEvent = true;
                                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedFiveSoundName != string.Empty)
                                        {
                                            StopRowRunSound(Row_5);
                                        }
                                    }
                                    m_ifStartBounsScatterEvent = false;
                                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_NoBonus == string.Empty)
                                    {
                                        StartBeforeBounsScatterAnim(4);
                                    }
                                }
                            }
                            else 
                            {
                                if (m_scatterGOing > 2)
                                {
                                    if (!m_ifEndScatterSoundEvent)
                                    {
                                        m_ifEndScatterSoundEvent = true;
                                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty)
                                        {
                                            StopRowRunSound(Row_5);
                                        }
                                    }
                                    m_ifStartBounsScatterEvent = false;
                                    // Without a count threshold, the two branches do the same
                                    // thing: with a speed-up animation configured, column 4's
                                    // animations play whatever V_NoBonus holds.
                                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_NoBonus == string.Empty)
                                    {
                                        StartBeforeBounsScatterAnim(4);
                                    }
                                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty)
                                    {
                                        StartBeforeBounsScatterAnim(4);
                                    }
                                }
                            }
                        }
                    }
                }
                break;
            default:
                break;
        }
    }



    /// <summary>
    /// Adds one column to the running totals. m_bounsGOing counts columns with a bonus unless
    /// V_NoBonusSpeed is set. m_scatterGOing counts columns with a scatter, and with
    /// V_SpeedScattarNum set m_scatterNumGOing also adds that column's scatter icons. Example:
    /// columns holding 2 and 1 scatters give m_scatterGOing 2 and m_scatterNumGOing 3. An index
    /// past the lists is ignored.
    /// </summary>
    private void EveryRowBonusScatterCount(int index)
    {

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NoBonusSpeed != string.Empty)
        {

        }
        else if (m_bonusList.Count > index && m_bonusList[index] > 0)
        {
            m_bounsGOing++;
        }
        if (m_scatterList.Count > index)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedScattarNum != string.Empty)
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
    /// Gives every strip of Row_4 the clone's final icon id. It is used only on the column-4 clone
    /// path of IconStopChangeClone.
    /// </summary>
    private void StopRow_4Run()
    {
        Slots_Row5_4Pre[] PanelAry = Row_4.GetComponentsInChildren<Slots_Row5_4Pre>();
        for (int i = 0; i < PanelAry.Length; i++)
        {
            PanelAry[i].F_RealEndChangeIcon(m_CloneChangeIconID);
        }
    }

    /// <summary>
    /// Types 0 and 3 stop every strip with fixed arguments: 0 for the no-money stop, 3 after a
    /// forced stop. Any other type goes through the clone and speed-up handling, where the one-shot
    /// clone flags are cleared on the first strip, so only that strip receives F_RecvEndDelay,
    /// F_EndChangeIcon or the plain after-clone stop.
    /// </summary>
    private void StopRowRun(Transform PanelObj, int Type, bool ifDelay = false)
    {
        Slots_Row5_4Pre[] PanelAry = PanelObj.GetComponentsInChildren<Slots_Row5_4Pre>();
        if (Type == 0)
        {
            for (int i = 0; i < PanelAry.Length; i++)
            {
                PanelAry[i].F_RecvEnd(false, false);
            }
        }
        else if (Type == 3)
        {
            for (int i = 0; i < PanelAry.Length; i++)
            {
                PanelAry[i].F_RecvEnd(false,true);
            }
        }
        else
        {
            for (int i = 0; i < PanelAry.Length; i++)
            {
                if (m_CloneDelayStop)
                {
                    m_CloneDelayStop = false;
                    PanelAry[i].F_RecvEndDelay();
                }
                if (m_CloneChangeIcon)
                {
                    m_CloneChangeIcon = false;
                    PanelAry[i].F_EndChangeIcon(m_CloneChangeIconID);
                }
                // After a clone swap, the strip stops with (false, false) and skips the
                // type-specific stop below.
                if (m_AfterClone)
                {
                    m_AfterClone = false;
                    PanelAry[i].F_RecvEnd(false, false);
                    continue;
                }
                // Type 2, used for respin stops, passes true as the first argument. Type 1 passes
                // the pending speed-up flag, with ifDelay as the third argument.
                if (Type == 2)
                {
                    PanelAry[i].F_RecvEnd(true, false);
                }
                else
                {
                    if (ifDelay)
                    {
                        PanelAry[i].F_RecvEnd(m_ifStartBounsScatterEvent,false,true);
                    }
                    else
                    {
                        PanelAry[i].F_RecvEnd(m_ifStartBounsScatterEvent, false, false);
                    }
                    
                }
            }
        }
    }

    /// <summary>
    /// Switches the speed sound on every strip of the given reel. StopRollRow calls this on reels
    /// that have already stopped when a trigger fires.
    /// </summary>
    private void StopRowRunSound(Transform PanelObj)
    {
        Slots_Row5_4Pre[] PanelAry = PanelObj.GetComponentsInChildren<Slots_Row5_4Pre>();
        for (int i = 0; i < PanelAry.Length; i++)
        {
            PanelAry[i].F_ChangeSpeedSound();
        }
    }

    /// <summary>
    /// Called after each reel reports in RowInEnd. It creates a fresh strip for that reel at local
    /// y 621 (isFirst false); a rowNum outside 0-4 creates nothing.
    /// </summary>
    private void RowLevelOutEnd(int rowNum)
    {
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
            default:
                break;
        }
    }




    /// <summary>
    /// 强制开始这一列之前的所有的Bonus动画
    /// </summary>
    /// <param name="index"></param>
    void StartAllBeforeBounsAnim(int index)
    {
        // Covers columns 0 through index inclusive. Each column with a bonus gets one bonus
        // animation and its count is zeroed, so later calls skip it.
        for (int i = 0; i <= index; i++)
        {
            if (m_bonusList[i] > 0)
            {
                m_bonusList[i] = 0;
                CreateFreeSpinAniObj(i);
            }
        }
    }
    void StartAllBeforeScatterAnim(int index)
    {
        // Scatter counterpart of StartAllBeforeBounsAnim. Its objects go to the scatter list, so
        // CleanAllScatterSpeedUpObj can remove them on their own.
        for (int i = 0; i <= index; i++)
        {
            if (m_scatterList[i] > 0)
            {
                m_scatterList[i] = 0;
                CreateFreeSpinAniObj(i, true);
            }
        }
    }

    /// <summary>
    /// 强行播放停止第一个Scatter,Bonus动画
    /// </summary>
    /// <param name="index"></param>
    void StartBeforeBounsScatterAnim(int index)
    {
        // Plays a single column's animations, bonus first and then scatter, clearing each count so
        // the column plays only once.
        if (m_bonusList[index] > 0)
        {
            m_bonusList[index] = 0;
            CreateFreeSpinAniObj(index);
        }
        if (m_scatterList[index] > 0)
        {
            m_scatterList[index] = 0;
            CreateFreeSpinAniObj(index, true);
        }
    }

    /// <summary>
    /// 停在哪里就播Bonus动画
    /// </summary>
    /// <param name="index"></param>
    void EndBeforeBounsAnim(int index)
    {
        // Unlike the other helpers, this leaves the count in place, so every call creates a new
        // bonus object for the column.
        if (m_bonusList[index] > 0)
        {
            CreateFreeSpinAniObj(index);
        }
    }
    /// <summary>
    /// 停在哪里就播Scatter动画
    /// </summary>
    /// <param name="index"></param>
    void EndBeforeScatterAnim(int index)
    {
        // Plays one column's scatter animation and clears its count, so a repeat call for that
        // column creates nothing.
        if (m_scatterList[index] > 0)
        {
            m_scatterList[index] = 0;
            CreateFreeSpinAniObj(index, true);
        }
    }



    /// <summary>
    /// 销毁FreeSpin动画
    /// </summary>
    public void F_DesSpeedUpAnim()
    {
        // Destroys both tracked animation lists. Objects from CreateFirstFreeSpinAniObj are not
        // tracked and remain.
        CleanAllSpeedUpObj();
    }

    /// <summary>
    /// 创建FreeSpin动画
    /// </summary>
    /// <param name="rowNum"></param>
    /// <param name="ifScatter"></param>
    private void CreateFreeSpinAniObj(int rowNum, bool ifScatter = false)
    {
        // Instantiated at this transform's origin, and SpeedUpAnim_pre.F_Init receives the column.
        // The object is added to the scatter or bonus list even when the component is missing, so
        // the clean-up methods still remove it.
        GameObject notyAniObj = (GameObject)Instantiate(speedUpAnim_pre);
        notyAniObj.name = "speedUp" + rowNum;
        notyAniObj.transform.parent = transform;
        notyAniObj.transform.localPosition = new Vector3(0f, 0f, 0f);
        notyAniObj.transform.localScale = new Vector3(1f, 1f, 1f);

        SpeedUpAnim_pre FSAni = notyAniObj.GetComponent<SpeedUpAnim_pre>();
        if (FSAni != null)
        {
            FSAni.F_Init(rowNum);
        }
        else
        {
            Debug.LogError("没有找到FreeSpinAni动画");
        }
        if (ifScatter)
        {
            ScatterspeedUpList.Add(notyAniObj);
        }
        else
        {
            BonusspeedUpList.Add(notyAniObj);
        }

    }

    /// <summary>
    /// PosNum is a flat icon index taken from m_scatterPos. The object is not added to either list.
    /// </summary>
    private void CreateFirstFreeSpinAniObj(int PosNum)
    {
        GameObject notyAniObj = (GameObject)Instantiate(FirstSpeedUpAnim_pre);
        notyAniObj.name = "speedUp" + PosNum;
        notyAniObj.transform.parent = transform;
        notyAniObj.transform.localPosition = new Vector3(0f, 0f, 0f);
        notyAniObj.transform.localScale = new Vector3(1f, 1f, 1f);

        firstSpeedUpAnim_pre FSAni = notyAniObj.GetComponent<firstSpeedUpAnim_pre>();
        if (FSAni != null)
        {
            FSAni.F_Init(PosNum);
        }
        else
        {
            Debug.LogError("没有找到FreeSpinAni动画");
        }
    }

    /// <summary>
    /// Clears only scatter animations; bonus ones stay until CleanAllSpeedUpObj runs.
    /// </summary>
    private void CleanAllScatterSpeedUpObj()
    {
        if (ScatterspeedUpList.Count > 0)
        {
            for (int i = 0; i < ScatterspeedUpList.Count; i++)
            {
                Destroy(ScatterspeedUpList[i]);
            }
            ScatterspeedUpList.Clear();
        }
    }

    private void CleanAllSpeedUpObj()
    {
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
    /// Resets the per-spin counts when speed-up is configured, then stops the reel that m_RecvCount
    /// selects.
    /// </summary>
    private void StopRowRunCommon()
    {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty || m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpSoundName != string.Empty)
        {
            initScatterBonusCount();
        }
        StopRollRow();
    }

    /// <summary>
    /// Used when funds are short: every reel stops at once with type 0, outside the stop chain.
    /// </summary>
    private void StopAllRowRun()
    {
        StopRowRun(Row_1, 0);
        StopRowRun(Row_2, 0);
        StopRowRun(Row_3, 0);
        StopRowRun(Row_4, 0);
        StopRowRun(Row_5, 0);
    }

    #region 停轮事件


    /// <summary>
    /// 每相轮停止事件
    /// </summary>
    /// <param name="rowNum"></param>
    private void RowInEnd(int rowNum)
    {
        // Runs once per reel that finishes. m_StopRowNum counts these reports across the spin.
        m_StopRowNum++;

        // A clone column marked in StopRollRow becomes a clone when its own reel reports: column c
        // matches m_CloneHide c + 1, its clone is created and its four icons (flat c*4 to c*4+3)
        // are hidden. Example: rowNum 2 with m_CloneHide 3 creates clone 2 over icons 8-11.
        if (m_CloneHide == 1 + rowNum && m_CloneHide != 0)
        {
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
                // For column 2 with V_SpeedFiveSoundName set, the clone also cancels the pending
                // speed-up and, if a scatter event started, its scatter animations.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedFiveSoundName != string.Empty)
                {
                    m_ifStartBounsScatterEvent = false;
                    if (m_ifStartScatterEvent)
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
            m_CloneHide = 0;
        }

        // Each finished reel gets a replacement strip before the end test.
        RowLevelOutEnd(rowNum);
        // Both branches apply the same test, so the first one adds nothing. The spin ends once
        // five stop reports (m_RecvCount) and RowCount reel reports have arrived, and the next
        // Update sends SpinEnd.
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
    /// 每相轮开始事件
    /// </summary>
    private void RowStartEnd()
    {
        // Each report advances the chain: m_RecvCount moves to the next case of StopRollRow, which
        // stops the next reel or, at 5, wraps up. This is skipped in the no-money case because
        // every reel is already stopped.
        m_RecvCount++;

        if (!m_IsMoneyNotSpin)
        {
            StopRollRow();
        }
    }
    #endregion
    #region UI表现刷新函数
    /// <summary>
    /// 刷新所有的图标
    /// </summary>
    public void F_RefrushAllIcon()
    {
        // Asks every strip on all five reels to refresh its icons. It does not change the chain
        // counters.
        RefrushIcon(Row_1);
        RefrushIcon(Row_2);
        RefrushIcon(Row_3);
        RefrushIcon(Row_4);
        RefrushIcon(Row_5);
    }
    /// <summary>
    /// 刷新
    /// </summary>
    /// <param name="PanelObj"></param>
    private void RefrushIcon(Transform PanelObj)
    {
        Slots_Row5_4Pre[] PanelAry = PanelObj.GetComponentsInChildren<Slots_Row5_4Pre>();
        for (int i = 0; i < PanelAry.Length; i++)
        {
            PanelAry[i].F_RefrushIcon();
        }
    }

    /// <summary>
    /// Hides one icon with the strips' clone-specific hide method. RowInEnd uses it for the four
    /// icons under a new clone.
    /// </summary>
    private void HideIconSpec(int IconIndex)
    {
        int rowIconIndex = 0;
        Transform panel = GetRowBySlotsIconIndex(IconIndex, out rowIconIndex);
        SetSlotsIconStateSpec(panel, rowIconIndex);
    }

    /// <summary>
    /// Hides one icon by flat index. An index of -1 maps to Row_1 with in-row index -1, which shows
    /// Row_1's icons instead of hiding one.
    /// </summary>
    private void HideIcon(int IconIndex)
    {
        int rowIconIndex = 0;
        Transform panel = GetRowBySlotsIconIndex(IconIndex, out rowIconIndex);
        SetSlotsIconState(panel, rowIconIndex);
    }


    /// <summary>
    /// Parameter1 is the flat index and Result the new picture value. An in-row index of -1 does
    /// nothing, because ChangeSlotsIconPic skips it.
    /// </summary>
    private void ChangeIcon(int IconIndex, int Result)
    {
        int rowIconIndex = 0;
        Transform panel = GetRowBySlotsIconIndex(IconIndex, out rowIconIndex);
        ChangeSlotsIconPic(panel, rowIconIndex, Result);
    }

    /// <summary>
    /// TimesIndex is passed to the strip as the Result argument of F_StartPropWildAnim, at the
    /// icon's in-row index.
    /// </summary>
    private void PropWildAnim(int TimesIndex, int IconIndex)
    {
        int rowIconIndex = 0;
        Transform panel = GetRowBySlotsIconIndex(IconIndex, out rowIconIndex);
        StartPropWildAnim(panel, rowIconIndex, TimesIndex);
    }

    /// <summary>
    /// Same mapping as ChangeIcon, but it calls the strips' alpha variant.
    /// </summary>
    private void ChangeIconAlpha(int IconIndex, int Result)
    {
        int rowIconIndex = 0;
        Transform panel = GetRowBySlotsIconIndex(IconIndex, out rowIconIndex);

        ChangeSlotsIconPicAlpha(panel, rowIconIndex, Result);
    }

    private void ShowIcon()
    {
        ShowAllRowIcon();
    }

    /// <summary>
    /// 显示所有的行
    /// </summary>
    private void ShowAllRowIcon()
    {
        // -1 makes SetSlotsIconState call F_ShowHideIcon on every strip instead of hiding a single
        // icon.
        SetSlotsIconState(Row_1, -1);
        SetSlotsIconState(Row_2, -1);
        SetSlotsIconState(Row_3, -1);
        SetSlotsIconState(Row_4, -1);
        SetSlotsIconState(Row_5, -1);
    }
    /// <summary>
    /// 得到行和这个图标在本行中的位置,只隐藏指定图标
    /// </summary>
    /// <param name="PanelObj"></param>
    /// <param name="IconIndex"></param>
    private void SetSlotsIconStateSpec(Transform PanelObj, int IconIndex)
    {
        // Applies to every strip under the reel. An in-row index of -1 shows hidden icons instead
        // of hiding one.
        Slots_Row5_4Pre[] PanelAry = PanelObj.GetComponentsInChildren<Slots_Row5_4Pre>();
        for (int i = 0; i < PanelAry.Length; i++)
        {
            if (IconIndex != -1)
            {
                PanelAry[i].F_HideIconByIndexSpec(IconIndex);
            }
            else
            {
                PanelAry[i].F_ShowHideIcon();
            }
        }
    }

    /// <summary>
    /// 得到行和这个图标在本行中的位置
    /// </summary>
    /// <param name="PanelObj"></param>
    /// <param name="IconIndex"></param>
    private void SetSlotsIconState(Transform PanelObj, int IconIndex)
    {
        // Applies to every strip under the reel. An in-row index of -1 shows hidden icons instead
        // of hiding one.
        Slots_Row5_4Pre[] PanelAry = PanelObj.GetComponentsInChildren<Slots_Row5_4Pre>();
        for (int i = 0; i < PanelAry.Length; i++)
        {
            if (IconIndex != -1)
            {
                PanelAry[i].F_HideIconByIndex(IconIndex);
            }
            else
            {
                PanelAry[i].F_ShowHideIcon();
            }
        }
    }

    /// <summary>
    /// 得到行和这个图标在本行中的位置,改图标
    /// </summary>
    /// <param name="PanelObj"></param>
    /// <param name="IconIndex"></param>
    private void ChangeSlotsIconPic(Transform PanelObj, int IconIndex, int Result)
    {
        // Every strip under the reel gets the change. An in-row index of -1 is skipped.
        Slots_Row5_4Pre[] PanelAry = PanelObj.GetComponentsInChildren<Slots_Row5_4Pre>();
        for (int i = 0; i < PanelAry.Length; i++)
        {
            if (IconIndex != -1)
            {
                PanelAry[i].F_ChangeIconPicByIndex(IconIndex, Result);
            }
        }
    }

    /// <summary>
    /// 得到行和这个图标在本行中的位置,改图标属性
    /// </summary>
    /// <param name="PanelObj"></param>
    /// <param name="IconIndex"></param>
    private void StartPropWildAnim(Transform PanelObj, int IconIndex, int Result)
    {
        // Every strip under the reel starts the animation for the in-row index. An index of -1 is
        // skipped.
        Slots_Row5_4Pre[] PanelAry = PanelObj.GetComponentsInChildren<Slots_Row5_4Pre>();
        for (int i = 0; i < PanelAry.Length; i++)
        {
            if (IconIndex != -1)
            {
                PanelAry[i].F_StartPropWildAnim(IconIndex, Result);
            }
        }
    }

    /// <summary>
    /// 得到行和这个图标在本行中的位置,改图标
    /// </summary>
    /// <param name="PanelObj"></param>
    /// <param name="IconIndex"></param>
    private void ChangeSlotsIconPicAlpha(Transform PanelObj, int IconIndex, int Result)
    {
        // Every strip under the reel gets the alpha change. An in-row index of -1 is skipped.
        Slots_Row5_4Pre[] PanelAry = PanelObj.GetComponentsInChildren<Slots_Row5_4Pre>();
        for (int i = 0; i < PanelAry.Length; i++)
        {
            if (IconIndex != -1)
            {
                PanelAry[i].F_ChangeIconPicByIndexAlpha(IconIndex, Result);
            }
        }
    }

    /// <summary>
    /// 根据0-19位置得到改位置所在的行和在改行的索引位置
    /// </summary>
    /// <param name="iconIndex"></param>
    /// <param name="rowIconIndex"></param>
    /// <returns></returns>
    private Transform GetRowBySlotsIconIndex(int iconIndex, out int rowIconIndex)
    {
        // Reels hold flat indexes 0-3, 4-7, 8-11, 12-15 and 16-19; each test index - k > 0 means
        // index > k. Example: 13 fails 13 > 15 but passes 13 > 11, giving Row_4 and in-row index
        // 1. Indexes above 19 map to Row_5 with an in-row index above 3; negatives fall to Row_1
        // unchanged.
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


    private void InitLockWildSoundEff()
    {

        // Looks up the clip named by V_LockWildSound in the current mission's pack. The result may
        // be null if the pack lacks it.
        string packName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;

        m_LockWildAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(packName, m_ControlMgr.m_DBMgr.m_slotsDB.V_LockWildSound);
    }

    private void InitFreeSpinWildSoundEff()
    {
        // Looks up the clip named by V_FreespinWildSound in the current mission's pack.
        string packName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;

        m_FreeSpinWildAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(packName, m_ControlMgr.m_DBMgr.m_slotsDB.V_FreespinWildSound);
    }


    public void PlayLockWildEff()
    {
        // Plays only while the effect setting is non-zero.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_LockWildAudio, false);
        }
    }

    public void PlayFreeSpinWildEff()
    {
        // Plays only while the effect setting is non-zero.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_FreeSpinWildAudio, false);

        }
    }



    private void initSoundEff()
    {

        string packName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        // Uses the pack's SpcSpeedUp clip when present, otherwise SpeedSoundDelayDef. The test
        // relies on UnityEngine.Object's implicit bool conversion, which is false for a missing
        // clip.
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(packName, "SpcSpeedUp"))
        {
            m_BonusScatterDelayAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(packName, "SpcSpeedUp");
        }
        else
        {
            m_BonusScatterDelayAudio = SpeedSoundDelayDef;
        }
    }

    public void PlayBonusScatterEff()
    {
        // With effects off nothing plays. If the clip is already playing, the source stored by the
        // last call is stopped before a new one starts, so repeated calls restart the sound
        // through that source rather than adding to it; true is passed where the other effects
        // pass false.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_BonusScatterDelayAudio))
            {
                m_BonusScatterDelaySource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_BonusScatterDelayAudio, true);
            }
            else
            {
                if (m_BonusScatterDelaySource)
                {
                    m_BonusScatterDelaySource.Stop();
                }
                m_BonusScatterDelaySource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_BonusScatterDelayAudio, true);
            }
        }
        
    }

    public void StopBonusScatterEff()
    {
        // Stops only the stored source, and only while effects are enabled.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            if (m_BonusScatterDelaySource)
            {
                m_BonusScatterDelaySource.Stop();
            }
        }
    }

    private void initNewSpeedSoundEff()
    {
        string packName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        // Uses the pack's SpcStop clip when present, otherwise SpeedSoundStopDef, with the same
        // implicit null test.
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(packName, "SpcStop"))
        {
            m_NewSpeedAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(packName, "SpcStop");
        }
        else
        {
            m_NewSpeedAudio = SpeedSoundStopDef;
        }
    }

    public void PlayNewSpeedEff()
    {
        // Same restart pattern as PlayBonusScatterEff for the stop clip, passing false as the
        // second argument.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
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

}
