/*
 * Keeps the per-spin results and per-machine feature settings of the slots data object, and
 * rewrites the flat grid of symbol ids when a long multi-cell symbol lands. ResetRewardLine clears
 * the spin results and ResetSpecRuleVal clears the feature settings. CheckLongIcon2 walks the grid
 * row by row and finds the first long-symbol id in each row. It records where that symbol's image
 * ends and overwrites the row's cells with the symbol's part ids. Most other members are getters
 * over private fields, and some boolean and enum getters clear their flag when read. CheckLockWild
 * and CheckLockIcon replace the locked-position lists from a comma-separated string and note which
 * new positions need a sound.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public partial class SlotsMachineDB:DataBase
{
   /// <summary>
   /// Plain field holder with no behavior of its own.
   /// </summary>
   public class JackPotData{
		public float JackPotValue;
		public int JackPotGo;
		public int JackPotAll;
		public float JackPotBonus;
	}
	
	
	/// <summary>
	/// Plain field holder with no behavior of its own.
	/// </summary>
	public class DragonsData
	{
		public int DragonsIndex;
		public int DragonsGo;
		public int DragonsAll;
		public float DragonsBet;
	}
	
	/// <summary>
	/// Names for the table's side, end and background parts. ResetSpecRuleVal empties every field
	/// of the single instance returned by V_PlayerTable.
	/// </summary>
	public class PlayTable
	{
		public string Left;
		public string Right;
		public string End;
		public string BG;
		public string BackGround;
	}
	
	/// <summary>
	/// Settings for one long symbol. These are kept in m_CanShowLongIcon, keyed by symbol id, and
	/// exposed through V_LongIconConfig.
	/// </summary>
	public class LongIcon
	{
		public int id;
		/// <summary>
		/// Part ids of the long symbol. ChangeResultForBigIcon2 parses them with int.Parse, so each
		/// must be an integer string. F_IsNeedChangeForBigIcon returns show[0] for the cell at the
		/// stored end index and higher entries for cells before it.
		/// </summary>
		public List<string> show;
		public string active = "";
		public string freeSpinAct = "";
		public string icon = "";
	}
	
	/// <summary>
	/// Settings used by both m_ChangeWildInfo and m_ChangeWildInfo2. ResetSpecRuleVal resets only
	/// some fields, and CollectEffNum, FristCollectEffNum and the two int fields keep their values.
	/// </summary>
	public class ChangeWild
	{
		public string CollectEffNum;
		public string FristCollectEffNum;
		public int id;
		public string active;
		public string shoot;
		public string shootOffset;
		public string Play;
		public string shootBoom;
		public string shootThree;
		public string WonderlandSpc;
		public string FreeSpinWild;
		/// <summary>
		/// -1 is the starting value until configuration assigns something else.
		/// </summary>
		public int ChangeWildEff = -1;
		public int ChangeWildFree = -1;
	}
	
	public class CombBlock
	{
		public string Same2x2 = "";
		public string Same3x3 = "";
	}
	
	public class BigIconAdmin
	{
		public string BigIconAdmin3x3 = "";
	}
	
	#region for game special logic
	/// <summary>
	/// Returns every per-spin result field to its empty state: lists cleared, flags false, counters
	/// zero, collect arrays null.
	/// </summary>
	private void ResetRewardLine ()
	{
		// The first call fills the list with 15 "-1" entries. Later calls overwrite by index, so a
		// list that is not empty must already hold at least 15 entries or the assignment throws.
		if (m_RewardIconList.Count == 0) {
			for (int i =0; i<15; i++) {
				m_RewardIconList.Add ("-1");
			}		
		} else {
			for (int i =0; i<15; i++) {
				m_RewardIconList [i] = "-1";
			}
		}
		
		// One entry per row. CheckLongIcon2 only writes rows that contain a long symbol, so every
		// other row keeps the -1 set here.
		if (m_BigIconStartIndex.Count == 0) {
			for (int i =0; i<5; i++) {		
				m_BigIconStartIndex.Add (-1);
			}
		} else {
			for (int i =0; i<5; i++) {		
				m_BigIconStartIndex [i] = -1;
			}

		}
		// -1 in m_BigIconInRow makes F_IsNeedChangeForBigIcon return "-1" for every cell in that
		// row.
		if (m_BigIconInRow.Count == 0) {
			for (int i =0; i<5; i++) {		
				m_BigIconInRow.Add (-1);
			}
			
		} else {
			for (int i =0; i<5; i++) {		
				m_BigIconInRow [i] = -1;
			}
			
		}
		m_IsEndFreeSpin = false;
		m_IsEndFreeSpin2 = false;
		m_ChangeWildIndex.Clear ();
		GoldSelectIcon.Clear ();
		ScatterSelectIcon.Clear ();
		m_ChangeWildIndex2.Clear ();
		m_ChangeWildIcon2 = 0;
		m_ChangeWildRow.Clear ();
		
		m_BigRankWildIndex.Clear ();
		m_BigRankWildIcon =0;
		
		V_StandWildIconIndex.Clear ();
		V_StartStandWildPos = "";
		V_StandWildRate =1;
		
		m_RewardBoxAnim.Clear ();
		m_RewardIconAnim.Clear ();
		m_RewardIconAnimFather.Clear ();
		m_RewardLongIconAnim.Clear ();
		m_ChangeIconList.Clear ();
		
		m_IfGetDiamond = false;
		m_IfGetDiamondBonus = false;
		m_IfGetDiamondBonus2 = false;
		m_IfGetMiniGame = false;
		m_FreeBet =0;
		m_Multiply =0;
		
		m_RevealList.Clear ();
		
		m_RevealIconIndex="";
		m_IfReveal = false;
		m_IfHotSymbolOnce = false;
		m_IfCompassWild = false;
		m_IfNtoNWild = false;
		
		m_IfDropCollect  = false;
		m_DropName ="";
		m_IfCollectMissionBonus = false;
		// These are set to null, not emptied, so readers must handle null until the next spin
		// fills them.
		CollectNum =null;
		CollectPos = null;
		CollectRemaining =null;
		HasCollectWild = false;
		CollectRemainingOld=null;
		ChIconNum = null;
		HasCollectIconJackPot=false;
		ChPos = null;
		m_IfTurntableScattar = false;
		m_IsChangeWild2 = false;
		m_ScattarExtraPos.Clear ();
		m_IsBigRankWild = false;
        AlightIconPos.Clear();
        JumpWildIconPos.Clear();
        BigIconFlyPos.Clear();

		StopSpinTime = 0;
		m_FlyRankNum.Clear ();
		
		AllTopCollectNum  = 0;
		NowTopCollectNum  =0;
		RewardTopCollectNum = 0;
		TopCollectIconPos =null;
		StartRewardTopCollectNum = 0;
		
		RewardCoins =0;
		OnlyRewardCoins =0;

		HasTopCollect =false;
		TopCollectMinigame = null;
		
		FreeSpinMult =0;
		FreeSpinNum = 0;
		m_IsChangeWild = false;
		V_IsNeedCircleWild = false;
		FreeSpinCopyPos = null;
		m_IfTurntableFreeSpin =false;
		m_TurntableScattarResult = 0;
		m_TurntableScattarList.Clear ();
		m_IfPositionBonusOnce= false;
		
		m_IfOneJackPotCollect = false;
		m_OneJackPotPos.Clear ();
		
		m_IfOneJackPotBonus = false;
		m_OneJackPotBonusType =0;
		m_OneJackPotBonusValue = 0;
		
		m_MiddleBigIconList.Clear ();
		m_IfMiddleBigIconEvent =false;
		m_IfMiddleBigIcon = false;
		
		m_FreeSpinAddList.Clear ();
		m_FreeSpinAddNum =0;
		m_IfFreeSpinAdd =false;
		
		m_IsNewFreeSpin = false;
		// Unlike the flags around it, this one is reset to true.
		m_IsNewFreeSpin2 = true; 
		
		// Clears the mission's jackpot totals in place. m_NowMission and its AllJackPotDia must
		// already exist.
		m_NowMission.AllJackPotType = 0;
		m_NowMission.AllJackPotBonus =0;
		m_NowMission.AllJackPotDia.Clear ();
		
		m_JackPotOld.Clear ();
		
		m_TimeBarTime = 0;
		m_TimeBarType =0;
		m_TimeBarGo =0;
		m_TimeBarBonusC = 0;
		m_TimeBarBonusT =0;
		m_TimeBarBonusAll = 0;
		
		m_IfDoubleGame = false;

		m_IfFreeSpinTurn = false;
	}
	
	
	
	/// <summary>
	/// Empties the per-machine feature settings: names become empty strings, lists are cleared, and
	/// a few values get the defaults below.
	/// </summary>
	private void ResetSpecRuleVal ()
	{
		V_FreeSpinResNameEffOnce = "";
		V_FreeSpinResNameEffOnceOld = "";
		V_ScattarExtra = "";
		V_MiniGameNameEffOnce = "";
		
		// The fields are cleared on the existing object instead of replacing it, so a reference
		// already taken from V_PlayerTable sees the cleared values.
		m_PlayerTable.BackGround = string.Empty;		
		m_PlayerTable.BG = string.Empty;		
		m_PlayerTable.End = string.Empty;		
		m_PlayerTable.Left = string.Empty;
		m_PlayerTable.Right = string.Empty;
		
		m_CanShowLongIcon.Clear ();
		
		// Only id is reset on this instance. Its strings stay as they were, unlike
		// m_ChangeWildInfo below.
		m_ChangeWildInfo2.id  =0;
		
		V_BigRankWild = "";

		m_ChangeWildInfo.id = 0;
		m_ChangeWildInfo.active = string.Empty;		
		m_ChangeWildInfo.shoot = string.Empty;		
		m_ChangeWildInfo.shootOffset = string.Empty;
		m_ChangeWildInfo.shootBoom = string.Empty;
		m_ChangeWildInfo.shootThree = string.Empty;
		m_ChangeWildInfo.WonderlandSpc = string.Empty;
		m_ChangeWildInfo.FreeSpinWild = string.Empty;
		m_ChangeWildInfo.Play = "";
		
		m_NoBonus ="";
		m_NewWildAnim ="";
		// -1 here, and -1 for m_SelectedDoubleJackPot below, are the reset values instead of zero.
		m_BeforeBigWinEff=-1;
		m_LockWildSound  = "";
		m_FreeSpinBigWild =0;
		m_BgTitle  ="";
		m_BgTitleList = "";
		m_FreeSpinWildSound ="";
		
		m_HighIcon  ="";
		m_HighIcon6 ="";
		m_BigAnim ="";
		m_LongAnimNew  ="";
		m_SlotsIconNumLow.Clear ();
		m_SlotsIconNumHigh.Clear ();
		m_addIconBgDown = "";
		// ThreeToFive is the panel layout used until configuration sets another.
		m_SlotPanel= EM_SlotPanelType.ThreeToFive;
		m_SlotIcon.Clear ();
		m_BGAndSpinMusic ="";
		m_MultiWild.Clear ();
		m_MutilHigh ="";
		
		m_DiamondBarName ="";
		m_TurntableType ="";
		m_WildScattar = "";
		m_Respin ="";
		m_RespinLab = "";
		m_JackPotBarName  ="";
		m_AllJackPotNmae = "";
		m_AllJackPotBonusType ="";
		m_OneJackPotName = "";
		m_OneJackPotType =0;
		m_OneJackPotAnim =false;
		m_TimeBarPlay = "";
		
		m_DoubleJackPotIconList.Clear ();
		m_SelectedDoubleJackPot = -1;
		
		
		m_DragonsBarName = "";
		m_DragonsAnimName = "";

		m_FreeSpinTurn ="";
		m_HotSymbol = "";
		m_PositionBonus ="";		
		m_New256 = "";
		m_Reveal ="";
		m_CompassWild ="";
		m_CompassWildNorth = "";
		m_NtoNWild ="";
		m_LineMultipe ="";
		m_FreeSpinSelectType =0;
		m_FreeSpinSelectEffType =0;
		m_FreeSpinChangeWild ="";
		m_pandaSpcType ="";

		m_MiddleBigIcon = "";
		m_MiddleBigIconAnimList.Clear ();
		
		m_WildAnim = "";
		
		m_DiamondPointName = "";
		m_DiamondBonusName = "";
		V_SpecShowImg = "";
		
		m_CombAnimInfo.Same2x2 = "";
		m_CombAnimInfo.Same3x3 = "";
		m_BigIconAdminInfoKeys.Clear ();
		
		m_BigIconAdminIndexKeys.Clear ();
		m_BigIconAdminEffType = "";
		
		V_CombMovie = "";
		V_CombMovieRim = "";
		V_AudioMovie = "";
		V_SlotsBackMovie = "";
		V_LockWildType = EM_LockWildType.None;
		V_BGSound = "";
		V_BGFreeSound = "";
		V_LoneIconIcon = "";
		V_LongIconAniName = "";
		V_LongIconFreeSpinAniName = "";
		V_NoWin = "";
		V_FreeNotLongIcon = "";
		
		V_SpinBonus ="";
		V_SpinBonus2 = "";
		V_SpinBonusMain = "";
		V_SpinBonusAnim ="";
		V_SpinBonusBtn = "";
		
		V_EnterSound ="";
		V_MiniGameType ="";
		V_Mulitiply ="";
		V_Clone ="";
		V_BoxAnimType =0;
		V_BoxAnimTypeNew = "";
		V_SpeedUpAnimName ="";
		V_SpeedUpSoundName ="";
		V_SpeedFiveSoundName ="";
		// Reset to the text "0", not empty, unlike the other speed-up names.
		V_SpeedScattarNum ="0";
		V_SpeedUpType ="";
		V_FirstSpeedUpAnimName ="";
		V_FirstSpeedUpAnimName2 ="";
		V_FirstSpeedUpAnimNameNew = "";

		V_NoBonusSpeed ="";

		V_FreeSpinStartBg ="";		
		V_FreeSpinStartPosNum ="";
		V_FreeSpinStartPosButton ="";
		V_FreeSpinStartPosLab="";		
		V_FreeSpinEndBg ="";		
		V_FreeSpinEndPosNum ="";
		V_FreeSpinEndPosCoin ="";
		V_FreeSpinEndPosButton ="";
		V_FreeSpinRetrigger ="";
		V_FreeSpinRetriggerNum ="";
		
	}
	//check is long icon
	private void CheckLongIcon2(){
		// Offset of the current row's first cell in the flat m_slotsIcon array. The rows lie one
		// after another, so row i starts at the sum of m_IconEachRow for the rows before it.
		int RowStart = 0;
		int JudgeResult = -1;
		// Only the first long-symbol id found in each row is handled, and its cells are rewritten
		// before moving to the next row.
		for(int i =0;i<m_RowCount;i++){	
		    JudgeResult = IsExitsBigIconInRow2(i,RowStart);

			if(JudgeResult>-1)
				ChangeResultForBigIcon2(i,JudgeResult,RowStart);

			// Example: with three cells per row, rows start at 0, 3, 6 and so on.
			RowStart += m_IconEachRow[i];
		}
	}
	
	/// <summary>
	/// Counts the cells in the row that hold BigIcon and encodes where the long image ends. If the
	/// row's first cell holds BigIcon, the result is matches-1 (0 to n-1). Otherwise it is
	/// 2n-matches (n+1 to 2n-1). With no match the result is -1. Here n is the row's cell count.
	/// The result is stored in m_BigIconStartIndex and the symbol in m_BigIconInRow.
	/// </summary>
	private int LongIconStartIndex2(int row,int BigIcon,int startIndex){
		int result=-1;
		// Example with n=3: cells [B,B,x] give 2 matches and a result of 1.
		if(m_slotsIcon[startIndex]==BigIcon){
			result++;
			for(int j =1;j<m_IconEachRow[row];j++){
				if(m_slotsIcon[startIndex+j]==BigIcon)
					result++;
			}
			m_BigIconInRow[row]=BigIcon;
		}else{
			for(int j =1;j<m_IconEachRow[row];j++){
				if(m_slotsIcon[startIndex+j]==BigIcon)
					result++;
			}
			
			if(result!=-1){		
				// Example with n=3: cells [x,B,B] give 2 matches, so the result is 6-1-1=4. Cells
				// [x,x,B] give 5. Values of n or more tell ChangeResultForBigIcon2 to fill from
				// the row's end.
				result = m_IconEachRow[row]*2 - result-1;
				m_BigIconInRow[row]=BigIcon;
			}else{
				m_BigIconInRow[row]=-1;
			}
			
		}
		
		m_BigIconStartIndex[row]=result;
		return result;		
	}
	
	/// <summary>
	/// Returns the part id to show at position index of the row, or "-1" when the row has no long
	/// symbol or index is outside the image. The image covers indexes from endIndex-show.Count+1 up
	/// to endIndex. Index endIndex gets show[0], and each step back takes the next entry.
	/// </summary>
	public string F_IsNeedChangeForBigIcon(int row,int index){		
		int bigIcon = m_BigIconInRow[row];
		
		if(bigIcon!=-1){
			int st = m_CanShowLongIcon[bigIcon].show.Count;
			int endIndex = m_BigIconStartIndex[row];
			int startIndex = endIndex - st;
			// Example: with 3 parts and endIndex 1, indexes 0 and 1 return show[1] and show[0],
			// and index 2 returns "-1".
			if(index<=endIndex&&index>startIndex){
				return m_CanShowLongIcon[bigIcon].show[endIndex-index];
			}
		}
		return "-1";
	}
	
	/// <summary>
	/// Overwrites row cells with the long symbol's part ids, using the value from
	/// LongIconStartIndex2. The symbol is read back from m_BigIconInRow, so LongIconStartIndex2
	/// must run first for this row.
	/// </summary>
	private void ChangeResultForBigIcon2(int row,int LongStart,int RowIconStart){
		int bigIcon = F_GetExitsBigIconByRow(row);
		
		int result = m_IconEachRow[row]*2-LongStart;
		
		// Start-of-row case. Cells 0 to LongStart receive show[LongStart] down to show[0].
		// Example: LongStart 1 sets cell 0 to show[1] and cell 1 to show[0].
		if(LongStart<m_IconEachRow[row]){
			for(int i =0;i<=LongStart;i++){
				m_slotsIcon[RowIconStart+i] = int.Parse(m_CanShowLongIcon[bigIcon].show[LongStart-i]);
			}
		}else{
			// End-of-row case. result equals the match count. Counting back from the last cell,
			// the cells get show[1], show[2] and so on. Example with n=3 and LongStart 4: cell 2
			// gets show[1] and cell 1 gets show[2]. show[0] is not written here.
			for(int i =1;i<=result;i++){
				m_slotsIcon[RowIconStart+m_IconEachRow[row]-i] = int.Parse(m_CanShowLongIcon[bigIcon].show[i]);
			}
		}
		
	}
	
	/// <summary>
	/// Scans the row from its first cell and returns the encoded end index for the first symbol
	/// that has a long-symbol config, or -1 when none does. It writes m_BigIconInRow and
	/// m_BigIconStartIndex only when a symbol is found.
	/// </summary>
	private int IsExitsBigIconInRow2(int rowNum,int RowIndex){
		int Icon = 0;
		int index =0;
		int startIndex = -1;
		for(int i = 0;i<m_IconEachRow[rowNum];i++){
		
			index = RowIndex + i;
			Icon = m_slotsIcon[index];	
			// Breaking here means a second long symbol in the same row is ignored.
			if(m_CanShowLongIcon.ContainsKey(Icon)){
				startIndex = LongIconStartIndex2(rowNum,Icon,RowIndex);
				break;
			}
		}
		return startIndex;
	}
	
	

	
	/// <summary>
	/// Returns -1 for a row outside the list, for example any row past the five entries
	/// ResetRewardLine creates.
	/// </summary>
	public int F_GetExitsBigIconByRow(int rowNum){
		if(m_BigIconInRow.Count>rowNum&&rowNum>=0)
			return m_BigIconInRow[rowNum];
		else return -1;
	}
	
	public int F_GetExitsBigIconStartByRow(int rowNum){
		if(m_BigIconStartIndex.Count>rowNum&&rowNum>=0)
			return m_BigIconStartIndex[rowNum];
		else return -1;
	}
	
	
	public Dictionary<int,LongIcon> V_LongIconConfig{
		get{
			return m_CanShowLongIcon;
		}
	}
	
	
	/// <summary>
	/// One-shot read: it returns true once and clears the flag, so a second read in the same spin
	/// returns false. The next two properties work the same way.
	/// </summary>
	public bool V_IsNeedChangeWild{
		get{
			if(m_IsChangeWild ){
				m_IsChangeWild = false;
				return true;
			}else {
				return false;
			}		
		}
	}
	
	public bool V_IsNeedChangeWild2{
		get{
			if(m_IsChangeWild2 ){
				m_IsChangeWild2 = false;
				return true;
			}else {
				return false;
			}		
		}
	}
	
	public bool V_IsNeedBigRankWild{
		get{
			if(m_IsBigRankWild ){
				m_IsBigRankWild = false;
				return true;
			}else {
				return false;
			}		
		}
	}
	
	public List<int> V_ChangeWildIndex{
		get{
			
			return m_ChangeWildIndex;		
		}
	}
	
	public List<int> V_ChangeWildIndex2{
		get{
			
			return m_ChangeWildIndex2;		
		}
	}
	
	
	public int V_ChangeWildIcon2{
		get{
			return m_ChangeWildIcon2;
		}
	}
	
	public List<int> V_BigRankWildIndex{
		get{
			return m_BigRankWildIndex;		
		}
	}
	
	public int V_BigRankWildIcon{
		get{
			return m_BigRankWildIcon;
		}
	}
	
	/// <summary>
	/// The setter replaces the list object. ResetRewardLine then clears whichever list is current.
	/// </summary>
	public List<int> V_FlyRankNum {
		get {
			return m_FlyRankNum;
		}
		set {
			m_FlyRankNum  = value;
		}
	}
	
	
	public List<int> V_ChangeWildRow{
		get{
			return m_ChangeWildRow;
		}
	}
	
	public ChangeWild V_ChangeWildConfig{
		get{
			return m_ChangeWildInfo;
		}
	
	}

	public ChangeWild V_ChangeWildConfig2{
		get{
			return m_ChangeWildInfo2;
		}
		
	}

	public PlayTable V_PlayerTable{
		get{
			return m_PlayerTable;
		}
	}
	

	public string V_DiamondBarName{
		get{
			return m_DiamondBarName;
		
		}
	}
	
	public string V_TurntableType{
		get{
			return m_TurntableType;
		}
	}
	
	
	public string V_WildScattar{
		get{
			return m_WildScattar;
		}
	}
	
	public string V_Respin{
		get{
			return m_Respin;
		}
	}
	
	public string V_RespinLab{
		get{
			return m_RespinLab;
		}
	}
	


	public string V_DiamondPointName{
		get{
			return m_DiamondPointName;
		}
	}
	
	public string V_DiamondBonusName{
		get{
			return m_DiamondBonusName;
		}
	}
	
	
	public string V_ALLjackPotName{
		get{
			return m_AllJackPotNmae;
		}
	}
	
	
	public string V_ALLTopCollectName{
		get{
			return m_ALLTopCollectName;
		}
	}
	
	public string V_AlightName{
		get{
			return m_AlightName;
		}
	}	
	
	public string V_AlightEffNum{
		get{
			return m_AlightEffNum;
		}
	}	
	
	public string V_BigIconFly{
		get{
			return m_BigIconFlyName;
		}
	}	
	public string V_BigIconFlyEffNum{
		get{
			return m_BigIconFlyEffNum;
		}
	}	
	
	
	public string V_AllJackPotBonusType{
		get{
			return m_AllJackPotBonusType;
		}
	}
	
	
	
	
	public int V_JumpWildNum{
		get{
			return m_JumpWildEffNum;
		}
	}
	public int V_FlyWildRankNum{
		get{
			return m_FlyWildRankNum;
		}
	}	
	public string V_JumpWild{
		get{
			return m_JumpWild;
		}
	}

    //------------------------JacPot------------------------
	public bool allJackPotPlaying{
		get;
		set;
	}
	
	public bool jackPotCollectFlag{
		get;
		set;
	}
	
	public string V_JackPotBarName{
		get{
			return m_JackPotBarName;
		}
	}	
	
	public string V_OneJackPotName{
		get{
			return m_OneJackPotName;
		}
	}
	
	public string V_TimeBarPlay{
		get{
			return m_TimeBarPlay;
		}
	}
	
	
	public int V_OneJackPotType{
		get{
			return m_OneJackPotType;
		}
	}	
	
	
	public bool V_OneJackPotAnim{
		get{
			return m_OneJackPotAnim;
		}
	}	
	
	
	public List<int> V_DoubleJackPotIconList{
		get{
			return m_DoubleJackPotIconList;
		}
	}
	
	
	public int V_SelectedDoubleJackPot {
		get {
			return m_SelectedDoubleJackPot;
		}
		set {
			m_SelectedDoubleJackPot = value;
		}
	}
	
	//------------------------dragon-------------------------
	public string V_DragonsBarName{
		get{
			return m_DragonsBarName;
		}
	}	
	public string V_DragonsAnimName{
		get{
			return m_DragonsAnimName;
		}
	}	
	
	public string V_FreeSpinTurn{
		get{
			return m_FreeSpinTurn;
		}
	}	
	
	public string V_HotSymbol{
		get{
			return m_HotSymbol;
		}
	}	
	public string V_PositionBonus{
		get{
			return m_PositionBonus;
		}
	}	
	
	public string V_CompassWild{
		get{
			return m_CompassWild;
		}
	}
	
	
	public string V_NtoNWild{
		get{
			return m_NtoNWild;
		}
		
	}
	
	
	public string V_LineMultipe{
		get{
			return m_LineMultipe;
		}
	}
	
	
	public int V_FreeSpinSelectType{
		get{
			return m_FreeSpinSelectType;
		}
	}
	
	public int V_FreeSpinSelectEffType{
		get{
			return m_FreeSpinSelectEffType;
		}
	}
	
	public string V_FreeSpinChangeWild{
		get{
			return m_FreeSpinChangeWild;
		}
	}
	
	
	public string V_PandaSpcType{
		get{
			return m_pandaSpcType;
		}
	}	
	
	
	public string V_CompassWildNorth{
		get{
			return m_CompassWildNorth;
		}
	}	
	
	
	public string V_New256{
		get{
			return m_New256;
		}
	}
	
	public string V_Reveal{
		get{
			return m_Reveal;
		}
	}
	
	public string V_MiddleBigIcon{
		get{
			return m_MiddleBigIcon;
		}
	}
	
	
	public List<string> V_MiddleBigIconAnimList{
		get{
			return m_MiddleBigIconAnimList;
		}
	}
	
	

	
	
	public bool V_IfReveal{
		get{
			return m_IfReveal;
		}
		set{
			m_IfReveal = value;
		}
	}	
	
	public bool V_IfHotSymbolOnce{
		get{
			return m_IfHotSymbolOnce;
		}
		set{
			m_IfHotSymbolOnce = value;
		}
	}	
	
	
	public bool V_IfCompassWild{
		get{
			return m_IfCompassWild;
		}
		set{
			m_IfCompassWild = value;
		}
	}
	
	public bool V_IfTurntableScattar{
		get{
			return m_IfTurntableScattar;
		}
		set{
			m_IfTurntableScattar = value;
		}
	}
	
	public bool V_IfTurntableFreeSpin{
		get{
			return m_IfTurntableFreeSpin;
		}
		set{
			m_IfTurntableFreeSpin = value;
		}
	}
	public int V_TurntableScattarResult{
		get{
			return m_TurntableScattarResult;
		}
		set{
			m_TurntableScattarResult = value;
		}
	}
	
	/// <summary>
	/// The setter replaces the list, and ResetRewardLine clears whatever list is stored here.
	/// </summary>
	public List<int> V_TurntableScattarList{
		get{
			return m_TurntableScattarList;
		}
		set{		
			m_TurntableScattarList = value;		
		}
	}
	
	public bool V_IfNtoNWild{
		get{
			return m_IfNtoNWild;
	
		}
		set{
			m_IfNtoNWild = value;
		}
		
	}
	
	public bool V_IfOneJackPotCollect{
		get{
			return m_IfOneJackPotCollect;
		}
		set{
			m_IfOneJackPotCollect = value;
		}
	}
	
	public Dictionary<int,int> V_OneJackPotPos{
		get{
			return m_OneJackPotPos;
		}
	}
	
	
	public bool V_IfOneJackPotBonus{
		get{
			return m_IfOneJackPotBonus;
		}
		set{
			m_IfOneJackPotBonus = value;
		
		}
	}
	
	/// <summary>
	/// The setter replaces the list, and ResetRewardLine clears whatever list is stored here.
	/// </summary>
	public List<long> V_JackPotOld{
		get{
			return m_JackPotOld;
		}
		set{
			m_JackPotOld = value;
		}
	}
	
	public int V_OneJackPotBonusType{
		get{
			return m_OneJackPotBonusType;
		}
	}
	
	public long V_OneJackPotBonusValue{
		get{
			return m_OneJackPotBonusValue;
		}
	}
	
	public bool V_IfMiddleBigIcon{
		get{
			return m_IfMiddleBigIcon;
		}
		set{
			m_IfMiddleBigIcon = value;
		}
	}
	

	public string V_WildAnim{
		get{
			return m_WildAnim;
		}
	}
	
	
	public string V_NoBonus{
		get{
			return m_NoBonus;
		}
	}
	
	public string V_NewWildAnim{
		get{
			return m_NewWildAnim;
		}
	}
	
	public int V_BeforeBigWinEff{
		get{
			return m_BeforeBigWinEff;
		}
	}
	
	
	public string V_LockWildSound{
		get{
			return m_LockWildSound;
		}
	}
	
	public int V_FreeSpinBigWild{
		get{
			return m_FreeSpinBigWild;
		}
	}
	
	public string V_BgTitle{
		get{
			return m_BgTitle;
		}
	}
	
	public string V_BgTitleList{
		get{
			return m_BgTitleList;
		}
	}
	
	
	public string V_FreespinWildSound{
		get{
			return m_FreeSpinWildSound;
		}
	}
	
	public string V_HighIcon{
		get{
			return m_HighIcon;
		}
	}
	

	public string V_HighIcon6{
		get{
			return m_HighIcon6;
		}
	}

	public List<string > V_HighIconX{
		get{
			return m_HighIconX;
		}
	}
	
	
	public string V_BigAnim{
		get{
			return m_BigAnim;
		}
	}
	
	public string V_LongAnimNew{
		get{
			return m_LongAnimNew;
		}
	}
	public string V_LongAnimNew256{
		get{
			return m_LongAnimNew256;
		}
	}
	
	public EM_SlotPanelType V_SlotPanel{
		get{
			return m_SlotPanel;
		}
	}
	
	public List<string> V_SlotIcon{
		get{
			return m_SlotIcon;
		}
	}
	
	public string V_BGAndSpinMusic{
		get{
			return m_BGAndSpinMusic;
		}
	}
	
	
	public List<string> V_MultiWild{
		get{
			return m_MultiWild;
		}
	}
	public string V_MutilHigh{
		get{
			return m_MutilHigh;
		}
	}
	
	public int V_TimeBarTime{
		get{
			return m_TimeBarTime;
		}
		set{
			m_TimeBarTime = value;
		}
	}
	public int V_TimeBarType{
		get{
			return m_TimeBarType;
		}
	}
	public int V_TimeBarGo{
		get{
			return m_TimeBarGo;
		}
		set{
			m_TimeBarGo = value;
		}
	}
	public int V_TimeBarAll{
		get{
			return m_TimeBarAll;
		}
	}
	public int V_TimeBarBonusC{
		get{
			return m_TimeBarBonusC;
		}
	}
	public int V_TimeBarBonusT{
		get{
			return m_TimeBarBonusT;
		}
	}
	
	/// <summary>
	/// The getter casts the stored value to int. The setter stores the int it is given.
	/// </summary>
	public int V_TimeBarBonusAll
	{ 
		get{
			return (int)m_TimeBarBonusAll;
		}
		set{
			m_TimeBarBonusAll = value;
		}
	}
	
	
	public string V_DailyBarScr{
		get{
			return m_DailyBarScr;
		}
	}
	
	
	
	
	public int V_DailyBarType{
		get{
			return m_DailyBarType;
		}
	}
	
	
	
	public int V_DailyBarGo{
		get{
			return m_DailyBarGo;
		}
	}
	
	public int V_DailyBarAll{
		get{
			return m_DailyBarAll;
		}
	}
	
	public long V_DailyBarBonusC{
		get{
			return m_DailyBarBonusC;
		}
	}
	
	public long V_DailyBarBonusAll{
		get{
			return m_DailyBarBonusAll;
		}
		set{
			m_DailyBarBonusAll = value;
		}
	}
	
	
	public string V_SpecShowImg{
		get{
			return m_ShowSpecImgName;
		}
		set {
			m_ShowSpecImgName = value;
		}
	}

	
	
	public CombBlock V_CombBlockInfo{
		get{
			return m_CombAnimInfo;
		}
	}
	
	/// <summary>
	/// One-shot read: it returns the stored block type and resets it to None.
	/// </summary>
	public EM_IconBlockType V_IconBlock{
		get{
			EM_IconBlockType result = m_BlockType;
			m_BlockType = EM_IconBlockType.None;
			return result;
		}
	}
	
	public int V_BlockStartIconIndex{
		get{
			return m_BlockIconIndex;
		}
	}
	
	public Dictionary<int,string> V_BigIconAdminInfo{
		get{
			return m_BigIconAdminInfo;		
		}
	}
	
	public List<int> V_BigIconAdminInfoKeys{
		get{
			return m_BigIconAdminInfoKeys;		
		}
	}
	
	public string V_BigIconAdminEffType{
		get{
			return m_BigIconAdminEffType;		
		}
	}
	
	public List<int> V_BigIconAdminIndexKeys{
		get{
			return m_BigIconAdminIndexKeys;		
		}
	}

	/// <summary>
	/// One-shot read: it returns the stored admin type and resets it to None.
	/// </summary>
	public EM_BigAdminType V_BigIconAdminType{
		get{
			EM_BigAdminType result = m_BigIconAdminType;
			m_BigIconAdminType = EM_BigAdminType.None;
			return result;		
		}
	}
	
	public int V_BigIconAdminIndex{
		get{
			return m_BigIconAdminIndex;		
		}
	}
	
	public int V_BigIconAdminIndexType{
		get{
			return m_BigIconAdminIndexType;		
		}
	}
	
	public int V_BigIconVideo{
		get{
			return m_BigIconVideo;		
		}
	}
	
	/// <summary>
	/// One-shot read: it returns the flag and clears it.
	/// </summary>
	public bool V_PlayCombMovie{
		get{
			bool result = m_IsPlayCombMovie;
			m_IsPlayCombMovie = false;
			return result;		
		}
	}
	
	/// <summary>
	/// Takes a comma-separated list of integer positions and makes it the new V_LockWildIndex. Each
	/// piece is parsed with int.Parse, so a piece that is not an integer, including an empty one,
	/// throws. A newly added position also puts position/3 into V_LockWildSoundList once.
	/// </summary>
	private void CheckLockWild(string LockPos){
		string[] t_str = LockPos.Split(new char[]{','});
		List<int> newLockNumberList = new List<int>();
		int newLockNumberIndex = 0;
		// New positions are looked for only when the new list is longer than the current one. A
		// list of the same length with different positions adds no sound entries.
		if(t_str.Length > V_LockWildIndex.Count){
			for(int i=0; i < t_str.Length; i++){
				if(!V_LockWildIndex.Contains(int.Parse(t_str[i]))){
					newLockNumberList.Add(int.Parse(t_str[i]));
				}
			}
		}
		if(newLockNumberList.Count > 0){
			for(int j=0; j<newLockNumberList.Count; j++){
				// Integer division, for example position 7 gives 2. Several positions with the
				// same quotient add one entry.
				newLockNumberIndex = newLockNumberList[j] / 3;
				if(!V_LockWildSoundList.Contains(newLockNumberIndex)){
					V_LockWildSoundList.Add(newLockNumberIndex);
				}
			}
		}
		// The lock list is rebuilt from the whole string, so positions missing from LockPos are
		// unlocked.
		V_LockWildIndex.Clear();
		for(int i=0; i < t_str.Length; i++)
		{
			V_LockWildIndex.Add(int.Parse(t_str[i]));
		}
	}
	
	/// <summary>
	/// Empties the locked-wild list unless the top-collect name, read through the control manager's
	/// slots DB, is one of the two names checked. With either name, locked wilds stay in place.
	/// </summary>
	private void CleanAllLockWild(){
		if(m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName!="CollectWildTwo" &&m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName!="OnlyWildTwo"){
			V_LockWildIndex.Clear();
		}
	}
	
	/// <summary>
	/// Same steps as CheckLockWild, but for V_LockIconIndex and V_LockIconSoundList.
	/// </summary>
	private void CheckLockIcon(string LockPos){
		string[] t_str = LockPos.Split(new char[]{','});
		List<int> newLockIconList = new List<int>();
		int newLockIconIndex = 0;
		if(t_str.Length > V_LockIconIndex.Count){
			for(int i=0; i < t_str.Length; i++){
				if(!V_LockIconIndex.Contains(int.Parse(t_str[i]))){
					newLockIconList.Add(int.Parse(t_str[i]));
				}
			}
		}
		if(newLockIconList.Count > 0){
			for(int j=0; j<newLockIconList.Count; j++){
				newLockIconIndex = newLockIconList[j] / 3;
				if(!V_LockIconSoundList.Contains(newLockIconIndex)){
					V_LockIconSoundList.Add(newLockIconIndex);
				}
			}
		}
		V_LockIconIndex.Clear();
		for(int i=0; i < t_str.Length; i++)
		{
			V_LockIconIndex.Add(int.Parse(t_str[i]));
		}
	}
	
	/// <summary>
	/// Empties the locked-icon list unconditionally, with no name check as in CleanAllLockWild.
	/// </summary>
	private void CleanAllLockIcon(){
		V_LockIconIndex.Clear();
	}
	#endregion
}


	
	//DataBase for slotsGame
