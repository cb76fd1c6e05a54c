/*
 * Drives the daily bar panel in the main game. The panel shows only while the daily bonus is
 * non-zero and prop counts 1001 and 1002 are both zero or less, checked on Start and after each
 * slotsResultOk event. While shown, CheckLoading eases the diamond slider toward V_DailyBarGo /
 * V_DailyBarAll over two seconds and prints the counts. CheckTitle prints the bonus and caption,
 * and Update swaps two sets of explain labels every ten seconds. OnClickFirst toggles an info
 * tween that closes by itself after five seconds, and a DailyBar event with parameter 1 hides the
 * panel.
 */
using UnityEngine;

public class DailyBar_pre : ViewBase, EventHandler
{
    public UILabel DailyBarTex;

    public TweenPosition SecondTween;

    public BoxCollider RaceBox; 

    public GameObject MainObj;
    public UILabel DailyValue;
    public UILabel DailyBarLab;

    public UISlider DiamondSlide;

    /// <summary>
    /// m_JackPotValue4 is the fraction shown on the slider, from 0 to 1; m_JackPotValue4All is the
    /// target it eases toward.
    /// </summary>
    float m_JackPotValue4;
    float m_JackPotValue4All;
    float m_JackPotValueSpeed4;
    bool m_IfStartJackPot4;
    float m_StartJackPotTime4 = 2;
    float m_StartJackPotGo4;

    bool m_IfShowInfo;
    float m_showTime = 5;
    float m_showGo;

