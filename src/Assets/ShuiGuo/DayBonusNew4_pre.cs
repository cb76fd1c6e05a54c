/*
 * Drives the daily bonus alert, which has a regular and a VIP reward row for each day entry.
 * F_ShowAlert either builds the view at once ("1") or shows a wait panel and requests data ("0"),
 * and the first CheckDayBonus event then builds it. Later CheckDayBonus events credit the bonus
 * and refresh the buttons, or close the alert. Update counts NextDayTime down once per second into
 * the countdown labels and runs two 6-second timers for the novice tip. The collect handlers
 * disable the buttons, clear the local sign flags and send the request, and the event reply
 * redraws the buttons.
 */
using System;
using UnityEngine;

public class DayBonusNew4_pre : ViewBase, AlertHandler, EventHandler
{
    public UILabel Title;

    public GameObject NoviceBG;

    public GameObject NoviceBG2;

    public GameObject Hand;

    public GameObject NoviceLab1;

    public GameObject NoviceLab2;

    public UILabel[] LabDays;

    public UILabel[] CoinValues;

    public UILabel[] DiamValues;

    public UILabel[] WildValues;

    public UILabel[] DoubleValues;

    public GameObject[] CoinDiamObjs;

    public GameObject[] WildDoubleObjs;

    public UILabel[] VipCoinValues;

    public UILabel[] VipDiamValues;

    public UILabel[] VipWildValues;

    public UILabel[] VipDoubleValues;

    public GameObject[] VipCoinDiamObjs;

    public GameObject[] VipWildDoubleObjs;

    public UISprite[] CoinSprite;

    public UISprite[] DiamSprite;

    public UISprite[] WildSprite;

    public UISprite[] DoubleSprite;

    public GameObject[] CoinObjs;

    public GameObject[] DiamObjs;

    public UISprite[] VipCoinSprite;

    public UISprite[] VipDiamSprite;

    public UISprite[] VipWildSprite;

    public UISprite[] VipDoubleSprite;

    public GameObject[] VipCoinObjs;

    public GameObject[] VipDiamObjs;

    public UISprite CollectedSprite;

    public UISprite VipCollectedSprite;

    public UISprite CollectedSprite2;

    public UISprite VipCollectedSprite2;

    public BoxCollider LeftCoin;

    public BoxCollider LeftVip;

    public UISprite LeftCoinSprite;

    public UISprite LeftVipSprite;

    public GameObject AlertObj;

    public GameObject WaitObj;

    public GameObject NoviceObj;

    public GameObject NotVipObj;

    public UILabel NotVipLab1;

    public UILabel NotVipLab2;

    public GameObject CloseObj;

    /// <summary>
    /// True between a "0" F_ShowAlert and the first CheckDayBonus event, which then builds the view
    /// instead of crediting coins.
    /// </summary>
    private bool m_IfAlertWait;

    private string CoinSpriteName = "collect";

    private string CoinSpriteNameNot = "collect_gray";

    private string VipSprite = "Vip-button";

    private string VipSpriteNot = "Vip-button_grya";

    private string NotCollect = "error";

    public UILabel DayLeftVipLab;

    public UILabel DayLeftLab;

    public UILabel DayLeftVipLab1;

    public UILabel DayLeftLab1;

    public UILabel DayLeftVipLab2;

    public UILabel DayLeftLab2;

    /// <summary>
    /// Replaced by the level database's V_PlayerDayPayBonus in StartAlert; all layout, bonus
    /// amounts and sign flags are read from it.
    /// </summary>
    private LevelDB.DayBonusPay m_PlayerDayBonus = new LevelDB.DayBonusPay();

    /// <summary>
    /// Novice intro timer: once it passes m_delayTime seconds, Update hides the intro backgrounds
    /// and shows the Hand pointer.
    /// </summary>
    private bool m_delay;

    private float m_delayTimeGo;

    private float m_delayTime = 6f;

