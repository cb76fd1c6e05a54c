/*
 * Drives the slot game's bottom control bar. It reacts to game events, runs the spin button (a
 * short press spins or stops, a one-second hold opens autospin), and counts the coin and win
 * labels toward their targets. Event handlers and click methods mostly set flags and targets, and
 * Update advances the timers and counters each frame, so a flag set in a handler usually takes
 * effect on a later Update. The balance on screen is kept apart from the stored balance in the
 * level data, and StartGoldChange reconciles the two. Spin and background music loops are chosen
 * by free spin, respin and tutorial state, and timers delay, dim and pause them.
 */
using UnityEngine;

/// <summary>
/// Holds the whole state of one game screen's controls. Most methods read or write the shared data
/// reached through m_ControlMgr.m_DBMgr, so the order in which events are handled and the order of
/// Update's blocks both matter.
/// </summary>
public class GameConsole_pre : ViewBase, EventHandler
{
    public GameObject BtnDouble;    //只有牌桌模式下才显示此按钮
    public GameObject noMoneyRed;    //没有钱公用资源
    public GameObject ActivityBuyButton;    //活动优惠打开

    public UILabel BetTitle;    //最大值title文本     	

    public GameObject MaxBetEff;        //最大押注特效
    public SlotsWinLineMgr SlotsWinLineMgr;        //拉动画
    public SlotsRewardMgr SlotsRewardMgr;        //图标动画

    public Slots_5_3Pre Slots_5_3Pre;
    public Slots_5_3Pre Slots_5_4Pre;
    public Slots_5_3Pre Slots_3_4_5Pre;
    public Slots_5_3Pre Slots_3_3_3Pre;

    public GameObject NoviceTipsActiveObj;
    public NoviceTipsGame_pre NoviceTipsObj;       //新手指引

    public PropPanel_pre SlotPropPanel;     //道具面板

    public UILabel PlayLine;    //线数

    public UILabel GoldNum;     //钱数   
    public UILabel Bet;       //押注额
    public UILabel TotalBet;       //总下注额
    public UILabel WinNum;     //本局赢钱数      	

    public BoxCollider SpinBox;         //spin按钮
    public BoxCollider SpinBox2;         //spin按钮
    public UISprite SpinBG;

    public BoxCollider AddBox;           //增加押注按钮
    public UISprite AddBG;

    public UISprite FastClick;           //快速spin启动

    public BoxCollider MaxBetBox;          //最大押注按钮     						
    public UISprite MaxBetBG;

    public UISprite MaxClick;           //最大押注启动

    public BoxCollider MinBox;           //减少押注按钮
    public UISprite MinBG;

    public BoxCollider BuyBox;              //购买按钮

    public BoxCollider PlayTableBox;        //游戏桌按钮
    public UISprite PlayTableBG;

    public BoxCollider PlayTableBox2;        //游戏桌按钮
    public UISprite PlayTableBG2;

    public ScenceAddCoins_pre AddCoinAnim;      //加钱动画          

    public NoviceTipsGame_pre NoviceTipScr;       //新手指引

    public UISprite Auto500Pic;         //500次自动spin
    public UISprite Auto100Pic;         //100次自动spin
    public UISprite Auto50Pic;         //50次自动spin
    public UISprite Auto10Pic;         //10次自动spin
    public UISprite Auto5Pic;         //5次自动spin
    public GameObject AutoSpinPlane;    //自动spin面板
    public UILabel AutoSpinNum;         //自动spin次数

    public TweenAlpha EffPreAlpha;      //加钱动画
    public TweenScale EffPreScale;      //加钱动画
    public UILabel MoveGoldNum;         //加钱数
    public GameObject GoleNumFather;    //加钱动画
    public GameObject BuyEff;
    public GameObject InfoNotice;
    public GameObject Eff;
    public GameObject PropDoubleEff;     //加倍道具特效
    public GameObject PropDoubleFather;
    public GameObject Hand;

    private bool m_ifNoviceTips;        //这把是否进行了弹框
    private bool m_noviceTipsStart;     //新手指引
    private bool m_StartChange;     //本局开始进行加钱
    /// <summary>
    /// Set when a spin starts and cleared by CanSpin in most of its cases. While it is set,
    /// ShortPressSpin does nothing, the bet buttons leave the bet unchanged, and ChangeBtnState
    /// disables the spin, bet and buy colliders.
    /// </summary>
    private bool m_isSpinRoll;     //是否可以进行转动 why:编辑器直接切换状态不刷新游戏场景   	

    /// <summary>
    /// Seconds left before a tutorial spin asks for its result. Update counts it down and nothing
    /// here resets it, so once it has gone below zero, any later tutorial spin requests its result
    /// on the next frame.
    /// </summary>
    private float m_noviceTipsTime = 4f;

    private bool m_IsWinChange;     //本局开始进行字符变化
    /// <summary>
    /// Coins per second that the balance label moves while m_StartChange is set; Update adds
    /// deltaTime times this value. StartGoldChange sets it from the size of the change, and several
    /// handlers overwrite it right afterwards.
    /// </summary>
    private long m_GoldChangeSpeed = 500;    //钱数变化速度
    private bool m_ISCanNextFreeSpin;        //时候开始下一次freeSpin
    private bool m_IsNeedAddCoinAnim;        //是否需要加钱动画

    /// <summary>
    /// m_GoldNum is the balance on screen and m_newGoldNum the value it is heading for.
    /// m_ChangeGoldNum is the signed distance when the run began, and m_ChangeingGold is the
    /// running total Update adds to before copying it into m_GoldNum.
    /// </summary>
    private long m_GoldNum;          //钱数
    private long m_newGoldNum;       //新钱数
    private long m_ChangeGoldNum;    //需要改变的钱
    private long m_ChangeingGold;    //过渡加钱用

    /// <summary>
    /// Direction of the running change: true counts up to m_newGoldNum, false counts down. Update
    /// uses it both for the minimum step and for the stop test.
    /// </summary>
    private bool m_NewGoldAddNum;      //加钱还是减钱

    /// <summary>
    /// m_winNum is the win shown on the label and m_NewWinNum the win to reach. m_ChangeWinNum is
    /// the counter Update raises from zero toward m_NewWinNum.
    /// </summary>
    private long m_winNum;          //本局赠送的奖励
    private long m_NewWinNum;       //新的本局赠送的奖励
    private long m_ChangeWinNum;            //本局赠送的奖励

    /// <summary>
    /// After a StartSpin event, Update waits this many seconds, then clears the win label and
    /// starts a balance count toward the stored value.
    /// </summary>
    private float m_WinStayCount = 1f;      //本局全赢停留的时间     
    private float m_WinTimeCount;       //本局全赢停留的时间

    private bool m_ShowAllWinNum;       //展示全部赢的钱
    private long m_WinChangeSpeed = 400;    //钱数变化速度

    /// <summary>
    /// Free spin cool-down. Once CanSpin sets this flag, Update waits m_FreeSpinCoolTime (0.1 s)
    /// and then raises m_ISCanNextFreeSpin, which starts the next free or respin spin without a
    /// press.
    /// </summary>
    private bool m_IfFreeSpinCool;      //是否开始FreeSpin，开始播放OverEff
    private float m_FreeSpinCoolTime = 0.1f;   //开始播放OverEff
    private float m_FreeSpinCoolGo;        //开始播放OverEff
    /// <summary>
    /// Set by GoldChangeSpec. Update waits m_IfDelayoldNumTime (0.5 s) before calling
    /// StartGoldChange, so the balance starts moving slightly after the event.
    /// </summary>
    private bool m_IfDelayoldNum;       //是否开始延迟进行FreeSpin转换
    private float m_IfDelayoldNumTime = 0.5f;   //开始播放OverEff
    private float m_IfDelayoldNumGo;        //开始播放OverEff

    /// <summary>
    /// Autospin wait. CanSpin picks m_AutoSpinTime, from the win display times or from the 0.2 s
    /// and 3 s constants, and sets m_IfAutoSpinGo. Update counts m_AutoSpinGo past that time before
    /// queuing the next spin or ending the final one.
    /// </summary>
    private bool m_IfAutoSpinGo;      //是否开始自动spin
    private float m_AutoSpinTime = 3f;   //两次spin的间隔
    private float m_AutoSpinCoolTime = 0.2f;   //两次spin的间隔
    private float m_AutoSpinCoolTimeLong = 3f;   //两次spin的间隔
    private float m_AutoSpinGo;        //开始自动spin        

    /// <summary>
    /// Add-coin popup timer. While m_ifAddCoinAnimStart is set, Update waits m_addCoinAnim seconds
    /// and then sends AddCoinAnimEnd once.
    /// </summary>
    private float m_addCoinAnimCount;       //加钱动画
    private float m_addCoinAnim = 2f;      //加钱动画

    private bool m_ifAddCoinAnimStart;      //加钱动画
    //spin音效
    private AudioClip m_SpinAudio;   //普通和freeSpin中spin音乐
    /// <summary>
    /// Source returned by F_PlayNewAudioClip for the spin loop. It is kept so later plays call Play
    /// or Pause on it instead of starting another source, and it is set to null when the clip is
    /// swapped.
    /// </summary>
    private AudioSource m_SpinSource;   //普通和freeSpin中spin音乐
    public AudioClip m_SpinAudioEff;   //加倍音乐
    public AudioClip m_AutoSpinAudioEff;   //autospin音乐
    private AudioClip m_PlusBtnAudio;   //加
    private AudioClip m_MinusBtnAudio;   //减   

    private AudioClip m_FreeSpinAudio;   //FreeSPin音乐
    private AudioSource m_FreeSpinSource;   //FreeSPin音乐
    private AudioClip m_BGSoundAudio;   //游戏中背景音乐
    private AudioSource m_BGSoundSource;   //游戏中背景音乐
    private AudioClip m_BGFreeAudio;    //背景音乐freespin模式
    private AudioSource m_BGFreeSource;    //背景音乐freespin模式

    /// <summary>
    /// Set when a spin starts after the tutorial. Update waits m_spiningTime (1 s), holding while a
    /// jackpot plays or is being collected, then calls F_RandFromServer.
    /// </summary>
    private bool m_ifSpining;   //此局spin是否进行OK了
    private float m_spiningTime = 1f;   //如果此局直接进行OK了，需要播放一会游戏音乐

    private float m_spiningTimeGo;
    private bool m_onSpinOK;

    /// <summary>
    /// Tutorial spin end. Once CanSpin sets m_onSpinOK, Update waits this long and then tells the
    /// tutorial script the spin is done.
    /// </summary>
    private float m_onSpinOKTime = 2f;
    private float m_onSpinOKTimeGo;     //spin停止后的提示时间

    /// <summary>
    /// Set by DiamondBonus; after m_StartDiaBonusTime seconds, Update sends DiamondBonusEnd.
    /// </summary>
    private bool m_IfStartDiaBonus;     //如果此局spin是砸奖励SpinAdmin音乐
    private float m_StartDiaBonusTime = 4f;

    private float m_StartDiaBonusTimeGo;

    /// <summary>
    /// Set when the spin button goes down. If it is still set after m_StartPressSpinTime seconds,
    /// Update treats the press as a hold.
    /// </summary>
    private bool m_IfStartPressSpin;       //是否开始按spin按钮       
    private float m_StartPressSpinTime = 1f;

    private float m_StartPressSpinTimeGo;

    /// <summary>
    /// Marks a press as a hold. Update sets it when the hold time passes, OnClickedSpinRelease
    /// skips its own call while it is set, and OnClickSpinRelease clears it at the end.
    /// </summary>
    private bool m_IfAutoSpin;      //是否进行自动spin判断变量

    //string
    private string m_CanSpin = "spin";
    private string m_SpinStop = "spinStop";
    private string m_NotSpin = "spinNot";
    private string m_FreeSpinCanSpin = "spinFree";
    /// <summary>
    /// OnClickSpinRelease compares SpinBG.spriteName with this name to tell that the spin button
    /// currently acts as the autospin stop button, so the sprite name is part of the state.
    /// </summary>
    private string m_CanAutoSpin = "AutoStop";
    private string m_NotAutoSpin = "AutoSpinNot";

    private string m_CanMaxBet = "MaxBet";
    private string m_NotMaxBet = "MaxBet";
    private string m_CanAdd = "add";
    private string m_NotAdd = "addNot";
    private string m_CanMin = "minus";
    private string m_NotMin = "minusNot";

    private string m_CanBuy = "buy_icon";
    private string m_NotBuy = "NotBuyIcon";

    private string m_CanPlayTable = "PlayTable";
    private string m_NotPlayTable = "PlayTableGray";
    /// <summary>
    /// True while autospin rounds are counting down. It is cleared by a stop, by running out of
    /// money, or when the count reaches zero.
    /// </summary>
    private bool m_IfAutoSpinGoing;     //是否进行自动spin判断变量
    private bool m_IfStartNextAutoSpin;         //是否开始下一次自动spin

    /// <summary>
    /// Set by StopAutoSpin for the one spin still in flight. When that spin ends, Update moves the
    /// state to m_IfAutoSpinLastTimeEnd, which restores the normal buttons.
    /// </summary>
    private bool m_IfAutoSpinLastTime = false;     //是否开始最后一次自动Spin,点击stop时开始，正在spin为true
    private bool m_IfAutoSpinLastTimeEnd = false;     //是否开始最后一次自动Spin,点击stop时开始，正在spin为true
    public GameObject BuyEffect;

    /// <summary>
    /// True while a second press of the spin button may stop the reels early. A manual spin after
    /// the tutorial sets it outside autospin, and so does every free spin after the tutorial;
    /// SpinEnd and the stop press clear it.
    /// </summary>
    private bool m_CanStop;     //如果可以吧现在直接停止，并且退出本次spin不在等待转到其他的值

    private bool m_IfFreeSpinClickSpin = false;
    /// <summary>
    /// Sound pause timer. m_DelayPauseGo counts up to m_DelayPauseAll, and m_DelayPause3 marks that
    /// the volume dip two seconds before the end is still pending.
    /// </summary>
    private bool m_DelayPause;      //delay关停所有音效
    private bool m_DelayPause3;      //delay关停所有音效
    private float m_DelayPauseGo;
    private float m_DelayPauseAll = 3;      //jackpot中断音效提示
    private float m_DelayPauseAll2 = 4;      //jackpot中断音效提示

    /// <summary>
    /// Delays the background music after entering the screen: Update starts the music once
    /// m_DelayPauseGo2 passes m_DelayPauseAll2.
    /// </summary>
    private bool m_DelayPause2;      //延迟背景音乐
    private float m_DelayPauseGo2;      //延迟背景音乐

