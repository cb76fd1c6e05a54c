/*
 * Presents a two-offer first-purchase panel built from the settings record V_PurchInfo. Start
 * reads the record and fetches or reuses its background image. It fills two coin and two price
 * labels and passes every product id, joined by commas, to F_InitShopItem. Each buy handler
 * purchases one id and logs a click. A CheckPay or Escape event, or the close callback, runs
 * OnClickClose, which unregisters events, reports Cancel and removes resources tagged "active",
 * the tag the background image is loaded under.
 */
using System;
using System.Timers;
using UnityEngine;

public class FirstPurch_pre : ViewBase, AlertHandler, EventHandler
{
    public UILabel[] CoinsList;
    public UILabel[] PricesList;
    public UISprite backImg;
    private SettingDB.FirstPurchInfo m_FirstPurchInfo;
    private int m_BtnCount;
    private string m_BackImg = string.Empty;

    private void Start()
    {
        safeUseDB();
        base.RegisterEventHandle(EM_GAMEEVENT.CheckPay, this);
        base.RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        m_FirstPurchInfo = ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_PurchInfo;
        if (m_FirstPurchInfo != null)
        {
            // m_BtnCount bounds the id join loop below. The coin and price labels use only the
            // first two entries.
            m_BtnCount = m_FirstPurchInfo.Pid.Count;
            this.ShowNotEnoughCoinsInfo();
        }
        else
        {
            this.OnClickClose();
            return;
        }
        if (m_FirstPurchInfo.Coins.Count >= 2)
        {
            CoinsList[0].text = int.Parse(m_FirstPurchInfo.Coins[0]).ToString("n0");
            CoinsList[1].text = int.Parse(m_FirstPurchInfo.Coins[1]).ToString("n0");

            PricesList[0].text = "$ " + m_FirstPurchInfo.Price[0];
            PricesList[1].text = "$ " + m_FirstPurchInfo.Price[1];
        }
        else
        {
            // Unlike the null case above, no return follows. The id string is still built and sent
            // when fewer than two coin entries exist.
            this.OnClickClose();
        }
        string stemp = string.Empty;
        if (m_FirstPurchInfo != null)
        {
            for (int i = 0; i < m_BtnCount; i++)
            {
                stemp += m_FirstPurchInfo.Pid[i];
                // A comma goes between ids but not after the last, so three ids p1, p2, p3 give
                // "p1,p2,p3".
                if (i < m_BtnCount - 1)
                {
                    stemp += ",";
                }
            }
            ViewBase.m_ControlMgr.m_PhoneHelper.F_InitShopItem(stemp);// for promotion
        }
    }
    /// <summary>
    /// Update is called once per frame.
    /// </summary>
    private void Update()
    {

    }
    /// <summary>
    /// 事件接收
    /// </summary>
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.CheckPay)
        {
            this.OnClickClose();
        }
        else if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            this.OnClickClose();
        }
    }

    /// <summary>
    /// 界面初始化
    /// </summary>
    public void F_ShowAlert(string Parameter)
    {
    }

    /// <summary>
    /// 界面关闭回掉函数
    /// </summary>
    public void F_ClosedAlert()
    {
        safeUseDB();
        this.OnClickClose();
    }

    private void OnClickClose()
    {
        base.UnregisterObjEvent(this);
        ViewBase.m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty, string.Empty);
        ViewBase.m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("active",true);
    }

    /// <summary>
    /// 物品1购买按钮
    /// </summary>
    private void OnClickGoto1()
    {
        // Relies on Start having stored a non-null record whose id list has an entry at index 0.
        ViewBase.m_ControlMgr.m_PhoneHelper.F_BuyItem(m_FirstPurchInfo.Pid[0], 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", 1);
        ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("buy_event", "CLICK", "BUY", 1L);
    }

    /// <summary>
    /// 物品2购买按钮
    /// </summary>
    private void OnClickGoto2()
    {
        ViewBase.m_ControlMgr.m_PhoneHelper.F_BuyItem(m_FirstPurchInfo.Pid[1], 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", 1);
        ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("buy_event", "CLICK", "BUY", 1L);
    }
    /// <summary>
    /// 显示金币不足的提示对话框
    /// </summary>
    private void ShowNotEnoughCoinsInfo()
    {
        // The local file name comes from the record ID, so ID 7 gives "FirstPurch/7.png". If that
        // file already exists, the download is skipped and the callback runs at once.
        m_BackImg = "FirstPurch/" + m_FirstPurchInfo.ID + ".png";
        if (ViewBase.m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_BackImg))
        {
            this.DownFinsh_CallBack(string.Empty);
        }
        else
        {
            ViewBase.m_ControlMgr.m_ResHelper.F_DownLoadFile(m_FirstPurchInfo.BG, m_BackImg, DownFinsh_CallBack);
        }
    }

    /// <summary>
    /// The argument is ignored. The image is always read back from m_BackImg and swapped into
    /// backImg under the "active" tag.
    /// </summary>
    private void DownFinsh_CallBack(string xml)
    {
        Texture2D itemTex = null;
        itemTex = ViewBase.m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(m_BackImg);
        ViewBase.m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(backImg, m_BackImg, itemTex, "AllPngWH", "active");
    }
}
