/*
 * Sets up the reel layout for the current panel type and fills empty board positions with random
 * icon ids. It also exposes the spin state through V_ properties and sends bet, double-game,
 * time-bar and spin requests whose XML replies are parsed back into fields. The board is the flat
 * list m_slotsIcon, read reel by reel, with m_IconEachRow holding each reel's icon count. Because
 * initAllRow sets m_RowCount, m_IconInRowCount and m_IconEachRow, it has to run before
 * F_GetSlotsRowInfo, GetDepth or the random pickers read them. Callbacks update shared fields and
 * then fire EM_GAMEEVENT events so other code can read the results.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public partial class SlotsMachineDB : DataBase {

    /// <summary>
    /// Sets reel count, icons per reel, total icons and cell pixel sizes from m_SlotPanel. A panel
    /// value with no case leaves every field as it was, although the prefix sums and m_Imgs are
    /// still rebuilt from those old values.
    /// </summary>
    private void initAllRow() {
        switch (m_SlotPanel) {
            case EM_SlotPanelType.ThreeToFive:
                m_RowCount = 5;
                m_IconInRowCount = 3;
                m_AllIconCount = 15;
                m_RowPexL = 184;
                m_RowPexW = 184;
                m_IconEachRow.Clear();
                m_IconEachRow.Add(3);
                m_IconEachRow.Add(3);
                m_IconEachRow.Add(3);
                m_IconEachRow.Add(3);
                m_IconEachRow.Add(3);
                break;

            case EM_SlotPanelType.FourToFive:
                m_RowCount = 5;
                m_IconInRowCount = 4;
                m_AllIconCount = 20;
                m_RowPexL = 184;
                m_RowPexW = 138;
                m_IconEachRow.Clear();
                m_IconEachRow.Add(4);
                m_IconEachRow.Add(4);
                m_IconEachRow.Add(4);
                m_IconEachRow.Add(4);
                m_IconEachRow.Add(4);
                break;

            case EM_SlotPanelType.FiveToFive:
                m_RowCount = 5;
                m_IconInRowCount = 5;
                m_AllIconCount = 25;
                m_RowPexL = 184;
                m_RowPexW = 110;
                m_IconEachRow.Clear();
                m_IconEachRow.Add(5);
                m_IconEachRow.Add(5);
                m_IconEachRow.Add(5);
                m_IconEachRow.Add(5);
                m_IconEachRow.Add(5);
                break;

            // On this layout m_IconInRowCount holds the tallest reel (5) while reel heights vary,
            // so m_AllIconCount is the sum 3+4+5+4+3 = 19 and not 5*5.
            case EM_SlotPanelType.ThreeFourFiveFourThree:
                m_RowCount = 5;
                m_IconInRowCount = 5;
                m_AllIconCount = 19;
                m_RowPexL = 184;
                m_RowPexW = 110;
                m_IconEachRow.Clear();
                m_IconEachRow.Add(3);
                m_IconEachRow.Add(4);
                m_IconEachRow.Add(5);
                m_IconEachRow.Add(4);
                m_IconEachRow.Add(3);

                break;
            // Same geometry as ThreeToFive; the difference shows up only in the random pickers,
            // which treat reels 1 to 3 of this panel as one linked block.
            case EM_SlotPanelType.ThreeThreeThree:
                m_RowCount = 5;
                m_IconInRowCount = 3;
                m_AllIconCount = 15;
                m_RowPexL = 184;
                m_RowPexW = 184;
                m_IconEachRow.Clear();
                m_IconEachRow.Add(3);
                m_IconEachRow.Add(3);
                m_IconEachRow.Add(3);
                m_IconEachRow.Add(3);
                m_IconEachRow.Add(3);
                break;

        }

        // Builds prefix sums with m_RowCount+1 entries, where entry i is the flat index of reel
        // i's first icon and the last entry is the total. For 3,4,5,4,3 this gives 0,3,7,12,16,19.
        int currentAddNum = 0;

        m_AddIconEachRow.Clear();
        for (int i = 0; i <= m_RowCount; i++) {
            m_AddIconEachRow.Add(currentAddNum);
            if (i < m_IconEachRow.Count) {
                currentAddNum += m_IconEachRow[i];
            }
        }
        // Gives each reel key 0..m_RowCount-1 a fresh empty image list, dropping whatever the
        // previous layout stored.
        m_Imgs.Clear();
        for (int i = 0; i < m_RowCount; i++) {
            List<string> imgList = new List<string>();
            m_Imgs.Add(i, imgList);
        }
    }

    /// <summary>
    /// Refills only positions still holding 0 in the first 20 entries, so m_slotsIcon must have at
    /// least 20 items. Each position i maps to reel i / m_IconInRowCount and slot i %
    /// m_IconInRowCount; with 4 per reel, i=9 gives reel 2, slot 1. m_AddIconDList is cleared first
    /// so it lists only this pass's refills.
    /// </summary>
    private void stuffSlotsIcon2() {
        m_AddIconDList.Clear();
        for (int i = 0; i < 20; i++) {
            if (m_slotsIcon[i] == 0) {
                int Pos = i % m_IconInRowCount;
                int RowNum = i / m_IconInRowCount;


                m_slotsIcon[i] = RandSlotsIcon2(RowNum, Pos);

                // Records a draw depth for the new icon; this runs after the assignment because
                // CheckAddIcon classifies by the id now stored at i.
                CheckAddIcon(i);
            }
        }
    }

    /// <summary>
    /// Has two modes. On a ThreeThreeThree board, reels 1 to 3 get consecutive ids derived from one
    /// base id. Everywhere else the id is a random pick from the style list minus the excluded ids.
    /// </summary>
    private int RandSlotsIcon2(int RowNum, int Pos) {
        int id = 0;

        if(m_SlotPanel ==EM_SlotPanelType.ThreeThreeThree && RowNum>=1 && RowNum<=3)
        {
            int index = Pos % m_IconEachRow[RowNum];
            int row = Pos / m_IconEachRow[RowNum];
            // Slot 0 of reel 1 starts a new linked block. When Pos is 0 the base list is cleared,
            // so each new board begins collecting base ids from empty.
            if(RowNum == 1 && index == 0)
            {
                if( Pos == 0)
                {
                    m_OldRandIcon.Clear();
                }
                // Random.Range with int bounds excludes the maximum, so this yields 0, 1 or 2,
                // which becomes entry 56, 59 or 62 of m_CanShowLongIcon. The base id is parsed
                // from that entry's third show value.
                int maxLen = Random.Range(0,3);
                maxLen *= 3;
                maxLen += 56;

                m_OldRandIcon.Add(int.Parse(m_CanShowLongIcon[maxLen].show[2]));

                id = int.Parse(m_CanShowLongIcon[maxLen].show[2]);
            }
            else
            {
                // Reuses the base id stored for this row, so an earlier reel-1 call must already
                // have added it. Example with 3 icons per reel: base 40, reel 2, index 1 gives 40
                // + 1*3 + 1 = 44.
                int lastId = m_OldRandIcon[row];
                id = lastId + (RowNum- 1) * m_IconInRowCount +index;
            }
        }
        else
        {


            // Copies the style list so the removals below never change m_iconStyle. List.Remove
            // drops only the first match, so an id listed twice in the styles would survive one
            // removal.
            List<int> iconList = new List<int>(m_iconStyle);
            List<int> noIconList = new List<int>();

            // Applies the per-reel exclusions from the current mission first, then one of the
            // spin-mode exclusion lists below.
            if (m_NowMission.IconOut.ContainsKey(RowNum)) {
                noIconList = m_NowMission.IconOut[RowNum];
                for (int i = 0; i < noIconList.Count; i++) {
                    iconList.Remove(noIconList[i]);
                }
            }


            // The free-spin flag is read through the manager's slots database, and it decides
            // which of the mission's two exclusion lists is applied.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpinInFreeSpin) {
                noIconList = m_NowMission.IconOutFreeSpin;
                for (int i = 0; i < noIconList.Count; i++) {
                    iconList.Remove(noIconList[i]);
                }
            }
            else {

                noIconList = m_NowMission.IconOutSpin;
                for (int i = 0; i < noIconList.Count; i++) {
                    iconList.Remove(noIconList[i]);
                }
            }

            // Ids 13, 12 and 11 are dropped if they already appear anywhere on the board, so
            // positions filled here never add a second copy of any of them.
            bool isSev = HasSameIcon(13);
            bool isMe = HasSameIcon(12);
            bool isSmall = HasSameIcon(11);
            if (isSev) {
                iconList.Remove(13);
            }

            if (isMe) {
                iconList.Remove(12);
            }
            if (isSmall) {
                iconList.Remove(11);
            }

            // When every id has been excluded, this logs and returns 1 as a fallback.
            if (iconList.Count == 0) {
                Debuger.LogError("当前没有可以随机的选择，位置是：");
                return 1;
            }

            // Maps a roll in 0..999 onto the candidates by remainder; for example, a roll of 537
            // with 7 candidates picks index 537 % 7 = 5.
            int randomRe = Random.Range(0, 1000);
            randomRe %= iconList.Count;
            id = iconList[randomRe];
        }
        return id;
    }

    /// <summary>
    /// 测试输出函数
    /// </summary>
    /// <returns></returns>
    private void OutTheSlotsIconData() {

        // Prints the first 15 board entries as three lines of five, reading every third entry. The
        // top line starts at offset 2, so it shows entries 2, 5, 8, 11 and 14.
        string DebugStr = string.Empty;

        for (int j = 2; j >= 0; j--) {
            for (int i = j; i < 15; i += 3) {
                DebugStr += m_slotsIcon[i] + "\t";
            }
            DebugStr += "\n";
        }
        Debuger.Log(DebugStr);
    }

    /// <summary>
    /// Scans the whole board, including positions still holding 0, and stops at the first match.
    /// </summary>
    private bool HasSameIcon(int IconId) {
        for (int i = 0; i < m_slotsIcon.Count; i++) {
            if (m_slotsIcon[i] == IconId) {
                return true;
            }
        }
        return false;
    }


    ///外部API
    public bool V_MoneyNotEnough {
        get {
            return this.m_MoneyNotEnough;
        }
        set {
            this.m_MoneyNotEnough = value;
        }
    }
    public bool V_SendCoinWithoutBuy {
        get {
            return this.m_SendCoinWithoutBuy;
        }
        set {
            this.m_SendCoinWithoutBuy = value;
        }
    }

    /// <summary>
    /// Read-only here; m_selMult changes only through the bet setters further down.
    /// </summary>
    public float V_SelMult {
        get {
            return this.m_selMult;
        }
    }

    public long V_PlayCost {
        get {
            return this.m_cost;
        }
    }

    public long V_LastWin {
        get {
            return this.m_lastWin;
        }
        set {
            this.m_lastWin = value; ;
        }
    }

    public int V_SelectRuleNum {
        get {
            return this.m_lineNum;
        }
    }


    /// <summary>
    /// These counts come from the win line lists, so they reflect the most recent parsed result.
    /// </summary>
    public int V_WinRuleNum {
        get {
            return this.m_winLine.Count;
        }
    }
    public int V_WinRuleBonus {
        get {
            return this.m_winLineBonus.Count;
        }
    }
    public EM_RewardStyle V_RewardStyle {
        get {
            return this.m_SlotsResult;
        }
        set {
            this.m_SlotsResult = value;
        }
    }
    public int V_IfFirstTop {
        get {
            return this.m_IfFirstTop;
        }
        set {
            this.m_IfFirstTop = value;
        }
    }
    public bool V_IfTopFreeSpin {
        get {
            return this.m_IfTopFreeSpin;
        }
        set {
            this.m_IfTopFreeSpin = value;
        }
    }



    public bool V_DoubleGameResult {
        get {
            return this.m_DoubleGameResult;
        }
        set {
            this.m_DoubleGameResult = value;
        }
    }
    public int V_DoubleGameResult2 {
        get {
            return this.m_DoubleGameResult2;
        }
        set {
            this.m_DoubleGameResult2 = value;
        }
    }
    public bool V_IfTopFiveOfAKind {
        get {
            return this.m_IfTopFiveOfAKind;
        }
        set {
            this.m_IfTopFiveOfAKind = value;
        }
    }
    public bool V_IfTopBigWin {
        get {
            return this.m_IfTopBigWin;
        }
        set {
            this.m_IfTopBigWin = value;
        }
    }

    public bool V_IfDoubleGame {
        get {
            return this.m_IfDoubleGame;
        }
        set {
            this.m_IfDoubleGame = value;
        }
    }

    public List<int> V_DoubleGameOld {
        get {
            return this.m_DoubleGameOld;
        }
        set {
            this.m_DoubleGameOld = value;
        }
    }



    public bool V_IfFreeSpinTurn {
        get {
            return this.m_IfFreeSpinTurn;
        }
        set {
            this.m_IfFreeSpinTurn = value;
        }

    }

    public int V_FreeSpinTurnTime {
        get {
            return this.m_FreeSpinTurnTime;
        }
        set {
            this.m_FreeSpinTurnTime = value;
        }
    }
    public List<int> V_FreeSpinTurnTimes {
        get {
            return this.m_FreeSpinTurnTimes;
        }
        set {
            this.m_FreeSpinTurnTimes = value;
        }
    }
    public List<int> V_FreeSpinTurnReSult {
        get {
            return this.m_FreeSpinTurnReSult;
        }
        set {
            this.m_FreeSpinTurnReSult = value;
        }
    }
    public long V_DoubleGameValue {
        get {
            return this.m_DoubleGameValue;
        }
        set {
            this.m_DoubleGameValue = value;
        }
    }
    public bool V_IfTopRace {
        get {
            return this.m_IfTopRace;
        }
        set {
            this.m_IfTopRace = value;
        }
    }

    public bool V_IfTopLevel {
        get {
            return this.m_IfTopLevel;
        }
        set {
            this.m_IfTopLevel = value;
        }
    }
    /// <summary>
    /// These read and write the current mission object directly, so they follow whichever mission
    /// m_NowMission points to.
    /// </summary>
    public int V_FreeSpinNum {
        get {
            return m_NowMission.FreeTime;
        }
    }

    public int V_FreeSpinAll {
        get {
            return m_NowMission.FreeAll;
        }
        set {
            m_NowMission.FreeAll = value;
        }
    }
    public long V_FreeSpinBonusAll {
        get {
            return m_NowMission.FreeBonusAll;
        }
        set {
            m_NowMission.FreeBonusAll = value;
        }
    }
    /// <summary>
    /// One-shot flag: the first read after it is raised returns true and clears it, and later reads
    /// return false until it is raised again.
    /// </summary>
    public bool V_IsNewFreeSpin {
        get {
            if(m_IsNewFreeSpin)
            {
                m_IsNewFreeSpin = false;
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Reads m_IsNewFreeSpin2, a separate flag, and never clears it.
    /// </summary>
    public bool V_IsNewFreeSpin3 {
        get {
            if (m_IsNewFreeSpin2) {
                return true;
            }
            return false;
        }
    }


    /// <summary>
    /// Peeks at the same flag as V_IsNewFreeSpin without clearing it, so it can be checked without
    /// consuming the one-shot.
    /// </summary>
    public bool V_IsNewFreeSpin2 {
        get {
            return m_IsNewFreeSpin;;
        }
    }

    public bool V_IsSellectFreeSpin {
        get {
            return m_IsSellectFreeSpin;
        }
        set {
            m_IsSellectFreeSpin = value;
        }
    }

    public List<int> V_SellectFreeSpinIndex {
        get {
            return m_SellectFreeSpinIndex;
        }
        set {
            m_SellectFreeSpinIndex = value;
        }
    }

    public List<int> V_SellectFreeSpinBonus {
        get {
            return m_SellectFreeSpinBonus;
        }
        set {
            m_SellectFreeSpinBonus = value;
        }
    }
    public List<int> V_SellectFreeSpinNum {
        get {
            return m_SellectFreeSpinNum;
        }
        set {
            m_SellectFreeSpinNum = value;
        }
    }


    public int V_NewFreeSpin {
        get {
            return m_FreeNewNum;
        }
    }

    public bool V_InFreeSpin {
        get {
            return m_InFreeSpin;
        }
    }
    public bool V_SpinInFreeSpin {
        get {
            return m_SpinInFreeSpin;
        }
        set {
            m_SpinInFreeSpin = value;
        }
    }


    public bool V_FirstEndFreeSpin {
        get {
            return m_IsEndFreeSpin;
        }
        set {
            m_IsEndFreeSpin = value;
        }
    }
    public bool V_FirstEndFreeSpin2 {
        get {
            return m_IsEndFreeSpin2;
        }
        set {
            m_IsEndFreeSpin2 = value;
        }
    }

    public bool V_Speconce {
        get {
            return m_Speconce;
        }
        set {
            m_Speconce = value;
        }
    }
    public bool V_IsStartFreeSpin {
        get {
            return m_IsStartFreeSpin;
        }
    }


    /// <summary>
    /// One-shot read that clears the start flag and also resets the mission's MiniGame count to 0,
    /// so V_MiniGameNum returns 0 afterwards.
    /// </summary>
    public bool V_IsLeftMiniGame {
        get {
            if (m_IsStartMiniGame) {
                m_IsStartMiniGame = false;
                m_NowMission.MiniGame = 0;
                return true;
            }
            return false;
        }
    }


    public int V_MiniGameNum {
        get {
            return m_NowMission.MiniGame;
        }
    }


    /// <summary>
    /// One-shot flag that is cleared on the first read that returns true.
    /// </summary>
    public bool V_IsMaxIconShow {
        get {
            if (m_IsMaxNumIconShow) {
                m_IsMaxNumIconShow = false;
                return true;
            }
            return false;
        }
    }
    public int V_EndFreeAllNum {
        get {
            return m_FreeEndAllNum;
        }

    }

    public float V_EndFreeWin {
        get {
            return m_FreeEndWin;
        }
    }

    public int V_SpeWinNum {
        get {
            return m_speLine.Count;
        }
    }

    public bool V_NotEnoughMoney {
        get { return this.m_IsMoneyNotCanSpin; }
    }

    /// <summary>
    /// The list properties hand out the stored list objects themselves, so a caller's changes go
    /// straight into this database's state.
    /// </summary>
    public List<int> V_RewardBoxAnim {
        get { return this.m_RewardBoxAnim; }
        set { this.m_RewardBoxAnim = value; }
    }
    public List<int> V_RewardIconAnim {
        get { return this.m_RewardIconAnim; }
        set { this.m_RewardIconAnim = value; }
    }
    public List<int> V_RewardIconAnimFather {
        get { return this.m_RewardIconAnimFather; }
        set { this.m_RewardIconAnimFather = value; }
    }


    public List<int> V_RewardLongIconAnim {
        get { return this.m_RewardLongIconAnim; }
        set { this.m_RewardLongIconAnim = value; }
    }

    public int V_IconColl {
        get { return m_IconColl; }
    }
    public int V_IconNowNum {
        get { return m_IconNowNum; }
        set {  m_IconNowNum=value; }
    }
    public int V_IconFullNum {
        get { return m_IconFullNum; }
    }
    public int V_IconFullNumOld {
        get { return m_IconFullNumOld; }
        set { m_IconFullNumOld = value; }
    }
    public int V_WalletIcon {
        get { return m_WalletIcon; }
    }
    public string V_WalletIconBonus {
        get { return m_WalletIconBonus; }
    }

    public List<int> V_RevealList {
        get { return m_RevealList; }
    }
    public int V_RevealListCount {
        get { return m_RevealList.Count; }
    }
    public string V_RevealIconIndex {
        get { return m_RevealIconIndex; }
    }
    public List<string> V_MiddleBigIconList
    {
        get { return m_MiddleBigIconList; }
    }
    public int V_MiddleBigIconListCount {
        get { return m_MiddleBigIconList.Count; }
    }
    public bool V_IfMiddleBigIconEvent {
        get { return m_IfMiddleBigIconEvent; }
    }
   

    public List<int> V_FreeSpinAddList {
        get { return m_FreeSpinAddList; }
    }
    public int V_FreeSpinAddNum {
        get { return m_FreeSpinAddNum; }
    }
    public bool V_IfFreeSpinAdd
    {
        get { return m_IfFreeSpinAdd; }
    }

    public float V_IconBonus {
        get { return m_IconBonus; }
    }
    public int v_MutilWild {
        get { return m_MutliWild; }
    }
    public int V_MutliHighValue
    {
        get { return m_MutliHighValue; }
    }
    public Dictionary<long, List<long>> v_SpinBonus {
        get { return m_SpinBonus; }
        set { m_SpinBonus = value; }
    }
    public Dictionary<int, List<string>> V_Imgs {
        get { return m_Imgs; }
        set { m_Imgs = value; }
    }

  

    public int v_SpinBonusNum {
        get { return m_SpinBonusNum; }
        set { m_SpinBonusNum = value; }
    }
    public bool V_IfGetDiamond {
        get { return m_IfGetDiamond; }
        set { m_IfGetDiamond = value; }
    }

    public bool V_IfGetDiamondBonus {
        get { return m_IfGetDiamondBonus; }
        set { m_IfGetDiamondBonus = value; }
    }

    public bool V_IfGetDiamondBonus2 {
        get { return m_IfGetDiamondBonus2; }
        set { m_IfGetDiamondBonus2 = value; }
    }
    public bool V_IfGetMiniGame {
        get { return m_IfGetMiniGame; }
        set { m_IfGetMiniGame = value; }
    }

    public List<int> V_DiamondList {
        get { return m_DiamondList; }
    }
    /// <summary>
    /// The setter ignores the assigned value, so any assignment resets m_FreeBet to 0.
    /// </summary>
    public int V_FreeBet {
        get { return m_FreeBet; }
        set { m_FreeBet = 0; }
    }



    public int V_Multiply {
        get { return m_Multiply; }
    }


    public Dictionary<int, int> V_ChangeIcon {
        get { return m_ChangeIconList; }
    }

    public int V_AutoSpinNum {
        get { return m_AutoSpinNum; }
        set { m_AutoSpinNum = value; }
    }


    #region 对外接口

    /// <summary>
    /// Returns one reel's icon ids as a comma-separated string.
    /// </summary>
    public string F_GetSlotsRowInfo(int rowNum) {
        // For an out-of-range reel it logs and returns m_IconInRowCount copies of -1, e.g.
        // "-1,-1,-1" when there are 3 per reel.
        if (rowNum < 0 || rowNum >= m_RowCount) {
            Debuger.LogError("老虎机列信息超出范围，请检查调用位置");
            string rs = string.Empty;
            for (int i = 0; i < m_IconInRowCount; i++) {
                if (i < m_IconInRowCount - 1) {
                    rs += "-1,";
                }
                else {
                    rs += "-1";
                }

            }
            return rs;
        }
        // The start offset is the sum of the earlier reels' heights; for reel 2 of 3,4,5,4,3 that
        // is 7, so entries 7 to 11 are returned.
        int findNum = 0;
        for (int i = 0; i < rowNum; i++) {
            findNum += m_IconEachRow[i];
        }

        string resultStr = string.Empty;
        for (int i = 0; i < m_IconEachRow[rowNum]; i++) {
            if (i < m_IconEachRow[rowNum] - 1) {
                resultStr += m_slotsIcon[findNum + i] + ",";
            }
            else {
                resultStr += m_slotsIcon[findNum + i];
            }
        }
        return resultStr;
    }

    /// <summary>
    /// Public counterpart of RandSlotsIcon2 with the same linked-block and exclusion logic, except
    /// that it does not filter out ids 13, 12 or 11 when they are already on the board. Both
    /// arguments default to 0.
    /// </summary>
    public int F_GetRandomSlotsIcon( int RowNum = 0, int Pos = 0) {

        int id = 0;

        if (m_SlotPanel == EM_SlotPanelType.ThreeThreeThree && RowNum >= 1 && RowNum <= 3) {
            int index = Pos % m_IconEachRow[RowNum];
            int row = Pos / m_IconEachRow[RowNum];
            if (RowNum == 1 && index == 0) {
                if (Pos == 0) {
                    m_OldRandIcon.Clear();
                }
                int maxLen = Random.Range(0, 3);
                maxLen *= 3;
                maxLen += 56;

                m_OldRandIcon.Add(int.Parse(m_CanShowLongIcon[maxLen].show[2]));

                id = int.Parse(m_CanShowLongIcon[maxLen].show[2]);
            }
            else {
                int lastId = m_OldRandIcon[row];
                id = lastId + (RowNum - 1) * m_IconInRowCount + index;
            }
        }
        else {

            List<int> iconList = new List<int>(m_iconStyle);
            List<int> noIconList = new List<int>();

            if (m_NowMission.IconOut.ContainsKey(RowNum)) {
                noIconList = m_NowMission.IconOut[RowNum];
                for (int i = 0; i < noIconList.Count; i++) {
                    iconList.Remove(noIconList[i]);
                }
            }


            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpinInFreeSpin) {
                noIconList = m_NowMission.IconOutFreeSpin;
                for (int i = 0; i < noIconList.Count; i++) {
                    iconList.Remove(noIconList[i]);
                }
            }
            else {

                noIconList = m_NowMission.IconOutSpin;
                for (int i = 0; i < noIconList.Count; i++) {
                    iconList.Remove(noIconList[i]);
                }
            }

            if (iconList.Count == 0) {
                Debuger.LogError("当前没有可以随机的选择，位置是：");
                return 1;
            }

            int randomRe = Random.Range(0, 1000);
            randomRe %= iconList.Count;
            id =iconList[randomRe];
        }
        return id;
    }

    /// <summary>
    /// Returns null, not an empty list, for a reel key that initAllRow did not create.
    /// </summary>
    public List<string> F_GetImg(int index) {
        if (m_Imgs.ContainsKey(index))
            return m_Imgs[index];
        else
            return null;
    }


    /// <summary>
    /// 设置使用的线路
    /// </summary>
    /// <param name="isAdd"></param>
    public void F_SetUseRuleLine(bool isAdd) {

        // Steps the active line count and wraps it within 1..m_ruleNum: adding past the maximum
        // gives 1, and subtracting at 1 gives m_ruleNum.
        if (isAdd) {
            m_lineNum++;
            if (m_lineNum > m_ruleNum) {
                m_lineNum = 1;
            }
        }
        else {
            m_lineNum--;
            if (m_lineNum <= 0) {
                m_lineNum = m_ruleNum;
            }
        }
        // Every bet setter in this group ends with costNeedUseInfo after changing m_lineNum or
        // m_selMult.
        costNeedUseInfo();
    }

    public void F_SetSlotsMult(bool isAdd) {
        m_selMult = m_ControlMgr.m_DBMgr.m_LvDB.F_ChangeBet(isAdd);
        costNeedUseInfo();
    }

    public void F_SetMaxBet() {
        // Max bet also forces all lines on before asking the level database for the top
        // multiplier.
        m_lineNum = m_ruleNum;

        m_selMult = m_ControlMgr.m_DBMgr.m_LvDB.F_SetMaxBet();


        costNeedUseInfo();
    }

    public void F_SetPlayerBet(long betRe) {
        m_lineNum = m_ruleNum;

        // The chosen bet is kept locally and also passed to the level database, so both sides hold
        // the same value.
        m_selMult = betRe;
        m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayUseBet(m_selMult);

        costNeedUseInfo();
    }

    public void F_SetCanUseBet() {
        // Asks the level database for a bet valid for the current line count.
        m_selMult = m_ControlMgr.m_DBMgr.m_LvDB.F_FindCanUseBet(m_lineNum);

        costNeedUseInfo();
    }

    /// <summary>
    /// Posts a "wm" request with the same index in both "type" and "button", plus the mission id.
    /// The reply is handled by DoubleGame_CallBack.
    /// </summary>
    public void F_DoubleGameServer(int index) {
        NetManager.RequestCallbackStringTable callBack = DoubleGame_CallBack;
        Hashtable arg_table = new Hashtable();
        arg_table.Add("type", index.ToString());
        arg_table.Add("button", index.ToString());
        arg_table.Add("sid", m_NowMission.Id);//关卡ID
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("wm", arg_table, callBack, true);
    }

    private void DoubleGame_CallBack(string xml) {

        Debuger.Log("DoubleGame:" + xml);
        // LoadXml throws on a malformed reply, and in that case no event is sent.
        m_xmlDoc.LoadXml(xml);
        // The result counts as a win only when "wm" is exactly "true". A missing node or missing
        // attributes fall back to false and 0, and the DoubleGame event is sent in every parsed
        // case.
        XmlNode selectNode = m_xmlDoc.SelectSingleNode("root/result");
        if (selectNode != null) {
            if (selectNode.Attributes["wm"] != null) {
                m_DoubleGameResult=selectNode.Attributes["wm"].Value == "true";
            }
            else {
                m_DoubleGameResult = false;
            }

            if (selectNode.Attributes["poker"] != null) {
                m_DoubleGameResult2 = int.Parse(selectNode.Attributes["poker"].Value);
            }
            else {
                m_DoubleGameResult2 = 0;
            }

        }
        else {
            m_DoubleGameResult = false;
            m_DoubleGameResult2 = 0;
        }
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DoubleGame);
    }



    /// <summary>
    /// 倒计时任务相关
    /// </summary>
    public void F_TimeBarServer() {
        // Sends a spin request with "task" set so the reply carries timer-task data;
        // TimeBar_CallBack handles it.
        NetManager.RequestCallbackStringTable callBack = TimeBar_CallBack;
        Hashtable arg_table = new Hashtable();
        arg_table.Add("box", "1");//价格筹码类型

        arg_table.Add("line", m_lineNum);//路数
        arg_table.Add("bet", m_selMult);//下多少倍的



        arg_table.Add("sid", m_NowMission.Id);//关卡ID
        arg_table.Add("aid", m_ControlMgr.m_DBMgr.m_LvDB.V_FBAccount);


        arg_table.Add("task", "true");
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("spin", arg_table, callBack, true);
    }
    private void TimeBar_CallBack(string xml) {
        m_xmlDoc.LoadXml(xml);
        XmlNode selectNode = m_xmlDoc.SelectSingleNode("root/result");
        // The TimeBar event fires only when the "play" attribute exists, and that attribute must
        // contain a ':'. Text after the colon is split on '_' into time, type, progress and total,
        // e.g. "a:5_2_3_10" gives 5, 2, 3, 10. An empty part after the colon leaves the old values
        // in place but still fires the event.
        if (selectNode != null && selectNode.Attributes["play"] != null) {
            string playinfo = selectNode.Attributes["play"].Value;
            string[] splitInfo = playinfo.Split(':');
            //7_1_8_23
            if (splitInfo[1] != string.Empty) {
                string[] scrInfo = splitInfo[1].Split('_');
                m_TimeBarTime = int.Parse(scrInfo[0]);
                m_TimeBarType = int.Parse(scrInfo[1]);
                m_TimeBarGo = int.Parse(scrInfo[2]);
                m_TimeBarAll = int.Parse(scrInfo[3]);
            }
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.TimeBar, "1");
        }

    }


    /// <summary>
    /// Reads the "result" attribute of a top-level "task" node. When the node is missing, it calls
    /// DailyBar_CallBack with an empty string, which clears all daily-bar fields.
    /// </summary>
    public void DailyBarFirst(string xml) {
        m_xmlDoc.LoadXml(xml);
        XmlNode selectNode = m_xmlDoc.SelectSingleNode("task");
        if (selectNode != null) {
            DailyBar_CallBack(selectNode.Attributes["result"].Value);
        }
        else {
            DailyBar_CallBack(string.Empty);
        }
    }

    /// <summary>
    /// Expects at least five '_' parts. Part 2 is the total and part 3 the progress, in that order,
    /// and a sixth part is optional. For example, "2_abc_10_4_50" gives type 2, text "abc", total
    /// 10, progress 4, bonus 50 and bonus total 0.
    /// </summary>
    public void DailyBar_CallBack(string xml) {

        if (xml != string.Empty) {

            string[] scrInfo = xml.Split('_');
            m_DailyBarType = int.Parse(scrInfo[0]);
            m_DailyBarScr = scrInfo[1];
            m_DailyBarGo = int.Parse(scrInfo[3]);
            m_DailyBarAll = int.Parse(scrInfo[2]);
            m_DailyBarBonusC = int.Parse(scrInfo[4]);



            if (scrInfo.Length > 5) {
                m_DailyBarBonusAll = int.Parse(scrInfo[5]);
            }
            else {
                m_DailyBarBonusAll = 0;
            }
        }
        else {
            m_DailyBarType = 0;
            m_DailyBarScr = string.Empty;
            m_DailyBarGo = 0;
            m_DailyBarAll = 0;
            m_DailyBarBonusC = 0;

            m_DailyBarBonusAll = 0;
        }
    }
    /// <summary>
    /// 转轴初始化
    /// </summary>
    public void F_RandFromServer() {
        // Resets the line data before either path, so the local tutorial result and the server
        // reply both start from the same state.
        InitSlotsLine();
        // When V_NoviceTips is 0, no request is sent; a fixed local reply goes straight to
        // RandResult_CallBack, with its win set to the play cost truncated to int.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0) {
            string example = "<root><result  icons=\"5,2,3,4,5,1,5,4,3,4,3,2,5,1,1\"  win=\"" + ((int)(m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost)).ToString() + "\"  line=\"5,7,2,75|13,7,2,75|15,7,3,625\"  special=\"\"  plg=\"2000\"  exp=\"0\"  cutexp=\"0\"  /> </root>";
            m_IfSpinOnce = true;
            RandResult_CallBack(example);
            return;
        }

        // Sends the tutorial tracking event once, since the step flag is cleared. The two branches
        // differ only in the category label, and a level of 0 or below sends nothing.
        if (m_ControlMgr.m_DBMgr.m_LvDB.V_Level == 1) {
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo == "0" && m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep5) {
                m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep5 = false;
                m_ControlMgr.m_PhoneHelper.GetEventTrack("4_ClickSpin_N", "TutorialStep", "Tutorial", 1);
            }
        }
        else if (m_ControlMgr.m_DBMgr.m_LvDB.V_Level > 1) {
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo == "0" && m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep5) {
                m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep5 = false;
                m_ControlMgr.m_PhoneHelper.GetEventTrack("4_ClickSpin_N", "TutorialStep", "Tutorial_Old", 1);
            }
        }

        NetManager.RequestCallbackStringTable callBack = RandResult_CallBack;
        Hashtable arg_table = new Hashtable();
        arg_table.Add("box", "1");//价格筹码类型
        arg_table.Add("line", m_lineNum);//路数
        arg_table.Add("bet", m_selMult);//下多少倍的
        arg_table.Add("sid", m_NowMission.Id);//关卡ID
        arg_table.Add("aid", m_ControlMgr.m_DBMgr.m_LvDB.V_FBAccount);
        arg_table.Add("dailyTask", "true");

        // At most one prop is sent per spin, and wild takes precedence over double coin. The
        // chosen flag is cleared so the prop goes out only once.
        if (m_IfUseWild) {
            m_IfUseWild = false;
            arg_table.Add("prop", ((int)EM_PropType.PropWild).ToString());
        }
        else if (m_IfUseCoin) {
            m_IfUseCoin = false;
            arg_table.Add("prop", ((int)EM_PropType.PropDoubleCoin).ToString());

        }

        // All three select types send the same field. Resetting m_SendFreeSpinSelect to -1 makes
        // each free-spin choice go out on exactly one spin.
        if (m_FreeSpinSelectType == 0 && m_SendFreeSpinSelect != -1) {
            arg_table.Add("selFree", m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_SellectFreeSpinIndexOne[m_SendFreeSpinSelect].ToString());
            m_SendFreeSpinSelect = -1;
        }
        else if (m_FreeSpinSelectType == 1 && m_SendFreeSpinSelect != -1) {
            arg_table.Add("selFree", m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_SellectFreeSpinIndexOne[m_SendFreeSpinSelect].ToString());
            m_SendFreeSpinSelect = -1;
        }
        else if (m_FreeSpinSelectType == 2 && m_SendFreeSpinSelect != -1) {
            arg_table.Add("selFree", m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_SellectFreeSpinIndexOne[m_SendFreeSpinSelect].ToString());
            m_SendFreeSpinSelect = -1;
        }
        // Sends the jackpot choice only when jackpot icons exist, then resets the choice to -1 so
        // it is sent once.
        if (m_DoubleJackPotIconList.Count > 0 && m_SelectedDoubleJackPot != -1) {
            arg_table.Add("selJackpot", m_SelectedDoubleJackPot.ToString());
            m_SelectedDoubleJackPot = -1;
        }
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("spin", arg_table, callBack, true);
        // Set after posting; the tutorial path above sets it too, so both paths mark a spin in
        // progress.
        m_IfSpinOnce = true;

        Debuger.LogError("SPIN发送");
    }
    /// <summary>
    /// 根据深度重排序
    /// </summary>
    /// <param name="position"></param>
    /// <param name="maxrank"></param>
    /// <param name="rank"></param>
    private int GetDepth(int position, int maxrank, int rank) {
        // Depths are negative. The top rank returns one fixed value past every per-cell value; for
        // 3 per reel, 5 reels and maxrank 2 that is -(3*5*2+1) = -31.
        if (rank == maxrank) {
            return -(m_IconInRowCount * m_RowCount * maxrank + 1);
        }

        // The in-reel offset subtracts the heights of reels 1..c, not 0..c-1. For example, if
        // F_GetRowNum(7) gives 2 on a 3-per-reel board, then s = 6, leftdepth = 1 and p = 2, so
        // rank 0 gives -(12+1+1+0) = -14 and rank 1 gives -17.
        var c = F_GetRowNum(position);
        var s = 0;
        for (int j = 1; j <= c; j++) {
            s += m_IconEachRow[j];
        }
        var leftdepth = position - s;
        var p = m_RowCount - 1 - c;
        return -(p * m_IconInRowCount * maxrank + leftdepth + 1 + rank * m_IconInRowCount);
    }

    /// <summary>
    /// Does nothing unless at least one of the low or high id lists is non-empty. Low ids get rank
    /// 1, high ids get rank 0, and all others get rank 2, which is the fixed top depth when maxrank
    /// is 2.
    /// </summary>
    private void CheckAddIcon(int i) {
        int zDepth = 0;
        
        if (m_SlotsIconNumLow.Count > 0 || m_SlotsIconNumHigh.Count > 0) {
            if (m_SlotsIconNumLow.Contains(m_slotsIcon[i])) {
                // Only the low branch checks for an existing key. The other branches call
                // Dictionary.Add, which throws on a repeat, so each position must be visited once
                // after the dictionary is cleared, as stuffSlotsIcon2 does.
                if (!m_AddIconDList.ContainsKey(i)) {
                    zDepth = GetDepth(i, 2, 1);
                    m_AddIconDList.Add(i, zDepth);
                }
            }
            else if (m_SlotsIconNumHigh.Contains(m_slotsIcon[i])) {
                zDepth = GetDepth(i, 2, 0);
                m_AddIconDList.Add(i, zDepth);
            }
            else {
                zDepth = GetDepth(i, 2, 2);
                m_AddIconDList.Add(i, zDepth);
            }
        }
    }
    #endregion
}
