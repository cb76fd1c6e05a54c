/*
 * Shows progressive jackpot values on one of two panels and rolls each number toward a new target
 * after every slot result. LabelInit picks the panel from AllJackPotPanelType, stores the mission
 * and fills the labels, and it has to run before Start because Start already reads the stored
 * mission. Start registers for slotsResultOk and slotsInfoChange. On a result, EndResultReward
 * calls the MethodChange methods, which each set a target and a per-second speed. Update then
 * moves each shown value every frame and snaps it to its target after changeNumSpeed seconds.
 * Separately, the click handlers open one bet entry at a time, and Update closes it again after
 * four seconds.
 */
using UnityEngine;
/// <summary>
/// 功能:jackpot
/// </summary>
public class AllJackPot_pre : ViewBase, AlertHandler, EventHandler
{
    //bet数
    public UILabel[] BetLab;
    /// <summary>
    /// BetLab and BgSprite are indexed in step with AllJackPotBet and serve the five-value panel;
    /// BetObj[0] to BetObj[4] are the objects that OnClickMini through OnClickGrand2 show.
    /// </summary>
    public GameObject[] BetObj;
    public BoxCollider[] BetBox;
    public UISprite[] BgSprite;

    public GameObject JaPot1;

    public GameObject JaPot2;

    /// <summary>
    /// Labels for the five-value panel (JaPot2); megaValue21 and megaValue22 show AllJackPot[3] and
    /// AllJackPot[4].
    /// </summary>
    public UILabel minorValue2;
    public UILabel majorValue2;
    public UILabel megaValue2;

    //3个真正的
    public UILabel megaValue21;
    public UILabel megaValue22;

    /// <summary>
    /// Five-value panel state, kept as double so fractional per-frame steps add up: minor_f2,
    /// major_f2, mega_f2, mega_f21 and mega_f22 hold the targets read on each result, while min_f2,
    /// maj_f2, me_f2, me_f21 and me_f22 hold what is on screen.
    /// </summary>
    private double minor_f2;
    private double min_f2;
    private double major_f2;
    private double maj_f2;
    private double mega_f2;
    //3个真正的
    private double mega_f21;
    private double mega_f22;

    private double me_f2;
    //3个真正的
    private double me_f21;
    private double me_f22;

    /// <summary>
    /// Set by the matching MethodChange*2 method and cleared by Update once that value's roll has
    /// run for changeNumSpeed seconds.
    /// </summary>
    private bool isChangeMinor2;
    private bool isChangeMajor2;
    private bool isChangeMega2;
    //3个真正的
    private bool isChangeMega21;
    private bool isChangeMega22;

    /// <summary>
    /// Per-value roll state: speed is in units per second, passtime counts seconds since the roll
    /// began, and Half is the restart point used when the new target is below the shown value.
    /// </summary>
    private double speedMinor2;
    private float passtimeMinor2;
    private double HalfMinor_f2;

    private double speedMajor2;
    private float passtimeMajor2;
    private double HalfMajor_f2;

    private double speedMega2;
    private float passtimeMega2;
    private double HalfMega_f2;
    //3个真正的
    private double speedMega21;
    private float passtimeMega21;
    private double HalfMega_f21;

    private double speedMega22;
    private float passtimeMega22;
    private double HalfMega_f22;
    //***********************************************
    public UILabel[] BetLab2;
    public UILabel minorValue;
    public UILabel majorValue;
    public UILabel megaValue;
    public GameObject[] BetObj2;
    public UISprite[] BgSprite2;
    public GameObject JackpotEff;
    //jackpot数值
    private long minor_f;
    private long min_f;
    private long major_f;
    private long maj_f;
    private long mega_f;
    private long me_f;

    /// <summary>
    /// Assigned only in LabelInit and then read by both ChangeBetStatus methods and every
    /// MethodChange method.
    /// </summary>
    private MissionDB.MissionInfo m_myMission;

    //变更flag
    private bool isChangeMinor;
    private bool isChangeMajor;
    private bool isChangeMega;

    //跳数字相关
    private double changeNumSpeed = 40;    //跳数字的时间
    private double speedMinor;
    private float passtimeMinor;
    private double HalfMinor_f;
    private double speedMajor;
    private float passtimeMajor;
    private double HalfMajor_f;
    private double speedMega;
    private float passtimeMega;
    private double HalfMega_f;


