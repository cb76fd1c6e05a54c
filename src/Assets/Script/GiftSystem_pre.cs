/*
 * Drives a three-tab gift popup (collect, send, daily bonus) whose data arrives asynchronously.
 * Start issues requests through m_ControlMgr.m_DBMgr and registers for reply events, and
 * HandleEventMsg answers each reply by switching which panels and wait animations are active. The
 * collect tab is a scrolling list of bag items built from BagDB. The send tab lists friends in a
 * two-column grid, preselects as many as the day's remaining quota allows, and sends the chosen
 * IDs as one comma-joined string. m_BagListType, set from login state and friend count, picks
 * which panel variant shows when the bag list returns, and OnClickClose tears down both lists and
 * their icon resources.
 */
using UnityEngine;
using System.Collections.Generic;

public class GiftSystem_pre : ViewBase, AlertHandler, EventHandler
{
    public GameObject SignButton;
    public GameObject GiftWaitAnim;
    public GameObject SendWaitAnim;
    public GameObject GiftAfterWaitAnim;
    public GameObject SendAfterWaitAnim;
    
    /// <summary>
    /// Each Hide* sprite marks one tab as selected. The tab click handlers switch one on and the
    /// other two off, and CheckCollectOrSend reads HideCollect and HideSend to pick the panel.
    /// </summary>
    public UISprite HideCollect;
    public UISprite HideSend;
    public UISprite HideDailyBonus;
    public BoxCollider BoxHideDailyBonus;
    /// <summary>
    /// While send data is loading, BoxHideSend is disabled and the button is tinted grey (0.3).
    /// GetSendGiftsOK, or having no sorted friends, re-enables it and sets it back to white.
    /// </summary>
    public UISprite HideSendBtn;
    public BoxCollider BoxHideCollect;
    public BoxCollider BoxHideSend;
    public GameObject CollectPanel;
    public GameObject GiftPanel;
    public GameObject DailyBonusPanel;

    public Transform BagListRoot;
    public GameObject BagItemObj;
    public UIDraggablePanel BagDragPanel;

    public GameObject BtnConnectFB;

    public GameObject BtnInvite;
    public GameObject CollectFBPanel;
    public GameObject CollectNoFBPanel;

    public Transform GiftsListRoot;
    public GameObject GiftsItemObj;
    public UISprite GiftsSelectAll;
    public UIDraggablePanel GiftsDragPanel;
    
    public UILabel GiftStartMsg;
    public GameObject GiftStartBtn;
    public GameObject SendFBPanel;
    public GameObject SendFBNoFriendPanel;
    public GameObject SendNoFBNoFriendPanel;
    public GameObject RealSendFBPanel;
    public GameObject EndSendFBPanel;

    /// <summary>
    /// All three labels show the same V_fbShowBonus value, set once in Start.
    /// </summary>
    public UILabel FBNum1;
    public UILabel FBNum2;
    public UILabel FBNum3;


    private Transform m_BagListRoot;
    private UIDraggablePanel m_BagDragPanel;
    /// <summary>
    /// Copied from BagDB on GetSendGiftsOK; their difference is the remaining quota that
    /// ShowGiftsList uses.
    /// </summary>
    private int m_dayNowNum;
    private int m_dayMaxNum;
    /// <summary>
    /// m_nowSendNum is today's remaining send quota. m_nowSendNumGo moves by one with each change
    /// to the selected list and also serves as the preselect loop counter.
    /// </summary>
    public int m_nowSendNum;
    public int m_nowSendNumGo;
    /// <summary>
    /// Taken from the first V_GiftsMsg entry and passed to F_SendGiftsFriend with the chosen IDs.
    /// </summary>
    private int m_giftID;
    private BagDB.GiftsMsg m_giftsMsg;
    private BagDB.GiftsFriendsMsg m_giftFriendMsg;


    public bool ifTest = true;
    /// <summary>
    /// 0 means not logged in to FB, 1 means logged in with no sorted friends, and 2 means logged in
    /// with friends. The bagListOK and bagListNotOK replies read it to choose panels.
    /// </summary>
    private int m_BagListType;
    public UILabel FriendNotice;

    //Delay
    private bool m_DelayGetBagOK = false;
    /// <summary>
    /// After GetBagOK, Update waits longer than m_DelayGetBagTime (2 s), counted in
    /// m_DelayGetBagGo, before rebuilding the bag list.
    /// </summary>
    private float m_DelayGetBagTime = 2f;
    private float m_DelayGetBagGo = 0f;
    
