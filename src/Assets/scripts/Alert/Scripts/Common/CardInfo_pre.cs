/*
 * Shows the card purchase popup and its result panels. F_ShowAlert with "1" opens the after-buy
 * panel directly; any other value requests card data and waits. Results arrive as GetCardResultt
 * events: while waiting, "2" opens the before-buy panel. Otherwise "0" redraws the current panel,
 * "1" closes, and "2" opens the after-buy panel, collectable or not. Buy buttons compare diamonds
 * with the card's cost before requesting the purchase, and Collect requests the card's reward;
 * both show WaitAnim until the next result event.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 获取卡片页
/// </summary>

public class CardInfo_pre : ViewBase, AlertHandler, EventHandler
{

    //UI元素
    public GameObject WaitAnim;
    public GameObject NotEnoughDiam;
    public TweenScale NotEnoughDiamScale;
    public GameObject BeforeBuy;
    public GameObject AfterBuy;
    public UISprite Buy1001;
    public UISprite Buy1002;
    public UISprite Buy1003;
    public BoxCollider Box1001;
    public BoxCollider Box1002;
    public BoxCollider Box1003;
    public GameObject BuyEff1001;
    public GameObject BuyEff1002;
    public GameObject BuyEff1003;
    /// <summary>
    /// Id of the card shown or owned, taken from V_BuyCardId and sent by OnClickCollect.
    /// </summary>
    private int m_NowCard;

    public UISprite CollectCard;
    public UILabel CollectCoins;
    public UILabel CollectDay;

    public UISprite ButtonSprite;
    public BoxCollider BottinBox;
    public GameObject BottunEff;
    //数据
    private List<int> m_CardList = new List<int>();
    /// <summary>
    /// Card data looked up by id; supplies the bonus shown and the diamond cost checked by the buy
    /// buttons.
    /// </summary>
    private LevelDB.CardInfo m_NowCardInfo = new LevelDB.CardInfo();
    /// <summary>
    /// Decides which panel a result of "0" redraws.
    /// </summary>
    private bool m_IfBeforeBuy;
    private bool m_IfAlertWait; //判断是否仅仅是等待


    /// <summary>
    /// Registers for Esc and for purchase results, which drive every panel change.
    /// </summary>
    private void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        RegisterEventHandle(EM_GAMEEVENT.GetCardResultt, this);
    }

    // Update is called once per frame
    private void Update()
    {

    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickClose();
        }
        else if (EventId == EM_GAMEEVENT.GetCardResultt)
        {
            // While waiting for the first data, only result "2" is acted on; other results are
            // ignored.
            if (m_IfAlertWait)
            {
                if (Parameter1 == "2")
                {
                    m_IfAlertWait = false;
                    m_IfBeforeBuy = true;
                    WaitAnim.SetActive(false);

                    InitBeforeBuy();
                    BeforeBuy.SetActive(true);

                }
            }
            else
            {
                if (Parameter1 == "0")
                {
                    if (m_IfBeforeBuy)
                    {
                        InitBeforeBuy();
                        BeforeBuy.SetActive(true);
                    }
                    else
                    {
                        InitAfterBuy();
                        AfterBuy.SetActive(true);
                    }
                }
                else if (Parameter1 == "1")
                {
                    OnClickClose();
                }
                else if (Parameter1 == "2")
                {
                    // Chooses between an active Collect button and the disabled one drawn by
                    // InitAfterBuyNotCollect.
                    if (m_ControlMgr.m_DBMgr.m_LvDB.V_IfCanCollectCard)
                    {
                        m_IfBeforeBuy = false;

                        InitAfterBuy();
                        AfterBuy.SetActive(true);
                    }
                    else
                    {
                        m_IfBeforeBuy = false;

                        InitAfterBuyNotCollect();
                        AfterBuy.SetActive(true);
                    }
                    WaitAnim.SetActive(false);
                }
            }

        }
    }

    public void F_ShowAlert(string Parameter)
    {
        if (Parameter == "1")
        {
            WaitAnim.SetActive(false);
            m_IfBeforeBuy = false;

            InitAfterBuy();
            AfterBuy.SetActive(true);
        }
        else
        {
            m_IfAlertWait = true;

            // The reply to this request comes back as GetCardResultt and is handled in the waiting
            // branch.
            m_ControlMgr.m_DBMgr.m_LvDB.F_GetCard(3, 1001);
        }
    }
    public void F_ClosedAlert()
    {
    }

    /// <summary>
    /// The card sprite is named after its id, e.g. card 1002 uses sprite "1002"; the duration is
    /// placed into a localized format string.
    /// </summary>
    void InitAfterBuy()
    {
        m_NowCard = m_ControlMgr.m_DBMgr.m_LvDB.V_BuyCardId;
        CollectCard.spriteName = m_NowCard.ToString();
        m_NowCardInfo = m_ControlMgr.m_DBMgr.m_LvDB.F_GetCardDic(m_NowCard);
        CollectCoins.text = m_NowCardInfo.Cardbonus.ToString("n0");
        CollectDay.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10232), m_ControlMgr.m_DBMgr.m_LvDB.V_BuyCardDuration);
    }

    /// <summary>
    /// Same display as InitAfterBuy, but greys the button, disables its collider and hides its
    /// effect so nothing can be collected.
    /// </summary>
    void InitAfterBuyNotCollect()
    {
        m_NowCard = m_ControlMgr.m_DBMgr.m_LvDB.V_BuyCardId;
        CollectCard.spriteName = m_NowCard.ToString();
        m_NowCardInfo = m_ControlMgr.m_DBMgr.m_LvDB.F_GetCardDic(m_NowCard);
        CollectCoins.text = m_NowCardInfo.Cardbonus.ToString("n0");
        CollectDay.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10232), m_ControlMgr.m_DBMgr.m_LvDB.V_BuyCardDuration);
        //改变全部UI
        ButtonSprite.spriteName = "Collect2";
        BottinBox.enabled = false;
        BottunEff.SetActive(false);
    }

    /// <summary>
    /// Greys and disables the buy buttons for cards before the owned one in V_CardIndexList: owning
    /// the second card greys only the first button. Ids 0 or the first card enable all three.
    /// Reading the list assumes at least three entries, and an id matching none leaves the buttons
    /// unchanged.
    /// </summary>
    void InitBeforeBuy()
    {
        m_CardList = m_ControlMgr.m_DBMgr.m_LvDB.V_CardIndexList;
        m_NowCard = m_ControlMgr.m_DBMgr.m_LvDB.V_BuyCardId;
        if (m_NowCard == 0 || m_NowCard == m_CardList[0])
        {
            Buy1001.spriteName = "Collect1";
            Buy1002.spriteName = "Collect1";
            Buy1003.spriteName = "Collect1";
            Box1001.enabled = true;
            Box1002.enabled = true;
            Box1003.enabled = true;
        }
        else if (m_NowCard == m_CardList[1])
        {
            Buy1001.spriteName = "Collect2";
            BuyEff1001.SetActive(false);
            Buy1002.spriteName = "Collect1";
            Buy1003.spriteName = "Collect1";
            Box1001.enabled = false;
            Box1002.enabled = true;
            Box1003.enabled = true;
        }
        else if (m_NowCard == m_CardList[2])
        {
            Buy1001.spriteName = "Collect2";
            BuyEff1001.SetActive(false);
            Buy1002.spriteName = "Collect2";
            BuyEff1002.SetActive(false);
            Buy1003.spriteName = "Collect1";
            Box1001.enabled = false;
            Box1002.enabled = false;
            Box1003.enabled = true;
        }
    }

    private void OnClickClose()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
    }

    /// <summary>
    /// Buys the first listed card if current diamonds are at least its cost, then waits for the
    /// result; otherwise shows the not-enough-diamonds notice.
    /// </summary>
    private void OnClickBuy1()
    {
        m_NowCardInfo = m_ControlMgr.m_DBMgr.m_LvDB.F_GetCardDic(m_CardList[0]);
        if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowDaim >= m_NowCardInfo.CardDiam)
        {
            m_ControlMgr.m_DBMgr.m_LvDB.F_GetCard(0, m_CardList[0]);
            BeforeBuy.SetActive(false);
            WaitAnim.SetActive(true);
        }
        else
        {
            // Reset before enabling replays the scale tween from its start each time the notice
            // opens.
            NotEnoughDiamScale.Reset();
            NotEnoughDiamScale.enabled = true;
            NotEnoughDiam.SetActive(true);
        }
    }

    private void OnClickBuy2()
    {
        m_NowCardInfo = m_ControlMgr.m_DBMgr.m_LvDB.F_GetCardDic(m_CardList[1]);
        if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowDaim >= m_NowCardInfo.CardDiam)
        {
            m_ControlMgr.m_DBMgr.m_LvDB.F_GetCard(0, m_CardList[1]);
            BeforeBuy.SetActive(false);
            WaitAnim.SetActive(true);
        }
        else
        {
            NotEnoughDiamScale.Reset();
            NotEnoughDiamScale.enabled = true;
            NotEnoughDiam.SetActive(true);
        }
    }

    private void OnClickBuy3()
    {
        m_NowCardInfo = m_ControlMgr.m_DBMgr.m_LvDB.F_GetCardDic(m_CardList[2]);
        if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowDaim >= m_NowCardInfo.CardDiam)
        {
            m_ControlMgr.m_DBMgr.m_LvDB.F_GetCard(0, m_CardList[2]);
            BeforeBuy.SetActive(false);
            WaitAnim.SetActive(true);
        }
        else
        {
            NotEnoughDiamScale.Reset();
            NotEnoughDiamScale.enabled = true;
            NotEnoughDiam.SetActive(true);
        }
    }

    private void OnclickCloseBuyDiam()
    {
        NotEnoughDiam.SetActive(false);
    }

    /// <summary>
    /// Only closes the popup, returning forgo.
    /// </summary>
    private void OnclickBuyDiam()
    {
        OnClickClose();
    }

    /// <summary>
    /// Requests the reward for m_NowCard; the result event redraws or closes the popup.
    /// </summary>
    private void OnClickCollect()
    {
        m_ControlMgr.m_DBMgr.m_LvDB.F_GetCard(1, m_NowCard);
        AfterBuy.SetActive(false);
        WaitAnim.SetActive(true);
    }
}
