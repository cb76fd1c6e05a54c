/*
 * Wraps the Facebook SDK for the game: initialisation, login, feed sharing, a like check, fetching
 * the player's nickname and invitable friends, and picture requests. Each asynchronous call
 * reports back in one of two ways, through a stored NetManager callback or through a game event
 * sent via m_ControlMgr.m_EventMgr. Update drives three timers. If the SDK does not answer within
 * m_FBTimeOut seconds, a timer fires the same callback or failure event the answer would have.
 * Results are written into the DB objects under m_ControlMgr. The comment above FB_CallFBLogin
 * says init must run before login.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using System;
using System.Xml;
using Facebook;
using Facebook.MiniJSON;

public class FBHelper : ViewBase
{
    #region VERIABLE

    /// <summary>
    /// Set true only by OnInitComplete, and set back to false when the init timer expires.
    /// </summary>
    public bool V_IsInitSuccess = false;

    /// <summary>
    /// One elapsed-seconds counter shared by the init, nickname and friend timers. Each request
    /// that starts a timer resets it to 0, so starting one request restarts the count for any other
    /// request still running.
    /// </summary>
    private float m_FBCount = 0;
    private float m_FBTimeOut = 5.0f;
    /// <summary>
    /// Each flag is raised when its request starts and cleared by its answer or its timeout.
    /// Clearing the flag stops that timer from firing.
    /// </summary>
    private bool m_StartInit = false;
    private bool m_StartNick = false;
    private bool m_StartFriend = false;
    /// <summary>
    /// XmlResolver is null so LoadXml does not fetch external resources referenced by a server
    /// reply.
    /// </summary>
    private XmlDocument m_xmlDoc = new XmlDocument { XmlResolver = null };
    #endregion

    #region Call Back
    
    /// <summary>
    /// Called with an empty string both on success and on timeout. Receivers tell the two apart
    /// through V_IsInitSuccess.
    /// </summary>
    NetManager.RequestCallbackStringTable InitCompleteCallBack;
    NetManager.RequestCallbackStringTable LoginCompleteCallBack;
    #endregion   
    #region MonoBehavior

    /// <summary>
    /// Runs once per frame and advances whichever timers are active by Time.deltaTime.
    /// </summary>
    void Update()
    {
        CheckInitIsTimeOut();
        CheckNickIsTimeOut();
        CheckFriendIsTimeOut();
    }

    #endregion

    #region FB_EXPORT

    //**********************************第一步初始化，这是第二步登录，他们看似重复，但是不能合并*********************
    public void FB_CallFBInit(NetManager.RequestCallbackStringTable CompleteCallBack)
    {
        // The callback is stored before FB.Init because completion may arrive on a later frame.
        InitCompleteCallBack = CompleteCallBack;
        try
        {
            // When the SDK is already initialised, no init call is made. The stored callback is
            // then reached only through the timeout, which sets V_IsInitSuccess to false.
            if (FB.IsInitialized)
            {

            }
            else
            {
                FB.Init(OnInitComplete,OnHideUnity);
            }
        }
        catch {

        }
        m_FBCount = 0;
        m_StartInit = true;
    }

    /// <summary>
    /// Invokes the callback without checking m_StartInit, so it runs whether or not the timeout has
    /// already fired.
    /// </summary>
    private void OnInitComplete()
    {
        Debug.Log("初始化fb完成,用户是否登录：" + FB.IsLoggedIn);
        m_StartInit = false;
        V_IsInitSuccess = true;
        if (InitCompleteCallBack != null)
        {
            InitCompleteCallBack.Invoke(string.Empty);
        }
    }

    /// <summary>
    /// Stops the init timer without invoking the callback. After this, the callback can only come
    /// from OnInitComplete.
    /// </summary>
    private void OnHideUnity(bool isGameShown)
    {
        m_StartInit = false;
    }

    /// <summary>
    /// At 60 frames per second deltaTime is about 0.0167, so roughly 300 frames pass before
    /// m_FBCount reaches 5.0.
    /// </summary>
    private void CheckInitIsTimeOut()
    {
        if (m_StartInit)
        {
            m_FBCount += Time.deltaTime;
            if (m_FBCount>= m_FBTimeOut)
            {
                m_FBCount = 0;
                m_StartInit = false;
                V_IsInitSuccess = false;
                if (InitCompleteCallBack != null)
                {
                    InitCompleteCallBack.Invoke(string.Empty);
                }
            }
        }
    }

    //**********************************第二部登录*********************
     public void FB_CallFBLogin(NetManager.RequestCallbackStringTable CompleteCallBack = null)
     {

         m_ControlMgr.m_PhoneHelper.canReLoad = false;
         LoginCompleteCallBack = CompleteCallBack;
        // Requests the "email" and "publish_actions" permissions as one comma-separated scope. The
        // result goes to LoginCallback.
        FB.Login("email,publish_actions", LoginCallback);
    }

    /// <summary>
    /// Errors are only logged. LoginCompleteCallBack is not invoked on error, and IfIsLogin does
    /// not invoke it when the user is not logged in or has an empty id.
    /// </summary>
    private void LoginCallback(FBResult result)
    {
        if (result.Error == null)
        {
            IfIsLogin();
        }
        else
        {
            Debug.Log("登录回调后错误，错误信息为：" + result.Error + "\n");
        }
    }

    private void IfIsLogin()
    {

        if (FB.IsLoggedIn)
        {
            if (FB.UserId!= string.Empty)
            {
                Debug.Log("登录成功，获得玩家信息");
                // With no callback, the Facebook id is saved into the setting and level DBs and
                // the next level is saved as "1". Loaded resource packs are then cleared before
                // the scene changes to "UserLogin". With a callback, all of that is left to the
                // caller.
                if (LoginCompleteCallBack == null)
                {
                    //保存数据
                    m_ControlMgr.m_DBMgr.m_SettingDB.F_FBUserLogin(true, FB.UserId);
                    m_ControlMgr.m_DBMgr.m_LvDB.V_FBAccount = FB.UserId;
                    m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin = true;
                    m_ControlMgr.m_DBMgr.m_SettingDB.F_SaveNextLevel("1");
                    //切换场景                    
                    m_ControlMgr.m_ResHelper.F_CleanAllLoadResPack();
                    m_ControlMgr.m_DBMgr.F_ChangeScence("UserLogin");
                }
                else
                {
                    LoginCompleteCallBack.Invoke(string.Empty);
                }
            }
            else
            {

            }
        }
        else
        {
            
        }
    }
    #endregion

    /// <summary>
    /// 0 selects feedicon.png. Any other value N selects feediconN.png, so 3 gives feedicon3.png,
    /// under a folder named by m_CheckVerId.
    /// </summary>
    public int FeedPicIndex = 1;

    /// <summary>
    /// Set by F_SendFeed and sent as text with the EndShare event. It is not reset between calls,
    /// so Same5, and LevelUp from the shop, report whatever value was set last.
    /// </summary>
    int m_ReturnType;

    bool m_IfFeedBonus;

    //************************************************************************feed
    public void F_SendFeed(EM_ShareStyle style,bool IfShop,bool ifFeedBonus)
    {

        m_ControlMgr.m_PhoneHelper.canReLoad = false;
        Debug.Log("F_SendFeed");
        m_IfFeedBonus = ifFeedBonus;
        string descrip = string.Empty;
        string FeedExpDes = string.Empty;
        string FeedExpAppendDes = string.Empty;
        string imgurl = "http://cdn.slotgame.example/fbimgs/" + m_ControlMgr.m_PhoneHelper.m_CheckVerId + "/feedicon.png";
        if (FeedPicIndex!=0)
        {
            imgurl = "http://cdn.slotgame.example/fbimgs/" + m_ControlMgr.m_PhoneHelper.m_CheckVerId + "/feedicon" + FeedPicIndex+".png";
        }
        
        string nickname = m_ControlMgr.m_DBMgr.m_LvDB.V_UserNickName;
        string Level = m_ControlMgr.m_DBMgr.m_LvDB.V_Level.ToString();
        // The "n0" format adds group separators and drops decimals, so 1234567 becomes "1,234,567"
        // under an English culture.
        string CoinNum = m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin.ToString("n0");
        string BonusCoinNum = string.Empty;
        string RaceRank = string.Empty;

        string gameName = m_ControlMgr.m_PhoneHelper.m_GameName;
        // Only three styles set texts. Any other style sends the feed with empty description
        // strings. Each case reads three format strings by numeric id and fills them with
        // nickname, level or coin values and the game name.
        switch(style)
        {
            case EM_ShareStyle.LevelUp:
                descrip = m_ControlMgr.m_DBMgr.F_GetStrById(40003);
                FeedExpDes = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(40004), nickname, Level, gameName);
                FeedExpAppendDes = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(40005), nickname, Level, gameName);
                // m_ReturnType becomes 1 for a level-up share outside the shop, 3 for a race win
                // from the shop, and 4 for a race win elsewhere.
                if (!IfShop)
                {
                    m_ReturnType = 1;
                }
                break;

            case EM_ShareStyle.Same5:
                descrip = m_ControlMgr.m_DBMgr.F_GetStrById(40000);
                FeedExpDes = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(40001), nickname, CoinNum, gameName);
                FeedExpAppendDes = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(40002), nickname, gameName);
                break;

            case EM_ShareStyle.WinRace:
                BonusCoinNum = m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.Reward;
                RaceRank = m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.Rank.ToString();
                descrip = m_ControlMgr.m_DBMgr.F_GetStrById(40006);
                FeedExpDes = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(40007), nickname, BonusCoinNum, RaceRank, gameName);
                FeedExpAppendDes = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(40008), nickname, BonusCoinNum, gameName);
                if (IfShop)
                {
                    m_ReturnType = 3;
                }
                else
                {
                    m_ReturnType = 4;
                }
                break;
        }

        // Appending "&tc=" plus the current tick count makes the shared link text differ on every
        // call.
        FB.Feed(string.Empty, m_ControlMgr.m_PhoneHelper.m_FeedAdd + "&tc=" + DateTime.Now.Ticks, descrip, FeedExpDes, FeedExpAppendDes, imgurl, string.Empty, string.Empty, string.Empty, string.Empty, null, SendFeedCallback);
       // Logged as soon as FB.Feed is called, before any result is known.
       Debuger.Log("FB分享分享成功~~~~" + imgurl);
    }

    private void SendFeedCallback(FBResult result)
    {
        // A reply without an SDK error can still hold a "cancelled" or "error" key. Only a reply
        // with neither counts as a share, and only then is the server asked for the bonus when
        // m_IfFeedBonus is set.
        if (result.Error == null)
        {
            JsonData jsonreceivedData = JsonMapper.ToObject(result.Text);
            if (jsonreceivedData.Keys.Contains("cancelled"))
            {
                Debug.Log("分享取消，错误信息为：" + jsonreceivedData["cancelled"] + "\n");
            }
            else if (jsonreceivedData.Keys.Contains("error"))
            {
                Debug.Log("分享错误，错误信息为：" + jsonreceivedData["error"] + "\n");
            }
            else
            {
                Debug.Log("feed 成功，返回id为" + result.Text);
                if (m_IfFeedBonus)
                {
                    NetManager.RequestCallbackStringTable feedcallback = new NetManager.RequestCallbackStringTable(FbShare_CallBack);
                    m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getFBShare", null, feedcallback, true);
                }
            }
        }
        else
        {
            Debug.Log("分享错误，错误信息为：" + result.Error + "\n");
        }
        // EndShare is sent on every path, including cancel and error, so listeners always get it
        // once per callback.
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.EndShare, m_ReturnType + string.Empty);
    }

    /// <summary>
    /// Expects a root/result element with a flag attribute, and flag 1 means success. A non-numeric
    /// flag makes int.Parse throw, and a missing flag attribute throws when .Value is read.
    /// </summary>
    private void FbShare_CallBack(string xml)
    {
        m_xmlDoc.LoadXml(xml);
        XmlNode xmlNode = m_xmlDoc.SelectSingleNode("root/result");
        if (xmlNode != null)
        {
            int errerId = int.Parse(xmlNode.Attributes["flag"].Value);
            if (errerId == 1)
            {
                Debug.Log("上传成就成功");
            }
            else
            {
                Debug.Log("上传成就失败");
            }
        }
        else
        {
            Debug.Log("上传成就失败");
        }
    }
    //**********************************判断用户是否like游戏请求
    public void F_CheckIsLike()
    {
        FB.API("me/likes", HttpMethod.GET, SeachLikeCallback);
        // The social tracking call runs immediately, whatever the like query returns.
        m_ControlMgr.m_PhoneHelper.GetSocialTrack("fb", "like", "socil_invite");
    }
    private void SeachLikeCallback(FBResult result)
    {
        if (result.Error == null)
        {
            CheckIsLike(result.Text);
        }
        else
        {
            Debug.Log("登录回调后错误，错误信息为：" + result.Error + "\n");
        }
    }

    /// <summary>
    /// Deserialize returns null for text that is not a JSON object, and TryGetValue would then
    /// throw. A missing "data" key leaves the list empty, so nothing is granted.
    /// </summary>
    private void CheckIsLike(string json) {
        Dictionary<string, object> myInfo = Json.Deserialize(json) as Dictionary<string, object>;
        object myData;
        List<object> idNumber = new List<object>();
        if (myInfo.TryGetValue("data",out myData)) {
            idNumber = (List<object>)myData;
        }

        string likeName = string.Empty;
        string thisGameName = m_ControlMgr.m_PhoneHelper.m_GameName.ToLower();
        for (int i = 0; i < idNumber.Count; i++)
        {
            myInfo = (Dictionary<string, object>)idNumber[i];

            likeName = (string)myInfo["name"];
            // Each liked page name has its spaces removed and is lower-cased, so "Lucky Slots"
            // becomes "luckyslots". The game name is only lower-cased, so a game name containing
            // spaces never matches. Every matching entry requests the bonus again.
            likeName = likeName.Replace(" ", string.Empty);
            likeName = likeName.ToLower();

            if (likeName == thisGameName)
            {
                Debug.Log("发现已经like,发送请求增加金币");
                m_ControlMgr.m_DBMgr.m_LvDB.F_GetUserFBLikeBonus();
            }
        }

    }

    /// <summary>
    /// Mirrors the shape of one invitable-friend entry: id, name and a picture holding a silhouette
    /// flag and a url. InviteJson reads the same fields by key instead.
    /// </summary>
    public class invitable_friends
    {
        public string id;
        public string name;
        public picture data;
    }

    public class picture
    {
        public string is_silhouette;
        public string url;
    }

    private void Invite_Callback(FBResult result)
    {
        Debug.LogError("Friend_Callback");
        // A reply arriving after the friend timeout finds the flag cleared and is ignored, since
        // the timeout already sent GetFBFriendNotOK.
        if (m_StartFriend)
        {
            m_StartFriend = false;

            if (result.Error != null)
            {
                Debug.Log("收到好友信息返回错误信息：" + result.Error);
                m_ControlMgr.m_DBMgr.m_LvDB.V_Friend = null;
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetFBFriendNotOK, null);
            }
            else
            {
                Debug.Log("收到好友信息返回信息：" + result.Text);

                m_ControlMgr.m_DBMgr.m_LvDB.V_Friend = InviteJson(result.Text);
                Debug.Log("玩家好友数量为：" + m_ControlMgr.m_DBMgr.m_LvDB.V_Friend.Count);
                if (m_ControlMgr.m_DBMgr.m_LvDB.V_Friend.Count > 0)
                {
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetFBFriendOK, null);
                }
                else
                {
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetFBFriendNotOK, null);
                }
            }
        }
    }

    /// <summary>
    /// Expects {"invitable_friends":{"data":[{"id","name","picture":{"data":{"url"}}}]}} and
    /// returns id mapped to [name, url]. A missing top key gives an empty table, and a repeated id
    /// makes Add throw.
    /// </summary>
    private Dictionary<string,List<string>> InviteJson(string json)
    {
        Dictionary<string, List<string>> returnTable = new Dictionary<string, List<string>>();
        string id = string.Empty;
        string name = string.Empty;
        string url = string.Empty;
        Dictionary<string, object> myInfo = Json.Deserialize(json) as Dictionary<string, object>;
        object myData;
        List<object> idNumber = new List<object>();
        if (myInfo.TryGetValue("invitable_friends", out myData))
        {
            Debug.LogError("第一次输出：");
            idNumber = (List<object>)(((Dictionary<string, object>)myData)["data"]);
        }
        Debug.LogError("NUM:" + idNumber.Count);
        for (int i = 0; i < idNumber.Count; i++)
        {
            List<string> ans = new List<string>(); //初始化
            myInfo = (Dictionary<string, object>)idNumber[i];
            id = (string)myInfo["id"];
            name = (string)myInfo["name"];
            ans.Add(name);
            myInfo = (Dictionary<string, object>)myInfo["picture"];
            myInfo = (Dictionary<string, object>)myInfo["data"];
            url = (string)myInfo["url"];
            ans.Add(url);
            returnTable.Add(id, ans);
        }
        return returnTable;
    }

    // ***********************************得到玩家好友
    public void FB_GetUserNickNameAndFriend(NetManager.RequestCallbackStringTable CompleteCallBack)
    {
        // Resets the shared counter and starts the nickname timer before the request goes out.
        m_FBCount = 0;
        m_StartNick = true;
        NickNameCompleteCallBack = CompleteCallBack;
        FB.API("me?fields=id,cover,name,first_name,last_name,age_range,link,gender,locale,picture,timezone,updated_time,verified,email", HttpMethod.GET, JustMe_Callback);
    }

    /// <summary>
    /// Takes no callback. The outcome arrives only as the GetFBFriendOK or GetFBFriendNotOK event,
    /// from Invite_Callback or the friend timeout.
    /// </summary>
    public void FB_GetUserFriend()
    {
        Debug.LogError("FB_GetUserFriend");
        m_FBCount = 0;
        m_StartFriend = true;
        FB.API("me?fields=invitable_friends", HttpMethod.GET, Invite_Callback);
    }

    NetManager.RequestCallbackStringTable NickNameCompleteCallBack;
    private void JustMe_Callback(FBResult result)
    {
        // The flag is read before it is cleared so the callback runs only if the timeout has not
        // already run it. The DB fields are still updated for a late reply.
        bool wasWaiting = m_StartNick;
        m_StartNick = false;

        if (result.Error != null)
        {
            Debug.Log("收到个人信息返回错误信息：" + result.Error);
            // On error, the nickname falls back to the one saved in the settings DB and the head
            // image field is cleared.
            m_ControlMgr.m_DBMgr.m_LvDB.V_UserNickName = m_ControlMgr.m_DBMgr.m_SettingDB.V_FBNickName;
            m_ControlMgr.m_DBMgr.m_LvDB.V_FBHeadImgAddress = string.Empty;
        }
        else
        {
            Debug.Log("收到个人信息返回信息：" + result.Text);
            Dictionary<string, string> dic = NickNameJSON(result.Text);
            if (dic!=null)
            {
                m_ControlMgr.m_DBMgr.m_LvDB.V_UserNickName = dic["name"];
            }
            else
            {
                // "0" is stored when the reply has no usable name.
                m_ControlMgr.m_DBMgr.m_LvDB.V_UserNickName = "0";
            }
            m_ControlMgr.m_DBMgr.m_SettingDB.V_FBNickName = m_ControlMgr.m_DBMgr.m_LvDB.V_UserNickName;
            // V_FBHeadImgAddress receives the whole response text, not a single field.
            m_ControlMgr.m_DBMgr.m_LvDB.V_FBHeadImgAddress = result.Text;
        }
        if (wasWaiting && NickNameCompleteCallBack != null)
        {
            NickNameCompleteCallBack.Invoke(string.Empty);
        }
    }

    private void Friend_Callback(FBResult result)
    {
        Debug.LogError("Friend_Callback");
        // Uses the same late-reply gate as Invite_Callback, but does not parse the reply. The
        // reported count comes from whatever V_Friend already holds.
        if (m_StartFriend)
        {
            m_StartFriend = false;

            if (result.Error != null)
            {
                Debug.Log("收到好友信息返回错误信息：" + result.Error);
                m_ControlMgr.m_DBMgr.m_LvDB.V_Friend = null;
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetFBFriendNotOK, null);
            }
            else
            {
                Debug.Log("收到好友信息返回信息：" + result.Text);
                Debug.Log("玩家好友数量为：" + m_ControlMgr.m_DBMgr.m_LvDB.V_Friend.Count);
                if (m_ControlMgr.m_DBMgr.m_LvDB.V_Friend.Count > 0)
                {
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetFBFriendOK, null);
                }
                else
                {
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetFBFriendNotOK, null);
                }
            }
        }
    }
    /// <summary>
    /// Reads "friends" then "data", and maps each friend id to first_name. A missing "friends" key
    /// gives an empty table.
    /// </summary>
    private Dictionary<string, string> FriendJson(string json)
    {
        Dictionary<string, object> myInfo = Json.Deserialize(json) as Dictionary<string, object>;
        object myData;
        List<object> idFriends = new List<object>();
        if (myInfo.TryGetValue("friends", out myData))
        {
            idFriends = (List<object>)(((Dictionary<string, object>)myData)["data"]);
        }
        Dictionary<string, string> returnTable = new Dictionary<string, string>();
        string id = string.Empty;
        string name = string.Empty;
        for (int i = 0; i < idFriends.Count; i++)
        {
            myInfo = (Dictionary<string, object>)idFriends[i];
            id = (string)myInfo["id"];
            name = (string)myInfo["first_name"];
            Debug.LogError(id);
            Debug.LogError(name);
            returnTable.Add(id, name);
        }
        return returnTable;
    }

    /// <summary>
    /// Keeps only the first space-separated word of the trimmed name, so "Ann Lee" gives "Ann". A
    /// missing or blank name returns null.
    /// </summary>
    private Dictionary<string, string> NickNameJSON(string response)
    {
        var dict = Facebook.MiniJSON.Json.Deserialize(response) as Dictionary<string, object>;

        object name;
        Dictionary<string, string> name_id = new Dictionary<string, string>();
        if (dict.TryGetValue("name", out name))
        {
            string[] NickAndlastName = ((string)name).Trim().Split(' ');
            if (NickAndlastName[0] == string.Empty)
            {
                return null;
            }
            name_id["name"] = NickAndlastName[0];
            return name_id;
        }
        return null;
    }

    //计时器===========
    private void CheckNickIsTimeOut()
    {
        if (m_StartNick)
        {
            m_FBCount += Time.deltaTime;
            if (m_FBCount >= m_FBTimeOut)
            {
                m_FBCount = 0;
                m_StartNick = false;
                if (NickNameCompleteCallBack != null)
                {
                    NickNameCompleteCallBack.Invoke(string.Empty);
                }
            }
        }
    }

    private void CheckFriendIsTimeOut()
    {
        if (m_StartFriend)
        {
            m_FBCount += Time.deltaTime;
            // On timeout only the failure event is sent, and V_Friend is left unchanged.
            if (m_FBCount >= m_FBTimeOut)
            {
                m_FBCount = 0;
                m_StartFriend = false;
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetFBFriendNotOK, null);
            }
        }
    }


    //************************************************获得玩家头像
    public void FB_GetUserHeadPic(string FBId, int size, NetManager.RequestCallbackStringTable CompleteCallBack)
    {
        // The same size is used for width and height. The reply goes to Picture_Callback, which
        // only logs it.
        string Picturepath = GetPictureURL(FBId, size, size);
        FB.API(Picturepath, HttpMethod.GET, Picture_Callback);
    }

    

    private void Picture_Callback(FBResult result)
    {
        if (result.Error != null)
        {
            Debug.LogError("头像获取失败，错误信息为：" + result.Error);
        }
        else
        {
            Debug.Log("头像加载完成");
        }
    }

    /// <summary>
    /// For id "123" with width and height 50 this returns
    /// "/123/picture?g&amp;width=50&amp;height=50". The "?g" lets every parameter start with
    /// "&amp;". With no parameters the path is just "/123/picture".
    /// </summary>
    private string GetPictureURL(string facebookID, int? width = null, int? height = null, string type = null)
    {

        string url = string.Format("/{0}/picture", facebookID);

        string query = width != null ? "&width=" + width.ToString() : "";
        query += height != null ? "&height=" + height.ToString() : "";
        query += type != null ? "&type=" + type : "";

        if (query != "") url += ("?g" + query);

        return url;
    }
}
