/*
 * Drives a fund alert with two panels: BeforeBuy lets the player browse funds and buy one with
 * diamonds, and AfterBuy shows a bought fund's reward rows and lets the next row be collected.
 * Requests go out through F_GetFund, answers come back as GetFundResultt events, and WaitAnim
 * shows in between. Opening with "1" picks a panel from V_IfBufFund; opening with "0" first sends
 * a type 3 request and waits for result "3" before showing BeforeBuy. m_MoveIndex, the selected
 * fund, starts at 2 and is shared by browsing, buying and the diamond deduction.
 */
using UnityEngine;
using System.Collections.Generic;

public class FundInfo_pre : ViewBase, AlertHandler, EventHandler
{
    public GameObject WaitAnim;

    public GameObject NotEnoughDiam;
    public TweenScale NotEnoughDiamScale;

    public GameObject BeforeBuy;
    public GameObject AfterBuy;

    public UILabel[] BeforeBuyGens;

    public UILabel[] BeforeBuyCoins;
    public UILabel[] BeforeBuyWild;
    public UILabel[] BeforeBuydouble;
    public UILabel[] BeforeBuyDiam;
    public UISprite[] BeforeBuySprites;
    public GameObject[] BeforeBuyEff;

    public UILabel[] AfterBuyCoins;
    public UILabel[] AfterBuyWild;
    public UILabel[] AfterBuydouble;
    public UILabel[] AfterBuyDiam;

    public UISprite[] AfterBuyYes;
    public UISprite[] AfterBuyBtn;
    public GameObject[] AfterBuyBtnEff;

    public UISprite[] AfterBuyBg;
    public BoxCollider[] AfterBuyBox;
    /// <summary>
    /// Reward rows of the fund on screen: the bought fund in AfterBuy, or the selected fund in
    /// BeforeBuy.
    /// </summary>
    List<LevelDB.FundInfo> m_FundList = new List<LevelDB.FundInfo>();
    /// <summary>
    /// Parallel lists of the id and diamond price of each fund on offer, both indexed by
    /// m_MoveIndex.
    /// </summary>
    List<int> m_FundIdList = new List<int>();
    List<int> m_FundDiamList = new List<int>();

