/*
 * A Unity UI component for a timed collect button. Start registers it for the collect events, and
 * HandleEventMsg uses them to set the bonus mode and the flags that enable ticking. Once info has
 * arrived, Update adds one second per second to the pay record's elapsed time and calls
 * ShowDayImg. ShowDayImg updates the countdown and calls CheckCanGetInfo or CheckCanGetInfoEnd,
 * which turn elapsed time and interval into earned parts, labels, progress and five segment
 * objects. OnClick then opens the shop, opens the day bonus alert, or calls F_GetUserCollect2, and
 * the flags m_IfCollect, m_notBtn and m_CollectServer decide which.
 */
using System;
using UnityEngine;

public class CollectBox_pre : ViewBase, EventHandler
{

    public GameObject CollectBet;
    public UILabel CollectBetLab;

    public GameObject TimeObjs1;
    public GameObject TimeObjs2;

    //三个状态的图片
    public UISprite Collect;

    public GameObject[] TimeObjs;
    public GameObject TimeObjsEff;

    //还需要等多久
    public UILabel ContionNum;
    public UILabel ContionNum2;
    public UILabel ContionNumNew;
    public UILabel BuyMegaSpinNum;
    public UILabel BuyMegaSpinPrice;

    //金币音效
    public AudioClip GetCollectAudioClip;

    /// <summary>
    /// Countdown text as hh:mm:ss, built in ShowDayImg and inserted into string 10033.
    /// </summary>
    string m_CoolStr = string.Empty;

    /// <summary>
    /// True once at least one part is earned; while false, OnClick opens the shop instead of
    /// collecting.
    /// </summary>
    private bool m_IfCollect = false;//能否领取

    public BoxCollider GetBonus;

    public NoviceTipsScence_pre NoviceTipsScr;
    /// <summary>
    /// Set when a click showed the novice collect tip, so later events and CloseDayBonus call
    /// OnClickCollectOKDelay only after that.
    /// </summary>
    bool m_ifNoviceTipsScr = false;

    /// <summary>
    /// Sprite names swapped onto Collect for the collectable and not-collectable looks.
    /// </summary>
    string m_Collect = "collect";

    string m_NotCollect = "NotCollect";
    //开始获取信息
    void Start()
    {
        // Events arrive in HandleEventMsg; until CollectOk or CollectOk2 sets m_IsRecvInfo, Update
        // does not tick.
        RegisterEventHandle(EM_GAMEEVENT.CollectOk, this);
        RegisterEventHandle(EM_GAMEEVENT.CollectNotOk, this);
        RegisterEventHandle(EM_GAMEEVENT.CollectOk2, this);
        RegisterEventHandle(EM_GAMEEVENT.CollectNotOk2, this);
        RegisterEventHandle(EM_GAMEEVENT.CheckDayBonus, this);

        // Cached pay record whose elapsed seconds Update advances and whose interval and cool time
        // drive every part calculation.
        m_PayInfo = m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerPay;
    }

    /// <summary>
    /// Dismisses the novice tip through OnClickCollectBonus when nothing is collectable, or when
    /// something is collectable and progress is at least 0.8.
    /// </summary>
    public void F_NoviceError()
    {
        //如果还未领取奖励
        if (!m_IfCollect)
        {
            NoviceTipsScr.OnClickCollectBonus();
        }
        else
        {
            if (m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerPay.m_Progress >= 0.8)//如果已领取,满了,要消下消息
            {
                NoviceTipsScr.OnClickCollectBonus();
            }
        }
    }
    private LevelDB.PlayerPay m_PayInfo;
    //现在还可以领取到的金币，领取之后，会走这个情况
    private int m_CanGetGold;
    /// <summary>
    /// One part's pay, shown through string 10285 while no part has been earned yet.
    /// </summary>
    private int m_NextGetGold;
    /// <summary>
    /// Seconds left until the next part. It is recomputed as interval minus elapsed remainder, e.g.
    /// interval 600 and 1450 seconds elapsed give 600 - 250 = 350.
    /// </summary>
    private int m_NextPassTime;

