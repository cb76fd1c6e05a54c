/*
 * Holds the slot-machine catalogue that arrives from the server as XML and answers lookups on it.
 * A request method posts to the web helper, and its callback parses the reply into MissionInfo
 * objects. Each object is filed in one of four per-type dictionaries; the type named by
 * V_NeedMissionType is then copied into m_MissionDic, padded to a multiple of six with a shared
 * empty entry, and a one- or two-block catalogue is repeated to fill three or four blocks. Later
 * replies patch entries in place, overwrite jackpot values for missions grouped by pool id, and
 * queue jackpot and tournament notices that callers drain one id at a time. Every callback reloads
 * the same XmlDocument and reports through an event on m_ControlMgr.m_EventMgr.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System;

public class MissionDB : DataBase
{

    #region object info

    /// <summary>
    /// Counts every key in m_MissionDic, padding and repeated keys included, so a catalogue of six
    /// real slots reports 18.
    /// </summary>
    public int V_MissionNum { get { return m_MissionDic.Count; } }

    #region slots类型对象

    /// <summary>
    /// One slot's settings and live state, parsed from an s node of the slot-info XML; most fields
    /// keep their defaults unless the matching attribute or play-type entry is present.
    /// </summary>
    public class MissionInfo
    {
        public int Id;
        public int Index;
        public string name = string.Empty;
        public string icon;
        /// <summary>
        /// Filled from the p attribute with int.Parse, so the value must fit in an int even though
        /// the field is long.
        /// </summary>
        public long RewardPool;
        public int OpenRule;
        public long LastUseBet;
        public long LastUseBet2;
        public long ConstUseBet;
        /// <summary>
        /// 解锁条件 0 level 1 club level
        /// </summary>
        public int askType;
        /// <summary>
        /// 解锁值
        /// </summary>
        public int askValue;
        /// <summary>
        /// From the in attribute, 0 when absent.
        /// </summary>
        public int isNew;
        public bool NewGame;
        public bool isRace;
        public int CloseTime;
        public int AllTime;
        public int RaceType;
        public int popleNum;
        /// <summary>
        /// Set from tp only for race slots and kept as the raw string.
        /// </summary>
        public string RacePool = string.Empty;

        /// <summary>
        /// 挑战损耗选择框属性，0 无损耗， 大于0 有损耗需要选择项
        /// </summary>
        public bool IfFreeSel;
        /// <summary>
        /// 免费次数
        /// </summary>
        public int FreeTime;
        /// <summary>
        /// 免费总次数
        /// </summary>
        public int FreeAll;
        /// <summary>
        /// 免费总赔付
        /// </summary>
        public long FreeBonusAll;
        /// <summary>
        /// 是否包含小游戏
        /// </summary>
        public int MiniGame;
        /// <summary>
        /// Stays Selectlimit unless the gt attribute supplies an integer, which is cast to the enum
        /// without a range check.
        /// </summary>
        public EM_MiniGameType GameType = EM_MiniGameType.Selectlimit;
        /// <summary>
        /// 包文件大小
        /// </summary>
        public long FileSize;
        /// <summary>
        /// Parsed with float.Parse from the sv attribute, which every non-coming-soon slot must
        /// carry.
        /// </summary>
        public float NeedVer;
        /// <summary>
        /// 快速滚轴类型  0 不允许快速 1 允许快速
        /// </summary>
        public bool IsQuickRoll;
        /// <summary>
        /// 背景视频类型0 当前状态 1 打开背景视频 2 关闭背景视频
        /// </summary>
        public bool IsMovieBack;
        /// <summary>
        /// 视屏特效类型0 当前状态 1 打开视屏特效 2 关闭视屏特效
        /// </summary>
        public bool IsMovieFont;
        public bool IsUseMiniGame;
        /// <summary>
        /// Comma-separated st attribute, kept as strings in their original order.
        /// </summary>
        public List<string> SlotsType = new List<string>();
        //滚动条
        public int IconNowNum;

        public int IconFullNum;
        /// <summary>
        /// 滚动奖励
        /// </summary>
        public float IconBonus;
        public bool CollectMiniGame;
        //Jackpot滚动
        public int AllJackPotID;
        public long AllJackPotBonus;
        public int AllJackPotType;
        /// <summary>
        /// 出台的图标记录
        /// </summary>
        public Dictionary<int, List<int>> IconOut = new Dictionary<int, List<int>>();

        /// <summary>
        /// Icon ids from the comma-separated ne attribute; an empty value leaves the list empty.
        /// </summary>
        public List<int> IconOutSpin = new List<int>();

        /// <summary>
        /// Same format as IconOutSpin, read from the fe attribute.
        /// </summary>
        public List<int> IconOutFreeSpin = new List<int>();

        public Dictionary<int, string> StopIconLableDic = new Dictionary<int, string>();
        //Onejackpot
        public int OneJackPotGo;
        public int OneJackPotAll;
        public long OneJackPotMinor;
        public long OneJackPotMajor;
        public long OneJackPotMega;

        public float MinBet;

        public bool IsCome;

        //初始收集图为分隔图标集合
        public int CollectSprite;
        /// <summary>
        /// 本次选择的免费一二参数 1索引值 2奖金值 3次数值
        /// </summary>
        public List<int> m_SellectFreeSpinIndexOne = new List<int>();
        /// <summary>
        /// Filled together with m_SellectFreeSpinIndexOne and m_SellectFreeSpinNumOne from the sf
        /// attribute, so position n in all three lists describes the same choice.
        /// </summary>
        public List<long> m_SellectFreeSpinBonusOne = new List<long>();
        public List<int> m_SellectFreeSpinNumOne = new List<int>();
        //资源下载地址
        public string DownUrl = string.Empty;
        //Icon下载地址
        public string IconUrl = string.Empty;
        //图标动画下载地址
        public string IconAniUrl = string.Empty;

        public bool IfRespin;
        public int RespinNum;
        public int RespinAll;

        public Dictionary<int, GameObject> RespinLockPosList = new Dictionary<int, GameObject>();

        /// <summary>
        /// Appended to from the fourth field of the sh attribute; a field of "0" adds nothing.
        /// </summary>
        public List<EM_PlayMovieTrigger> requireMovie = new List<EM_PlayMovieTrigger>();

        /// <summary>
        /// 图标押注区间
        /// </summary>
        public Dictionary<float, int> IconBet = new Dictionary<float, int>();
        /// <summary>
        /// 图标口袋金额类型
        /// </summary>
        public int AllJackPotPanelType = -1;

        /// <summary>
        /// Jackpot values from the IndiaAllJackPot play entry; JackPot_CallBack later overwrites
        /// them by position, so its value list can't be longer than this one.
        /// </summary>
        public List<long> AllJackPot = new List<long>();

        /// <summary>
        /// Optional third part of the IndiaAllJackPot entry, parsed as floats.
        /// </summary>
        public List<float> AllJackPotBet = new List<float>();

        public List<int> AllJackPotDia = new List<int>();

        public int HighRoller;

        /// <summary>
        /// 小游戏集齐金币（12金币）出现的外版
        /// </summary>
        public string CollectSprite9 = "0";

        /// <summary>
        /// Raw payload of the CollectIconChIcon play entry; CollectSprite9 likewise takes the
        /// CollectSprite payload, and both keep "0" when their entry is missing or empty.
        /// </summary>
        public string CollectSprite12 = "0";

        /// <summary>
        /// 躺赢可拿关卡开关 1开 0关
        /// </summary>
        public bool islcok = true;

        /// <summary>
        /// Respin payload mapped as position to icon list; for "0-1,2|3-4" it holds 0 → [1, 2] and
        /// 3 → [4].
        /// </summary>
        public Dictionary<int, List<int>> RespinAnim = new Dictionary<int, List<int>>();

        public string JackPot = string.Empty;

        /// <summary>
        /// Raw DragonsBar payload, stored without further parsing.
        /// </summary>
        public string Dragons = string.Empty;

        /// <summary>
        /// Read from ci only for slots flagged is_c=1, which skip every other attribute.
        /// </summary>
        public string ComeIcon = string.Empty;

        #region newrespin

        /// <summary>
        /// True when the ReSpinNew entry gives a current spin count above zero.
        /// </summary>
        public bool m_IfNewRespin;
        public int RespinSpinNumNow;
        public int RespinSpinNumAll;
        public int counterNum;
        /// <summary>
        /// Fourth '_' part of the ReSpinNew payload, split on commas, or null when that part is
        /// absent.
        /// </summary>
        public string[] RespinNewInfo;
        public bool RespinBonusStart;
        public long RespinBonus;

        #endregion

        #region collectwild

        /// <summary>
        /// Set only by the CollectWildTwo entry; CollectWildSame fills CollectWildSurplusNum
        /// instead.
        /// </summary>
        public string[] CollectWildPos;
        public string[] CollectWildSurplusNum;
        /// <summary>
        /// Written by both CollectWildTwo and CollectWildSame, so when a slot has both, the later
        /// entry in the pl list wins.
        /// </summary>
        public string[] CollectWildBet;

        #endregion

        #region collecticon

        public string[] CollectIconBonus;
        /// <summary>
        /// Split on '|' rather than ',', unlike the bonus list next to it.
        /// </summary>
        public string[] CollectIconJackPot;
        public string CollectIconBonusNow;
        public int CollectIconBonusPos;

        #endregion

        #region toprespin

        /// <summary>
        /// The three TopCollectMove values, in the order total, current, reward.
        /// </summary>
        public float AllTopCollectNum;

        public float NowTopCollectNum;

        public int RewardTopCollectNum;

        #endregion

        #region oncejackpot

        /// <summary>
        /// Written by both ReSpinNew and OnceJackPot from a minor,major,grand triple; whichever
        /// comes later in the pl list wins.
        /// </summary>
        public long OnceMinor;

        public long OnceGrand;

        public long OnceMajor;

        public string[] OnceCollectPos;

        public int OnceCollectNum;

        public long OnceRewardNum;

        #endregion

        //倍数押注区间
        public List<long> JackpotBet = new List<long>();

        //btc图标
        public string btc = string.Empty;

        /// <summary>
        /// Raw bets attribute, left empty when absent.
        /// </summary>
        public string NewBet = string.Empty;
    }

    #endregion
    #region slots返回场景jackpot对象

    /// <summary>
    /// One notice from the jackpot or tournament reply; the same type serves both lists, and bonus
    /// stays a string.
    /// </summary>
    public class ScenceJackPotInfo
    {
        public string id = string.Empty;
        public int type;
        public int sid;
        public string name = string.Empty;
        public string bonus;
    }
    #endregion
    #endregion
    #region all received data  - tempose

    /// <summary>
    /// Keys are slot positions taken from the chosen type's Index values, plus any filler and
    /// repeat keys; SortedDictionary keeps them ascending, which F_GetChapterInfoByIndex relies on
    /// for positional lookup.
    /// </summary>
    public SortedDictionary<int, MissionInfo> m_MissionDic = new SortedDictionary<int, MissionInfo>();

    /// <summary>
    /// One dictionary per slots type "0" to "3", keyed by Index; an Index repeated within one type
    /// makes Add throw.
    /// </summary>
    public SortedDictionary<int, MissionInfo> m_MissionDic0 = new SortedDictionary<int, MissionInfo>();

    public SortedDictionary<int, MissionInfo> m_MissionDic1 = new SortedDictionary<int, MissionInfo>();

    public SortedDictionary<int, MissionInfo> m_MissionDic2 = new SortedDictionary<int, MissionInfo>();

    public SortedDictionary<int, MissionInfo> m_MissionDic3 = new SortedDictionary<int, MissionInfo>();

    /// <summary>
    /// A single shared filler placed under every padding key, so a change made through one padding
    /// slot shows in all of them.
    /// </summary>
    public MissionInfo MissionEmpty = new MissionInfo();

    /// <summary>
    /// Persists between parses; a slots node without a type attribute reuses the last type read, or
    /// "0" at first.
    /// </summary>
    string m_MissionType = "0";

    static Dictionary<string, int> start_queue;
    static Dictionary<string, int> finish_queue;

    private static Dictionary<string, int> requests_queue;

    #endregion

    #region slots_unityLogic
    /// <summary>
    /// Chooses which per-type dictionary is copied into m_MissionDic at the end of
    /// SlotsInfo_CallBack, where it is read through m_ControlMgr.m_DBMgr.m_MissionDB.
    /// </summary>
    public string V_NeedMissionType = "0";

    /// <summary>
    /// Shared by every callback here; each one reloads it with LoadXml, replacing the previous
    /// reply.
    /// </summary>
    XmlDocument m_xmlDoc = new XmlDocument();
    public MissionDB()
    {
    }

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

    public int V_UnlockValue
    {
        get
        {
            return m_UnlockValue;
        }
        set
        {
            m_UnlockValue = value;
        }
    }
    int m_UnlockValue;

    /// <summary>
    /// 当前传奇之城显示版本
    /// </summary>
    public int V_GroupScoreIndex
    {
        get
        {
            return m_NowGroupIndexVal;
        }
        set
        {
            m_NowGroupIndexVal = value;
            // Also writes the value through to the setting store's V_LastShowGroup, so the two
            // stay equal after each set.
            m_ControlMgr.m_DBMgr.m_SettingDB.V_LastShowGroup = m_NowGroupIndexVal;
        }
    }

    int m_NowGroupIndexVal;

    public int V_NeedIndexVal
    {
        get { return m_NeedIndexVal; }
        set { m_NeedIndexVal = value; }
    }

    int m_NeedIndexVal;

    /// <summary>
    /// 当前关卡index
    /// </summary>
    public float V_MissionIndex
    {
        get { return m_NowMissionVal; }
        set { m_NowMissionVal = value; }
    }

    float m_NowMissionVal;

    public int V_IconIndex
    {
        get
        {
            return m_IconIndex;
        }
        set
        {
            m_IconIndex = value;
        }
    }


    int m_IconIndex;

    /// <summary>
    /// 当前想要进入的关卡ID  返回主页会马上自动进入，完成后清零
    /// </summary>
    public int V_WantEnterMission
    {
        get
        {
            return m_WantEnterMission;
        }
        set
        {
            m_WantEnterMission = value;
        }
    }

    /// <summary>
    /// Starts at -1.
    /// </summary>
    int m_WantEnterMission = -1;
    /// <summary>
    /// 敬请期待关卡
    /// </summary>
    public List<string> V_ComingSoon
    {
        get
        {
            return m_ComingSoon;
        }
    }

    List<string> m_ComingSoon = new List<string>();

    /// <summary>
    /// Tells whether a jackpot notice id is waiting; pair it with F_GetScenceJackPotIndex, which
    /// removes the id it returns.
    /// </summary>
    public bool F_IfScenceJackPotIndex()
    {
        if (m_ScenceJackPotIndex.Count > 0)
            return true;
        return false;
    }

    /// <summary>
    /// Dequeues the oldest notice id in arrival order, or returns an empty string when none is
    /// waiting; the notice itself stays in m_ScenceJackPot for F_GetScenceJackPot.
    /// </summary>
    public string F_GetScenceJackPotIndex()
    {
        if (m_ScenceJackPotIndex.Count > 0)
        {
            string a = m_ScenceJackPotIndex[0];
            m_ScenceJackPotIndex.RemoveAt(0);
            return a;
        }
        return string.Empty;
    }

    public bool F_IfScenceTournamentIndex()
    {
        if (m_ScenceTournamentIndex.Count > 0)
            return true;
        return false;
    }

    /// <summary>
    /// Same queue behaviour as F_GetScenceJackPotIndex, for the tournament notices filled by
    /// Race_CallBack.
    /// </summary>
    public string F_GetScenceTournamentIndex()
    {
        if (m_ScenceTournamentIndex.Count > 0)
        {
            string a = m_ScenceTournamentIndex[0];
            m_ScenceTournamentIndex.RemoveAt(0);
            return a;
        }
        return string.Empty;
    }

    /// <summary>
    /// Ids in the order JackPot_CallBack first saw them; an id already in m_ScenceJackPot is not
    /// queued again, and nothing in this class clears that dictionary.
    /// </summary>
    List<string> m_ScenceJackPotIndex = new List<string>();

    /// <summary>
    /// Notice details by id; an entry stays here after its id has been dequeued.
    /// </summary>
    Dictionary<string, ScenceJackPotInfo> m_ScenceJackPot = new Dictionary<string, ScenceJackPotInfo>();

    List<string> m_ScenceTournamentIndex = new List<string>();

    Dictionary<string, ScenceJackPotInfo> m_ScenceTournament = new Dictionary<string, ScenceJackPotInfo>();


    /// <summary>
    /// Returns null for an unknown id rather than throwing.
    /// </summary>
    public ScenceJackPotInfo F_GetScenceJackPot(string index)
    {
        if (m_ScenceJackPot.ContainsKey(index))
            return m_ScenceJackPot[index];
        return null;
    }

    public ScenceJackPotInfo F_GetScenceTournament(string index)
    {
        if (m_ScenceTournament.ContainsKey(index))
            return m_ScenceTournament[index];
        return null;
    }

    /// <summary>
    /// Returns the mission Ids registered under a jackpot pool id by SlotsInfo_CallBack, or null
    /// when the pool is unknown; the list returned is the stored one, not a copy.
    /// </summary>
    public List<int> F_GetMissionPool(int index)
    {
        if (m_MissionPool.ContainsKey(index))
            return m_MissionPool[index];
        return null;
    }

    /// <summary>
    /// Adds two fixed names on each call, so calling it twice leaves duplicates.
    /// </summary>
    public void AddComingSoon()
    {
        m_ComingSoon.Add("VampireCash");
        m_ComingSoon.Add("TellersMagic");
    }

    /// <summary>
    /// List.Remove drops only the first match, so a name added twice needs two calls.
    /// </summary>
    public void DelComingSoon(string temp)
    {
        if (m_ComingSoon.Contains(temp))
        {
            m_ComingSoon.Remove(temp);
        }
    }
    public void ClearComingSoon()
    {
        m_ComingSoon.Clear();
    }

    /// <summary>
    /// Maps a jackpot pool id to the Ids of the missions sharing it; rebuilt on each full slot-info
    /// parse and read by JackPot_CallBack.
    /// </summary>
    Dictionary<int, List<int>> m_MissionPool = new Dictionary<int, List<int>>();

    /// <summary>
    /// Scans m_MissionDic in key order and returns the first entry whose Id matches; repeated keys
    /// share one object, so the same object is found whichever key holds it. A miss logs an error
    /// and returns null.
    /// </summary>
    public MissionInfo F_GetChapterInfoById(int id)
    {
        foreach (KeyValuePair<int, MissionInfo> item in m_MissionDic)
        {
            if (item.Value.Id == id)
            {
                return item.Value;
            }
        }
        Debuger.LogError(("没有找到对应id下的章节信息，章节序号为：" + id));
        return null;
    }

    /// <summary>
    /// Matches on Id modulo 1000, so an id of 5 finds a slot whose Id is 1005 or 2005, whichever
    /// sits under the lower key.
    /// </summary>
    public MissionInfo F_GetChapterInfoById2(int id)
    {
        foreach (KeyValuePair<int, MissionInfo> item in m_MissionDic)
        {
            if (item.Value.Id % 1000 == id)
            {
                return item.Value;
            }
        }
        Debuger.LogError(("没有找到对应id下的章节信息，章节序号为：" + id));
        return null;
    }

    /// <summary>
    /// Index is a position in key order, not a key: with keys 0, 1, 2 and 6, an Index of 3 returns
    /// the entry under key 6. An Index equal to Count passes the guard, walks the whole dictionary
    /// and returns null.
    /// </summary>
    public MissionInfo F_GetChapterInfoByIndex(int Index)
    {
        int i = 0;
        if (Index > m_MissionDic.Count || Index < 0)
        { 
            return null; 
        }
        foreach (KeyValuePair<int, MissionInfo> item in m_MissionDic)
        {
            if (i == Index)
            {
                return item.Value;
            }
            i++;
        }
        return null;
    }

    /// <summary>
    /// Exact, case-sensitive match on name; unlike the Id lookups, a miss logs nothing.
    /// </summary>
    public MissionInfo F_GetChapterInfoByName(string name)
    {
        foreach (KeyValuePair<int, MissionInfo> item in m_MissionDic)
        {
            if (item.Value.name == name)
            {
                return item.Value;
            }
        }

        return null;
    }

    /// <summary>
    /// 战胜BOSS增加免费次数
    /// </summary>
    public void F_ChangeMissionFreeSpin(int id, bool isAdd, int time)
    {
        // The key is an m_MissionDic key, not a mission Id. No bound is applied, so subtracting
        // more than the current count leaves FreeTime negative, and because repeated keys share
        // one object the change shows under each of them.
        if (m_MissionDic.ContainsKey(id))
        {
            if (isAdd)
            {
                m_MissionDic[id].FreeTime += time;
            }
            else
            {
                m_MissionDic[id].FreeTime -= time;
            }
        }
    }

    /// <summary>
    /// Unlocks only level-type requirements (askType 0) at or below lv, and never locks anything
    /// again; with lv 10, a slot asking 8 opens and one asking 12 stays locked.
    /// </summary>
    public void CheckIsMissionIsOpen(int lv)
    {
        foreach (KeyValuePair<int, MissionInfo> item in m_MissionDic)
        {
            if (item.Value.askType == 0 && item.Value.askValue <= lv)
            {
                item.Value.islcok = false;
            }
        }
    }

    public void F_GetMissionDownload(int lv)
    {
        int des = 9999;
        foreach (KeyValuePair<int, MissionInfo> item in m_MissionDic)
        {
            if (item.Value.askType == 0 && item.Value.askValue > lv && des > item.Value.askValue)
            {
                des = item.Value.askValue;
            }
        }

    }

    #region net work

    public void F_GetAllSlotsInfo()
    {
        // Routes the getSlotInfo reply to SlotsInfo_CallBack with ifScence left false, so its
        // completion event carries "0".
        NetManager.RequestCallbackStringTable requestCallback = xml => SlotsInfo_CallBack(xml);
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getSlotInfo", null, requestCallback, true);
    }

    /// <summary>
    /// 获取当前版本所有SLOTS信息回调
    /// </summary>
    public void SlotsInfo_CallBack(string xml, bool ifScence = false)
    {
        // Marks the shared filler as a coming-soon style entry before any padding uses it.
        MissionEmpty.IsCome = true;
        m_xmlDoc.LoadXml(xml);

        string downLoadUrl = string.Empty;
        string slotsJackpotUrl = string.Empty;

        // The base node's rs attribute is the prefix for package URLs and its is attribute the
        // prefix for icon URLs; each s node also has an rs of its own, parsed later as a file
        // size.
        XmlNode baseNode = m_xmlDoc.SelectSingleNode("root/base");
        if (baseNode != null)
        {
            if (baseNode.Attributes["rs"] != null)
            {
                downLoadUrl = baseNode.Attributes["rs"].Value;
            }

            if (baseNode.Attributes["is"] != null)
            {
                slotsJackpotUrl = baseNode.Attributes["is"].Value;
            }
        }

        XmlNodeList nodeSlots = m_xmlDoc.SelectNodes("root/slots");
        if (nodeSlots != null)
        {
            // An empty reply returns here, before the dictionaries are cleared, so the previous
            // catalogue stays and no missionInfoOk event is sent.
            if (nodeSlots.Count == 0)
                return;
            // Everything derived from the previous reply is dropped, including the pool membership
            // that JackPot_CallBack uses.
            m_MissionDic.Clear();
            m_MissionDic0.Clear();
            m_MissionDic1.Clear();
            m_MissionDic2.Clear();
            m_MissionDic3.Clear();
            m_MissionPool.Clear();
            for (int i = 0; i < nodeSlots.Count; i++)
            {
                if (nodeSlots[i].Attributes["type"] != null)
                {
                    m_MissionType = nodeSlots[i].Attributes["type"].Value;
                }
                // The XPath selects the s children of every slots node with this type value, not
                // only those of nodeSlots[i]; the type string is spliced into the query unchanged.
                XmlNodeList missionNodes = m_xmlDoc.SelectNodes("root/slots[@type='" + m_MissionType + "']/s");
                if (missionNodes != null)
                {
                    if (missionNodes.Count == 0)
                        continue;
                    for (int k = 0; k < missionNodes.Count; k++)
                    {
                        MissionInfo mInfo = new MissionInfo();
                        // sid is read without a null check, as are f, fn, fb, g, d, io, itm and sv
                        // below, so each s node needs them, or parsing stops with an exception and
                        // no event is sent.
                        mInfo.Id = int.Parse(missionNodes[k].Attributes["sid"].Value);
                        if (missionNodes[k].Attributes["n"] != null)
                        {
                            mInfo.name = missionNodes[k].Attributes["n"].Value;
                        }

                        if (missionNodes[k].Attributes["i"] != null)
                        {
                            mInfo.Index = int.Parse(missionNodes[k].Attributes["i"].Value);
                        }
                        // A slot flagged is_c=1 must carry ci; it is filed by Index with only Id,
                        // name, Index, IsCome and ComeIcon set, and skips the rest of the parse.
                        if (missionNodes[k].Attributes["is_c"] != null && int.Parse(missionNodes[k].Attributes["is_c"].Value) == 1)
                        {
                            mInfo.IsCome = true;
                            mInfo.ComeIcon = missionNodes[k].Attributes["ci"].Value;

                            // Types other than "0" to "3" match no case, so such slots are
                            // dropped.
                            switch (m_MissionType)
                            {
                                case "0":
                                    m_MissionDic0.Add(mInfo.Index, mInfo);
                                    break;
                                case "1":
                                    m_MissionDic1.Add(mInfo.Index, mInfo);
                                    break;
                                case "2":
                                    m_MissionDic2.Add(mInfo.Index, mInfo);
                                    break;
                                case "3":
                                    m_MissionDic3.Add(mInfo.Index, mInfo);
                                    break;
                            }
                            continue;
                        }
                        else
                        {
                            if (missionNodes[k].Attributes["res"] != null)
                            {
                                // The package URL is the base rs prefix plus this slot's res
                                // value; without a base node the prefix is empty.
                                mInfo.DownUrl = downLoadUrl + missionNodes[k].Attributes["res"].Value;
                            }

                            if (missionNodes[k].Attributes["levelani"] != null)
                            {
                                mInfo.IconAniUrl = missionNodes[k].Attributes["levelani"].Value;
                            }

                            if (missionNodes[k].Attributes["si"] != null)
                            {
                                string str = slotsJackpotUrl + missionNodes[k].Attributes["si"].Value;
                                mInfo.IconUrl = str;
                            }

                            // sf lists comma-separated choices of the form index_bonus_count;
                            // "0_500_10,1_800_5" yields indexes [0, 1], bonuses [500, 800] and
                            // counts [10, 5]. Each choice needs all three parts.
                            if (missionNodes[k].Attributes["sf"] != null)
                            {
                                mInfo.IfFreeSel = true;
                                List<int> a = new List<int>();
                                List<long> b = new List<long>();
                                List<int> c = new List<int>();
                                string[] freeInfo = missionNodes[k].Attributes["sf"].Value.Split(',');
                                for (int j = 0; j < freeInfo.Length; j++)
                                {
                                    string[] freeInfoEach = freeInfo[j].Split('_');
                                    a.Add(int.Parse(freeInfoEach[0]));
                                    b.Add(long.Parse(freeInfoEach[1]));
                                    c.Add(int.Parse(freeInfoEach[2]));
                                }
                                mInfo.m_SellectFreeSpinIndexOne = a;
                                mInfo.m_SellectFreeSpinBonusOne = b;
                                mInfo.m_SellectFreeSpinNumOne = c;
                            }

                            // These required counts feed the btc rule near the end, which keeps
                            // btc only when FreeTime and MiniGame are both 0.
                            mInfo.FreeTime = int.Parse(missionNodes[k].Attributes["f"].Value);
                            mInfo.FreeAll = int.Parse(missionNodes[k].Attributes["fn"].Value);
                            mInfo.FreeBonusAll = long.Parse(missionNodes[k].Attributes["fb"].Value);
                            mInfo.MiniGame = int.Parse(missionNodes[k].Attributes["g"].Value);
                            if (missionNodes[k].Attributes["gt"] != null)
                            {
                                mInfo.GameType = (EM_MiniGameType)(int.Parse(missionNodes[k].Attributes["gt"].Value));
                            }
                            if (missionNodes[k].Attributes["p"] != null)
                            {
                                mInfo.RewardPool = int.Parse(missionNodes[k].Attributes["p"].Value);
                            }
                            if (missionNodes[k].Attributes["r"] != null)
                            {
                                mInfo.OpenRule = int.Parse(missionNodes[k].Attributes["r"].Value);
                            }
                            if (missionNodes[k].Attributes["rq"] != null)
                            {
                                mInfo.askType = int.Parse(missionNodes[k].Attributes["rq"].Value);
                            }
                            if (missionNodes[k].Attributes["a"] != null)
                            {
                                mInfo.askValue = int.Parse(missionNodes[k].Attributes["a"].Value);
                            }
                            if (missionNodes[k].Attributes["ic"] != null)
                            {
                                mInfo.icon = missionNodes[k].Attributes["ic"].Value;
                            }
                            // ice groups are split on '_' and the ids inside each group on ',';
                            // the group's position becomes its key, and an empty group still gets
                            // an empty list, so "1,2__3" gives 0 → [1, 2], 1 → [] and 2 → [3].
                            if (missionNodes[k].Attributes["ice"] != null)
                            {
                                mInfo.IconOut.Clear();
                                string[] outIcons = missionNodes[k].Attributes["ice"].Value.Split('_');
                                for (int j = 0; j < outIcons.Length; j++)
                                {
                                    List<int> data = new List<int>();
                                    if (outIcons[j] != string.Empty)
                                    {
                                        string[] outIconString = outIcons[j].Split(',');
                                        for (int s = 0; s < outIconString.Length; s++)
                                        {
                                            data.Add(int.Parse(outIconString[s]));
                                        }
                                    }
                                    mInfo.IconOut.Add(j, data);
                                }
                            }
                            // ne, bj and fe follow one pattern: a present but empty attribute
                            // clears the list, and a missing one leaves the new object's empty
                            // list.
                            if (missionNodes[k].Attributes["ne"] != null)
                            {
                                mInfo.IconOutSpin.Clear();
                                if (missionNodes[k].Attributes["ne"].Value != string.Empty)
                                {
                                    string[] outIcons = missionNodes[k].Attributes["ne"].Value.Split(',');
                                    for (int j = 0; j < outIcons.Length; j++)
                                    {
                                        mInfo.IconOutSpin.Add(int.Parse(outIcons[j]));
                                    }
                                }
                            }
                            if (missionNodes[k].Attributes["bj"] != null)
                            {
                                mInfo.JackpotBet.Clear();
                                if (missionNodes[k].Attributes["bj"].Value != string.Empty)
                                {
                                    string[] resultBetList = missionNodes[k].Attributes["bj"].Value.Split(',');
                                    for (int j = 0; j < resultBetList.Length; j++)
                                    {
                                        mInfo.JackpotBet.Add(long.Parse(resultBetList[j]));
                                    }
                                }
                            }

                            if (missionNodes[k].Attributes["fe"] != null)
                            {
                                mInfo.IconOutFreeSpin.Clear();
                                if (missionNodes[k].Attributes["fe"].Value != string.Empty)
                                {
                                    string[] outIcons = missionNodes[k].Attributes["fe"].Value.Split(',');
                                    for (int j = 0; j < outIcons.Length; j++)
                                    {
                                        mInfo.IconOutFreeSpin.Add(int.Parse(outIcons[j]));
                                    }
                                }
                            }
                            if (missionNodes[k].Attributes["rs"] != null)
                            {
                                mInfo.FileSize = long.Parse(missionNodes[k].Attributes["rs"].Value);
                            }
                            mInfo.LastUseBet = long.Parse(missionNodes[k].Attributes["d"].Value);
                            if (missionNodes[k].Attributes["lb"] != null)
                            {
                                mInfo.ConstUseBet = long.Parse(missionNodes[k].Attributes["lb"].Value);
                            }

                            // io of 0 means locked and any other integer unlocked; this replaces
                            // the true default of islcok.
                            mInfo.islcok = int.Parse(missionNodes[k].Attributes["io"].Value) == 0;
                            mInfo.isRace = int.Parse(missionNodes[k].Attributes["itm"].Value) == 1;
                            mInfo.NeedVer = float.Parse(missionNodes[k].Attributes["sv"].Value);
                            if (missionNodes[k].Attributes["mb"] != null)
                            {
                                mInfo.MinBet = float.Parse(missionNodes[k].Attributes["mb"].Value);
                            }
                            else
                            {
                                mInfo.MinBet = 0;
                            }
                            if (missionNodes[k].Attributes["st"] != null)
                            {
                                mInfo.SlotsType =
                                    new List<string>(
                                        (IEnumerable<string>)
                                            (missionNodes[k].Attributes["st"].Value.Split(',')));
                            }
                            // sh needs at least four comma fields: quick roll, background movie,
                            // movie effect and movie triggers, plus an optional fifth for the
                            // mini-game; a flag is on only when its field parses to 1. For
                            // "1,0,1,2_5", IsQuickRoll and IsMovieFont are true, triggers 2 and 5
                            // are added, and IsUseMiniGame is false.
                            if (missionNodes[k].Attributes["sh"] != null)
                            {
                                string[] changeData = missionNodes[k].Attributes["sh"].Value.Split(',');
                                mInfo.IsQuickRoll = int.Parse(changeData[0]) == 1;
                                mInfo.IsMovieBack = int.Parse(changeData[1]) == 1;
                                mInfo.IsMovieFont = int.Parse(changeData[2]) == 1;
                                if (changeData[3] != "0")
                                {
                                    string[] reqData = changeData[3].Split('_');
                                    for (int j = 0; j < reqData.Length; j++)
                                    {
                                        EM_PlayMovieTrigger temp = (EM_PlayMovieTrigger)(int.Parse(reqData[j]));
                                        mInfo.requireMovie.Add(temp);
                                    }
                                }

                                if (changeData.Length > 4)
                                {
                                    mInfo.IsUseMiniGame = int.Parse(changeData[4]) == 1;
                                }
                                else
                                {
                                    mInfo.IsUseMiniGame = false;
                                }
                            }
                            // Race slots need tdt, tt, tty, tp and tps; other slots keep the
                            // default values for these fields.
                            if (mInfo.isRace)
                            {
                                mInfo.AllTime = int.Parse(missionNodes[k].Attributes["tdt"].Value);
                                mInfo.CloseTime = int.Parse(missionNodes[k].Attributes["tt"].Value);
                                mInfo.RaceType = int.Parse(missionNodes[k].Attributes["tty"].Value);
                                mInfo.RacePool = missionNodes[k].Attributes["tp"].Value;
                                mInfo.popleNum = int.Parse(missionNodes[k].Attributes["tps"].Value);
                            }
                            if (missionNodes[k].Attributes["in"] != null)
                            {
                                mInfo.isNew = int.Parse(missionNodes[k].Attributes["in"].Value);
                            }
                            else
                            {
                                mInfo.isNew = 0;
                            }

                            if (missionNodes[k].Attributes["newgame"] != null)
                            {
                                mInfo.NewGame = int.Parse(missionNodes[k].Attributes["newgame"].Value) == 1;
                            }
                            else
                            {
                                mInfo.NewGame = false;
                            }

                            // IconBet ends up null both when ib is missing and when it is empty,
                            // so readers must check for null. Otherwise it holds comma-separated
                            // key_value pairs, the key parsed as float and the value as int; a
                            // repeated key throws.
                            if (missionNodes[k].Attributes["ib"] != null)
                            {
                                if (missionNodes[k].Attributes["ib"].Value == string.Empty)
                                {
                                    mInfo.IconBet = null;
                                }
                                else
                                {
                                    string[] temp = missionNodes[k].Attributes["ib"].Value.Split(',');
                                    mInfo.IconBet.Clear();
                                    for (int q = 0; q < temp.Length; q++)
                                    {
                                        string[] rs = temp[q].Split('_');
                                        mInfo.IconBet.Add(float.Parse(rs[0]), int.Parse(rs[1]));
                                    }
                                }
                            }
                            else
                            {
                                mInfo.IconBet = null;
                            }

                            // These values are read before pl, so a WalletBar or GeniesCollect
                            // play entry overrides what i_n, i_ns and ic_b set here.
                            if (missionNodes[k].Attributes["i_n"] != null)
                            {
                                mInfo.IconNowNum = int.Parse(missionNodes[k].Attributes["i_n"].Value);
                            }
                            else
                            {
                                mInfo.IconNowNum = 0;
                            }
                            if (missionNodes[k].Attributes["i_ns"] != null)
                            {
                                mInfo.IconFullNum = int.Parse(missionNodes[k].Attributes["i_ns"].Value);
                            }
                            else
                            {
                                mInfo.IconFullNum = 0;
                            }
                            if (missionNodes[k].Attributes["ic_b"] != null)
                            {
                                mInfo.IconBonus = float.Parse(missionNodes[k].Attributes["ic_b"].Value);
                            }
                            else
                            {
                                mInfo.IconBonus = 0;
                            }

                            // pl holds ';'-separated entries of the form type:payload. An entry
                            // without ':' throws at reqInfo[1], any text after a second ':' is
                            // ignored, and unknown types fall to the default case.
                            if (missionNodes[k].Attributes["pl"] != null)
                            {
                                string[] changeData = missionNodes[k].Attributes["pl"].Value.Split(';');
                                for (int o = 0; o < changeData.Length; o++)
                                {
                                    string[] reqInfo = changeData[o].Split(':');
                                    int reqType = int.Parse(reqInfo[0]);
                                    switch (reqType)
                                    {
                                        // The payload is minor,major,grand_now_all_info:
                                        // "100,500,2000_3_10_a,b" sets the three amounts to 100,
                                        // 500 and 2000, RespinSpinNumNow to 3 and RespinSpinNumAll
                                        // to 10, turns m_IfNewRespin on, and stores ["a", "b"] in
                                        // RespinNewInfo.
                                        case (int)EM_NewPlayType.ReSpinNew:
                                            {
                                                if (reqInfo[1] != string.Empty)
                                                {
                                                    string[] tempData = reqInfo[1].Split('_');
                                                    string[] rewardInfo = tempData[0].Split(',');
                                                    mInfo.OnceMinor = long.Parse(rewardInfo[0]);
                                                    mInfo.OnceMajor = long.Parse(rewardInfo[1]);
                                                    mInfo.OnceGrand = long.Parse(rewardInfo[2]);
                                                    // With fewer than three '_' parts, the spin counts
                                                    // are reset and the new respin stays off, even when
                                                    // the amounts were given.
                                                    if (tempData.Length >= 3)
                                                    {
                                                        mInfo.RespinSpinNumAll = int.Parse(tempData[2]);
                                                        mInfo.RespinSpinNumNow = int.Parse(tempData[1]);
                                                        if (mInfo.RespinSpinNumNow > 0)
                                                        {
                                                            mInfo.m_IfNewRespin = true;
                                                        }
                                                        else
                                                        {
                                                            mInfo.m_IfNewRespin = false;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        mInfo.RespinSpinNumAll = 0;
                                                        mInfo.RespinSpinNumNow = 0;
                                                        mInfo.m_IfNewRespin = false;
                                                    }
                                                    if (tempData.Length >= 4)
                                                    {
                                                        mInfo.RespinNewInfo = tempData[3].Split(',');
                                                    }
                                                    else
                                                    {
                                                        mInfo.RespinNewInfo = null;
                                                    }
                                                }
                                                else
                                                {
                                                    mInfo.m_IfNewRespin = false;
                                                    mInfo.RespinBonus = 0;
                                                    mInfo.RespinSpinNumAll = 0;
                                                    mInfo.RespinSpinNumNow = 0;
                                                    mInfo.OnceMinor = 0;
                                                    mInfo.OnceMajor = 0;
                                                    mInfo.OnceGrand = 0;
                                                    mInfo.RespinNewInfo = null;
                                                }
                                            }
                                            break;
                                        // Both parts are required; a payload without '_' throws at
                                        // tempData[1].
                                        case (int)EM_NewPlayType.CollectWildTwo:
                                            {
                                                if (reqInfo[1] != string.Empty)
                                                {
                                                    string[] tempData = reqInfo[1].Split('_');
                                                    mInfo.CollectWildPos = tempData[0].Split(',');
                                                    mInfo.CollectWildBet = tempData[1].Split(',');
                                                }
                                                else
                                                {
                                                    mInfo.CollectWildPos = null;
                                                }
                                            }
                                            break;

                                        case (int)EM_NewPlayType.CollectWildSame:
                                            {
                                                if (reqInfo[1] != string.Empty)
                                                {
                                                    string[] tempData = reqInfo[1].Split('_');
                                                    mInfo.CollectWildSurplusNum = tempData[0].Split(',');
                                                    mInfo.CollectWildBet = tempData[1].Split(',');
                                                }
                                                else
                                                {
                                                    mInfo.CollectWildSurplusNum = null;
                                                }
                                            }
                                            break;

                                        // The jackpot part is split on '|' and the bonus part on
                                        // ','; both parts must be present.
                                        case (int)EM_NewPlayType.CollectIconJackPot:
                                            {
                                                if (reqInfo[1] != string.Empty)
                                                {
                                                    string[] tempData = reqInfo[1].Split('_');
                                                    mInfo.CollectIconJackPot = tempData[0].Split('|');
                                                    mInfo.CollectIconBonus = tempData[1].Split(',');
                                                }
                                                else
                                                {
                                                    mInfo.CollectIconJackPot = null;
                                                    mInfo.CollectIconBonus = null;
                                                }
                                            }
                                            break;

                                        // Fills the same minor, major and grand fields as
                                        // ReSpinNew; an empty payload also clears OnceCollectPos
                                        // and OnceRewardNum, which are otherwise left untouched
                                        // here.
                                        case (int)EM_NewPlayType.OnceJackPot:
                                            {
                                                if (reqInfo[1] != string.Empty)
                                                {
                                                    string[] tempData = reqInfo[1].Split('_');
                                                    string[] rewardInfo = tempData[0].Split(',');
                                                    mInfo.OnceMinor = long.Parse(rewardInfo[0]);
                                                    mInfo.OnceMajor = long.Parse(rewardInfo[1]);
                                                    mInfo.OnceGrand = long.Parse(rewardInfo[2]);
                                                }
                                                else
                                                {
                                                    mInfo.OnceMinor = 0;
                                                    mInfo.OnceMajor = 0;
                                                    mInfo.OnceGrand = 0;
                                                    mInfo.OnceCollectPos = null;
                                                    mInfo.OnceRewardNum = 0;
                                                }
                                            }
                                            break;

                                        // The payload is total_current_reward, so "50_12_3" gives
                                        // 50, 12 and 3.
                                        case (int)EM_NewPlayType.TopCollectMove:
                                            {
                                                if (reqInfo[1] != string.Empty)
                                                {
                                                    string[] tempData = reqInfo[1].Split('_');
                                                    mInfo.AllTopCollectNum = float.Parse(tempData[0]);
                                                    mInfo.NowTopCollectNum = float.Parse(tempData[1]);
                                                    mInfo.RewardTopCollectNum = int.Parse(tempData[2]);
                                                }
                                                else
                                                {
                                                    mInfo.AllTopCollectNum = 0;
                                                    mInfo.NowTopCollectNum = 0;
                                                    mInfo.RewardTopCollectNum = 0;
                                                }
                                            }
                                            break;

                                        // Overrides the i_n, i_ns and ic_b values parsed above
                                        // with a now_full_bonus payload.
                                        case (int)EM_NewPlayType.WalletBar:
                                            {
                                                if (reqInfo[1] != string.Empty)
                                                {
                                                    string[] tempData = reqInfo[1].Split('_');
                                                    mInfo.IconNowNum = int.Parse(tempData[0]);
                                                    mInfo.IconFullNum = int.Parse(tempData[1]);
                                                    mInfo.IconBonus = float.Parse(tempData[2]);
                                                }
                                                else
                                                {
                                                    mInfo.IconNowNum = 0;
                                                    mInfo.IconFullNum = 0;
                                                    mInfo.IconBonus = 0;
                                                }

                                            }
                                            break;

                                        // Uses the same counter fields as WalletBar but has no
                                        // bonus part; IconBonus and CollectMiniGame are forced to
                                        // 0 and false.
                                        case (int)EM_NewPlayType.GeniesCollect:
                                            {
                                                if (reqInfo[1] != string.Empty)
                                                {
                                                    string[] tempData = reqInfo[1].Split('_');
                                                    mInfo.IconNowNum = int.Parse(tempData[0]);
                                                    mInfo.IconFullNum = int.Parse(tempData[1]);
                                                    mInfo.IconBonus = 0;
                                                    mInfo.CollectMiniGame = false;
                                                }
                                                else
                                                {
                                                    mInfo.IconNowNum = 0;
                                                    mInfo.IconFullNum = 0;
                                                    mInfo.IconBonus = 0;
                                                    mInfo.CollectMiniGame = false;
                                                }
                                            }
                                            break;

                                        // The payload is num_all_anim, where anim holds
                                        // '|'-separated position-icons groups: "2_5_0-1,2|3-4"
                                        // sets RespinNum to 2, RespinAll to 5, RespinAnim to 0 →
                                        // [1, 2] and 3 → [4], and IfRespin to true. A repeated
                                        // position throws.
                                        case (int)EM_NewPlayType.Respin:
                                            {

                                                if (reqInfo[1] != string.Empty)
                                                {
                                                    mInfo.RespinAnim.Clear();
                                                    string[] tempData = reqInfo[1].Split('_');
                                                    mInfo.RespinNum = int.Parse(tempData[0]);
                                                    mInfo.RespinAll = int.Parse(tempData[1]);
                                                    string[] icondata = tempData[2].Split('|');

                                                    for (int f = 0; f < icondata.Length; f++)
                                                    {
                                                        int ints = 0;
                                                        List<int> dda = new List<int>();
                                                        string[] ds = icondata[f].Split('-');
                                                        ints = int.Parse(ds[0]);
                                                        string[] se = ds[1].Split(',');
                                                        for (int s = 0; s < se.Length; s++)
                                                        {
                                                            dda.Add(int.Parse(se[s]));
                                                        }
                                                        mInfo.RespinAnim.Add(ints, dda);
                                                    }
                                                    mInfo.IfRespin = true;
                                                }
                                                else
                                                {
                                                    // An empty payload sets RespinNum to -1 rather than
                                                    // 0.
                                                    mInfo.IfRespin = false;
                                                    mInfo.RespinNum = -1;
                                                    mInfo.RespinAll = 0;
                                                    mInfo.RespinAnim.Clear();
                                                }
                                            }
                                            break;

                                        case (int)EM_NewPlayType.DragonsBar:
                                            {
                                                if (reqInfo[1] != string.Empty)
                                                {
                                                    mInfo.Dragons = reqInfo[1];
                                                }
                                                else
                                                {
                                                    mInfo.Dragons = string.Empty;
                                                }
                                            }
                                            break;

                                        // The payload is pool_values[_bets]. The slot's Id joins
                                        // its pool's list in m_MissionPool whatever type the slot
                                        // belongs to, so JackPot_CallBack may later look up Ids
                                        // that are not in m_MissionDic.
                                        case (int)EM_NewPlayType.IndiaAllJackPot:
                                            {
                                                if (reqInfo[1] != string.Empty)
                                                {
                                                    string[] tempData = reqInfo[1].Split('_');
                                                    mInfo.AllJackPotID = int.Parse(tempData[0]);
                                                    if (m_MissionPool.ContainsKey(mInfo.AllJackPotID))
                                                    {
                                                        m_MissionPool[mInfo.AllJackPotID].Add(mInfo.Id);
                                                    }
                                                    else
                                                    {
                                                        List<int> ids = new List<int>()
                                                    {
                                                        mInfo.Id
                                                    };
                                                        m_MissionPool.Add(mInfo.AllJackPotID, ids);
                                                    }

                                                    string[] spliteData = tempData[1].Split(',');
                                                    mInfo.AllJackPot.Clear();
                                                    for (int r = 0; r < spliteData.Length; r++)
                                                    {
                                                        mInfo.AllJackPot.Add(long.Parse(spliteData[r]));
                                                    }
                                                    // More than three values select panel type 1, and
                                                    // three or fewer select 0; without this entry the
                                                    // type stays -1.
                                                    if (spliteData.Length > 3)
                                                    {
                                                        mInfo.AllJackPotPanelType = 1;
                                                    }
                                                    else
                                                    {
                                                        mInfo.AllJackPotPanelType = 0;
                                                    }
                                                    if (tempData.Length > 2)
                                                    {
                                                        spliteData = tempData[2].Split(',');
                                                        mInfo.AllJackPotBet.Clear();
                                                        for (int r = 0; r < spliteData.Length; r++)
                                                        {
                                                            mInfo.AllJackPotBet.Add(float.Parse(spliteData[r]));
                                                        }
                                                    }
                                                }

                                            }
                                            break;

                                        // The payload is go_all_minor,major,mega; an empty payload
                                        // leaves these fields untouched.
                                        case (int)EM_NewPlayType.OneJackPot:
                                            {
                                                if (reqInfo[1] != string.Empty)
                                                {
                                                    string[] tempData = reqInfo[1].Split('_');
                                                    mInfo.OneJackPotGo = int.Parse(tempData[0]);
                                                    mInfo.OneJackPotAll = int.Parse(tempData[1]);

                                                    string[] jackpotData = tempData[2].Split(',');
                                                    mInfo.OneJackPotMinor = long.Parse(jackpotData[0]);
                                                    mInfo.OneJackPotMajor = long.Parse(jackpotData[1]);
                                                    mInfo.OneJackPotMega = long.Parse(jackpotData[2]);
                                                }
                                            }
                                            break;

                                        case (int)EM_NewPlayType.CollectSprite:
                                            {
                                                if (reqInfo[1] != string.Empty)
                                                {
                                                    mInfo.CollectSprite9 = reqInfo[1];
                                                }
                                            }
                                            break;
                                        case (int)EM_NewPlayType.CollectIconChIcon:
                                            {
                                                if (reqInfo[1] != string.Empty)
                                                {
                                                    mInfo.CollectSprite12 = reqInfo[1];
                                                }
                                            }
                                            break;
                                        default:
                                            break;
                                    }
                                }
                            }
                            else
                            {
                                // With no pl attribute, Dragons is cleared and the other play-type
                                // fields keep their defaults.
                                mInfo.Dragons = string.Empty;
                            }
                            if (missionNodes[k].Attributes["i_j"] != null)
                            {
                                mInfo.JackPot = missionNodes[k].Attributes["i_j"].Value;
                            }
                            else
                            {
                                mInfo.JackPot = string.Empty;
                            }
                            if (missionNodes[k].Attributes["bets"] != null)
                            {
                                mInfo.NewBet = missionNodes[k].Attributes["bets"].Value;
                            }
                            if (missionNodes[k].Attributes["btc"] != null)
                            {
                                // This check reads FreeTime, MiniGame and both respin flags set
                                // above, so it must stay after the pl parse; a slot with free
                                // spins, a mini-game or any respin gets an empty btc even when the
                                // attribute exists.
                                if (mInfo.FreeTime == 0 && mInfo.MiniGame == 0 && !mInfo.IfRespin && !mInfo.m_IfNewRespin)
                                {
                                    mInfo.btc = missionNodes[k].Attributes["btc"].Value;
                                }
                                else
                                {
                                    mInfo.btc = string.Empty;
                                }
                            }
                            else
                            {
                                mInfo.btc = string.Empty;
                            }

                            // Index is the key, so two slots of one type with the same or a
                            // missing i attribute make Add throw.
                            switch (m_MissionType)
                            {
                                case "0":
                                    m_MissionDic0.Add(mInfo.Index, mInfo);
                                    break;
                                case "1":
                                    m_MissionDic1.Add(mInfo.Index, mInfo);
                                    break;
                                case "2":
                                    m_MissionDic2.Add(mInfo.Index, mInfo);
                                    break;
                                case "3":
                                    m_MissionDic3.Add(mInfo.Index, mInfo);
                                    break;
                            }
                        }
                    }
                }
            }

            // Only the type selected by V_NeedMissionType reaches m_MissionDic, and its entries
            // are the same objects as in the per-type dictionary, so an edit through either shows
            // in both.
            switch (m_ControlMgr.m_DBMgr.m_MissionDB.V_NeedMissionType)
            {
                case "0":
                    foreach (int item in m_MissionDic0.Keys)
                    {
                        m_MissionDic.Add(item, m_MissionDic0[item]);
                    }
                    break;
                case "1":
                    foreach (int item in m_MissionDic1.Keys)
                    {
                        m_MissionDic.Add(item, m_MissionDic1[item]);
                    }
                    break;
                case "2":
                    foreach (int item in m_MissionDic2.Keys)
                    {
                        m_MissionDic.Add(item, m_MissionDic2[item]);
                    }
                    break;
                case "3":
                    foreach (int item in m_MissionDic3.Keys)
                    {
                        m_MissionDic.Add(item, m_MissionDic3[item]);
                    }
                    break;

            }

            // Pads to the next multiple of six with MissionEmpty, under keys counting up from the
            // current count. The condition re-reads Count on each pass: for 8 entries it adds
            // four, under keys 8 to 11, and stops when Count reaches 12. A padding key equal to an
            // existing Index makes Add throw.
            if (m_MissionDic.Count % 6 != 0)
            {
                int index = m_MissionDic.Count;
                for (int i = 0; i < m_MissionDic.Count % 6; i++)
                {
                    m_MissionDic.Add(index++, MissionEmpty);
                }
            }

            // With exactly one block of six, every key k is repeated at k+6 and k+12 to give three
            // blocks, so keys 0 to 5 become 0 to 17; with two blocks, each key is repeated at k+12
            // to give four. Larger catalogues are left as they are. The repeats share objects
            // rather than copies.
            if (m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic.Count / 6 == 1)
            {
                List<int> temp = new List<int>(m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic.Keys);
                for (int i = 0; i < temp.Count; i++)
                {
                    m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic.Add(temp[i] + 6, m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic[temp[i]]);
                    m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic.Add(temp[i] + 12, m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic[temp[i]]);
                }
            }
            else if (m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic.Count / 6 == 2)
            {
                List<int> temp = new List<int>(m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic.Keys);
                for (int i = 0; i < temp.Count; i++)
                {
                    m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic.Add(temp[i] + 12, m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic[temp[i]]);
                }
            }
            // ifScence changes only the event argument, "1" instead of "0".
            if (ifScence)
            {
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.missionInfoOk, "1", null);
            }
            else
            {
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.missionInfoOk, "0", null);
            }
        }
    }


    /// <summary>
    /// Patches entries already in m_MissionDic by key and then sends missionInfoOk with "0"; slots
    /// whose index is not a key are skipped, and no filler or repeated keys are created.
    /// </summary>
    public void UpdateSlotsInfo_CallBack(string xml)
    {
        m_xmlDoc.LoadXml(xml);

        XmlNodeList nodeSlots = m_xmlDoc.SelectNodes("root/slots");
        if (nodeSlots != null)
        {
            if (nodeSlots.Count == 0)
                return;

            for (int i = 0; i < nodeSlots.Count; i++)
            {
                // index, sid, name, free, game, defBet, isOpen and istm are all read without null
                // checks, as are the tm* race attributes when istm is 1.
                int tempInt = int.Parse(nodeSlots[i].Attributes["index"].Value);
                if (m_MissionDic.ContainsKey(tempInt))
                {
                    // When the key holds a shared object, such as a repeat or MissionEmpty, the
                    // update shows under every key pointing at it, including the Index, which is
                    // set to this key.
                    m_MissionDic[tempInt].Index = tempInt;
                    m_MissionDic[tempInt].Id = int.Parse(nodeSlots[i].Attributes["sid"].Value);
                    m_MissionDic[tempInt].name = nodeSlots[i].Attributes["name"].Value;
                    m_MissionDic[tempInt].FreeTime = int.Parse(nodeSlots[i].Attributes["free"].Value);
                    m_MissionDic[tempInt].MiniGame = int.Parse(nodeSlots[i].Attributes["game"].Value);
                    m_MissionDic[tempInt].LastUseBet = long.Parse(nodeSlots[i].Attributes["defBet"].Value);
                    m_MissionDic[tempInt].islcok = int.Parse(nodeSlots[i].Attributes["isOpen"].Value) == 0;
                    m_MissionDic[tempInt].isRace = int.Parse(nodeSlots[i].Attributes["istm"].Value) == 1;

                    if (m_MissionDic[tempInt].isRace)
                    {
                        m_MissionDic[tempInt].AllTime = int.Parse(nodeSlots[i].Attributes["tmdutime"].Value);
                        m_MissionDic[tempInt].CloseTime = int.Parse(nodeSlots[i].Attributes["tmtime"].Value);
                        m_MissionDic[tempInt].RaceType = int.Parse(nodeSlots[i].Attributes["tmtype"].Value);
                        m_MissionDic[tempInt].RacePool = nodeSlots[i].Attributes["tmpool"].Value;
                        m_MissionDic[tempInt].popleNum = int.Parse(nodeSlots[i].Attributes["tmplayers"].Value);
                    }
                }
            }
            // Sent once after the loop, even when no key matched; an empty reply returns earlier
            // and sends no event.
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.missionInfoOk, "0", null);
        }
    }
    #endregion
    /// <summary>
    /// Posts getTourNotice and hands the reply to Race_CallBack.
    /// </summary>
    public void F_GetRaceInfo()
    {
        NetManager.RequestCallbackStringTable requestCallback = Race_CallBack;
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getTourNotice", null, requestCallback, true);
    }

    /// <summary>
    /// Adds each notice with an unseen id to m_ScenceTournament and queues its id for
    /// F_GetScenceTournamentIndex, then sends JackPotMissonOk with "2"; an empty reply sends
    /// nothing.
    /// </summary>
    public void Race_CallBack(string xml)
    {
        m_xmlDoc.LoadXml(xml);
        Debuger.Log("Jackpot日志：" + xml);
        XmlNodeList nodeSlots = m_xmlDoc.SelectNodes("root/notice");
        if (nodeSlots != null)
        {
            if (nodeSlots.Count == 0)
                return;

            for (int i = 0; i < nodeSlots.Count; i++)
            {
                string tempInt = nodeSlots[i].Attributes["id"].Value;
                if (!m_ScenceTournament.ContainsKey(tempInt))
                {
                    ScenceJackPotInfo ss = new ScenceJackPotInfo();
                    ss.id = tempInt;
                    ss.type = int.Parse(nodeSlots[i].Attributes["type"].Value);
                    ss.sid = int.Parse(nodeSlots[i].Attributes["sid"].Value);
                    ss.name = nodeSlots[i].Attributes["name"].Value;
                    ss.bonus = nodeSlots[i].Attributes["bonus"].Value;
                    m_ScenceTournament.Add(tempInt, ss);
                    m_ScenceTournamentIndex.Add(tempInt);
                }
            }
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.JackPotMissonOk, "2", null);
        }
    }

    #region Scence_Jackpot
    /// <summary>
    /// Posts getJackpot and hands the reply to JackPot_CallBack.
    /// </summary>
    public void F_GetJackPotInfo()
    {
        NetManager.RequestCallbackStringTable requestCallback = JackPot_CallBack;
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getJackpot", null, requestCallback, false);
    }

    /// <summary>
    /// Handles two parts of one reply in order: pool values first, followed by JackPotMissonOk with
    /// "0", then notices, followed by "1".
    /// </summary>
    public void JackPot_CallBack(string xml)
    {
        m_xmlDoc.LoadXml(xml);
        Debuger.Log("Jackpot日志：" + xml);
        XmlNodeList nodes = m_xmlDoc.SelectNodes("root/pool");
        if (nodes != null)
        {
            // A reply with no pool nodes returns here, so its notices are not read either.
            if (nodes.Count == 0)
                return;

            for (int i = 0; i < nodes.Count; i++)
            {
                int missionIndex = int.Parse(nodes[i].Attributes["id"].Value);
                string[] jackpotarr = nodes[i].Attributes["value"].Value.Split(',');
                // The value at position j overwrites AllJackPot[j] of every mission in the pool,
                // so a value list longer than a mission's AllJackPot list throws; pool ids not in
                // m_MissionPool are ignored.
                if (m_MissionPool.ContainsKey(missionIndex))
                {
                    foreach (var item in m_MissionPool[missionIndex])
                    {
                        for (int j = 0; j < jackpotarr.Length; j++)
                        {
                            // Each pool member is looked up in m_MissionDic; an Id present only in
                            // an unselected type logs an error once per value and is skipped.
                            if (F_GetChapterInfoById(item) != null)
                            {
                                F_GetChapterInfoById(item).AllJackPot[j] = long.Parse(jackpotarr[j]);
                            }
                        }
                    }
                }
            }
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.JackPotMissonOk, "0", null);
        }

        // The notice part works like Race_CallBack but fills m_ScenceJackPot and its queue; an
        // empty notice list returns without the "1" event.
        XmlNodeList nodeSlots = m_xmlDoc.SelectNodes("root/notice");
        if (nodeSlots != null)
        {
            if (nodeSlots.Count == 0)
                return;

            for (int i = 0; i < nodeSlots.Count; i++)
            {
                string tempInt = nodeSlots[i].Attributes["id"].Value;
                if (!m_ScenceJackPot.ContainsKey(tempInt))
                {
                    ScenceJackPotInfo ss = new ScenceJackPotInfo();
                    ss.id = tempInt;
                    ss.type = int.Parse(nodeSlots[i].Attributes["type"].Value);
                    ss.sid = int.Parse(nodeSlots[i].Attributes["sid"].Value);
                    ss.name = nodeSlots[i].Attributes["name"].Value;
                    ss.bonus = nodeSlots[i].Attributes["bonus"].Value;
                    m_ScenceJackPot.Add(tempInt, ss);
                    m_ScenceJackPotIndex.Add(tempInt);
                }
            }
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.JackPotMissonOk, "1", null);
        }
    } 
    #endregion
    #endregion
}
