/*
 * Keeps the client's copy of slot tournament state. It posts requests through m_WebHelper, parses
 * the XML replies into the fields below and announces changes through m_EventMgr. F_GetRaceOpen,
 * F_GetRaceInfoStart, F_GetRaceInfo, F_GetRaceMore and F_GetRaceReward each pair with a private
 * callback. Those callbacks share one XmlDocument and overwrite the running-race info, the nearby
 * ranks, the winner list and the history. Finished-race results queue up in m_raceEndInfo:
 * callbacks append to it, while the getters read only its head until DeleteOneRace drops that
 * head. The UI reads rows through index helpers, most of which shift a zero-based row by one to
 * find the dictionary key.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

/// <summary>
/// Every request and callback here reaches other game state through m_ControlMgr: the slots, level,
/// shop and setting databases, the web helper and the event manager.
/// </summary>
public class RaceDB : DataBase
{
    /// <summary>
    /// Set by RaceOpen_CallBack from the isopen attribute and cleared when a tournament reply
    /// carries tid "0"; RaceInfo_CallBack2 keeps re-requesting only while it is true.
    /// </summary>
    bool m_isOpenRace = false;//比赛是否还在进行
    /// <summary>
    /// Read-once flag: the V_JustEndRace getter returns it and resets it to false in the same call.
    /// </summary>
    bool m_isJustEndRace = false;//比赛是否刚刚结束
    /// <summary>
    /// Decides what happens to a finished-race reply that has a topRank list but no own rank: true
    /// keeps it as a rank-only entry, false drops it.
    /// </summary>
    public bool V_IfSendMeResule
    {
        get { return m_IfSendMeResule; }
        set { m_IfSendMeResule = value; }
    }
    bool m_IfSendMeResule = false;
    /// <summary>
    /// Keyed by the winner's rank parsed from the winplayers list, so a reply listing the same rank
    /// twice makes Dictionary.Add throw ArgumentException partway through the rebuild.
    /// </summary>
    public Dictionary<int, RankInfo> m_AllGetRewardInfo = new Dictionary<int, RankInfo>();//所有可以领取道具的玩家列表

    /// <summary>
    /// Keyed by the entry's position in the rank attribute, starting at 0, not by the rank itself;
    /// emptied on every tournament reply whose tid is not "0".
    /// </summary>
    Dictionary<int, RankInfo> m_nearPopInfo = new Dictionary<int, RankInfo>();//自己附近的玩家信息

    /// <summary>
    /// Keyed by the first field of each history entry; replaced only when a reply carries a
    /// non-empty history attribute.
    /// </summary>
    Dictionary<int, HistoryInfo> m_HistoryInfo = new Dictionary<int, HistoryInfo>();//玩家比赛历史记录

    /// <summary>
    /// One instance overwritten in place by each tournament reply, so a reference taken through
    /// V_GetRaceInfo sees later updates.
    /// </summary>
    RaceInfo m_raceInfo = new RaceInfo();//玩家原始比赛信息
    /// <summary>
    /// Queue of finished-race results: callbacks append, the getters below read element 0 and
    /// DeleteOneRace removes it.
    /// </summary>
    List<RaceEndInfo> m_raceEndInfo = new List<RaceEndInfo>();

    /// <summary>
    /// Raw range attribute from the last tournament or tournament_more reply, or empty.
    /// </summary>
    string m_RaceLevel = string.Empty;

    /// <summary>
    /// Shared by all callbacks; each LoadXml replaces the previous reply before it is parsed, and
    /// parsing finishes inside the same callback.
    /// </summary>
    XmlDocument m_xmlDoc = new XmlDocument();
    public int V_RaceRankNum { get { return m_RaceRankNum; } set { m_RaceRankNum = value; } }
    /// <summary>
    /// Changed only through V_RaceRankNum; nothing in this class assigns it.
    /// </summary>
    int m_RaceRankNum = 9999999;//玩家赢得比赛后最终排名
    /// <summary>
    /// Taken from the rType attribute of root/tour in RaceReward_CallBack and kept until a later
    /// reply carries rType again.
    /// </summary>
    public string M_RandomActivityType = string.Empty;//玩家赢得比赛后，随机活动类型
    /// <summary>
    /// One player row parsed from a comma-separated entry. Which fields get filled depends on the
    /// list: nearby-rank entries leave reward unset, and winner and topRank entries leave Multiply
    /// at 0.
    /// </summary>
    public class RankInfo
    {
        public string UserId;
        public string FBID;
        public string rank;
        public string reward;
        /// <summary>
        /// Starts as "0", but every parser in this class overwrites it.
        /// </summary>
        public string pts = "0";
        public string Nick;
        public int VipLv;
        /// <summary>
        /// Copied from the reply's vipbonus attribute into every nearby-rank entry, or 0 when that
        /// attribute is absent.
        /// </summary>
        public int Multiply;
    }
    public class RaceInfo
    {
        public string m_RaceId;
        public int m_raceLenth;//丛比赛开始至今经过多久（秒级）
        public int m_endLenth;//比赛结束时间（秒级）
        public int m_PopNum;//参赛玩家人数
        /// <summary>
        /// Kept as the server's string and never parsed here.
        /// </summary>
        public string m_poolNum;//当前比赛奖池
    }
    /// <summary>
    /// One finished-race result built from a win, tour or result element and queued in
    /// m_raceEndInfo.
    /// </summary>
    public class RaceEndInfo
    {
        public int Rank;
        public string Reward;
        public string Pts;
        public string RaceMissionName;
        public string FbShare = "0";//赢得比赛后的分享
        public string VipMore;//玩家vip影响
        public bool m_isHaveRankBonus;//玩家是否有额外奖励
        public bool m_getRankBonus;//是否领取道具
        /// <summary>
        /// True only when the entry was kept because of a topRank list and V_IfSendMeResule, with
        /// no own rank in the reply.
        /// </summary>
        public bool m_isOnlyRank;
        public Dictionary<int, RankInfo> AllGetRank = new Dictionary<int, RankInfo>();//总比赛排名信息
        /// <summary>
        /// TurntablePrice and TurntablePid come from the product attribute split on '_'; they stay
        /// empty when the reply has no product.
        /// </summary>
        public string TurntablePrice = string.Empty;
        public string TurntableId;
        public string TurntablePid = string.Empty;
        /// <summary>
        /// Filled only when a product attribute is present, with a fixed sequence of eight values
        /// written twice, 16 in all.
        /// </summary>
        public List<float> TurntableMega = new List<float>();
    }
    /// <summary>
    /// One entry of the history attribute, with fields in the order index, missionName, rank,
    /// reward, WinTime; only index is parsed as a number.
    /// </summary>
    public class HistoryInfo
    {
        public int index;
        public string missionName;
        public string reward;
        public string rank;
        public string WinTime;
    }
    public RaceDB()
    {
        // With no resolver, LoadXml does not fetch external DTDs or entities that a reply
        // references.
        m_xmlDoc.XmlResolver = null;
    }
    /// <summary>
    /// Nothing to initialise: all state comes from the field initialisers and the network
    /// callbacks.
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

    /// <summary>
    /// Leaves the race state as it is; the dictionaries and the queue are only replaced by replies
    /// or by F_GetRaceMoreStart and DeleteOneRace.
    /// </summary>
    public override void F_ReSetData()
    {
    }
    //是否开启比赛
    public bool V_IsOpenRace
    {
        get { return m_isOpenRace; }
        set { m_isOpenRace = value; }
    }
    /// <summary>
    /// Count of history entries; their keys come from the entries' own index field, so this is not
    /// a bound on valid keys.
    /// </summary>
    public int V_GetHistoryNum
    {
        get { return m_HistoryInfo.Count; }
    }
    /// <summary>
    /// Counts the winners from the last non-empty winplayers list, or 0 after F_GetRaceMoreStart.
    /// </summary>
    public int V_GetReawardNum
    {
        get { return m_AllGetRewardInfo.Count; }
    }
    /// <summary>
    /// Size of the topRank list of the head finished-race entry, or 0 when the queue is empty.
    /// </summary>
    public int V_GetRankRewardNum
    {
        get
        {
            if (m_raceEndInfo.Count > 0)
            {
                return m_raceEndInfo[0].AllGetRank.Count;
            }
            return 0;
        }
    }
    //查询比赛场次信息
    public string V_RaceLevel
    {
        get { return m_RaceLevel; }
    }
    //最新的一场比赛结果
    public RaceInfo V_GetRaceInfo
    {
        get { return m_raceInfo; }
    }
    //玩家自己的最新一场比赛结果
    public RaceEndInfo V_GetRaceEndInfo
    {
        get
        {
            if (m_raceEndInfo.Count > 0)
            {
                return m_raceEndInfo[0];
            }
            return null;
        }
    }
    //玩家是否刚刚结束比赛（判断开启统计窗口）
    public bool V_JustEndRace
    {
        // Returns true at most once per set: the first read clears the flag, so a second caller in
        // the same frame sees false.
        get
        {
            if (m_isJustEndRace)
            {
                m_isJustEndRace = false;
                return true;
            }
            return false;
        }
        set { m_isJustEndRace = value; }
    }
    //看看有没有额外排名奖励
    public bool V_HasRankBonus()
    {
        // Looks only at the head of the queue, not at later entries.
        if (m_raceEndInfo.Count > 0 && m_raceEndInfo[0].m_isHaveRankBonus)
            return true;
        return false;
    }
    //删除第一场比赛
    public void DeleteOneRace()
    {
        // Drops the head so the next queued result becomes visible through the getters; does
        // nothing on an empty queue.
        if (m_raceEndInfo.Count > 0)
        {
            m_raceEndInfo.RemoveAt(0);
        }
    }
    //是否只赢得排名奖励
    public bool V_isOnlyRank
    {
        get
        {
            if (m_raceEndInfo.Count > 0)
            {
                return m_raceEndInfo[0].m_isOnlyRank;
            }
            return false;
        }
    }
    //是否赢得比赛奖励
    public bool V_GetRankBonus
    {
        get
        {
            if (m_raceEndInfo.Count > 0)
            {
                return m_raceEndInfo[0].m_getRankBonus;
            }
            return false;
        }
        set
        {
            // A set on an empty queue is ignored.
            if (m_raceEndInfo.Count > 0)
            {
                m_raceEndInfo[0].m_getRankBonus = value;
            }
        }
    }
    /// <summary>
    /// Sends the same tournament request as F_GetRaceInfo but is answered by RaceInfo_CallBack2,
    /// which calls this method again while the race is open and the reply is empty.
    /// </summary>
    public void F_GetRaceInfoStart()
    {
        NetManager.RequestCallbackStringTable call = new NetManager.RequestCallbackStringTable(RaceInfo_CallBack2);
        Hashtable hashData = new Hashtable();
        // sid is the Id of the slots database's current mission, read at send time.
        hashData.Add("sid", m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.Id);
        hashData.Add("winMega", "true");
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("tournament", hashData, call, false);
    }
    /// <summary>
    /// Same parsing as RaceInfo_CallBack, plus polling: an exactly empty root, or a reply whose
    /// root is not result, triggers another F_GetRaceInfoStart while m_isOpenRace is true.
    /// </summary>
    private void RaceInfo_CallBack2(string xml)
    {
        // Exact string match; an empty root with whitespace or attributes is loaded normally and
        // reaches the no-result branch instead.
        if (xml == "<root></root>")
        {
            if (m_isOpenRace)
            {
                F_GetRaceInfoStart();
            }
            // Whether or not a new request went out, this reply changes no state.
            return;
        }
        Debuger.Log("比赛结果：" + xml);
        // Replaces the shared document; the XPath "result" and "win" below are evaluated on the
        // document, so they match only when that element is the root.
        m_xmlDoc.LoadXml(xml);
        XmlNode node = m_xmlDoc.SelectSingleNode("result");
        if (node != null)//正常比赛
        {
            // tid "0" means no running race: the else branch marks the race closed and sends
            // RaceOpenValue instead of parsing anything.
            m_raceInfo.m_RaceId = node.Attributes["tid"].Value;
            if (m_raceInfo.m_RaceId != "0")
            {
                // times, time and players must parse as int; a non-numeric value throws
                // FormatException and stops the callback before any list is touched.
                m_raceInfo.m_raceLenth = int.Parse(node.Attributes["times"].Value);
                m_raceInfo.m_endLenth = int.Parse(node.Attributes["time"].Value);
                m_raceInfo.m_PopNum = int.Parse(node.Attributes["players"].Value);
                m_raceInfo.m_poolNum = node.Attributes["pool"].Value;
                // vipbonus is optional and is copied into every nearby-rank entry below.
                int vipBonus = 0;
                if (node.Attributes["vipbonus"] != null)
                {
                    vipBonus = int.Parse(node.Attributes["vipbonus"].Value);
                }
                else
                {
                    vipBonus = 0;
                }
                // Cleared even when the rank attribute is missing or empty, which leaves the
                // nearby list empty.
                m_nearPopInfo.Clear();
                if (node.Attributes["rank"] != null)
                {
                    if (string.IsNullOrEmpty(node.Attributes["rank"].Value))
                    {
                        UnityEngine.Debug.LogError("比赛排名信息为空");
                    }
                    else
                    {
                        // Entries are separated by '|' and fields by ','. Example:
                        // "f1,3,120,Ann,77,2" gives FBID f1, rank "3", pts "120", Nick Ann, UserId
                        // 77 and VipLv 2, stored under its position i.
                        string[] temp = node.Attributes["rank"].Value.Split('|');
                        for (int i = 0; i < temp.Length; i++)
                        {
                            string[] temp2 = temp[i].Split(',');
                            RankInfo tempRank = new RankInfo();
                            tempRank.FBID = temp2[0];
                            tempRank.rank = temp2[1];
                            tempRank.pts = temp2[2];
                            tempRank.Nick = temp2[3];
                            tempRank.UserId = temp2[4];
                            tempRank.Multiply = vipBonus;
                            tempRank.VipLv = int.Parse(temp2[5]);
                            // The key is the position i, which F_GetNearRankInfoByIndex and
                            // F_GetSelfRankIndex use as the row index.
                            m_nearPopInfo.Add(i, tempRank);
                        }
                    }
                }
                // Cleared and rebuilt only when winplayers is non-empty; otherwise the previous
                // winner list stays.
                if (node.Attributes["winplayers"] != null && node.Attributes["winplayers"].Value != string.Empty)
                {
                    m_AllGetRewardInfo.Clear();
                    // Seven fields per entry, with reward between pts and Nick:
                    // "f1,1,900,500,Ann,77,2" is stored under key 1 with reward "500".
                    string[] temp = node.Attributes["winplayers"].Value.Split('|');
                    for (int i = 0; i < temp.Length; i++)
                    {
                        string[] temp2 = temp[i].Split(',');
                        RankInfo tempReward = new RankInfo();
                        tempReward.FBID = temp2[0];
                        tempReward.rank = temp2[1];
                        tempReward.pts = temp2[2];
                        tempReward.reward = temp2[3];
                        tempReward.Nick = temp2[4];
                        tempReward.UserId = temp2[5];
                        tempReward.VipLv = int.Parse(temp2[6]);
                        // The key is the parsed rank, which F_GetAllRankInfoByIndex reaches as row
                        // index + 1.
                        m_AllGetRewardInfo.Add(int.Parse(tempReward.rank), tempReward);
                    }
                }
                // Follows the same rule as winplayers: the old history is kept unless this
                // attribute is non-empty.
                if (node.Attributes["history"] != null && node.Attributes["history"].Value != string.Empty)
                {
                    m_HistoryInfo.Clear();
                    // Five fields per entry: "2,L,5,300,t" is stored under key 2, which
                    // F_GetHistoryByIndex reaches with row 1.
                    string[] temp = node.Attributes["history"].Value.Split('|');
                    for (int i = 0; i < temp.Length; i++)
                    {
                        string[] temp2 = temp[i].Split(',');
                        HistoryInfo tempHistory = new HistoryInfo();
                        tempHistory.index = int.Parse(temp2[0]);
                        tempHistory.missionName = temp2[1];
                        tempHistory.rank = temp2[2];
                        tempHistory.reward = temp2[3];
                        tempHistory.WinTime = temp2[4];
                        m_HistoryInfo.Add(tempHistory.index, tempHistory);
                    }
                }
                // A present but empty range stores an empty string, the same as a missing one.
                if (node.Attributes["range"] != null && node.Attributes["range"].Value != null)
                {
                    m_RaceLevel = node.Attributes["range"].Value;
                }
                else
                {
                    m_RaceLevel = string.Empty;
                }
                // Sent only after every list has been updated, so listeners read a consistent set.
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.RaceInfoChange);
            }
            else
            {
                m_isOpenRace = false;
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.RaceOpenValue);
            }
        }
        else
        {
            // The root is not result: poll again while the race is open, then still look for a win
            // root below.
            if (m_isOpenRace)
            {
                F_GetRaceInfoStart();
            }
        }
        // Like "result", this matches only a root element named win, so one reply holds either a
        // running-race update or a finished-race result.
        node = m_xmlDoc.SelectSingleNode("win");
        if (node != null)//领取比赛奖励或排名奖励
        {
            RaceEndInfo tempRaceInfo = new RaceEndInfo();
            // A rank attribute means the player placed; score, bonus, level, vipbonus and plg are
            // then read without presence checks.
            if (node.Attributes["rank"] != null)
            {
                tempRaceInfo.Rank = int.Parse(node.Attributes["rank"].Value);
                tempRaceInfo.Pts = node.Attributes["score"].Value;
                tempRaceInfo.Reward = node.Attributes["bonus"].Value;
                tempRaceInfo.RaceMissionName = node.Attributes["level"].Value;
                tempRaceInfo.VipMore = node.Attributes["vipbonus"].Value;
                // plg parses as long and is pushed to the level database only when the object
                // named Camera carries a GameView component.
                long point = long.Parse(node.Attributes["plg"].Value);
                if (GameObject.Find("Camera").GetComponent<GameView>())
                {
                    m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayerPoint(point);
                }
                // Both flags start true for a placed player; V_GetRankBonus can clear
                // m_getRankBonus later.
                tempRaceInfo.m_isHaveRankBonus = true;
                tempRaceInfo.m_getRankBonus = true;
                if (node.Attributes["product"] != null)
                {
                    // product splits on '_' into price, then pid; for example "4.99_p1" gives
                    // TurntablePrice "4.99" and TurntablePid "p1".
                    string[] temp = node.Attributes["product"].Value.Split('_');
                    tempRaceInfo.TurntablePrice = temp[0];
                    tempRaceInfo.TurntablePid = temp[1];
                    tempRaceInfo.TurntableMega.Add(1.5f);
                    tempRaceInfo.TurntableMega.Add(3);
                    tempRaceInfo.TurntableMega.Add(2.5f);
                    tempRaceInfo.TurntableMega.Add(4);
                    tempRaceInfo.TurntableMega.Add(3.5f);
                    tempRaceInfo.TurntableMega.Add(5);
                    tempRaceInfo.TurntableMega.Add(4.5f);
                    tempRaceInfo.TurntableMega.Add(2);
                    tempRaceInfo.TurntableMega.Add(1.5f);
                    tempRaceInfo.TurntableMega.Add(3);
                    tempRaceInfo.TurntableMega.Add(2.5f);
                    tempRaceInfo.TurntableMega.Add(4);
                    tempRaceInfo.TurntableMega.Add(3.5f);
                    tempRaceInfo.TurntableMega.Add(5);
                    tempRaceInfo.TurntableMega.Add(4.5f);
                    tempRaceInfo.TurntableMega.Add(2);
                    tempRaceInfo.TurntableId = node.Attributes["tourId"].Value;
                }
            }
            else
            {
                tempRaceInfo.m_isHaveRankBonus = false;
            }
            // topRank fills AllGetRank with the same seven-field layout as winplayers, keyed by
            // rank, and takes RaceMissionName from level even without an own rank.
            if (node.Attributes["topRank"] != null)
            {
                tempRaceInfo.AllGetRank.Clear();
                tempRaceInfo.RaceMissionName = node.Attributes["level"].Value;
                string[] temp = node.Attributes["topRank"].Value.Split('|');
                for (int i = 0; i < temp.Length; i++)
                {
                    string[] temp2 = temp[i].Split(',');
                    RankInfo tempReward = new RankInfo();
                    tempReward.FBID = temp2[0];
                    tempReward.rank = temp2[1];
                    tempReward.pts = temp2[2];
                    tempReward.reward = temp2[3];
                    tempReward.Nick = temp2[4];
                    tempReward.UserId = temp2[5];
                    tempReward.VipLv = int.Parse(temp2[6]);
                    tempRaceInfo.AllGetRank.Add(int.Parse(tempReward.rank), tempReward);
                }
                // Decision table: no own rank with V_IfSendMeResule true keeps the entry as
                // rank-only; no own rank with it false discards the entry; an own rank keeps it
                // with m_isOnlyRank false.
                if (!tempRaceInfo.m_isHaveRankBonus && m_IfSendMeResule)
                {
                    tempRaceInfo.m_isHaveRankBonus = true;
                    tempRaceInfo.m_isOnlyRank = true;
                }
                else if (!tempRaceInfo.m_isHaveRankBonus && !m_IfSendMeResule)
                {
                    tempRaceInfo.m_isOnlyRank = false;
                    // Returning here skips the Add below, so the parsed entry and its topRank list
                    // are dropped.
                    return;
                }
                else
                {
                    tempRaceInfo.m_isOnlyRank = false;
                }
            }
            // Also reached when neither rank nor topRank is present, which queues an entry with
            // m_isHaveRankBonus false; RaceOpen_CallBack and RaceReward_CallBack never queue such
            // entries.
            m_raceEndInfo.Add(tempRaceInfo);
        }
    }
    //站点发送获得比赛信息请求
    public void F_GetRaceInfo()
    {
        // Same tournament request as F_GetRaceInfoStart; its callback does not poll.
        NetManager.RequestCallbackStringTable call = new NetManager.RequestCallbackStringTable(RaceInfo_CallBack);
        Hashtable hashData = new Hashtable();
        hashData.Add("sid", m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.Id);
        hashData.Add("winMega", "true");
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("tournament", hashData, call, false);
    }
    /// <summary>
    /// Parses step for step like RaceInfo_CallBack2, but an empty root or any non-result root
    /// simply matches nothing, and no new request is sent.
    /// </summary>
    private void RaceInfo_CallBack(string xml)
    {
        Debuger.Log("比赛结果：" + xml);
        m_xmlDoc.LoadXml(xml);
        XmlNode node = m_xmlDoc.SelectSingleNode("result");
        if (node != null)//正常比赛
        {
            m_raceInfo.m_RaceId = node.Attributes["tid"].Value;
            // tid "0": mark the race closed and announce it without parsing lists.
            if (m_raceInfo.m_RaceId != "0")
            {
                m_raceInfo.m_raceLenth = int.Parse(node.Attributes["times"].Value);
                m_raceInfo.m_endLenth = int.Parse(node.Attributes["time"].Value);
                m_raceInfo.m_PopNum = int.Parse(node.Attributes["players"].Value);
                m_raceInfo.m_poolNum = node.Attributes["pool"].Value;
                int vipBonus = 0;
                if (node.Attributes["vipbonus"] != null)
                {
                    vipBonus = int.Parse(node.Attributes["vipbonus"].Value);
                }
                else
                {
                    vipBonus = 0;
                }
                // Emptied before parsing, even if the rank attribute turns out to be missing.
                m_nearPopInfo.Clear();
                if (node.Attributes["rank"] != null)
                {
                    if (string.IsNullOrEmpty(node.Attributes["rank"].Value))
                    {
                        UnityEngine.Debug.LogError("比赛排名信息为空");
                    }
                    else
                    {
                        string[] temp = node.Attributes["rank"].Value.Split('|');
                        for (int i = 0; i < temp.Length; i++)
                        {
                            string[] temp2 = temp[i].Split(',');
                            RankInfo tempRank = new RankInfo();
                            tempRank.FBID = temp2[0];
                            tempRank.rank = temp2[1];
                            tempRank.pts = temp2[2];
                            tempRank.Nick = temp2[3];
                            tempRank.UserId = temp2[4];
                            tempRank.Multiply = vipBonus;
                            tempRank.VipLv = int.Parse(temp2[5]);
                            m_nearPopInfo.Add(i, tempRank);
                        }
                    }
                }
                // The winner list and, below, the history are replaced only by non-empty
                // attributes.
                if (node.Attributes["winplayers"] != null && node.Attributes["winplayers"].Value != string.Empty)
                {
                    m_AllGetRewardInfo.Clear();
                    string[] temp = node.Attributes["winplayers"].Value.Split('|');
                    for (int i = 0; i < temp.Length; i++)
                    {
                        string[] temp2 = temp[i].Split(',');
                        RankInfo tempReward = new RankInfo();
                        tempReward.FBID = temp2[0];
                        tempReward.rank = temp2[1];
                        tempReward.pts = temp2[2];
                        tempReward.reward = temp2[3];
                        tempReward.Nick = temp2[4];
                        tempReward.UserId = temp2[5];
                        tempReward.VipLv = int.Parse(temp2[6]);
                        m_AllGetRewardInfo.Add(int.Parse(tempReward.rank), tempReward);
                    }
                }
                if (node.Attributes["history"] != null && node.Attributes["history"].Value != string.Empty)
                {
                    m_HistoryInfo.Clear();
                    string[] temp = node.Attributes["history"].Value.Split('|');
                    for (int i = 0; i < temp.Length; i++)
                    {
                        string[] temp2 = temp[i].Split(',');
                        HistoryInfo tempHistory = new HistoryInfo();
                        tempHistory.index = int.Parse(temp2[0]);
                        tempHistory.missionName = temp2[1];
                        tempHistory.rank = temp2[2];
                        tempHistory.reward = temp2[3];
                        tempHistory.WinTime = temp2[4];
                        m_HistoryInfo.Add(tempHistory.index, tempHistory);
                    }
                }
                if (node.Attributes["range"] != null && node.Attributes["range"].Value != null)
                {
                    m_RaceLevel = node.Attributes["range"].Value;
                }
                else
                {
                    m_RaceLevel = string.Empty;
                }
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.RaceInfoChange);
            }
            else
            {
                m_isOpenRace = false;
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.RaceOpenValue);
            }
        }

        // Matches only a root named win, so it never runs for a reply already handled as result.
        node = m_xmlDoc.SelectSingleNode("win");
        if (node != null)//领取比赛奖励或排名奖励
        {
            RaceEndInfo tempRaceInfo = new RaceEndInfo();
            if (node.Attributes["rank"] != null)
            {
                tempRaceInfo.Rank = int.Parse(node.Attributes["rank"].Value);
                tempRaceInfo.Pts = node.Attributes["score"].Value;
                tempRaceInfo.Reward = node.Attributes["bonus"].Value;
                tempRaceInfo.RaceMissionName = node.Attributes["level"].Value;
                tempRaceInfo.VipMore = node.Attributes["vipbonus"].Value;
                long point = long.Parse(node.Attributes["plg"].Value);
                if (GameObject.Find("Camera").GetComponent<GameView>())
                {
                    m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayerPoint(point);
                }
                tempRaceInfo.m_isHaveRankBonus = true;
                tempRaceInfo.m_getRankBonus = true;
                if (node.Attributes["product"] != null)
                {
                    string[] temp = node.Attributes["product"].Value.Split('_');
                    tempRaceInfo.TurntablePrice = temp[0];
                    tempRaceInfo.TurntablePid = temp[1];
                    tempRaceInfo.TurntableMega.Add(1.5f);
                    tempRaceInfo.TurntableMega.Add(3);
                    tempRaceInfo.TurntableMega.Add(2.5f);
                    tempRaceInfo.TurntableMega.Add(4);
                    tempRaceInfo.TurntableMega.Add(3.5f);
                    tempRaceInfo.TurntableMega.Add(5);
                    tempRaceInfo.TurntableMega.Add(4.5f);
                    tempRaceInfo.TurntableMega.Add(2);
                    tempRaceInfo.TurntableMega.Add(1.5f);
                    tempRaceInfo.TurntableMega.Add(3);
                    tempRaceInfo.TurntableMega.Add(2.5f);
                    tempRaceInfo.TurntableMega.Add(4);
                    tempRaceInfo.TurntableMega.Add(3.5f);
                    tempRaceInfo.TurntableMega.Add(5);
                    tempRaceInfo.TurntableMega.Add(4.5f);
                    tempRaceInfo.TurntableMega.Add(2);
                    tempRaceInfo.TurntableId = node.Attributes["tourId"].Value;
                }
            }
            else
            {
                tempRaceInfo.m_isHaveRankBonus = false;
            }
            if (node.Attributes["topRank"] != null)
            {
                tempRaceInfo.AllGetRank.Clear();
                tempRaceInfo.RaceMissionName = node.Attributes["level"].Value;
                string[] temp = node.Attributes["topRank"].Value.Split('|');
                for (int i = 0; i < temp.Length; i++)
                {
                    string[] temp2 = temp[i].Split(',');
                    RankInfo tempReward = new RankInfo();
                    tempReward.FBID = temp2[0];
                    tempReward.rank = temp2[1];
                    tempReward.pts = temp2[2];
                    tempReward.reward = temp2[3];
                    tempReward.Nick = temp2[4];
                    tempReward.UserId = temp2[5];
                    tempReward.VipLv = int.Parse(temp2[6]);
                    tempRaceInfo.AllGetRank.Add(int.Parse(tempReward.rank), tempReward);
                }
                if (!tempRaceInfo.m_isHaveRankBonus && m_IfSendMeResule)
                {
                    tempRaceInfo.m_isHaveRankBonus = true;
                    tempRaceInfo.m_isOnlyRank = true;
                }
                else if (!tempRaceInfo.m_isHaveRankBonus && !m_IfSendMeResule)
                {
                    tempRaceInfo.m_isOnlyRank = false;
                    // The entry is dropped without an event, unlike in RaceReward_CallBack and
                    // RaceOpen_CallBack.
                    return;
                }
                else
                {
                    tempRaceInfo.m_isOnlyRank = false;
                }
            }
            // Queued even with m_isHaveRankBonus false when neither rank nor topRank was present.
            m_raceEndInfo.Add(tempRaceInfo);
        }
    }
    //站点发送获得比赛详细信息请求
    public void F_GetRaceMoreStart()
    {
        // Only empties the winner list and the history locally and sends no request, so the counts
        // read 0 until a later reply refills them.
        m_AllGetRewardInfo.Clear();
        m_HistoryInfo.Clear();
    }
    public void F_GetRaceMore()
    {
        NetManager.RequestCallbackStringTable call = new NetManager.RequestCallbackStringTable(RaceMore_CallBack);
        Hashtable hashData = new Hashtable();
        hashData.Add("sid", m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.Id);
        // Posts tournament_more with the mission sid only: there is no winMega, and the extra
        // false argument that the other requests pass is left out.
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("tournament_more", hashData, call);
    }
    private void RaceMore_CallBack(string xml)
    {
        // Unlike the tournament callbacks, this one reads winplayers, history and range without
        // null checks, so the result root must carry all three attributes.
        m_xmlDoc.LoadXml(xml);
        UnityEngine.Debug.Log("比赛More结果：" + xml);
        XmlNode node = m_xmlDoc.SelectSingleNode("result");
        if (node != null)
        {
            // An empty winplayers keeps the previous winner list; a non-empty one replaces it.
            if (node.Attributes["winplayers"].Value != string.Empty)
            {
                m_AllGetRewardInfo.Clear();
                string[] temp = node.Attributes["winplayers"].Value.Split('|');
                for (int i = 0; i < temp.Length; i++)
                {
                    string[] temp2 = temp[i].Split(',');
                    RankInfo tempReward = new RankInfo();
                    tempReward.FBID = temp2[0];
                    tempReward.rank = temp2[1];
                    tempReward.pts = temp2[2];
                    tempReward.reward = temp2[3];
                    tempReward.Nick = temp2[4];
                    tempReward.UserId = temp2[5];
                    tempReward.VipLv = int.Parse(temp2[6]);
                    m_AllGetRewardInfo.Add(int.Parse(tempReward.rank), tempReward);
                }
            }
            if (!string.IsNullOrEmpty(node.Attributes["history"].Value))
            {
                m_HistoryInfo.Clear();
                string[] temp = node.Attributes["history"].Value.Split('|');
                for (int i = 0; i < temp.Length; i++)
                {
                    string[] temp2 = temp[i].Split(',');
                    HistoryInfo tempHistory = new HistoryInfo();
                    tempHistory.index = int.Parse(temp2[0]);
                    tempHistory.missionName = temp2[1];
                    tempHistory.rank = temp2[2];
                    tempHistory.reward = temp2[3];
                    tempHistory.WinTime = temp2[4];
                    m_HistoryInfo.Add(tempHistory.index, tempHistory);
                }
            }
            if (node.Attributes["range"].Value != string.Empty)
            {
                m_RaceLevel = node.Attributes["range"].Value;
            }
            else
            {
                m_RaceLevel = string.Empty;
            }
            // Sent whenever the root is result, even when no list changed.
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.RaceInfoChange);
        }
    }
    //站点发送关闭比赛信息窗口请求
    public void F_GetRaceEnd()
    {
        NetManager.RequestCallbackStringTable call = new NetManager.RequestCallbackStringTable(RaceEnd_CallBack);
        Hashtable hashData = new Hashtable();
        hashData.Add("sid", m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.Id);
        // tid is the id stored by the last tournament reply with a result root; it is null before
        // any such reply.
        hashData.Add("tid", m_raceInfo.m_RaceId);
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("tournament_result", hashData, call);
    }
    /// <summary>
    /// The reply is ignored, so F_GetRaceEnd changes no local state.
    /// </summary>
    private void RaceEnd_CallBack(string xml)
    {
    }
    
    //站点发送查询比赛是否开启请求
    public void F_GetRaceOpen()
    {
        // Sends nothing unless the level database's F_CtrlsInfo(6) returns true.
        if (m_ControlMgr.m_DBMgr.m_LvDB.F_CtrlsInfo(6))
        {
            NetManager.RequestCallbackStringTable call = new NetManager.RequestCallbackStringTable(RaceOpen_CallBack);
            Hashtable hashData = new Hashtable();
            hashData.Add("sid", m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.Id);
            // aid is the level database's V_FBAccount.
            hashData.Add("aid", m_ControlMgr.m_DBMgr.m_LvDB.V_FBAccount);
            hashData.Add("winMega", "true");
            m_ControlMgr.m_WebHelper.F_PostInfoGetResult("istournament", hashData, call, false);
        }
    }
    //站点发送查询比赛是否有奖励请求
    public void F_GetRaceReward()
    {
        if (m_ControlMgr.m_DBMgr.m_LvDB.F_CtrlsInfo(6))
        {
            NetManager.RequestCallbackStringTable call = new NetManager.RequestCallbackStringTable(RaceReward_CallBack);
            Hashtable hashData = new Hashtable();
            hashData.Add("aid", m_ControlMgr.m_DBMgr.m_LvDB.V_FBAccount);
            // getPersonal carries only aid, with no mission sid.
            m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getPersonal", hashData, call, false);
        }
    }
    /// <summary>
    /// Handles the personal reply under a root element: a free-coin flag, a finished-race tour node
    /// and a ranking node. It ends by marking all rank data ready, unless the tour branch returns
    /// early.
    /// </summary>
    private void RaceReward_CallBack(string xml)
    {
        Debuger.Log("比赛结果：" + xml);
        m_xmlDoc.LoadXml(xml);
        // An absent node sets the flag to the string "false"; a node without a value attribute
        // leaves the flag unchanged.
        XmlNode node2 = m_xmlDoc.SelectSingleNode("root/hasMallFreeCoins");
        if (node2 != null)
        {
            if (node2.Attributes["value"] != null)
            {
                m_ControlMgr.m_DBMgr.m_ShopDB.hasCollectCoins = node2.Attributes["value"].Value;
            }
        }
        else
        {
            m_ControlMgr.m_DBMgr.m_ShopDB.hasCollectCoins = "false";
        }

        // These paths start at root/, unlike the tournament callbacks, which expect the data
        // element itself as the root.
        XmlNode node = m_xmlDoc.SelectSingleNode("root/tour");
        if (node != null)//领取比赛奖励或排名奖励
        {
            if (node.Attributes["rType"] != null)
            {
                M_RandomActivityType = node.Attributes["rType"].Value;
            }
            RaceEndInfo tempRaceInfo = new RaceEndInfo();
            if (node.Attributes["rank"] != null)
            {
                // The mere presence of achieveType sets V_IfTopRace; its value is never read.
                if (node.Attributes["achieveType"] != null)
                {
                    m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTopRace = true;
                }
                // V_IfFirstTop moves from 0 to 1 only when isFirst is exactly "true"; any other
                // current value is left alone.
                if (node.Attributes["isFirst"] != null && node.Attributes["isFirst"].Value == "true" && m_ControlMgr.m_DBMgr.m_slotsDB.V_IfFirstTop == 0)
                {
                    m_ControlMgr.m_DBMgr.m_slotsDB.V_IfFirstTop = 1;
                }
                tempRaceInfo.Rank = int.Parse(node.Attributes["rank"].Value);
                tempRaceInfo.Pts = node.Attributes["score"].Value;
                tempRaceInfo.Reward = node.Attributes["bonus"].Value;
                tempRaceInfo.RaceMissionName = node.Attributes["level"].Value;
                tempRaceInfo.VipMore = node.Attributes["vipbonus"].Value;
                long point = long.Parse(node.Attributes["plg"].Value);
                if (GameObject.Find("Camera").GetComponent<GameView>())
                {
                    m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayerPoint(point);
                }
                tempRaceInfo.m_isHaveRankBonus = true;
                tempRaceInfo.m_getRankBonus = true;
                if (node.Attributes["product"] != null)
                {
                    string[] temp = node.Attributes["product"].Value.Split('_');
                    tempRaceInfo.TurntablePrice = temp[0];
                    tempRaceInfo.TurntablePid = temp[1];
                    tempRaceInfo.TurntableMega.Add(1.5f);
                    tempRaceInfo.TurntableMega.Add(3);
                    tempRaceInfo.TurntableMega.Add(2.5f);
                    tempRaceInfo.TurntableMega.Add(4);
                    tempRaceInfo.TurntableMega.Add(3.5f);
                    tempRaceInfo.TurntableMega.Add(5);
                    tempRaceInfo.TurntableMega.Add(4.5f);
                    tempRaceInfo.TurntableMega.Add(2);
                    tempRaceInfo.TurntableMega.Add(1.5f);
                    tempRaceInfo.TurntableMega.Add(3);
                    tempRaceInfo.TurntableMega.Add(2.5f);
                    tempRaceInfo.TurntableMega.Add(4);
                    tempRaceInfo.TurntableMega.Add(3.5f);
                    tempRaceInfo.TurntableMega.Add(5);
                    tempRaceInfo.TurntableMega.Add(4.5f);
                    tempRaceInfo.TurntableMega.Add(2);
                    tempRaceInfo.TurntableId = node.Attributes["tourId"].Value;
                }
            }
            else
            {
                tempRaceInfo.m_isHaveRankBonus = false;
            }
            if (node.Attributes["topRank"] != null)
            {
                tempRaceInfo.AllGetRank.Clear();
                tempRaceInfo.RaceMissionName = node.Attributes["level"].Value;
                string[] temp = node.Attributes["topRank"].Value.Split('|');
                for (int i = 0; i < temp.Length; i++)
                {
                    string[] temp2 = temp[i].Split(',');
                    RankInfo tempReward = new RankInfo();
                    tempReward.FBID = temp2[0];
                    tempReward.rank = temp2[1];
                    tempReward.pts = temp2[2];
                    tempReward.reward = temp2[3];
                    tempReward.Nick = temp2[4];
                    tempReward.UserId = temp2[5];
                    tempReward.VipLv = int.Parse(temp2[6]);
                    tempRaceInfo.AllGetRank.Add(int.Parse(tempReward.rank), tempReward);
                }
                if (!tempRaceInfo.m_isHaveRankBonus && m_IfSendMeResule)
                {
                    tempRaceInfo.m_isHaveRankBonus = true;
                    tempRaceInfo.m_isOnlyRank = true;
                }
                else if (!tempRaceInfo.m_isHaveRankBonus && !m_IfSendMeResule)
                {
                    tempRaceInfo.m_isOnlyRank = false;
                    // ScenceViewRace is still sent when the entry is discarded. Returning here
                    // also skips the ranking node and the AllRankOk event at the end.
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ScenceViewRace);
                    return;
                }
                else
                {
                    tempRaceInfo.m_isOnlyRank = false;
                }
            }
            // Unlike RaceInfo_CallBack, an entry with neither rank nor topRank is not queued here,
            // and no event is sent for it.
            if (tempRaceInfo.m_isHaveRankBonus)
            {
                m_raceEndInfo.Add(tempRaceInfo);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ScenceViewRace);
            }
        }
        node2 = m_xmlDoc.SelectSingleNode("root/ranking");
        if (node2 != null)
        {
            // istop10 must be present and is compared with "true"; any other value turns the
            // effect off.
            m_ControlMgr.m_DBMgr.m_SettingDB.V_RankEff = node2.Attributes["istop10"].Value == "true";
            // Emptied even when type is missing, so the list never keeps entries from an earlier
            // reply.
            m_ControlMgr.m_DBMgr.m_SettingDB.V_ListRankEff.Clear();
            if (node2.Attributes["type"] != null && node2.Attributes["type"].Value != string.Empty)
            {
                // type holds comma-separated numbers stored minus one; for example "1,4" becomes 0
                // and 3.
                string[] temp = node2.Attributes["type"].Value.Split(',');
                for (int i = 0; i < temp.Length; i++)
                {
                    m_ControlMgr.m_DBMgr.m_SettingDB.V_ListRankEff.Add(int.Parse(temp[i]) - 1);
                }
            }
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.AddRankEff);
        }
        // Set on every path that reaches this line, whether or not tour or ranking nodes were
        // present.
        m_ControlMgr.m_DBMgr.m_SettingDB.V_isAllRankOk = true;
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.AllRankOk);
    }
    /// <summary>
    /// Reads isopen and, from the same result root, any finished-race result; unlike the tournament
    /// callbacks it does not look at tid.
    /// </summary>
    private void RaceOpen_CallBack(string xml)
    {
        Debuger.Log("比赛结果：" + xml);
        m_xmlDoc.LoadXml(xml);
        XmlNode node = m_xmlDoc.SelectSingleNode("result");
        if (node != null)
        {
            // isopen must parse as an integer, and only 1 opens the race; RaceOpenValue is sent
            // before the result fields are parsed.
            m_isOpenRace = int.Parse(node.Attributes["isopen"].Value) == 1;
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.RaceOpenValue);

            RaceEndInfo tempRaceInfo = new RaceEndInfo();
            if (node.Attributes["rank"] != null)
            {
                tempRaceInfo.Rank = int.Parse(node.Attributes["rank"].Value);
                tempRaceInfo.Pts = node.Attributes["score"].Value;
                tempRaceInfo.Reward = node.Attributes["bonus"].Value;
                tempRaceInfo.RaceMissionName = node.Attributes["level"].Value;
                tempRaceInfo.VipMore = node.Attributes["vipbonus"].Value;
                long point = long.Parse(node.Attributes["plg"].Value);
                if (GameObject.Find("Camera").GetComponent<GameView>())
                {
                    m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayerPoint(point);
                }
                tempRaceInfo.m_isHaveRankBonus = true;
                tempRaceInfo.m_getRankBonus = true;
                if (node.Attributes["product"] != null)
                {
                    string[] temp = node.Attributes["product"].Value.Split('_');
                    tempRaceInfo.TurntablePrice = temp[0];
                    tempRaceInfo.TurntablePid = temp[1];
                    tempRaceInfo.TurntableMega.Add(1.5f);
                    tempRaceInfo.TurntableMega.Add(3);
                    tempRaceInfo.TurntableMega.Add(2.5f);
                    tempRaceInfo.TurntableMega.Add(4);
                    tempRaceInfo.TurntableMega.Add(3.5f);
                    tempRaceInfo.TurntableMega.Add(5);
                    tempRaceInfo.TurntableMega.Add(4.5f);
                    tempRaceInfo.TurntableMega.Add(2);
                    tempRaceInfo.TurntableMega.Add(1.5f);
                    tempRaceInfo.TurntableMega.Add(3);
                    tempRaceInfo.TurntableMega.Add(2.5f);
                    tempRaceInfo.TurntableMega.Add(4);
                    tempRaceInfo.TurntableMega.Add(3.5f);
                    tempRaceInfo.TurntableMega.Add(5);
                    tempRaceInfo.TurntableMega.Add(4.5f);
                    tempRaceInfo.TurntableMega.Add(2);
                    tempRaceInfo.TurntableId = node.Attributes["tourId"].Value;
                }
            }
            else
            {
                tempRaceInfo.m_isHaveRankBonus = false;
            }
            if (node.Attributes["topRank"] != null)
            {
                tempRaceInfo.AllGetRank.Clear();
                tempRaceInfo.RaceMissionName = node.Attributes["level"].Value;
                string[] temp = node.Attributes["topRank"].Value.Split('|');
                for (int i = 0; i < temp.Length; i++)
                {
                    string[] temp2 = temp[i].Split(',');
                    RankInfo tempReward = new RankInfo();
                    tempReward.FBID = temp2[0];
                    tempReward.rank = temp2[1];
                    tempReward.pts = temp2[2];
                    tempReward.reward = temp2[3];
                    tempReward.Nick = temp2[4];
                    tempReward.UserId = temp2[5];
                    tempReward.VipLv = int.Parse(temp2[6]);
                    tempRaceInfo.AllGetRank.Add(int.Parse(tempReward.rank), tempReward);
                }
                if (!tempRaceInfo.m_isHaveRankBonus && m_IfSendMeResule)
                {
                    tempRaceInfo.m_isHaveRankBonus = true;
                    tempRaceInfo.m_isOnlyRank = true;
                }
                else if (!tempRaceInfo.m_isHaveRankBonus && !m_IfSendMeResule)
                {
                    tempRaceInfo.m_isOnlyRank = false;
                    // A discarded entry still sends ScenceViewRace, while a kept entry at the end
                    // is queued with no event.
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ScenceViewRace);
                    return;
                }
                else
                {
                    tempRaceInfo.m_isOnlyRank = false;
                }
            }
            if (tempRaceInfo.m_isHaveRankBonus)
            {
                m_raceEndInfo.Add(tempRaceInfo);
            }
        }
    }
    /// <summary>
    /// Shifts the row by one, so UI row 0 maps to history key 1; it logs and returns null when the
    /// key is missing.
    /// </summary>
    public HistoryInfo F_GetHistoryByIndex(int index)//UI排序更改 需要求的历史记录在字典中的实际位置
    {
        if (m_HistoryInfo.ContainsKey(index + 1))
        {
            return m_HistoryInfo[index + 1];
        }
        else
        {
            Debuger.Log("没有找到指定历史记录");
            return null;
        }
    }
    //UI排序更改 需要求的全部奖励中玩家排名信息在字典中的实际位置
    public RankInfo F_GetAllRankInfoByIndex(int index)
    {
        // Shifts the row by one to reach the rank key, so row 0 gives the rank-1 winner.
        if (m_AllGetRewardInfo.ContainsKey(index + 1))
        {
            return m_AllGetRewardInfo[index + 1];
        }
        {
            Debuger.Log("没有找到对应序号的总排名信息");
            return null;
        }
    }
    //UI排序更改 需要求的全部奖励中玩家排名信息在字典中的实际位置
    public RankInfo F_GetRankRewardInfo(int index)
    {
        // Reads the topRank list of the queue head with the same shift by one; returns null on an
        // empty queue or a missing key.
        if (m_raceEndInfo.Count>0 && m_raceEndInfo[0].AllGetRank.ContainsKey(index + 1))
        {
            return m_raceEndInfo[0].AllGetRank[index + 1];
        }
        {
            Debuger.Log("没有找到对应序号的总排名信息");
            return null;
        }
    }
    public RankInfo F_GetNearRankInfoByIndex(int index)
    {
        // No shift here: the keys are the positions assigned while parsing the rank attribute.
        if (m_nearPopInfo.ContainsKey(index))
        {
            return m_nearPopInfo[index];
        }
        else
        {
            Debuger.Log("没有找到玩家附近排名信息" + index);
            return null;
        }
    }
    /// <summary>
    /// Scans for the entry whose UserId equals the level database's V_UserId. It returns that
    /// entry's position key, which works with F_GetNearRankInfoByIndex, or -1 when the player is
    /// not in the nearby list.
    /// </summary>
    public int F_GetSelfRankIndex()
    {
        foreach (var v in m_nearPopInfo)
        {
            if (v.Value.UserId == m_ControlMgr.m_DBMgr.m_LvDB.V_UserId)
            {
                return v.Key;
            }
        }
        Debuger.Log("没有找到自己的比赛排名信息");
        return -1;
    }
}