    /// <summary>
    /// Set by OnClickClose on the novice path; after m_delayTime2 seconds Update unregisters and
    /// cancels the alert.
    /// </summary>
    private bool m_delay2;

    private float m_delayTimeGo2;

    private float m_delayTime2 = 6f;

    /// <summary>
    /// Whole seconds until the next day; 0 or less makes Update show string 60025 instead of a
    /// countdown.
    /// </summary>
    private int m_NextPassTime;

    /// <summary>
    /// Holds the fraction of a second so the countdown ticks once per accumulated second whatever
    /// the frame rate.
    /// </summary>
    private float m_PassTime;

    public DayBonusNew4_pre()
    {
    }

    private void Start()
    {
    }

    private void StartAlert()
    {
        m_PlayerDayBonus = m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerDayPayBonus;
        m_NextPassTime = m_PlayerDayBonus.NextDayTime;
        Title.text = m_PlayerDayBonus.Title;
        // Each label and object array is indexed by i, so each must have at least
        // DayBonusData.Count elements.
        for (int i = 0; i < m_PlayerDayBonus.DayBonusData.Count; i++)
        {
            // Shows the entry date as month/day from its ThisMonth and DayLab fields.
            LabDays[i].text = m_PlayerDayBonus.DayBonusData[i].ThisMonth + "/" + m_PlayerDayBonus.DayBonusData[i].DayLab;
            // BagItemType picks how many items fill the regular row: 0 none, 1 coin, 2 coin and
            // diamond, 3 coin plus wild and double, 4 all four. Values and sprite names are read
            // in that order from BagItemListValue and BagItemList.
            switch (m_PlayerDayBonus.DayBonusData[i].BagItemType)
            {
                case 0:
                    // Offsets are added to the current localPosition rather than set absolutely;
                    // the -45 drops the first row when the second row is hidden.
                    CoinDiamObjs[i].transform.localPosition = new Vector3(CoinDiamObjs[i].transform.localPosition.x, CoinDiamObjs[i].transform.localPosition.y - 45f, CoinDiamObjs[i].transform.localPosition.z);
                    WildDoubleObjs[i].SetActive(false);
                    break;
                case 1:
                    // The coin value must parse as an int, or int.Parse throws; "n0" adds group
                    // separators, such as "12500" becoming "12,500" in an English culture.
                    CoinValues[i].text = int.Parse(m_PlayerDayBonus.DayBonusData[i].BagItemListValue[0]).ToString("n0");
                    CoinSprite[i].spriteName = m_PlayerDayBonus.DayBonusData[i].BagItemList[0].ToString();
                    CoinSprite[i].MakePixelPerfect();
                    // A lone coin has no diamond beside it, so it is moved 40 right as well as 45
                    // down.
                    CoinObjs[i].transform.localPosition = new Vector3(CoinObjs[i].transform.localPosition.x + 40f, CoinObjs[i].transform.localPosition.y - 45f, CoinObjs[i].transform.localPosition.z);
                    DiamObjs[i].SetActive(false);
                    WildDoubleObjs[i].SetActive(false);
                    break;
                case 2:
                    CoinValues[i].text = int.Parse(m_PlayerDayBonus.DayBonusData[i].BagItemListValue[0]).ToString("n0");
                    CoinSprite[i].spriteName = m_PlayerDayBonus.DayBonusData[i].BagItemList[0].ToString();
                    CoinSprite[i].MakePixelPerfect();
                    // Values other than coins are shown as the raw string, with no parsing or
                    // formatting.
                    DiamValues[i].text = m_PlayerDayBonus.DayBonusData[i].BagItemListValue[1];
                    DiamSprite[i].spriteName = m_PlayerDayBonus.DayBonusData[i].BagItemList[1].ToString();
                    DiamSprite[i].MakePixelPerfect();
                    CoinDiamObjs[i].transform.localPosition = new Vector3(CoinDiamObjs[i].transform.localPosition.x, CoinDiamObjs[i].transform.localPosition.y - 45f, CoinDiamObjs[i].transform.localPosition.z);
                    WildDoubleObjs[i].SetActive(false);
                    break;
                case 3:
                    CoinValues[i].text = int.Parse(m_PlayerDayBonus.DayBonusData[i].BagItemListValue[0]).ToString("n0");
                    CoinSprite[i].spriteName = m_PlayerDayBonus.DayBonusData[i].BagItemList[0].ToString();
                    CoinSprite[i].MakePixelPerfect();
                    WildValues[i].text = m_PlayerDayBonus.DayBonusData[i].BagItemListValue[1];
                    WildSprite[i].spriteName = m_PlayerDayBonus.DayBonusData[i].BagItemList[1].ToString();
                    WildSprite[i].MakePixelPerfect();
                    DoubleValues[i].text = m_PlayerDayBonus.DayBonusData[i].BagItemListValue[2];
                    DoubleSprite[i].spriteName = m_PlayerDayBonus.DayBonusData[i].BagItemList[2].ToString();
                    DoubleSprite[i].MakePixelPerfect();
                    // Only the x shift applies here, because the wild and double row stays visible
                    // under the coin.
                    CoinObjs[i].transform.localPosition = new Vector3(CoinObjs[i].transform.localPosition.x + 40f, CoinObjs[i].transform.localPosition.y, CoinObjs[i].transform.localPosition.z);
                    DiamObjs[i].SetActive(false);
                    break;
                case 4:
                    CoinValues[i].text = int.Parse(m_PlayerDayBonus.DayBonusData[i].BagItemListValue[0]).ToString("n0");
                    CoinSprite[i].spriteName = m_PlayerDayBonus.DayBonusData[i].BagItemList[0].ToString();
                    CoinSprite[i].MakePixelPerfect();
                    DiamValues[i].text = m_PlayerDayBonus.DayBonusData[i].BagItemListValue[1];
                    DiamSprite[i].spriteName = m_PlayerDayBonus.DayBonusData[i].BagItemList[1].ToString();
                    DiamSprite[i].MakePixelPerfect();
                    WildValues[i].text = m_PlayerDayBonus.DayBonusData[i].BagItemListValue[2];
                    WildSprite[i].spriteName = m_PlayerDayBonus.DayBonusData[i].BagItemList[2].ToString();
                    WildSprite[i].MakePixelPerfect();
                    DoubleValues[i].text = m_PlayerDayBonus.DayBonusData[i].BagItemListValue[3];
                    DoubleSprite[i].spriteName = m_PlayerDayBonus.DayBonusData[i].BagItemList[3].ToString();
                    DoubleSprite[i].MakePixelPerfect();
                    break;
            }
            // VIP row layout, chosen by VipBagItemType with the same five cases and offsets as the
            // regular row.
            switch (m_PlayerDayBonus.DayBonusData[i].VipBagItemType)
            {
                case 0:
                    VipCoinDiamObjs[i].transform.localPosition = new Vector3(VipCoinDiamObjs[i].transform.localPosition.x, VipCoinDiamObjs[i].transform.localPosition.y - 45f, VipCoinDiamObjs[i].transform.localPosition.z);
                    VipWildDoubleObjs[i].SetActive(false);
                    break;
                case 1:
                    VipCoinValues[i].text = int.Parse(m_PlayerDayBonus.DayBonusData[i].VipBagItemListValue[0]).ToString("n0");
                    VipCoinSprite[i].spriteName = m_PlayerDayBonus.DayBonusData[i].VipBagItemList[0].ToString();
                    VipCoinSprite[i].MakePixelPerfect();
                    VipCoinObjs[i].transform.localPosition = new Vector3(VipCoinObjs[i].transform.localPosition.x + 40f, VipCoinObjs[i].transform.localPosition.y - 45f, VipCoinObjs[i].transform.localPosition.z);
                    VipDiamObjs[i].SetActive(false);
                    VipWildDoubleObjs[i].SetActive(false);
                    break;
                case 2:
                    VipCoinValues[i].text = int.Parse(m_PlayerDayBonus.DayBonusData[i].VipBagItemListValue[0]).ToString("n0");
                    VipCoinSprite[i].spriteName = m_PlayerDayBonus.DayBonusData[i].VipBagItemList[0].ToString();
                    VipCoinSprite[i].MakePixelPerfect();
                    VipDiamValues[i].text = m_PlayerDayBonus.DayBonusData[i].VipBagItemListValue[1];
                    VipDiamSprite[i].spriteName = m_PlayerDayBonus.DayBonusData[i].VipBagItemList[1].ToString();
                    VipDiamSprite[i].MakePixelPerfect();
                    VipCoinDiamObjs[i].transform.localPosition = new Vector3(VipCoinDiamObjs[i].transform.localPosition.x, VipCoinDiamObjs[i].transform.localPosition.y - 45f, VipCoinDiamObjs[i].transform.localPosition.z);
                    VipWildDoubleObjs[i].SetActive(false);
                    break;
                case 3:
                    VipCoinValues[i].text = int.Parse(m_PlayerDayBonus.DayBonusData[i].VipBagItemListValue[0]).ToString("n0");
                    VipCoinSprite[i].spriteName = m_PlayerDayBonus.DayBonusData[i].VipBagItemList[0].ToString();
                    VipCoinSprite[i].MakePixelPerfect();
                    VipWildValues[i].text = m_PlayerDayBonus.DayBonusData[i].VipBagItemListValue[1];
                    VipWildSprite[i].spriteName = m_PlayerDayBonus.DayBonusData[i].VipBagItemList[1].ToString();
                    VipWildSprite[i].MakePixelPerfect();
                    VipDoubleValues[i].text = m_PlayerDayBonus.DayBonusData[i].VipBagItemListValue[2];
                    VipDoubleSprite[i].spriteName = m_PlayerDayBonus.DayBonusData[i].VipBagItemList[2].ToString();
                    VipDoubleSprite[i].MakePixelPerfect();
                    VipCoinObjs[i].transform.localPosition = new Vector3(VipCoinObjs[i].transform.localPosition.x + 40f, VipCoinObjs[i].transform.localPosition.y, VipCoinObjs[i].transform.localPosition.z);
                    VipDiamObjs[i].SetActive(false);
                    break;
                case 4:
                    VipCoinValues[i].text = int.Parse(m_PlayerDayBonus.DayBonusData[i].VipBagItemListValue[0]).ToString("n0");
                    VipCoinSprite[i].spriteName = m_PlayerDayBonus.DayBonusData[i].VipBagItemList[0].ToString();
                    VipCoinSprite[i].MakePixelPerfect();
                    VipDiamValues[i].text = m_PlayerDayBonus.DayBonusData[i].VipBagItemListValue[1];
                    VipDiamSprite[i].spriteName = m_PlayerDayBonus.DayBonusData[i].VipBagItemList[1].ToString();
                    VipDiamSprite[i].MakePixelPerfect();
                    VipWildValues[i].text = m_PlayerDayBonus.DayBonusData[i].VipBagItemListValue[2];
                    VipWildSprite[i].spriteName = m_PlayerDayBonus.DayBonusData[i].VipBagItemList[2].ToString();
                    VipWildSprite[i].MakePixelPerfect();
                    VipDoubleValues[i].text = m_PlayerDayBonus.DayBonusData[i].VipBagItemListValue[3];
                    VipDoubleSprite[i].spriteName = m_PlayerDayBonus.DayBonusData[i].VipBagItemList[3].ToString();
                    VipDoubleSprite[i].MakePixelPerfect();
                    break;
            }
        }
        // InitLab and CheckToday read the data loaded above, so they must run after the assignment
        // at the top.
        InitLab();
        CheckToday();
        // The novice tip appears only while the fourth tip is unfinished and today's regular bonus
        // can be collected; it starts the 6-second intro timer.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_IfNoviceTipsFourth == 0 && m_PlayerDayBonus.DayBonussign)
        {
            NoviceObj.SetActive(true);
            m_delay = true;
        }
        // The flag is set before the tracking call, so this tutorial step is reported once per
        // player.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0 && m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_8 == 0)
        {
            m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_8 = 1;
            m_ControlMgr.m_PhoneHelper.GetEventTrack("8_DailyBonus", "TutorialStepNew", "TutorialNew", 1L);
        }
    }

