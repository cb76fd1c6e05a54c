
// 游戏风格
public enum EM_NewGameType
{
    /// <summary>
    /// Values skip 3, so casting the int 3 to EM_NewGameType gives a value with no named member,
    /// and Enum.IsDefined returns false for it.
    /// </summary>
    FratureGame = 1,
    NewGame = 2,
    highroller = 4,
    hot = 5,
    FixBet = 6,
}
// 玩法
public enum EM_NewPlayType
{
    /// <summary>
    /// Every member has an explicit number, and the numbers have gaps such as 24, 26-27, 30 and 36.
    /// A new member needs a number that is not already used, because its position in the list does
    /// not set its value.
    /// </summary>
    MiddleBigIcon = 18,
    CompassWild = 19,
    HotSymBol = 20,
    Respin = 21,
    WalletBar = 22,
    NtoNWild = 23,
    DragonsBar = 25,
    IndiaAllJackPot = 28,
    OneJackPot = 29,
    PositionBonus = 31,
    IconWild = 32,
    SpinWin = 33,
    ExpWild2 = 34,
    BigRankWild = 35,
    TurntableScattar = 37,
    IconWild2 = 38,
    TurntableScattar2 = 39,
    FreeSpinAdd = 40,
    GeniesCollect = 41,//收集神灯
    ScattarExtra = 46,
    AllJackPotDia = 47,
    TimeBar = 48,
    FreeSpinTurn = 49,
    SpinWin2 = 50,
    IconWild3 = 51,
    FreeBetNew = 52,
    CollectSprite = 54,
    ChangeWildRom = 55,
    TopCollectMove = 57,
    OnceJackPot = 58,
    ReSpinNew = 59,
    CollectWildTwo = 62,
    CollectWildSame = 63,
    CollectIconChIcon = 64,
    CollectIconJackPot = 65,
    Alight = 72,
    TwoScatterSelect = 76,
    GoldSelect = 78,
}

public enum EM_DraGonsType
{
    /// <summary>
    /// The first three members run 8 to 10 and the fourth jumps to 20, so a member's number cannot
    /// be worked out from the digit in its name.
    /// </summary>
    DraGons1 = 8,
    DraGons2 = 9,
    DraGons3 = 10,
    DraGons4 = 20,
}

// 游戏中间格子数
public enum EM_MulitiplyType
{
    /// <summary>
    /// Each member's number equals the digit in its name, so (int)EM_MulitiplyType.Mulitiply_7 is
    /// 7; the values 4, 6, 8 and 9 have no member.
    /// </summary>
    Mulitiply_1 = 1,
    Mulitiply_2 = 2,
    Mulitiply_3 = 3,
    Mulitiply_5 = 5,
    Mulitiply_7 = 7,
    Mulitiply_10 = 10
}
// 游戏皮肤
public enum EM_ThemeType
{
    Default = 0,
    Snow = 1,
    NewYear = 2,
    love = 3,
}
// 游戏面板类型 3*3到5*5 3*4每行不固定这在配置文件里面定义
public enum EM_SlotPanelType
{
    /// <summary>
    /// Only the first member has an explicit number; the others follow as 1 to 4 in declaration
    /// order, so inserting or reordering members renumbers everything after that point.
    /// </summary>
    ThreeToFive = 0,
    FourToFive,
    FiveToFive,              
    ThreeFourFiveFourThree,
    ThreeThreeThree,
}

// 游戏图标算法类型
public enum EM_SlotsGameStyle
{
    /// <summary>
    /// 14 is declared before 13, but each member keeps the number written beside it, whatever its
    /// position; 7 to 12 have no member.
    /// </summary>
    None = 0,//不做特殊处理
    LongIcon = 1,//图标连续
    WildChange = 2,//Wild替换
    freeLockWild = 3,//回轮不替换wild
    combinedIcon = 4,//组合图标
    wildReal = 5,//wild
    standWild = 6,//Wild保留
    BigIconAdmin = 14,//大图
    NoLine = 13,//无连线
}
// 游戏图标种类
public enum EM_SoltsIconInfo
{
    /// <summary>
    /// icon_1 to icon_10 take the numbers in their names. The special icons then skip 14 and 16, so
    /// a cast from either of those numbers gives an unnamed value.
    /// </summary>
    NoSet = 0,
    icon_1 = 1, // <fruits>
    icon_2 = 2, // <dimonds>
    icon_3 = 3, // <SevenRed>
    icon_4 = 4, // <bar>
    icon_5 = 5, // <bag>
    icon_6 = 6, // <fasan1>
    icon_7 = 7, // <fasan2>
    icon_8 = 8, // <dog1>
    icon_9 = 9, // <dog2>
    icon_10 = 10, //<ticket>

