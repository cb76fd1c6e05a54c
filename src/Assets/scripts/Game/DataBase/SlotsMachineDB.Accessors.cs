/*
 * Holds and exposes one slot-machine mission's state as fields of this partial class.
 * F_SetJackPotMission and F_SetDragonsMission turn delimited strings into keyed dictionaries,
 * position lists and flags, clearing the old values first. SplitSpecWinStr fills three parallel
 * special-win lists that the F_GetSpeWin getters read back by shared index. The other getters read
 * the icon grid and the win-line lists by position and return a fixed fallback when the index is
 * past the end. ReadPlayTableConfig loads the mission's PlayTable XML into m_PlayerTable. The many
 * V_ properties pass fields straight through.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using UnityEngine;

public partial class SlotsMachineDB : DataBase
{
    #region 参数的外部调用
    /// <summary>
    /// Casts the id to EM_SoltsIconInfo and only logs. icon_bonus and icon_scattee get an info
    /// line, and any other id gets an error line. No state changes here.
    /// </summary>
    private void HandleSpecialInfo(int IconId)
    {
        EM_SoltsIconInfo nowIconType = (EM_SoltsIconInfo)IconId;

        switch (nowIconType)
        {
            case EM_SoltsIconInfo.icon_bonus:
                Debuger.Log("发现小游戏中奖");
                break;
            case EM_SoltsIconInfo.icon_scattee:
                Debuger.Log("发现免费摇动");
                break;
            default:
                Debuger.LogError("特殊中奖类型的图标不存在，图标id为：" + IconId);
                break;
        }
    }
    /// <summary>
    /// Expects at least three comma-separated parts, such as "3,7,x": 3 goes to m_speLine, 7 to
    /// m_spePoint and "x" to m_spePos. The three lists grow together, so one index names one
    /// special win in each list. Fewer parts throw IndexOutOfRangeException, and a non-integer in
    /// either of the first two throws FormatException.
    /// </summary>
    private void SplitSpecWinStr(string WinStr)
    { 
        string[] winSpe = WinStr.Split(',');
        m_speLine.Add(int.Parse(winSpe[0]));
        m_spePoint.Add(int.Parse(winSpe[1]));
        m_spePos.Add(winSpe[2]);
    }
    #endregion

    #region JackPot
    /// <summary>
    /// Clears the jackpot flag, the position list and the table first, so each call replaces the
    /// previous mission. Entries are comma-separated, each as "key_go_all_value_minbet". For
    /// example, "1_2_5_0.5_100" stores key 1 with JackPotGo 2, JackPotAll 5 and JackPotValue 0.5,
    /// and sets the min bet to 100. Both floats use the invariant culture, so the decimal mark is
    /// '.'.
    /// </summary>
    public void F_SetJackPotMission(string jackPotMission)
    {
        m_IsJackPot = false;
        // The position list is emptied here but not refilled by this method.
        m_JackPotPosData.Clear();
        m_JackPotData.Clear();

        string[] jackpotMissionArry = jackPotMission.Split(',');

        for (int i = 0; i < jackpotMissionArry.Length; i++)
        {
            JackPotData jackDataTemp = new JackPotData();

            string[] temp = jackpotMissionArry[i].Split('_');

            jackDataTemp.JackPotGo = int.Parse(temp[1]);
            jackDataTemp.JackPotAll = int.Parse(temp[2]);
            jackDataTemp.JackPotValue = float.Parse(temp[3], CultureInfo.InvariantCulture);
            // The min bet is overwritten by each entry, so the last entry's value wins.
            m_JackPotMinBet = float.Parse(temp[4], CultureInfo.InvariantCulture);
            // Dictionary.Add throws on a repeated key, leaving the earlier entries stored and the
            // rest unparsed.
            m_JackPotData.Add(int.Parse(temp[0]), jackDataTemp);
        }
    }

    /// <summary>
    /// Both branches give m_JackPotPosData.Count, so an empty list yields 0.
    /// </summary>
    public int F_GetJackPotPosCount()
    {
        if (m_JackPotPosData.Count > 0)
        {
            return m_JackPotPosData.Count;
        }
        return 0;
    }
    /// <summary>
    /// Returns the stored list itself, so callers' edits change this state. When the list is empty
    /// it returns null, not an empty list, so callers must check for null.
    /// </summary>
    public List<int> F_GetJackPotPosData()
    {
        if (m_JackPotPosData.Count > 0)
        {
            return m_JackPotPosData;
        }
        Debuger.Log("JackPotPosKey错误");
        return null;
    }

    public int F_GetJackPotCount()
    {
        if (m_JackPotData.Count > 0)
        {
            return m_JackPotData.Count;
        }
        return 0;
    }
    /// <summary>
    /// Looks up by the key taken from the first field of each entry, not by load order. A missing
    /// key logs and returns null.
    /// </summary>
    public JackPotData F_GetJackPotDataByIndex(int index)
    {
        if (m_JackPotData.ContainsKey(index))
        {
            return m_JackPotData[index];
        }
        Debuger.Log("JackPotKey错误");
        return null;
    }

    public bool V_IsJackPotBonus
    {
        get
        {
            return m_IsJackPotBonus;
        }

        set
        {
            m_IsJackPotBonus = value;
        }
    }

    public bool V_IfJackPotMinBetStart
    {
        get
        {
            return m_IfJackPotMinBetStart;
        }

        set
        {
            m_IfJackPotMinBetStart = value;
        }
    }

    public float V_JackPotMinBet
    {
        get
        {
            return m_JackPotMinBet;
        }
    }

    /// <summary>
    /// Reads and writes the bool m_IsJackPot, which F_SetJackPotMission resets to false.
    /// </summary>
    public bool V_JackPotValue
    {
        get
        {
            return m_IsJackPot;
        }

        set
        {
            m_IsJackPot = value;
        }
    }
    #endregion


    #region Dragons
    /// <summary>
    /// Input has four '|'-separated sections: comma-separated "index_all_go_bet" entries, a
    /// comma-separated position list that may be empty, the show bonus, and the bonus. For example,
    /// "1_3_0_2.5|4,9|10|20" stores dragon 1 and positions 4 and 9, and sets show bonus 10 and
    /// bonus 20. All dragon state is reset first.
    /// </summary>
    public void F_SetDragonsMission(string DragonsMission)
    {
        m_DragonsData.Clear();
        m_DragonsPosList.Clear();
        m_IsDragons = false;
        m_DragonsBonus = 0;
        m_DragonsShowBonus = 0;

        string[] DragonsMissionArry = DragonsMission.Split('|');
        string[] DragonsDataArry = DragonsMissionArry[0].Split(',');
        for (int i = 0; i < DragonsDataArry.Length; i++)
        {
            DragonsData DragonsDataTemp = new DragonsData();

            string[] temp = DragonsDataArry[i].Split('_');

            DragonsDataTemp.DragonsIndex = int.Parse(temp[0]);
            DragonsDataTemp.DragonsAll = int.Parse(temp[1]);
            DragonsDataTemp.DragonsGo = int.Parse(temp[2]);
            // The bet is parsed with the current culture's number format, while the jackpot floats
            // use the invariant culture.
            DragonsDataTemp.DragonsBet = float.Parse(temp[3]);

            // The key repeats temp[0], so it equals DragonsIndex. A repeated index makes Add
            // throw.
            m_DragonsData.Add(int.Parse(temp[0]), DragonsDataTemp);
        }
        // An empty position section leaves the list empty and m_IsDragons false. The flag turns
        // true only when at least one position was parsed.
        if (DragonsMissionArry[1] != string.Empty)
        {
            DragonsDataArry = DragonsMissionArry[1].Split(',');
            for (int i = 0; i < DragonsDataArry.Length; i++)
            {
                m_DragonsPosList.Add(int.Parse(DragonsDataArry[i]));
            }

            if (m_DragonsPosList.Count > 0)
            {
                m_IsDragons = true;
            }
        }
        // Sections 2 and 3 must be present. With fewer sections this throws after the dictionary
        // and position list are already filled.
        m_DragonsShowBonus = float.Parse(DragonsMissionArry[2]);
        m_DragonsBonus = float.Parse(DragonsMissionArry[3]);
    }
    public int F_GetDragonsCount()
    {
        if (m_DragonsData.Count > 0)
        {
            return m_DragonsData.Count;
        }
        return 0;
    }
    public DragonsData F_GetDragonsDataByIndex(int index)
    {
        if (m_DragonsData.ContainsKey(index))
        {
            return m_DragonsData[index];
        }
        Debuger.Log("DragonsKey错误");
        return null;
    }

    /// <summary>
    /// The setter swaps the list reference. The next F_SetDragonsMission clears whichever list is
    /// held then.
    /// </summary>
    public List<int> V_DragonsPosList
    {
        get
        {
            return m_DragonsPosList;
        }

        set
        {
            m_DragonsPosList = value;
        }
    }

    public float V_DragonsBonus
    {
        get
        {
            return m_DragonsBonus;
        }

        set
        {
            m_DragonsBonus = value;
        }
    }

    public float V_DragonsShowBonus
    {
        get
        {
            return m_DragonsShowBonus;
        }

        set
        {
            m_DragonsShowBonus = value;
        }
    }

    public bool V_DragonsValue
    {
        get
        {
            return m_IsDragons;
        }

        set
        {
            m_IsDragons = value;
        }
    }
    #endregion

    #region 各种飞龙数量
    /// <summary>
    /// Plain pass-through properties follow. Only m_IconEachRow below is also read inside this
    /// class, by F_GetRowNum.
    /// </summary>
    public int V_Dragon1Num
    {
        get
        {
            return m_Dragon1Num;
        }

        set
        {
            m_Dragon1Num = value;
        }
    }

    public int V_Dragon2Num
    {
        get
        {
            return m_Dragon2Num;
        }

        set
        {
            m_Dragon2Num = value;
        }
    }

    public int V_Dragon3Num
    {
        get
        {
            return m_Dragon3Num;
        }

        set
        {
            m_Dragon3Num = value;
        }
    }

    public int V_Dragon4Num
    {
        get
        {
            return m_Dragon4Num;
        }

        set
        {
            m_Dragon4Num = value;
        }
    }

    public bool V_IfDropCollect
    {
        get
        {
            return m_IfDropCollect;
        }

        set
        {
            m_IfDropCollect = value;
        }
    }

    public string V_DropName
    {
        get
        {
            return m_DropName;
        }

        set
        {
            m_DropName = value;
        }
    }

    public bool V_IfCollectMissionBonus
    {
        get
        {
            return m_IfCollectMissionBonus;
        }

        set
        {
            m_IfCollectMissionBonus = value;
        }
    }

    public bool V_IfStartAddProp
    {
        get
        {
            return m_IfStartAddProp;
        }

        set
        {
            m_IfStartAddProp = value;
        }
    }

    public bool V_IfGuidProp
    {
        get
        {
            return m_IfGuidProp;
        }

        set
        {
            m_IfGuidProp = value;
        }
    }
   

    public int V_AddPropType
    {
        get
        {
            return m_AddPropType;
        }

        set
        {
            m_AddPropType = value;
        }
    }

    public int V_AddPropValue
    {
        get
        {
            return m_AddPropValue;
        }

        set
        {
            m_AddPropValue = value;
        }
    }

    public int V_RowCount
    {
        get
        {
            return m_RowCount;
        }

        set
        {
            m_RowCount = value;
        }
    }

    public int V_RowPexL
    {
        get
        {
            return m_RowPexL;
        }

        set
        {
            m_RowPexL = value;
        }
    }

    public int V_RowPexW
    {
        get
        {
            return m_RowPexW;
        }

        set
        {
            m_RowPexW = value;
        }
    }

    public int V_IconInRowCount
    {
        get
        {
            return m_IconInRowCount;
        }

        set
        {
            m_IconInRowCount = value;
        }
    }

    public int V_AllIconCount
    {
        get
        {
            return m_AllIconCount;
        }

        set
        {
            m_AllIconCount = value;
        }
    }

    /// <summary>
    /// Per-row icon counts. F_GetRowNum sums them in order to map a flat icon index to its row.
    /// </summary>
    public List<int> V_IconEachRow
    {
        get
        {
            return m_IconEachRow;
        }

        set
        {
            m_IconEachRow = value;
        }
    }

    public List<int> V_AddIconEachRow
    {
        get
        {
            return m_AddIconEachRow;
        }

        set
        {
            m_AddIconEachRow = value;
        }
    }

    public long V_SmallWinTime
    {
        get
        {
            return m_SmallWinTime;
        }

        set
        {
            m_SmallWinTime = value;
        }
    }

    public long V_TinyWinTime
    {
        get
        {
            return m_TinyWinTime;
        }

        set
        {
            m_TinyWinTime = value;
        }
    }

    public long V_MidWinTime
    {
        get
        {
            return m_MidWinTime;
        }

        set
        {
            m_MidWinTime = value;
        }
    }
    #endregion

    /// <summary>
    /// Walks the rows and keeps a running total: row i covers indexes from the total before it up
    /// to, but not including, the total after it. With counts [3,4,3], index 5 falls in 3..6, so it
    /// returns 1. Index 10 or a negative index matches no row and gives -1.
    /// </summary>
    public int F_GetRowNum(int index)
    {
        int rowNumCompare0 = 0;
        int rowNumCompare1 = 0;
        for (int i = 0; i < m_IconEachRow.Count; i++)
        {
            rowNumCompare0 = rowNumCompare1;
            rowNumCompare1 += m_IconEachRow[i];
            if (rowNumCompare0 <= index && index < rowNumCompare1)
            {
                return i;
            }
        }
        return -1;
    }

    // 根据特定的中奖线的数目，获取中奖线的图标数目
    public int F_GetWinIconNumByLine(int lineIndex)
    {
        // m_winNum is indexed by the win line's position in this spin's results. An index past the
        // end logs an error and returns 1.
        if (lineIndex < m_winNum.Count)
        {
            return m_winNum[lineIndex];
        }
        Debuger.LogError("查询中奖图标数目的超过了中奖线的上限");
        return 1;
    }
    //根据中奖线数目，查询上面中奖图标的具体信息
    public int F_GetWinIconIdByLine(int lineIndex)
    {
        // Same position indexing as F_GetWinIconNumByLine, with the same fallback of 1.
        if (lineIndex < m_winPoint.Count)
        {
            return m_winPoint[lineIndex];
        }
        Debuger.LogError("查询中奖图标时超过了中奖线数的上限");

        return 1;
    }
    /// <summary>
    /// Falls back to -1, not 1 like the two getters above, so callers can tell a missing line
    /// apart.
    /// </summary>
    public int F_GetLineIdByIndex(int index)
    {
        if (index < m_winLine.Count)
        {
            return m_winLine[index];
        }
        Debuger.LogError("查询中奖线的序号大于已有线上限");
        return -1;
    }
    /// <summary>
    /// An index past the end returns an empty string and logs nothing.
    /// </summary>
    public string F_GetLineBonusByIndex(int index)
    {
        if (index < m_winLineBonus.Count)
        {
            return m_winLineBonus[index];
        }
        return string.Empty;
    }

    /// <summary>
    /// An index past the end returns null, not an empty string.
    /// </summary>
    public string F_GetLineIdListByIndex(int index)
    {
        if (index < m_winLineList.Count)
        {
            return m_winLineList[index];
        }
        return null;
    }

    /// <summary>
    /// The grid holds ints. This returns the icon as text, and "1" when the position is past the
    /// end.
    /// </summary>
    public string F_GetIconByIndex(int index)
    {
        if (index < m_slotsIcon.Count)
        {
            return m_slotsIcon[index].ToString();
        }
        Debuger.LogError("查询位置的图标信息没有，位置为：" + index);
        return "1";
    }

    /// <summary>
    /// Linear scan that stops at the first cell equal to Result. An empty grid gives false.
    /// </summary>
    public bool F_IfIconContains(int Result)
    {
        for (int i = 0; i < m_slotsIcon.Count; i++)
        {
            if(m_slotsIcon[i] == Result)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Builds a new list of every grid index holding Result, in ascending order. It is empty when
    /// nothing matches.
    /// </summary>
    public List<int> F_IconContainsList(int Result)
    {
        List<int> temList = new List<int>();
        for (int i = 0; i < m_slotsIcon.Count; i++)
        {
            if (m_slotsIcon[i] == Result)
            {
                temList.Add(i);
            }
        }
        return temList;
    }

    /// <summary>
    /// Integer form of F_GetIconByIndex, with 0 rather than "1" as the fallback.
    /// </summary>
    public int F_GetIconIntByIndex(int index)
    {
        if (index < m_slotsIcon.Count)
        {
            return m_slotsIcon[index];
        }
        Debuger.LogError("查询位置的图标信息没有，位置为：" + index);
        return 0;
    }


    /// <summary>
    /// Writes into the grid in place. An index past the end is ignored with no log.
    /// </summary>
    public void F_SetIconIntByIndex(int index,int Value)
    {
        if (index < m_slotsIcon.Count)
        {
            m_slotsIcon[index] = Value;
        }
    }


    /// <summary>
    /// m_speLine, m_spePoint and m_spePos are filled together by SplitSpecWinStr, so the same index
    /// reads one special win across these three getters.
    /// </summary>
    public int F_GetSpeWinLineIdByIndex(int index)
    {
        if (index < m_speLine.Count)
        {
            return m_speLine[index];
        }
        Debuger.LogError("当前特殊中奖里面没有指定序号的线：" + index);
        return 0;
    }

    public int F_GetSpeWinIconIdByIndex(int index)
    {
        if (index < m_spePoint.Count)
        {
            return m_spePoint[index];
        }
        Debuger.LogError("当前特殊中奖里面没有指定序号的图标：" + index);
        return 0;
    }

    public string F_GetSpeWinIconPosByIndex(int index)
    {
        if (index < m_spePos.Count)
        {
            return m_spePos[index];
        }
        Debuger.LogError("当前特殊中奖里面没有指定序号的图标位置：" + index);
        return string.Empty;
    }

    /// <summary>
    /// False as soon as any special-win line id is 0. An empty list gives true.
    /// </summary>
    public bool F_IsAllSpeWinLineHasId()
    {
        for (int i = 0; i < m_speLine.Count; i++)
        {
            if (m_speLine[i] == 0)
            {
                return false;
            }
        }
        return true;
    }

    public List<int> V_SlotsIconNumLow
    {
        get
        {
            return m_SlotsIconNumLow;
        }
    }

    public List<int> V_SlotsIconNumHigh
    {
        get
        {
            return m_SlotsIconNumHigh;
        }
    }

    public string V_addIconBgDown
    {
        get
        {
            return m_addIconBgDown;
        }
    }

    public List<string> V_AddIconOnce
    {
        get
        {
            return m_AddIconOnce;
        }
    }

    /// <summary>
    /// The setter replaces the whole dictionary rather than merging into it.
    /// </summary>
    public Dictionary<int, int> V_AddIconDList
    {
        get
        {
            return m_AddIconDList;
        }

        set
        {
            m_AddIconDList = value;
        }
    }

    public bool V_IfHotSymbol
    {
        get
        {
            return m_IfHotSymbol;
        }

        set
        {
            m_IfHotSymbol = value;
        }
    }

    public int V_HotSymbolTime
    {
        get
        {
            return m_HotSymbolTime;
        }
    }

    public float V_HotSymbolBonusPer
    {
        get
        {
            return m_HotSymbolBonusPer;
        }
    }

    public int V_HotSymbolIcon
    {
        get
        {
            return m_HotSymbolIcon;
        }
    }

    public List<int> V_HotSymbolPos
    {
        get
        {
            return m_HotSymbolPos;
        }
    }

    public float V_HotSymbolBonus
    {
        get
        {
            return m_HotSymbolBonus;
        }
    }

    public List<int> V_PositionBonusPos
    {
        get
        {
            return m_PositionBonusPos;
        }
    }

    public List<string> V_ScattarExtraPos
    {
        get
        {
            return m_ScattarExtraPos;
        }
    }

    public Dictionary<string, string> V_ScattarExtraNum
    {
        get
        {
            return m_ScattarExtraNum;
        }
    }

    public long V_PositionBonusBonus
    {
        get
        {
            return m_PositionBonusBonus;
        }
    }

    public float V_PositionBonusBonusOne
    {
        get
        {
            return m_PositionBonusBonusOne;
        }
    }

    public bool V_IfPositionBonusOnce
    {
        get
        {
            return m_IfPositionBonusOnce;
        }

        set
        {
            m_IfPositionBonusOnce = value;
        }
    }

    public int V_CompassWildStartPos
    {
        get
        {
            return m_CompassWildStartPos;
        }
    }

    public bool V_IfUseWild
    {
        get
        {
            return m_IfUseWild;
        }

        set
        {
            m_IfUseWild = value;
        }
    }

    public bool V_IfUseCoin
    {
        get
        {
            return m_IfUseCoin;
        }

        set
        {
            m_IfUseCoin = value;
        }
    }

    public int V_UseDoubleCoinResult
    {
        get
        {
            return m_UseDoubleCoinResult;
        }

        set
        {
            m_UseDoubleCoinResult = value;
        }
    }

    public List<int> V_UseWildResult
    {
        get
        {
            return m_UseWildResult;
        }

        set
        {
            m_UseWildResult = value;
        }
    }

    public bool V_IfWildProp
    {
        get
        {
            return m_IfWildProp;
        }

        set
        {
            m_IfWildProp = value;
        }
    }

    public int V_CompassWildDir
    {
        get
        {
            return m_CompassWildDir;
        }
    }

    public List<int> V_CompassWildEndPos
    {
        get
        {
            return m_CompassWildEndPos;
        }
    }

    public List<int> V_NtoNWildStartPos
    {
        get
        {
            return m_NtoNWildStartPos;
        }
    }

    public List<int> V_NtoNWildEndPos
    {
        get
        {
            return m_NtoNWildEndPos;
        }
    }

    public bool V_IfRespin
    {
        get
        {
            return m_IfRespin;
        }

        set
        {
            m_IfRespin = value;
        }
    }

    public int V_RespinNum
    {
        get
        {
            return m_RespinNum;
        }

        set
        {
            m_RespinNum = value;
        }
    }

    public int V_RespinAll
    {
        get
        {
            return m_RespinAll;
        }

        set
        {
            m_RespinAll = value;
        }
    }

    /// <summary>
    /// Returns the stored dictionary itself, and this property has no setter.
    /// </summary>
    public Dictionary<int, List<int>> V_RespinAnim
    {
        get
        {
            return m_RespinAnim;
        }
    }

    /// <summary>
    /// SlotsType holds styles as strings, so the enum is turned into its integer text before
    /// Contains. A style whose value is 3 matches the entry "3". An empty list gives false.
    /// </summary>
    public bool F_IsExitsSlotsType(EM_SlotsGameStyle type)
    {
        string temp = ((int)type).ToString();
        if (m_NowMission.SlotsType.Count > 0 && m_NowMission.SlotsType.Contains(temp))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 检查特效是否需要展示
    /// </summary>
    private void CheckSpecAndShow2()
    {
        // Acts only for missions whose SlotsType includes LongIcon.
        if (F_IsExitsSlotsType(EM_SlotsGameStyle.LongIcon))
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeNotLongIcon != string.Empty)
            {
                // With a non-empty V_FreeNotLongIcon, the check is skipped during a free spin that
                // has started without V_IsNewFreeSpin2, or when V_FirstEndFreeSpin is set.
                // Otherwise CheckLongIcon2 runs.
                if ((!m_ControlMgr.m_DBMgr.m_slotsDB.V_IsNewFreeSpin2 && m_ControlMgr.m_DBMgr.m_slotsDB.V_IsStartFreeSpin) || m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin)
                {
                    return;
                }
                else
                {
                    this.CheckLongIcon2();
                }
            }
            else
            {
                // With no V_FreeNotLongIcon value, long icons are checked on every call.
                this.CheckLongIcon2();
            }
        }
    }


    #region PlayTable
    /// <summary>
    /// Reads the "PlayTable" string for this mission from the resource pack and parses it as XML.
    /// It copies five attributes of each root/PlayTable node into m_PlayerTable.
    /// </summary>
    private void ReadPlayTableConfig()
    {
        string filename = m_NowMission.name;
        string result = m_ControlMgr.m_ResHelper.F_GetStringInResPack(filename, "PlayTable");
        if(result != null)
        {
            // Clearing XmlResolver keeps LoadXml from resolving external resources named in the
            // document.
            m_xmlDoc.XmlResolver = null;
            m_xmlDoc.LoadXml(result);
            XmlNodeList Company = m_xmlDoc.SelectNodes("root/PlayTable");
            if (Company != null && Company.Count > 0)
            {
                // Each node overwrites the same five fields, so the last PlayTable node wins.
                for (int i = 0; i < Company.Count; i++)
                {
                    // Every node must carry all five attributes. A missing one gives a null
                    // indexer result, and reading Value on it throws NullReferenceException.
                    m_PlayerTable.BackGround = Company[i].Attributes["BackGround"].Value;
                    m_PlayerTable.BG = Company[i].Attributes["BG"].Value;
                    m_PlayerTable.End = Company[i].Attributes["End"].Value;
                    m_PlayerTable.Left = Company[i].Attributes["Left"].Value;
                    m_PlayerTable.Right = Company[i].Attributes["Right"].Value;
                }
            }
        }
        else
        {
            // Without a resource, all five fields are blanked so the previous mission's table does
            // not linger. If the XML loads but holds no PlayTable node, the old values stay.
            m_PlayerTable.BackGround = string.Empty;
            m_PlayerTable.BG = string.Empty;
            m_PlayerTable.End = string.Empty;
            m_PlayerTable.Left = string.Empty;
            m_PlayerTable.Right = string.Empty;
        }
        
    }
    #endregion
}