    //已领取部分,获取部分,全部部分
    private int m_GetPart;
    private int m_AllPart;
    /// <summary>
    /// Frame-time accumulator in fractional seconds; Update turns each full second of it into one
    /// tick.
    /// </summary>
    private float m_PassTime;

    /// <summary>
    /// Progress from 0 to 1 that decides how many of the five TimeObjs are lit, one more per 0.2.
    /// </summary>
    private float m_TimeSlider = 0f;

    private bool m_IsRecvInfo = false;

    /// <summary>
    /// Set while a click is waiting on an alert or a collect request, which stops the per-second
    /// redraw.
    /// </summary>
    bool m_notBtn = false;

    void Update()
    {
        //如果信息已收到
        if (m_IsRecvInfo && m_PayInfo != null)
        {
            m_PassTime += Time.deltaTime;
            //隔1秒算一次时间 
            if (m_PassTime >= 1)
            {
                // Subtracting 1 instead of zeroing keeps the leftover fraction. A 1.3 s frame adds
                // one second and carries 0.3, so long frames are caught up one second per frame.
                m_PassTime--;
                m_PayInfo.m_PassTime += 1;
                if (!m_notBtn)
                {
                    ShowDayImg(true);
                }
            }
        }

        if (!m_notBtn)
        {
            ShowCanCollectAnim();
        }
    }