    public GameObject NotClickSpinObj;     //延迟背景音乐
    /// <summary>
    /// Blinking spin hint for new players. While m_StartNotClickSpin is set, NotClickSpinObj
    /// switches on or off every m_NotClickSpinAll seconds, until the first press or free spin.
    /// </summary>
    private bool m_StartNotClickSpin;      //闪烁
    private bool m_StartNotClickBool;     //闪烁
    private float m_NotClickSpinAll = 5;      //延迟背景音乐
    private float m_NotClickSpinGo;      //延迟背景音乐

    private bool m_ClickFast;

    public GameObject BackHomenObj;         //回家
    /// <summary>
    /// Counts spins while the new-player flags are zero. CanSpin shows BackHomenObj once the count
    /// reaches 3, and the next spin resets it to 0.
    /// </summary>
    private int m_SpinTimes;

    /// <summary>
    /// Balance needed for a spin, as a multiple of V_PlayCost. At 1, a balance under one bet sets
    /// V_MoneyNotEnough.
    /// </summary>
    public float testSpinS = 1f;

    /// <summary>
    /// Runs safeUseDB before reading m_ControlMgr. If V_NoviceTips is 0, the value under which the
    /// rest of this class drives the tutorial script, it shows and initialises the tutorial
    /// objects.
    /// </summary>
    void Awake()
    {
        safeUseDB();
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)
        {
            NoviceTipsActiveObj.SetActive(true);
            NoviceTipsObj.F_Init();
        }
    }

    /// <summary>
    /// Registers for events, shows the stored balance and bet, locks the controls, loads sounds,
    /// and starts the timers for the background music and the first-play hint. Registration happens
    /// here, so no handler runs before this setup.
    /// </summary>
    void Start()
    {
        //注册监听事件
        RegisterEventHandle(EM_GAMEEVENT.ReSpinNewBouns, this);
        // Each event registered here has a case in HandleEventMsg; the CheckPay case is empty.
        RegisterEventHandle(EM_GAMEEVENT.CanSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.slotsResultOk, this);
        RegisterEventHandle(EM_GAMEEVENT.slotsInfoChange, this);
        RegisterEventHandle(EM_GAMEEVENT.slotsInfoChangeFirst, this);
        RegisterEventHandle(EM_GAMEEVENT.FreeSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.SpinEnd, this);
        RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.CheckPay, this);
        RegisterEventHandle(EM_GAMEEVENT.EndFreeSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.LevelUpAddCoinAinm, this);
        RegisterEventHandle(EM_GAMEEVENT.RaceEndAddCoinAinm, this);
        RegisterEventHandle(EM_GAMEEVENT.DelayCoinsAdd, this);      //延迟加钱开始
        RegisterEventHandle(EM_GAMEEVENT.DiamondBonus, this);
        RegisterEventHandle(EM_GAMEEVENT.GoldChangeSpec, this);
        RegisterEventHandle(EM_GAMEEVENT.StopWinSound, this);
        RegisterEventHandle(EM_GAMEEVENT.PlayTableInfo, this);
        RegisterEventHandle(EM_GAMEEVENT.FreeSpinShowSpin, this);      //freespin时需要显示spin
        RegisterEventHandle(EM_GAMEEVENT.OnlyAddCoinAdmin, this);      //加钱
        RegisterEventHandle(EM_GAMEEVENT.OnlyAddCoinAdmin2, this);      //加钱
        RegisterEventHandle(EM_GAMEEVENT.OnlyAddCoinAdminFloat, this);      //兑换
        RegisterEventHandle(EM_GAMEEVENT.Respin, this);      //respin
        RegisterEventHandle(EM_GAMEEVENT.FreeSpinClickSpinStart, this);      //freespin中点击spin后freespinshow消失
        RegisterEventHandle(EM_GAMEEVENT.StopAutoSpinOutSide, this);        //外部关闭receivepanel时，停止autospin
        RegisterEventHandle(EM_GAMEEVENT.SpinSound, this);        //音量调整
        RegisterEventHandle(EM_GAMEEVENT.AddCoin, this);        //足球动画转盘赢得BONUS
        RegisterEventHandle(EM_GAMEEVENT.ReSpinNewBGM, this);        //respinBGM
        RegisterEventHandle(EM_GAMEEVENT.GetBuyPropResult, this);        //股市大亨道具购买结果OK
        //进入此场景需要进行的设置
        m_GoldNum = m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint - m_ControlMgr.m_DBMgr.m_RedoubleDB.V_PlayMiniGameGet;    //钱数
        if (m_ControlMgr.m_DBMgr.m_RedoubleDB.V_PlayMiniGameGet > 0)
        {
            m_ControlMgr.m_DBMgr.m_RedoubleDB.V_PlayMiniGameGet = 0;
        }

        // BuyEffect is shown only when the shop flag is the string "1". ChangeBtnState,
        // ChangeBtnWithoutSpin and the autospin state methods switch it together with the buy
        // button under the same check.
        if (m_ControlMgr.m_DBMgr.m_ShopDB.V_BuyEffect == "1")
        {
            BuyEffect.SetActive(true);
        }

        // ShowAllInfo must run before the two bet checks, because they compare the Bet label text
        // it writes with the max and min bets.
        ShowAllInfo();

        CheckMaxBetTitle();
        CheckMinBetTitle();

        // Entering counts as mid-spin, so ChangeBtnState below disables spin, bet and buy until
        // m_isSpinRoll is cleared, as CanSpin does in most of its cases.
        m_isSpinRoll = true;

        ChangeBtnState();

        InitScenceSpinEff();        //初始化场景音效

        // Starts the 4 s timer after which Update begins the background music.
        m_DelayPause2 = true;     //delay关停所有音效

        // InitInStart can lock the bet buttons again for isNew 4 or 6, so it runs after
        // ChangeBtnState.
        InitInStart();

        // First entry on a new account (both checks zero): marks the step done, turns on the
        // blinking spin hint and reports a tutorial step once. Any other entry turns the hint off
        // and may report a different step once.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0 &&
            m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_0 == 0)
        {
            m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_0 = 1;
            m_StartNotClickSpin = true;

            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0 &&    //无道理修改，hashcode加密检测不通过
                m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_5 == 0)
            {
                m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_5 = 1;
                m_ControlMgr.m_PhoneHelper.GetEventTrack("5_FirstMission", "TutorialStepNew", "TutorialNew", 1);
            }
        }
        else
        {
            m_StartNotClickSpin = false;

            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0 &&    //无道理修改，hashcode加密检测不通过
                m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_10 == 0)
            {
                m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_10 = 1;
                m_ControlMgr.m_PhoneHelper.GetEventTrack("10_FirstMission", "TutorialStepNew", "TutorialNew", 1);
            }
        }

        // IfTouchSpin adds a second spin collider; SpinBox2 is switched together with SpinBox
        // everywhere below.
        if (m_ControlMgr.m_PhoneHelper.IfTouchSpin)
        {
            SpinBox2.gameObject.SetActive(true);
        }

        // V_SpecShowTransparent picks which of the two table buttons is visible; the other one is
        // hidden.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpecShowTransparent == 1)
        {
            PlayTableBox.gameObject.SetActive(true);
            PlayTableBox2.gameObject.SetActive(false);
        }
        else
        {
            PlayTableBox.gameObject.SetActive(false);
            PlayTableBox2.gameObject.SetActive(true);
        }
    }

    #region functions called by outside

    /// <summary>
    /// Marks autospin as running without setting a count. The count-based entry is the private
    /// StartAutoSpin(int).
    /// </summary>
    public void StartAutoSpin()     //autospin后是否自动切换下一场景
    {
        m_IfAutoSpinGoing = true;        //手动选择的自动切换
    }

    /// <summary>
    /// Sets both the shown win and the target win to the result and redraws the label; no count-up
    /// is started here.
    /// </summary>
    public void AddCoins(long result)       //droidparty动画过后，开始加钱
    {
        Debuger.Log("AddCoins:" + result);
        m_winNum = result;
        m_NewWinNum = m_winNum;
        ShowWinNum();
    }

    #endregion

    /// <summary>
    /// Shows the double game button only when V_IfDoubleGame is on and neither autospin nor its
    /// final spin is running. A false request always hides it.
    /// </summary>
    private void SetDoubleGameBtn(bool Result)
    {
        if (Result)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IfDoubleGame &&
                !m_IfAutoSpinGoing && !m_IfAutoSpinLastTime)
            {
                BtnDouble.SetActive(Result);
            }
        }
        else
        {
            BtnDouble.SetActive(Result);
        }
    }

    /// <summary>
    /// Resets the level-up, race and spin bonus values that StartGoldChange subtracts, and fills
    /// the line label from the mission's OpenRule.
    /// </summary>
    private void InitInStart()
    {
        //进入场景时需要初始化的变量
        m_ControlMgr.m_DBMgr.m_LvDB.V_GetLvUpBonue = false;     //进入场景时需要初始化的变量
        m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRankBonus = false;     //进入场景时需要初始化的变量
        m_ControlMgr.m_DBMgr.m_slotsDB.v_SpinBonus.Clear();     //进入场景时需要初始化的变量

        // An OpenRule above 1000 uses one localized format string, smaller values use another;
        // both get OpenRule as their only argument.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.OpenRule > 1000)
        {
            PlayLine.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10290), m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.OpenRule.ToString());
        }
        else
        {
            PlayLine.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10282), m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.OpenRule.ToString());
        }

        // Missions with isNew 4 or 6 have fixed bets, so max, add and minus stay disabled. The
        // same block follows every method that re-enables these buttons and must stay after such
        // changes.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.isNew == 4 ||     //进入场景时需要初始化的变量--梦幻古埃及和七彩优惠卷
            m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.isNew == 6)
        {
            MaxBetBox.enabled = false;
            AddBox.enabled = false;
            MinBox.enabled = false;
            MaxBetBG.spriteName = m_NotMaxBet;
            AddBG.spriteName = m_NotAdd;
            MinBG.spriteName = m_NotMin;
        }
    }

    /// <summary>
    /// Extends or starts the sound pause timer. If a pause is already running, tempTime seconds are
    /// added to its total. Otherwise the spin music starts (when money suffices) and the pause
    /// begins with tempTime as its total. Example: a running pause of 8 plus DelaySpin(3) ends at
    /// 11 s.
    /// </summary>
    public void DelaySpin(int tempTime)     //delay关停所有音效
    {
        if (m_DelayPause)
        {
            m_DelayPauseAll = m_DelayPauseAll + tempTime;
        }
        else
        {
            if (!m_ControlMgr.m_DBMgr.m_slotsDB.V_MoneyNotEnough)
            {
                PlaySpinEff();
            }

            m_DelayPause = true;
            m_DelayPause3 = true;
            m_DelayPauseAll = tempTime;
        }
    }

    #region callback functions

    /// <summary>
    /// Central event switch. Most cases only set targets and flags; the frame-by-frame counting and
    /// the delays happen in Update.
    /// </summary>
    public new void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        switch (EventId)
        {
            // Passes true so the balance label and m_GoldNum are left alone and a running count
            // can finish, while the bet labels and bet buttons refresh.
            case EM_GAMEEVENT.slotsInfoChange:
                ShowAllInfo(true);
                CheckMaxBetTitle();
                CheckMinBetTitle();
                break;
            // The first info event uses ShowAllInfo2, which shows the balance 999 below the stored
            // value and makes that the target as well.
            case EM_GAMEEVENT.slotsInfoChangeFirst:
                ShowAllInfo2();
                break;
            // Both an outside stop request and a purchase result end autospin, but only if it is
            // running.
            case EM_GAMEEVENT.StopAutoSpinOutSide:
                if (m_IfAutoSpinGoing)
                {
                    StopAutoSpin();
                }
                break;
            case EM_GAMEEVENT.GetBuyPropResult:       //股市大亨道具购买结果OK
                if (m_IfAutoSpinGoing)
                {
                    StopAutoSpin();
                }
                break;
            // Marks that the next spin release during free spins may send FreeSpinClickSpin;
            // StartFreeSpin clears the flag.
            case EM_GAMEEVENT.FreeSpinClickSpinStart:       //freespin中点击freeSPin后
                m_IfFreeSpinClickSpin = true;
                break;
            // Parameter1 is a volume in tenths: "3" sets every existing music source to 0.3 and
            // "10" sets them to 1.0. Update's sound pause timer sends both values. int.Parse
            // throws on text that is not a number.
            case EM_GAMEEVENT.SpinSound:            //修改音频大小
                if (m_SpinSource != null)
                {
                    m_SpinSource.volume = int.Parse(Parameter1) / 10f;
                }
                if (m_FreeSpinSource != null)
                {
                    m_FreeSpinSource.volume = int.Parse(Parameter1) / 10f;
                }
                if (m_BGSoundSource != null)
                {
                    m_BGSoundSource.volume = int.Parse(Parameter1) / 10f;
                }
                if (m_BGFreeSource != null)
                {
                    m_BGFreeSource.volume = int.Parse(Parameter1) / 10f;
                }
                break;
            // End of a round. Decides whether play continues on its own (free or respin rounds
            // left) or the controls unlock. Then it starts the balance change, schedules the next
            // autospin and starts the win count.
            case EM_GAMEEVENT.CanSpin:        //进行frespin游戏
                #region 是否可以下一次spin

                // When free spins are left, respins are left on a ReSpinNew mission, or respins
                // are left in V_Respin mode: after the tutorial the reels stay locked and the 0.1
                // s cool-down starts the next round; during the tutorial the controls unlock
                // instead.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0)
                {
                    if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)
                    {
                        m_isSpinRoll = false;
                    }
                    else
                    {
                        m_isSpinRoll = true;
                        m_IfFreeSpinCool = true;
                    }
                }
                else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName == "ReSpinNew")
                {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinSpinNumNow > 0)
                    {
                        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)
                        {
                            m_isSpinRoll = false;
                        }
                        else
                        {
                            m_isSpinRoll = true;
                            m_IfFreeSpinCool = true;
                        }
                    }
                    else
                    {
                        // No rounds left, so the controls unlock. The first time this happens
                        // after the tutorial, InfoNotice is shown and its setting flag is set so
                        // it does not show again.
                        m_isSpinRoll = false;
                        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1 && m_ControlMgr.m_DBMgr.m_SettingDB.V_InfoNotice == 0)
                        {
                            if (InfoNotice)
                                InfoNotice.SetActive(true);
                            m_ControlMgr.m_DBMgr.m_SettingDB.V_InfoNotice = 1;
                        }
                    }
                }
                else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Respin != string.Empty)
                {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum > 0)
                    {
                        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)
                        {
                            m_isSpinRoll = false;
                        }
                        else
                        {
                            m_isSpinRoll = true;
                            m_IfFreeSpinCool = true;
                        }
                    }
                    else
                    {
                        m_isSpinRoll = false;
                        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1 && m_ControlMgr.m_DBMgr.m_SettingDB.V_InfoNotice == 0)
                        {
                            if (InfoNotice)
                                InfoNotice.SetActive(true);
                            m_ControlMgr.m_DBMgr.m_SettingDB.V_InfoNotice = 1;
                        }
                    }
                }
                else
                {
                    // During the new-player phase, the back-home object appears once 3 spins have
                    // been counted; the next spin hides it.
                    if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0 &&
                        m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_00 == 0 &&
                        m_SpinTimes >= 3)
                    {
                        BackHomenObj.SetActive(true);
                    }

                    m_isSpinRoll = false;
                    if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1 && m_ControlMgr.m_DBMgr.m_SettingDB.V_InfoNotice == 0)
                    {
                        if (InfoNotice)
                            InfoNotice.SetActive(true);
                        m_ControlMgr.m_DBMgr.m_SettingDB.V_InfoNotice = 1;
                    }
                }
                #endregion

                // A tutorial spin that showed a tip counts the balance up by the last win and arms
                // the timer that tells the tutorial the spin is done. Otherwise the balance is
                // reconciled with the stored value.
                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0 && m_ifNoviceTips)
                {
                    m_onSpinOK = true;
                    StartGoldChange(m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin);
                }
                else
                {
                    StartGoldChange();
                }

                #region 是否游戏还在进行
                // Autospin handling applies while autospin runs or while its final spin is
                // finishing.
                if (m_IfAutoSpinGoing || m_IfAutoSpinLastTime)
                {
                    #region 是否可以进行下一次FreeSpin

                    // Free or respin rounds are still pending, so the autospin counter label is
                    // hidden while those rounds run.
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IsStartFreeSpin || //在freespin中
                        m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0 ||
                        m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum > 0 ||
                        m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinSpinNumNow > 0)
                    {
                        ChangeBtnState();

                        if (AutoSpinNum.enabled)
                        {
                            AutoSpinNum.enabled = false;
                        }
                    }
                    #endregion
                    #region 是否可以进行下一次Respin

                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Respin != string.Empty)
                    {
                        // In V_Respin mode with respins left this behaves like free rounds;
                        // otherwise autospin continues after a wait chosen from the win.
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum > 0)
                        {
                            ChangeBtnState();

                            if (AutoSpinNum.enabled)
                            {
                                AutoSpinNum.enabled = false;
                            }
                        }
                        else
                        {
                            if (m_IfAutoSpinGoing && !AutoSpinNum.enabled)
                            {
                                AutoSpinNum.enabled = true;
                                SpinBox.enabled = true;
                                SpinBox2.enabled = true;
                                SpinBG.spriteName = m_CanAutoSpin;
                            }

                            // For gold rewards, the wait is the win tier's display time plus 1.5
                            // s, or 3 s when the tier is not tiny, mid or small. Right after free
                            // spins end, or for other reward styles, the wait is 0.2 s. Example: a
                            // small win with V_SmallWinTime 2 waits 3.5 s.
                            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle == EM_RewardStyle.goldReward ||
                                m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle == EM_RewardStyle.multiGoldReward)
                            {
                                if (!m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin2)
                                {
                                    switch (SlotsWinLineMgr.CheckWinRewardNumUseAudio(m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin))
                                    {
                                        case EM_WinRewardAudioStyle.tinyWin:
                                            m_AutoSpinTime = m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyWinTime + 1.5f;
                                            break;
                                        case EM_WinRewardAudioStyle.midWin:
                                            m_AutoSpinTime = m_ControlMgr.m_DBMgr.m_slotsDB.V_MidWinTime + 1.5f;
                                            break;
                                        case EM_WinRewardAudioStyle.smallWin:
                                            m_AutoSpinTime = m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallWinTime + 1.5f;
                                            break;
                                        default:
                                            m_AutoSpinTime = m_AutoSpinCoolTimeLong;
                                            break;
                                    }
                                }
                                else
                                {
                                    m_AutoSpinTime = m_AutoSpinCoolTime;
                                }
                                m_IfAutoSpinGo = true;
                            }
                            else
                            {
                                m_AutoSpinTime = m_AutoSpinCoolTime;
                                m_IfAutoSpinGo = true;
                            }
                        }
                    }
                    #endregion
                    #region 是否可以进行下一次Respin

                    else
                    {
                        // No free or respin rounds are pending: the spin button returns to the
                        // autospin-stop sprite and its counter label shows again.
                        if (!AutoSpinNum.enabled)
                        {
                            AutoSpinNum.enabled = true;
                            SpinBox.enabled = true;
                            SpinBox2.enabled = true;
                            SpinBG.spriteName = m_CanAutoSpin;
                        }

                        if (m_IfAutoSpinGoing)
                        {
                            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle == EM_RewardStyle.goldReward ||
                                m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle == EM_RewardStyle.multiGoldReward)
                            {
                                if (!m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin2)
                                {
                                    switch (SlotsWinLineMgr.CheckWinRewardNumUseAudio(m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin))
                                    {
                                        case EM_WinRewardAudioStyle.tinyWin:
                                            m_AutoSpinTime = m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyWinTime + 1.5f;
                                            break;
                                        case EM_WinRewardAudioStyle.midWin:
                                            m_AutoSpinTime = m_ControlMgr.m_DBMgr.m_slotsDB.V_MidWinTime + 1.5f;
                                            break;
                                        case EM_WinRewardAudioStyle.smallWin:
                                            m_AutoSpinTime = m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallWinTime + 1.5f;
                                            break;
                                        default:
                                            m_AutoSpinTime = m_AutoSpinCoolTimeLong;
                                            break;
                                    }
                                }
                                else
                                {
                                    m_AutoSpinTime = m_AutoSpinCoolTime;
                                }
                                m_IfAutoSpinGo = true;
                            }
                            else
                            {
                                m_AutoSpinTime = m_AutoSpinCoolTime;
                                m_IfAutoSpinGo = true;
                            }
                        }
                        else if (m_IfAutoSpinLastTime)
                        {
                            // The final spin after a stop has ended. A zero wait makes Update
                            // restore the normal buttons on the next frame.
                            m_AutoSpinTime = 0;
                            m_IfAutoSpinGo = true;
                        }
                    }
                    #endregion
                }
                else
                {
                    // Not in autospin: hide the counter and unlock the controls from m_isSpinRoll;
                    // IfRespin missions keep them locked.
                    if (AutoSpinNum.enabled)
                    {
                        AutoSpinNum.enabled = false;
                    }

                    #region 是否可以下一次spin
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.IfRespin)
                    {
                        m_isSpinRoll = true;
                    }
                    ChangeBtnState();
                    #endregion
                }
                #endregion

                // A nonzero V_GetScoreNumTemp skips the win display for this round, and the value
                // is reset to 0.
                if (m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetScoreNumTemp == 0)
                {
                    if (!m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin2)
                    {
                        // A big win sets the win label at once without counting and makes the
                        // balance count five times faster.
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.m_BigWinShow)
                        {
                            m_NewWinNum = m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin;
                            if (m_NewWinNum != m_winNum)
                            {
                                m_winNum = m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin;
                                ShowWinNum();
                            }
                            // Multiplies the speed that StartGoldChange above has just set for
                            // this run.
                            m_GoldChangeSpeed = m_GoldChangeSpeed * 5;
                        }
                        else if (!m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinBonusStart)
                        {
                            // A normal win counts up from 0, unless a respin bonus has started.
                            WinNumChange();
                        }
                    }
                }
                else
                {
                    m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetScoreNumTemp = 0;
                }
                break;
            // A free spin triggered by event starts at once, reconciles the balance, and shows the
            // win the same way CanSpin does.
            case EM_GAMEEVENT.FreeSpin:        //进行frespin游戏
                StartFreeSpin();
                StartGoldChange();

                if (m_ControlMgr.m_DBMgr.m_slotsDB.m_BigWinShow)
                {
                    m_NewWinNum = m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin;
                    if (m_NewWinNum != m_winNum)
                    {
                        m_winNum = m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin;
                        ShowWinNum();
                    }
                    m_GoldChangeSpeed = m_GoldChangeSpeed * 5;
                }
                else
                {
                    WinNumChange();
                }

                break;
            // Start of any spin, including the ones this class sends itself from ShortPressSpin
            // and StartFreeSpin.
            case EM_GAMEEVENT.StartSpin:        //开始spin游戏
                CollectClean();

                #region 是否可以进行spin

                // Records whether this spin is a free spin before anything else reads the flag.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0)
                {
                    m_ControlMgr.m_DBMgr.m_slotsDB.V_SpinInFreeSpin = true;
                }
                else
                {
                    m_ControlMgr.m_DBMgr.m_slotsDB.V_SpinInFreeSpin = false;
                }

                // Spin music starts here unless money is short. In V_Respin mode it is left alone
                // while respins remain.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Respin != string.Empty)
                {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum > 0)
                    {

                    }
                    else
                    {
                        if (!m_ControlMgr.m_DBMgr.m_slotsDB.V_MoneyNotEnough)
                        {
                            PlaySpinEff();
                        }
                    }
                }
                else
                {
                    if (!m_ControlMgr.m_DBMgr.m_slotsDB.V_MoneyNotEnough)
                    {
                        PlaySpinEff();
                    }
                }
                #endregion

                #region 变量初始化
                m_ControlMgr.m_DBMgr.m_RedoubleDB.V_IsPlayedMiniGame = false;     //变量初始化
                m_ControlMgr.m_DBMgr.m_slotsDB.m_BigWinShow = false;     //变量初始化
                // The previous round's win is finalised: a running count jumps to its target, and
                // the 1 s stay timer that clears the label starts.
                m_winNum = m_NewWinNum;
                if (m_IsWinChange)
                {
                    ShowWinNum();
                    m_IsWinChange = false;
                }

                m_ShowAllWinNum = true;
                #endregion

                break;
            // The reels have stopped. This updates the locked wild bars, stops the respin loop,
            // locks the stop button, and sets the delay after which the spin music is dimmed and
            // paused.
            case EM_GAMEEVENT.SpinEnd:
                PlayStartChWildEff();

                // Only the respin loop stops at once; other spin loops keep playing until the
                // pause timer ends.
                if (m_SpinAudio != null)
                {
                    if (m_SpinAudio.name == "RespinNewBg")
                    {
                        if (m_SpinSource != null)
                        {
                            m_SpinSource.Stop();
                        }
                    }
                }

                // The chance to stop early ends with the reels; the button stays disabled until
                // the round ends.
                if (m_CanStop)
                {
                    Debuger.Log("m_CanStop = false");
                    m_CanStop = false;
                    SpinBox.enabled = false;
                    SpinBox2.enabled = false;
                    SpinBG.spriteName = m_NotSpin;
                }

                // Sets the pause delay: 5 s when V_NoWin is "0" with a mini game reward; no pause
                // for jackpot, reveal or diamonds already collected; 8 s in every other case.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NoWin == "0")
                {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle != EM_RewardStyle.miniGame)
                    {
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName != string.Empty)//钻石动画
                        {
                            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IfGetDiamond)
                            {

                            }
                            else
                            {
                                m_DelayPause = true;
                                m_DelayPause3 = true;
                                m_DelayPauseGo = 0;
                                m_DelayPauseAll = 8;
                            }
                        }
                        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_JackPotValue)//jackpot动画
                        {

                        }
                        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IfReveal)//reveal动画
                        {

                        }
                        else
                        {
                            m_DelayPause = true;
                            m_DelayPause3 = true;
                            m_DelayPauseGo = 0;
                            m_DelayPauseAll = 8;
                        }
                    }
                    else
                    {
                        m_DelayPause = true;
                        m_DelayPause3 = true;
                        m_DelayPauseGo = 0;
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0 || m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin)
                        {
                            m_DelayPauseAll = 5;
                        }
                        else
                        {
                            m_DelayPauseAll = 5;
                        }
                    }
                }
                else
                {
                    m_DelayPause = true;
                    m_DelayPause3 = true;
                    m_DelayPauseGo = 0;
                    m_DelayPauseAll = 8;
                }

                break;
            // Result received. With too little money the spin music stops; otherwise, if the spin
            // can still be stopped, the button becomes an enabled stop button.
            case EM_GAMEEVENT.slotsResultOk:      //收到结果     
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NotEnoughMoney)
                {
                    StopSpinEff();
                }
                else
                {
                    if (m_CanStop)
                    {
                        SpinBox.enabled = true;
                        SpinBox2.enabled = true;
                        SpinBG.spriteName = m_SpinStop;
                    }
                }
                break;
            case EM_GAMEEVENT.CheckPay:      //更新了数据，需要对临界值判断    
                break;
            // Delayed balance change: the count starts 0.5 s later in Update, while the win label
            // updates now.
            case EM_GAMEEVENT.GoldChangeSpec:
                m_IfDelayoldNum = true;
                m_IfDelayoldNumGo = 0;

                if (m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetScoreNumTemp == 0)
                {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.m_BigWinShow)
                    {
                        m_NewWinNum = m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin;
                        if (m_NewWinNum != m_winNum)
                        {
                            m_winNum = m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin;
                            ShowWinNum();
                        }
                    }
                    else
                    {
                        WinNumChange();
                    }
                }
                break;
            // Parameter1 "1" stops the free spin background and the spin music when free spins
            // turn back into normal spins.
            case EM_GAMEEVENT.EndFreeSpin:        //freespin修改为普通spin
                if (Parameter1 == "1")
                {
                    StopFreeSpinBGEff();
                    StopSpinEff();
                }
                break;
            // Level-up reward. "0" shows the popup and sends AddCoinAnimEnd after 2 s. "1" shows
            // the popup without that event. "2" waits 0.1 s and then adds the level bonus and the
            // last win in one run.
            case EM_GAMEEVENT.LevelUpAddCoinAinm://level up
                if (Parameter1 == "0")//普通level up
                {
                    // Order matters here: m_IsNeedAddCoinAnim must be set before StartGoldChange,
                    // which consumes it to play the popup.
                    m_ifAddCoinAnimStart = true;
                    m_IsNeedAddCoinAnim = true;

                    m_ControlMgr.m_DBMgr.m_LvDB.V_GetLvUpBonue = false;
                    StartGoldChange(m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpGetBonus);
                    // Overrides StartGoldChange's speed with half the amount per second, so the
                    // count lasts about 2 s: a bonus of 10,000 moves 5,000 per second.
                    m_GoldChangeSpeed = ChangeGoldSpeedByValueFloat2(m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpGetBonus);
                    WinNumChange2(m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpGetBonus);
                }
                else if (Parameter1 == "1")//游戏开始时道具加钱
                {
                    m_ifAddCoinAnimStart = false;
                    m_IsNeedAddCoinAnim = true;
                    m_ControlMgr.m_DBMgr.m_LvDB.V_GetLvUpBonue = false;
                    StartGoldChange(m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpGetBonus);
                    m_GoldChangeSpeed = ChangeGoldSpeedByValueFloat2(m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpGetBonus);
                    WinNumChange2(m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpGetBonus);
                }
                else if (Parameter1 == "2")//大赢家+level up
                {
                    Invoke("BigWinAndLvUp", 0.1f);
                }

                break;
            // The race reward is VipMore plus Reward, both parsed from strings; a value that is
            // not a number throws here.
            case EM_GAMEEVENT.RaceEndAddCoinAinm://race end
                m_IsNeedAddCoinAnim = true;
                m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRankBonus = false;
                long tempRaceAdd = (long.Parse(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.VipMore)
                        + long.Parse(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.Reward));

                StartGoldChange(tempRaceAdd);
                m_GoldChangeSpeed = ChangeGoldSpeedByValueFloat2(tempRaceAdd);
                m_ifAddCoinAnimStart = true;
                WinNumChange2(tempRaceAdd);
                break;
            // Parameter2 "false" also shows the popup and counts the win label; any other value
            // only moves the balance.
            case EM_GAMEEVENT.OnlyAddCoinAdmin://添加钱
                if (Parameter2 == "false")
                {
                    m_IsNeedAddCoinAnim = true;
                    WinNumChange2(long.Parse(Parameter1));
                }
                StartGoldChange(long.Parse(Parameter1));
                m_GoldChangeSpeed = ChangeGoldSpeedByValueFloat2(long.Parse(Parameter1)); //添加钱
                break;
            // Same as OnlyAddCoinAdmin, except that the popup shows in every case.
            case EM_GAMEEVENT.OnlyAddCoinAdmin2://添加钱,金币多
                m_IsNeedAddCoinAnim = true;
                StartGoldChange(long.Parse(Parameter1));
                m_GoldChangeSpeed = ChangeGoldSpeedByValueFloat2(long.Parse(Parameter1)); //添加钱

                if (Parameter2 == "false")
                {
                    WinNumChange2(long.Parse(Parameter1));
                }
                break;
            // The popup is played here, with Parameter2 choosing its mode ("0" passes false).
            // m_IsNeedAddCoinAnim is cleared so StartGoldChange does not play the popup a second
            // time.
            case EM_GAMEEVENT.OnlyAddCoinAdminFloat://添加钱
                m_IsNeedAddCoinAnim = false;

                if (Parameter2 == "0")
                {
                    AddCoinAnim.F_StartPlay(false);
                }
                else
                {
                    AddCoinAnim.F_StartPlay(true);
                }

                EffPreAlpha.Reset();
                EffPreAlpha.enabled = true;
                EffPreScale.Reset();
                EffPreScale.enabled = true;
                long addNum = long.Parse(Parameter1);
                MoveGoldNum.text = "+" + addNum.ToString("n0");
                GoleNumFather.SetActive(true);

                StartGoldChange(long.Parse(Parameter1));
                m_GoldChangeSpeed = ChangeGoldSpeedByValueFloat2(long.Parse(Parameter1)); //添加钱
                WinNumChange2(long.Parse(Parameter1));
                break;
            case EM_GAMEEVENT.Respin://从Freespin转变为Respin
                if (Parameter1 == "1")
                {
                    StopSpinEff();
                }
                break;
            case EM_GAMEEVENT.DelayCoinsAdd:
                // Sets both counts to cover their distance in 10 s: a change of 5,000 moves 500
                // per second. A change under 10 gives 0, which Update raises to a step of 1 per
                // frame.
                m_GoldChangeSpeed = m_ChangeGoldNum / 10;      //无道理修改
                m_WinChangeSpeed = m_NewWinNum / 10;
                break;
            // The diamond bonus V_IconColl goes through the same popup and 2 s count; the flag
            // makes Update send DiamondBonusEnd after 4 s.
            case EM_GAMEEVENT.DiamondBonus://赢得DiamainBonus数量
                m_IsNeedAddCoinAnim = true;
                m_IfStartDiaBonus = true;
                StartGoldChange(m_ControlMgr.m_DBMgr.m_slotsDB.V_IconColl);
                m_GoldChangeSpeed = ChangeGoldSpeedByValueFloat2(m_ControlMgr.m_DBMgr.m_slotsDB.V_IconColl);
                WinNumChange2(m_ControlMgr.m_DBMgr.m_slotsDB.V_IconColl);
                break;
            // Wheel bonus: the win label shows Parameter1 at once.
            case EM_GAMEEVENT.AddCoin://转盘获得Bonus
                m_winNum = long.Parse(Parameter1);
                m_NewWinNum = m_winNum;
                ShowWinNum();
                break;
            case EM_GAMEEVENT.StopWinSound://立刻裁撤转钱音效
                if (m_SpinSource != null)
                {
                    m_SpinSource.Stop();
                }
                break;
            // Parameter1 "true" enables the table-mode controls; anything else disables them.
            case EM_GAMEEVENT.PlayTableInfo://收到牌桌信息
                ChangeBtnStateAfterPlayTable(Parameter1 == "true");
                break;
            // Free-mode spin button: "true" enables it with the free-spin sprite; anything else
            // disables it.
            case EM_GAMEEVENT.FreeSpinShowSpin:       //是否显示free模式的spin       
                if (Parameter1 == "true")
                {
                    SpinBox.enabled = true;
                    SpinBox2.enabled = true;
                    SpinBG.spriteName = m_FreeSpinCanSpin;
                }
                else
                {
                    SpinBox.enabled = false;
                    SpinBox2.enabled = false;
                    SpinBG.spriteName = m_NotSpin;
                }
                break;
            // Switches the spin loop to the respin clip and starts it at once. ReSpinNewBouns
            // below switches back to the normal clip, which starts only at the next PlaySpinEff,
            // and starts the win count.
            case EM_GAMEEVENT.ReSpinNewBGM:
                ChangeReSpinSound();
                break;
            case EM_GAMEEVENT.ReSpinNewBouns:
                ChangeSpinSound();
                WinNumChange();
                break;
        }
    }

    /// <summary>
    /// Invoked by name 0.1 s after a LevelUpAddCoinAinm "2" event. It counts the level bonus and
    /// the last win as one amount, with the popup.
    /// </summary>
    private void BigWinAndLvUp()
    {
        m_ifAddCoinAnimStart = false;
        m_IsNeedAddCoinAnim = true;

        m_ControlMgr.m_DBMgr.m_LvDB.V_GetLvUpBonue = false;
        StartGoldChange(m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpGetBonus + m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin);
        m_GoldChangeSpeed = ChangeGoldSpeedByValueFloat2(m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpGetBonus + m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin);
        WinNumChange2(m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpGetBonus + m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin);
    }
    #endregion

    /// <summary>
    /// Per-frame driver. Its blocks run in this order every frame, and some rely on it: the
    /// autospin wait can raise m_IfAutoSpinLastTimeEnd or m_IfStartNextAutoSpin, and later blocks
    /// act on those flags in the same frame.
    /// </summary>
    void Update()
    {
        #region 刷新是否开启活动优惠 同时不能进行牌桌模式
        // The activity button follows V_ShopInfoExtra every frame.
        if (m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopInfoExtra != 0)
        {
            ActivityBuyButton.SetActive(true);
        }
        else
        {
            ActivityBuyButton.SetActive(false);
        }
        #endregion
        // The warning shows when the displayed balance, not the stored one, is under five bets.
        if (m_GoldNum < m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 5)
        {
            noMoneyRed.SetActive(true);
        }
        else
        {
            noMoneyRed.SetActive(false);
        }

        #region m_IfDelayoldNum初始化
        if (m_IfDelayoldNum)
        {
            m_IfDelayoldNumGo += Time.deltaTime;

            if (m_IfDelayoldNumGo >= m_IfDelayoldNumTime)
            {
                m_IfDelayoldNum = false;
                m_IfDelayoldNumGo = 0;
                StartGoldChange();
                if (m_ControlMgr.m_DBMgr.m_slotsDB.m_BigWinShow)
                {
                    m_GoldChangeSpeed = m_GoldChangeSpeed * 5;
                }
            }
        }
        #endregion

        // Toggles the hint each time m_NotClickSpinAll seconds pass, so it is on for 5 s and off
        // for 5 s.
        if (m_StartNotClickSpin)
        {
            m_NotClickSpinGo += Time.deltaTime;
            if (m_NotClickSpinGo >= m_NotClickSpinAll)
            {
                m_NotClickSpinGo = 0;
                m_StartNotClickBool = !m_StartNotClickBool;
                if (m_StartNotClickBool)
                {
                    NotClickSpinObj.SetActive(true);
                }
                else
                {
                    NotClickSpinObj.SetActive(false);
                }
            }
        }

        #region 延迟静音效
        // Two-stage sound pause, started by SpinEnd or DelaySpin.
        if (m_DelayPause)
        {
            m_DelayPauseGo += Time.deltaTime;

            // More than m_DelayPauseAll - 2 seconds in, SpinSound "3" is sent, which the SpinSound
            // case turns into volume 0.3. With a total of 8 s, the dip comes after 6 s.
            if (m_DelayPause3 && m_DelayPauseGo > (m_DelayPauseAll - 2))
            {
                m_DelayPause3 = false;
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinSound, "3", null);
            }

            // Past the total, full volume is restored with "10" and the spin loop is paused, not
            // stopped.
            if (m_DelayPauseGo > m_DelayPauseAll)
            {
                m_DelayPauseGo = 0;
                m_DelayPause = false;
                m_DelayPause3 = false;
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinSound, "10", null);
                PauseSpinEff();
            }
        }
        #endregion

        #region 延迟背景音乐的播放
        if (m_DelayPause2)
        {
            m_DelayPauseGo2 += Time.deltaTime;

            if (m_DelayPauseGo2 > m_DelayPauseAll2)
            {
                m_DelayPauseGo2 = 0;
                m_DelayPause2 = false;

                PlayBGMusicWhenEnterGame();
            }
        }
        #endregion

        #region 延迟自动spin
        // When the wait ends, the jackpot bar's collect sprites are cleared, then either the next
        // autospin is queued or the final spin is marked finished.
        if (m_IfAutoSpinGo)
        {
            m_AutoSpinGo += Time.deltaTime;

            if (m_AutoSpinGo > m_AutoSpinTime)
            {
                m_AutoSpinGo = 0;
                m_IfAutoSpinGo = false;
                // The bar object is optional; when it is absent the clean-up is skipped.
                if (GameObject.Find("OnceJackpotBarObj"))
                    GameObject.Find("OnceJackpotBarObj").GetComponent<OnceJackPotBar_pre>().CleanCollectSprite();

                if (m_IfAutoSpinGoing)
                {
                    m_IfStartNextAutoSpin = true;
                }
                else if (m_IfAutoSpinLastTime)
                {
                    m_IfAutoSpinLastTime = false;
                    m_IfAutoSpinLastTimeEnd = true;
                }
            }
        }
        #endregion

        #region 延迟冷静时间
        if (m_IfFreeSpinCool)
        {
            m_FreeSpinCoolGo += Time.deltaTime;

            if (m_FreeSpinCoolGo > m_FreeSpinCoolTime)
            {
                m_IfFreeSpinCool = false;
                m_FreeSpinCoolGo = 0;

                m_ISCanNextFreeSpin = true;
            }
        }
        #endregion

        // Runs after the autospin block, so a final spin that ended this frame restores the
        // buttons in the same frame.
        if (m_IfAutoSpinLastTimeEnd)
        {
            m_IfAutoSpinLastTimeEnd = false;
            ChangeStopAutoSpinState();
        }

        #region 进行下一次自动spin
        // Checks m_IfAutoSpinGoing again, because a stop between queuing and this point must not
        // start another spin.
        if (m_IfStartNextAutoSpin)
        {
            m_IfStartNextAutoSpin = false;
            if (m_IfAutoSpinGoing)
            {
                StartNextAutoSpin();
            }
        }
        #endregion

        #region 开始按spin
        // A hold of m_StartPressSpinTime seconds acts as a long press: m_IfAutoSpin tells
        // OnClickSpinRelease to open the autospin panel instead of spinning.
        if (m_IfStartPressSpin)
        {
            m_StartPressSpinTimeGo += Time.deltaTime;

            if (m_StartPressSpinTimeGo >= m_StartPressSpinTime)
            {
                m_StartPressSpinTimeGo = 0;
                m_IfAutoSpin = true;

                OnClickSpinRelease();
            }
        }
        #endregion

        #region 钻石爆炸完成后 加倍音乐

        if (m_IfStartDiaBonus)
        {
            m_StartDiaBonusTimeGo += Time.deltaTime;

            if (m_StartDiaBonusTimeGo > m_StartDiaBonusTime)
            {
                m_StartDiaBonusTimeGo = 0;
                m_IfStartDiaBonus = false;

                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DiamondBonusEnd, null, null);
            }
        }

        #endregion

        #region 延迟指引
        // Tutorial spins ask for their result when m_noviceTipsTime runs out.
        if (m_noviceTipsStart)
        {
            m_noviceTipsTime -= Time.deltaTime;
            if (m_noviceTipsTime < 0)
            {
                m_noviceTipsStart = false;
                m_ControlMgr.m_DBMgr.m_slotsDB.F_RandFromServer();
            }
        }
        #endregion

        #region 停止新手指引
        // The tutorial stop timer runs only while V_NoviceTips is 0.
        if (m_onSpinOK && m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)
        {
            m_onSpinOKTimeGo += Time.deltaTime;
            if (m_onSpinOKTimeGo > m_onSpinOKTime)
            {
                m_onSpinOK = false;
                m_onSpinOKTimeGo = 0;

                NoviceTipScr.OnSpinOK();
            }
        }
        #endregion
        #region
        // Spins after the tutorial request their result 1 s after starting; the timer holds while
        // any jackpot plays or is being collected.
        if (m_ifSpining && !m_ControlMgr.m_DBMgr.m_slotsDB.allJackPotPlaying && !m_ControlMgr.m_DBMgr.m_slotsDB.jackPotCollectFlag)
        {
            m_spiningTimeGo += Time.deltaTime;
            if (m_spiningTimeGo > m_spiningTime)
            {
                m_ifSpining = false;
                m_spiningTimeGo = 0;
                m_ControlMgr.m_DBMgr.m_slotsDB.F_RandFromServer();
            }
        }
        #endregion

        #region 钱的改变

        // Balance count. Each frame moves by deltaTime times speed, at least one coin in the run's
        // direction, and stops exactly on m_newGoldNum. Example: speed 500 at 60 fps gives 8.33,
        // cut to 8 per frame.
        if (m_StartChange)
        {
            double addNum = Time.deltaTime * m_GoldChangeSpeed;
            // Small speeds are raised to one coin per frame so a run cannot stall; even a zero
            // speed finishes.
            if (m_NewGoldAddNum && addNum < 1)
            {
                addNum = 1;
            }
            else if (!m_NewGoldAddNum && addNum > -1)
            {
                addNum = -1;
            }

            // The cast drops the fraction every frame, so a run takes slightly longer than
            // distance divided by speed.
            m_ChangeingGold += (long)addNum;
            m_GoldNum = m_ChangeingGold;

            // Overshoot is clamped to the target, which also ends the run.
            if (m_NewGoldAddNum)
            {
                if (m_GoldNum >= m_newGoldNum)
                {
                    m_GoldNum = m_newGoldNum;
                    m_StartChange = false;
                }
            }
            else
            {
                if (m_GoldNum <= m_newGoldNum)
                {
                    m_GoldNum = m_newGoldNum;
                    m_StartChange = false;
                }
            }

            ShowGoldChange();
        }
        #endregion

        #region 本局钱的改变

        // Win count: the same stepping as the balance, but upward only, at least 1 per frame, and
        // clamped to m_NewWinNum.
        if (m_IsWinChange)
        {
            double addNum = Time.deltaTime * m_WinChangeSpeed;

            if (addNum < 1)
            {
                addNum = 1;
            }

            m_ChangeWinNum += (long)addNum;
            if (m_ChangeWinNum >= m_NewWinNum)
            {
                m_ChangeWinNum = m_NewWinNum;
                m_IsWinChange = false;
            }


            // A zero value leaves the label empty rather than showing $0.
            if (m_ChangeWinNum > 0)
            {
                m_winNum = m_ChangeWinNum;
                WinNum.text = "$" + m_winNum.ToString("n0");
            }
            else
            {
                WinNum.text = string.Empty;
            }
        }

        #endregion

        #region 变为FreeSpin
        // Raised by the free spin cool-down; starts the next free or respin spin without a button
        // press.
        if (m_ISCanNextFreeSpin)
        {
            m_ISCanNextFreeSpin = false;
            StartFreeSpin();
        }
        #endregion

        #region 是否展示全部赢的钱

        // Clears the previous win 1 s after a spin starts and starts a balance count toward the
        // stored total.
        if (m_ShowAllWinNum)
        {
            m_WinTimeCount += Time.deltaTime;
            if (m_WinTimeCount >= m_WinStayCount)
            {
                m_WinTimeCount = 0;
                m_ShowAllWinNum = false;
                m_winNum = 0;
                ShowWinNum();
                StartGoldChange();
            }
        }

        #endregion

        #region 加钱动画

        if (m_ifAddCoinAnimStart)
        {
            m_addCoinAnimCount += Time.deltaTime;
            if (m_addCoinAnimCount >= m_addCoinAnim)
            {
                m_addCoinAnimCount = 0;
                m_ifAddCoinAnimStart = false;
                //发送加钱动画结束事件
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.AddCoinAnimEnd, null, null);
            }
        }

        #endregion
    }

    /// <summary>
    /// Hides the parent object of the +amount popup that StartGoldChange and the float handler
    /// show.
    /// </summary>
    private void AlphaEnd()//加钱动画
    {
        GoleNumFather.SetActive(false);
    }

    /// <summary>
    /// Negative balances display as $0; the value itself is kept.
    /// </summary>
    private void ShowGoldChange()
    {
        if (m_GoldNum < 0)
        {
            GoldNum.text = "$0";
            return;
        }
        GoldNum.text = "$" + m_GoldNum.ToString("n0");
    }

    /// <summary>
    /// Starts a balance count. With no bonus, the target is the stored balance less rewards still
    /// waiting for their own animations, and the distance is measured from the display. With a
    /// bonus, the target is the display plus the bonus. Rising counts use the win-tier speed; a
    /// falling change is applied at once unless a count is running.
    /// </summary>
    public void StartGoldChange(long Bonus = 0)
    {
        if (Bonus == 0)
        {
            m_newGoldNum = m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint;

            if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetLvUpBonue)
            {
                // Pending rewards are subtracted so that their own count adds them later. Example:
                // a stored 12,000 with a pending 2,000 level bonus gives a target of 10,000.
                m_newGoldNum = m_newGoldNum - m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpGetBonus;
            }

            if (m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRankBonus)
            {
                long tempRaceAdd = (long.Parse(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.VipMore)
                        + long.Parse(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.Reward));
                m_newGoldNum = m_newGoldNum - tempRaceAdd;
            }

            if (m_ControlMgr.m_DBMgr.m_slotsDB.v_SpinBonus.Count > 0 &&
                m_ControlMgr.m_DBMgr.m_slotsDB.V_SpinBonus != string.Empty)
            {
                // The spin bonus is read from v_SpinBonus[1][0], so the list needs at least two
                // entries whenever V_SpinBonus is not empty.
                long tempSpinBonus = m_ControlMgr.m_DBMgr.m_slotsDB.v_SpinBonus[1][0];
                m_newGoldNum = m_newGoldNum - tempSpinBonus;
            }

            m_ChangeGoldNum = m_newGoldNum - m_GoldNum;
        }
        else
        {
            // A count that is already running is finished first, so the bonus is added to the
            // previous target. Example: display 900 running toward 1,000, plus a bonus of 500,
            // gives a new target of 1,500.
            if (m_StartChange)
            {
                m_GoldNum = m_newGoldNum;
            }
            m_newGoldNum = Bonus + m_GoldNum;
            m_ChangeGoldNum = Bonus;
        }
        // A zero change starts nothing, although m_newGoldNum has already been updated.
        if (m_ChangeGoldNum != 0)
        {
            if (m_ChangeGoldNum > 0)
            {
                m_NewGoldAddNum = true;
                m_GoldChangeSpeed = ChangeGoldSpeedByValue(m_ChangeGoldNum);
                m_ChangeingGold = m_GoldNum;
                m_StartChange = true;
                // The popup plays once per request, because the flag is cleared here.
                if (m_IsNeedAddCoinAnim)
                {
                    m_IsNeedAddCoinAnim = false;

                    AddCoinAnim.F_StartPlay(true);

                    EffPreAlpha.Reset();
                    EffPreAlpha.enabled = true;
                    EffPreScale.Reset();
                    EffPreScale.enabled = true;

                    if (m_ChangeGoldNum - (int)m_ChangeGoldNum > 0)
                    {
                        MoveGoldNum.text = "+" + m_ChangeGoldNum.ToString("n2");
                    }
                    else
                    {
                        MoveGoldNum.text = "+" + m_ChangeGoldNum.ToString("n0");
                    }

                    GoleNumFather.SetActive(true);
                }
            }
            else
            {
                m_NewGoldAddNum = false;
                m_GoldChangeSpeed = -1 * ChangeGoldSpeedByValue(m_ChangeGoldNum);
                // A drop with no count running is applied at once. During a running count, the
                // count turns and runs down from the current display.
                if (!m_StartChange)
                {
                    m_GoldNum = m_newGoldNum;
                    ShowGoldChange();
                }
                else
                {
                    m_ChangeingGold = m_GoldNum;
                    m_StartChange = true;
                }
            }
        }
    }

    /// <summary>
    /// Speed for a balance count: the distance divided by a display time chosen by comparing the
    /// last win with the bet. A last win of at least 5 bets uses V_MidWinTime (3 when 0). A win
    /// above 1 bet and below 5 bets uses V_SmallWinTime (2 when 0). Anything else uses
    /// V_TinyWinTime (1 when 0). Example: bet 100, last win 600, mid time 0 and distance 600 give
    /// 200 per second.
    /// </summary>
    private long ChangeGoldSpeedByValue(long ChangeNum)
    {
        long tempSpeed = 0;
        long tempTime = 0;
        if (ChangeNum < 0)
        {
            ChangeNum = -ChangeNum;
        }

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 5f <= m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_MidWinTime != 0)
            {
                tempTime = m_ControlMgr.m_DBMgr.m_slotsDB.V_MidWinTime;
            }
            else
            {
                tempTime = 3;
            }
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost < m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin &&
            m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 5f > m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallWinTime != 0)
            {
                tempTime = m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallWinTime;
            }
            else
            {
                tempTime = 2;
            }
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyWinTime != 0)
        {
            tempTime = m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyWinTime;
        }
        else
        {
            tempTime = 1;
        }

        // The sign was dropped above; callers negate the result for falling counts.
        if (ChangeNum != 0 && tempTime != 0)
        {
            tempSpeed = ChangeNum / tempTime;
        }
        return tempSpeed;
    }

    /// <summary>
    /// Same tiers as ChangeGoldSpeedByValue, used for the win label, except that a last win equal
    /// to one bet falls in the small tier here.
    /// </summary>
    private long ChangeGoldSpeedByValueFloat(long ChangeNum)
    {
        long tempSpeed = 0;
        if (ChangeNum < 0)
        {
            ChangeNum = -ChangeNum;
        }

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 5 <= m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_MidWinTime != 0)
            {
                tempSpeed = ChangeNum / m_ControlMgr.m_DBMgr.m_slotsDB.V_MidWinTime;
            }
            else
            {
                tempSpeed = ChangeNum / 3;
            }
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost <= m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin &&
            m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 5f > m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallWinTime != 0)
            {
                tempSpeed = ChangeNum / m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallWinTime;
            }
            else
            {
                tempSpeed = ChangeNum / 2;
            }
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyWinTime != 0)
        {
            tempSpeed = ChangeNum / m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyWinTime;
        }
        else
        {
            tempSpeed = ChangeNum / 1;
        }

        return tempSpeed;
    }

    /// <summary>
    /// Half the distance per second, so counts set with it take about 2 s; the sign is dropped.
    /// </summary>
    private long ChangeGoldSpeedByValueFloat2(long ChangeNum)
    {
        long tempSpeed = 0;
        if (ChangeNum < 0)
        {
            ChangeNum = -ChangeNum;
        }

        tempSpeed = ChangeNum / 2;

        return tempSpeed;
    }

    /// <summary>
    /// Refreshes the balance, bet and total bet labels and the locked wild state. With isLvUp true,
    /// the balance label and m_GoldNum stay unchanged.
    /// </summary>
    private void ShowAllInfo(bool isLvUp = false)
    {
        if (!isLvUp)//JackpotBar和ALert开启的时候不跟新钱
        {
            m_GoldNum = m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint;
            if (m_GoldNum < 0)
            {
                GoldNum.text = "$0";
            }
            else
            {
                GoldNum.text = "$" + m_GoldNum.ToString("n0");
            }
        }

        // A V_PlayCost with a fraction prints with two decimals and a whole value with none;
        // CheckMaxBetTitle and CheckMinBetTitle compare against the whole-number form.
        float tempTestFloat = m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost - (int)m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;

        if (tempTestFloat > 0)//TooBet
        {
            TotalBet.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost.ToString("n2");
        }
        else
        {
            TotalBet.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost.ToString("n0");
        }

        tempTestFloat = m_ControlMgr.m_DBMgr.m_slotsDB.V_SelMult - (int)m_ControlMgr.m_DBMgr.m_slotsDB.V_SelMult;
        if (tempTestFloat > 0)//TooBet
        {
            Bet.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_SelMult.ToString("n2");
        }
        else
        {
            Bet.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_SelMult.ToString("n0");
        }

        ShowWinNum();

        // For the two wild-collect missions, each slot in CollectWildBet stores the bet its wild
        // was locked at. A slot locked at a different bet loses its wild and effects, and its
        // remaining count becomes "0". A slot at the current bet gets its saved count back, then
        // either its locked wild or, for "2", its effects.
        if ((m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName == "CollectWildTwo" ||
            m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName == "OnlyWildTwo"))
        {
            for (int index = 0; index < m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CollectWildBet.Length; index++)
            {
                // long.Parse throws if a stored bet is not a whole number.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost !=
                    long.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CollectWildBet[index]))
                {
                    GameObject.Find("RewardPanel").GetComponent<SlotsRewardMgr>().DestoryLockBigWild(index);
                    if (GameObject.Find("CollectWildTwoBar"))
                        GameObject.Find("CollectWildTwoBar").GetComponent<CollectWildTwoBar_pre>().StartEff(index, false);
                    if (GameObject.Find("OnlyWildTwoBar"))
                        GameObject.Find("OnlyWildTwoBar").GetComponent<OnlyWildTwoBar_pre>().StartEff(index, false);
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining != null)
                    {
                        m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining[index] = "0";
                    }
                }
                else
                {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining != null)
                    {
                        m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining[index] =
                            m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemainingOld[index];
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining[index] != "2")
                        {
                            GameObject.Find("RewardPanel").GetComponent<SlotsRewardMgr>().CreateLockBigWild(index);
                        }
                        else
                        {
                            if (GameObject.Find("OnlyWildTwoBar"))
                                GameObject.Find("OnlyWildTwoBar").GetComponent<OnlyWildTwoBar_pre>().StartEff(index, true);
                            if (GameObject.Find("CollectWildTwoBar"))
                                GameObject.Find("CollectWildTwoBar").GetComponent<CollectWildTwoBar_pre>().StartEff(index, true);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Like ShowAllInfo, but for the first info event. The balance shows 999 below the stored value
    /// and the target is set to the same, and slots with count "2" have their effects turned off
    /// rather than on.
    /// </summary>
    private void ShowAllInfo2()
    {
        // The target is set to the same lowered value, so no count runs until StartGoldChange
        // recomputes it.
        m_GoldNum = m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint - 999;
        m_newGoldNum = m_GoldNum;
        if (m_GoldNum < 0)
        {
            GoldNum.text = "$0";
        }
        else
        {
            GoldNum.text = "$" + m_GoldNum.ToString("n0");
        }

        float tempTestFloat = m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost - (int)m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;

        if (tempTestFloat > 0)//TooBet
        {
            TotalBet.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost.ToString("n2");
        }
        else
        {
            TotalBet.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost.ToString("n0");
        }

        tempTestFloat = m_ControlMgr.m_DBMgr.m_slotsDB.V_SelMult - (int)m_ControlMgr.m_DBMgr.m_slotsDB.V_SelMult;
        if (tempTestFloat > 0)//TooBet
        {
            Bet.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_SelMult.ToString("n2");
        }
        else
        {
            Bet.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_SelMult.ToString("n0");
        }

        ShowWinNum();

        if ((m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName == "CollectWildTwo" ||
            m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName == "OnlyWildTwo"))
        {
            for (int index = 0; index < m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CollectWildBet.Length; index++)
            {
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost !=
                    long.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CollectWildBet[index]))
                {
                    GameObject.Find("RewardPanel").GetComponent<SlotsRewardMgr>().DestoryLockBigWild(index);
                    if (GameObject.Find("CollectWildTwoBar"))
                        GameObject.Find("CollectWildTwoBar").GetComponent<CollectWildTwoBar_pre>().StartEff(index, false);
                    if (GameObject.Find("OnlyWildTwoBar"))
                        GameObject.Find("OnlyWildTwoBar").GetComponent<OnlyWildTwoBar_pre>().StartEff(index, false);
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining != null)
                    {
                        m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining[index] = "0";
                    }
                }
                else
                {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining != null)
                    {
                        m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining[index] =
                            m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemainingOld[index];
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining[index] != "2")
                        {
                            GameObject.Find("RewardPanel").GetComponent<SlotsRewardMgr>().CreateLockBigWild(index);
                        }
                        else
                        {
                            if (GameObject.Find("CollectWildTwoBar"))
                                GameObject.Find("CollectWildTwoBar").GetComponent<CollectWildTwoBar_pre>().StartEff(index, false);
                            if (GameObject.Find("OnlyWildTwoBar"))
                                GameObject.Find("OnlyWildTwoBar").GetComponent<OnlyWildTwoBar_pre>().StartEff(index, false);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Any open InfoNotice is destroyed before the purchase starts.
    /// </summary>
    private void OnClickBuy()
    {
        if (InfoNotice && InfoNotice.activeSelf)
        {
            Destroy(InfoNotice.gameObject);
        }

        m_ControlMgr.m_PhoneHelper.F_GooglePlayPay();
    }

    /// <summary>
    /// The bet changes only between spins, but the click is still tracked and the bet titles
    /// rechecked.
    /// </summary>
    private void OnClickMinus()
    {
        if (InfoNotice && InfoNotice.activeSelf)
        {
            Destroy(InfoNotice.gameObject);
        }

        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)
        {
            NoviceTipScr.OnMinusOK();
        }

        // PlayChangeBet runs before F_SetSlotsMult, so it sees the bet as it was before the
        // change.
        if (!m_isSpinRoll)
        {
            PlayChangeBet(false);
            m_ControlMgr.m_DBMgr.m_slotsDB.F_SetSlotsMult(false);
        }

        m_ControlMgr.m_PhoneHelper.GetEventTrack("click_minus_bet", "CLICK", "UI", 1);
        CheckMaxBetTitle();
        CheckMaxBetBG();
        CheckMinBetTitle();
    }

    private void OnClickAdd()
    {
        if (InfoNotice && InfoNotice.activeSelf)
        {
            Destroy(InfoNotice.gameObject);
        }

        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)
        {
            NoviceTipScr.OnAddOK();
        }

        if (!m_isSpinRoll)
        {
            PlayChangeBet(true);
            m_ControlMgr.m_DBMgr.m_slotsDB.F_SetSlotsMult(true);
        }

        m_ControlMgr.m_PhoneHelper.GetEventTrack("click_add_bet", "CLICK", "UI", 1);
        CheckMaxBetTitle();
        CheckMaxBetBG();
        CheckMinBetTitle();
    }

    /// <summary>
    /// Max bet plays the rising sound; the bet change itself is left to F_SetMaxBet.
    /// </summary>
    private void OnClickMaxBet()
    {
        if (!m_isSpinRoll)
        {
            PlayChangeBet(true);
            m_ControlMgr.m_DBMgr.m_slotsDB.F_SetMaxBet();
        }

        m_ControlMgr.m_PhoneHelper.GetEventTrack("click_Max_bet", "CLICK", "UI", 1);
        CheckMaxBetTitle();
        CheckMinBetTitle();
    }

    private void CheckMaxBetBG()
    {

    }

    /// <summary>
    /// Toggles fast mode, shows its marker and sends FastMode "1" or "0".
    /// </summary>
    private void OnClickFast()
    {
        m_ClickFast = !m_ClickFast;
        if (m_ClickFast)
        {
            FastClick.enabled = true;
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FastMode, "1", null);
        }
        else
        {
            FastClick.enabled = false;
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FastMode, "0", null);
        }
        m_ControlMgr.m_PhoneHelper.GetEventTrack("click_fast", "CLICK", "UI", 1);
    }

    /// <summary>
    /// Compares label text, so Bet must already show the new bet, and a two-decimal bet never
    /// matches the whole-number max. At the max, the add button is disabled and the max bet effect
    /// shows.
    /// </summary>
    private void CheckMaxBetTitle()
    {
        if (Bet.text == m_ControlMgr.m_DBMgr.m_LvDB.V_MaxBet.ToString("n0"))
        {
            BetTitle.text = m_ControlMgr.m_DBMgr.F_GetStrById(60060);
            MaxClick.enabled = true;
            AddBG.spriteName = m_NotAdd;
            AddBox.enabled = false;
            MaxBetEff.SetActive(true);
        }
        else
        {
            BetTitle.text = m_ControlMgr.m_DBMgr.F_GetStrById(60059);
            MaxClick.enabled = false;
            AddBG.spriteName = m_CanAdd;
            AddBox.enabled = true;
            MaxBetEff.SetActive(false);
        }
    }

    /// <summary>
    /// The same text comparison for the minimum bet, disabling the minus button there.
    /// </summary>
    private void CheckMinBetTitle()
    {
        if (Bet.text == m_ControlMgr.m_DBMgr.m_LvDB.V_MinBet.ToString("n0"))
        {
            MinBG.spriteName = m_NotMin;
            MinBox.enabled = false;
        }
        else
        {
            MinBG.spriteName = m_CanMin;
            MinBox.enabled = true;
        }
    }

    /// <summary>
    /// Press of the spin button: clears the jackpot collect sprites, ends the blinking hint and
    /// InfoNotice, and starts the hold timer. The action itself waits for the release, or for the
    /// hold time in Update.
    /// </summary>
    private void OnClickSpin()
    {
        if (GameObject.Find("OnceJackpotBarObj"))
            GameObject.Find("OnceJackpotBarObj").GetComponent<OnceJackPotBar_pre>().CleanCollectSprite();

        if (m_StartNotClickSpin)
        {
            m_StartNotClickSpin = false;
            NotClickSpinObj.SetActive(false);
        }

        if (InfoNotice && InfoNotice.activeSelf)
        {
            Destroy(InfoNotice.gameObject);
        }

        m_IfStartPressSpin = true;
    }

    /// <summary>
    /// On release before the hold time, this is a short press. After a hold, OnClickSpinRelease has
    /// already cleared m_IfStartPressSpin, so this call does nothing.
    /// </summary>
    private void OnClickedSpinRelease()
    {
        if (!m_IfAutoSpin)
        {
            m_StartPressSpinTimeGo = 0;
            OnClickSpinRelease();
        }
    }

    /// <summary>
    /// Same as the StopAutoSpinOutSide event case.
    /// </summary>
    private void StopAutoSpinOutSide()
    {
        if (m_IfAutoSpinGoing)
        {
            StopAutoSpin();
        }
    }

    /// <summary>
    /// At reel stop, each of the five slots whose remaining count is "2" takes the current bet as
    /// its locked bet and starts its bar effect. CollectRemaining and CollectWildBet need at least
    /// five entries, and the bar object must exist.
    /// </summary>
    private void PlayStartChWildEff()
    {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName == "OnlyWildTwo" && m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining != null)
        {
            for (int index = 0; index < 5; index++)
            {
                if (m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining[index] == "2")
                {
                    m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CollectWildBet[index] = m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost.ToString();
                    GameObject.Find("OnlyWildTwoBar").GetComponent<OnlyWildTwoBar_pre>().StartEff(index, true);
                }
            }
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName == "CollectWildTwo" && m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining != null)
        {
            for (int index = 0; index < 5; index++)
            {
                if (m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining[index] == "2") //需要change
                {
                    m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CollectWildBet[index] = m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost.ToString();
                    GameObject.Find("CollectWildTwoBar").GetComponent<CollectWildTwoBar_pre>().StartEff(index, true);
                }
            }
        }
    }

    /// <summary>
    /// Before each spin, clears the stop icon labels and updates the locked wilds in five slots.
    /// Count "0" removes the wild and its collected sprites and resets the slot's bet to "0"; count
    /// "2" locks the current bet and creates the wild.
    /// </summary>
    private void CollectClean()
    {
        m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.StopIconLableDic.Clear();

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName == "CollectWildTwo" && m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining != null)
        {
            CollectWildTwoBar_pre tempCollect = GameObject.Find("CollectWildTwoBar").GetComponent<CollectWildTwoBar_pre>();
            for (int index = 0; index < 5; index++)
            {
                tempCollect.GetComponent<CollectWildTwoBar_pre>().StartEff(index, false);
                if (m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining[index] == "0")
                {
                    // Sprites come in pairs at index*2 and index*2+1, so slot 2 uses 4 and 5; the
                    // first is hidden only when the second was showing.
                    if (tempCollect.SpriteCollects[index * 2 + 1].activeSelf)
                    {
                        tempCollect.SpriteCollects[index * 2].SetActive(false);
                    }
                    tempCollect.SpriteCollects[index * 2 + 1].SetActive(false);//删除上次收集的LockWild

                    SlotsRewardMgr.DestoryLockBigWild(index);
                    m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CollectWildBet[index] = "0";
                }
                else if (m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining[index] == "2")
                {
                    m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CollectWildBet[index] = m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost.ToString();
                    SlotsRewardMgr.CreateLockBigWild(index);
                }
            }
        }

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName == "OnlyWildTwo" && m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining != null)
        {
            for (int index = 0; index < 5; index++)
            {
                GameObject.Find("OnlyWildTwoBar").GetComponent<OnlyWildTwoBar_pre>().StartEff(index, false);
                if (m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining[index] == "0")
                {
                    SlotsRewardMgr.DestoryLockBigWild(index);
                    m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CollectWildBet[index] = "0";
                }
                else if (m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining[index] == "2")
                {
                    m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CollectWildBet[index] = m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost.ToString();
                    SlotsRewardMgr.CreateLockBigWild(index);
                }
            }
        }
    }

    /// <summary>
    /// Single action point for the spin button, shared by the short press (release) and the hold
    /// (from Update). Both flags are cleared at the end, so it acts once per press.
    /// </summary>
    private void OnClickSpinRelease()
    {
        if (m_IfStartPressSpin)
        {
            // With free spins left, the first free spin end set, or V_RespinNum above -1, the
            // button stops the reels, ends autospin or confirms the free spin; it never starts a
            // paid spin here.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0 || m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin || m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum > -1)
            {
                if (m_CanStop)
                {
                    m_CanStop = false;
                    SpinBox.enabled = false;
                    SpinBox2.enabled = false;
                    SpinBG.spriteName = m_NotSpin;
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinStop, null, null);
                }
                else
                {
                    // The autospin-stop sprite means this press ends autospin; the spin in flight
                    // finishes first.
                    if (SpinBG.spriteName == m_CanAutoSpin)
                    {
                        if (m_IfAutoSpinGoing)
                        {
                            m_IfAutoSpinGoing = false;
                            m_ControlMgr.m_DBMgr.m_slotsDB.V_AutoSpinNum = 0;
                            AutoLastTime();
                        }
                    }
                    else
                    {
                        // Sends FreeSpinClickSpin when a FreeSpinClickSpinStart event came first
                        // and the reward is gold or the tutorial is running.
                        if (m_IfFreeSpinClickSpin)
                        {
                            m_IfFreeSpinClickSpin = false;

                            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle == EM_RewardStyle.goldReward ||
                                m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle == EM_RewardStyle.multiGoldReward ||
                                m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)
                            {
                                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FreeSpinClickSpin, null, null);
                            }
                        }

                        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)//无道理修改
                        {
                            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FreeSpinClickSpin, null, null);
                        }
                    }
                }
            }
            else
            {
                // Normal mode. A press during autospin stops it. A hold opens the autospin panel
                // after the tutorial, or spins during it. A short press stops the reels when that
                // is allowed, and otherwise spins.
                if (m_IfAutoSpinGoing)
                {
                    StopAutoSpin();
                }
                else
                {
                    if (m_IfAutoSpin)
                    {
                        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0) //无道理修改
                        {
                            ShortPressSpin();
                            HideAutoSpin();
                        }
                        else
                        {
                            // Panel open: buy and double are disabled until a count is chosen, and
                            // the spin and bet buttons keep their state.
                            AutoSpinPlane.SetActive(true);

                            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
                            {
                                m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AutoSpinAudioEff, false);
                            }

                            ChangeBtnWithoutSpin(false);
                        }
                    }
                    else
                    {
                        if (m_CanStop)
                        {
                            m_CanStop = false;
                            SpinBox.enabled = false;
                            SpinBox2.enabled = false;
                            SpinBG.spriteName = m_NotSpin;
                            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinStop, null, null);
                        }
                        else
                        {
                            ShortPressSpin();
                            HideAutoSpin();
                        }
                    }
                }
            }
            m_IfStartPressSpin = false;
            m_IfAutoSpin = false;
        }
    }

    /// <summary>
    /// Spin without press state. It is ignored in free or respin modes, during autospin, during a
    /// hold, and while an early stop is possible.
    /// </summary>
    private void OnClickSpinRelease2()  //全局按空格时，如果点击了spin按钮没有松开Spin
    {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0 || m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin || m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum > -1)
        {

        }
        else
        {
            if (!m_IfAutoSpinGoing && !m_IfAutoSpin && !m_CanStop)
            {
                ShortPressSpin();
                HideAutoSpin();
            }
        }
    }

    /// <summary>
    /// Ends autospin at once with no final spin: the last-spin flags are cleared and the normal
    /// buttons are restored directly.
    /// </summary>
    private void MoneyNotEnoughInAutoSpin()//spin的时候钱不够，autospin停止
    {
        m_IfAutoSpinGoing = false;
        m_ControlMgr.m_DBMgr.m_slotsDB.V_AutoSpinNum = 0;
        m_IfAutoSpinLastTime = false;
        m_IfAutoSpinLastTimeEnd = false;
        ChangeStopAutoSpinState();
    }

    /// <summary>
    /// Ends autospin after the spin in flight. The count is zeroed, the button is disabled with the
    /// no-autospin sprite, and m_IfAutoSpinLastTime lets CanSpin and Update restore the buttons
    /// when that spin ends.
    /// </summary>
    private void StopAutoSpin()//autospin停止
    {
        m_IfAutoSpinGoing = false;
        m_ControlMgr.m_DBMgr.m_slotsDB.V_AutoSpinNum = 0;
        m_IfAutoSpinLastTime = true;
        AutoLastTime();
    }

    /// <summary>
    /// Starts one paid spin, and does nothing while m_isSpinRoll is set. Order: stop permission and
    /// tutorial flags, lock, settle the balance on its target, charge the bet after the tutorial,
    /// set V_MoneyNotEnough, send StartSpin, update the tutorial counters, then start the reels and
    /// reset the sound pause.
    /// </summary>
    private void ShortPressSpin()
    {
        if (Hand.activeSelf)
        {
            Hand.SetActive(false);
        }

        if (!m_isSpinRoll)
        {
            Debuger.Log("EM_GAMEEVENT.CanSpinSpin");

            // After the tutorial, a manual spin can be stopped early; autospin spins and tutorial
            // spins cannot.
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1)//无道理修改？？？
            {
                if (m_IfAutoSpinGoing || m_IfAutoSpinLastTime)
                {
                    m_CanStop = false;
                }
                else
                {
                    m_CanStop = true;
                }
            }
            else
            {
                m_CanStop = false;
            }


            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)
            {
                NoviceTipScr.OnSpin();
                m_ifNoviceTips = true;
                m_noviceTipsStart = true;
            }

            m_isSpinRoll = true;

            // Autospin keeps its own button state, set by ChangeStartAutoSpinState.
            if (!m_IfAutoSpinGoing && !m_IfAutoSpinLastTime)
            {
                ChangeBtnState();
            }



            // Any running count ends on its target, so the bet is taken from a settled display.
            m_NewGoldAddNum = false;
            m_GoldNum = m_newGoldNum;
            m_StartChange = false;
            ShowGoldChange();

            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1)//无道理修改
            {
                // The bet is charged before the money check, so the check below sees the balance
                // after this spin. Example: a balance of 150 with a bet of 100 leaves 50, which is
                // below 100 and sets V_MoneyNotEnough.
                m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPoint(-m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost);
            }

            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1)//无道理修改
            {
                // Tutorial spins use m_noviceTipsStart instead; both paths end in
                // F_RandFromServer.
                m_ifSpining = true;
            }

            if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint < m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost*testSpinS)
            {
                m_ControlMgr.m_DBMgr.m_slotsDB.V_MoneyNotEnough = true;
            }
            else
            {
                m_ControlMgr.m_DBMgr.m_slotsDB.V_MoneyNotEnough = false;
            }


            // V_MoneyNotEnough is set before this event is sent, because the StartSpin case reads
            // it to skip the spin music.
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartSpin, null, null);
            #region 更新次数
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0 &&
                m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_6 == 0)
            {
                m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_6 = 1;
                m_ControlMgr.m_PhoneHelper.GetEventTrack("6_ClickSpin", "TutorialStepNew", "TutorialNew", 1);
            }

            // A spin hides the back-home object shown after 3 spins and restarts the count, which
            // then rises again while the new-player flags are zero.
            if (m_SpinTimes >= 3)
            {
                m_SpinTimes = 0;
                BackHomenObj.SetActive(false);
            }

            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0 && //新手指引
           m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_00 == 0)
            {
                m_SpinTimes++;
            }

            #endregion

            StartSpin();

            // The line label shows "WIN" for the round, replacing the mission line text that
            // InitInStart wrote.
            if (PlayLine.text != "WIN")
            {
                PlayLine.text = "WIN";
            }
            
            // A new spin cancels any pending sound pause; SpinEnd schedules the next one.
            m_DelayPause = false;
            m_DelayPause3 = false;
            m_DelayPauseGo = 0;
            m_DelayPauseAll = 8;
        }
    }

    /// <summary>
    /// Starts the reel set that matches V_SlotPanel, then the win line and reward managers, and
    /// sets all music back to full volume, undoing any dip from the pause timer.
    /// </summary>
    private void StartSpin()
    {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.ThreeToFive)       //spin动画开始播放
        {
            Slots_5_3Pre.StartSpin();
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.FourToFive)       //spin动画开始播放
        {
            Slots_5_4Pre.StartSpin();
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.ThreeFourFiveFourThree)       //spin动画开始播放
        {
            Slots_3_4_5Pre.StartSpin();
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.ThreeThreeThree)       //spin动画开始播放
        {
            Slots_3_3_3Pre.StartSpin();
        }

        SlotsWinLineMgr.StartSpin();        //拉动画
        SlotsRewardMgr.StartSpin();         //图标动画

        if (m_SpinSource != null)
        {
            m_SpinSource.volume = 1;
        }
        if (m_FreeSpinSource != null)
        {
            m_FreeSpinSource.volume = 1;
        }
        if (m_BGSoundSource != null)
        {
            m_BGSoundSource.volume = 1;
        }
        if (m_BGFreeSource != null)
        {
            m_BGFreeSource.volume = 1;
        }
    }

    /// <summary>
    /// Starts a free or respin spin without charging a bet or checking m_isSpinRoll; otherwise it
    /// follows ShortPressSpin's order. An early stop is allowed whenever the tutorial is done.
    /// </summary>
    private void StartFreeSpin()
    {
        if (Hand.activeSelf)
        {
            Hand.SetActive(false);
        }

        if (m_IfFreeSpinClickSpin)
        {
            m_IfFreeSpinClickSpin = false;
        }

        Debuger.Log("EM_GAMEEVENT.CanSpinFree");
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1)//无道理修改
        {
            m_CanStop = true;
        }
        else
        {
            m_CanStop = false;
        }

        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)//无道理修改
        {
            NoviceTipScr.OnSpin();
            m_ifNoviceTips = true;
            m_noviceTipsStart = true;
        }

        m_NewGoldAddNum = false;
        m_StartChange = false;
        m_GoldNum = m_newGoldNum;
        ShowGoldChange();

        Debuger.Log("StartSpin");
        // No bet is charged here, so this compares the current balance with one bet.
        if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint < m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * testSpinS)
        {
            m_ControlMgr.m_DBMgr.m_slotsDB.V_MoneyNotEnough = true;
        }
        else
        {
            m_ControlMgr.m_DBMgr.m_slotsDB.V_MoneyNotEnough = false;
        }

        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartSpin, null, null);
        #region 更新次数
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0 &&
           m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_6 == 0)
        {
            m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_6 = 1;
            m_ControlMgr.m_PhoneHelper.GetEventTrack("6_ClickSpin", "TutorialStepNew", "TutorialNew", 1);
        }

        if (m_SpinTimes >= 3)
        {
            m_SpinTimes = 0;
            BackHomenObj.SetActive(false);
        }

        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0 && //新手指引
           m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_00 == 0)
        {
            m_SpinTimes++;
        }

        #endregion

        // Any spin, including one started automatically, ends the blinking hint.
        if (m_StartNotClickSpin)
        {
            m_StartNotClickSpin = false;
            NotClickSpinObj.SetActive(false);
        }

        StartSpin();
        m_DelayPause = false;
        m_DelayPause3 = false;
        m_DelayPauseGo = 0;
        m_DelayPauseAll = 8;
        if (PlayLine.text != "WIN")
        {
            PlayLine.text = "WIN";
        }

        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1)//无道理修改
        {
            m_ifSpining = true;
        }
    }

    private void HideAutoSpin()
    {
        AutoSpinPlane.SetActive(false);
    }

    /// <summary>
    /// Enables or disables the spin, bet, buy and double controls from m_isSpinRoll, with matching
    /// sprites. When enabled, the bet buttons are then limited by the max and min checks, and isNew
    /// 4 or 6 missions keep them off.
    /// </summary>
    private void ChangeBtnState()
    {
        bool tempbool = !m_isSpinRoll;
        SpinBox.enabled = tempbool;
        SpinBox2.enabled = tempbool;
        MaxBetBox.enabled = tempbool;
        AddBox.enabled = tempbool;
        MinBox.enabled = tempbool;
        BuyBox.enabled = tempbool;
        SetDoubleGameBtn(tempbool);

        if (m_ControlMgr.m_DBMgr.m_ShopDB.V_BuyEffect == "1")
        {
            BuyEffect.SetActive(tempbool);
        }

        if (tempbool)
        {
            SpinBG.spriteName = m_CanSpin;
            MaxBetBG.spriteName = m_CanMaxBet;
            AddBG.spriteName = m_CanAdd;
            MinBG.spriteName = m_CanMin;

            CheckMaxBetTitle();
            CheckMinBetTitle();
        }
        else
        {
            SpinBG.spriteName = m_NotSpin;
            MaxBetBG.spriteName = m_NotMaxBet;
            AddBG.spriteName = m_NotAdd;
            MinBG.spriteName = m_NotMin;
        }

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.isNew == 4 ||
            m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.isNew == 6)
        {
            MaxBetBox.enabled = false;
            AddBox.enabled = false;
            MinBox.enabled = false;
            MaxBetBG.spriteName = m_NotMaxBet;
            AddBG.spriteName = m_NotAdd;
            MinBG.spriteName = m_NotMin;
        }
    }

    /// <summary>
    /// Table-mode version: spin and bet buttons follow CanUseState, while buy and double are left
    /// untouched.
    /// </summary>
    public void ChangeBtnStateAfterPlayTable(bool CanUseState)
    {
        SpinBox.enabled = CanUseState;
        SpinBox2.enabled = CanUseState;
        MaxBetBox.enabled = CanUseState;
        AddBox.enabled = CanUseState;
        MinBox.enabled = CanUseState;

        if (CanUseState)
        {
            MaxBetBG.spriteName = m_CanMaxBet;
            AddBG.spriteName = m_CanAdd;
            MinBG.spriteName = m_CanMin;

            CheckMaxBetTitle();
            CheckMinBetTitle();
        }
        else
        {
            MaxBetBG.spriteName = m_NotMaxBet;
            AddBG.spriteName = m_NotAdd;
            MinBG.spriteName = m_NotMin;
        }

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.isNew == 4 ||
            m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.isNew == 6)
        {
            MaxBetBox.enabled = false;
            AddBox.enabled = false;
            MinBox.enabled = false;
            MaxBetBG.spriteName = m_NotMaxBet;
            AddBG.spriteName = m_NotAdd;
            MinBG.spriteName = m_NotMin;
        }
    }

    /// <summary>
    /// Switches only buy, double and the buy effect; used when the autospin panel opens.
    /// </summary>
    public void ChangeBtnWithoutSpin(bool CanUseState)
    {
        BuyBox.enabled = CanUseState;
        SetDoubleGameBtn(CanUseState);

        if (m_ControlMgr.m_DBMgr.m_ShopDB.V_BuyEffect == "1")
        {
            BuyEffect.SetActive(CanUseState);
        }
    }

    /// <summary>
    /// Starts the win label count from 0 toward V_LastWin when the win is positive and not already
    /// shown. It also plays the double-coin prop effect when that prop was used, and restarts Eff
    /// for multipliers above 1.
    /// </summary>
    private void WinNumChange()
    {
        m_NewWinNum = m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin;

        if (m_NewWinNum > 0 && m_NewWinNum != m_winNum)
        {
            m_winNum = 0;
            m_ChangeWinNum = m_winNum;
            m_WinChangeSpeed = ChangeGoldSpeedByValueFloat((int)m_NewWinNum);
            m_IsWinChange = true;
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_UseDoubleCoinResult > 0)
            {
                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
                {
                    m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_SpinAudioEff, false);
                }

                // Each use instantiates a new copy under PropDoubleFather, placed at the local
                // origin with unit scale.
                GameObject tempEff = (GameObject)(Instantiate(PropDoubleEff));
                tempEff.transform.parent = PropDoubleFather.transform;
                tempEff.transform.localPosition = Vector3.zero;
                tempEff.transform.localScale = new Vector3(1, 1, 1);
            }

            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Multiply > 1)
            {
                // Deactivating before activating restarts the effect even if it was still active.
                Eff.SetActive(false);
                Eff.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Same as WinNumChange for a given amount, but with the 2 s speed and no effects.
    /// </summary>
    private void WinNumChange2(long NewWinNum)
    {
        m_NewWinNum = NewWinNum;

        if (m_NewWinNum > 0 && m_NewWinNum != m_winNum)
        {
            m_winNum = 0;
            m_ChangeWinNum = m_winNum;
            m_WinChangeSpeed = ChangeGoldSpeedByValueFloat2((int)m_NewWinNum);
            m_IsWinChange = true;
        }
    }

    /// <summary>
    /// Shows the win, or empties the label; emptying it also resets the colour that EndDoubleGame
    /// may have set to yellow.
    /// </summary>
    private void ShowWinNum()
    {
        if (m_winNum > 0)
        {
            WinNum.text = "$" + m_winNum.ToString("n0");
        }
        else
        {
            WinNum.text = string.Empty;
            WinNum.color = Color.white;
        }
    }

    private void OnChangeEnd()
    {
        m_IsWinChange = false;
    }

    /// <summary>
    /// Swaps the spin loop to the mission's respin clip and starts it.
    /// </summary>
    private void ChangeReSpinSound()
    {
        if (m_SpinAudio.name != "RespinNewBg")
        {
            if (m_SpinSource != null)
            {
                m_SpinSource.Stop();
            }

            // The source is dropped so PlaySpinEff creates a new one with the new clip instead of
            // replaying the old source.
            m_SpinAudio = null;
            m_SpinSource = null;
            string tempMissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
            m_SpinAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(tempMissionName, "RespinNewBg");
            PlaySpinEff();
        }
    }

    /// <summary>
    /// Swaps back to the mission's Spin clip; unlike the respin swap, it does not start playing.
    /// </summary>
    private void ChangeSpinSound()
    {
        if (m_SpinAudio.name != "Spin")
        {
            if (m_SpinSource != null)
            {
                m_SpinSource.Stop();
            }

            m_SpinAudio = null;
            m_SpinSource = null;
            string tempMissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
            m_SpinAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(tempMissionName, "Spin");
        }
    }

    #region 音乐相关

    /// <summary>
    /// Loads the plus and minus sounds and the mission's clips: SpcSpeedUp as the spin loop when
    /// respins remain, otherwise Spin; FreeSpin; and the background clips named in V_BGSound and
    /// V_BGFreeSound when they are set.
    /// </summary>
    private void InitScenceSpinEff()
    {
        m_PlusBtnAudio = m_ControlMgr.m_SoundMgr.F_GetResAudioClip("Sound/UI/ClickPlus");
        m_MinusBtnAudio = m_ControlMgr.m_SoundMgr.F_GetResAudioClip("Sound/UI/ClickMinus");

        string tempMissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinSpinNumNow > 0)
        {
            m_SpinAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(tempMissionName, "SpcSpeedUp");
        }
        else
        {
            m_SpinAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(tempMissionName, "Spin");
        }

        m_FreeSpinAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(tempMissionName, "FreeSpin");

        string tempStr = m_ControlMgr.m_DBMgr.m_slotsDB.V_BGSound;
        if (tempStr != string.Empty)
        {
            m_BGSoundAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(tempMissionName, tempStr);
        }

        tempStr = m_ControlMgr.m_DBMgr.m_slotsDB.V_BGFreeSound;
        if (tempStr != string.Empty)
        {
            m_BGFreeAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(tempMissionName, tempStr);
        }
    }

    /// <summary>
    /// Called by the entry timer; skipped for turntable free spins and when effects are off. During
    /// free spins after the tutorial, if a free background is named, the normal one stops and the
    /// free one loops; otherwise nothing starts. In all other cases the normal background loops if
    /// it is named and not already playing.
    /// </summary>
    private void PlayBGMusicWhenEnterGame()
    {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTurntableFreeSpin)
            return;

        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0 || m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin)
            {
                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1)//无道理修改
                {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_BGFreeSound != string.Empty)
                    {
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_BGSound != string.Empty)
                        {
                            if (m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_BGSoundAudio))
                            {
                                if (m_BGSoundSource != null)
                                {
                                    m_BGSoundSource.Stop();
                                }
                            }
                        }

                        if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_BGFreeAudio))
                        {
                            m_BGFreeSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_BGFreeAudio, true);
                        }
                    }
                }
                else
                {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_BGSound != string.Empty)
                    {
                        if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_BGSoundAudio))
                        {
                            m_BGSoundSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_BGSoundAudio, true);
                        }
                    }
                }
            }
            else
            {
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_BGSound != string.Empty)
                {
                    if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_BGSoundAudio))
                    {
                        m_BGSoundSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_BGSoundAudio, true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Chooses and starts the looping music for a spin when effects are on. Free spins after the
    /// tutorial prefer the FreeSpin clip to the spin clip; with a free background set, that
    /// background is started and the spin loop is added only when V_BGAndSpinMusic is set. Other
    /// spins keep the normal background running and add the spin loop when there is no background
    /// or when V_BGAndSpinMusic is set.
    /// </summary>
    private void PlaySpinEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0 && m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1)//无道理修改
            {
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_BGFreeSound != string.Empty)
                {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_BGSound != string.Empty)//无道理修改
                    {
                        if (m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_BGSoundAudio))
                        {
                            if (m_BGSoundSource != null)
                            {
                                m_BGSoundSource.Stop();
                            }
                        }
                    }

                    if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_BGFreeAudio))
                    {
                        m_BGFreeSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_BGFreeAudio, true);
                    }

                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_BGAndSpinMusic != string.Empty)
                    {
                        // The free and normal spin loops exclude each other: starting one stops
                        // the other first.
                        if (m_FreeSpinAudio)
                        {
                            if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_FreeSpinAudio))
                            {
                                StopSpinEff();

                                if (m_FreeSpinSource == null)
                                {
                                    m_FreeSpinSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_FreeSpinAudio, true);
                                }
                                else
                                {
                                    m_FreeSpinSource.Play();
                                }
                            }
                        }
                        else
                        {
                            if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_SpinAudio))
                            {
                                StopFreeSpinBGEff();

                                if (m_SpinSource == null)
                                {
                                    m_SpinSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_SpinAudio, true);
                                }
                                else
                                {
                                    m_SpinSource.Play();
                                }
                            }
                        }
                    }
                }
                else
                {

                    // With no free background, the free or normal spin loop starts without the
                    // V_BGAndSpinMusic check.
                    if (m_FreeSpinAudio)
                    {
                        if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_FreeSpinAudio))
                        {
                            StopSpinEff();

                            if (m_FreeSpinSource == null)
                            {
                                m_FreeSpinSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_FreeSpinAudio, true);
                            }
                            else
                            {
                                m_FreeSpinSource.Play();
                            }
                        }
                    }
                    else
                    {
                        if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_SpinAudio))
                        {
                            StopFreeSpinBGEff();

                            if (m_SpinSource == null)
                            {
                                m_SpinSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_SpinAudio, true);
                            }
                            else
                            {
                                m_SpinSource.Play();
                            }
                        }
                    }
                }
            }
            else//非freespin游戏
            {
                // Outside free spins after the tutorial, the normal background is started first,
                // so the spin loop plays over it.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_BGSound != string.Empty)
                {
                    if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_BGSoundAudio))
                    {
                        m_BGSoundSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_BGSoundAudio, true);
                    }

                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_BGAndSpinMusic != string.Empty)
                    {
                        if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_SpinAudio))
                        {
                            StopFreeSpinBGEff();

                            if (m_SpinSource == null)
                            {
                                m_SpinSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_SpinAudio, true);
                            }
                            else
                            {
                                m_SpinSource.Play();
                            }
                        }
                    }
                }
                else
                {
                    if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_SpinAudio))
                    {
                        StopFreeSpinBGEff();

                        if (m_SpinSource == null)
                        {
                            m_SpinSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_SpinAudio, true);
                        }
                        else
                        {
                            m_SpinSource.Play();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Stops both spin loops and leaves the background music playing.
    /// </summary>
    private void StopSpinEff()
    {
        if (m_FreeSpinSource != null)
        {
            m_FreeSpinSource.Stop();
        }

        if (m_SpinSource != null)
        {
            m_SpinSource.Stop();
        }
    }

    /// <summary>
    /// Pauses rather than stops, so the source and its position are kept for the next Play.
    /// </summary>
    private void PauseSpinEff()
    {
        if (m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_SpinAudio))
        {
            if (m_SpinSource != null)
            {
                m_SpinSource.Pause();
            }
        }
    }

    /// <summary>
    /// Reads V_UseBet before the bet changes. Adding at the max bet plays the minus sound, and
    /// lowering at the min bet plays the plus sound; otherwise the sound matches the direction.
    /// </summary>
    private void PlayChangeBet(bool isAddBet)
    {
        float tempBet = m_ControlMgr.m_DBMgr.m_LvDB.V_UseBet;
        if (isAddBet)
        {
            if (tempBet == m_ControlMgr.m_DBMgr.m_LvDB.V_MaxBet)
            {
                m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_MinusBtnAudio, false);
            }
            else
            {
                m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_PlusBtnAudio, false);
            }
        }
        else
        {
            if (tempBet == m_ControlMgr.m_DBMgr.m_LvDB.V_MinBet)
            {
                m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_PlusBtnAudio, false);
            }
            else
            {
                m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_MinusBtnAudio, false);
            }
        }
    }

    /// <summary>
    /// Stops the free background only once free spins are used up.
    /// </summary>
    private void StopFreeSpinBGEff()
    {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum <= 0)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_BGFreeSound != string.Empty)
            {
                if (m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_BGFreeAudio))
                {
                    m_BGFreeSource.Stop();
                }
            }
        }
    }
    #endregion

    #region Button
    /// <summary>
    /// Pressing and releasing each autospin option lights its sprite; clicking it starts that many
    /// autospins.
    /// </summary>
    private void OnPress100()
    {
        Auto100Pic.enabled = true;
    }

    private void OnRelease100()
    {
        Auto100Pic.enabled = false;
    }

    private void OnClick100()
    {
        StartAutoSpin(100);
    }

    /// <summary>
    /// Opens the double game on the last win. The win label and the balance are first settled at
    /// the stored values, V_DoubleGameValue starts as the last win, and EndDoubleGame is named as
    /// the alert's callback.
    /// </summary>
    private void OnClickDouble()
    {
        m_winNum = m_NewWinNum;
        if (m_IsWinChange)
        {
            m_IsWinChange = false;
        }
        ShowWinNum();
        m_NewGoldAddNum = false;
        m_StartChange = false;
        m_newGoldNum = m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint;
        m_GoldNum = m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint;
        ShowGoldChange();
        m_ControlMgr.m_DBMgr.m_slotsDB.V_DoubleGameValue = m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin;
        BtnDouble.SetActive(false);
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.DoubleGame, string.Empty, gameObject, "EndDoubleGame", true);
    }

    /// <summary>
    /// Result of the double game; a forgo result changes nothing. Example with a last win of 1,000:
    /// a result of 2,000 shows the balance 1,000 lower, adds 1,000 to the stored balance, and sends
    /// OnlyAddCoinAdmin2 with 2,000 so the display counts up with the popup. A result of 0 shows
    /// the lower balance, clears the win and takes 1,000 from the stored balance.
    /// </summary>
    private void EndDoubleGame()
    {
        if (m_ControlMgr.m_AlertMgr.V_getLastAlertRetVal == EM_AlertRetVal.forgo)
        {
            return;
        }

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DoubleGameValue > 0)
        {
            m_newGoldNum = m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint - m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin;
            m_GoldNum = m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint - m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin;
            ShowGoldChange();
            m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPoint(
                m_ControlMgr.m_DBMgr.m_slotsDB.V_DoubleGameValue - m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin);
            // Parameter2 "false" makes the handler also count the win label up to the doubled
            // value.
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin2,
                m_ControlMgr.m_DBMgr.m_slotsDB.V_DoubleGameValue.ToString(), "false");
            WinNum.color = Color.yellow;
        }
        else
        {
            m_winNum = 0;
            ShowWinNum();
            m_newGoldNum = m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint - m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin;
            m_GoldNum = m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint - m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin;
            ShowGoldChange();
            m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPoint(-m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin);
        }
    }

    private void OnPress50()
    {
        Auto50Pic.enabled = true;
    }

    private void OnRelease50()
    {
        Auto50Pic.enabled = false;
    }

    private void OnClick50()
    {
        StartAutoSpin(50);
    }

    private void OnPress500()
    {
        Auto500Pic.enabled = true;
    }

    private void OnRelease500()
    {
        Auto500Pic.enabled = false;
    }

    private void OnClick500()
    {
        StartAutoSpin(500);
    }

    private void OnPress10()
    {
        Auto10Pic.enabled = true;
    }

    private void OnRelease10()
    {
        Auto10Pic.enabled = false;
    }

    private void OnClick10()
    {
        StartAutoSpin(10);
    }

    private void OnPress5()
    {
        Auto5Pic.enabled = true;
    }

    private void OnRelease5()
    {
        Auto5Pic.enabled = false;
    }

    private void OnClick1000()
    {
        StartAutoSpin(1000);
    }
    #endregion

    #region AutoSpin

    /// <summary>
    /// Starts a run of SpinNum autospins: hides the panel, locks bet and buy, shows the count, then
    /// takes one off for the spin started now. Example: 5 shows 5 and leaves 4. Each later spin
    /// shows the count before taking one off, so the spin that brings it to 0 is the fifth and
    /// last.
    /// </summary>
    private void StartAutoSpin(int SpinNum)
    {
        m_ControlMgr.m_DBMgr.m_slotsDB.V_AutoSpinNum = SpinNum;
        HideAutoSpin();
        ChangeStartAutoSpinState();
        m_IfAutoSpinGoing = true;
        ShowAutoLab();
        m_ControlMgr.m_DBMgr.m_slotsDB.V_AutoSpinNum--;
        ShortPressSpin();
    }

    private void ShowAutoLab()
    {
        AutoSpinNum.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_AutoSpinNum.ToString();
    }

    /// <summary>
    /// Autospin controls: the counter shows, bet, buy and double are disabled, and the spin button
    /// shows the autospin-stop sprite so a press ends the run.
    /// </summary>
    private void ChangeStartAutoSpinState()
    {
        ShowAutoLab();
        AutoSpinNum.enabled = true;
        MaxBetBox.enabled = false;
        AddBox.enabled = false;
        MinBox.enabled = false;
        BuyBox.enabled = false;
        SetDoubleGameBtn(false);

        if (m_ControlMgr.m_DBMgr.m_ShopDB.V_BuyEffect == "1")
        {
            BuyEffect.SetActive(false);
        }

        SpinBG.spriteName = m_CanAutoSpin;
        MaxBetBG.spriteName = m_NotMaxBet;
        AddBG.spriteName = m_NotAdd;
        MinBG.spriteName = m_NotMin;
    }

    /// <summary>
    /// Spin button off, with the no-autospin sprite, while the final autospin finishes.
    /// </summary>
    private void AutoLastTime()
    {
        SpinBox.enabled = false;
        SpinBox2.enabled = false;
        SpinBG.spriteName = m_NotAutoSpin;
    }

    /// <summary>
    /// Restores the normal controls after autospin: the count is zeroed and hidden and all buttons
    /// are turned on, then the max and min checks and the fixed-bet rule for isNew 4 or 6 are
    /// applied in that order.
    /// </summary>
    private void ChangeStopAutoSpinState()
    {
        m_ControlMgr.m_DBMgr.m_slotsDB.V_AutoSpinNum = 0;
        AutoSpinNum.enabled = false;
        SpinBox.enabled = true;
        SpinBox2.enabled = true;
        MaxBetBox.enabled = true;
        AddBox.enabled = true;
        MinBox.enabled = true;
        BuyBox.enabled = true;
        SetDoubleGameBtn(true);

        if (m_ControlMgr.m_DBMgr.m_ShopDB.V_BuyEffect == "1")
        {
            BuyEffect.SetActive(true);
        }

        SpinBG.spriteName = m_CanSpin;
        MaxBetBG.spriteName = m_CanMaxBet;
        AddBG.spriteName = m_CanAdd;
        MinBG.spriteName = m_CanMin;

        CheckMaxBetTitle();
        CheckMinBetTitle();

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.isNew == 4 ||
            m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.isNew == 6)
        {
            MaxBetBox.enabled = false;
            AddBox.enabled = false;
            MinBox.enabled = false;
            MaxBetBG.spriteName = m_NotMaxBet;
            AddBG.spriteName = m_NotAdd;
            MinBG.spriteName = m_NotMin;
        }
    }

    /// <summary>
    /// Next autospin: shows the remaining count and takes one off. On reaching 0 it arms the stop,
    /// so this spin is the last.
    /// </summary>
    private void StartNextAutoSpin()
    {
        ShowAutoLab();

        m_ControlMgr.m_DBMgr.m_slotsDB.V_AutoSpinNum--;
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_AutoSpinNum == 0)
        {
            StopAutoSpin();
        }

        // The spin starts in either case; StopAutoSpin leaves m_isSpinRoll alone.
        ShortPressSpin();
    }
    #endregion
}