    icon_wild = 11, //<Wild> 
    icon_bonus = 12, //<Bonus>
    icon_scattee = 13,//<Scatter> 
    icon_changeWild = 15,//<CWild> 替换Wild
    icon_SpinBonus = 17,//<Bonusspin> 累计奖励
    icon_IconBonus = 18,//<IconBonus> 图标奖励
    icon_19 = 19,//知识王.png
    icon_20 = 20//大乐透
}

// 迷你游戏规则
public enum EM_MiniGameType
{
    /// <summary>
    /// None is 0, which is also default(EM_MiniGameType); the four rules that follow are numbered 1
    /// to 4.
    /// </summary>
    None = 0,
    Selectlimit = 1, // 有限次数选择 <Selectlimit>
    SelectSame = 2, // 出相同就结束 <SelectSame>
    SelectPickNum = 3,// 每次选择指定数量图标 <SelectPickNum>
    SelectMutli = 4, //随机出现三个倍率 点击拿到奖励 <SelectMutli>
}

// 奖励显示
public enum EM_RewardStyle
{
    /// <summary>
    /// Only noReward is numbered explicitly; the rest count up from it, so goldReward is 1 and
    /// miniGame is 5.
    /// </summary>
    noReward = 0,
    goldReward = 1,
    multiGoldReward,
    SpecialReward,
    goldAndSpecial,
    miniGame,
}
// 奖励Winshow类型
public enum EM_WinRewardAnimStyle
{
    /// <summary>
    /// The numbers follow declaration order, smallWin 0 to surperWin 3, so each larger number is
    /// declared later in the list.
    /// </summary>
    smallWin = 0,
    bigWin,
    megaWin,
    surperWin,
        
}

// 奖励Winshow音效类型
public enum EM_WinRewardAudioStyle
{
    /// <summary>
    /// This enum also counts from 0 in order, but its names differ from the animation styles:
    /// midWin is 1, tinyWin is 2 and none is 3 rather than 0.
    /// </summary>
    smallWin = 0,
    midWin,
    tinyWin,
    none,
}

// 特殊奖励
public enum EM_SpecialRewardStyle
{
    None = 0,
    MiniGame = 1,
    freeSpin = 2,
	/// <summary>
	/// JackPoint is given 3 explicitly, directly after freeSpin 2, so the explicit numbers 0 to 3
	/// have no gaps.
	/// </summary>
	JackPoint=3,
}
// 固定免费Bonus 图标1 2 3
public enum EM_SelectFreeSpinType
{
    /// <summary>
    /// The numbers are implicit: WildFreeSpin 0, BonusFreeSpin 1, WildFreeSpinOnce 2.
    /// </summary>
    WildFreeSpin = 0,
    BonusFreeSpin,
    WildFreeSpinOnce,
}

// Free Respin显示
public enum EM_PlayMovieTrigger
{
    /// <summary>
    /// After None = 0 the members count up in order, so Bonus is 3.
    /// </summary>
    None = 0,
    CombBlock,
    FreeSpin,
    Bonus
}
// AdminBigIcon大图
public enum EM_BigAdminType
{
    /// <summary>
    /// None is 0, and the nine sizes take 1 to 9, ordered by the first dimension and then the
    /// second, so BigIcon4x3 is 4 and BigIcon5x5 is 9.
    /// </summary>
    None = 0,
    BigIcon3x3,
    BigIcon3x4,
    BigIcon3x5,
    BigIcon4x3,
    BigIcon4x4,
    BigIcon4x5,
    BigIcon5x3,
    BigIcon5x4,
    BigIcon5x5,
}
// 显示大图时由大图自身提供支持
public enum EM_BigIconShowType
{
    /// <summary>
    /// This enum has no member with value 0, so default(EM_BigIconShowType), for example an
    /// unassigned field, has no name.
    /// </summary>
    Admin = 1,
    Video = 2,
}