    /// <summary>
    /// Indices of rows already collected, and the row that may be collected next.
    /// </summary>
    List<int> m_CellectedIndex = new List<int>();
    int m_CanCollectIndex;
    int m_MoveIndex;
    /// <summary>
    /// True between opening with "0" and receiving result "3"; while it is set, any other
    /// GetFundResultt is ignored.
    /// </summary>
    bool m_IfAlertWait;
    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        RegisterEventHandle(EM_GAMEEVENT.GetFundResultt, this);
    }

    void Update()
    {
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickClose();
        }

        if (EventId == EM_GAMEEVENT.GetFundResultt)
        {
            if (m_IfAlertWait)
            {
                if (Parameter1 == "3")
                {
                    m_IfAlertWait = false;
                    WaitAnim.SetActive(false);
                    m_MoveIndex = 2;
                    InitBeforeFund();
                    ReflishFund();
                    BeforeBuy.SetActive(true);
                }
            }

            else
            {
                if (Parameter1 == "0")
                {
                    OnClickClose();
                }
                else if (Parameter1 == "1")
                {
                    // Marks the row chosen by the last InitAfterFund as collected without
                    // reloading the panel.
                    RefishAfterFund();
                    AfterBuy.SetActive(true);
                    WaitAnim.SetActive(false);
                }
                else if (Parameter1 == "2")
                {
                    // Diamonds come off only after result "2" arrives, using the price of the fund
                    // that m_MoveIndex still selects from OnClickBuy.
                    m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerDiam(-m_FundDiamList[m_MoveIndex]);
                    InitAfterFund();
                    WaitAnim.SetActive(false);
                    AfterBuy.SetActive(true);
                    
                }
            }
        }
    }

    public void F_ShowAlert(string Parameter)
    {
        if (Parameter == "1")
        {
            if (m_ControlMgr.m_DBMgr.m_LvDB.V_IfBufFund)
            {
                InitAfterFund();
                AfterBuy.SetActive(true);
            }
            else
            {
                // Browsing starts on the third fund, so at least three funds must be on offer.
                m_MoveIndex = 2;
                InitBeforeFund();
                ReflishFund();
                BeforeBuy.SetActive(true);
            }
        }
        if (Parameter == "0")
        {

                WaitAnim.SetActive(true);
                m_IfAlertWait = true;
                m_ControlMgr.m_DBMgr.m_LvDB.F_GetFund(3, 1001);
        }
    }

    public void F_ClosedAlert()
    {

    }


    /// <summary>
    /// Fills one row per fund, so the AfterBuy arrays must be at least that long. Collected rows
    /// get their mark and lose their button. If the collectable row is not collected yet, its
    /// button, effect and collider turn on, and its background uses CollectBged1 for row 0 and
    /// CollectBged2 for other rows.
    /// </summary>
    void InitAfterFund()
    {
        m_FundList = m_ControlMgr.m_DBMgr.m_LvDB.V_BuyFundList;
        m_CanCollectIndex = m_ControlMgr.m_DBMgr.m_LvDB.V_BuyFundCollectMax;
        m_CellectedIndex = m_ControlMgr.m_DBMgr.m_LvDB.V_BuyFundCollect;
        for (int i = 0; i < m_FundList.Count; i++)
        {
            AfterBuyCoins[i].text = m_FundList[i].FundCoin.ToString();
            AfterBuyWild[i].text = m_FundList[i].FundWild.ToString() + "x";
            AfterBuydouble[i].text = m_FundList[i].FundDouble.ToString() + "x";
            AfterBuyDiam[i].text = m_FundList[i].FundDiam.ToString() + "x";
        }

        for (int i = 0; i < m_CellectedIndex.Count; i++)
        {
            AfterBuyYes[m_CellectedIndex[i]].enabled = true;
            AfterBuyBtn[m_CellectedIndex[i]].transform.parent.gameObject.SetActive(false);
        }

        if (!m_CellectedIndex.Contains(m_CanCollectIndex))
        {
            AfterBuyBtn[m_CanCollectIndex].spriteName = "Collect1";
            AfterBuyBtnEff[m_CanCollectIndex].SetActive(true);
            AfterBuyBox[m_CanCollectIndex].enabled = true;
            if (m_CanCollectIndex > 0)
            {
                AfterBuyBg[m_CanCollectIndex].spriteName = "CollectBged2";
            }
            else
            {
                AfterBuyBg[m_CanCollectIndex].spriteName = "CollectBged1";
            }
        }

    }

    void RefishAfterFund()
    {
        AfterBuyYes[m_CanCollectIndex].enabled = true;
        AfterBuyBtn[m_CanCollectIndex].transform.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// The price labels follow the length of the price list, so BeforeBuyGens needs at least that
    /// many entries.
    /// </summary>
    void InitBeforeFund()
    {
        m_FundIdList = m_ControlMgr.m_DBMgr.m_LvDB.V_BeforeFundId;
        m_FundDiamList = m_ControlMgr.m_DBMgr.m_LvDB.V_BeforeFundDiam;
        for (int i = 0; i < m_FundDiamList.Count; i++)
        {
            BeforeBuyGens[i].text = m_FundDiamList[i].ToString();
        }
    }

    /// <summary>
    /// Loads the reward rows of the selected fund, lights only that fund's effect, and names the
    /// five sprites after its id: &lt;id&gt;_1 for the first and &lt;id&gt;_2 for the rest.
    /// </summary>
    void ReflishFund()
    {
        m_FundList = m_ControlMgr.m_DBMgr.m_LvDB.F_GetBeforeBuyFundDic(m_FundIdList[m_MoveIndex]);
        for (int i = 0; i < m_FundList.Count; i++)
        {
            BeforeBuyCoins[i].text = m_FundList[i].FundCoin.ToString();
            BeforeBuyWild[i].text = m_FundList[i].FundWild.ToString() + "x";
            BeforeBuydouble[i].text = m_FundList[i].FundDouble.ToString() + "x";
            BeforeBuyDiam[i].text = m_FundList[i].FundDiam.ToString() + "x";
        }

        for (int i = 0; i < BeforeBuyEff.Length; i++)
        {
            BeforeBuyEff[i].SetActive(false);
        }

        BeforeBuyEff[m_MoveIndex].SetActive(true);

        BeforeBuySprites[0].spriteName = m_FundIdList[m_MoveIndex].ToString() + "_1";
        BeforeBuySprites[1].spriteName = m_FundIdList[m_MoveIndex].ToString() + "_2";
        BeforeBuySprites[2].spriteName = m_FundIdList[m_MoveIndex].ToString() + "_2";
        BeforeBuySprites[3].spriteName = m_FundIdList[m_MoveIndex].ToString() + "_2";
        BeforeBuySprites[4].spriteName = m_FundIdList[m_MoveIndex].ToString() + "_2";

    }


    void OnClickClose()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
    }

    /// <summary>
    /// Wraps only once, so an index from -Count to 2*Count-1 lands in range; with 5 funds, -1
    /// becomes 4 and 5 becomes 0.
    /// </summary>
    public void MovePoint(int index)
    {
        if (index < 0)
        {
            index += m_FundIdList.Count;
        }

        if (index >= m_FundIdList.Count)
        {
            index -= m_FundIdList.Count;
        }

        m_MoveIndex = index;
        ReflishFund();
    }

    void OnClickBuy()
    {
        // Only the balance is checked here; the request uses type 0 and the selected fund id.
        if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowDaim >= m_FundDiamList[m_MoveIndex])
        {
            m_ControlMgr.m_DBMgr.m_LvDB.F_GetFund(0, m_FundIdList[m_MoveIndex]);
            BeforeBuy.SetActive(false);
            WaitAnim.SetActive(true);
        }
        else
        {
            // Reset before enabling makes the scale tween restart from its beginning each time.
            NotEnoughDiamScale.Reset();
            NotEnoughDiamScale.enabled = true;
            NotEnoughDiam.SetActive(true);     
        }
    }

    void OnclickCloseBuyDiam()
    {
        NotEnoughDiam.SetActive(false);
    }

    /// <summary>
    /// Closes the alert with forgo, the same as OnClickClose.
    /// </summary>
    void OnclickBuyDiam()
    {
        OnClickClose();

    }

    /// <summary>
    /// All five collect handlers send the same type 1 request with V_BuyFundId; the row that gets
    /// marked comes from m_CanCollectIndex, not from the button. InitAfterFund enables only that
    /// row's collider.
    /// </summary>
    void OnClickCollect1()
    {
        m_ControlMgr.m_DBMgr.m_LvDB.F_GetFund(1, m_ControlMgr.m_DBMgr.m_LvDB.V_BuyFundId);
        AfterBuy.SetActive(false);
        WaitAnim.SetActive(true);
    }

    void OnClickCollect2()
    {
        m_ControlMgr.m_DBMgr.m_LvDB.F_GetFund(1, m_ControlMgr.m_DBMgr.m_LvDB.V_BuyFundId);
        AfterBuy.SetActive(false);
        WaitAnim.SetActive(true);
    }

    void OnClickCollect3()
    {
        m_ControlMgr.m_DBMgr.m_LvDB.F_GetFund(1, m_ControlMgr.m_DBMgr.m_LvDB.V_BuyFundId);
        AfterBuy.SetActive(false);
        WaitAnim.SetActive(true);
    }

    void OnClickCollect4()
    {
        m_ControlMgr.m_DBMgr.m_LvDB.F_GetFund(1, m_ControlMgr.m_DBMgr.m_LvDB.V_BuyFundId);
        AfterBuy.SetActive(false);
        WaitAnim.SetActive(true);
    }

    void OnClickCollect5()
    {
        m_ControlMgr.m_DBMgr.m_LvDB.F_GetFund(1, m_ControlMgr.m_DBMgr.m_LvDB.V_BuyFundId);
        AfterBuy.SetActive(false);
        WaitAnim.SetActive(true);
    }
}
