/*
 * Shows a server-configured random activity popup whose background, action button and close button
 * art are fetched by URL, cached under "active/", and applied once all three are ready. Start
 * registers for events and clears the labels. The ActiveOk2 event then loads
 * SettingDB.m_RActiveInfo and calls ShowActiveInfo, which lays out the hit boxes and labels and
 * either reuses cached files or starts three downloads that each report to DownFinsh_CallBack. The
 * activity type decides what the action button does: buy a product, open another alert, or request
 * a bonus from the web server. Both close paths release the "active" atlas resources.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class RandomActiveInfoBox_pre : ViewBase, AlertHandler,EventHandler {

    public UILabel Coins;
    public UILabel Price;
    public BoxCollider BtnBox;
    public BoxCollider CloseBox;

    public UISprite BtnImg;
    public UISprite CloseImg;
    public UISprite backImg;
    public GameObject RactObj;
    public GameObject loadingAnim;


    /// <summary>
    /// Activity data, assigned only when the ActiveOk2 event arrives and read by the layout and the
    /// button handlers.
    /// </summary>
    private SettingDB.ActivityInfo2 m_activeInfo;
    private int m_ActiveIndex;
    /// <summary>
    /// Counts finished image loads, one per image; the art is applied once it reaches 3.
    /// </summary>
    private int m_FinshNum;

    private XmlDocument m_xmlDoc = new XmlDocument();
    /// <summary>
    /// Local resource names for the three images, built in ShowActiveInfo and read back in
    /// DownFinsh_CallBack.
    /// </summary>
    private string m_BackImg = string.Empty;
    private string m_GoToImg = string.Empty;
    private string m_CloseImg = string.Empty;

    private List<string> m_ItemPid = new List<string>();

    /// <summary>
    /// The labels are blanked so no stale text shows before ActiveOk2 fills them in.
    /// </summary>
    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.CheckPay, this);
        RegisterEventHandle(EM_GAMEEVENT.ActiveOk2, this);
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
		m_ControlMgr.m_PhoneHelper.GetEventTrackActiviesNum();
        Coins.text = string.Empty;
        Price.text = string.Empty;
    }

    /// <summary>
    /// Reveals RactObj on every frame once all three images have finished, whether they came from
    /// the cache or from a download.
    /// </summary>
    void Update()
    {
        if (m_FinshNum >= 3)
        {

            RactObj.SetActive(true);
        }
    }

    /// <summary>
    /// A CheckPay or Esc event closes the popup through the full close path. ActiveOk2 supplies the
    /// activity data and, for type 1, asks the phone helper to prepare the shop item by its Pid.
    /// </summary>
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.CheckPay)
        {
            OnClickClose();
        }
        else if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickClose();
        }
        else if (EventId == EM_GAMEEVENT.ActiveOk2)
        {
            m_activeInfo = SettingDB.m_RActiveInfo;
            ShowActiveInfo();
            if (m_activeInfo.type == 1)
            {
                m_ControlMgr.m_PhoneHelper.F_InitShopItem(m_activeInfo.Pid);
            }
        }
    }

    public void F_ShowAlert(string Parameter)
    {

    }

    /// <summary>
    /// Marks the activity as shown once, clears the pending activity type in both the slots and
    /// race databases, unregisters events, reports forgo then Cancel to the alert manager and drops
    /// the "active" atlas resources. OnClickGoto calls it before opening another alert. Unlike
    /// OnClickClose, it leaves m_RActiveInfo.type and StopRandomCallBack untouched.
    /// </summary>
    public void F_ClosedAlert()
    {
        m_ControlMgr.m_DBMgr.m_slotsDB.RandomActivityOnce = true;
        safeUseDB();
        m_ControlMgr.m_DBMgr.m_slotsDB.M_RandomActivityType = string.Empty;
        m_ControlMgr.m_DBMgr.m_RaceDB.M_RandomActivityType = string.Empty;
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
		m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty, string.Empty);
		m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("active",true);
    }

    /// <summary>
    /// Full dismissal: besides what F_ClosedAlert does, it resets the shared activity type to 0,
    /// calls F_GetUserCollect with 0 and sets StopRandomCallBack.
    /// </summary>
    private void OnClickClose()
    {
        m_ControlMgr.m_DBMgr.m_slotsDB.RandomActivityOnce = true;
        SettingDB.m_RActiveInfo.type = 0;
        m_ControlMgr.m_DBMgr.m_LvDB.F_GetUserCollect(0);
        m_ControlMgr.m_DBMgr.m_SettingDB.StopRandomCallBack = true;
        m_ControlMgr.m_DBMgr.m_slotsDB.M_RandomActivityType = string.Empty;
        m_ControlMgr.m_DBMgr.m_RaceDB.M_RandomActivityType = string.Empty;
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
		m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty, string.Empty);
		m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("active",true);
    }

    /// <summary>
    /// Action button handler, branching on the activity type. Type 1 starts a purchase. Types 2 and
    /// 3 close and open the PigCoins or DayBonusNew alert. Type 4 closes and requests "getRb". Type
    /// 5 does the same and also queues DayBonusNew 2.5 seconds later. Any other type does nothing.
    /// </summary>
    private void OnClickGoto()
    {
        switch (m_activeInfo.type)
        {
            case 1:
                if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
                {
                    loadingAnim.SetActive(true);
                    // Cancelling first means repeated taps restart the 30-second fallback instead
                    // of stacking timers; the spinner is only shown outside the Unity editors.
                    CancelInvoke("DisableLoading");
                    Invoke("DisableLoading", 30.0f);
                }
                // The activity Id must parse as an integer, or this throws before the purchase
                // call and the tracking event.
                m_ControlMgr.m_PhoneHelper.F_BuyItem(m_activeInfo.Pid, 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", int.Parse(m_activeInfo.Id));
			    m_ControlMgr.m_PhoneHelper.GetEventTrack("buy_activies","CLICK","BUY",1);
                break;
            case 2:
                F_ClosedAlert();
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.PigCoins, string.Empty, null, string.Empty);
			    m_ControlMgr.m_PhoneHelper.GetEventTrack("click_pig","CLICK","UI",1);

                break;
            case 3:
                F_ClosedAlert();
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.DayBonusNew, string.Empty, gameObject, string.Empty);
                
                break;
            case 4:
                F_ClosedAlert();
                m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getRb", null, new NetManager.RequestCallbackStringTable(GetBonus_CallBackEff), true);

                break;
            case 5:
                F_ClosedAlert();
                m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getRb", null, new NetManager.RequestCallbackStringTable(GetBonus_CallBackEff), true);
                m_ControlMgr.m_AlertMgr.F_WaitForShowAlert(EM_AlertStyle.DayBonusNew, 2.5f, string.Empty, null, string.Empty);
                break;
        }

    }

    /// <summary>
    /// Handles the "getRb" reply. The bonus is applied only when root/result exists with
    /// suc="true"; its gold and plg attributes are then parsed as longs.
    /// </summary>
    private void GetBonus_CallBackEff(string xml)
    {
        Debug.Log("点击金币StartFacebookBonus_CallBackEff:" + xml);
        m_xmlDoc.LoadXml(xml);

        XmlNode node = m_xmlDoc.SelectSingleNode("root/result");

        if (node != null && node.Attributes["suc"].Value == "true")
        {
            long currentBouns = long.Parse(node.Attributes["gold"].Value);
            long point = long.Parse(node.Attributes["plg"].Value);
			// In the game scene (the object named "Camera" carries a GameView), plg is set as the
			// player's points. Elsewhere, gold is announced through OnlyAddCoinAdmin and added to
			// the points.
			if(GameObject.Find("Camera").GetComponent<GameView>()!=null)
			{
				Debug.Log("当前是游戏场景");
				m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayerPoint(point);
			}
			else
			{
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, currentBouns.ToString(), "true");
				m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(currentBouns);
			}
        }
    }

    /// <summary>
    /// Closes fully, then opens the ShopNew2 alert with the parameter "2".
    /// </summary>
    private void OnclickBuyDiam()
    {
        OnClickClose();
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShopNew2, "2");
    }

    private void ShowActiveInfo()
    {
        // Each URL is hashed, so a given address always maps to the same cached file and a later
        // showing can skip the download.
        m_BackImg = "active/" + m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(m_activeInfo.ActiveImgAdd);
        m_GoToImg = "active/" + m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(m_activeInfo.GotoImgAdd);
        m_CloseImg = "active/" + m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(m_activeInfo.CloseImgAdd);

        // With all three files cached, m_FinshNum is set to 3. The callback raises it to 4, which
        // still passes its >= 3 test, so the art is applied at once.
        if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_BackImg) && m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_GoToImg) && m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_CloseImg))
        {
            m_FinshNum = 3;
            DownFinsh_CallBack(string.Empty);
            Debuger.Log("文件都存在直接显示：" + m_BackImg);
        }
        else
        {
            // Each download calls DownFinsh_CallBack when it completes. Starting from 0 the
            // counter goes 1, 2, 3, and only the third completion applies all three images.
            m_ControlMgr.m_ResHelper.F_DownLoadFile(m_activeInfo.ActiveImgAdd, m_BackImg, DownFinsh_CallBack);
            m_ControlMgr.m_ResHelper.F_DownLoadFile(m_activeInfo.GotoImgAdd, m_GoToImg, DownFinsh_CallBack);
            m_ControlMgr.m_ResHelper.F_DownLoadFile(m_activeInfo.CloseImgAdd, m_CloseImg, DownFinsh_CallBack);
        }

        // GotoInfo and CloseInfo pack x and y as the local position and z and w as the collider
        // width and height. The close box sits at z -2 and the button box at -1.
        BtnBox.size = new Vector3(m_activeInfo.GotoInfo.z, m_activeInfo.GotoInfo.w, 1f);
        BtnBox.transform.localPosition = new Vector3(m_activeInfo.GotoInfo.x, m_activeInfo.GotoInfo.y, -1f);
        CloseBox.size = new Vector3(m_activeInfo.CloseInfo.z, m_activeInfo.CloseInfo.w, 1f);
        CloseBox.transform.localPosition = new Vector3(m_activeInfo.CloseInfo.x, m_activeInfo.CloseInfo.y, -2f);
		// Types 1 and 2 show both coins and price, each label placed by x and y and scaled by z
		// and w of its info vector. Type 3 leaves both labels empty.
		if(m_activeInfo.type==1 || m_activeInfo.type==2)
		{
	        Coins.transform.localScale = new Vector3(m_activeInfo.CoinsInfo.z,m_activeInfo.CoinsInfo.w,1f);
	        Coins.transform.localPosition = new Vector3(m_activeInfo.CoinsInfo.x,m_activeInfo.CoinsInfo.y,-2f);
	        Price.transform.localScale = new Vector3(m_activeInfo.PriceInfo.z,m_activeInfo.PriceInfo.w,1f);
	        Price.transform.localPosition = new Vector3(m_activeInfo.PriceInfo.x,m_activeInfo.PriceInfo.y,-2f);
	        // Coins must be an integer string. "n0" adds group separators and no decimals, so
	        // "1500000" shows as 1,500,000 under an English culture.
	        Coins.text = int.Parse( m_activeInfo.Coins).ToString("n0");
	        Price.text = "$ " + m_activeInfo.Price;
		}
		// Types 4 and 5 show only the coin amount; Price keeps the empty text set in Start.
		if(m_activeInfo.type==4 || m_activeInfo.type==5)
		{            
	        Coins.transform.localScale = new Vector3(m_activeInfo.CoinsInfo.z,m_activeInfo.CoinsInfo.w,1f);
	        Coins.transform.localPosition = new Vector3(m_activeInfo.CoinsInfo.x,m_activeInfo.CoinsInfo.y,-2f);
			Coins.text = int.Parse( m_activeInfo.Coins).ToString("n0");
		}

    }

    /// <summary>
    /// Runs once per finished image. At the threshold it loads each cached file as a texture, swaps
    /// it into the matching sprite under the "active" tag, hides the loading animation and enables
    /// the three sprites. If loadingAnim is missing, it returns before enabling them.
    /// </summary>
    private void DownFinsh_CallBack(string xml)
    {
        m_FinshNum++;
        if (m_FinshNum >= 3)
        {
            Texture2D m_tex = null;
            m_tex = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(m_BackImg);
            m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(backImg, m_BackImg, m_tex, "AllPngWH","active");

            m_tex = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(m_GoToImg);
            m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(BtnImg, m_GoToImg, m_tex, "AllPngWH","active");

            m_tex = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(m_CloseImg);
            m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(CloseImg, m_CloseImg, m_tex, "AllPngWH","active");

            if (loadingAnim != null)
            {
                loadingAnim.SetActive(false);
            }
            else
            {
                return;
            }

            backImg.enabled = true;
            CloseImg.enabled = true;
            BtnImg.enabled = true;

        }
    }

    /// <summary>
    /// Fallback timer target that hides the purchase spinner after 30 seconds.
    /// </summary>
    private void DisableLoading()
    {
        CancelInvoke("DisableLoading");
        loadingAnim.SetActive(false);
    }
}