// 线类型
public enum EM_LineStyle
{
    /// <summary>
    /// This enum also has no zero member, so a default value matches none of center, down or top.
    /// </summary>
    center = 1,
    down = 2,
    top = 3,
}

public enum EM_ContentBtnAnim
{
    /// <summary>
    /// The numbers are implicit, from scanf 0 to caton 3.
    /// </summary>
    scanf = 0,
    pos,
    al,
    caton,
}

// Jackpot
public enum EM_JackPotType
{
    /// <summary>
    /// Grand is 4 and Mega is 3, so sorting by number gives Mini, Major, Mega, Grand, which is not
    /// the declaration order.
    /// </summary>
    Mini = 1,
    Major = 2,
    Grand = 4,
    Mega = 3
}
public enum EM_AllJackPotType
{
    /// <summary>
    /// Here 3 is Mega and 4 is Mega1, whereas in EM_JackPotType 4 is Grand, so an int cast from one
    /// jackpot enum to the other changes which tier a number names.
    /// </summary>
    Mini = 1,
    Major = 2,
    Mega = 3,
    Mega1 = 4,
    Mega2 = 5
}

// 解锁
public enum EM_CtrlsType
{
    /// <summary>
    /// The numbers 1 to 12 have no gaps, and there is no zero member, so default(EM_CtrlsType) has
    /// no name.
    /// </summary>
    Claim = 1,
    RookieGift = 2,
    Vip = 3,
    Signin = 4,
    LevelGift = 5,
    Tournament = 6,
    Activity = 7,
    Prop = 8,
    Pig = 9,
    FirstPay = 10,
    DiamShop = 11,
    PropShop = 12,
}

public enum EM_ShowRaceInfo
{
    /// <summary>
    /// The numbers are implicit, None 0 to History 3.
    /// </summary>
    None = 0,
    Reward,
    Rank,
    History,
}
//top
public enum EM_TopStyle
{
    /// <summary>
    /// Only Top1 is numbered explicitly; the members after it continue the count, so Top5 is 5,
    /// ThisWeek 6, ThisMonth 7 and AllTime 8.
    /// </summary>
    None = 0,
    Top1 = 1,
    Top2,
    Top3,
    Top4,
    Top5,
    ThisWeek,
    ThisMonth,
    AllTime
}
// game event
public enum EM_GAMEEVENT
{
	/// <summary>
	/// No member has an explicit value, so each event's number is its position counting from 0.
	/// Inserting a member anywhere but the end shifts the number of every later event. Events reach
	/// listeners through EventHandler.HandleEventMsg, together with two string parameters.
	/// </summary>
	slotsInfoChange,
    slotsInfoChangeFirst,
    PlayerInfoChange,
    CheckVerOk,
    StartSpin,
    SpinEnd,
    CanSpin,
    FreeSpin,
    EndFreeSpin,
    EndFreeSpinStart,
    DelayCoinsAdd,
    PayComplete,
    DownLoadComplete,
    miniGameChange,
    miniGameEnd,
    RaceOpenValue,
    RaceInfoChange,//race次数改变
    playerInfoOk,
    missionInfoOk,
    slotsResultOk,
    miniGameOk,
    VipInfoOk,
    CollectOk,
    CollectNotOk,
    CollectOk2,
    CollectNotOk2,
    ActiveOk,
    AllRankOk,
    AllNewsOk,
    ShopOk,
    CheckPay,
    PayOver,
    CheckDayBonus,
    SelfLog,
    GoldChangeSpec,
    CanSendInfoOk,
    SendGiftInfoOk,
    CollectGiftInfoOk, 
    FriendListSortOk,
    FriendListSortNotOk,
    InviteSuccessOk,
    InviteSuccessNotOk,
    GetSendGiftsOK,
    GetSendGiftsNotOK,
    SendGiftsFriendOK,
    SendGiftsFriendNotOK,

