/*
 * Holds the state of one slot-machine session: the current mission, the bet multiplier and cost,
 * win bookkeeping lists, free-spin and feature flags, layout defaults and many resource-name
 * strings. F_InitSlots is the entry point. It clears flags, stores the mission, copies its
 * OpenRule into the line and rule counts and picks a bet through CountUseBet. It then parses the
 * icon list, sets the free-spin and mini-game start flags from the mission, computes the cost, and
 * runs the remaining setup calls in a fixed sequence. InitSlotsLine builds a 20-cell icon grid
 * that SortWinSlotsLine later fills, and the selection setters overwrite the mission's free-spin
 * counters.
 */
using System.Collections.Generic;
using System.Xml;

public partial class SlotsMachineDB : DataBase
{
	/// <summary>
	/// Mission being played, assigned by F_InitSlots. CountUseBet and the free-spin setters read it
	/// and also write its Free* counters, so it must be set before they run.
	/// </summary>
	public MissionDB.MissionInfo m_NowMission;
	public float StopSpinTime;
	/// <summary>
	/// Bet multiplier chosen by CountUseBet; costNeedUseInfo multiplies it by m_lineNum to get
	/// m_cost.
	/// </summary>
	public long m_selMult;
	public long m_selMultLast;
	/// <summary>
	/// F_InitSlots sets this and m_ruleNum to the same value, the mission's OpenRule.
	/// </summary>
	private int m_lineNum;
	private int m_ruleNum;
	private int m_ChangeWildIcon2;
	private int m_BigRankWildIcon;
	/// <summary>
	/// Total cost of a spin, m_lineNum × m_selMult; for example 20 lines at a multiplier of 50
	/// gives 1000.
	/// </summary>
	private long m_cost;
	private long m_lastWin;
	private int m_FreeEndAllNum;
	private long m_FreeEndWin;
	private int m_FreeNewNum;
	/// <summary>
	/// Free-spin and result flags; RestAllFalgValue clears many of them on each F_InitSlots.
	/// </summary>
	private bool m_InFreeSpin;
	private bool m_SpinInFreeSpin;
	private EM_RewardStyle m_SlotsResult;
	private bool m_Speconce;
	private bool m_IsNewFreeSpin;
	private bool m_IsNewFreeSpin2;
	private bool m_IsSellectFreeSpin;
	private bool m_IsStartFreeSpin;
	private bool m_IsEndFreeSpin;
	private bool m_IsEndFreeSpin2;
	private bool m_IsStartMiniGame;
	private bool m_IsMaxNumIconShow;
	private bool m_IsMoneyNotCanSpin;
	private bool m_IsChangeWild;
	private bool m_IsChangeWild2;
	private bool m_IsBigRankWild;
	private int m_IconColl;
	private int m_IconNowNum;
	private int m_IconFullNumOld;
	private int m_IconFullNum;
	private float m_IconBonus;
	private bool m_IfGetDiamond;
	private bool m_IfGetDiamondBonus;
	private bool m_IfGetDiamondBonus2;
	private bool m_IfGetMiniGame;
	private int m_WalletIcon;
	private bool m_IfReveal;
	private bool m_IfMiddleBigIconEvent;
	private bool m_IfMiddleBigIcon;
	private int m_FreeSpinAddNum;
	private bool m_IfFreeSpinAdd;
	private bool m_IfHotSymbol;
	private bool m_IfHotSymbolOnce;
	private int m_HotSymbolTime;
	private float m_HotSymbolBonusPer;
	private int m_HotSymbolIcon;
	private float m_HotSymbolBonus;
	private bool m_IfPositionBonusOnce;
	private long m_PositionBonusBonus;
	private float m_PositionBonusBonusOne;
	private bool m_IfCompassWild;
	private int m_CompassWildStartPos;
	private int m_CompassWildDir;
	private bool m_IfTurntableScattar;
	private bool m_IfTurntableFreeSpin;
	private int m_TurntableScattarResult;
	private bool m_IfNtoNWild;
	private bool m_IfOneJackPotCollect;
	private bool m_IfOneJackPotBonus;
	private int m_OneJackPotBonusType;
	private long m_OneJackPotBonusValue;
	private bool m_IfUseWild;
	private bool m_IfUseCoin;
	private bool m_IfWildProp;
	private int m_UseDoubleCoinResult;
	private bool m_IfStartAddProp;
	private bool m_IfGuidProp;
	private int m_AddPropType;
	private int m_AddPropValue;
	public int m_collectNum;
	public string[] m_collectPosIndexStr;
	public bool m_hasCollectSprite;
	public string[] ChWildPos67;
	public bool CanChWildJiabei;
	public string[] ChWildPos75;
	public string FreeSpinCopyPos;
	public string FreeSpinCopyIcon;
	public string[] WildCircle;
	public bool m_hasOnceJackPotCollect;
	private bool m_IfDropCollect;
	private bool m_IfCollectMissionBonus;
	private int m_IfFirstTop;
	private bool m_IfTopFreeSpin;
	private bool m_IfTopFiveOfAKind;
	private bool m_IfTopBigWin;
	private bool m_IfTopRace;
	private bool m_IfTopLevel;
	public bool m_BigWinShow;
	public float AllTopCollectNum;
	public float NowTopCollectNum;
	public int RewardTopCollectNum;
	public string[] TopCollectIconPos;
	public int StartRewardTopCollectNum;
	public long RewardCoins;
	public long OnlyRewardCoins;
	public bool HasTopCollect;
	public string[] TopCollectMinigame;
	public int FreeSpinMult;
	public int FreeSpinNum;
	public string[] CollectNum;
	public string[] CollectPos;
	public string[] CollectRemaining;
	public bool HasCollectWild;
	public string[] CollectRemainingOld;
	public string ChIconNum;
	public bool HasCollectIconJackPot;
	public string[] ChPos;
	private int m_TimeBarTime;
	private int m_TimeBarType;
	private int m_TimeBarGo;
	private int m_TimeBarAll;
	private int m_TimeBarBonusC;
	private int m_TimeBarBonusT;
	private int m_TimeBarBonusAll;
	private int m_DailyBarType;
	private int m_DailyBarGo;
	private int m_DailyBarAll;
	private long m_DailyBarBonusC;
	private long m_DailyBarBonusAll;
	public bool HighRollerOnce;
	private bool m_IsJackPot;
	private bool m_IsJackPotBonus;
	private bool m_IfJackPotMinBetStart;
	private float m_JackPotMinBet;
	private bool m_IsDragons;
	private float m_DragonsShowBonus;
	private float m_DragonsBonus;
	private int m_FreeBet;
	private int m_Multiply;
	private int m_MutliHighValue;
	private int m_SpinBonusNum;
	private int m_AutoSpinNum;
	private bool m_IfRespin;
	private int m_RespinAll;
	private bool m_SendCoinWithoutBuy;
	private bool m_MoneyNotEnough;
	private bool m_IfDoubleGame;
	private bool m_IfFreeSpinTurn;
	private int m_FreeSpinTurnTime;
	private long m_DoubleGameValue;
	private bool m_DoubleGameResult;
	private int m_DoubleGameResult2;
	private bool m_IfSpinOnce;
	private int m_Dragon1Num;
	private int m_Dragon2Num;
	private int m_Dragon3Num;
	private int m_Dragon4Num;
	private int m_JumpWildEffNum;
	private int m_FlyWildRankNum;
	private int m_OneJackPotType;
	private bool m_OneJackPotAnim;
	private int m_FreeSpinSelectType;
	private int m_FreeSpinSelectEffType;
	private int m_FreeSpinBigWild;
	private EM_SlotPanelType m_SlotPanel;
	public int CollectTitle;
	public int CollectEff;
	public int ChWildEff;
	public int JackPotEffNum;
	public int FreeSpinChangeTitle;
	public int FreeSpinPosX;
	public int FreeSpinPosY;
	public int CircleAnim;
	public int OnceJackPotBarOpen;
	public bool V_IsNeedCircleWild;
	private EM_IconBlockType m_BlockType;
	private int m_BlockIconIndex;
	private EM_BigAdminType m_BigIconAdminType;
	private int m_BigIconAdminIndex;
	private int m_BigIconAdminIndexType;
	private bool m_IsPlayCombMovie;
	public EM_LockWildType V_LockWildType;
	public int V_BoxAnimType;
	public bool V_StandWildLock;
	/// <summary>
	/// Per-spin win bookkeeping; RestAllFalgValue clears every one of these lists when a new
	/// mission is initialised.
	/// </summary>
	private List<int> m_winLine = new List<int>();
	private List<int> m_winPoint = new List<int>();
	private List<int> m_winNum = new List<int>();
	private List<string> m_winLineList = new List<string>();
	private List<string> m_winLineBonus = new List<string>();
	private List<int> m_speLine = new List<int>();
	private List<int> m_spePoint = new List<int>();
	private List<string> m_spePos = new List<string>();
	/// <summary>
	/// Icon grid indexed by cell. InitSlotsLine refills it with 20 zeros, and SortWinSlotsLine
	/// treats 0 as an unwritten cell.
	/// </summary>
	private List<int> m_slotsIcon = new List<int>();
	private List<string> m_RewardIconList = new List<string>();
	private List<int> m_BigIconStartIndex = new List<int>();
	private List<int> m_BigIconInRow = new List<int>();
	private List<int> m_ChangeWildIndex = new List<int>();
	private List<int> m_ChangeWildIndex2 = new List<int>();
	private List<int> m_ChangeWildRow = new List<int>();
	private List<int> m_BigRankWildIndex = new List<int>();
	public string M_RandomActivityType = string.Empty;
	public bool RandomActivityOnce = true;
	private XmlDocument m_xmlDoc = new XmlDocument();
	/// <summary>
	/// Icon ids parsed from the mission's comma-separated icon string, rebuilt from empty on each
	/// F_InitSlots.
	/// </summary>
	private List<int> m_iconStyle = new List<int>();
	public Dictionary<int, int> m_AddIconDList = new Dictionary<int, int>();
	private List<int> m_SlotsIconNumLow = new List<int>();
	private List<int> m_SlotsIconNumHigh = new List<int>();
	private List<string> m_AddIconOnce = new List<string>();
	private string m_addIconBgDown = string.Empty;
	private List<int> m_SellectFreeSpinIndex = new List<int>();
	private List<int> m_SellectFreeSpinBonus = new List<int>();
	private List<int> m_SellectFreeSpinNum = new List<int>();
	private List<int> m_RewardBoxAnim = new List<int>();
	private List<int> m_RewardIconAnim = new List<int>();
	private List<int> m_RewardIconAnimFather = new List<int>();
	private List<int> m_RewardLongIconAnim = new List<int>();
	private List<int> m_DiamondList = new List<int>();
	private string m_WalletIconBonus = string.Empty;
	private List<int> m_RevealList = new List<int>();
	private string m_RevealIconIndex = string.Empty;
	private List<string> m_MiddleBigIconList = new List<string>();
	private List<int> m_FreeSpinAddList = new List<int>();
	private List<int> m_HotSymbolPos = new List<int>();
	private List<int> m_PositionBonusPos = new List<int>();
	private List<string> m_ScattarExtraPos = new List<string>();
	private Dictionary<string, string> m_ScattarExtraNum = new Dictionary<string, string>();
	private List<int> m_CompassWildEndPos = new List<int>();
	private List<int> m_TurntableScattarList = new List<int>();
	private List<int> m_NtoNWildStartPos = new List<int>();
	private List<int> m_NtoNWildEndPos = new List<int>();
	private Dictionary<int, int> m_OneJackPotPos = new Dictionary<int, int>();
	public List<long> m_JackPotOld = new List<long>();
	/// <summary>
	/// Stays -1 until SetSellectFreeSpin or SetSellectBonusAndSpin stores the chosen index.
	/// </summary>
	private int m_SendFreeSpinSelect = -1;
	private List<int> m_UseWildResult = new List<int>();
	public int ChWildNum67 = 1;
	public int ChWildNum75 = 1;
	public List<string> FreeSpinCopyTo = new List<string>();
	private string m_DropName = string.Empty;
	private int m_RowCount = 5;
	private int m_IconInRowCount = 5;
	private int m_AllIconCount = 15;
	private List<int> m_IconEachRow = new List<int>();
	private List<int> m_AddIconEachRow = new List<int>();
	private int m_RowPexL = 184;
	private int m_RowPexW = 184;
	private long m_TinyWinTime = 1L;
	private long m_SmallWinTime = 2L;
	private long m_MidWinTime = 3L;
	private Dictionary<int, List<string>> m_Imgs = new Dictionary<int, List<string>>();
	public string m_MutilHigh = string.Empty;
	private List<int> m_FlyRankNum = new List<int>();
	private string m_DailyBarScr = string.Empty;
	public Dictionary<string, int> AlightIconPos = new Dictionary<string, int>();
	public Dictionary<int, string> JumpWildIconPos = new Dictionary<int, string>();
	public List<string> BigIconFlyPos = new List<string>();
	public List<string> ScatterSelectIcon = new List<string>();
	public List<string> GoldSelectIcon = new List<string>();
	private Dictionary<int, SlotsMachineDB.JackPotData> m_JackPotData = new Dictionary<int, SlotsMachineDB.JackPotData>();
	private List<int> m_JackPotPosData = new List<int>();
	private Dictionary<int, SlotsMachineDB.DragonsData> m_DragonsData = new Dictionary<int, SlotsMachineDB.DragonsData>();
	private List<int> m_DragonsPosList = new List<int>();
	private Dictionary<int, int> m_ChangeIconList = new Dictionary<int, int>();
	private int m_MutliWild = 1;
	private Dictionary<long, List<long>> m_SpinBonus = new Dictionary<long, List<long>>();
	/// <summary>
	/// Starts at -1 and is set back to -1 by InitSlotsLine, along with the other respin fields.
	/// </summary>
	private int m_RespinNum = -1;
	private Dictionary<int, List<int>> m_RespinAnim = new Dictionary<int, List<int>>();
	private List<int> m_FreeSpinTurnTimes = new List<int>();
	private List<int> m_FreeSpinTurnReSult = new List<int>();
	private List<int> m_DoubleGameOld = new List<int>();
	private bool oneBool = true;
	private bool twoBool = true;
	private bool threeBool = true;
	private bool fourBool = true;
	private bool fiveBool = true;
	private Dictionary<int, SlotsMachineDB.LongIcon> m_CanShowLongIcon = new Dictionary<int, SlotsMachineDB.LongIcon>();
	private SlotsMachineDB.ChangeWild m_ChangeWildInfo = new SlotsMachineDB.ChangeWild();
	private SlotsMachineDB.CombBlock m_CombAnimInfo = new SlotsMachineDB.CombBlock();
	private Dictionary<int, string> m_BigIconAdminInfo = new Dictionary<int, string>();
	private List<int> m_BigIconAdminInfoKeys = new List<int>();
	private List<int> m_BigIconAdminIndexKeys = new List<int>();
	private string m_BigIconAdminEffType = string.Empty;
	private SlotsMachineDB.ChangeWild m_ChangeWildInfo2 = new SlotsMachineDB.ChangeWild();
	private string m_DiamondBarName = string.Empty;
	private string m_DiamondPointName = string.Empty;
	private string m_DiamondBonusName = string.Empty;
	private string m_TurntableType = string.Empty;
	private string m_WildScattar = string.Empty;
	private string m_AlightName = string.Empty;
	private string m_AlightEffNum = "0";
	private string m_BigIconFlyName = string.Empty;
	private string m_BigIconFlyEffNum = "0";
	private string m_JumpWild = string.Empty;
	private string m_Respin = string.Empty;
	private string m_RespinLab = string.Empty;
	private string m_JackPotBarName = string.Empty;
	private string m_AllJackPotNmae = string.Empty;
	private string m_AllJackPotBonusType = string.Empty;
	private string m_TimeBarPlay = string.Empty;
	private string m_ALLTopCollectName = string.Empty;
	private string m_OneJackPotName = string.Empty;
	private List<int> m_DoubleJackPotIconList = new List<int>();
	/// <summary>
	/// -1 means nothing is selected; RestAllFalgValue restores it to -1.
	/// </summary>
	private int m_SelectedDoubleJackPot = -1;
	private string m_DragonsBarName = string.Empty;
	private string m_DragonsAnimName = string.Empty;
	private string m_FreeSpinTurn = string.Empty;
	private string m_HotSymbol = string.Empty;
	private string m_PositionBonus = string.Empty;
	private string m_CompassWild = string.Empty;
	private string m_CompassWildNorth = string.Empty;
	private string m_NtoNWild = string.Empty;
	private string m_LineMultipe = string.Empty;
	private string m_pandaSpcType = string.Empty;
	private string m_FreeSpinChangeWild = string.Empty;
	private string m_New256 = string.Empty;
	private string m_Reveal = string.Empty;
	private string m_MiddleBigIcon = string.Empty;
	private List<string> m_MiddleBigIconAnimList = new List<string>();
	private string m_WildAnim = string.Empty;
	private string m_NoBonus = string.Empty;
	private string m_NewWildAnim = string.Empty;
	private int m_BeforeBigWinEff = -1;
	private string m_LockWildSound = string.Empty;
	private string m_BgTitle = string.Empty;
	private string m_BgTitleList = string.Empty;
	private string m_FreeSpinWildSound = string.Empty;
	private string m_HighIcon = string.Empty;
	private string m_HighIcon6 = string.Empty;
	private string m_BigAnim = string.Empty;
	private string m_LongAnimNew = string.Empty;
	private string m_LongAnimNew256 = string.Empty;
	private List<string> m_SlotIcon = new List<string>();
	private string m_BGAndSpinMusic = string.Empty;
	private List<string> m_MultiWild = new List<string>();
	private SlotsMachineDB.PlayTable m_PlayerTable = new SlotsMachineDB.PlayTable();
	private List<int> m_OldRandIcon = new List<int>();
	public float V_SpecShowTransparent = 1f;
	private string m_ShowSpecImgName = string.Empty;
	private int m_BigIconVideo = 2;
	public string V_CombMovie = string.Empty;
	public string V_CombMovieRim = string.Empty;
	public string V_AudioMovie = string.Empty;
	public string V_SlotsBackMovie = string.Empty;
	public List<int> V_LockWildIndex = new List<int>();
	public List<int> V_LockWildSoundList = new List<int>();
	public List<int> V_LockIconIndex = new List<int>();
	public List<int> V_LockIconSoundList = new List<int>();
	public string V_FreeNotLongIcon = string.Empty;
	public string V_NoWin = string.Empty;
	public string V_SpinBonus = string.Empty;
	public string V_SpinBonus2 = string.Empty;
	public string V_SpinBonusMain = string.Empty;
	public string V_SpinBonusAnim = string.Empty;
	public string V_SpinBonusBtn = string.Empty;
	public string V_FreeSpinStartBg = string.Empty;
	public string V_FreeSpinStartPosNum = string.Empty;
	public string V_FreeSpinStartPosButton = string.Empty;
	public string V_FreeSpinStartPosLab = string.Empty;
	public string V_FreeSpinEndBg = string.Empty;
	public string V_FreeSpinEndPosNum = string.Empty;
	public string V_FreeSpinEndPosCoin = string.Empty;
	public string V_FreeSpinEndPosButton = string.Empty;
	public string V_FreeSpinRetrigger = string.Empty;
	public string V_FreeSpinRetriggerNum = string.Empty;
	public string V_EnterSound = string.Empty;
	public string V_MiniGameType = string.Empty;
	public string V_Mulitiply = string.Empty;
	public string V_Clone = string.Empty;
	public string V_BoxAnimTypeNew = string.Empty;
	public string V_BGSound = string.Empty;
	public string V_BGFreeSound = string.Empty;
	public string V_FreeSpinResName = string.Empty;
	public string V_FreeSpinIconName = string.Empty;
	public string V_ScattarExtra = string.Empty;
	public string V_FreeSpinResNameEff = string.Empty;
	public string V_FreeSpinResNameEffOnce = string.Empty;
	public string V_FreeSpinResNameEffOnceOld = string.Empty;
	public string V_MiniGameNameEffOnce = string.Empty;
	public string V_LongIconAniName = string.Empty;
	public string V_LongIconFreeSpinAniName = string.Empty;
	public string V_LoneIconIcon = string.Empty;
	public string V_StandWildPos = string.Empty;
	public string V_ZeroResName = string.Empty;
	public string V_OneResName = string.Empty;
	public string V_TwoResName = string.Empty;
	public string V_LoopResName = string.Empty;
	public string V_ZeroResName1 = string.Empty;
	public string V_OneResName1 = string.Empty;
	public string V_TwoResName1 = string.Empty;
	public string V_LoopResName1 = string.Empty;
	public List<int> V_StandWildIconIndex = new List<int>();
	public string V_StartStandWildPos = string.Empty;
	public int V_StandWildRate = 1;
	public string V_FreeSpinAniPos = string.Empty;
	public string V_SpeedUpAnimName = string.Empty;
	public string V_SpeedUpSoundName = string.Empty;
	public string V_SpeedFiveSoundName = string.Empty;
	public string V_FirstSpeedUpAnimName = string.Empty;
	public string V_FirstSpeedUpAnimName2 = string.Empty;
	public string V_FirstSpeedUpAnimNameNew = string.Empty;
	public string V_SpeedScattarNum = "0";
	public string V_NoBonusSpeed = string.Empty;
	public string V_SpeedUpType = string.Empty;
	public string V_BigRankWild = string.Empty;
	private List<string> m_HighIconX = new List<string>();