    /// <summary>
    /// 0 for the three-value panel and 1 for the five-value panel; LabelInit sets it, and
    /// EndResultReward and Update use it to pick which field set to drive.
    /// </summary>
    private int m_AllJackpotType;
    /// <summary>
    /// Flags 1 to 5 track which BetObj entry is open and flags 6 to 8 which BetObj2 entry; the
    /// click handlers keep at most one flag set within each group.
    /// </summary>
    private bool m_IfBetOn1 = false;
    private bool m_IfBetOn2 = false;
    private bool m_IfBetOn3 = false;
    private bool m_IfBetOn4 = false;
    private bool m_IfBetOn5 = false;
    private bool m_IfBetOn6 = false;
    private bool m_IfBetOn7 = false;
    private bool m_IfBetOn8 = false;

    /// <summary>
    /// Shared close timer: Update adds frame time to it for each set flag and closes the open entry
    /// once it passes m_BetGoTime, which is 4 seconds.
    /// </summary>
    private float m_BetGo = 0f;
    private float m_BetGoTime = 4;

    /// <summary>
    /// 开始
    /// </summary>
    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.slotsResultOk, this);
        RegisterEventHandle(EM_GAMEEVENT.slotsInfoChange, this);
        // The bet tint is set once here and again on every slotsInfoChange; both branches read
        // m_myMission.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.AllJackPotPanelType != 0)
        {
            ChangeBetStatus();
        }
        else
        {
            ChangeBetStatus2();
        }
        // The three labels and the effect are moved only when the bonus type string is "0"; for
        // any other value their positions are left as they are.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_AllJackPotBonusType == "0")
        {
            minorValue.transform.localPosition = new Vector3(368, 334, -12);
            majorValue.transform.localPosition = new Vector3(-368, 334, -12);
            megaValue.transform.localPosition = new Vector3(0, 334, -12);
            JackpotEff.transform.localPosition = new Vector3(1, -7, 90);
            JackpotEff.transform.localScale = new Vector3(1.16f, 1.09f, 1.09f);
        }
    }
    /// <summary>
    /// 初始化
    /// </summary>
    public void LabelInit()
    {
        // The panel type decides which root is activated and which field set is filled; the other
        // root is not touched here.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.AllJackPotPanelType != 0)
        {
            m_AllJackpotType = 1;
            JaPot2.SetActive(true);
        }
        else
        {
            m_AllJackpotType = 0;
            JaPot1.SetActive(true);
        }
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        // The shown values start equal to the stored jackpots, so the first result's roll starts
        // from these numbers.
        if (m_AllJackpotType == 0)
        {
            min_f = m_myMission.AllJackPot[0];
            maj_f = m_myMission.AllJackPot[1];
            me_f = m_myMission.AllJackPot[2];
            minorValue.text = "$" + min_f.ToString("n0");
            majorValue.text = "$" + maj_f.ToString("n0");
            megaValue.text = "$" + me_f.ToString("n0");

            for (int i = 0; i < BetLab2.Length; i++)
            {
                // Each bet label formats AllJackPotBet[i] times OpenRule through string 10318, so
                // AllJackPotBet needs at least BetLab2.Length entries. For example, a bet of 50
                // with OpenRule 20 gives 1,000 under "n0" in an English culture.
                BetLab2[i].text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10318), (m_myMission.AllJackPotBet[i] * m_myMission.OpenRule).ToString("n0"));
            }
        }
        else
        {
            for (int i = 0; i < BetLab.Length; i++)
            {
                BetLab[i].text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10318), (m_myMission.AllJackPotBet[i] * m_myMission.OpenRule).ToString("n0"));
            }
            // This panel reads AllJackPot[0] to AllJackPot[4], so the array must hold at least
            // five entries.
            min_f2 = m_myMission.AllJackPot[0];
            maj_f2 = m_myMission.AllJackPot[1];
            me_f2 = m_myMission.AllJackPot[2];
            me_f21 = m_myMission.AllJackPot[3];
            me_f22 = m_myMission.AllJackPot[4];


            minorValue2.text = "$" + min_f2.ToString("n0");
            majorValue2.text = "$" + maj_f2.ToString("n0");
            megaValue2.text = "$" + me_f2.ToString("n0");
            megaValue21.text = "$" + me_f21.ToString("n0");
            megaValue22.text = "$" + me_f22.ToString("n0");
        }
    }

    #region 继承事件注册
    /// <summary>
    /// 事件回调
    /// </summary>
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        // A slot result starts the number rolls, while an info change only refreshes the bet tint.
        // This method re-reads AllJackPotPanelType, whereas EndResultReward relies on
        // m_AllJackpotType as cached by LabelInit.
        if (EventId == EM_GAMEEVENT.slotsResultOk)
        {
            EndResultReward();   //接变动
        }
        else if (EventId == EM_GAMEEVENT.slotsInfoChange)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.AllJackPotPanelType != 0)
            {
                ChangeBetStatus();
            }
            else
            {
                ChangeBetStatus2();
            }
        }
    }

    /// <summary>
    /// 更新bet信息
    /// </summary>
    private void ChangeBetStatus2()
    {
        // Sprite i is enabled while the current play cost is below that jackpot's required bet,
        // AllJackPotBet[i] × OpenRule. For example, a bet of 50 with OpenRule 2 needs 100: a cost
        // of 80 enables the sprite, and a cost of 100 or more disables it.
        for (int i = 0; i < BgSprite2.Length; i++)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost < m_myMission.AllJackPotBet[i] * m_myMission.OpenRule)
            {
                BgSprite2[i].enabled = true;
            }
            else
            {
                BgSprite2[i].enabled = false;
            }
        }
    }
    /// <summary>
    /// Same rule as ChangeBetStatus2, applied to BgSprite on the five-value panel.
    /// </summary>
    private void ChangeBetStatus()
    {
        for (int i = 0; i < BgSprite.Length; i++)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost < m_myMission.AllJackPotBet[i] * m_myMission.OpenRule)
            {
                BgSprite[i].enabled = true;
            }
            else
            {
                BgSprite[i].enabled = false;
            }
        }
    }

    /// <summary>
    /// 弹出fimi页面
    /// </summary>
    public void F_ShowAlert(string Parameter)
    {

    }
    #endregion


    /// <summary>
    /// 结算奖励
    /// </summary>
    private void EndResultReward()
    {
        // Each call re-reads the targets and restarts every roll from the value currently on
        // screen, so a result that arrives mid-roll continues from wherever the number has
        // reached.
        if (m_AllJackpotType == 0)
        {
            MethodChangeMinor();
            MethodChangeMajor();
            MethodChangeMega();
        }
        else
        {
            MethodChangeMinor2();
            MethodChangeMajor2();
            MethodChangeMega2();
            MethodChangeMega21();
            MethodChangeMega22();
        }
    }

    /// <summary>
    /// 点击事件
    /// </summary>
    private void OnClickMini()
    {
        // Works as a toggle. A second click, or Update after the timeout, hides every BetObj
        // entry; otherwise the other four flags are cleared, the shared timer restarts and only
        // BetObj[0] is shown.
        if (m_IfBetOn1 == true)
        {
            m_IfBetOn1 = false;
            for (int i = 0; i < BetObj.Length; i++)
            {
                BetObj[i].SetActive(false);
            }
        }
        else
        {
            m_IfBetOn2 = false;
            m_IfBetOn3 = false;
            m_IfBetOn4 = false;
            m_IfBetOn5 = false;
            m_IfBetOn1 = true;
            m_BetGo = 0f;
            for (int i = 0; i < BetObj.Length; i++)
            {
                BetObj[i].SetActive(false);
            }
            BetObj[0].SetActive(true);
        }
    }

    /// <summary>
    /// 点击事件
    /// </summary>
    private void OnClickMajor()
    {
        // Same toggle as OnClickMini, for BetObj[1].
        if (m_IfBetOn2 == true)
        {
            m_IfBetOn2 = false;
            for (int i = 0; i < BetObj.Length; i++)
            {
                BetObj[i].SetActive(false);
            }
        }
        else
        {
            m_IfBetOn1 = false;
            m_IfBetOn3 = false;
            m_IfBetOn4 = false;
            m_IfBetOn5 = false;
            m_IfBetOn2 = true;
            m_BetGo = 0f;
            for (int i = 0; i < BetObj.Length; i++)
            {
                BetObj[i].SetActive(false);
            }
            BetObj[1].SetActive(true);
        }
    }

    /// <summary>
    /// 点击事件
    /// </summary>
    private void OnClickGrand()
    {
        // Same toggle, for BetObj[2].
        if (m_IfBetOn3 == true)
        {
            m_IfBetOn3 = false;
            for (int i = 0; i < BetObj.Length; i++)
            {
                BetObj[i].SetActive(false);
            }
        }
        else
        {
            m_IfBetOn1 = false;
            m_IfBetOn2 = false;
            m_IfBetOn4 = false;
            m_IfBetOn5 = false;
            m_IfBetOn3 = true;
            m_BetGo = 0f;
            for (int i = 0; i < BetObj.Length; i++)
            {
                BetObj[i].SetActive(false);
            }
            BetObj[2].SetActive(true);
        }
    }
    /// <summary>
    /// Same toggle, for BetObj[3].
    /// </summary>
    private void OnClickGrand1()
    {
        if (m_IfBetOn4 == true)
        {
            m_IfBetOn4 = false;
            for (int i = 0; i < BetObj.Length; i++)
            {
                BetObj[i].SetActive(false);
            }
        }
        else
        {
            m_IfBetOn1 = false;
            m_IfBetOn3 = false;
            m_IfBetOn2 = false;
            m_IfBetOn5 = false;
            m_IfBetOn4 = true;
            m_BetGo = 0f;
            for (int i = 0; i < BetObj.Length; i++)
            {
                BetObj[i].SetActive(false);
            }
            BetObj[3].SetActive(true);
        }

    }
    /// <summary>
    /// Same toggle, for BetObj[4].
    /// </summary>
    private void OnClickGrand2()
    {
        if (m_IfBetOn5 == true)
        {
            m_IfBetOn5 = false;
            for (int i = 0; i < BetObj.Length; i++)
            {
                BetObj[i].SetActive(false);
            }
        }
        else
        {
            m_IfBetOn1 = false;
            m_IfBetOn3 = false;
            m_IfBetOn4 = false;
            m_IfBetOn2 = false;
            m_IfBetOn5 = true;
            m_BetGo = 0f;
            for (int i = 0; i < BetObj.Length; i++)
            {
                BetObj[i].SetActive(false);
            }
            BetObj[4].SetActive(true);
        }

    }

    /// <summary>
    /// 点击事件
    /// </summary>
    private void OnClickThreeJackPot1()
    {
        // Same toggle for the three-value group, using flags 6 to 8 and BetObj2[0]; flags 1 to 5
        // are left unchanged.
        if (m_IfBetOn6 == true)
        {
            m_IfBetOn6 = false;
            for (int i = 0; i < BetObj2.Length; i++)
            {
                BetObj2[i].SetActive(false);
            }
        }
        else
        {
            m_IfBetOn6 = true;
            m_IfBetOn7 = false;
            m_IfBetOn8 = false;

            m_BetGo = 0f;
            for (int i = 0; i < BetObj2.Length; i++)
            {
                BetObj2[i].SetActive(false);
            }
            BetObj2[0].SetActive(true);
        }
    }

    /// <summary>
    /// 点击事件
    /// </summary>
    private void OnClickThreeJackPot2()
    {
        // Same toggle, for BetObj2[1].
        if (m_IfBetOn7 == true)
        {
            m_IfBetOn7 = false;
            for (int i = 0; i < BetObj2.Length; i++)
            {
                BetObj2[i].SetActive(false);
            }
        }
        else
        {
            m_IfBetOn6 = false;
            m_IfBetOn7 = true;
            m_IfBetOn8 = false;
            m_BetGo = 0f;
            for (int i = 0; i < BetObj2.Length; i++)
            {
                BetObj2[i].SetActive(false);
            }
            BetObj2[1].SetActive(true);
        }
    }
    /// <summary>
    /// Same toggle, for BetObj2[2].
    /// </summary>
    private void OnClickThreeJackPot3()
    {
        if (m_IfBetOn8 == true)
        {
            m_IfBetOn8 = false;
            for (int i = 0; i < BetObj2.Length; i++)
            {
                BetObj2[i].SetActive(false);
            }
        }
        else
        {
            m_IfBetOn6 = false;
            m_IfBetOn7 = false;
            m_IfBetOn8 = true;
            m_BetGo = 0f;
            for (int i = 0; i < BetObj2.Length; i++)
            {
                BetObj2[i].SetActive(false);
            }
            BetObj2[2].SetActive(true);
        }
    }

    /// <summary>
    /// 改变值
    /// </summary>
    void Update()
    {
        // Once m_BetGo passes 4 s, the matching click handler runs while its flag is still set, so
        // it closes the entry. Resetting m_BetGo afterwards keeps the next opening from inheriting
        // the elapsed time.
        if (m_IfBetOn1) //如果选中了选项
        {
            m_BetGo += Time.deltaTime;
            if (m_BetGo > m_BetGoTime)
            {
                OnClickMini();
                m_BetGo = 0f;
            }
        }
        if (m_IfBetOn2) //如果选中了选项
        {
            m_BetGo += Time.deltaTime;
            if (m_BetGo > m_BetGoTime)
            {
                OnClickMajor();
                m_BetGo = 0f;
            }
        }
        if (m_IfBetOn3) //如果选中了选项
        {
            m_BetGo += Time.deltaTime;
            if (m_BetGo > m_BetGoTime)
            {
                OnClickGrand();
                m_BetGo = 0f;
            }
        }
        if (m_IfBetOn4) //如果选中了选项
        {
            m_BetGo += Time.deltaTime;
            if (m_BetGo > m_BetGoTime)
            {
                OnClickGrand1();
                m_BetGo = 0f;
            }
        }
        if (m_IfBetOn5) //如果选中了选项
        {
            m_BetGo += Time.deltaTime;
            if (m_BetGo > m_BetGoTime)
            {
                OnClickGrand2();
                m_BetGo = 0f;
            }
        }

        if (m_IfBetOn6) //如果选中了选项
        {
            m_BetGo += Time.deltaTime;
            if (m_BetGo > m_BetGoTime)
            {
                OnClickThreeJackPot1();
                m_BetGo = 0f;
            }
        }
        if (m_IfBetOn7) //如果选中了选项
        {
            m_BetGo += Time.deltaTime;
            if (m_BetGo > m_BetGoTime)
            {
                OnClickThreeJackPot2();
                m_BetGo = 0f;
            }
        }
        if (m_IfBetOn8) //如果选中了选项
        {
            m_BetGo += Time.deltaTime;
            if (m_BetGo > m_BetGoTime)
            {
                OnClickThreeJackPot3();
                m_BetGo = 0f;
            }
        }

        if (m_AllJackpotType == 0)
        {
            if (isChangeMinor)
            {
                passtimeMinor += Time.deltaTime;
                // The step is speed times frame time, and casting to long truncates it. A step
                // between 0 and 1 is raised to 1 so the number still moves; without this,
                // (long)0.16 would add nothing.
                double newMinorV = Time.deltaTime * speedMinor;
                if (newMinorV < 1 && newMinorV > 0)
                {
                    newMinorV = 1;
                }
                min_f += (long)newMinorV;
                // After changeNumSpeed seconds the value snaps to the exact target, which also
                // makes up for what truncation lost. For example, rolling from 1,000 to 5,000
                // gives a speed of 100/s; at 60 fps each step is 1.67, truncated to 1, so the
                // value reaches about 3,400 before it snaps to 5,000.
                if (passtimeMinor > changeNumSpeed)
                {
                    min_f = minor_f;
                    passtimeMinor = 0;
                    isChangeMinor = false;
                }
                minorValue.text = "$" + min_f.ToString("n0");
            }
            // Same stepping and snap as minor, for the major value.
            if (isChangeMajor)
            {
                passtimeMajor += Time.deltaTime;
                double newMajorV = Time.deltaTime * speedMajor;
                if (newMajorV < 1 && newMajorV > 0)
                {
                    newMajorV = 1;
                }
                maj_f += (long)newMajorV;
                if (passtimeMajor > changeNumSpeed)
                {
                    maj_f = major_f;
                    passtimeMajor = 0;
                    isChangeMajor = false;
                }
                majorValue.text = "$" + maj_f.ToString("n0");
            }
            // Same stepping and snap, for the mega value.
            if (isChangeMega)
            {
                passtimeMega += Time.deltaTime;
                double newMegaV = Time.deltaTime * speedMega;
                if (newMegaV < 1 && newMegaV > 0)
                {
                    newMegaV = 1;
                }
                me_f += (long)newMegaV;
                if (passtimeMega > changeNumSpeed)
                {
                    me_f = mega_f;
                    passtimeMega = 0;
                    isChangeMega = false;
                }
                megaValue.text = "$" + me_f.ToString("n0");
            }
        }
        else
        {
            // This panel keeps doubles, so fractional steps accumulate without rounding up; "n0"
            // rounds only for display.
            if (isChangeMinor2)
            {
                passtimeMinor2 += Time.deltaTime;
                min_f2 += Time.deltaTime * speedMinor2;
                if (passtimeMinor2 > changeNumSpeed)
                {
                    min_f2 = minor_f2;
                    passtimeMinor2 = 0;
                    isChangeMinor2 = false;
                }
                minorValue2.text = "$" + min_f2.ToString("n0");
            }
            if (isChangeMajor2)
            {
                passtimeMajor2 += Time.deltaTime;
                maj_f2 += Time.deltaTime * speedMajor2;
                if (passtimeMajor2 > changeNumSpeed)
                {
                    maj_f2 = major_f2;
                    passtimeMajor2 = 0;
                    isChangeMajor2 = false;
                }
                majorValue2.text = "$" + maj_f2.ToString("n0");
            }
            if (isChangeMega2)
            {
                passtimeMega2 += Time.deltaTime;
                me_f2 += Time.deltaTime * speedMega2;
                if (passtimeMega2 > changeNumSpeed)
                {
                    me_f2 = mega_f2;
                    passtimeMega2 = 0;
                    isChangeMega2 = false;
                }
                megaValue2.text = "$" + me_f2.ToString("n0");
            }
            // AllJackPot[3] and AllJackPot[4] roll the same way through megaValue21 and
            // megaValue22.
            if (isChangeMega21)
            {
                passtimeMega21 += Time.deltaTime;
                me_f21 += Time.deltaTime * speedMega21;
                if (passtimeMega21 > changeNumSpeed)
                {
                    me_f21 = mega_f21;
                    passtimeMega21 = 0;
                    isChangeMega21 = false;
                }
                megaValue21.text = "$" + me_f21.ToString("n0");
            }
            if (isChangeMega22)
            {
                passtimeMega22 += Time.deltaTime;
                me_f22 += Time.deltaTime * speedMega22;
                if (passtimeMega22 > changeNumSpeed)
                {
                    me_f22 = mega_f22;
                    passtimeMega22 = 0;
                    isChangeMega22 = false;
                }
                megaValue22.text = "$" + me_f22.ToString("n0");
            }
        }
    }

    /// <summary>
    /// 变化各个值
    /// </summary>
    private void MethodChangeMinor()
    {
        // Reads the new target and restarts the roll clock.
        minor_f = m_myMission.AllJackPot[0];
        passtimeMinor = 0;
        if (minor_f > 0)
        {
            // When the target is equal or higher, the speed covers the gap in 40 s, so 1,000 to
            // 5,000 gives 100 per second. Equal values give a speed of 0, and the roll simply
            // snaps at the end.
            if (min_f <= minor_f)
            {
                speedMinor = (minor_f - min_f) / changeNumSpeed;
            }
            else  //如果当前数值大于服务器下发的
            {
                // When the target is lower, the shown number drops to half the target and climbs
                // back to it. minor_f / 2 is long division, so a target of 1,001 gives 500 and a
                // speed of 12.5 per second.
                HalfMinor_f = minor_f / 2;
                min_f = minor_f / 2;
                speedMinor = (HalfMinor_f / changeNumSpeed);
            }
        }
        else
        {
            // A target of 0 or less sets the shown value to 0; the roll still starts, and Update
            // ends it by setting min_f to the target.
            min_f = 0;
        }
        isChangeMinor = true;
    }
    //major
    private void MethodChangeMajor()
    {
        // Same steps as MethodChangeMinor, for AllJackPot[1].
        major_f = m_myMission.AllJackPot[1];
        passtimeMajor = 0;
        if (major_f > 0)
        {
            if (maj_f <= major_f)
            {
                speedMajor = (major_f - maj_f) / changeNumSpeed;
            }
            else  //如果当前数值大于服务器下发的
            {
                HalfMajor_f = major_f / 2;
                maj_f = major_f / 2;
                speedMajor = (HalfMajor_f / changeNumSpeed);
            }
        }
        else
        {
            maj_f = 0;
        }
        isChangeMajor = true;
    }
    //Mega
    private void MethodChangeMega()
    {
        // Same steps, for AllJackPot[2].
        mega_f = m_myMission.AllJackPot[2];
        passtimeMega = 0;
        if (mega_f > 0)
        {
            if (me_f <= mega_f)
            {
                speedMega = (mega_f - me_f) / changeNumSpeed;
            }
            else  //如果当前数值大于服务器下发的
            {
                HalfMega_f = mega_f / 2;
                me_f = mega_f / 2;
                speedMega = (HalfMega_f / changeNumSpeed);
            }
        }
        else
        {
            me_f = 0;
        }
        isChangeMega = true;
    }
    //m_minor 存在的情况下
    private void MethodChangeMinor2()
    {
        // Double version of MethodChangeMinor. Halving is floating-point here, so a target of
        // 1,001 restarts at 500.5.
        minor_f2 = m_myMission.AllJackPot[0];
        passtimeMinor2 = 0;
        if (minor_f2 > 0)
        {
            if (min_f2 <= minor_f2)
            {
                speedMinor2 = (minor_f2 - min_f2) / changeNumSpeed;
            }
            else  //如果当前数值大于服务器下发的
            {
                HalfMinor_f2 = minor_f2 / 2;
                min_f2 = HalfMinor_f2;
                speedMinor2 = (HalfMinor_f2 / changeNumSpeed);
            }
        }
        else
        {
            min_f2 = 0;
        }
        isChangeMinor2 = true;
    }
    //major
    private void MethodChangeMajor2()
    {
        major_f2 = m_myMission.AllJackPot[1];
        passtimeMajor2 = 0;
        if (major_f2 > 0)
        {
            if (maj_f2 <= major_f2)
            {
                speedMajor2 = (major_f2 - maj_f2) / changeNumSpeed;
            }
            else  //如果当前数值大于服务器下发的
            {
                HalfMajor_f2 = major_f2 / 2;
                maj_f2 = HalfMajor_f2;
                speedMajor2 = (HalfMajor_f2 / changeNumSpeed);
            }
        }
        else
        {
            maj_f2 = 0;
        }
        isChangeMajor2 = true;
    }
    //Mega
    private void MethodChangeMega2()
    {
        mega_f2 = m_myMission.AllJackPot[2];
        passtimeMega2 = 0;
        if (mega_f2 > 0)
        {
            if (me_f2 <= mega_f2)
            {
                speedMega2 = (mega_f2 - me_f2) / changeNumSpeed;
            }
            else  //如果当前数值大于服务器下发的
            {
                HalfMega_f2 = mega_f2 / 2;
                me_f2 = HalfMega_f2;
                speedMega2 = (HalfMega_f2 / changeNumSpeed);
            }
        }
        else
        {
            me_f2 = 0;
        }
        isChangeMega2 = true;
    }
    //Mega 3个真正的
    private void MethodChangeMega21()
    {
        // Same steps, for AllJackPot[3] and megaValue21.
        mega_f21 = m_myMission.AllJackPot[3];
        passtimeMega21 = 0;
        if (mega_f21 > 0)
        {
            if (me_f21 <= mega_f21)
            {
                speedMega21 = (mega_f21 - me_f21) / changeNumSpeed;
            }
            else  //如果当前数值大于服务器下发的
            {
                HalfMega_f21 = mega_f21 / 2;
                me_f21 = HalfMega_f21;
                speedMega21 = (HalfMega_f21 / changeNumSpeed);
            }
        }
        else
        {
            me_f21 = 0;
        }
        isChangeMega21 = true;
    }

    private void MethodChangeMega22()
    {
        // Same steps, for AllJackPot[4] and megaValue22.
        mega_f22 = m_myMission.AllJackPot[4];
        passtimeMega22 = 0;
        if (mega_f22 > 0)
        {
            if (me_f22 <= mega_f22)
            {
                speedMega22 = (mega_f22 - me_f22) / changeNumSpeed;
            }
            else  //如果当前数值大于服务器下发的
            {
                HalfMega_f22 = mega_f22 / 2;
                me_f22 = HalfMega_f22;
                speedMega22 = (HalfMega_f22 / changeNumSpeed);
            }
        }
        else
        {
            me_f22 = 0;
        }
        isChangeMega22 = true;
    }

}