    bagListOK,
    bagListNotOK,
    GetBagOK,
    GetBagNotOK,
    GetFBFriendOK,
    GetFBFriendNotOK,

	SendGiftButtenOn,

    StartPlayIconAnim,
    EndPlayIconAnim,

    BagListSortOK,
    GetFBInvite,
    HadGetBagBefore,//已经领取过该bag

    LevelUpAddCoinAinm,
    RaceEndAddCoinAinm,
    AddCoinAnimEnd,

    EscCloseAlert,
    DiamondPoint,//fastspin提供中间钻石魔法点
    DiamondPointEnd,
    DiamondBonus,//启动钻石银行
    DiamondBonusEnd,//钻石银行结束
    EndDiaMondNOtice,//提示diamondbank结束?
    StartClone,//clone启动
    IconStopChangeClone,//图标停止
    EndClone,//clone结束
    StopWinSound,//停止播放声音
    MultiWildSound,//wild声音
    MissionGroupMove,
    MissionGroupDelName,
    IfDelayRace,
    ScenceTouchStop,
    ScenceTouchStart,//fastspin开始
    PlayTableInfo,
    FreeSpinShowSpin,
    FreeSpinClickSpin,
    ScenceSelect,//场景选择
    MoneyNotEnoughAd,//视频播放完毕
    AdVideoEndAddCoin,//Ad增加金币
    OnlyAddCoinAdmin,
    OnlyAddCoinAdmin2,
    OnlyAddCoinAdminFloat,
    JackPotEnd,//JackPot领取完成
    ShowLineBackGroundEff,
    ChangeIconPic,
    ChangeIconPicAlpha,
    EndReveal,
    ClearScence,
    HotSymbol,
    Respin,
    NewPlayerNotice,
    SpinStop,

    GetPigCoins,
    EndShare,
    ReceiveAddCoin,
    DargonsEnd,
    ChangeSound,
    FreeSpinClickSpinStart,
	GetFundResultt,
    GetCardResultt,
    GetBuyPropResult,
    PropWildAnim,
    PropWildEndAnim,
    PropCoinDiamEff,
    StopAutoSpinOutSide,
    JackPotMissonOk,
    OneJackPot,
    OnClickMissionInWindow,
    RateUsWindow,
    FastMode,
    ReceiveVideo777,
    CollectMission,
    SpinSound,
    CoinsTrack,
    AddCoin,

    //new
    TimeBar,
    DailyBar,
    DailyTurntable,
    ScenceViewRace,
    AddRank,
    AddRankEff,
    DoubleGame,
    FacebookBonusEvent,

    ActiveOk2,
    CollectSprite,
    CollectMoveIcon,
    CollectTwoWild,
    CollectIconJackPot,
    ReSpinNewReset,
    ReSpinNewBouns,
    BeginStop,
    ReSpinNewBGM,
    CheckAlightIconBoom,
    AllAlightIconBoom,