	/// <summary>
	/// Read-only view of m_NowMission. CountUseBet reaches it through
	/// m_ControlMgr.m_DBMgr.m_slotsDB rather than through this.
	/// </summary>
	public MissionDB.MissionInfo V_NowMission
	{
		get
		{
			return this.m_NowMission;
		}
	}

	/// <summary>
	/// Empty overrides of the DataBase hooks. The slot state here is prepared by F_InitSlots when a
	/// mission is opened.
	/// </summary>
	public override void F_InitData()
	{
	}

	protected override void CheckAllDataReal()
	{
	}

	public override void F_GetGameDataFromServer()
	{
	}

	public override void F_ReSetData()
	{
	}

	/// <summary>
	/// Prepares the machine for Mission. The order matters: flags are cleared first, then the
	/// mission is stored so that CountUseBet and costNeedUseInfo can read it, and only then do the
	/// grid and config steps run.
	/// </summary>
	public void F_InitSlots(MissionDB.MissionInfo Mission)
	{
		Debuger.Log("F_InitSlots:" + Mission.name);
		// Clearing first means the free-spin and mini-game flags set below come from the new
		// mission only, not from one played earlier.
		this.RestAllFalgValue();
		this.m_NowMission = Mission;
		// One chained assignment gives both counts the mission's OpenRule value, so the line count
		// used for cost equals the rule id.
		this.m_lineNum = (this.m_ruleNum = Mission.OpenRule);
		// Must follow the assignment of m_NowMission, because every branch of CountUseBet reads
		// the mission.
		this.CountUseBet();
		this.m_iconStyle.Clear();
		// For example "1,4,7" yields 1, 4 and 7. Any entry that is not an integer, including an
		// empty icon string, makes int.Parse throw and stops initialisation.
		string[] array = this.m_NowMission.icon.Split(new char[]
		{
			','
		});
		for (int i = 0; i < array.Length; i++)
		{
			this.m_iconStyle.Add(int.Parse(array[i]));
		}
		// A positive FreeTime means a free-spin run is still pending for this mission, so the
		// machine starts in free-spin mode.
		if (this.m_NowMission.FreeTime > 0)
		{
			this.m_IsStartFreeSpin = true;
		}
		else
		{
			this.m_IsStartFreeSpin = false;
		}
		// Any nonzero MiniGame value marks the mini-game as active at start.
		if (this.m_NowMission.MiniGame != 0)
		{
			this.m_IsStartMiniGame = true;
		}
		else
		{
			this.m_IsStartMiniGame = false;
		}
		// Runs after CountUseBet and the line count are set, so the cost uses the new bet and
		// broadcasts slotsInfoChange.
		this.costNeedUseInfo();
		// Resets the 20-cell grid and the respin and dragons state before the later setup steps
		// fill them.
		this.InitSlotsLine();
		this.ResetRewardLine();
		this.ReadSlotsConfig();
		this.initAllRow();
		this.stuffSlotsIcon2();
		this.ReadPlayTableConfig();
	}