    /// <summary>
    /// Every collect event first shows or hides the bet label from IfBet. For CollectOk and
    /// CollectOk2, Parameter1 "1" or "2" sets m_IfEngBonus, which routes ShowDayImg to
    /// CheckCanGetInfoEnd, "0" clears it, and any other value leaves it.
    /// </summary>
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        switch (EventId)
        {
            case EM_GAMEEVENT.CollectOk:
                {
                    if (m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerPay.IfBet != 0)
                    {
                        CollectBet.gameObject.SetActive(true);
                        CollectBetLab.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10143), m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerPay.IfBet.ToString());
                    }
                    else
                    {
                        CollectBet.gameObject.SetActive(false);
                    }
                    if (Parameter1 == "1" || Parameter1 == "2")
                    {

                        m_PassTime = 0;
                        m_IfEngBonus = true;

                        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_IfNoviceTipsThird == 0)
                        {
                            NoviceTipsScr.OnClickCollectNot();
                        }
                    }
                    else if (Parameter1 == "0")
                    {
                        m_IfEngBonus = false;
                    }

                    if (m_ControlMgr.m_DBMgr.m_SettingDB.V_IfNoviceTipsThird == 0 && m_ifNoviceTipsScr)
                    {
                        NoviceTipsScr.OnClickCollectOKDelay();
                    }

                    // Starts ticking in Update and redraws at once instead of waiting for the
                    // first full second.
                    m_IsRecvInfo = true;

                    ShowDayImg(false);
                    m_notBtn = false;
                }
                break;
            case EM_GAMEEVENT.CollectOk2:
                {
                    // Restarts the countdown at a full interval, clears the accumulator and
                    // re-enables the collider that OnClick disabled.
                    m_NextPassTime = m_PayInfo.m_PayInterval;
                    m_PassTime = 0;
                    GetBonus.enabled = true;
                    if (m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerPay.IfBet != 0)
                    {
                        CollectBet.gameObject.SetActive(true);
                        CollectBetLab.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10143), m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerPay.IfBet.ToString());
                    }
                    else
                    {
                        CollectBet.gameObject.SetActive(false);
                    }
                    if (Parameter1 == "1" || Parameter1 == "2")
                    {
                        m_IfEngBonus = true;

                        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_IfNoviceTipsThird == 0)
                        {
                            NoviceTipsScr.OnClickCollectNot();
                        }
                    }
                    else if (Parameter1 == "0")
                    {
                        //先领取
                        if (m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerPay.m_GetPay > 0)
                        {
                            Debuger.Log("OnlyAddCoinAdmin4");
                            m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerPay.m_GetPay);
                            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerPay.m_GetPay.ToString(), "false");
                            GetCollectPayAudio();
                            CreatEff();
                        }
                        m_IfEngBonus = false;
                    }

                    if (m_ControlMgr.m_DBMgr.m_SettingDB.V_IfNoviceTipsThird == 0 && m_ifNoviceTipsScr)
                    {
                        NoviceTipsScr.OnClickCollectOKDelay();
                    }

                    m_IsRecvInfo = true;

                    ShowDayImg(false);
                    m_notBtn = false;
                    // Clears the request lock set in OnClick, so the next click is handled
                    // normally again.
                    m_CollectServer = false;
                }
                break;
            case EM_GAMEEVENT.CheckDayBonus:
                break;
            case EM_GAMEEVENT.CollectNotOk:
                {
                    if (m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerPay.IfBet != 0)
                    {
                        CollectBet.gameObject.SetActive(true);
                        CollectBetLab.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10143), m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerPay.IfBet.ToString());
                    }
                    else
                    {
                        CollectBet.gameObject.SetActive(false);
                    }

                    if (m_ControlMgr.m_DBMgr.m_SettingDB.V_IfNoviceTipsThird == 0)
                    {
                        NoviceTipsScr.OnClickCollectNot();
                    }
                    m_notBtn = false;

                    GetBonus.enabled = true;
                }
                break;
            case EM_GAMEEVENT.CollectNotOk2:
                {
                    if (m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerPay.IfBet != 0)
                    {
                        CollectBet.gameObject.SetActive(true);
                        CollectBetLab.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10143), m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerPay.IfBet.ToString());
                    }
                    else
                    {
                        CollectBet.gameObject.SetActive(false);
                    }
                    if (m_ControlMgr.m_DBMgr.m_SettingDB.V_IfNoviceTipsThird == 0)
                    {
                        NoviceTipsScr.OnClickCollectNot();
                    }

                    GetBonus.enabled = true;
                    m_notBtn = false;

                    m_CollectServer = false;

                    // Restores the collectable look directly, without a redraw, and shows the
                    // highlight effect.
                    m_IfCollect = true;
                    if (!EffObj.activeSelf)
                    {
                        EffObj.SetActive(true);
                    }
                    Collect.spriteName = m_Collect;
                }
                break;
        }
    }

    /// <summary>
    /// EffPre is the prefab spawned by CreatEff; EffObj is the highlight toggled with the
    /// collectable state.
    /// </summary>
    public GameObject EffPre;
    public GameObject EffObj;
    private bool m_IfEngBonus;
    /// <summary>
    /// Set when OnClick calls F_GetUserCollect2; while it is true, clicks go to the shop.
    /// </summary>
    private bool m_CollectServer;
    void AlphaEnd()
    {
    }
    void CreatEff()
    {
        // Spawns the coin effect under this object's parent at a fixed local position, so it does
        // not move with the button.
        GameObject tmpObj = (GameObject)Instantiate(EffPre);
        tmpObj.name = "CoinsEff";
        tmpObj.transform.parent = transform.parent;
        tmpObj.transform.localScale = new Vector3(1, 1, 1);
        tmpObj.transform.localPosition = new Vector3(-70f, 300f, -1f);
    }
    void OnClick()
    {
        // Not collectable, or a collect request still pending: open the shop and return before the
        // bonus tracking event.
        if (!m_IfCollect || m_CollectServer)
        {
            //己领取&&该天未过完，则弹出买mega店
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShopNew2, "0", null);

            m_ControlMgr.m_PhoneHelper.GetEventTrack("click_shop", "CLICK", "UI", 1);

            return;
        }

        // Before any info arrives, a click only sends the tracking event below.
        if (m_IsRecvInfo)
        {
            //info已收到
            //这个判断是判断奖金是否全收集
            if (m_IfEngBonus && m_GetPart < m_AllPart)
            {
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShopNew2, "0", null);
            }
            else if (m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerPay.m_Progress == 1f || ((m_GetPart >= m_AllPart ? m_AllPart : m_GetPart) * 0.2f + m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerPay.m_Progress) >= 1f)
            {
                //满了,要消下消息
                if (EffObj.activeSelf)
                {
                    EffObj.SetActive(false);
                }
                GetBonus.enabled = false;
                m_IfCollect = false;
                Collect.spriteName = m_NotCollect;
                m_notBtn = true;
                // Passes this object and "CloseDayBonus" with the alert, naming the method to run
                // when the alert closes.
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.DayBonusNew, string.Empty, gameObject, "CloseDayBonus");

                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_IfNoviceTipsThird == 0)
                {
                    NoviceTipsScr.OnClickCollect();
                    m_ifNoviceTipsScr = true;
                }
            }
            else
            {
                if (EffObj.activeSelf)
                {
                    EffObj.SetActive(false);
                }
                GetBonus.enabled = false;
                m_IfCollect = false;
                Collect.spriteName = m_NotCollect;
                //check引导
                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_IfNoviceTipsThird == 0)
                {
                    NoviceTipsScr.OnClickCollect();
                    m_ifNoviceTipsScr = true;
                }

                m_notBtn = true;
                m_CollectServer = true;

                // Not full: lock the button through m_CollectServer and m_notBtn until a
                // CollectOk2 or CollectNotOk2 event clears both.
                m_ControlMgr.m_DBMgr.m_LvDB.F_GetUserCollect2(1);

            }

        }

        // Reached by every click that did not open the shop through the early return.
        m_ControlMgr.m_PhoneHelper.GetEventTrack("click_bonus", "CLICK", "UI", 1);
    }

    /// <summary>
    /// Cancel resumes ticking and redraws. Any other result marks the box collectable, and changes
    /// the sprite only outside bonus mode.
    /// </summary>
    void CloseDayBonus()
    {
        //check引导
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_IfNoviceTipsThird == 0 && m_ifNoviceTipsScr)
        {
            NoviceTipsScr.OnClickCollectOKDelay();
        }


        GetBonus.enabled = true;
        if (m_ControlMgr.m_AlertMgr.V_getLastAlertRetVal == EM_AlertRetVal.Cancel)
        {
            m_IsRecvInfo = true;

            ShowDayImg(false);
            m_notBtn = false;
        }
        else
        {
            m_IfCollect = true;
            if (!m_IfEngBonus)
            {
                Collect.spriteName = m_Collect;
            }
            m_notBtn = false;
        }
    }

    /// <summary>
    /// Runs once a second from Update and once right after events. It decrements the countdown
    /// before the Check methods recompute it, so the shown value and the recomputed one stay in
    /// step.
    /// </summary>
    void ShowDayImg(bool ifEngBonus = false)
    {
        //先更新还剩的倒计时时间
        if (m_NextPassTime > 0)
        {
            m_NextPassTime--;
            TimeSpan m_SubTime = new TimeSpan(0, 0, m_NextPassTime);
            m_CoolStr = string.Format("{0:00}:{1:00}:{2:00}", m_SubTime.Hours, m_SubTime.Minutes, m_SubTime.Seconds);
        }
        if (m_IfEngBonus)
        {
            CheckCanGetInfoEnd();
        }
        else
        {
            CheckCanGetInfo();
        }


        // No earned part means nothing to collect: highlight off and not-collectable sprite.
        if (m_GetPart == 0)
        {
            if (EffObj.activeSelf)
            {
                EffObj.SetActive(false);
            }
            m_IfCollect = false;
            Collect.spriteName = m_NotCollect;
        }
        else
        {
            m_IfCollect = true;

            if (!EffObj.activeSelf)
            {
                EffObj.SetActive(true);
            }
            Collect.spriteName = m_Collect;
        }


        // Segments change only when exactly five objects are assigned. The slider lights one more
        // per 0.2 step, e.g. 0.6 lights the first three, and the extra effect shows only at 1 or
        // above.
        if (TimeObjs.Length == 5)
        {

            if (m_TimeSlider < 0.2f)
            {
                TimeObjs[0].SetActive(false);
                TimeObjs[1].SetActive(false);
                TimeObjs[2].SetActive(false);
                TimeObjs[3].SetActive(false);
                TimeObjs[4].SetActive(false);
                TimeObjsEff.SetActive(false);
            }
            else if (m_TimeSlider >= 0.2f && m_TimeSlider < 0.4f)
            {
                TimeObjs[0].SetActive(true);
                TimeObjs[1].SetActive(false);
                TimeObjs[2].SetActive(false);
                TimeObjs[3].SetActive(false);
                TimeObjs[4].SetActive(false);
                TimeObjsEff.SetActive(false);
            }
            else if (m_TimeSlider >= 0.4f && m_TimeSlider < 0.6f)
            {
                TimeObjs[0].SetActive(true);
                TimeObjs[1].SetActive(true);
                TimeObjs[2].SetActive(false);
                TimeObjs[3].SetActive(false);
                TimeObjs[4].SetActive(false);
                TimeObjsEff.SetActive(false);
            }
            else if (m_TimeSlider >= 0.6f && m_TimeSlider < 0.8f)
            {
                TimeObjs[0].SetActive(true);
                TimeObjs[1].SetActive(true);
                TimeObjs[2].SetActive(true);
                TimeObjs[3].SetActive(false);
                TimeObjs[4].SetActive(false);
                TimeObjsEff.SetActive(false);
            }
            else if (m_TimeSlider >= 0.8f && m_TimeSlider < 1f)
            {
                TimeObjs[0].SetActive(true);
                TimeObjs[1].SetActive(true);
                TimeObjs[2].SetActive(true);
                TimeObjs[3].SetActive(true);
                TimeObjs[4].SetActive(false);
                TimeObjsEff.SetActive(false);
            }
            else if (m_TimeSlider >= 1f)
            {
                TimeObjs[0].SetActive(true);
                TimeObjs[1].SetActive(true);
                TimeObjs[2].SetActive(true);
                TimeObjs[3].SetActive(true);
                TimeObjs[4].SetActive(true);
                TimeObjsEff.SetActive(true);
            }

        }
    }

    /// <summary>
    /// Bonus-mode display: it always resets stored progress and the slider to 0, so every segment
    /// turns off. It shows COLLECT once all parts are earned and otherwise shows the countdown and
    /// one part's pay.
    /// </summary>
    void CheckCanGetInfoEnd()
    {
        TimeObjs1.SetActive(true);
        TimeObjs2.SetActive(false);

        ContionNum.enabled = true;
        ContionNum2.enabled = true;
        ContionNumNew.enabled = true;
        // Integer division: m_PayInterval must be non-zero, or these lines throw.
        m_GetPart = m_PayInfo.m_PassTime / m_PayInfo.m_PayInterval;
        m_AllPart = m_PayInfo.m_coolPayTime / m_PayInfo.m_PayInterval;

        if (m_GetPart >= m_AllPart)
        {
            if (!EffObj.activeSelf)
            {
                EffObj.SetActive(true);
            }

            ContionNum.enabled = false;
            ContionNum2.enabled = false;
            if (m_CanGetGold != 0)
            {
                ContionNumNew.text = "COLLECT";
            }
            else
            {
                ContionNumNew.text = "COLLECT";
            }
            m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerPay.m_Progress = 0;
            m_NextPassTime = m_PayInfo.m_PayInterval - m_PayInfo.m_PassTime % m_PayInfo.m_PayInterval;

            m_TimeSlider = 0;
        }
        else
        {
            ContionNum.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10033), m_CoolStr);
            // One part's pay, truncated to int and formatted with "n0" group separators.
            ContionNum2.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10285), ((int)m_PayInfo.m_PartPay).ToString("n0"));
            ContionNumNew.enabled = false;
            m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerPay.m_Progress = 0;
            m_NextPassTime = m_PayInfo.m_PayInterval - m_PayInfo.m_PassTime % m_PayInfo.m_PayInterval;

            m_TimeSlider = 0;
        }
    }

    //验证是否能收集到奖金
    //主要依靠服务器给出的数值和当前经过的时间的时间戳进行计算
    void CheckCanGetInfo()
    {
        ContionNum.enabled = true;
        ContionNum2.enabled = true;
        ContionNumNew.enabled = true;
        BuyMegaSpinNum.enabled = false;
        BuyMegaSpinPrice.enabled = false;
        //计算已经过的THONG count
        m_GetPart = m_PayInfo.m_PassTime / m_PayInfo.m_PayInterval;
        m_AllPart = m_PayInfo.m_coolPayTime / m_PayInfo.m_PayInterval;
        // The same fullness test as OnClick, so the display and the click agree on when the day
        // bonus is due.
        if (m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerPay.m_Progress == 1f || ((m_GetPart >= m_AllPart ? m_AllPart : m_GetPart) * 0.2f + m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerPay.m_Progress) >= 1f)
        {
            TimeObjs1.SetActive(false);
            TimeObjs2.SetActive(true);

            //满了
            m_CanGetGold = (int)(m_AllPart * m_PayInfo.m_PartPay);


            ContionNum.enabled = false;


            TimeObjs[0].SetActive(true);
            TimeObjs[1].SetActive(true);
            TimeObjs[2].SetActive(true);
            TimeObjs[3].SetActive(true);
            TimeObjs[4].SetActive(true);
            TimeObjsEff.SetActive(true);

            // Pins stored progress at 1, so later ticks take this branch directly.
            m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerPay.m_Progress = 1;


        }
        else if (m_GetPart >= m_AllPart)//领取的THONG大于可以领取的THONG
        {
            if (!EffObj.activeSelf)
            {
                EffObj.SetActive(true);
            }
            //可领取
            m_CanGetGold = (int)(m_AllPart * m_PayInfo.m_PartPay);

            ContionNum.enabled = false;
            ContionNum2.enabled = false;
            ContionNumNew.text = "COLLECT";
        }
        else
        {
            m_CanGetGold = (int)(m_GetPart * m_PayInfo.m_PartPay);
            m_NextGetGold = (int)m_PayInfo.m_PartPay;

            // At 0.8 or above, the countdown shows with string 10134 and no COLLECT.
            if (m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerPay.m_Progress >= 0.8f)//已领取部分足够
            {
                ContionNum.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10033), m_CoolStr);
                ContionNum2.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10134));
                ContionNumNew.enabled = false;
            }
            else
            {
                // Zero parts: show the countdown and the pay of the next part. Otherwise show
                // COLLECT.
                if (m_GetPart == 0)//还没获取到部分
                {
                    ContionNum.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10033), m_CoolStr);
                    ContionNum2.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10285), m_NextGetGold.ToString("n0"));

                    ContionNumNew.enabled = false;
                }
                else
                {
                    ContionNum.enabled = false;
                    ContionNum2.enabled = false;
                    ContionNumNew.text = "COLLECT";
                }
            }



        }

        // Recomputed on every call, e.g. interval 600 and 1451 seconds elapsed give 600 - 251 =
        // 349.
        m_NextPassTime = m_PayInfo.m_PayInterval - m_PayInfo.m_PassTime % m_PayInfo.m_PayInterval;

        // Segments follow the stored progress, not the count of earned parts.
        m_TimeSlider = m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerPay.m_Progress;
    }

    void GetCollectPayAudio()
    {
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(GetCollectAudioClip, false);
    }

    void ShowCanCollectAnim()
    {
    }

}