    //Bag
    private List<FriendInfo_pre> m_BagInfoList = new List<FriendInfo_pre>();
    /// <summary>
    /// Bag items stack downward from y 145, one every 100 units.
    /// </summary>
    private float m_BagListStartY = 145f;
    private float m_BagItemH = 100f;
    private int m_BagMaxnum = 4;

    //GiftsInfo
    private float m_GiftsListStartX = -207f;
    /// <summary>
    /// The friend grid has two columns 414 wide starting at x -207, with rows 100 high starting at
    /// y 150. Dragging is enabled only when there are more than m_GiftsMaxNum (8) friends.
    /// </summary>
    private float m_GiftsListStartY = 150f;
    private float m_GiftsItemW = 414f;
    private float m_GiftsItemH = 100f;
    private int m_GiftsRowMaxNum = 2;
    private int m_GiftsMaxNum = 8;

    //Gifts
    private int m_GiftsRowIndex;
    /// <summary>
    /// Grid cell of the next friend item, derived from m_Giftsindex, which CleanAllGiftsScr resets
    /// to 0.
    /// </summary>
    private int m_GiftsColIndex;
    private int m_Giftsindex;
    /// <summary>
    /// m_FBIDGiftsList holds every listed friend's PlayerID in display order. m_FBIDRealGiftsList
    /// holds the ones currently chosen to receive a gift.
    /// </summary>
    private List<string> m_FBIDGiftsList = new List<string>();
    private List<string> m_FBIDRealGiftsList = new List<string>();
    private List<GiftsInfo_pre> m_GiftsInfoScr = new List<GiftsInfo_pre>();

    public void F_ShowAlert( string Parameter )
    {

    }

    /// <summary>
    /// Closing from the alert manager runs the same teardown as the close button.
    /// </summary>
    public void F_ClosedAlert()
    {
        safeUseDB();
        OnClickClose();
    }

    void Start()
    {
        safeUseDB();
        // int.Parse throws unless V_fbShowBonus is an integer string. "n0" adds group separators
        // and no decimals, so 25000 becomes "25,000" under an English culture.
        FBNum1.text = int.Parse(m_ControlMgr.m_DBMgr.m_LvDB.V_fbShowBonus).ToString("n0");
        FBNum2.text = int.Parse(m_ControlMgr.m_DBMgr.m_LvDB.V_fbShowBonus).ToString("n0");
        FBNum3.text = int.Parse(m_ControlMgr.m_DBMgr.m_LvDB.V_fbShowBonus).ToString("n0");
        // The popup opens on the collect tab; both Init calls have empty bodies.
        HideDailyBonus.enabled = false;
        HideCollect.enabled = true;
        HideSend.enabled = false;
        InitCollectGift();
        InitSendGift();
        CheckCollectOrSend();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);

        //FriendSort
        RegisterEventHandle(EM_GAMEEVENT.FriendListSortOk, this);
        RegisterEventHandle(EM_GAMEEVENT.FriendListSortNotOk, this);

        //FB SendGift
        RegisterEventHandle(EM_GAMEEVENT.SendGiftButtenOn, this);
        
        //Bag
        RegisterEventHandle(EM_GAMEEVENT.bagListOK, this);
        RegisterEventHandle(EM_GAMEEVENT.bagListNotOK, this);
        RegisterEventHandle(EM_GAMEEVENT.GetBagOK, this);

        // The FB reply events are registered only on this branch. The friend sort request starts
        // the chain FriendListSortOk, then ShowInviteFriendInfo, then the send data and bag
        // requests.
        if (m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin || ifTest)
        {
            BtnConnectFB.SetActive(false);
            BtnInvite.SetActive(true);
            

            
            RegisterEventHandle(EM_GAMEEVENT.GetSendGiftsOK, this);
            RegisterEventHandle(EM_GAMEEVENT.GetSendGiftsNotOK, this);
            
            RegisterEventHandle(EM_GAMEEVENT.SendGiftsFriendOK, this);
            RegisterEventHandle(EM_GAMEEVENT.SendGiftsFriendNotOK, this);
            m_ControlMgr.m_DBMgr.m_LvDB.F_GetFBFriendSort();
            // The send tab stays greyed and unclickable until the send data reply arrives.
            BoxHideSend.enabled = false;
            HideSendBtn.color = new Color(0.3f, 0.3f, 0.3f,1f);


        }
        else
        {
            // Without FB the friend chain is skipped, and the bag list is requested directly with
            // type 0.
            m_BagListType = 0;
            BtnConnectFB.SetActive(true);
            BtnInvite.SetActive(false);
            m_ControlMgr.m_DBMgr.m_BagDB.F_GetALLGift();
        }

