/*
 * Keeps the client's bag of collectable gifts, the daily gift-sending state, a start-game reward
 * and ad-coin requests, each filled by a server round trip. Each public F_ method builds a
 * Hashtable of form fields and posts a named action through m_ControlMgr.m_WebHelper, passing one
 * of this class's callbacks. That callback reloads the shared m_xmlDoc from the reply string,
 * queries it with XPath, copies the attribute values into the lists and fields, and reports the
 * outcome by sending an EM_GAMEEVENT through m_ControlMgr.m_EventMgr. The V_ properties expose the
 * parsed state, and the list properties hand out the live fields rather than copies, so readers
 * should wait for the matching event before reading.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System;


/// <summary>
/// The fields are written by the callbacks below and read through the V_ properties; the one object
/// every callback touches is m_xmlDoc, which each reloads before querying.
/// </summary>
public class BagDB : DataBase
{
    //获取的金币
    long m_getBonus = 0;

    /// <summary>
    /// One collectable gift in the bag, built from one root/bag node by BagInfo_CallBack; attribute
    /// values are kept as text except Id, Type and Valuetype.
    /// </summary>
    public class BagBonus
    {
        /// <summary>
        /// Taken from the node's i attribute and kept as text, unlike the integer Id taken from
        /// bid.
        /// </summary>
        public string NumID;

        public int Id;
        public int Type;
        public string SendName;
        public string FBId;
        /// <summary>
        /// Derived as the btype attribute plus one before the enum cast, so btype "0" becomes
        /// EM_BonusValueStyle value 1; GiftsMsg.GiftsType is cast with no such offset.
        /// </summary>
        public EM_BonusValueStyle Valuetype;
        public string Msg;
        /// <summary>
        /// Raw dt attribute text; no date parsing is done here.
        /// </summary>
        public string Time;
        public string Btn;
        /// <summary>
        /// Btn2, Rate and Value are set to string.Empty when their attributes (btn2, double, bonus)
        /// are absent, so BagInfo_CallBack never leaves them null.
        /// </summary>
        public string Btn2;
        public string Rate;
        public string Value;
        /// <summary>
        /// The only field with an initializer: when the bg attribute is missing the callback does
        /// not assign it, so it stays empty.
        /// </summary>
        public string BagBG = string.Empty;

    }

    /// <summary>
    /// Start-game reward entry, filled by StartGameBagInfo_CallBack from a root element named win.
    /// </summary>
    public class StartGameBag
    {
        public int StartGameBagID;
        public string StartGameBagMsg;
        public string StartGameBagBtn;
        public string StartGameBagAid;
        public int StartGameBagType;
        public string StartGameBagDT;
    }

    /// <summary>
    /// One sendable gift from the isSendGift reply, one per root/gift node.
    /// </summary>
    public class GiftsMsg
    {
        public int GiftsID;
        public int GiftsOnlyID;
        public EM_BonusValueStyle GiftsType;
        public string GiftsValue;
    }

    /// <summary>
    /// One friend entry from the isSendGift reply, one per root/player node; PlayerID stays text
    /// while level, VIP level and sort are parsed as ints.
    /// </summary>
    public class GiftsFriendsMsg
    {
        public string PlayerID;
        public string PlayerFBID;
        public string PlayerName;
        public int PlayerLevel;
        public int PlayerVipLevel;
        public int PlayerSort;
    }

    /* fields */
    //背包列表
    public List<BagBonus> m_BonusList = new List<BagBonus>();
    //开机奖励列表
    public List<StartGameBag> m_StartGameRewardList = new List<StartGameBag>();
    //XML处理工具
    XmlDocument m_xmlDoc = new XmlDocument();
    //开机领取的奖励ID组
    int m_getStartGameBagID = 0;
    //今日登陆领取的奖励
    string m_getStartGameBagMsg = string.Empty;
    //今日登陆领取的按钮张数
    string m_getStartGameBagBtn = string.Empty;
    //今日登陆领取的奖励类型(金币或钻石)
    private int m_getStartGameBagType = 0;
    //今日登陆领取的奖励好友FBId
    private string m_getStartGameBagAid = string.Empty;
    //今日登陆领取的奖励的时间
    string m_getStartGameBagDT = string.Empty;

    //GCM奖励信息
    int m_gcmBagId = -1;
    string m_gcmBagText = string.Empty;
    string m_gcmBagBtn = string.Empty;

    //背包信息是否已获得
    bool m_bagListOK;

    //获得奖励是否成功
    bool m_getBagOK;
    //普通礼物每日上限
    int m_dayMaxSendGifts;
    //普通礼物每日已发送次数
    int m_dayNowSendGifts;
    //获取随机礼物成功
    bool m_getSendGiftsOK;
    //获取随机礼物失败
    bool m_getSendGiftsNotOK;

    /// <summary>
    /// Replaced only when a reply carries at least one gift node; a reply with none leaves the
    /// previous gifts in place.
    /// </summary>
    List<GiftsMsg> m_GiftsMsg = new List<GiftsMsg>();
    /// <summary>
    /// Same rule as m_GiftsMsg, keyed on root/player nodes.
    /// </summary>
    List<GiftsFriendsMsg> m_GiftsFriendsMsg = new List<GiftsFriendsMsg>();
    //普通礼物是否发送成功
    bool m_SendGiftsFriendSuccess = false;
    //普通礼物是否发送失败
    bool m_SendGiftsFriendUnsuccess = false;

    //广告得币
    int m_AdCoins = 0;
    /// <summary>
    /// Empty means no ad type is set; F_GetADCoins and F_GetADCoins2 then take branches that leave
    /// the type field out of the post.
    /// </summary>
    string m_AdType = string.Empty;
    /* methods */
    public BagDB()
    {
        // Stops LoadXml from fetching external DTDs or entities the reply might reference; every
        // callback reuses this one document.
        m_xmlDoc.XmlResolver = null;
    }

    //初始化数据
    public override void F_InitData()
    {
    }

    /// <summary>
    /// Like the other overrides here, the body is empty, so loading in this class happens through
    /// the request methods and their callbacks.
    /// </summary>
    protected override void CheckAllDataReal()
    {
        
    }

    public override void F_GetGameDataFromServer()
    {
        
    }
    
    public override void F_ReSetData()
    {
        
    }


    /* properties */

    public int V_BagInfoNum
    {
        get { return m_BonusList.Count; }
    }

    /// <summary>
    /// Returns the field itself, so callers see and can change the same list BagInfo_CallBack
    /// fills.
    /// </summary>
    public List<BagBonus> V_BagBonusList
    {
        get { return m_BonusList; }
    }
    public int V_StartGameBagNum
    {
        get { return m_StartGameRewardList.Count; }
    }
    public List<StartGameBag> V_StartGameBagList
    {
        get { return m_StartGameRewardList; }
    }

    public long V_BagBonus
    {
        get { return m_getBonus; }
    }

    public int V_AdCoins
    {
        get { return m_AdCoins; }
    }

    /// <summary>
    /// This and the other StartGameBag properties read element 0 and need StartGameBagInfo_CallBack
    /// to have left at least one entry; on an empty list the indexer throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public int V_StartGameBagID
    {
        get { return m_StartGameRewardList[0].StartGameBagID; }
    }

    public string V_StartGameBagMsg
    {
        get { return m_StartGameRewardList[0].StartGameBagMsg; }
    }

    public string V_StartGameBagBtn
    {
        get { return m_StartGameRewardList[0].StartGameBagBtn; }
    }

    public string V_AdType
    {
        get { return m_AdType; }
        set { m_AdType = value; }
    }

    public int V_StartGameBagType
    {
        get { return m_StartGameRewardList[0].StartGameBagType; }
    }

    public string V_StartGameBagAid
    {
        get { return m_StartGameRewardList[0].StartGameBagAid; }
    }

    public string V_tartGameBagDT
    {
        get { return m_StartGameRewardList[0].StartGameBagDT; }
    }

    public int V_gcmBagId
    {
        get { return m_gcmBagId; }
    }
    public string V_gcmBagTex
    {
        get { return m_gcmBagText; }
    }
    public string V_m_gcmBagBtn
    {
        get { return m_gcmBagBtn; }
    }

    public bool V_bagListOK
    {
        get { return m_bagListOK; }
        set { m_bagListOK = value; }
    }

    public bool V_GetBagOK
    {
        get { return m_getBagOK; }
        set { m_getBagOK = value; }
    }
    public bool V_GetSendGiftsOK
    {
        get { return m_getSendGiftsOK; }
        set { m_getSendGiftsOK = value; }
    }
    public bool V_GetSendGiftsNotOK
    {
        get { return m_getSendGiftsNotOK; }
        set { m_getSendGiftsNotOK = value; }
    }

    public int V_DayMaxSendGifts
    {
        get { return m_dayMaxSendGifts; }
    }

    public int V_DayNowSendGifts
    {
        get { return m_dayNowSendGifts; }
    }

    public List<GiftsMsg> V_GiftsMsg
    {
        get { return m_GiftsMsg; }
    }

    public List<GiftsFriendsMsg> V_GiftsFriendsMsg
    {
        get { return m_GiftsFriendsMsg; }
    }

    public int V_GiftsFriendsMsgNum
    {
        get { return m_GiftsFriendsMsg.Count; }
    }

    public bool V_SendGiftsFriendSuccess
    {
        get { return m_SendGiftsFriendSuccess; }
        set { m_SendGiftsFriendSuccess = value; }
    }

    public bool V_SendGiftsFriendUnsuccess
    {
        get { return m_SendGiftsFriendUnsuccess; }
        set { m_SendGiftsFriendUnsuccess = value; }
    }
    #region 背包奖励

    #region 发送普通礼物
    //发送普通礼物
    public void F_SendGiftsFriend(string friendID , int giftID)
    {
        // Sends friend and gid as form fields under the getSendGift action; the reply goes to
        // SendGiftsFriend_callBack, so the result is known only from the event it sends.
        NetManager.RequestCallbackStringTable FormData1 = SendGiftsFriend_callBack;
        //POST表格信息
        Hashtable postdate1 = new Hashtable();
        postdate1.Add("friend", friendID);
        postdate1.Add("gid", giftID.ToString());
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getSendGift", postdate1, FormData1, true);
    }


    //发送普通礼物回调
    public void SendGiftsFriend_callBack(string xml)
    {
        //初始化xml
        m_xmlDoc.LoadXml(xml);

        //获取各节点列表
        XmlNodeList nds_result = m_xmlDoc.SelectNodes("root/result");

        // Unless parsing throws, exactly one event is sent: SendGiftsFriendOK only when the first
        // result node's suc parses to 1, SendGiftsFriendNotOK for any other number or when no
        // result node exists.
        if (nds_result != null)
        {
            if (nds_result.Count>0)
            {
                // A missing suc attribute throws NullReferenceException and a non-numeric one
                // FormatException, so no event is sent in those cases.
                if (int.Parse(nds_result[0].Attributes["suc"].Value) == 1)
                {
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SendGiftsFriendOK, null, null);
                }
                else
                {
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SendGiftsFriendNotOK, null, null);
                }
            }
            else
            {
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SendGiftsFriendNotOK, null, null);
            }
        }
        else
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SendGiftsFriendNotOK, null, null);
        }
    }
    #endregion

    #region 判断是否获取礼物
    
    /// <summary>
    /// This and F_GetSendGiftsBtn post the same isSendGift action with no form data; only the
    /// callback differs, SendGifts_CallBack storing the reply and SendGiftsBtn_CallBack only
    /// checking it.
    /// </summary>
    public void F_GetSendGifts()
    {
        NetManager.RequestCallbackStringTable FormData = SendGifts_CallBack;
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("isSendGift", null, FormData, true);
    }

    public void F_GetSendGiftsBtn()
    {
        NetManager.RequestCallbackStringTable FormData = SendGiftsBtn_CallBack;
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("isSendGift", null, FormData, true);
    }

    /// <summary>
    /// Scores one point per kind of node present (result, gift, player), however many nodes each
    /// kind has; it stores nothing and changes no list.
    /// </summary>
    public void SendGiftsBtn_CallBack(string xml)
    {
        Debuger.Log("isSendGift:" + xml);
        int okNum = 0;
        m_xmlDoc.LoadXml(xml);

        //获取各节点列表
        XmlNodeList nds_result = m_xmlDoc.SelectNodes("root/result");

        if (nds_result != null)
        {
            if (nds_result.Count > 0)
            {
                okNum++;
            }
        }

        nds_result = m_xmlDoc.SelectNodes("root/gift");

        if (nds_result != null)
        {
            //礼物ok
            if (nds_result.Count > 0)
            {
                okNum++;
            }
        }

        nds_result = m_xmlDoc.SelectNodes("root/player");

        if (nds_result != null)
        {
            //好友ok
            if (nds_result.Count > 0)
            {
                okNum++;
            }
        }

        // Fires only when all three kinds are present; e.g. a reply with only a result node gives
        // okNum 1 and nothing is sent, not even a failure event.
        if (okNum == 3)
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SendGiftButtenOn, null, null);
        }
        
    }

    //获取是否奖励回调
    public void SendGifts_CallBack(string xml)
    {
        // Same three-part check as SendGiftsBtn_CallBack, but each present part is also parsed
        // into fields, and an event goes out either way.
        int okNum = 0;
        //初始化xml
        m_xmlDoc.LoadXml(xml);

        //获取各节点列表
        XmlNodeList nds_result = m_xmlDoc.SelectNodes("root/result");

        // all is stored as the daily limit and has as the count already sent; both keep their old
        // values when no result node comes back.
        if (nds_result != null && nds_result.Count > 0)
        {
            //每日上限与已发送次数
            m_dayMaxSendGifts = int.Parse(nds_result[0].Attributes["all"].Value);
            m_dayNowSendGifts = int.Parse(nds_result[0].Attributes["has"].Value);

            okNum++;            
        }

        nds_result = m_xmlDoc.SelectNodes("root/gift");

        // The gift list is cleared only inside the non-empty branch, so a reply with no gift nodes
        // keeps the previous m_GiftsMsg.
        if (nds_result != null)
        {
            //礼物
            if (nds_result.Count > 0)
            {
                //重置数据
                m_GiftsMsg.Clear();

                for (int i = 0; i < nds_result.Count; i++)
                {
                    GiftsMsg gMsg = new GiftsMsg();

                    // Attributes i, gid, gtype and gvalue must all exist; a missing one throws
                    // partway through, leaving m_GiftsMsg holding only the gifts parsed so far.
                    gMsg.GiftsID = int.Parse(nds_result[i].Attributes["i"].Value);
                    gMsg.GiftsOnlyID = int.Parse(nds_result[i].Attributes["gid"].Value);
                    gMsg.GiftsType = (EM_BonusValueStyle)int.Parse(nds_result[i].Attributes["gtype"].Value);
                    gMsg.GiftsValue = nds_result[i].Attributes["gvalue"].Value;

                    m_GiftsMsg.Add(gMsg);
                }

                okNum++;                
            }
        }

        nds_result = m_xmlDoc.SelectNodes("root/player");

        if (nds_result != null)
        {
            //好友
            if (nds_result.Count > 0)
            {
                //重置数据
                m_GiftsFriendsMsg.Clear();

                for (int i = 0; i < nds_result.Count; i++)
                {
                    GiftsFriendsMsg gfMsg = new GiftsFriendsMsg();

                    // Same rule for friends: id, aid, acc, lvl, vipid and sort are required, and
                    // the last three are parsed as ints.
                    gfMsg.PlayerID = nds_result[i].Attributes["id"].Value;
                    gfMsg.PlayerFBID = nds_result[i].Attributes["aid"].Value;
                    gfMsg.PlayerName = nds_result[i].Attributes["acc"].Value;
                    gfMsg.PlayerLevel = int.Parse(nds_result[i].Attributes["lvl"].Value);
                    gfMsg.PlayerVipLevel = int.Parse(nds_result[i].Attributes["vipid"].Value);
                    gfMsg.PlayerSort = int.Parse(nds_result[i].Attributes["sort"].Value);

                    m_GiftsFriendsMsg.Add(gfMsg);
                }

                okNum++;                
            }
        }

        // OK needs all three parts. Example: result and gifts present but no player nodes gives
        // okNum 2, so GetSendGiftsNotOK fires although the daily counts and m_GiftsMsg were
        // already replaced and m_GiftsFriendsMsg still holds the previous friends.
        if (okNum == 3)
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetSendGiftsOK, null, null);
        }
        else
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetSendGiftsNotOK, null, null);
        }
    }

    //通过索引获得好友信息
    public GiftsFriendsMsg F_GetGiftsFriendByIndex(int index)
    {
        // Only the upper bound is checked: an index at or past Count logs a warning and returns
        // null, while a negative index reaches the list indexer, which throws
        // ArgumentOutOfRangeException.
        if (index < m_GiftsFriendsMsg.Count)
        {
            return m_GiftsFriendsMsg[index];
        }
        else
        {
            Debug.LogWarning("背包信息不存在：" + index);
            return null;
        }
    }

    #endregion
    #region 普通卡背包
    //获取背包信息
    public void F_GetALLGift()
    {
        // Posts getGiftList with no form data; BagInfo_CallBack rebuilds m_BonusList from the
        // reply.
        NetManager.RequestCallbackStringTable FormData = BagInfo_CallBack;
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getGiftList", null, FormData, true);
    }

    //获取背包信息回调
    public void BagInfo_CallBack(string xml)
    {
        Debuger.LogError("getGiftList" + xml);
        m_xmlDoc.LoadXml(xml);
        // Cleared before parsing so the list mirrors only this reply; with no bag nodes it ends
        // empty and bagListNotOK is sent.
        m_BonusList.Clear();

        XmlNodeList nds_result = m_xmlDoc.SelectNodes("root/bag");
        if (nds_result != null)
        {
            if (nds_result.Count > 0)
            {
                for (int i = 0; i < nds_result.Count; i++)
                {
                    // Attributes i, bid, type, from, aid, btype, msg, dt and btn are read without
                    // a null check; if one is missing the loop throws, m_BonusList keeps the
                    // entries already added and no event is sent.
                    BagBonus bBonus = new BagBonus();

                    //编号
                    bBonus.NumID = nds_result[i].Attributes["i"].Value;
                    //礼物ID
                    bBonus.Id = int.Parse(nds_result[i].Attributes["bid"].Value);
                    //礼物类型
                    bBonus.Type = int.Parse(nds_result[i].Attributes["type"].Value);
                    //送礼物的人 
                    bBonus.SendName = nds_result[i].Attributes["from"].Value;
                    //送礼物的人Fb
                    bBonus.FBId = nds_result[i].Attributes["aid"].Value;
                    //奖励类型
                    bBonus.Valuetype = (EM_BonusValueStyle)(int.Parse(nds_result[i].Attributes["btype"].Value) + 1);
                    //礼物说的话
                    bBonus.Msg = nds_result[i].Attributes["msg"].Value;
                    //礼物赠送日期
                    bBonus.Time = nds_result[i].Attributes["dt"].Value;
                    //礼包类型
                    if (nds_result[i].Attributes["bg"] != null)
                    {
                        bBonus.BagBG = nds_result[i].Attributes["bg"].Value;
                    }
                    //奖励按钮
                    bBonus.Btn = nds_result[i].Attributes["btn"].Value;
                    if (nds_result[i].Attributes["btn2"] != null)
                    {
                        bBonus.Btn2 = nds_result[i].Attributes["btn2"].Value;
                    }
                    else
                    {
                        bBonus.Btn2 = string.Empty;
                    }
                    //使用倍数
                    if (nds_result[i].Attributes["double"] != null)
                    {
                        bBonus.Rate = nds_result[i].Attributes["double"].Value;
                    }
                    else
                    {
                        bBonus.Rate = string.Empty;
                    }
                    //金币
                    if (nds_result[i].Attributes["bonus"] != null)
                    {
                        bBonus.Value = nds_result[i].Attributes["bonus"].Value;
                    }
                    else
                    {
                        bBonus.Value = string.Empty;
                    }
                    //添加至背包
                    m_BonusList.Add(bBonus);
                }
                // Sent once, after the whole list is built, so listeners see every entry.
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.bagListOK, null, null);
            }
            else
            {
                m_BonusList.Clear();
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.bagListNotOK, null, null);
            }
        }
        else
        {
            m_BonusList.Clear();
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.bagListNotOK, null, null);
        }
    }

    //通过索引获得背包信息
    public BagBonus F_GetRankByIndex(int index)
    {
        // Same bounds rule as F_GetGiftsFriendByIndex, applied to m_BonusList through
        // V_BagBonusList.
        if (index < V_BagBonusList.Count)
        {
            return V_BagBonusList[index];
        }
        else
        {
            Debug.LogWarning("背包信息不存在：" + index);
            return null;
        }
    }

    //获取礼物
    public void F_GetGiftById(int index , int Single = 0)
    {
        // Posts getCollectGift with bid and op as text; e.g. F_GetGiftById(12) sends bid "12" and
        // op "0", and RecvGift_CallBack handles the reply.
        Hashtable postdate = new Hashtable();

        postdate.Add("bid", Convert.ToString(index));

        postdate.Add("op", Convert.ToString(Single));
        
        NetManager.RequestCallbackStringTable FormData = RecvGift_CallBack;
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getCollectGift", postdate, FormData, true);
    }

    //接受奖励回调
    void RecvGift_CallBack(string xml)
    {
        //初始化XML
        m_xmlDoc.LoadXml(xml);

        //获取各节点列表
        XmlNodeList nds_result = m_xmlDoc.SelectNodes("root/result");

        if (nds_result != null)
        {
            if (nds_result.Count > 0)
            {
                // Here suc "0" marks success, the reverse of SendGiftsFriend_callBack where 1
                // does; the test is an exact string match, not a parse.
                if (nds_result[0].Attributes["suc"].Value == "0")
                {
                    //获取的奖励币
                    m_getBonus = long.Parse(nds_result[0].Attributes["bonus"].Value);
                    //刷新UI
                    m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(m_getBonus);

                    // The bonus parsed just above as a long is already passed to m_LvDB; on a
                    // failed collect m_getBonus keeps the amount from the last success.
                    Debuger.Log("OnlyAddCoinAdmin2");

                    // Carries the same amount as text with the event.
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, m_getBonus.ToString(), "true");

                    // Becomes true only when the reply's diam differs from the diamond count held
                    // in m_LvDB, and only then is the PropCoinDiamEff event sent.
                    bool TheDayTask = false;
                    //钻石
                    if (nds_result[0].Attributes["diam"] != null && nds_result[0].Attributes["diam"].Value != string.Empty)
                    {
                        // diam is skipped when absent or empty; a present value must parse as an
                        // int.
                        int daim = int.Parse(nds_result[0].Attributes["diam"].Value);
                        // E.g. held 50 and reply 50: nothing is set and TheDayTask stays false;
                        // reply 55: F_SetPlayerDiam(55) runs and TheDayTask becomes true.
                        if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowDaim != daim)
                        {
                            m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayerDiam(daim);
                            
                            TheDayTask = true;
                        }
                    }
                    //道具
                    if (nds_result[0].Attributes["props"] != null && nds_result[0].Attributes["props"].Value != string.Empty)
                    {
                        // props holds comma-separated pairs joined by '*'; e.g. "5*2,7*1" calls
                        // F_SetmPropNum(5, 2) then F_SetmPropNum(7, 1). Each pair needs both parts
                        // as ints, and prop changes alone never set TheDayTask.
                        string[] str_props = nds_result[0].Attributes["props"].Value.Split(',');
                        for (int i = 0; i < str_props.Length; i++)
                        {
                            string[] prop = str_props[i].Split('*');
                            m_ControlMgr.m_DBMgr.m_LvDB.F_SetmPropNum(int.Parse(prop[0]), int.Parse(prop[1]));
                        }
                    }

                    //显示获得信息
                    if (TheDayTask)
                    {
                        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PropCoinDiamEff, "3");
                    }

                    // One decrement of V_BagNum per successful collect.
                    m_ControlMgr.m_DBMgr.m_LvDB.V_BagNum--;
                }
            }
        }

        // Sent for every reply that parses this far, successful or not; the event itself carries
        // no outcome.
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetBagOK, null, null);
    }

    #endregion
    #endregion

    #region 开机奖励bag

    /// <summary>
    /// Parses a start-game reply string into m_StartGameRewardList and sends no event.
    /// </summary>
    public void StartGameBagInfo_CallBack(string xml)
    {
        //初始化XML
        m_xmlDoc.LoadXml(xml);

        // The XPath win is evaluated from the document node, so it matches only a root element
        // named win; the list therefore gets at most one entry, the one the V_StartGameBag
        // properties read at index 0.
        XmlNodeList nds_result = m_xmlDoc.SelectNodes("win");
        if (nds_result != null)
        {
            if (nds_result.Count > 0)
            {
                // The list is cleared in every branch, so a reply whose root is not win leaves it
                // empty and those properties then throw.
                m_StartGameRewardList.Clear();
                for (int i = 0; i < nds_result.Count; i++)
                {
                    // bid and b_type must parse as ints; b_msg, b_btn, b_aid and b_dt are stored
                    // as text, and any missing attribute throws.
                    StartGameBag sgBag = new StartGameBag();
                    //开机领取的奖励ID组
                    sgBag.StartGameBagID = int.Parse(nds_result[i].Attributes["bid"].Value);
                    //今日登陆领取的奖励
                    sgBag.StartGameBagMsg = nds_result[i].Attributes["b_msg"].Value;
                    //今日登陆领取的按钮张数
                    sgBag.StartGameBagBtn = nds_result[i].Attributes["b_btn"].Value;
                    //今日登陆领取的奖励好友FBId
                    sgBag.StartGameBagAid = nds_result[i].Attributes["b_aid"].Value;
                    //今日登陆领取的奖励类型(金币或钻石)
                    sgBag.StartGameBagType = int.Parse(nds_result[i].Attributes["b_type"].Value);
                    //今日登陆领取的奖励的时间
                    sgBag.StartGameBagDT = nds_result[i].Attributes["b_dt"].Value;
                    //添加至背包
                    m_StartGameRewardList.Add(sgBag);
                }
            }
            else
            {
                m_StartGameRewardList.Clear(); 
            }
        }
        else
        {
            m_StartGameRewardList.Clear();
        }
    }

    #endregion

    #region 广告得币

    /// <summary>
    /// Builds the form for getAdBonus. With m_AdType set the post carries type; otherwise
    /// IfNotEnough alone picks the branch. In each, spin pairs with V_Rebate and chapter with
    /// V_ScenceRebate, rebate is added only when that value is non-empty, complete is always sent,
    /// and each path ends with one post to GetADCoins_CallBack.
    /// </summary>
    public void F_GetADCoins(bool IfNotEnough = false)
    {
        Hashtable postdate = new Hashtable();

        NetManager.RequestCallbackStringTable FormData = GetADCoins_CallBack;

        if (m_AdType != string.Empty)
        {
            postdate.Add("type", m_AdType);
            postdate.Add("complete", m_ControlMgr.m_DBMgr.m_SettingDB.AdPlayIsComplete);
            if (IfNotEnough)
            {
                postdate.Add("source", "spin");
                //统计

                m_ControlMgr.m_PhoneHelper.GetEventTrack("vidoe_Coin_Scence_OneMin_Alert_NotEn");

                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Rebate != string.Empty)
                {
                    postdate.Add("rebate", m_ControlMgr.m_DBMgr.m_SettingDB.V_Rebate);
                }
            }
            else
            {
                postdate.Add("source", "chapter");
                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_ScenceRebate != string.Empty)
                {
                    postdate.Add("rebate", m_ControlMgr.m_DBMgr.m_SettingDB.V_ScenceRebate);
                }
                //统计

                m_ControlMgr.m_PhoneHelper.GetEventTrack("vidoe_Coin_Scence_OneMin_Alert_Scence");
            }

            // Applied after source is set so it overrides it: ClickAdType "2" gives scene and "3"
            // gives lvlup, with rebate left as chosen; e.g. IfNotEnough false with ClickAdType "3"
            // sends source lvlup and V_ScenceRebate as rebate.
            if (m_ControlMgr.m_PhoneHelper.ClickAdType == "2")
            {
                // The indexer is used because source is already in the table; Hashtable.Add would
                // throw on the duplicate key.
                postdate["source"] = "scene";
            }

            if (m_ControlMgr.m_PhoneHelper.ClickAdType == "3")
            {
                postdate["source"] = "lvlup";
            }
            m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getAdBonus", postdate, FormData, true);

        }
        else if (IfNotEnough)
        {
            postdate.Add("source", "spin");
            postdate.Add("complete", m_ControlMgr.m_DBMgr.m_SettingDB.AdPlayIsComplete);
            m_ControlMgr.m_PhoneHelper.GetEventTrack("vidoe_Coin_Scence_NoAlert_NotEn");
            // Without an ad type, a second tracking event is sent when AppNum is below
            // GetAppNum().
            if (m_ControlMgr.m_PhoneHelper.AppNum < m_ControlMgr.m_PhoneHelper.GetAppNum())
            {
                m_ControlMgr.m_PhoneHelper.GetEventTrack("vidoe_Down_Scence_NoAlert_NotEn");
            }
            // Both arms differ only in whether rebate is added; the source override and the post
            // are the same.
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Rebate != string.Empty)
            {
                postdate.Add("rebate", m_ControlMgr.m_DBMgr.m_SettingDB.V_Rebate);
                if (m_ControlMgr.m_PhoneHelper.ClickAdType == "2")
                {
                    postdate["source"] = "scene";
                }

                if (m_ControlMgr.m_PhoneHelper.ClickAdType == "3")
                {
                    postdate["source"] = "lvlup";
                }
                m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getAdBonus", postdate, FormData, true);
            }
            else
            {
                if (m_ControlMgr.m_PhoneHelper.ClickAdType == "2")
                {
                    postdate["source"] = "scene";
                }

                if (m_ControlMgr.m_PhoneHelper.ClickAdType == "3")
                {
                    postdate["source"] = "lvlup";
                }
                m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getAdBonus", postdate, FormData, true);
            }
        }
        else
        {
            postdate.Add("source", "chapter");
            postdate.Add("complete", m_ControlMgr.m_DBMgr.m_SettingDB.AdPlayIsComplete);
            
            m_ControlMgr.m_PhoneHelper.GetEventTrack("vidoe_Coin_Scence_NoAlert_Scence");
            if (m_ControlMgr.m_PhoneHelper.AppNum < m_ControlMgr.m_PhoneHelper.GetAppNum())
            {
                m_ControlMgr.m_PhoneHelper.GetEventTrack("vidoe_Down_Scence_NoAlert_Scence");
            }
            // Mirrors the spin branch above with chapter, V_ScenceRebate and the scene tracking
            // names.
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_ScenceRebate != string.Empty)
            {
                postdate.Add("rebate", m_ControlMgr.m_DBMgr.m_SettingDB.V_ScenceRebate);
                if (m_ControlMgr.m_PhoneHelper.ClickAdType == "2")
                {
                    postdate["source"] = "scene";
                }

                if (m_ControlMgr.m_PhoneHelper.ClickAdType == "3")
                {
                    postdate["source"] = "lvlup";
                }
                m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getAdBonus", postdate, FormData, true);
            }
            else
            {
                if (m_ControlMgr.m_PhoneHelper.ClickAdType == "2")
                {
                    postdate["source"] = "scene";
                }

                if (m_ControlMgr.m_PhoneHelper.ClickAdType == "3")
                {
                    postdate["source"] = "lvlup";
                }
                m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getAdBonus", postdate, FormData, true);
            }
        }
    }

    //广告得币回调
    private void GetADCoins_CallBack(string xml)
    {
        //初始化XML
        m_xmlDoc.LoadXml(xml);

        //获取各节点列表
        XmlNodeList nds_result = m_xmlDoc.SelectNodes("root/ad");

        // Only the first ad node is read; with no ad node m_AdCoins keeps its previous value and
        // AdVideoEndAddCoin is still sent.
        if (nds_result != null)
        {
            if (nds_result.Count > 0)
            {
                // bonus must parse as an int.
                m_AdCoins = int.Parse(nds_result[0].Attributes["bonus"].Value);
            }

            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.AdVideoEndAddCoin, null, null);
        }
    }


    //广告得币
    public void F_GetADCoins2(bool OnliShow = false , string adType = "" , bool IfNotEnough = false)
    {
        // Posts getAdBonusBag, choosing the branch by OnliShow first, then the adType argument,
        // then m_AdType, then IfNotEnough. Unlike F_GetADCoins it never adds complete, and only
        // the OnliShow branch adds action "0"; the spin/chapter choice, rebate pairing and
        // ClickAdType overrides follow the same rules.
        Hashtable postdate = new Hashtable();
        
        // The reply goes to GetADCoins_CallBack2, whose body is empty, so nothing from it is
        // stored or signalled.
        NetManager.RequestCallbackStringTable FormData = GetADCoins_CallBack2;

        if (OnliShow)
        {
            if ( IfNotEnough)
            {
                postdate.Add("source", "spin");
                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Rebate != string.Empty)
                {
                    postdate.Add("rebate", m_ControlMgr.m_DBMgr.m_SettingDB.V_Rebate);
                }
            }
            else
            {
                postdate.Add("source", "chapter");
                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_ScenceRebate != string.Empty)
                {
                    postdate.Add("rebate", m_ControlMgr.m_DBMgr.m_SettingDB.V_ScenceRebate);
                }
            }
            postdate.Add("action", "0");

            if (m_ControlMgr.m_PhoneHelper.ClickAdType == "2")
            {
                postdate["source"] = "scene";
            }
            
            if (m_ControlMgr.m_PhoneHelper.ClickAdType == "3")
            {
                postdate["source"] = "lvlup";
            }

            m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getAdBonusBag", postdate, FormData, true);

            // Tracking for this branch is sent after the post, whereas the typed branches track
            // before it.
            m_ControlMgr.m_PhoneHelper.GetEventTrack("vidoe_Coin_Bag_None_Alert");

        }
        else if (adType != string.Empty)
        {
            // A non-empty adType argument takes precedence, so m_AdType is ignored in this branch.
            postdate.Add("type", adType);
            if (IfNotEnough)
            {
                postdate.Add("source", "spin");
                
                //统计
                m_ControlMgr.m_PhoneHelper.GetEventTrack("vidoe_Coin_Bag_Kill_Alert_NotEn");

                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Rebate != string.Empty)
                {
                    postdate.Add("rebate",m_ControlMgr.m_DBMgr.m_SettingDB.V_Rebate);
                }

            }
            else
            {
                postdate.Add("source", "chapter");
                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_ScenceRebate != string.Empty)
                {
                    postdate.Add("rebate", m_ControlMgr.m_DBMgr.m_SettingDB.V_ScenceRebate);
                }
                //统计
                m_ControlMgr.m_PhoneHelper.GetEventTrack("vidoe_Coin_Bag_Kill_Alert_Scence");

            }

            if (m_ControlMgr.m_PhoneHelper.ClickAdType == "2")
            {
                postdate["source"] = "scene";
            }
            
            if (m_ControlMgr.m_PhoneHelper.ClickAdType == "3")
            {
                postdate["source"] = "lvlup";
            }

            m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getAdBonusBag", postdate, FormData, true);
        }
        else if (m_AdType != string.Empty)
        {
            // Reached only when OnliShow is false and adType is empty; the stored m_AdType is sent
            // as type instead.
            postdate.Add("type", m_AdType);
            if (IfNotEnough)
            {
                postdate.Add("source", "spin");
                //统计

                m_ControlMgr.m_PhoneHelper.GetEventTrack("vidoe_Coin_Bag_OneMin_Alert_NotEn");

                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Rebate != string.Empty)
                {
                    postdate.Add("rebate",m_ControlMgr.m_DBMgr.m_SettingDB.V_Rebate);
                }

            }
            else
            {
                postdate.Add("source", "chapter");
                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_ScenceRebate != string.Empty)
                {
                    postdate.Add("rebate", m_ControlMgr.m_DBMgr.m_SettingDB.V_ScenceRebate);
                }
                //统计

                m_ControlMgr.m_PhoneHelper.GetEventTrack("vidoe_Coin_Bag_OneMin_Alert_Scence");

            }

            if (m_ControlMgr.m_PhoneHelper.ClickAdType == "2")
            {
                postdate["source"] = "scene";
            }

            if (m_ControlMgr.m_PhoneHelper.ClickAdType == "3")
            {
                postdate["source"] = "lvlup";
            }

            m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getAdBonusBag", postdate, FormData, true);
        }
        else if (IfNotEnough)
        {
            // This branch and the last send no type field; the rebate check only decides whether
            // rebate is added before the same override and post.
            postdate.Add("source", "spin");
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Rebate != string.Empty)
            {
                postdate.Add("rebate", m_ControlMgr.m_DBMgr.m_SettingDB.V_Rebate);

                if (m_ControlMgr.m_PhoneHelper.ClickAdType == "2")
                {
                    postdate["source"] = "scene";
                }

                if (m_ControlMgr.m_PhoneHelper.ClickAdType == "3")
                {
                    postdate["source"] = "lvlup";
                }

                m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getAdBonusBag", postdate, FormData, true);
            }
            else
            {
                if (m_ControlMgr.m_PhoneHelper.ClickAdType == "2")
                {
                    postdate["source"] = "scene";
                }

                if (m_ControlMgr.m_PhoneHelper.ClickAdType == "3")
                {
                    postdate["source"] = "lvlup";
                }

                m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getAdBonusBag", postdate, FormData, true);
            }
        }
        else
        {
            // Fallback when nothing else applies: source chapter, with V_ScenceRebate as rebate
            // when non-empty.
            postdate.Add("source", "chapter");
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_ScenceRebate != string.Empty)
            {
                postdate.Add("rebate", m_ControlMgr.m_DBMgr.m_SettingDB.V_ScenceRebate);
                if (m_ControlMgr.m_PhoneHelper.ClickAdType == "2")
                {
                    postdate["source"] = "scene";
                }

                if (m_ControlMgr.m_PhoneHelper.ClickAdType == "3")
                {
                    postdate["source"] = "lvlup";
                }

                m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getAdBonusBag", postdate, FormData, true);
            }
            else
            {
                if (m_ControlMgr.m_PhoneHelper.ClickAdType == "2")
                {
                    postdate["source"] = "scene";
                }

                if (m_ControlMgr.m_PhoneHelper.ClickAdType == "3")
                {
                    postdate["source"] = "lvlup";
                }

                m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getAdBonusBag", postdate, FormData, true);
            }
        }
    }

    //广告得币回调
    private void GetADCoins_CallBack2(string xml)
    {
    }
    #endregion 



}