    hasJumpWild,
    jumpWildEnd,
    hasTwoBirdWild,
    hasAlightFly,
    AlightFlyEnd,
    hasBigIconFly,
    BigIconFlyEnd

}
// 目前Alert类型
public enum EM_AlertStyle
{
    /// <summary>
    /// Every member is numbered explicitly from 0 to 84 with no gaps. C# allows two members to
    /// share a value, so a reused number would make two alert styles equal; a new style needs 85 or
    /// higher.
    /// </summary>
    MessageBox = 0,
    Top100 = 1,
    AboutUs = 2,
    SettingGame = 3,
    GoToRate = 4,
    InBoxInfo = 5,
    EndHasBonus = 6,
    RaceEndOnly = 7,
    ContactUs = 8,
    NeedUpdateVer = 9,
    AllIconSame = 10,
    PlayerLevelUpNew = 11,
    UnLockNewMissionNew = 12,
    MoneyNotEnough = 13,
    BigWinNew = 14,
    MageWinEff = 15,
    ActiveInfoBox = 16,
    FreeSpinEnd = 17,
    LoadingAnim = 18,
    ShopNew2 = 19,
    ShopNew = 20,
    InviteSystem = 21,
    SendGift = 22,
    GameSysErr = 23,
    QuitConfirm = 24,
    ShopPayEnd = 25,
    GetMoreGold = 26,
    DayBonusNew = 27,
    ConfireDownLoad = 28,
    DownLoadInfo = 29,
    ShowSpecRule = 30,
    PlayGameMovie = 31,
    VipShowInfo = 32,
    FreeSpinStart = 33,
    CheckBag = 34,
    FiveInARow = 35,
    NotEnoughCoinsBox = 36,
    DiamondBonus = 37,
    FreeBet = 38,
    SpinBonus = 39,
    MoneyNotEnoughAd = 40,
    SurperWinNew = 41,
    SpinBonusNew = 42,
    GiftSystem = 43,
    FacebookLogin = 44,
    ReSpinStart = 45,
    LoadingResBag = 46,
    BackToLobby = 47,
    PigCoins = 48,
    FreeSpinSelect = 49,
    SendCoins = 50,
    DayBonusNew4 = 51,
    FundInfo = 52,
    CardInfo = 53,
    WelcomeBonus = 54,
    PropTips = 55,
    LockProp = 56,
    AddProp = 57,
    DoubleJackPot = 58,
    OneJackPotBonus = 59,
    AllJackPotReward = 60,
    PandaAnim = 61,
    MiniGameStart = 62,
    TurntableScattar = 63,
    BeforeBigWin = 64,
    RateUsGift = 65,
    FirstPurch = 66,
    CollectMission = 67,
    AddCollectMis = 68,
    GoogleAd = 69,
    JackPotBet = 70,
    TimeBarBonus = 71,//TimeBarBonus
    DailyBarBonus = 72,
    HighRoller = 73,
    DoubleGame = 74,
    FreeSpinTurn = 75,
    FaceBookBonus = 76,
    RandomActiveInfoBox = 77,
    GoOutRank = 78,
    MoveBarMiniGame = 79,
    MoveBarWinStep = 80,
    OnceJackPotBonus = 81,
    CollectIconJackPotBonus = 82,
    TwoScatterSelect =83,
    DailyTurntable = 84
}

/// <summary>
/// 奖励类型
/// </summary>
public enum EM_BonusStyle
{
    /// <summary>
    /// The numbers run 1 to 14 without gaps; because there is no zero member, a default value has
    /// no name.
    /// </summary>
    invite = 1,// 点击 invite friend goto sendgift
    send = 2,//send gift
    receive = 3,//collect all
    GCM = 4,
    LevelUP = 5,// 点击 根据奖励不同显示充值道具调转等
    Race = 6,// 点击 系统会跳转
    FriendRequest = 7,//从推送进行send gift
    dailybonus = 8,///4种主题背景下的每日奖励
    FbShare = 9,//进行facebook分享 增加盗具
    PackAge = 10,//礼包
    Coins = 11,//给盗具返回的金币
    Diam = 12,//给盗具返回的钻石
    Wild = 13,//给盗具返回的wild
    Double = 14,//给盗具返回的双倍
}
/// <summary>
/// 给奖励来源数值类型
/// </summary>
public enum EM_BonusValueStyle
{
    /// <summary>
    /// Only 1 and 2 are defined, and 0 has no name.
    /// </summary>
    Bonus = 1,
    FreeSpin = 2,
}

// 包类型
public enum EM_BagItemType
{
	/// <summary>
	/// The numbers 1 to 4 have no gaps and there is no zero member.
	/// </summary>
	Coin = 1,
	Diam = 2,
	Wild = 3,
    Double = 4,
}
// 包主题类型
public enum EM_BagPanelType
{
    /// <summary>
    /// The numbers are implicit, NoFbBag 0 to HasFbHasFriendBag 2.
    /// </summary>
    NoFbBag = 0,//没填入fb信息
    HasFbNoFriendBag,//有fb登陆信息但是没有朋友通过facebook进来
    HasFbHasFriendBag,//有fb登陆信息也有朋友
}
// 主要用在发收礼物
public enum EM_FBInviteStyle
{
    FBInvite = 1,
}





