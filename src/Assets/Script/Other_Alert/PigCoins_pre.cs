/*
 * Runs a piggy-bank purchase alert. Start asks the level data for piggy info, and the GetPigCoins
 * event then either fills the coin, price and multiplier labels and prepares the shop item or
 * closes the alert. Tapping the pig plays an effect and buys after four seconds. OnClickBuy starts
 * the platform purchase and shows a loading cover. CheckPay either shows the after-buy view for
 * six seconds, then announces the gold and closes, or closes at once. Events registered in
 * F_ShowAlert are released in OnClickClose.
 */
using System;
using UnityEngine;
public class PigCoins_pre : ViewBase, AlertHandler, EventHandler
{
    public GameObject All;
    public GameObject LoadingAdmin;
    public BoxCollider BoxBuy;
    public BoxCollider BoxPig;
    public GameObject BeforeBuy;
    public GameObject AfterBuy;
    public GameObject BtnPig;
    public GameObject BtnPigEff;
    public GameObject CloseObj;
    public UILabel PigCoins;
    public UILabel PigPid;
    public UILabel PigX2;
    private LevelDB.PigInfo m_myPig;
    private bool m_IfPigEff;
    private bool m_IfDelayBuy;
    private float m_DelayBuyGo;
    private bool m_IfDelayBuyEnd;
    private float m_DelayBuyEndGo;
    private float m_DelayBuyTime=4f;
    private float m_DelayBuyEndTime=6f;
    private bool m_NoClose;

    public void F_ShowAlert(string Parameter) {
        this.safeUseDB();
        this.RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        this.RegisterEventHandle(EM_GAMEEVENT.CheckPay, this);
        this.RegisterEventHandle(EM_GAMEEVENT.GetPigCoins, this);
        this.RegisterEventHandle(EM_GAMEEVENT.PayOver, this);
        DisableLoading();
    }
    public void F_ClosedAlert() {}
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {

        if (EventId==EM_GAMEEVENT.EscCloseAlert)
        {
            // Esc is ignored while the loading cover is visible.
            if (!m_NoClose && !LoadingAdmin.activeSelf)
            {
                OnClickClose();
            }
        }
        else if (EventId == EM_GAMEEVENT.CheckPay)
        {
            // Both colliders are disabled, so no further taps reach the pig or buy button during
            // the six-second after-buy display that Update counts down.
            if (m_ControlMgr.m_DBMgr.m_ShopDB.V_GetGold>0)
            {
                BoxBuy.enabled=false;
                BoxPig.enabled=false;
                m_IfDelayBuyEnd=true;
                BeforeBuy.SetActive(false);
                AfterBuy.SetActive(true);
            }
            else
            {
                OnClickClose();
            }
        }
        else if (EventId==EM_GAMEEVENT.GetPigCoins)
        {
            int m_Inter=int.Parse(Parameter1);
            if (m_Inter==0)
            {
                m_myPig=m_ControlMgr.m_DBMgr.m_LvDB.V_PigInfo;
                // PigCoins arrives as a string; e.g. "1234567" shows as "1,234,567" under an
                // English culture.
                PigCoins.text= long.Parse(m_myPig.PigCoins).ToString("n0");
                PigPid.text=string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10205), new object[] { })+m_myPig.PigPrice;
                // The multiplier label is filled only for rates above 1, e.g. "2" shows "X2"; a
                // rate of 1 leaves the label as it is in the scene.
                if (int.Parse(m_myPig.PigRate)>1)
                {
                    PigX2.text="X"+m_myPig.PigRate;
                    PigX2.enabled=true;
                }
                All.SetActive(true);
                LoadingAdmin.SetActive(false);
                m_ControlMgr.m_PhoneHelper.F_InitShopItem(m_myPig.PigPid);
            }
            else if (m_Inter==1)
            {
                OnClickClose();
            }
        }
        else if (EventId==EM_GAMEEVENT.PayOver){
            DisableLoading();
        }
    }

    void Start()
    {
        m_ControlMgr.m_DBMgr.m_LvDB.F_GetPiggyInfo();
    }
    void Update()
    {
        if (m_IfDelayBuy)
        {
            m_DelayBuyGo+=Time.deltaTime;
            // Four seconds after the pig tap the colliders come back and the purchase starts on
            // its own.
            if (m_DelayBuyGo>m_DelayBuyTime)
            {
                m_DelayBuyGo=0;
                m_IfDelayBuy=false;
                BoxBuy.enabled=true;
                BoxPig.enabled=true;
                OnClickBuy();
            }
        }
        if (m_IfDelayBuyEnd)
        {
            m_DelayBuyEndGo+=Time.deltaTime;
            if (m_DelayBuyEndGo>m_DelayBuyEndTime)
            {
                m_DelayBuyEndGo=0;
                m_IfDelayBuyEnd=false;
                // The bought gold amount is announced with "true", then the alert closes.
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, m_ControlMgr.m_DBMgr.m_ShopDB.V_GetGold.ToString(), "true");
                OnClickClose();
            }
        }

    }
    void OnClickBuy() {
        
        m_ControlMgr.m_PhoneHelper.F_BuyItem(m_myPig.PigPid, 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", 0);
        CloseObj.SetActive(false);
        
        // The editors skip the loading cover. On devices it hides after 30 seconds unless PayOver
        // clears it first, and any pending call is cancelled before rescheduling so only one timer
        // is ever pending.
        if (Application.platform!=RuntimePlatform.WindowsEditor && 
            Application.platform!=RuntimePlatform.OSXEditor)
        {
            LoadingAdmin.SetActive(true);
            this.CancelInvoke("DisableLoading");
            this.Invoke("DisableLoading",30);
        }
    }
    void DisableLoading()
    {
        this.CancelInvoke("DisableLoading");
        LoadingAdmin.SetActive(false);
    }

    void OnClickPig()
    {
        if (!m_IfPigEff)
        {
            BoxBuy.enabled=false;
            BoxPig.enabled=false;
            m_IfPigEff=true;
            m_IfDelayBuy=true;
            BtnPig.SetActive(false);
            BtnPigEff.SetActive(true);
            CloseObj.SetActive(false);
        }
        else
        {
            OnClickBuy();
        }
    }

    void OnClickClose() {
        this.UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, "", "");
    }
}