        if (m_ControlMgr.m_DBMgr.m_LvDB.F_CtrlsInfo(4))
        { 
        }
    }

    /// <summary>
    /// Every reply event lands here. The NotOK cases for friend sort and send data issue the same
    /// request again, so retries go on for as long as failures arrive.
    /// </summary>
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {

        switch (EventId)
        {
            case EM_GAMEEVENT.EscCloseAlert:
                OnClickClose();
                break;
            case EM_GAMEEVENT.FriendListSortOk:
                ShowInviteFriendInfo();
                break;
            case EM_GAMEEVENT.FriendListSortNotOk:
                m_ControlMgr.m_DBMgr.m_LvDB.F_GetFBFriendSort();
                break;
            case EM_GAMEEVENT.GetSendGiftsOK:
                // String 10100 is formatted with the daily maximum as the first argument and the
                // count already sent as the second.
                m_dayNowNum = m_ControlMgr.m_DBMgr.m_BagDB.V_DayNowSendGifts;
                m_dayMaxNum = m_ControlMgr.m_DBMgr.m_BagDB.V_DayMaxSendGifts;
                GiftStartMsg.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10100), m_dayMaxNum, m_dayNowNum);
                BoxHideSend.enabled = true;
                HideSendBtn.color = new Color(1f, 1f, 1f, 1f);

                SendWaitAnim.SetActive(false);
                SendAfterWaitAnim.SetActive(true);
                GiftWaitAnim.SetActive(false);
                GiftAfterWaitAnim.SetActive(true);
                // Index 0 throws if BagDB returned no gift entry. Its GiftsOnlyID is the gift that
                // OnClickGifts sends.
                m_giftsMsg = m_ControlMgr.m_DBMgr.m_BagDB.V_GiftsMsg[0];
                m_giftID = m_giftsMsg.GiftsOnlyID;
                SendNoFBNoFriendPanel.SetActive(false);
                SendFBNoFriendPanel.SetActive(false);
                SendFBPanel.SetActive(true);
                RealSendFBPanel.SetActive(false);
                EndSendFBPanel.SetActive(false);
                break;
            case EM_GAMEEVENT.GetSendGiftsNotOK:
                m_ControlMgr.m_DBMgr.m_BagDB.F_GetSendGiftsBtn();
                break;
            case EM_GAMEEVENT.SendGiftsFriendOK:

                m_ControlMgr.m_PhoneHelper.GetSocialTrack("fb", "Send Gift", "Send gift success");
                SendNoFBNoFriendPanel.SetActive(false);
                SendFBNoFriendPanel.SetActive(false);
                EndSendFBPanel.SetActive(true);
                SendWaitAnim.SetActive(false);
                break;
            // On a failed send, the popup goes back to the collect tab, greys the send tab, shows
            // the wait animation and asks for the send data again, the same steps as
            // OnClickGiftsOK.
            case EM_GAMEEVENT.SendGiftsFriendNotOK:
                SendWaitAnim.SetActive(false);
                SendNoFBNoFriendPanel.SetActive(false);
                SendFBNoFriendPanel.SetActive(false);
                SendFBPanel.SetActive(true);
                RealSendFBPanel.SetActive(false);
                EndSendFBPanel.SetActive(false);
                HideDailyBonus.enabled = false;
                HideCollect.enabled = true;
                HideSend.enabled = false;
                InitCollectGift();
                InitSendGift();
                CheckCollectOrSend();
                BoxHideSend.enabled = false;
                HideSendBtn.color = new Color(0.3f, 0.3f, 0.3f, 1f);
                SendWaitAnim.SetActive(true);
                SendAfterWaitAnim.SetActive(false);
                m_ControlMgr.m_DBMgr.m_BagDB.F_GetSendGiftsBtn();
                break;
            // Both tabs pick their panel variant from m_BagListType. The list roots are copied
            // into the m_ fields here because ShowCheckBagInfo, CleanAllObjAndRes and Update read
            // only those copies.
            case EM_GAMEEVENT.bagListOK:
                CollectNoFBPanel.SetActive(false);
                CollectFBPanel.SetActive(false);
                if (m_BagListType == 0)
                {
                    SendNoFBNoFriendPanel.SetActive(true);
                    SendFBNoFriendPanel.SetActive(false);
                    SendFBPanel.SetActive(false);
                    RealSendFBPanel.SetActive(false);
                    EndSendFBPanel.SetActive(false);
                }
                else if (m_BagListType == 1)
                {
                    SendNoFBNoFriendPanel.SetActive(false);
                    SendFBNoFriendPanel.SetActive(true);
                    SendFBPanel.SetActive(false);
                    RealSendFBPanel.SetActive(false);
                    EndSendFBPanel.SetActive(false);
                }
                else if (m_BagListType == 2)
                {
                    SendNoFBNoFriendPanel.SetActive(false);
                    SendFBNoFriendPanel.SetActive(false);
                    SendFBPanel.SetActive(true);
                    RealSendFBPanel.SetActive(false);
                    EndSendFBPanel.SetActive(false);
                }
                m_BagListRoot = this.BagListRoot;
                m_BagDragPanel = this.BagDragPanel;
                ShowCheckBagInfo();
                GiftWaitAnim.SetActive(false);
                GiftAfterWaitAnim.SetActive(true);
                SendWaitAnim.SetActive(false);
                SendAfterWaitAnim.SetActive(true);
                break;
            // On failure, no list is built; the collect tab shows its no-FB or FB panel according
            // to m_BagListType.
            case EM_GAMEEVENT.bagListNotOK:
                if (m_BagListType == 0)
                {
                    CollectNoFBPanel.SetActive(true);
                    CollectFBPanel.SetActive(false);
                    SendNoFBNoFriendPanel.SetActive(true);
                    SendFBNoFriendPanel.SetActive(false);
                    SendFBPanel.SetActive(false);
                    RealSendFBPanel.SetActive(false);
                    EndSendFBPanel.SetActive(false);
                }
                else if (m_BagListType == 1)
                {
                    CollectNoFBPanel.SetActive(false);
                    CollectFBPanel.SetActive(true);
                    SendNoFBNoFriendPanel.SetActive(false);
                    SendFBNoFriendPanel.SetActive(true);
                    SendFBPanel.SetActive(false);
                    RealSendFBPanel.SetActive(false);
                    EndSendFBPanel.SetActive(false);
                }
                else if (m_BagListType == 2)
                {
                    CollectNoFBPanel.SetActive(false);
                    CollectFBPanel.SetActive(true);
                    SendNoFBNoFriendPanel.SetActive(false);
                    SendFBNoFriendPanel.SetActive(false);
                    SendFBPanel.SetActive(true);
                    RealSendFBPanel.SetActive(false);
                    EndSendFBPanel.SetActive(false);
                }
                FriendNotice.enabled = false;
                GiftWaitAnim.SetActive(false);
                GiftAfterWaitAnim.SetActive(true);
                SendWaitAnim.SetActive(false);
                SendAfterWaitAnim.SetActive(true);
                break;
            // Only the flag is set here; Update does the rebuild once the delay has passed.
            case EM_GAMEEVENT.GetBagOK:
                m_DelayGetBagOK = true;
                break;
            // Turns the select-all marker on and requests the list of friends who can receive a
            // gift.
            case EM_GAMEEVENT.SendGiftButtenOn:
                GiftsSelectAll.enabled = true;
                m_ControlMgr.m_DBMgr.m_BagDB.F_GetSendGifts();
                break;

        }
    }
    void Update()
    {
        // Example: at a steady deltaTime of 0.016, the summed time first passes 2 s at about frame
        // 126, and then the timer resets.
        if (m_DelayGetBagOK)
        {
            m_DelayGetBagGo += Time.deltaTime;
            if (m_DelayGetBagGo > m_DelayGetBagTime)
            {
                m_DelayGetBagOK = false;
                m_DelayGetBagGo = 0f;
                CleanAllObjAndRes();
                // GetComponentsInChildren returns the root's own Transform first, which is why the
                // loop starts at index 1.
                Transform[] Childs = m_BagListRoot.GetComponentsInChildren<Transform>();
                //delete all child but not root

                for (int i = 1; i < Childs.Length; i++)
                {
                    Destroy(Childs[i].gameObject);
                }

                //get again
                m_ControlMgr.m_DBMgr.m_BagDB.F_GetALLGift();
                // The new request ends in bagListOK or bagListNotOK, and both replies hide
                // GiftWaitAnim again.
                GiftWaitAnim.SetActive(true);
            }
        }
    }

    #region Gifts
    private void InitCollectGift()
    {

    }
    private void InitSendGift()
    {

    }
    /// <summary>
    /// Swaps the intro send panel for the friend list panel and fills it.
    /// </summary>
    private void OnClickGiftsStart()
    {
        SendFBPanel.SetActive(false);
        RealSendFBPanel.SetActive(true);
        ShowGiftsList();
    }
    #endregion

    #region FB Link
    /// <summary>
    /// Runs on FriendListSortOk. With sorted friends, it picks type 2 and asks for send data;
    /// otherwise it picks type 1 and unlocks the send tab at once. Either way it then requests the
    /// bag list.
    /// </summary>
    private void ShowInviteFriendInfo()
    {

        safeUseDB();
        if (m_ControlMgr.m_DBMgr.m_LvDB.V_FBFriendSortNum > 0)
        {
            m_BagListType = 2;
            m_ControlMgr.m_DBMgr.m_BagDB.F_GetSendGiftsBtn();
        }
        else
        {
            m_BagListType = 1;
            BoxHideSend.enabled = true;
            HideSendBtn.color = new Color(1f, 1f, 1f, 1f);
        }
        m_ControlMgr.m_DBMgr.m_BagDB.F_GetALLGift();

    }
    /// <summary>
    /// A logged-in player gets this popup closed and the invite alert opened. Anyone else is sent
    /// to FB login with no callback.
    /// </summary>
    private void OnClickInviteFriend()
    {

        if (m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin)
        {
            OnClickClose();
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.InviteSystem, string.Empty, null, string.Empty, true);
        }
        else
        {

            m_ControlMgr.m_FbHelper.FB_CallFBLogin(null);
        }
    }
    #endregion

    

    #region UI
    /// <summary>
    /// When more than one marker is on, the collect tab wins, then the send tab; the daily bonus
    /// panel shows only when neither is on.
    /// </summary>
    private void CheckCollectOrSend()
    {
        if (HideCollect.enabled)
        {
            CollectPanel.SetActive(true);
            GiftPanel.SetActive(false);
            DailyBonusPanel.SetActive(false);
        }
        else if (HideSend.enabled)
        {
            CollectPanel.SetActive(false);
            GiftPanel.SetActive(true);
            DailyBonusPanel.SetActive(false);
        }
        else
        {
            CollectPanel.SetActive(false);
            GiftPanel.SetActive(false);
            DailyBonusPanel.SetActive(true);
        }
    }




    /// <summary>
    /// Closes the send result panel and returns to the collect tab. It then re-requests send data,
    /// so the daily counters come back fresh from BagDB.
    /// </summary>
    private void OnClickGiftsOK()
    {
        EndSendFBPanel.SetActive(false);
        HideDailyBonus.enabled = false;
        HideCollect.enabled = true;
        HideSend.enabled = false;
        InitCollectGift();
        InitSendGift();
        CheckCollectOrSend();
        BoxHideSend.enabled = false;
        HideSendBtn.color = new Color(0.3f, 0.3f, 0.3f, 1f);
        SendWaitAnim.SetActive(true);
        SendAfterWaitAnim.SetActive(false);
        m_ControlMgr.m_DBMgr.m_BagDB.F_GetSendGiftsBtn();
    }
    /// <summary>
    /// Clicking the tab that is already selected only re-runs CheckCollectOrSend.
    /// </summary>
    private void OnClickCollectBG()
    {
        if (!HideCollect.enabled)
        {
            HideCollect.enabled = true;
            HideSend.enabled = false;
            HideDailyBonus.enabled = false;
        }
        CheckCollectOrSend();
    }
    private void OnClickSendBG()
    {
        if (!HideSend.enabled)
        {
            HideCollect.enabled = false;
            HideSend.enabled = true;
            HideDailyBonus.enabled = false;
        }
        CheckCollectOrSend();
    }
    private void OnClickDailyBonus()
    {
        if (!HideDailyBonus.enabled)
        {
            HideCollect.enabled = false;
            HideSend.enabled = false;
            HideDailyBonus.enabled = true;
        }
        CheckCollectOrSend();
    }
    /// <summary>
    /// Unregisters from every event, frees the FBHead atlas resources, returns Cancel to the alert
    /// manager, and destroys the friend and bag items. Esc, F_ClosedAlert, invite and the daily
    /// bonus button all come through here.
    /// </summary>
    private void OnClickClose()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("FBHead", true);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty, string.Empty);
        CleanAllGiftsScr();
        CleanAllObjAndRes();
    }
    /// <summary>
    /// Does nothing when no friend is selected. Selected IDs ["11","22","33"] become "11,22,33",
    /// with no trailing comma. The lists are then cleared, and the outcome arrives as
    /// SendGiftsFriendOK or SendGiftsFriendNotOK.
    /// </summary>
    private void OnClickGifts()
    {
        if (m_FBIDRealGiftsList.Count > 0)
        {
            RealSendFBPanel.SetActive(false);
            SendWaitAnim.SetActive(true);
            string SendFBIDList = string.Empty;
            for (int i = 0; i < m_FBIDRealGiftsList.Count; i++)
            {
                SendFBIDList += m_FBIDRealGiftsList[i];
                if (i < (m_FBIDRealGiftsList.Count - 1))
                {
                    SendFBIDList += ",";
                }
            }
            m_ControlMgr.m_DBMgr.m_BagDB.F_SendGiftsFriend(SendFBIDList, m_giftID);
            CleanAllGiftsScr();
        }
    }
    /// <summary>
    /// GiftsSelectAll.enabled is the toggle state. When it is on, every item runs OnClickYes, and
    /// then the selection and counter are emptied. When it is off, the first min(m_nowSendNum,
    /// friend count) items run OnClickAdd. The loop body does not change m_nowSendNumGo itself, and
    /// OnAddGifts is the method here that raises it.
    /// </summary>
    private void OnClickGiftsSelectAll()
    {
        bool EnabelSelect = GiftsSelectAll.enabled;
        if (EnabelSelect)
        {
            GiftsSelectAll.enabled = false;

            foreach (GiftsInfo_pre scr in m_GiftsInfoScr)
            {
                scr.OnClickYes();
            }

            m_FBIDRealGiftsList.Clear();
            m_nowSendNumGo = 0;
        }
        else
        {
            GiftsSelectAll.enabled = true;
            m_FBIDRealGiftsList.Clear();
            int LastNum = m_nowSendNum < m_FBIDGiftsList.Count ? m_nowSendNum : m_FBIDGiftsList.Count;
            m_nowSendNumGo = 0;
            while (m_nowSendNumGo < LastNum)
            {
                m_GiftsInfoScr[m_nowSendNumGo].OnClickAdd();
            }
        }
    }

    /// <summary>
    /// Switches every bag item off through F_SetOffBagInfo, then asks BagDB for gift bagID, passing
    /// Single through unchanged.
    /// </summary>
    public void GetBouns(int bagID, int Single)
    {
        int _Num = m_BagInfoList.Count;
        for (int i = 0; i < _Num; i++)
        {
            m_BagInfoList[i].F_SetOffBagInfo();
        }
        m_ControlMgr.m_DBMgr.m_BagDB.F_GetGiftById(bagID,Single);
    }

    #region Bag Function
    /// <summary>
    /// Rebuilds the collect list: the old items are destroyed first, and the friend notice shows
    /// when BagDB holds 2 or fewer entries. Icons then load for the visible window only.
    /// </summary>
    private void ShowCheckBagInfo()
    {
        CleanAllObjAndRes();
        int InfoNum = m_ControlMgr.m_DBMgr.m_BagDB.V_BagInfoNum;
        if (InfoNum <= 2)
        {
            FriendNotice.enabled = true;
        }
        else
        {
            FriendNotice.enabled = false;
        }
        for (int i = 0; i < InfoNum; i++)
        {
            CreateOneBag(i);
        }
        m_BagDragPanel.verticalScrollBar.scrollValue = 0;
        m_BagDragPanel.onDragFinished = OnDragStopBag;
        OnDragStopBag();
    }
    private void CreateOneBag(int index)
    {
        GameObject BagItem = (GameObject)(Instantiate(BagItemObj));
        BagItem.name = "bag_" + index;
        BagItem.transform.parent = m_BagListRoot.transform;
        BagItem.transform.localScale = new Vector3(1f, 1f, 1f);
        // Example: index 3 sits at y = 145 - 3 * 100 = -155, with z at -1.
        BagItem.transform.localPosition = new Vector3(0, m_BagListStartY - (m_BagItemH * index), -1f);
        FriendInfo_pre InvitedFriendInfo = BagItem.GetComponent<FriendInfo_pre>();

        // Only items that carry FriendInfo_pre are tracked in m_BagInfoList, and so only those are
        // destroyed later by CleanAllObjAndRes.
        if (InvitedFriendInfo != null)
        {
            InvitedFriendInfo.F_initBagInfo(index, this.gameObject);
            m_BagInfoList.Add(InvitedFriendInfo);
        }
    }
    /// <summary>
    /// Loads icons for at most 10 items starting near the scroll position. With 25 items at scroll
    /// 0.5, the start is ceil(12.5) = 13 and the end is 23. With 6 items, the count-10 clamp lowers
    /// start 0 to -4, the end becomes 6, and start is raised back to 0, so all 6 load.
    /// </summary>
    private void OnDragStopBag()
    {
        int BagStartIndex = Mathf.CeilToInt(m_BagDragPanel.verticalScrollBar.scrollValue * m_BagInfoList.Count);

        if (BagStartIndex < 0)
        {
            BagStartIndex = 0;
        }
        else if (BagStartIndex > m_BagInfoList.Count - 10)
        {
            BagStartIndex = m_BagInfoList.Count - 10;
        }
        int BagEndIndex = BagStartIndex + 10;
        if (BagStartIndex < 0)
        {
            BagStartIndex = 0;
        }
        if (BagEndIndex >= m_BagInfoList.Count)
        {
            BagEndIndex = m_BagInfoList.Count;
        }

        for (int i = BagStartIndex; i < BagEndIndex; i++)
        {
            m_BagInfoList[i].F_StartGetIcon();
        }

    }

    /// <summary>
    /// The null check skips the drag cleanup while m_BagDragPanel is unassigned, which holds until
    /// the first bagListOK. The FriendInfo atlas resources are freed together with the items.
    /// </summary>
    private void CleanAllObjAndRes()
    {
        if (m_BagDragPanel)
        {
            m_BagDragPanel.onDragFinished -= OnDragStopBag;
            m_BagDragPanel.verticalScrollBar.scrollValue = 0;
        }
        int Num = m_BagInfoList.Count;
        for (int i = 0; i < Num; i++)
        {
            Destroy(m_BagInfoList[i].gameObject);
        }
        m_BagInfoList.Clear();
        m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("FriendInfo", true);

    }

    #endregion

      #endregion


    #region Gifts

    //Show Gift List
    private void ShowGiftsList()
    {
        // The quota is the daily maximum minus the count already sent. Example: a maximum of 10
        // with 4 sent leaves 6, so with 8 friends the first 6 IDs are preselected, and with 3
        // friends all 3 are.
        m_nowSendNum = m_dayMaxNum - m_dayNowNum;
        int InfoNum = m_ControlMgr.m_DBMgr.m_BagDB.V_GiftsFriendsMsgNum;
        for (int i = 0; i < InfoNum; i++)
        {
            m_giftFriendMsg = m_ControlMgr.m_DBMgr.m_BagDB.F_GetGiftsFriendByIndex(i);
            m_FBIDGiftsList.Add(m_giftFriendMsg.PlayerID);
            CreateGiftsInfo(m_giftFriendMsg.PlayerID, m_giftFriendMsg.PlayerFBID, m_giftFriendMsg.PlayerName, this.gameObject);
        }

        //Init
        int LastNum = m_nowSendNum < m_FBIDGiftsList.Count ? m_nowSendNum : m_FBIDGiftsList.Count;

        m_nowSendNumGo = 0;

        while (m_nowSendNumGo < LastNum)
        {
            m_FBIDRealGiftsList.Add(m_FBIDGiftsList[m_nowSendNumGo]);
            m_nowSendNumGo++;
        }


        // When all friends fit the 8 visible slots (four rows of two), scrolling is turned off.
        if (m_FBIDGiftsList.Count <= m_GiftsMaxNum)
        {
            GiftsDragPanel.enabled = false;
        }
        else
        {
            GiftsDragPanel.enabled = true;
        }
        GiftsDragPanel.verticalScrollBar.scrollValue = 0;
        GiftsDragPanel.onDragFinished = OnDragStopGifts;
        OnDragStopGifts();
    }
    /// <summary>
    /// Places the item from the running index. Index 5 gives row 2 and column 1, so x = 1 * 414 -
    /// 207 = 207 and y = 150 - 2 * 100 = -50.
    /// </summary>
    private void CreateGiftsInfo(string PlayerID, string key, string name, GameObject parent)
    {
        m_GiftsRowIndex = m_Giftsindex / m_GiftsRowMaxNum;
        m_GiftsColIndex = m_Giftsindex % m_GiftsRowMaxNum;

        float _xPos = m_GiftsColIndex * m_GiftsItemW + m_GiftsListStartX;
        float _yPos = m_GiftsListStartY - m_GiftsRowIndex * m_GiftsItemH;
        GameObject GiftsInfoGame = (GameObject)(Instantiate(GiftsItemObj));
        GiftsInfoGame.name = "Invite_" + m_Giftsindex;
        GiftsInfoGame.transform.parent = GiftsListRoot;
        GiftsInfoGame.transform.localPosition = new Vector3(_xPos, _yPos, -1f);
        GiftsInfoGame.transform.localScale = new Vector3(1f, 1f, 1f);

        GiftsInfo_pre InvitedFriendInfo = GiftsInfoGame.GetComponent<GiftsInfo_pre>();
        if (InvitedFriendInfo != null)
        {
            InvitedFriendInfo.F_initGiftsInfo(PlayerID, key, name, parent);
            m_GiftsInfoScr.Add(InvitedFriendInfo);
        }
        else
        {
            Debug.LogError("没有找到sort脚本");
        }
        m_Giftsindex = m_Giftsindex + 1;

    }
    /// <summary>
    /// Uses the same 10-item icon window as OnDragStopBag, applied to the friend items.
    /// </summary>
    private void OnDragStopGifts()
    {
        int BagStartIndex = Mathf.CeilToInt(GiftsDragPanel.verticalScrollBar.scrollValue * m_GiftsInfoScr.Count);

        if (BagStartIndex < 0)
        {
            BagStartIndex = 0;
        }
        else if (BagStartIndex > m_GiftsInfoScr.Count - 10)
        {
            BagStartIndex = m_GiftsInfoScr.Count - 10;
        }
        int BagEndIndex = BagStartIndex + 10;
        if (BagStartIndex < 0)
        {
            BagStartIndex = 0;
        }
        if (BagEndIndex >= m_GiftsInfoScr.Count)
        {
            BagEndIndex = m_GiftsInfoScr.Count;
        }

        for (int i = BagStartIndex; i < BagEndIndex; i++)
        {
            m_GiftsInfoScr[i].F_StartGetIcon();
        }
    }

    /// <summary>
    /// Resetting m_Giftsindex makes the next ShowGiftsList start again at the top-left cell. Both
    /// ID lists are cleared along with the destroyed items.
    /// </summary>
    private void CleanAllGiftsScr()
    {
        GiftsDragPanel.onDragFinished -= OnDragStopGifts;
        m_Giftsindex = 0;
        m_FBIDGiftsList.Clear();
        m_FBIDRealGiftsList.Clear();
        int GiftsNum = m_GiftsInfoScr.Count;
        for (int i = 0; i < GiftsNum; i++)
        {
            Destroy(m_GiftsInfoScr[i].gameObject);
        }
        m_GiftsInfoScr.Clear();
    }

    #endregion


    /// <summary>
    /// These public hooks keep the selected list and m_nowSendNumGo moving together, one step per
    /// removal or addition.
    /// </summary>
    public void OnRemoveGifts(string key)
    {
        m_FBIDRealGiftsList.Remove(key);
        m_nowSendNumGo--;
    }
    public void OnAddGifts(string key)
    {
        m_FBIDRealGiftsList.Add(key);
        m_nowSendNumGo++;
    }
    /// <summary>
    /// The daily bonus button only closes the popup.
    /// </summary>
    private void OnClickDailyBonusBtn()
    {
        OnClickClose();
    }
}