    /// <summary>
    /// Reads entries 0 and 1 only, so DayBonusData needs at least two entries; an uncollected
    /// reward gets the "error" sprite on its marker.
    /// </summary>
    private void InitLab()
    {
        if (!m_PlayerDayBonus.DayBonusData[0].IfCollectYes)
        {
            CollectedSprite.spriteName = NotCollect;
        }
        if (!m_PlayerDayBonus.DayBonusData[0].IfVipYes)
        {
            VipCollectedSprite.spriteName = NotCollect;
        }
        if (!m_PlayerDayBonus.DayBonusData[1].IfCollectYes)
        {
            CollectedSprite2.spriteName = NotCollect;
        }
        if (!m_PlayerDayBonus.DayBonusData[1].IfVipYes)
        {
            VipCollectedSprite2.spriteName = NotCollect;
        }
    }

    private void Update()
    {
        // This block runs before any data is loaded too, so the labels show string 60025 while the
        // wait panel is up.
        if (m_NextPassTime > 0)
        {
            m_PassTime += Time.deltaTime;
            if (m_PassTime >= 1f)
            {
                m_PassTime -= 1f;
                // Labels refresh only while the count stays positive; once it reaches 0 the next
                // frame takes the else branch.
                m_NextPassTime--;
                if (m_NextPassTime > 0)
                {
                    // TimeSpan.Hours drops whole days. For example, 3725 seconds shows 01:02:05 in
                    // the first labels and 25:02:05 in the second.
                    TimeSpan timeSpan = new TimeSpan(0, 0, m_NextPassTime);
                    DayLeftVipLab1.text = string.Format("{0:00}:{1:00}:{2:00}", new object[] { timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds });
                    DayLeftLab1.text = string.Format("{0:00}:{1:00}:{2:00}", new object[] { timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds });
                    // The second row counts to the day after, so 24 is added to the hours.
                    DayLeftVipLab2.text = string.Format("{0:00}:{1:00}:{2:00}", new object[] { timeSpan.Hours + 24, timeSpan.Minutes, timeSpan.Seconds });
                    DayLeftLab2.text = string.Format("{0:00}:{1:00}:{2:00}", new object[] { timeSpan.Hours + 24, timeSpan.Minutes, timeSpan.Seconds });
                }
            }
        }
        else
        {
            DayLeftVipLab1.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(60025), new object[0]);
            DayLeftLab1.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(60025), new object[0]);
            DayLeftVipLab2.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(60025), new object[0]);
            DayLeftLab2.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(60025), new object[0]);
        }
        // Intro step of the novice tip: after 6 seconds it swaps the dimmed intro for the pointing
        // hand.
        if (m_delay)
        {
            m_delayTimeGo += Time.deltaTime;
            if (m_delayTimeGo > m_delayTime)
            {
                m_delayTimeGo = 0f;
                m_delay = false;
                NoviceBG.SetActive(false);
                NoviceBG2.SetActive(false);
                NoviceLab1.SetActive(false);
                Hand.SetActive(true);
            }
        }
        // Final novice step, started by OnClickClose: the alert stays registered until this
        // 6-second wait ends, then returns Cancel.
        if (!m_delay2)
        {
            return;
        }
        m_delayTimeGo2 += Time.deltaTime;
        if (m_delayTimeGo2 <= m_delayTime2)
        {
            return;
        }
        m_delayTimeGo2 = 0f;
        m_delay2 = false;
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty, string.Empty);
    }

    /// <summary>
    /// Both events are registered before any build, so the CheckDayBonus reply to the data request
    /// can be received. Any Parameter other than "0" or "1" builds nothing.
    /// </summary>
    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        RegisterEventHandle(EM_GAMEEVENT.CheckDayBonus, this);
        if (Parameter == "1")
        {
            StartAlert();
        }
        else if (Parameter == "0")
        {
            WaitObj.SetActive(true);
            AlertObj.SetActive(false);
            m_IfAlertWait = true;
            m_ControlMgr.m_DBMgr.m_LvDB.F_GetUserDayBonusNew2();
        }
    }

    public void F_ClosedAlert()
    {
        safeUseDB();
        OnClickClose();
    }

    /// <summary>
    /// Esc always closes. CheckDayBonus first completes a pending load, and after that Parameter1
    /// picks the action: "0" or "1" credit the bonus, "2" closes, and other values do nothing.
    /// </summary>
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickClose();
            return;
        }
        if (EventId != EM_GAMEEVENT.CheckDayBonus)
        {
            return;
        }
        // The first reply after a wait only builds and shows the view and credits nothing.
        if (m_IfAlertWait)
        {
            m_IfAlertWait = false;
            StartAlert();
            WaitObj.SetActive(false);
            AlertObj.SetActive(true);
            return;
        }
        if (Parameter1 == "0")
        {
            // Only a positive Bonus is credited; with zero or less, only the buttons are
            // refreshed.
            if (m_PlayerDayBonus.Bonus > 0L)
            {
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, m_PlayerDayBonus.Bonus.ToString(), "true");
                // The "0" reply credits through F_ChangePlayerPointOnly, while the "1" reply below
                // uses F_ChangePlayerPoint and also sends a PropCoinDiamEff "3" event.
                m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(m_PlayerDayBonus.Bonus);
            }
            // The click handlers cleared the sign flags before the request, so CheckToday now
            // leaves the collected button gray.
            CheckButton();
            return;
        }
        if (Parameter1 == "1")
        {
            if (m_PlayerDayBonus.Bonus > 0L)
            {
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, m_PlayerDayBonus.Bonus.ToString(), "true");
                m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPoint(m_PlayerDayBonus.Bonus);
            }
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PropCoinDiamEff, "3");
            CheckButton();
            return;
        }
        if (!(Parameter1 == "2"))
        {
            return;
        }
        OnClickClose();
    }

    /// <summary>
    /// On the first close while the novice tip shows, this marks the tip done, shows its closing
    /// label, hides the alert and defers the cancel to Update. Otherwise it unregisters and returns
    /// Cancel at once.
    /// </summary>
    private void OnClickClose()
    {
        if (NoviceObj.activeSelf && m_ControlMgr.m_DBMgr.m_SettingDB.V_IfNoviceTipsFourth == 0)
        {
            m_ControlMgr.m_DBMgr.m_SettingDB.V_IfNoviceTipsFourth = 1;
            NoviceBG.SetActive(true);
            NoviceLab2.SetActive(true);
            Hand.SetActive(false);
            AlertObj.SetActive(false);
            m_delay2 = true;
        }
        else
        {
            UnregisterObjEvent(this);
            m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty, string.Empty);
        }
    }

    /// <summary>
    /// Redraws both collect buttons from the sign flags. The regular button is active only while
    /// DayBonussign holds; otherwise it is gray with string 60053.
    /// </summary>
    private void CheckToday()
    {
        if (m_PlayerDayBonus.DayBonussign)
        {
            LeftCoin.enabled = true;
            LeftCoinSprite.spriteName = CoinSpriteName;
            DayLeftLab.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(60025), new object[0]);
        }
        else
        {
            LeftCoin.enabled = false;
            LeftCoinSprite.spriteName = CoinSpriteNameNot;
            DayLeftLab.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(60053), new object[0]);
        }
        // VIP checks go in order: a collectable VIP reward enables the button first, before any
        // lock or VIP level check.
        if (m_PlayerDayBonus.DayBonusVipsign)
        {
            LeftVip.enabled = true;
            LeftVipSprite.spriteName = VipSprite;
            DayLeftVipLab.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(60025), new object[0]);
            return;
        }
        // When F_CtrlsInfo(3) is false the button stays clickable with string 10250, so a click
        // leads to the lock panel in OnClickCollectVip.
        if (!m_ControlMgr.m_DBMgr.m_LvDB.F_CtrlsInfo(3))
        {
            LeftVip.enabled = true;
            LeftVipSprite.spriteName = VipSprite;
            DayLeftVipLab.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10250), new object[0]);
            return;
        }
        // Any VIP level other than -1 with no VIP sign means nothing to collect, so the button is
        // grayed.
        if (m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv != -1)
        {
            LeftVip.enabled = false;
            LeftVipSprite.spriteName = VipSpriteNot;
            DayLeftVipLab.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(60053), new object[0]);
            return;
        }
        // Level -1 keeps the button active so a click opens the VIP info alert.
        LeftVip.enabled = true;
        LeftVipSprite.spriteName = VipSprite;
        DayLeftVipLab.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10250), new object[0]);
    }

    /// <summary>
    /// Disables both colliders as soon as a request is sent, so no further collect can be clicked
    /// before the reply.
    /// </summary>
    private void CloseBtn()
    {
        LeftCoin.enabled = false;
        LeftCoinSprite.spriteName = CoinSpriteNameNot;
        LeftVip.enabled = false;
        LeftVipSprite.spriteName = VipSpriteNot;
    }

    private void OnClickCollectCoin()
    {
        if (Hand.activeSelf)
        {
            Hand.SetActive(false);
        }
        // Cleared locally before the request, so the CheckToday run by the reply leaves this
        // button gray.
        m_PlayerDayBonus.DayBonussign = false;
        CloseBtn();
        m_ControlMgr.m_DBMgr.m_LvDB.F_GetUserDayBonusNew(true, 1);
    }

    private void OnClickCollectVip()
    {
        // Same order as CheckToday: a failed F_CtrlsInfo(3) shows the lock panel with the needed
        // level and the player's V_Level, and hides the alert until OnclickVipLock.
        if (!m_ControlMgr.m_DBMgr.m_LvDB.F_CtrlsInfo(3))
        {
            NotVipLab1.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10263), m_ControlMgr.m_DBMgr.m_LvDB.F_CtrlsLevelInfo(3).ToString());
            NotVipLab2.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10264), m_ControlMgr.m_DBMgr.m_LvDB.V_Level.ToString());
            AlertObj.SetActive(false);
            NotVipObj.SetActive(true);
            return;
        }
        // Only here is a VIP collect sent; it goes through the same disable-and-request steps as
        // the regular collect, with type 2.
        if (m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv != -1)
        {
            m_PlayerDayBonus.DayBonusVipsign = false;
            CloseBtn();
            m_ControlMgr.m_DBMgr.m_LvDB.F_GetUserDayBonusNew(true, 2);
            return;
        }
        // With VIP level -1 this alert closes first, then the VIP info alert is opened.
        OnClickClose();
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.VipShowInfo, string.Empty, null, string.Empty, true);
    }

    /// <summary>
    /// Undoes the panel swap made by the lock branch of OnClickCollectVip.
    /// </summary>
    private void OnclickVipLock()
    {
        AlertObj.SetActive(true);
        NotVipObj.SetActive(false);
    }

    /// <summary>
    /// Shows the close control, which is revealed only after a collect reply, then redraws both
    /// buttons.
    /// </summary>
    private void CheckButton()
    {
        CloseObj.SetActive(true);
        CheckToday();
    }
}
