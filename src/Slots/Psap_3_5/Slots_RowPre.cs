/*
 * Drives one slot-machine reel column built from NGUI sprites. F_InitImg reads the column's size
 * and speed profile, Start fills the column with m_StartIconNum random sprites, and F_RunOut sets
 * it scrolling downward at m_RollSpeed icon heights per second. Update moves the column toward
 * m_NextCheckPos and recycles the bottom sprites to the top in batches of m_AddIconNum until a
 * result arrives through F_RecvEnd or a game event. CountStopIconPos then trims or pads the
 * remaining travel to about m_fastMode icons and writes the result into the sprites that will land
 * in the window. The column overshoots by 0.6 icon height, springs back and reports RowInEnd.
 * Sprite names are mirrored in the database list returned by F_GetImg, and each recycle step
 * changes both lists together so their ends stay aligned.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Scroll state lives in three numbers. m_nowRollPos is the column's local y for this frame.
/// m_movePos is the speed in pixels per second: positive moves the column down, negative springs it
/// back up. m_NextCheckPos is the y at which the next decision is made. m_isRecv marks that a
/// result has arrived, and m_isRecv2 that RowStartEnd is still owed. With StartIconNum 28 and three
/// icons per column, m_StartIconNum becomes 30, which matches the 30-slot circle and ReSpin arrays
/// that the count checks in Update and LateUpdate index.
/// </summary>
public class Slots_RowPre : ViewBase,EventHandler
{
    #region 数据成员
    /// <summary>
    /// 当前任务
    /// </summary>
    MissionDB.MissionInfo m_myMission;

    /// <summary>
    /// 本列图片
    /// </summary>
    List<UISprite> m_ImgObj = new List<UISprite>();

    /// <summary>
    /// 本列位置标签
    /// </summary>
    List<GameObject> m_PosBonusObj = new List<GameObject>();

    /// <summary>
    /// 图标资源
    /// </summary>
    public UIAtlas IconAtlas;

    /// <summary>
    /// 当前列号
    /// </summary>
    private int m_RowNum;

    /// <summary>
    /// 可添加图标数目
    /// </summary>
    public int StartIconNum = 28;

    /// <summary>
    /// 开始时停留的图标数目
    /// </summary>
    private int m_StartIconNum = 40;

    /// <summary>
    /// 每次滚动添加的图标数目
    /// </summary>
    public int AddIconNum = 6;

    /// <summary>
    /// 无普通加速滚动速度
    /// </summary>
    public int SpeedNo=13;

    /// <summary>
    /// 有普通加速滚动速度
    /// </summary>
    public int SpeedFree=14;

    /// <summary>
    /// 无快速滚动速度
    /// </summary>
    public int SpeedNoFast=16;

    /// <summary>
    /// 有快速滚动速度
    /// </summary>
    public int SpeedFreeFast=18;

    /// <summary>
    /// 无普通加速滚动速度
    /// </summary>
    public int SpeedNo4 = 16;

    /// <summary>
    /// 有普通加速滚动速度
    /// </summary>
    public int SpeedFree4 = 18;

    /// <summary>
    /// 无快速滚动速度
    /// </summary>
    public int SpeedNoFast4 = 18;

    /// <summary>
    /// 有快速滚动速度
    /// </summary>
    public int SpeedFreeFast4 = 20;

    /// <summary>
    /// 无普通加速滚动速度
    /// </summary>
    public int SpeedNo5 = 18;

    /// <summary>
    /// 有普通加速滚动速度
    /// </summary>
    public int SpeedFree5 = 19;

    /// <summary>
    /// 无快速滚动速度
    /// </summary>
    public int SpeedNoFast5 = 19;

    /// <summary>
    /// 有快速滚动速度
    /// </summary>
    public int SpeedFreeFast5 = 20;

    /// <summary>
    /// 5类型时提前通知的图标增量
    /// </summary>
    public float Speed55Add = 1f;

    /// <summary>
    /// 提前通知的图标数
    /// </summary>
    public float Speed44 = 1f;

    /// <summary>
    /// 4类型时提前通知的图标增量
    /// </summary>
    public float Speed44Add = 1f;

    /// <summary>
    /// 减速插值速度
    /// </summary>
    public float speed55 = 25f;

    /// <summary>
    /// 回弹开始时的位置补偿（图标高度倍数）
    /// </summary>
    public float m_SpeedAddBack;

    /// <summary>
    /// 多走的图标数目
    /// </summary>
    private int m_AddIconNum = 12;

    /// <summary>
    /// 图标滚动速度
    /// </summary>
    private int m_RollSpeed = 18;

    /// <summary>
    /// 回弹速度
    /// </summary>
    private int m_RollSlowSpeed = 17;

    /// <summary>
    /// 回弹距离，作为出界线与图标高度度的比值，合适值位于1.5-4之间
    /// </summary>
    private float m_RollSlowLevel = 3;

    /// <summary>
    /// 修正滚动时的中点位置
    /// </summary>
    private int m_RollFixPosY = -69;

    /// <summary>
    /// 图标高度
    /// </summary>
    private int m_IconH = 138;

    /// <summary>
    /// 图标高度绘图调整值
    /// </summary>
    private int m_IconHPic = 184;

    /// <summary>
    /// 图标宽度
    /// </summary>
    private int m_IconW = 184;

    /// <summary>
    /// 图标最顶端位置
    /// </summary>
    private int m_IconStart = -138;

    /// <summary>
    /// 当前滚动移动的位置
    /// </summary>
    private float m_movePos;

    /// <summary>
    /// 下一个验证关键点
    /// </summary>
    private float m_NextCheckPos;

    /// <summary>
    /// 当前滚动位置
    /// </summary>
    private float m_nowRollPos;

    /// <summary>
    /// 摇奖是否可以结束了
    /// </summary>
    private bool m_isRecv = false;

    /// <summary>
    /// 摇奖是否可以返回开始了
    /// </summary>
    private bool m_isRecv2 = false;

    /// <summary>
    /// 是否正在滚动
    /// </summary>
    private bool m_isRoll = false;

    /// <summary>
    /// 若滚动时发生错误，让滚动不会停止的中断
    /// </summary>
    private bool m_IfRollStart;

    /// <summary>
    /// 滚动开始时间
    /// </summary>
    private float m_RollStartGo = 0f;

    /// <summary>
    /// 滚动开始时可等待的间隔时间
    /// </summary>
    private float m_RollStartTime = 50f;

    /// <summary>
    /// 是否正在销毁老的内容
    /// </summary>
    private bool m_IsDestroy = false;

    /// <summary>
    /// 是否是第一次创建
    /// </summary>
    private bool m_IsFirstNew = false;

    /// <summary>
    /// 是否马上执行动画
    /// </summary>
    private bool m_IsEndAnimStart = false;

    /// <summary>
    /// 滚动结束是否需要回弹
    /// </summary>
    private bool m_IsRollEndNeedAnim = false;

    /// <summary>
    /// 是否正在慢下来
    /// </summary>
    private bool m_IsSlowDown;

    /// <summary>
    /// 是否立刻慢下来
    /// </summary>
    private bool m_IsSlowDownStart;

    /// <summary>
    /// 滚动结束回弹距离
    /// </summary>
    private int m_RollBackHeight;

    /// <summary>
    /// 当停下来后开始执行减速的延迟计数
    /// </summary>
    private float slowDownTimeGo = 0f;

    /// <summary>
    /// 延迟阈值
    /// </summary>
    private float slowDownTime = 2f;

    /// <summary>
    /// 是否是免费Spin
    /// </summary>
    private bool m_ifFreeSpin;

    /// <summary>
    /// Bonus开奖延迟，延迟开始放慢滚动速度
    /// </summary>
    public float m_BonusScatterDelayTime = 2;

    /// <summary>
    /// 2018版Bonus开奖延迟，延迟开始放慢滚动速度
    /// </summary>
    public float m_BonusScatterDelayLongTime = 3;

    /// <summary>
    /// 是否是需要延迟
    /// </summary>
    bool m_IfBonusScatterDelay = false;

    /// <summary>
    /// 是否是第一帧进入减速
    /// </summary>
    bool m_SlowDownFirst = false;

    /// <summary>
    /// 本次滚动时的延迟计数
    /// </summary>
    float m_BonusScatterDelayTimeGo = 10f;

    /// <summary>
    /// 实际使用的Bonus开奖延迟，延迟开始放慢滚动速度
    /// </summary>
    bool m_IfScattarBonusSpeed = false;

    /// <summary>
    /// 第一次减速的时间计数
    /// </summary>
    float m_SlowDownTimeAdd = 0f;

    /// <summary>
    /// 改变慢下来时的声音效果
    /// </summary>
    bool m_NewStopVoice = false;

    /// <summary>
    /// 强行延迟，强行延迟就加上对应时长
    /// </summary>
    bool m_DelayNext = false;

    /// <summary>
    /// 减速钱改变本行图标
    /// </summary>
    bool m_EndChangeIcon = false;

    /// <summary>
    /// 结束时改变的图标
    /// </summary>
    int m_EndChangeIconIndex = 0;

    /// <summary>
    /// 减速停止音乐类型
    /// </summary>
    int StopSoundType = 0;

    /// <summary>
    /// 判断最后一个标记
    /// </summary>
    bool m_checkOnceEnd = false;

    /// <summary>
    /// 保证之前的数据能检查到的添加图标数目
    /// </summary>
    private int m_AddIndex;

    /// <summary>
    /// 本行总共图标数目
    /// </summary>
    private int m_IconSlotIndex;

    /// <summary>
    /// 本行总共图标数目
    /// </summary>
    private int m_IconSlotRow;

    /// <summary>
    /// 当前滚动时插入位置
    /// </summary>
    private int m_nowIconPos;

    /// <summary>
    /// 快速模式下的快速滚动速度
    /// </summary>
    private int m_fastMode;

    /// <summary>
    /// 是否是快速滚动
    /// </summary>
    bool m_IfFase = false;

    /// <summary>
    /// 圈类表演时的圈
    /// </summary>
    public GameObject WildCircle;

    /// <summary>
    /// 圈圈GameObject
    /// </summary>
    [HideInInspector]
    public GameObject[] CircleObjArr = new GameObject[30];

    /// <summary>
    /// Respin类表演时的圈
    /// </summary>
    GameObject[] ReSpinObjArr = new GameObject[30];
    /// <summary>
    /// Respin类表演时的圈
    /// </summary>
    GameObject[] ReSpinObjArr2 = new GameObject[30];
    /// <summary>
    /// Seconds accumulated while ReSpin labels exist. LateUpdate adds deltaTime once per non-null
    /// label per frame and never resets the value, so after the first m_RespinTime the labels
    /// follow their icons on every frame.
    /// </summary>
    float m_RespinnewGo = 0;
    /// <summary>
    /// Threshold for m_RespinnewGo, in seconds.
    /// </summary>
    float m_RespinTime = 0.05f;
    /// <summary>
    /// ReSpin标签
    /// </summary>
    public GameObject ReSpinIconLable;
    /// <summary>
    /// 改变一个容易不一样的图片动画
    /// </summary>
    public GameObject IconAdnimWormAnim;
    /// <summary>
    /// 大于2个Scattar时的特效
    /// </summary>
    public GameObject ScattarExtra;
    /// <summary>
    /// 本行需要减速的图标数，最后0停止机制用
    /// </summary>
    int m_SlowIconNum = 0;
    /// <summary>
    /// Bonus所在位置
    /// </summary>
    List<int> m_IconBonusList = new List<int>();
    /// <summary>
    /// Scattar所在位置
    /// </summary>
    List<int> m_IconScatteeList = new List<int>();
    /// <summary>
    /// 速度变换时的停止义空
    /// </summary>
    public AudioClip SlotsStopSoundEffDef;
    /// <summary>
    /// 当前游戏资源内的音效
    /// </summary>
    AudioClip SlotsStopSoundEff;

    /// <summary>
    /// Bin类需要渐变出现的动画，实际上已经没用
    /// </summary>
    public TweenPosition StartAnim;

    /// <summary>
    /// slots_Pic的GameObject
    /// </summary>
    public GameObject SlotsPic_pre;

    /// <summary>
    /// 接受指导员的数据
    /// </summary>
    public GameObject recvObj;

    #endregion
    #region 数据函数
    /// <summary>
    /// 初始化当前row
    /// </summary>
    /// <param name="rowNum"></param>
    /// <param name="isFirst"></param>
    /// <param name="SlotType"></param>
    public void F_InitImg(int rowNum, bool isFirst, int SlotType,float StartY)
    {
        // Runs before any m_ControlMgr access, as Start also does.
        safeUseDB();
        //给row赋值
        this.m_RowNum = rowNum;
        // Start calls InitStartRoll, which reads m_RowNum, m_IconSlotRow and m_IsFirstNew. This
        // method therefore has to run before the new object's first frame, right after it is
        // instantiated.
        m_IsFirstNew = isFirst;

        //确定图片的大小
        m_IconH = m_ControlMgr.m_DBMgr.m_slotsDB.V_RowPexW;
        m_IconHPic = m_ControlMgr.m_DBMgr.m_slotsDB.V_RowPexL;


        //确定Icon的起始位置点
        m_IconStart = 0;

        //确定每行槽数
        m_IconSlotRow = m_ControlMgr.m_DBMgr.m_slotsDB.V_IconEachRow[m_RowNum];
        //确定每行接受位置
        m_IconSlotIndex = m_IconSlotRow * 2;
        //确定快速模式下参数
        m_fastMode = m_IconSlotIndex;

        //确定中点位置实际修正值
        m_RollFixPosY = (int)(-((m_IconSlotRow - 1) / 2f) * m_IconH);
        //清理数据
        m_ControlMgr.m_DBMgr.m_slotsDB.F_GetImg(m_RowNum).Clear();
        #region 类型改变速度
        // SlotType picks a speed profile. Types 1 and 2 use the ...4 speeds, type 3 uses the ...5
        // speeds, and 0, 4 or any other value keep the field values as set. Types 1 to 3 also
        // widen the early RowStartEnd window Speed44 and raise the spring-back easing rate speed55
        // from 25 to 40. For type 1 with default fields, SpeedNo becomes 16 and Speed44 becomes 2.
        switch (SlotType)
        {
            case 0:
                break;
            case 1:
                SpeedNo = SpeedNo4;
                SpeedFree = SpeedFree4;
                SpeedNoFast = SpeedNoFast4;
                SpeedFreeFast = SpeedFreeFast4;
                // Speed44 is added to rather than set, so calling F_InitImg twice on the same
                // object widens the window again.
                Speed44 = Speed44 + Speed44Add;
                speed55 = 40;
                break;
            case 2:
                SpeedNo = SpeedNo4;
                SpeedFree = SpeedFree4;
                SpeedNoFast = SpeedNoFast4;
                SpeedFreeFast = SpeedFreeFast4;
                Speed44 = Speed44 + Speed44Add;
                speed55 = 40;
                break;
            case 3:
                SpeedNo = SpeedNo5;
                SpeedFree = SpeedFree5;
                SpeedNoFast = SpeedNoFast5;
                SpeedFreeFast = SpeedFreeFast5;
                // Type 3 takes its increment from Speed55Add instead of Speed44Add.
                Speed44 = Speed44 + Speed55Add;
                speed55 = 40;
                break;
            case 4:
                break;
            default:
                break;
        }
        #endregion
    }
    #endregion
    #region 继承函数
    void Start()
    {
        safeUseDB();
        // Subscribes to the four events handled in HandleEventMsg. OnLevelQuit removes the
        // subscription before the object is destroyed.
        RegisterEventHandle(EM_GAMEEVENT.SpinStop, this);
        RegisterEventHandle(EM_GAMEEVENT.SpinEnd, this);
        RegisterEventHandle(EM_GAMEEVENT.CanSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.FastMode, this);
        // Fills the column and sets the first check point; this needs the values that F_InitImg
        // stored.
        InitStartRoll();
        // Spring-back distance as a negative pixel count, 60% of an icon: (int)(-138*0.6) = -82,
        // truncated toward zero. InitStartAnim pushes the stop target 82 px lower, and the bounce
        // brings it back.
        m_RollBackHeight = (int)(-m_IconH * 0.6f);
        initNewSpeedSoundEff();
        // Cached for the ReSpin handling in HandleEventMsg, ChangeIconLable and splitImgList. It
        // is read only here, so a later reassignment of V_NowMission does not reach this column.
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
    }

    /// <summary>
    /// 初始化停止音效，资源包内没有时使用默认音效
    /// </summary>
    private void initNewSpeedSoundEff()
    {
        string missionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        // The AudioClip result is tested through UnityEngine.Object's bool conversion, which is
        // false for null or destroyed objects. The clip is then fetched a second time for the
        // assignment.
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, "SlotsStop"))
        {
            SlotsStopSoundEff = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, "SlotsStop");
        }
        else
        {
            // Falls back to the clip assigned on the component.
            SlotsStopSoundEff = SlotsStopSoundEffDef;
        }
    }

    /// <summary>
    /// 事件处理
    /// </summary>
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.SpinStop)
        {
            // A pending Bonus/Scatter delay is cut short. The delay ends now and the stop begins
            // at speed 35, without waiting for the countdown in Update.
            if (m_IfBonusScatterDelay)
            {
                m_IfBonusScatterDelay = false;
                m_IfScattarBonusSpeed = false;
                // 35 icon heights per second is 4830 px/s at 138 px, the highest speed set
                // anywhere in this class.
                m_RollSpeed = 35;
                m_movePos = m_RollSpeed * m_IconH;
                if (!m_IsDestroy)
                {
                    m_isRecv = true;
                    m_isRecv2 = true;
                    // Trims or pads the remaining travel and writes the result into the sprites.
                    CountStopIconPos();
                }
            }
            else
            {
                // Without a pending delay, only the target speed changes. m_movePos picks it up
                // the next time a step rebuilds it from m_RollSpeed, for example when the bounce
                // starts.
                m_RollSpeed = 35;
            }
        }
        else if (EventId == EM_GAMEEVENT.SpinEnd)
        {
            // Any icon change queued by F_EndChangeIcon is dropped when the spin ends.
            m_EndChangeIcon = false;
            // A column that is still scrolling is forced into its stop sequence; a column that has
            // already stopped is left alone.
            if (m_isRoll && !m_IsDestroy)
            {
                m_RollSpeed = 35;
                m_movePos = m_RollSpeed * m_IconH;
                m_isRecv = true;
                m_isRecv2 = true;
                CountStopIconPos();
            }
        }
        else if (EventId == EM_GAMEEVENT.CanSpin)
        {
            if (m_isRoll && !m_IsDestroy)
            {
                m_RollSpeed = 35;
                m_movePos = m_RollSpeed * m_IconH;
                m_isRecv = true;
                m_isRecv2 = true;
                CountStopIconPos();
            }
            // While ReSpin spins or a ReSpin bonus remain, the labels are handed to LinePanel
            // instead of being destroyed. Otherwise the positions locked for the ReSpin round are
            // released.
            if (m_myMission.RespinSpinNumNow > 0 || m_myMission.RespinBonus > 0)
            {
                ReMoveReSpinObjArr();
            }
            else
            {
                m_myMission.RespinLockPosList.Clear();
            }
        }
        else if (EventId == EM_GAMEEVENT.FastMode)
        {
            // Parameter1 "0" turns fast mode off and any other value turns it on. m_fastMode gets
            // the same value either way, so the mode only changes the speeds F_RunOut picks and
            // the branch Update takes.
            if (Parameter1 == "0")
            {
                m_fastMode = m_IconSlotIndex;
                m_IfFase = false;
            }
            else
            {
                m_fastMode = m_IconSlotIndex;
                m_IfFase = true;
            }
        }
    }

    /// <summary>
    /// Runs after Update has moved the column. ReSpin labels are parented to the column's parent
    /// and do not move with it, so here they are placed at their icons' current world positions.
    /// </summary>
    void LateUpdate()
    {
        #region 滚动时换图标
        // Runs only for the ReSpinNew collection and a 30-icon column, which keeps i inside the
        // 30-slot ReSpinObjArr.
        if ((m_ImgObj.Count == 30) && (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName == "ReSpinNew"))
        {
            for (int i = 0; i < m_ImgObj.Count; i++)
            {
                if (ReSpinObjArr[i] != null)
                {
                    m_RespinnewGo = m_RespinnewGo + Time.deltaTime;
                    if (m_RespinnewGo > m_RespinTime)
                    {
                        // Uses the icon's world x and y, with z pinned at -0.03.
                        ReSpinObjArr[i].transform.position = new Vector3(m_ImgObj[i].transform.position.x, m_ImgObj[i].transform.position.y, -0.03f);                           
                    }
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Each frame this places circle effects, runs the 50-second watchdog, counts down a
    /// Bonus/Scatter delay and then advances the scroll. The scroll has two phases. While
    /// m_IsSlowDownStart is false, the column moves down and stops at m_NextCheckPos to decide what
    /// comes next. Once it is true, the column springs back up to its final position.
    /// </summary>
    void Update()
    {
        #region 定位圈圈
        if (m_ImgObj.Count == 30)
        {
            // A circle follows every sprite named "11" at z -1 and is destroyed as soon as that
            // sprite shows another name. In this mode CreateIcon and ChangeIconInStart write "1"
            // where the name would be "11".
            if (m_ControlMgr.m_DBMgr.m_slotsDB.CircleAnim == 1)
            {
                for (int i = 0; i < m_ImgObj.Count; i++)
                {
                    if (m_ImgObj[i].spriteName == "11")
                    {
                        if (CircleObjArr[i] == null)
                        {
                            // Created once per slot and reused while the sprite keeps that name.
                            CircleObjArr[i] = (GameObject)Instantiate(WildCircle);
                            CircleObjArr[i].transform.SetParent(transform);
                            CircleObjArr[i].transform.localScale = new Vector3(1, 1, 1);
                        }
                        // x is 0 because the sprites sit at x 0 in the column.
                        CircleObjArr[i].transform.localPosition = new Vector3(0, m_ImgObj[i].transform.localPosition.y, -1);
                    }
                    else
                    {
                        if (CircleObjArr[i] != null)
                        {
                            Destroy(CircleObjArr[i]);
                            CircleObjArr[i] = null;
                        }
                    }
                }
            }
        }
        #endregion

        #region RollStart
        // Watchdog. F_RunOut arms it, and the stop step and OnBounceInEnd disarm it. It fires only
        // if a column keeps scrolling for more than m_RollStartTime (50) seconds.
        if (m_IfRollStart)
        {
            m_RollStartGo = m_RollStartGo + Time.deltaTime;
            if (m_RollStartGo > m_RollStartTime)
            {
                m_IfRollStart = false;
                m_RollStartGo = 0;
                // Unless a scene change is already in progress, all loaded resource packs are
                // released and the game returns to the UserLogin scene.
                if (!m_ControlMgr.m_DBMgr.V_IfChangeing)
                {
                    //返回大厅
                    m_ControlMgr.m_ResHelper.F_CleanAllLoadResPack();
                    m_ControlMgr.m_DBMgr.F_ChangeScence("UserLogin", false, true, false, false);
                }
            }
        }
        #endregion

        #region Bonus延迟开奖
        if (m_IfBonusScatterDelay)
        {
            // Countdown started by F_RecvEnd when the result is held back. At zero the column
            // enters the same stop path as a SpinStop event but keeps its current m_RollSpeed.
            m_BonusScatterDelayTimeGo = m_BonusScatterDelayTimeGo - Time.deltaTime;
            if (m_BonusScatterDelayTimeGo <= 0)
            {
                m_IfBonusScatterDelay = false;
                m_IfScattarBonusSpeed = false;
                // Restores full speed in case an earlier step changed m_movePos.
                m_movePos = m_RollSpeed * m_IconH;
                if (!m_IsDestroy)
                {
                    m_isRecv = true;
                    m_isRecv2 = true;
                    CountStopIconPos();
                }
            }
        }
        #endregion

        #region 滚动更改图标数据
        if (m_isRoll)
        {
            // Proposed y for this frame; a positive m_movePos moves the column down. At 13 icons/s
            // and 138 px this is 1794 px/s, about 30 px per frame at 60 fps.
            m_nowRollPos = transform.localPosition.y - m_movePos * Time.deltaTime;
            #region 强行减速
            // Set together with the bounce. After slowDownTime (2 s) it resets m_movePos to full
            // speed and keeps its sign.
            if (m_IsSlowDown)
            {
                slowDownTimeGo += Time.deltaTime;
                if (slowDownTimeGo > slowDownTime)
                {
                    if (m_movePos > 0)
                    {
                        m_movePos = m_RollSpeed * m_IconH;
                    }
                    if (m_movePos < 0)
                    {
                        m_movePos = -m_RollSpeed * m_IconH;
                    }
                    m_IsSlowDown = false;
                }
            }
            #endregion
            #region 最终判断图表滚动是否结束
            // Bounce phase. m_movePos is negative and the column climbs back to m_NextCheckPos,
            // which is now the final resting y.
            if (m_IsSlowDownStart)
            {
                if (m_checkOnceEnd)
                {
                    // The stop sound fires once the column is within
                    // -m_RollBackHeight/m_RollSlowLevel of the end, which is 82/3 ≈ 27.3 px for
                    // 138-px icons. While m_DelayNext is set the sound is withheld and the test
                    // repeats every frame.
                    if (m_NextCheckPos - m_nowRollPos <= -m_RollBackHeight / m_RollSlowLevel)
                    {
                        if (!m_DelayNext)
                        {
                            m_checkOnceEnd = false;
                            // A typed sound queued by F_ChangeSpeedSound is played through the
                            // parent machine and then consumed.
                            if (m_NewStopVoice)
                            {
                                m_NewStopVoice = false;
                                PlayNewSpeedEff(StopSoundType);//播放停止声音--新的机制
                            }
                            else
                            {
                                // The default stop clip plays only when the effects setting is not
                                // 0.
                                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
                                {
                                    //播放停止声音--原始机制
                                    m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(SlotsStopSoundEff, false);
                                }
                            }
                            //播放锁定WildSound
                            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_LockWildSound != string.Empty)
                            {
                                // The lock-wild sound plays only for columns listed in
                                // V_LockWildSoundList.
                                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_LockWildSoundList.Contains(m_RowNum))
                                {
                                    PlayLockWildEff();
                                }
                            }
                            //播放FreeSpinWildSound
                            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreespinWildSound != string.Empty)
                            {
                                // During free spins, or on the first spin after they end, a name
                                // "11" at database index m_RowNum*3 triggers the free-spin wild
                                // sound. int.Parse throws if that name is not a number.
                                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0 || m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin)
                                {
                                    if (int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconByIndex(m_RowNum * 3)) == 11)
                                    {
                                        PlayFreeSpinWildEff();//播放免费游戏1列单WildSound
                                    }
                                }
                            }
                        }
                    }
                }
                // Easing: m_SlowDownTimeAdd grows by deltaTime*speed55, and Mathf.Lerp clamps it
                // at 1. The speed therefore goes from -m_RollSlowSpeed*100 to -m_RollSlowSpeed*5
                // px/s. With 17 and 25 that is -1700 to -85 px/s within 0.04 s. The value applies
                // from the next frame.
                if (m_SlowDownFirst)
                {
                    if (m_IsEndAnimStart)
                    {
                        m_IsEndAnimStart = false;
                    }
                    m_SlowDownTimeAdd = m_SlowDownTimeAdd + Time.deltaTime * speed55;
                    m_movePos = Mathf.Lerp(-m_RollSlowSpeed * 100, -m_RollSlowSpeed * 5, m_SlowDownTimeAdd);
                }
                // The column has reached its final y. It snaps to that y, clears every roll and
                // bounce flag, and restores m_movePos for the next spin.
                if (m_nowRollPos >= m_NextCheckPos)
                {
                    m_nowRollPos = m_NextCheckPos;
                    m_IsSlowDownStart = false;
                    slowDownTimeGo = 0; m_IsSlowDown = false; m_isRoll = false;
                    m_IfRollStart = false;
                    m_movePos = m_RollSpeed * m_IconH;
                    m_SlowDownFirst = false;
                    m_SlowDownFirst = false;
                    m_SlowDownTimeAdd = 0;

                    // Rebases the icon and column positions and sends RowInEnd.
                    OnBounceInEnd();
                    // A change queued by F_EndChangeIcon is applied only if the database lists
                    // this column in V_ChangeIcon.
                    if (m_EndChangeIcon)
                    {
                        m_EndChangeIcon = false;
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeIcon.ContainsKey(m_RowNum))//判断当前行以前是否有改变
                        {
                            F_RealEndChangeIcon(m_EndChangeIconIndex);
                        }
                    }
                    // Returns before the transform write at the end of Update, because
                    // OnBounceInEnd has already set the column's final position.
                    return;
                }
            }
            else
            {
                // Fast mode differs from normal mode in only two places. Its early RowStartEnd
                // window is two icons wider (Speed44 + 2), and its bounce start does not add
                // m_SpeedAddBack.
                if (m_IfFase)
                {
                    // The column has passed the check point. It now either removes itself, begins
                    // the stop, starts the bounce, or gets more icons.
                    if (m_nowRollPos <= m_NextCheckPos)
                    {
                        // A column with m_IsDestroy set removes itself here instead of stopping.
                        if (m_IsDestroy)
                        {
                            //可以停止
                            CanEndAnim();
                        }
                        else
                        {
                            // A result has arrived. RowStartEnd is reported if the early window
                            // has not already sent it, then InitStartAnim moves the check point
                            // 0.6 icon lower for the overshoot.
                            if (m_isRecv)
                            {
                                //可以结束，开始状态
                                m_isRecv = false;
                                if (m_isRecv2)
                                {
                                    m_isRecv2 = false;
                                    // m_DelayNext from F_RecvEndDelay suppresses the report.
                                    // m_isRecv2 is still cleared, so the report is not sent later
                                    // either.
                                    if (!m_DelayNext)
                                    {
                                        m_DelayNext = false;
                                        //通知设可以开始更新了
                                        recvObj.SendMessage("RowStartEnd");
                                    }
                                }
                                InitStartAnim();
                            }
                            else
                            {
                                // The overshoot has been reached. The column snaps to the check
                                // point, the target moves back up by the overshoot, and the climb
                                // starts with the eased negative speed.
                                if (m_IsRollEndNeedAnim)
                                {
                                    m_checkOnceEnd = true;
                                    m_nowRollPos = m_NextCheckPos;
                                    m_IsRollEndNeedAnim = false;
                                    // Subtracting the negative m_RollBackHeight raises the target
                                    // by 82 px, back to the result position.
                                    m_NextCheckPos -= m_RollBackHeight;
                                    m_movePos = -m_RollSpeed * m_IconH;
                                    m_IsSlowDown = true;
                                    m_IsSlowDownStart = true;
                                    m_IsEndAnimStart = true;
                                    m_SlowDownFirst = true;
                                }
                                else
                                {
                                    // No result yet. m_AddIconNum bottom sprites are recycled to
                                    // the top and the next check point moves that many icons
                                    // lower, so the column can keep scrolling indefinitely. With 9
                                    // icons of 138 px the check point drops by 1242 px.
                                    AddRollIcon(m_AddIconNum, false);
                                    m_NextCheckPos += -m_IconH * m_AddIconNum;
                                }
                            }
                        }
                    }
                    #region 没有停止时

                    else if (m_nowRollPos <= m_NextCheckPos + m_IconH * (Speed44 + 2))
                    {
                        // Inside Speed44 + 2 icons above the check point (3 icons when Speed44 is
                        // 1), RowStartEnd is sent once, before this column reaches its stop.
                        // m_isRecv stays set, so the stop still happens at the check point.
                        if (m_isRecv2)
                        {
                            //可以结束，开始状态
                            m_isRecv2 = false;
                            if (!m_DelayNext)
                            {
                                m_DelayNext = false;
                                //通知设可以开始更新了
                                recvObj.SendMessage("RowStartEnd");
                            }
                        }
                    }

                    #endregion
                }
                else
                {
                    if (m_nowRollPos <= m_NextCheckPos)
                    {
                        if (m_IsDestroy)
                        {
                            //可以停止
                            CanEndAnim();
                        }
                        else
                        {
                            if (m_isRecv)
                            {
                                //可以结束，开始状态
                                m_isRecv = false;
                                if (m_isRecv2)
                                {
                                    m_isRecv2 = false;
                                    if (!m_DelayNext)
                                    {
                                        m_DelayNext = false;
                                        //通知设可以开始更新了
                                        recvObj.SendMessage("RowStartEnd");
                                    }
                                }
                                InitStartAnim();
                            }
                            else
                            {
                                if (m_IsRollEndNeedAnim)
                                {
                                    m_checkOnceEnd = true;
                                    m_nowRollPos = m_NextCheckPos;
                                    // Normal mode starts the climb m_SpeedAddBack icon heights
                                    // above the check point; a value of 0 adds nothing.
                                    m_nowRollPos += m_IconH * m_SpeedAddBack;
                                    m_IsRollEndNeedAnim = false;
                                    m_NextCheckPos -= m_RollBackHeight;
                                    m_movePos = -m_RollSpeed * m_IconH;
                                    m_IsSlowDown = true;
                                    m_IsSlowDownStart = true;
                                    m_IsEndAnimStart = true;
                                    m_SlowDownFirst = true;
                                }
                                else
                                {
                                    AddRollIcon(m_AddIconNum, false);
                                    m_NextCheckPos += -m_IconH * m_AddIconNum;
                                }
                            }
                        }
                    }
                    #region 没有停止时

                    else if (m_nowRollPos <= m_NextCheckPos + m_IconH * Speed44)
                    {
                        // The normal-mode early window is Speed44 icons, which is 138 px when
                        // Speed44 is 1.
                        if (m_isRecv2)
                        {
                            //可以结束，开始状态
                            m_isRecv2 = false;
                            if (!m_DelayNext)
                            {
                                m_DelayNext = false;
                                //通知设可以开始更新了
                                recvObj.SendMessage("RowStartEnd");
                            }
                        }
                    }
                    #endregion
                }
            }
            #endregion
            // Applies this frame's y and keeps x and z.
            transform.localPosition=new Vector3(transform.localPosition.x,m_nowRollPos,transform.localPosition.z);
        }
        #endregion
    }
    #endregion
    #region 功能函数
    #region 播放滚动音乐一系列
    /// <summary>
    /// 设置新的停止滚动的音效
    /// </summary>
    /// <param name="type"></param>
    public void F_ChangeSpeedSound(int type)
    {
        // Queues the typed stop sound for the next stop. Update consumes the flag when the column
        // reaches the stop-sound distance.
        m_NewStopVoice = true;
        StopSoundType = type;
    }
    /// <summary>
    /// 播放停止音效
    /// </summary>
    /// <param name="type"></param>
    private void PlayNewSpeedEff(int type)
    {
        // Sound and effect calls go to the Slots_5_3Pre on the grandparent transform, so the
        // column must sit two levels below that component. If it does not, GetComponent returns
        // null and this call throws.
        transform.parent.parent.GetComponent<Slots_5_3Pre>().PlayNewSpeedEff(type);
    }
    /// <summary>
    /// 播放锁定Wild音效
    /// </summary>
    private void PlayLockWildEff()
    {
        transform.parent.parent.GetComponent<Slots_5_3Pre>().PlayLockWildEff();
    }
    /// <summary>
    /// 播放免费游戏1列单WildSound
    /// </summary>
    private void PlayFreeSpinWildEff()
    {
        transform.parent.parent.GetComponent<Slots_5_3Pre>().PlayFreeSpinWildEff();
    }
    #endregion
    /// <summary>
    /// 开始运转
    /// </summary>
    public void F_RunOut(bool isAccelerate = false)
    {
        //强行延迟清0
        m_DelayNext = false;
        // Accelerated spins use SpeedFree or SpeedFreeFast and other spins use SpeedNo or
        // SpeedNoFast, taking the fast variant when fast mode is on. With defaults and SlotType 0,
        // a normal spin runs at 13 icons/s and a fast accelerated spin at 18.
        if (isAccelerate)
        {
            m_RollSpeed = SpeedFree;
            if (m_IfFase)
            {
                m_RollSpeed = SpeedFreeFast;
            }
        }
        else
        {
            m_RollSpeed = SpeedNo;
            if (m_IfFase)
            {
                m_RollSpeed = SpeedNoFast;
            }
        }
        m_ifFreeSpin = isAccelerate;
        // Starts the scroll and arms the watchdog from zero.
        m_isRoll = true;
        m_RollStartGo = 0;
        m_IfRollStart = true;
        m_movePos = m_RollSpeed * m_IconH;
        // Position labels and Scatter effects from the last result are destroyed as the column
        // starts moving.
        ClearPositionLab();
    }
    /// <summary>
    /// 设置停止时改变本行图标
    /// </summary>
    /// <param name="index"></param>
    public void F_EndChangeIcon(int index)
    {
        // Only stored here. Update applies the change when the column stops, and a SpinEnd event
        // clears it before that.
        m_EndChangeIcon = true;
        m_EndChangeIconIndex = index;
    }
    /// <summary>
    /// 把本行显示的图标全部改成指定图标
    /// </summary>
    /// <param name="index"></param>
    public void F_RealEndChangeIcon(int index)
    {
        // The result window starts m_IconSlotIndex sprites from the end. With 30 sprites and 3
        // icons, this rewrites sprites 24, 25 and 26 only and leaves the database names untouched.
        int startIndex = m_ImgObj.Count - m_IconSlotIndex;
        for (int i = 0; i < m_IconSlotRow; i++)
        {
            m_ImgObj[startIndex + i].spriteName = index.ToString();
        }
    }
    /// <summary>
    /// 设置强行延迟
    /// </summary>
    public void F_RecvEndDelay()
    {
        // Holds back RowStartEnd and the stop sound; F_RunOut clears the flag at the next spin.
        m_DelayNext = true;
    }
    /// <summary>
    /// 设置回弹和停止
    /// </summary>
    /// <param name="ifDelay"></param>
    public void F_RecvEnd(  bool ifDelay,  bool SpinStop = false,  bool SpinResult = false,  bool ScattarBonus = false )
    {

        #region 返回判断当前bonus游戏是否需要延迟
        // A pending free-spin title change forces the delay with a 2.3 s wait and cancels
        // ScattarBonus. The 2.3 is written into m_BonusScatterDelayTime and stays there for later
        // spins.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.FreeSpinChangeTitle != 0)
        {
            if(m_ControlMgr.m_DBMgr.m_slotsDB.FreeSpinCopyPos != null)
            {
                if (GameObject.Find("FreeSpinChangeObj"))
                {
                    bool ifFreeSpinChange = GameObject.Find("FreeSpinChangeObj").GetComponent<FreeSpinChangeBar_Pre>().HasFreeSpinChange();
                    if (ifFreeSpinChange)
                    {
                        ifDelay = true;
                        ScattarBonus = false;
                        m_BonusScatterDelayTime = 2.3f;
                    }
                }
            }
        }
        #endregion
        // SpinStop stops the column at speed 35 right away and ignores the delay arguments.
        if (SpinStop)
        {
            if (!m_IsDestroy)
            {
                m_RollSpeed = 35;
                m_movePos = m_RollSpeed * m_IconH;
                m_isRecv = true;
                m_isRecv2 = true;
                //修正最后停止的位置
                CountStopIconPos();
            }
            return;
        }
        // On the delay path, the code first counts which earlier columns already show a Bonus or a
        // Scatter, then holds this column back.
        if (ifDelay)
        {
            //统计所有Bonus出现的位置
            int iconCount = m_ControlMgr.m_DBMgr.m_slotsDB.V_IconEachRow[m_RowNum];
            // Only columns to the left of this one (j < m_RowNum) are scanned, using this column's
            // visible count for each. Because of the breaks, each column adds at most one Bonus
            // entry and one Scatter entry.
            for (int j = 0; j < m_RowNum; j++)
            {
                // Start index of column j in the database icon list.
                int rowindex = m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconEachRow[j];
                for (int i = 0; i < iconCount; i++)//遍历一列，找bonus
                {
                    // Ids 12 and 17 go to m_IconBonusList.
                    if ((m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(rowindex + i) == 12) || (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(rowindex + i) == 17))
                    {
                        m_IconBonusList.Add(rowindex + i);
                        break;
                    }
                }
                for (int i = 0; i < iconCount; i++)
                {
                    // When V_TurntableType is set, id 9 counts for m_IconScatteeList as well as
                    // 13.
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_TurntableType != string.Empty)
                    {
                        if ((m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(rowindex + i) == 9) || (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(rowindex + i) == 13))
                        {
                            m_IconScatteeList.Add(rowindex + i);
                            break;
                        }
                    }
                    else
                    {
                        if ((m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(rowindex + i) == 13))
                        {
                            m_IconScatteeList.Add(rowindex + i);
                            break;
                        }
                    }

                }
            }
            // With exactly two Bonus entries, the first Bonus id is kept in m_SlowIconNum and the
            // list is emptied. Failing that, two Scatter entries are handled the same way.
            if (m_IconBonusList.Count == 2)
            {
                m_SlowIconNum = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(m_IconBonusList[0]);
                m_IconBonusList.Clear();
            }
            else
            {
                if (m_IconScatteeList.Count == 2)
                {
                    m_SlowIconNum = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(m_IconScatteeList[0]);
                    m_IconScatteeList.Clear();
                }

            }
            //播放加载，延迟声音
            PlayBonusScatterEff();
            //延迟开奖
            m_IfBonusScatterDelay = true;
            //判断是否是BonusScatter加速
            m_IfScattarBonusSpeed = ScattarBonus;

            // The column keeps scrolling at full speed while Update counts the delay down.
            m_movePos = m_RollSpeed * m_IconH;
            //设置延迟等待时长
            if (SpinResult)
            {
                // SpinResult or ScattarBonus selects the long wait (3 s by default). Otherwise the
                // short wait applies: 2 s, or 2.3 s after the free-spin override.
                m_BonusScatterDelayTimeGo = m_BonusScatterDelayLongTime;
            }
            else
            {
                if (ScattarBonus)
                {
                    m_BonusScatterDelayTimeGo = m_BonusScatterDelayLongTime;
                }
                else
                {
                    m_BonusScatterDelayTimeGo = m_BonusScatterDelayTime;
                }
            }
        }
        else
        {
            // Without a delay, the result is marked as received and the column stops at its next
            // check point.
            if (!m_IsDestroy)
            {
                m_isRecv = true;
                m_isRecv2 = true;
                //修正最后停止的位置
                CountStopIconPos();
            }
        }
    }
    /// <summary>
    /// 播放BonusScatter特效
    /// </summary>
    private void PlayBonusScatterEff()
    {
        transform.parent.parent.GetComponent<Slots_5_3Pre>().PlayBonusScatterEff();
    }
    /// <summary>
    /// 停止Bonus，Scattar动画
    /// </summary>
    private void StopBonusScatterEff()
    {
        if (transform != null)
        {
            transform.parent.parent.GetComponent<Slots_5_3Pre>().StopBonusScatterEff();
        }
    }

    /// <summary>
    /// 添加一组滚动图标
    /// </summary>
    /// <param name="NeedNum"></param>
    /// <param name="Start"></param>
    private void AddRollIcon(int NeedNum, bool Start)
    {
        int iconIndex = 0;
        // Start mode builds the column. Each random id is appended to the database list and a new
        // sprite is created at slot m_nowIconPos. The second argument to F_GetRandomSlotsIcon is
        // the position within this batch.
        if (Start)
        {
            for (int i = 0; i < NeedNum; i++)
            {
                iconIndex = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetRandomSlotsIcon(m_RowNum, i);
                m_ControlMgr.m_DBMgr.m_slotsDB.F_GetImg(m_RowNum).Add(iconIndex.ToString());
                CreateIcon(m_nowIconPos);
                m_nowIconPos++;
            }
        }
        else
        {
            // Scroll mode keeps both lists at their length. The oldest name is removed and a new
            // one appended, and MoveIcon moves the bottom sprite to the top slot m_nowIconPos.
            // m_nowIconPos keeps growing during a spin until OnBounceInEnd rebases it.
            for (int i = 0; i < NeedNum; i++)
            {
                iconIndex = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetRandomSlotsIcon(m_RowNum, i);
                m_ControlMgr.m_DBMgr.m_slotsDB.F_GetImg(m_RowNum).RemoveAt(0);
                m_ControlMgr.m_DBMgr.m_slotsDB.F_GetImg(m_RowNum).Add(iconIndex.ToString());
                MoveIcon(m_nowIconPos);
                m_nowIconPos++;
            }
        }
    }

    /// <summary>
    /// 初始化开始滚动
    /// </summary>
    private void InitStartRoll()
    {
        // Offset of this column in the database's per-icon lists, used for depth lookups.
        m_AddIndex = m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconEachRow[m_RowNum];
        // Rounds each batch size up to a whole number of columns' worth of icons and always adds
        // at least one icon. With 3 icons, 6 becomes 9 and 28 becomes 30; with 4 icons they become
        // 8 and 32.
        m_AddIconNum = AddIconNum + m_IconSlotRow - (AddIconNum % m_IconSlotRow);
        m_StartIconNum = StartIconNum + m_IconSlotRow - (StartIconNum % m_IconSlotRow);
        AddRollIcon(m_StartIconNum, true);
        // F_RunOut overwrites this before any scrolling takes place.
        m_movePos = m_StartIconNum * m_IconH;
        // First check point: the column y at which sprites m_StartIconNum - m_IconSlotIndex onward
        // fill the window. With 30, 6, 138 and -138 it is -138*24 - 138 = -3450, which puts
        // sprites 24, 25 and 26 at -138, 0 and 138.
        m_NextCheckPos = -m_IconH * (m_StartIconNum - m_IconSlotIndex) + m_RollFixPosY;
        if (m_IsFirstNew)
        {
            // On the first creation, the stored result of this column is shown at once.
            ChangeIconInStart();
        }
        CheckLongIconNeedChange();
    }
    /// <summary>
    /// 相对于第一次开启时调整好图标排序
    /// </summary>
    private void ChangeIconInStart()
    {
        #region 从DB中取的图片修正
        // The row info is a comma-separated list of sprite names. They are written from sprite 0
        // upward, so the list must not be longer than m_ImgObj.
        string slotRowInfo = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetSlotsRowInfo(m_RowNum);
        string[] SlotsRowIcon = slotRowInfo.Split(',');
        for (int i = 0; i < SlotsRowIcon.Length; i++)
        {
            // When V_SlotsIconNumLow or V_SlotsIconNumHigh has entries, each sprite's draw depth
            // comes from V_AddIconDList at this column's offset.
            if ((m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumLow.Count > 0) || (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumHigh.Count > 0))
            {
                m_ImgObj[i].depth = m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconDList[m_AddIndex + i];
            }
            m_ImgObj[i].spriteName = SlotsRowIcon[i];
             // In circle mode "11" is shown as "1".
             if (m_ControlMgr.m_DBMgr.m_slotsDB.CircleAnim == 1)
             {
                 if (m_ImgObj[i].spriteName == "11")
                 {
                     m_ImgObj[i].spriteName = "1";
                 }
             }

        }
        #endregion
    }

    /// <summary>
    /// 移动一个图片到起始位置
    /// </summary>
    /// <param name="index"></param>
    private void MoveIcon(int index)
    {
        //获取当前图片新位置
        int newPos = m_IconStart + index * m_IconH;
        // m_ImgObj[0] is the lowest sprite and has already scrolled out of view.
        // GetComponentInChildren also checks the sprite's own GameObject.
        UISprite tempSprite = m_ImgObj[0].GetComponentInChildren<UISprite>();
        if (tempSprite != null)
        {
            // In scroll mode the database list stays m_StartIconNum long, so index m_StartIconNum
            // - 1 holds the name just appended.
            tempSprite.spriteName = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetImg(m_RowNum)[m_StartIconNum - 1];
            tempSprite.transform.localPosition = new Vector3(0, newPos,
                0);
            // Moving the sprite from the front of the list to the back keeps m_ImgObj ordered from
            // bottom to top.
            m_ImgObj.RemoveAt(0);
            m_ImgObj.Add(tempSprite);
        }
    }

    /// <summary>
    /// 创建图片
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    private bool CreateIcon(int index)
    {
        // Returns false and adds nothing when the prefab is missing or has no UISprite, in which
        // case m_ImgObj ends up shorter than the name list.
        if (SlotsPic_pre != null)
        {
            GameObject tempObj = (GameObject)Instantiate(SlotsPic_pre);
            if (tempObj != null)
            {
                tempObj.name = "SlotsIcon_" + m_RowNum + "_" + index;
                // Parented to the column so it scrolls with it. The local scale carries the drawn
                // size, m_IconW by m_IconHPic.
                tempObj.transform.parent = transform;
                //确定完成图标位置
                int newPos = m_IconStart + index * m_IconH;
                tempObj.transform.localPosition = new Vector3(0, newPos, 0);
                tempObj.transform.localScale = new Vector3(m_IconW, m_IconHPic, 1);
                UISprite tempSprite = tempObj.GetComponentInChildren<UISprite>();
                if (tempSprite != null)
                {
                    tempSprite.spriteName = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetImg(m_RowNum)[index];
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.CircleAnim == 1)
                    {
                        if (tempSprite.spriteName == "11")
                        {
                            tempSprite.spriteName = "1";
                        }
                    }
                    m_ImgObj.Add(tempSprite);
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 移除位置标签
    /// </summary>
    private void ClearPositionLab()
    {
        // Destroys every label and effect that splitImgList added for the previous result.
        if (m_PosBonusObj.Count > 0)
        {
            for (int i = 0; i < m_PosBonusObj.Count; i++)
            {
                Destroy(m_PosBonusObj[i]);
            }
            m_PosBonusObj.Clear();
        }
    }

    /// <summary>
    /// 改变ReSpin的图片Icon
    /// </summary>
    private void ChangeIconLable()
    {
        // Nothing to do until the mission has ReSpin info.
        if (m_myMission.RespinNewInfo == null)
        {
            return;
        }
        // Each entry has the form "index-type-value" and is split on '-'; an entry with fewer than
        // three parts throws.
        foreach (string info in m_myMission.RespinNewInfo)
        {
            string index = info.Split('-')[0];
            string iconType = info.Split('-')[1];
            string value = info.Split('-')[2];
            // Only positions that splitImgList registered in StopIconLableDic, and whose label
            // object can be found, are updated. Each is removed from the dictionary once labelled.
            if (m_myMission.StopIconLableDic.ContainsKey(int.Parse(index)))
            {
                string lableName = m_myMission.StopIconLableDic[int.Parse(index)];
                if (GameObject.Find(lableName))
                {
                    // While the ReSpin round continues, the label is also recorded in
                    // RespinLockPosList. splitImgList skips recorded positions in later spins, so
                    // this label keeps its value.
                    if (m_myMission.RespinSpinNumNow > 0 || m_myMission.RespinBonus > 0)
                    {
                        //如果这局比赛隔了几次摇奖，那么图片Icon不允许修改，会记录没见取得的Icon类型
                        m_myMission.RespinLockPosList.Add(int.Parse(index), GameObject.Find(lableName));
                    }
                    GameObject.Find(lableName).GetComponent<ReSpinIconLable_pre>().SetIconLable(iconType, value);//对Icon类型，Icon名字赋值
                    m_myMission.StopIconLableDic.Remove(int.Parse(index));
                }
            }
        }
    }
    /// <summary>
    /// 清理ReSpin的图片Icon
    /// </summary>
    private void ReMoveReSpinObjArr()
    {
        // Labels are reparented to LinePanel instead of being destroyed. The rename means
        // GameObject.Find on their old "Lable..." names no longer returns them.
        Transform canvasTrans = GameObject.Find("LinePanel").transform;
        for (int i = 0; i < ReSpinObjArr.Length; i++)
        {
            if (ReSpinObjArr[i] != null)
            {
                ReSpinObjArr[i].name = "OK";
                ReSpinObjArr[i].transform.SetParent(canvasTrans);
                ReSpinObjArr[i] = null;
            }
        }
    }
    /// <summary>
    /// Destroys the labels outright and empties the slots.
    /// </summary>
    private void DestoryReSpinObjArr()
    {
        for (int i = 0; i < ReSpinObjArr.Length; i++)
        {
            if (ReSpinObjArr[i] != null)
            {
                Destroy(ReSpinObjArr[i]);
                ReSpinObjArr[i] = null;
            }
        }
    }
    /// <summary>
    /// 设置老虎机显示的结果
    /// </summary>
    private void splitImgList()
    {
        #region 从DB中取的图片修正
        // Same comma-separated format as in ChangeIconInStart.
        string slotRowInfo = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetSlotsRowInfo(m_RowNum);
        string[] SlotsRowIcon = slotRowInfo.Split(',');
        if (SlotsRowIcon.Length == 0)
        {
            Debug.LogError("当前老虎机图标信息数目不足！");
            return;
        }
        // Both indexes start one below the last slot. With 30 names, 30 sprites and 3 result icons
        // they run 26, 25, 24, which are the sprites the column shows when it reaches
        // m_NextCheckPos.
        int slotImgIndex = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetImg(m_RowNum).Count - SlotsRowIcon.Length - 1;
        int slotRowIndex = m_ImgObj.Count - SlotsRowIcon.Length - 1;
        // Walks the result from its top entry down to entry 0.
        for (int i = SlotsRowIcon.Length - 1; i >= 0; i--)
        {
            m_ControlMgr.m_DBMgr.m_slotsDB.F_GetImg(m_RowNum)[slotImgIndex] = SlotsRowIcon[i];
            m_ImgObj[slotRowIndex].spriteName = SlotsRowIcon[i];
            //关于ReSpin
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName == "ReSpinNew")//当前游戏仅针对ReSpin
            {
                // For ReSpinNew, a "20" whose position m_RowNum*3 + i is not locked gets a new
                // label parented to the column's parent. The label is registered under that
                // position and filled in at once by ChangeIconLable. This runs before the gold
                // step below, so a "13" turned into "20" there gets no label in this pass.
                if ((m_ImgObj[slotRowIndex].spriteName == "20") && (!m_myMission.RespinLockPosList.ContainsKey(m_RowNum * 3 + i)))
                {
                    ReSpinObjArr[slotRowIndex] = (GameObject)Instantiate(ReSpinIconLable);
                    ReSpinObjArr[slotRowIndex].name = "Lable" + m_ImgObj[slotRowIndex].name;
                    ReSpinObjArr[slotRowIndex].transform.SetParent(transform.parent);
                    ReSpinObjArr[slotRowIndex].transform.localScale = new Vector3(1, 1, 1);
                    m_myMission.StopIconLableDic.Add(m_RowNum * 3 + i, "Lable" + m_ImgObj[slotRowIndex].name);
                    ChangeIconLable();
                }
            }
            #region 选择金色翻倍总结
            //面板类的表情处理：改变非锁定最长的Bonus的图标（选择金色翻倍总结）
            if ((m_ControlMgr.m_DBMgr.m_slotsDB.GoldSelectIcon.Count > 0) && (m_ImgObj[slotRowIndex].spriteName == "13"))
            {
                // Gold selection shows a "13" at a listed position m_RowNum*3 + i as "20". Only
                // the sprite changes; the database name stays "13".
                if (m_ControlMgr.m_DBMgr.m_slotsDB.GoldSelectIcon.Contains((m_RowNum * 3 + i).ToString()))
                {
                    m_ImgObj[slotRowIndex].spriteName = "20";
                }
            }
            #endregion
            #region 位置标签处理（小鱼拐弯处理）
            // When V_PositionBonus is neither empty nor "2", an "18" at position
            // m_RowNum*m_IconSlotRow + i gets a label 37 px below the icon and one unit in front
            // of it.
            if ((m_ControlMgr.m_DBMgr.m_slotsDB.V_PositionBonus != string.Empty) && (m_ControlMgr.m_DBMgr.m_slotsDB.V_PositionBonus != "2"))
            {
                if (SlotsRowIcon[i] == "18")
                {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PositionBonusPos.Contains(m_RowNum * m_IconSlotRow + i))
                    {
                        GameObject tempObj = (GameObject)Instantiate(IconAdnimWormAnim);
                        tempObj.transform.parent = transform;
                        tempObj.transform.localPosition = new Vector3(m_ImgObj[slotRowIndex].transform.localPosition.x, m_ImgObj[slotRowIndex].transform.localPosition.y - 37, m_ImgObj[slotRowIndex].transform.localPosition.z - 1);
                        tempObj.transform.localScale = new Vector3(34, 34, 1);
                        // Fractional amounts get two decimals and whole amounts none. The "n"
                        // format also inserts group separators, so 1234.5 shows as $1,234.50 under
                        // an English culture.
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PositionBonusBonusOne - (int)(m_ControlMgr.m_DBMgr.m_slotsDB.V_PositionBonusBonusOne) > 0)
                        {
                            tempObj.transform.GetComponent<UILabel>().text = "$" + m_ControlMgr.m_DBMgr.m_slotsDB.V_PositionBonusBonusOne.ToString("n2");
                        }
                        else
                        {
                            tempObj.transform.GetComponent<UILabel>().text = "$" + m_ControlMgr.m_DBMgr.m_slotsDB.V_PositionBonusBonusOne.ToString("n0");
                        }
                        m_PosBonusObj.Add(tempObj);
                    }
                }
            }
            #endregion
            #region ScattarExtra特效
            // Scatter extras are keyed by the icon's absolute database index,
            // V_AddIconEachRow[m_RowNum] + i, written as a string.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ScattarExtra != string.Empty)
            {
                string index = (m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconEachRow[m_RowNum] + i).ToString();
                if (SlotsRowIcon[i] == "13")
                {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ScattarExtraPos.Contains(index))
                    {
                        GameObject tempObj = (GameObject)Instantiate(ScattarExtra);
                        tempObj.transform.parent = transform;
                        tempObj.transform.localPosition = new Vector3(m_ImgObj[slotRowIndex].transform.localPosition.x - 56, m_ImgObj[slotRowIndex].transform.localPosition.y - 20, m_ImgObj[slotRowIndex].transform.localPosition.z - 21);
                        tempObj.transform.localScale = new Vector3(1, 1, 1);
                        ScattarExtra_pre tempSc = tempObj.GetComponent<ScattarExtra_pre>();
                        if (tempSc != null)
                        {
                            tempSc.InitScatarExtra(m_ControlMgr.m_DBMgr.m_slotsDB.V_ScattarExtra, m_ControlMgr.m_DBMgr.m_slotsDB.V_ScattarExtraNum[index]);
                        }
                        // Stored with the position labels so ClearPositionLab and OnBounceInEnd
                        // handle them too.
                        m_PosBonusObj.Add(tempObj);
                    }
                }
            }
            #endregion
            if ((m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumLow.Count > 0) || (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumHigh.Count > 0))
            {
                m_ImgObj[slotRowIndex].depth = m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconDList[m_AddIndex + i];//实现大小图标的高低图层展示
            }
            // Both indexes stop decrementing once the name index reaches 0, so extra result
            // entries keep writing to the same slots.
            if (slotImgIndex <= 0)
                continue;
            slotImgIndex--;
            slotRowIndex--;
        }
        #endregion
    }

    /// <summary>
    /// 计算图标停下位置
    /// </summary>
    private void CountStopIconPos()
    {
        //实际位置减去模拟位置
        if (m_nowRollPos - m_NextCheckPos >= m_fastMode * m_IconH)
        {
            // Remaining travel is m_nowRollPos - m_NextCheckPos, which is positive while the
            // column is above its check point. At m_fastMode icons or more, surplus top icons move
            // below the window; with less, fresh icons are added above. Either way the result then
            // needs about m_fastMode icon heights of travel.
            StopChangeHasIcon2();
        }
        else
        {
            StopAddNoneIcon();
        }
        // Results are written only after the trim or pad, because splitImgList indexes from the
        // ends of the lists.
        splitImgList();
        CheckLongIconNeedChange();
        // If the column is already below the check point after the adjustment, only a debug
        // message is logged.
        if (m_nowRollPos < m_NextCheckPos)
        {
            Debug.Log("当前位置:" + m_nowRollPos + "\n停下位置:" + m_NextCheckPos + "\n有异常");
        }
        // Broadcast after the result has been placed.
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.BeginStop, null, null);
    }

    /// <summary>
    /// 伪快速停止-改变后面的图标
    /// </summary>
    private void StopChangeHasIcon2()
    {
        //当前滚动速度
        float nowSpeed = (m_nowRollPos - m_NextCheckPos) / m_IconH;
        // Icons of travel left, rounded up. For example, 1000 px at 138 px is 7.25, rounded up to
        // 8. With m_fastMode 6, two icons are moved and the check point rises 276 px, leaving 724
        // px.
        int nowNo = Mathf.CeilToInt(nowSpeed);
        int subNo = 0;
        if (nowNo > m_fastMode)
        {
            subNo = nowNo - m_fastMode;
            for (int i = 0; i < subNo; i++)
            {
                // The top name and the top sprite move to the bottom, below m_ImgObj[0], so the
                // last entries are still the ones splitImgList fills next.
                string tempStr = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetImg(m_RowNum)[m_ControlMgr.m_DBMgr.m_slotsDB.F_GetImg(m_RowNum).Count - 1];
                m_ControlMgr.m_DBMgr.m_slotsDB.F_GetImg(m_RowNum).RemoveAt(m_ControlMgr.m_DBMgr.m_slotsDB.F_GetImg(m_RowNum).Count - 1);
                m_ControlMgr.m_DBMgr.m_slotsDB.F_GetImg(m_RowNum).Insert(0, tempStr);
                //获取当前图片新位置
                float newPos = m_ImgObj[0].transform.localPosition.y - m_IconH;
                UISprite tempSprite = m_ImgObj[m_ImgObj.Count - 1].GetComponentInChildren<UISprite>();
                if (tempSprite != null)
                {
                    tempSprite.transform.localPosition = new Vector3(0, newPos,
                        0);
                    m_ImgObj.RemoveAt(m_ImgObj.Count - 1);
                    m_ImgObj.Insert(0, tempSprite);
                }
                // m_nowIconPos tracks the top slot, so it drops with each moved icon.
                m_nowIconPos--;
            }
        }
        // The check point rises by the moved icons, so the result arrives that much sooner.
        m_NextCheckPos += subNo * m_IconH;
    }

    /// <summary>
    /// 伪快速停止-添加空白图标
    /// </summary>
    private void StopAddNoneIcon()
    {
        float nowSpeed = (m_nowRollPos - m_NextCheckPos) / m_IconH;
        int nowNo = Mathf.CeilToInt(nowSpeed);
        // Icons to add so the remaining travel reaches m_fastMode. For example, 300 px at 138 px
        // rounds up to 3, so 3 icons are recycled and the check point drops 414 px, leaving 714
        // px. If the column is already past the check point, nowNo is 0 or less and more icons are
        // added.
        int addNo = m_fastMode - nowNo;
        AddRollIcon(addNo, false);
        m_NextCheckPos -= addNo * m_IconH;
    }

    /// <summary>
    /// 隐藏第几个
    /// </summary>
    /// <param name="index"></param>
    public void F_HideIconByIndexSpec(int index)
    {
        // index 0 is the bottom icon of the result window, sprite 24 of 30 with 3 icons.
        // Out-of-range indexes are only logged. Unlike F_HideIconByIndex, this runs in any state.
        int realIndex = m_ImgObj.Count - m_IconSlotIndex;
        realIndex += index;
        if (realIndex >= 0 && realIndex < m_ImgObj.Count)
        {
            // Disabling the UISprite hides it without removing it from the list.
            m_ImgObj[realIndex].enabled = false;
        }
        else
        {
            Debug.Log("需要显示的图标超出了控制范围");
        }
    }
    /// <summary>
    /// 转换新图片
    /// </summary>
    /// <param name="index"></param>
    public void F_StartPropWildAnim(int index, int Result)
    {
        // Acts only while m_IsDestroy or m_IsFirstNew is set; otherwise the call is ignored.
        if (m_IsDestroy || m_IsFirstNew)
        {
            int realIndex = m_ImgObj.Count - m_IconSlotIndex;
            realIndex += index;
            if (realIndex >= 0 && realIndex < m_ImgObj.Count)
            {
                // The icon's SlotsIcon_pre component runs the animation, with Result passed
                // through.
                m_ImgObj[realIndex].GetComponent<SlotsIcon_pre>().StartPropWildAnim(Result);
            }
            else
            {
                Debug.Log("F_StartPropWildAnim需要显示的图标超出了控制范围:" +
                    realIndex + "_" + index + "_" + Result + "_" + m_ImgObj.Count + "_" + m_IconSlotIndex);
            }
        }
    }
    /// <summary>
    /// 隐藏第几个
    /// </summary>
    /// <param name="index"></param>
    public void F_HideIconByIndex(int index)
    {
        // Same state guard and window indexing as F_StartPropWildAnim.
        if (m_IsDestroy || m_IsFirstNew)
        {
            int realIndex = m_ImgObj.Count - m_IconSlotIndex;
            realIndex += index;
            if (realIndex >= 0 && realIndex < m_ImgObj.Count)
            {
                m_ImgObj[realIndex].enabled = false;
            }
            else
            {
                Debug.Log("需要显示的图标超出了控制范围");
            }
        }
    }
    /// <summary>
    /// 转换新图片
    /// </summary>
    /// <param name="index"></param>
    public void F_ChangeIconPicByIndex(int index, int Result)
    {
        if (m_IsDestroy || m_IsFirstNew)
        {
            int realIndex = m_ImgObj.Count - m_IconSlotIndex;
            realIndex += index;
            if (realIndex >= 0 && realIndex < m_ImgObj.Count)
            {
                // Only the sprite name changes; the database list is not updated.
                m_ImgObj[realIndex].spriteName = Result.ToString();
            }
            else
            {
                Debug.Log("需要显示的图标超出了控制范围");
            }
        }
    }

    /// <summary>
    /// 转换新图片
    /// </summary>
    /// <param name="index"></param>
    public void F_ChangeIconPicByIndexAlpha(int index, int Result)
    {
        if (m_IsDestroy || m_IsFirstNew)
        {
            int realIndex = m_ImgObj.Count - m_IconSlotIndex;
            realIndex += index;
            if (realIndex >= 0 && realIndex < m_ImgObj.Count)
            {
                m_ImgObj[realIndex].spriteName = Result.ToString();
                // Reset followed by enable restarts the icon's NGUI TweenAlpha from its start
                // value.
                m_ImgObj[realIndex].GetComponent<TweenAlpha>().Reset();
                m_ImgObj[realIndex].GetComponent<TweenAlpha>().enabled = true;
            }
            else
            {
                Debug.Log("需要显示的图标超出了控制范围");
            }
        }
    }

    /// <summary>
    /// 隐藏被选中的图片和新出的底座
    /// </summary>
    public void F_ShowHideIcon()
    {
        // Runs m_IconSlotIndex - m_IconSlotRow times, once per visible icon. With 30 sprites and 3
        // icons, index = 30 - i - 4 gives 26, 25 and 24, the result window. Each icon's wild
        // animation is reset and its sprite shown again.
        for (int i = 0; i < m_IconSlotIndex - m_IconSlotRow; i++)
        {
            int index = m_ImgObj.Count - i - m_IconSlotRow - 1;
            m_ImgObj[index].GetComponent<SlotsIcon_pre>().ResetPropWildAnim();
            m_ImgObj[index].enabled = true;
        }
    }
    /// <summary>
    /// 强制刷新
    /// </summary>
    public void F_RefrushIcon()
    {
        for (int i = m_ImgObj.Count - 1; i >= 0; i--)
        {
            // MarkAsChangedLite asks NGUI to rebuild each sprite on its next update.
            m_ImgObj[i].MarkAsChangedLite();
        }
    }

    /// <summary>
    /// 开始回弹
    /// </summary>
    private void InitStartAnim()
    {
        // The stop target moves down by the overshoot, since m_RollBackHeight is negative. With
        // 138-px icons the column passes the result by 82 px before Update starts the climb back.
        m_IsRollEndNeedAnim = true;

        m_NextCheckPos += m_RollBackHeight;
    }

    /// <summary>
    /// 移动结束
    /// </summary>
    private void OnBounceInEnd()
    {
        m_isRoll = false;
        m_IfRollStart = false;
        // RowInEnd carries the column number. DontRequireReceiver keeps SendMessage silent if
        // recvObj has no such method.
        recvObj.SendMessage("RowInEnd", m_RowNum, SendMessageOptions.DontRequireReceiver);

        //图片向下移动停止误差
        int removeMove = m_IconH * (m_nowIconPos - m_StartIconNum);
        // Rebase. Each recycled icon raised the top slot, so the sprites now sit (m_nowIconPos -
        // m_StartIconNum) icons higher than at the start; after three batches of 9 that is 27
        // icons, or 3726 px at 138 px. Sprites and labels move down by that amount and the column
        // moves up by the same, so nothing moves on screen and coordinates return to their
        // starting range.
        for (int i = 0; i < m_StartIconNum; i++)
        {
            m_ImgObj[i].transform.localPosition = new Vector3(0, m_ImgObj[i].transform.localPosition.y - removeMove, 0);
        }
        if (m_PosBonusObj.Count > 0)
        {
            for (int i = 0; i < m_PosBonusObj.Count; i++)
            {
                m_PosBonusObj[i].transform.localPosition = new Vector3(m_PosBonusObj[i].transform.localPosition.x,
                    m_PosBonusObj[i].transform.localPosition.y - removeMove, m_PosBonusObj[i].transform.localPosition.z);
            }
        }
        // The column is first placed at the final y and then raised by removeMove; the check point
        // and roll position shift to match.
        transform.localPosition = new Vector3(0, m_NextCheckPos, 0);
        // The next spin recycles from slot m_StartIconNum again.
        m_nowIconPos = m_StartIconNum;
        m_NextCheckPos += removeMove;
        m_nowRollPos += removeMove;
        transform.localPosition = new Vector3(0, transform.localPosition.y + removeMove, 0);
    }

    /// <summary>
    /// 可以结束了
    /// </summary>
    private void CanEndAnim()
    {
        OnLevelQuit();
    }
    #region 析构函数
    /// <summary>
    /// 登出时触发
    /// </summary>
    public void OnLevelQuit()
    {
        // Unsubscribes before destroying, so this column is no longer registered as an event
        // handler.
        UnregisterObjEvent(this);

        CleanAllRes();
        // Destroying the GameObject also destroys the sprites, position labels and circles
        // parented to it. ReSpin labels hang under the parent and are not affected.
        Destroy(gameObject);
    }

    /// <summary>
    /// 清理所有图标
    /// </summary>
    private void CleanAllRes()
    {
        // Drops only the references; the sprite objects are destroyed along with the GameObject.
        m_ImgObj.Clear();
    }
    #endregion

    /// <summary>
    /// 长图标的特殊处理
    /// </summary>
    private void LongIconNeedChange()
    {
        string bigIcon = string.Empty;
        int index = -1;
        // Runs m_IconSlotRow - 1 times and checks the slots just outside the window. With 3 icons
        // and 30 sprites, offsets -2 and -1 map to sprites 22 and 23 below the window, and offsets
        // 3 and 4 map to sprites 27 and 28 above it. A "-1" from F_IsNeedChangeForBigIcon leaves
        // the sprite as it is.
        for (int i = 0; i < m_IconSlotRow - 1; i++)//遍历行数
        {
            bigIcon = m_ControlMgr.m_DBMgr.m_slotsDB.F_IsNeedChangeForBigIcon(m_RowNum, -(m_IconSlotRow - 1) + i);
            index = m_ImgObj.Count - (3 * m_IconSlotRow - 1) + i;
            if (bigIcon != "-1")
            {
                m_ImgObj[index].spriteName = bigIcon;
            }
            bigIcon = m_ControlMgr.m_DBMgr.m_slotsDB.F_IsNeedChangeForBigIcon(m_RowNum, m_IconSlotRow + i);
            index = m_ImgObj.Count - m_IconSlotRow  + i;
            if (bigIcon != "-1")//判断，从count倒着数第二行从左到右
            {
                m_ImgObj[index].spriteName = bigIcon;
            }
        }
    }

    /// <summary>
    /// Changes only machines of the LongIcon style, after InitStartRoll and after each result is
    /// written. When V_FreeNotLongIcon is set, &amp;&amp; binds tighter than ||. The change is
    /// therefore skipped when V_FirstEndFreeSpin is true, or when V_IsStartFreeSpin is true and
    /// V_IsNewFreeSpin2 is false.
    /// </summary>
    private void CheckLongIconNeedChange()
    {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.F_IsExitsSlotsType(EM_SlotsGameStyle.LongIcon))
        {
            #region 非免费游戏，将bonus改名风车
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeNotLongIcon != string.Empty)
            {
                if (!m_ControlMgr.m_DBMgr.m_slotsDB.V_IsNewFreeSpin2 && m_ControlMgr.m_DBMgr.m_slotsDB.V_IsStartFreeSpin || m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin)
                {
                }
                else
                {
                    LongIconNeedChange();
                }
            }
            else
            {
                LongIconNeedChange();
            }
            #endregion
        }
    }
    #endregion
}
