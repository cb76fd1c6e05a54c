/*
 * Shows a coin shop popup when the player runs short of coins. Start loads a NotEnoughCoinsInfo
 * record from SettingDB and fills the first-buy layout with three offers. It then joins the
 * record's product ids with commas for the phone helper. Each buy button requests one product id
 * and shows a loading overlay for up to 30 seconds. PayOver hides that overlay, CheckPay closes
 * the popup with OK, and F_ClosedAlert closes it with Cancel; both closes release the "active"
 * atlas resources.
 */
using UnityEngine;

public class NotEnoughCoinBox_pre : ViewBase ,AlertHandler,EventHandler 
{
    public UILabel[] PointsList;//product points show
    public UILabel[] CoinsList;//product coins show
    public UILabel[] PricesList;//product money show

    public GameObject FirstShopView;
    public GameObject ShopView;//counld change
    public BoxCollider[] BtnBox;//about 5 btn
    public BoxCollider CloseBox;//close btn

    public UISprite[] BtnImg;//btn img
    public UISprite CloseImg;//close img
    public UISprite backImg;//back img
    
    //支付请求显示的图片
    public GameObject loadingAnim;
    public GameObject loading;
    /// <summary>
    /// Offer data for this popup; info holds product ids, and points, coins and prices are indexed
    /// per offer.
    /// </summary>
    private SettingDB.NotEnoughCoinsInfo m_notEnoughInfo;//购买数据实体
    /// <summary>
    /// Number of product ids, which bounds the joined id string.
    /// </summary>
    private int m_BtnCount;//有购买点的按钮数量
    private string m_AmaZonPid = string.Empty;//亚马逊编码字符串
    /// <summary>
    /// Starts true, which makes Start show the first-buy layout.
    /// </summary>
    private bool m_IfFirstShop = true;
    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.CheckPay, this);
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        RegisterEventHandle(EM_GAMEEVENT.PayOver, this);
        
        m_notEnoughInfo = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetNotEnoughCoinsByIndex();
        m_BtnCount = m_notEnoughInfo.info.Count;
        if (m_notEnoughInfo != null)
        {
            ShowNotEnoughCoinsInfo();

        }
        if(m_IfFirstShop)
        {
            if (loadingAnim)
                loadingAnim.SetActive(false);
            FirstShopView.SetActive(true);
            //only for first buy
            ShopView.SetActive(false);
            // The first-buy layout reads indexes 0 to 2, so the record needs at least three
            // points, coins and prices.
            PointsList[0].text = "+ " + m_notEnoughInfo.points[0];
            PointsList[1].text = "+ " + m_notEnoughInfo.points[1];
            PointsList[2].text = "+ " + m_notEnoughInfo.points[2];
            // Coin amounts are stored as strings, e.g. "50000" becomes "50,000"; a non-numeric
            // value makes int.Parse throw.
            CoinsList[0].text = int.Parse(m_notEnoughInfo.coins[0]).ToString("n0");
            CoinsList[1].text = int.Parse(m_notEnoughInfo.coins[1]).ToString("n0");
            CoinsList[2].text = int.Parse(m_notEnoughInfo.coins[2]).ToString("n0");
            PricesList[0].text = "$ " + m_notEnoughInfo.prices[0].ToString();
            PricesList[1].text = "$ " + m_notEnoughInfo.prices[1].ToString(); ;
            PricesList[2].text = "$ " + m_notEnoughInfo.prices[2].ToString(); ;
        }
        else
        {
            FirstShopView.SetActive(false);
            ShopView.SetActive(true);
        }
        // Joins ids with commas only between items, e.g. ["a","b","c"] gives "a,b,c"; a count of
        // zero passes an empty string.
        string temp = string.Empty;
        if (m_notEnoughInfo != null)
        {
            for (int index = 0; index < m_BtnCount; index++)
            {
                temp += m_notEnoughInfo.info[index];
                if (index < m_BtnCount - 1)
                {
                    temp += ",";
                }
            }
            m_ControlMgr.m_PhoneHelper.F_InitShopItem(temp);
        }
        // Hides the loading overlay at open in case it was left active.
        DisableLoading();
    }
    void Update()
    {
        
    }
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        // A CheckPay event closes the shop with OK instead of the Cancel a plain close uses.
        if (EventId == EM_GAMEEVENT.CheckPay)
        {
           OnClickClose2();
        }
        else if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
           
        }
        else if (EventId == EM_GAMEEVENT.PayOver)
        {
            DisableLoading();
        }
    }
    public void F_ShowAlert(string Parameter)
    {

    }
    public void F_ClosedAlert()
    {
        safeUseDB();
        OnClickClose();
    }

    void OnClickClose()
    {
        // Unregisters before releasing the alert, then frees the atlas resources tagged "active".
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty, string.Empty);
        m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("active", true);
    }
    void OnClickClose2()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.OK, string.Empty, string.Empty);
        m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("active", true);

    }
    // first buy btn function for google play
    void OnClickGoto1()
    {
        // Button N buys info[N-1], so the record needs at least N ids for that button to work. The
        // pending hide is cancelled and restarted, so each click gives a fresh 30-second overlay.
        m_ControlMgr.m_PhoneHelper.F_BuyItem(m_notEnoughInfo.info[0], 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", 4);
        m_ControlMgr.m_PhoneHelper.GetEventTrack("buy_event", "CLICK", "BUY", 1);
        loading.SetActive(true);
        CancelInvoke("DisableLoading");
        Invoke("DisableLoading", 30.0f);
    }
    void OnClickGoto2()
    {

        m_ControlMgr.m_PhoneHelper.F_BuyItem(m_notEnoughInfo.info[1], 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", 4);
        m_ControlMgr.m_PhoneHelper.GetEventTrack("buy_event", "CLICK", "BUY", 1);
        loading.SetActive(true);
        CancelInvoke("DisableLoading");
        Invoke("DisableLoading", 30.0f);

    }
    void OnClickGoto3()
    {

        m_ControlMgr.m_PhoneHelper.F_BuyItem(m_notEnoughInfo.info[2], 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", 4);
        m_ControlMgr.m_PhoneHelper.GetEventTrack("buy_event", "CLICK", "BUY", 1);
        loading.SetActive(true);
        CancelInvoke("DisableLoading");
        Invoke("DisableLoading", 30.0f);
    }
    void OnClickGoto4()
    {

        m_ControlMgr.m_PhoneHelper.F_BuyItem(m_notEnoughInfo.info[3], 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", 4);
        m_ControlMgr.m_PhoneHelper.GetEventTrack("buy_event", "CLICK", "BUY", 1);
        loading.SetActive(true);
        CancelInvoke("DisableLoading");
        Invoke("DisableLoading", 30.0f);
    }
    void OnClickGoto5()
    {

        m_ControlMgr.m_PhoneHelper.F_BuyItem(m_notEnoughInfo.info[4], 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", 4);
        m_ControlMgr.m_PhoneHelper.GetEventTrack("buy_event", "CLICK", "BUY", 1);
        loading.SetActive(true);
        CancelInvoke("DisableLoading");
        Invoke("DisableLoading", 30.0f);
    }

    void DisableLoading()
    {
       
        // Cancelling here means a PayOver that hides the overlay early also drops the timed hide
        // still pending.
        CancelInvoke("DisableLoading");
        loading.SetActive(false);
    }
    void ShowNotEnoughCoinsInfo()
    {
       
    }
}