	/// <summary>
	/// Recomputes m_cost from the current line count and multiplier, then sends slotsInfoChange
	/// with null arguments so listeners can refresh. It is public, so it can be called again
	/// whenever m_selMult changes.
	/// </summary>
	public void costNeedUseInfo()
	{
		// The cast widens the int line count to long before multiplying, so the product is
		// computed in 64 bits.
		this.m_cost = (long)this.m_lineNum * this.m_selMult;
		this.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.slotsInfoChange, null, null);
	}

	/// <summary>
	/// Returns the flags, win lists, lock state and top-event markers to their idle values.
	/// m_IsStartFreeSpin and m_IsStartMiniGame are set again by F_InitSlots right after this call.
	/// </summary>
	private void RestAllFalgValue()
	{
		this.m_IfUseWild = false;
		this.m_IfUseCoin = false;
		this.m_IsStartFreeSpin = false;
		this.m_IsEndFreeSpin = false;
		this.m_IsEndFreeSpin2 = false;
		this.m_IsStartMiniGame = false;
		this.m_IsMaxNumIconShow = false;
		this.m_SlotsResult = EM_RewardStyle.noReward;
		this.m_Speconce = false;
		this.m_lastWin = 0L;
		this.m_FreeEndAllNum = 0;
		this.m_FreeEndWin = 0L;
		this.m_winLine.Clear();
		this.m_winPoint.Clear();
		this.m_winNum.Clear();
		this.m_winLineList.Clear();
		this.m_winLineBonus.Clear();
		this.m_speLine.Clear();
		this.m_spePoint.Clear();
		this.m_spePos.Clear();
		// Clears lock wild and lock icon state so that locks from a previous mission do not carry
		// over.
		this.CleanAllLockWild();
		this.CleanAllLockIcon();
		this.V_StartStandWildPos = string.Empty;
		this.V_StandWildRate = 1;
		if (this.m_SelectedDoubleJackPot != -1)
		{
			this.m_SelectedDoubleJackPot = -1;
		}
		this.m_IfTopFreeSpin = false;
		this.m_IfTopFiveOfAKind = false;
		this.m_IfTopBigWin = false;
		this.m_IfTopRace = false;
		this.m_IfTopLevel = false;
	}

	/// <summary>
	/// Picks m_selMult. Special mission types (isNew 4 or 6), a pending free-spin run or either
	/// respin flag reuse LastUseBet. Otherwise, a mission with a NewBet string and a nonzero
	/// LastUseBet2 uses LastUseBet2. Failing that, a saved positive setting is used unless it
	/// exceeds the level's maximum usable bet, in which case LastUseBet is used. Every branch
	/// except the LastUseBet2 one also pushes the result to LvDB.F_SetPlayUseBet.
	/// </summary>
	public void CountUseBet()
	{
		if (this.m_NowMission.isNew == 4 || this.m_NowMission.isNew == 6 || this.m_NowMission.FreeTime > 0 || this.m_NowMission.IfRespin || this.m_NowMission.m_IfNewRespin)
		{
			this.m_selMult = this.m_NowMission.LastUseBet;
			this.m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayUseBet(this.m_selMult);
		}
		else if (this.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.NewBet != string.Empty && this.m_NowMission.LastUseBet2 != 0L)
		{
			this.m_selMult = this.m_NowMission.LastUseBet2;
		}
		else
		{
			float num = this.m_ControlMgr.m_DBMgr.m_SettingDB.F_GetMissionUseBet(0);
			// A setting of zero or below means no bet was saved, and it falls through to
			// LastUseBet.
			if (num > 0f)
			{
				// For example, with a saved 2500 and a maximum of 2000 the mission's LastUseBet is
				// used instead of 2500.
				if (num > this.m_ControlMgr.m_DBMgr.m_LvDB.F_GetCanUseMaxBet())
				{
					this.m_selMult = this.m_NowMission.LastUseBet;
					this.m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayUseBet(this.m_selMult);
				}
				else
				{
					// The cast drops any fraction, so a saved 1500.7 becomes 1500.
					this.m_selMult = (long)num;
					this.m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayUseBet(this.m_selMult);
				}
			}
			else
			{
				this.m_selMult = this.m_NowMission.LastUseBet;
				this.m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayUseBet(this.m_selMult);
			}
		}
	}

	/// <summary>
	/// FreeSpinNum is an index into the mission's m_SellectFreeSpinNumOne, not a spin count. The
	/// chosen entry is written to both FreeAll and FreeTime, and the free-spin win total is zeroed.
	/// An index outside that list throws.
	/// </summary>
	public void SetSellectFreeSpin(int FreeSpinNum)
	{
		this.m_SendFreeSpinSelect = FreeSpinNum;
		this.m_IsStartFreeSpin = true;
		this.m_NowMission.FreeAll = this.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_SellectFreeSpinNumOne[FreeSpinNum];
		this.m_NowMission.FreeTime = this.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_SellectFreeSpinNumOne[FreeSpinNum];
		this.m_NowMission.FreeBonusAll = 0L;
	}

	/// <summary>
	/// Unlike the selection setters, this takes the spin count directly and does not set
	/// m_IsStartFreeSpin or m_SendFreeSpinSelect.
	/// </summary>
	public void SetTurnTableFreeSpin(int FreeSpinNum)
	{
		this.m_NowMission.FreeAll = FreeSpinNum;
		this.m_NowMission.FreeTime = FreeSpinNum;
		this.m_NowMission.FreeBonusAll = 0L;
	}

	/// <summary>
	/// Sets the same fields as SetSellectFreeSpin, with FreeSpinNum used as the index into
	/// m_SellectFreeSpinNumOne.
	/// </summary>
	public void SetSellectBonusAndSpin(int FreeBonusALLNum, int FreeSpinNum)
	{
		this.m_SendFreeSpinSelect = FreeSpinNum;
		this.m_IsStartFreeSpin = true;
		this.m_NowMission.FreeAll = this.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_SellectFreeSpinNumOne[FreeSpinNum];
		this.m_NowMission.FreeTime = this.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_SellectFreeSpinNumOne[FreeSpinNum];
		this.m_NowMission.FreeBonusAll = 0L;
	}

	public void IAllJackPotValue()
	{
	}

	/// <summary>
	/// Writes a winning pattern into m_slotsIcon. The rule string lists grid cell indices and
	/// WinInfo lists icon ids in the same order. An empty cell takes the icon, a cell already
	/// holding the same icon is left alone, and a cell holding a different icon becomes 11. For
	/// example, rule "0,5,10" with WinInfo "3,3,7" fills cells 0, 5 and 10; a later pattern putting
	/// 4 on cell 5 turns it into 11.
	/// </summary>
	private void SortWinSlotsLine(int RuleId, string WinInfo)
	{
		string ruleInfoById = this.m_ControlMgr.m_DBMgr.m_RuleConfig.F_GetRuleInfoById(RuleId);
		string[] array = ruleInfoById.Split(new char[]
		{
			','
		});
		List<string> list = new List<string>(array);
		string[] array2 = WinInfo.Split(new char[]
		{
			','
		});
		List<string> list2 = new List<string>(array2);
		int index = 0;
		int num = 0;
		// The loop runs over WinInfo's entries, so the rule must have at least as many entries,
		// and each index must fall inside the 20-cell grid.
		for (int i = 0; i < list2.Count; i++)
		{
			index = int.Parse(list[i]);
			num = int.Parse(list2[i]);
			// Zero marks a cell no pattern has written yet, which is why InitSlotsLine seeds the
			// grid with zeros.
			if (this.m_slotsIcon[index] == 0)
			{
				this.m_slotsIcon[index] = num;
			}
			else if (this.m_slotsIcon[index] != num)
			{
				this.m_slotsIcon[index] = 11;
			}
		}
	}

	/// <summary>
	/// Clears the running win totals, rebuilds m_slotsIcon as 20 zeros and resets the respin and
	/// dragons state. F_InitSlots calls it before SortWinSlotsLine can be used.
	/// </summary>
	private void InitSlotsLine()
	{
		this.m_Speconce = false;
		this.m_FreeEndAllNum = 0;
		this.m_FreeEndWin = 0L;
		this.m_lastWin = 0L;
		this.m_slotsIcon.Clear();
		// Twenty cells are created; SortWinSlotsLine indexes into this list and will fail on any
		// cell beyond it.
		for (int i = 0; i < 20; i++)
		{
			this.m_slotsIcon.Add(0);
		}
		this.V_LockWildSoundList.Clear();
		this.m_IfRespin = false;
		// -1 matches the field's initial value, so each mission starts with the same respin state.
		this.m_RespinNum = -1;
		this.m_RespinAll = 0;
		this.m_RespinAnim.Clear();
		this.m_SendCoinWithoutBuy = false;
		this.m_DragonsData.Clear();
		this.m_IsDragons = false;
		this.m_DragonsPosList.Clear();
		this.m_DragonsBonus = 0f;
		this.m_DragonsShowBonus = 0f;
	}
}