    public TweenAlpha explain1;
    public TweenAlpha explain2;
    public TweenAlpha explain3;
    float m_ChangeTime = 10;
    float m_ChangeGo;


    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.slotsResultOk, this);
        RegisterEventHandle(EM_GAMEEVENT.CanSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.DailyBar, this);

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DailyBarBonusC != 0
            && m_ControlMgr.m_DBMgr.m_LvDB.F_GetmPropNum(1001) <= 0
            && m_ControlMgr.m_DBMgr.m_LvDB.F_GetmPropNum(1002) <= 0)
        {
            CheckTitle();
            CheckLoading();
            MainObj.SetActive(true);

        }
    }

    void Update()
    {
        if (m_IfShowInfo)
        {
            m_showGo += Time.deltaTime;
            if (m_showGo > m_showTime)
            {
                m_showGo = 0;
                // Closes the open info again after m_showTime seconds.
                OnClickFirst();
            }
        }

        if (m_IfStartJackPot4)
        {
            m_StartJackPotGo4 += Time.deltaTime;
            m_JackPotValue4 += Time.deltaTime * m_JackPotValueSpeed4; 

            if (m_StartJackPotGo4 >= m_StartJackPotTime4)
            {
                // Snapping to the target at the end removes any overshoot from the per-frame
                // steps.
                m_JackPotValue4 = m_JackPotValue4All;
                m_IfStartJackPot4 = false;
                m_StartJackPotGo4 = 0;

                DailyBarTex.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_DailyBarGo.ToString() + "/" + m_ControlMgr.m_DBMgr.m_slotsDB.V_DailyBarAll.ToString();
            }
            DiamondSlide.sliderValue = m_JackPotValue4;

        }

        m_ChangeGo += Time.deltaTime;
        if(m_ChangeGo >= m_ChangeTime)
        {
            ChangeLVToVip();
        }
    }

    void ChangeLVToVip()
    {
        m_ChangeGo = 0;
        // Alternates which labels are shown. Either explain1 and explain3 fade out while explain2
        // fades in, or the reverse, and the Invoke delays deactivate the faded ones after their
        // tween.
        if (explain1.gameObject.activeSelf)
        {
            explain1.Play(false);
            explain3.Play(false);
            explain2.gameObject.SetActive(true);
            explain2.Play(true);
            m_ChangeTime = 10;
            Invoke("explainChange1", 2.5f);
        }
        else if (!explain1.gameObject.activeSelf)
        {
            explain2.Play(false);
            explain1.gameObject.SetActive(true);
            explain3.gameObject.SetActive(true);
            explain1.Play(true);
            explain3.Play(true);
            m_ChangeTime = 10;
            Invoke("explainChange2", 2.2f);
        }

    }

    void explainChange1()
    {
        explain1.gameObject.SetActive(false);
        explain3.gameObject.SetActive(false);
    }

    void explainChange2()
    {
        explain2.gameObject.SetActive(false);
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.slotsResultOk)
        {
            if (MainObj.activeSelf)
            {
                CheckTitle();
            }
            else
            {
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DailyBarBonusC != 0
                    && m_ControlMgr.m_DBMgr.m_LvDB.F_GetmPropNum(1001) <= 0
                    && m_ControlMgr.m_DBMgr.m_LvDB.F_GetmPropNum(1002) <= 0)
                {
                    CheckTitle();
                    CheckLoading();
                    MainObj.SetActive(true);

                }
            }
        }
        else if (EventId == EM_GAMEEVENT.CanSpin)
        {
            // CanSpin only refreshes progress; whether the panel shows is decided on
            // slotsResultOk.
            if (MainObj.activeSelf && m_ControlMgr.m_DBMgr.m_slotsDB.V_DailyBarBonusC != 0)
            {
                CheckLoading();
            }
        }
        else if (EventId == EM_GAMEEVENT.DailyBar)
        {
            if (Parameter1 == "0")
            {
                if (MainObj.activeSelf && m_ControlMgr.m_DBMgr.m_slotsDB.V_DailyBarBonusC != 0)
                {
                    CheckLoading();
                }
            }
            else if (Parameter1 == "1")
            {
                if (MainObj.activeSelf)
                {
                    // Only the slider is zeroed. m_JackPotValue4 keeps its value, and the next
                    // CheckLoading shows that value again before easing.
                    DiamondSlide.sliderValue = 0;
                    MainObj.SetActive(false);
                }
            }
        }
    }
    

    void OnClickFirst()
    {
        if (m_IfShowInfo)
        {
            m_IfShowInfo = false;
            // Opening plays SecondTween forward and turns off RaceBox; closing reverses both.
            SecondTween.Play(false);
            RaceBox.enabled = true;
        }
        else
        {
            m_IfShowInfo = true;
            SecondTween.Play(true);
            RaceBox.enabled = false;
        }
    }


    void CheckLoading()
    {
        // A zero total would divide by zero, so nothing is updated.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DailyBarAll == 0)
        {
            return;
        }

        m_JackPotValue4All = (float)m_ControlMgr.m_DBMgr.m_slotsDB.V_DailyBarGo / (float)m_ControlMgr.m_DBMgr.m_slotsDB.V_DailyBarAll;
        //判断值，如果大于1就强调是1
        if (m_JackPotValue4All > 1)
        {
            m_JackPotValue4All = 1;
        }

        // A target at or below the shown value is applied at once, so the bar never eases
        // downward.
        if (m_JackPotValue4 >= m_JackPotValue4All)
        {
            m_JackPotValue4 = m_JackPotValue4All;
        }
        else
        {
            m_IfStartJackPot4 = true;
            m_StartJackPotGo4 = 0;
            // Speed covers the gap in m_StartJackPotTime4 seconds. For example, 30 of 100 done
            // with 0.1 shown gives target 0.3 and speed 0.1 per second.
            m_JackPotValueSpeed4 = (m_JackPotValue4All - m_JackPotValue4) / m_StartJackPotTime4;
        }

        DiamondSlide.sliderValue = m_JackPotValue4;
        DailyBarTex.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_DailyBarGo.ToString() + "/" + m_ControlMgr.m_DBMgr.m_slotsDB.V_DailyBarAll.ToString();
    }

    void CheckTitle()
    {
        // The n0 format adds group separators and drops decimals, so 1234567 shows as $1,234,567
        // in a culture using commas.
        DailyValue.text = "$" + m_ControlMgr.m_DBMgr.m_slotsDB.V_DailyBarBonusC.ToString("n0");
        DailyBarLab.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_DailyBarScr;
    }
}