//NetManager
public enum EM_PlatformType
{
    /// <summary>
    /// The numbers run 1 to 3, so a default value of 0 matches no platform.
    /// </summary>
    Google = 1,
    Amazon = 2,
    IOS = 3
}

public enum EM_NotEnoughType
{
    ShopAndActive = 1,
    OnlyActive = 2,
    OnlyShop = 3
}

public enum EM_IconBlockType
{
    /// <summary>
    /// None is 0, and each block's number matches its edge length, so Block3x3 is 3; the number 1
    /// has no member.
    /// </summary>
    None = 0,
    Block2x2 = 2,
    Block3x3 = 3
}

public enum EM_LockWildType
{
    /// <summary>
    /// None is 0, so an unset value is None.
    /// </summary>
    None = 0,
    NorWild = 1,
    LongWild = 2
}

public enum EM_MulitWildType
{
    /// <summary>
    /// Each member's number equals the digit in its name; 4 and 6 have no member.
    /// </summary>
    MulitWild_1 = 1,
    MulitWild_2 = 2,
    MulitWild_3 = 3,
    MulitWild_5 = 5,
    MulitWild_7 = 7
}
public enum EM_PropType
{

    /// <summary>
    /// The numbers start at 1001 rather than 0 or 1, so default(EM_PropType) has no name.
    /// </summary>
    PropWild = 1001,
    PropDoubleCoin = 1002
}
public enum EM_ErrType
{
    //通用错误
    MaintainNetWork = 1001, //维护中

    // CheckBet
    MontyNotEnought = 20001,
    /// <summary>
    /// The codes are grouped by range: the CheckBet heading covers 20001-20006 and the Check Ver
    /// heading covers 30001-30005, while 1001 and 50002 stand alone.
    /// </summary>
    GameIsNotComp = 20002,
    GameIsPlayed = 20003,
    LevelUnlock = 20004,
    FacebookUnlock = 20005,
    VipUnlock = 20006,

    // Check Ver
    DownLoadResErr = 30001,
    FreeSpaceNotEnough = 30002,
    accountErr = 30003,
    BonusErr = 30004,
    LevelBetErr = 30005,



    //bag 的错误类型
    HadGetReward = 50002,


    /// <summary>
    /// The last nine members use consecutive numbers from 99994 to 100002, so the sequence
    /// continues past 99999 into six digits.
    /// </summary>
    NetConnectAgain = 99994,//將網路請求廻圈至遊戲重新開啟 
    BagBonus = 99995,           //FreeCoins
    FBUserLike = 99996,         //Connect FaceBook
    FBInitTimeOut = 99997,      //FB連線失敗
    FBUserFirstLogin = 99998,   //FB註冊
    NetConnectLost = 99999,     //網路中斷
    FBInvite = 100000,          //FB邀請(推薦好友)
    StartGameBag = 100001,
    StartGameGcm = 100002
}
public enum EM_GameStartWin
{
    /// <summary>
    /// OnlyStart is 0, so it is also the default value.
    /// </summary>
    OnlyStart = 0,
    ThreeSelectOne = 1
}
// 消息框
public enum EM_GameBox
{
    AnimBox = 0,
}
// 结算框
public enum EM_GameEndWin
{
    OnlyEnd = 0
}

public enum EM_GlobalKey
{
    isCheckedVer = 0
}

public enum EM_ShareStyle
{
    Same5 = 0,
    LevelUp,
    WinRace
}
public enum EM_TipsStyle
{
    Notice = 0
}
public enum EM_TimeBarType
{
    /// <summary>
    /// Only Spin is numbered explicitly; FiveAKind is 2 and CollectIcon is 3.
    /// </summary>
    Spin = 1,
    FiveAKind,
    CollectIcon
}
public enum EM_EffectType
{
    none = 0,
    NorBtnEff = 1
}
public enum EM_RaceType
{
    /// <summary>
    /// There is no zero member, so a default EM_RaceType has no name.
    /// </summary>
    common = 1,
    red = 2
}
public enum EM_SpinBonusType
{
    SpinBonus_Coin = 1
}
