/*
 * Shows a countdown timer and a progress slider for a timed mission goal. InitScr registers for
 * slotsResultOk, CanSpin and TimeBar events, loads the bar textures, and shows or hides the bar
 * depending on whether free spins remain. While the timer runs, Update lowers V_TimeBarTime once
 * per accumulated second and refreshes the hh:mm:ss label. The slider eases over 2 s toward
 * V_TimeBarGo / V_TimeBarAll. State is shared through the slots DB and through
 * SlotsAndRewardMgr.minify, which this bar sets to "min" or "max".
 */
using UnityEngine;
using System;

public class TimeBar_pre : ViewBase, EventHandler
{
    /// <summary>
    /// Only index 0 of each array is toggled. InitBG copies index 1 into index 0 for the
    /// JungleRaiders mission. ReflushTime shows TimeTrue[0] while time remains and TimeFalse[0]
    /// otherwise.
    /// </summary>
    public GameObject[] TimeTrue;
    public GameObject[] TimeFalse;
    public GameObject MainObj;

    public UISprite TimeBarBg;
    public UISprite TimeBarLoad;

    public UILabel TimeBarTimeLab;
    public UISlider DiamondSlide;

    public GameObject TimeBarType1;
    public GameObject TimeBarType2;
    public GameObject TimeBarType3;

    public UILabel TimeBarTypeLab1;
    public UILabel TimeBarTypeLab2;
    public UILabel TimeBarTypeLab3;
    public UISprite TimeBarTypeSpr3;

    public TweenPosition TweenPositionAnim;

    //杂项资源
    public UIAtlas[] slotsAtlas;

    private bool m_StartPassTime;
    private float m_PassTime;

    private GameObject m_Father;

    /// <summary>
    /// Slider animation state: current value, target value, speed per second, running flag, elapsed
    /// time, and total duration (2 s).
    /// </summary>
    private float m_JackPotValue4;
    private float m_JackPotValue4All;
    private float m_JackPotValueSpeed4;
    private bool m_IfStartJackPot4;
    private float m_StartJackPotGo4;
    private float m_StartJackPotTime4 = 2f;

    SlotsAndRewardMgr slotsAndRewardMgr;

    /// <summary>
    /// Looks up the object named "SlotsAndReward". SetTimeBarOnOff repeats this lookup, so it also
    /// works when InitBG calls it from InitScr before Start has run.
    /// </summary>
    void Start()
    {
        slotsAndRewardMgr = GameObject.Find("SlotsAndReward").GetComponent<SlotsAndRewardMgr>();
    }

    /// <summary>
    /// InitBG runs before m_Father is stored. m_Father is only used later by the event handlers, to
    /// send TimeBarStart.
    /// </summary>
    public void InitScr(GameObject father)
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.slotsResultOk, this);
        RegisterEventHandle(EM_GAMEEVENT.CanSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.TimeBar, this);
        InitBG();

        m_Father = father;
    }
    void Update()
    {
        if (m_StartPassTime)
        {
            m_PassTime += Time.deltaTime;
            if (m_PassTime >= 1)
            {
                // Subtracts one second instead of resetting, so the leftover fraction carries over
                // (1.03 becomes 0.03). A frame longer than a second still lowers the count by only
                // one.
                m_PassTime--;
                m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarTime--;
                ReflushTime();
            }
        }

        if (m_IfStartJackPot4)
        {
            m_StartJackPotGo4 += Time.deltaTime;
            m_JackPotValue4 += Time.deltaTime * m_JackPotValueSpeed4;
            // Adds speed times frame time each frame. Once 2 s have passed it snaps to the target,
            // so accumulated steps cannot end short of or past it.
            if (m_StartJackPotGo4 >= m_StartJackPotTime4)
            {
                m_JackPotValue4 = m_JackPotValue4All;
                m_IfStartJackPot4 = false;
                m_StartJackPotGo4 = 0;
            }
            DiamondSlide.sliderValue = m_JackPotValue4;
        }
    }
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EM_GAMEEVENT.slotsResultOk == EventId)
        {
            // The first result while the bar is visible opens MainObj, refreshes the title and
            // progress, starts the countdown, and sends TimeBarStart to the father.
            // DontRequireReceiver avoids an error when no receiver exists. When MainObj is already
            // open, a full slider (exactly 1) is set back to 0 and the countdown restarts from a
            // fresh second.
            if (this.gameObject.activeSelf)
            {
                if (!MainObj.activeSelf)
                {
                    MainObj.SetActive(true);
                    CheckTitle();
                    CheckLoading();
                    m_StartPassTime = true;
                    m_PassTime = 0;
                    ReflushTime();
                    m_Father.SendMessage("TimeBarStart", SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    m_StartPassTime = true;
                    if (DiamondSlide.sliderValue == 1)
                    {
                        DiamondSlide.sliderValue = 0;
                    }
                    CheckTitle();
                    ReflushTime();
                    m_PassTime = 0;
                }
            }
            else
            {
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin)   //如果是免费次数的第一次旋转结束后
                {
                    // Reactivates only this object and restarts the countdown; MainObj, the title
                    // and the progress are not touched here.
                    this.gameObject.SetActive(true);
                    m_StartPassTime = true;
                    m_PassTime = 0;
                    ReflushTime();
                }
            }
        }
        else if (EM_GAMEEVENT.CanSpin == EventId)
        {
            if (this.gameObject.activeSelf)
            {
                CheckLoading();
            }
        }
        else if (EM_GAMEEVENT.TimeBar == EventId)
        {
            // Parameter "0" only refreshes progress. "1" repeats the opening steps of the first
            // slotsResultOk. "2" stops the countdown and clears the goal progress and the display,
            // leaving V_TimeBarTime unchanged.
            if (Parameter1 == "0")
            {
                if (this.gameObject.activeSelf)
                {
                    CheckLoading();
                }
            }
            else if (Parameter1 == "1")
            {
                if (this.gameObject.activeSelf)
                {
                    if (!MainObj.activeSelf)
                    {
                        MainObj.SetActive(true);
                        CheckTitle();
                        CheckLoading();
                        m_StartPassTime = true;
                        m_PassTime = 0;
                        ReflushTime();
                        m_Father.SendMessage("TimeBarStart", SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
            else if (Parameter1 == "2")
            {
                if (this.gameObject.activeSelf)
                {
                    m_StartPassTime = false;
                    TimeTrue[0].SetActive(false);
                    TimeFalse[0].SetActive(true);
                    m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarGo = 0;
                    DiamondSlide.sliderValue = 0;
                    TimeBarTimeLab.text = string.Empty;
                    TimeBarType1.SetActive(false);
                    TimeBarType2.SetActive(false);
                    TimeBarType3.SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// Turning off hides this object and MainObj, reverses the tween, stops the countdown and sets
    /// minify to "max". Turning on shows everything and refreshes the title and progress, but
    /// leaves m_StartPassTime unchanged; slotsResultOk or TimeBar "1" sets it.
    /// </summary>
    public void SetTimeBarOnOff(bool result)
    {
        slotsAndRewardMgr = GameObject.Find("SlotsAndReward").GetComponent<SlotsAndRewardMgr> ();
        if (!result)
        {
            this.gameObject.SetActive(false);
            slotsAndRewardMgr.minify = "max";
            MainObj.SetActive(false);
            TweenPositionAnim.Play(false);
            m_StartPassTime = false;
        }
        else
        {
            this.gameObject.SetActive(true);
            slotsAndRewardMgr.minify = "min";
            MainObj.SetActive(true);
            TweenPositionAnim.Play(true);
            CheckTitle();
            CheckLoading();
        }
    }
    private void CheckLoading()
    {
        // When V_TimeBarAll is 0, returns without dividing, leaving the slider as it is.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarAll == 0)
        {
            return;
        }
        // Example: Go 3 and All 4 give a target of 0.75. From a current value of 0.25 the speed is
        // 0.25 per second over 2 s. The ratio is capped at 1, and a target at or below the current
        // value is applied at once with no animation.
        m_JackPotValue4All = (float)m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarGo / (float)m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarAll;
        if (m_JackPotValue4All > 1)
        {
            m_JackPotValue4All = 1f;
        }
        if (m_JackPotValue4 >= m_JackPotValue4All)
        {
            m_JackPotValue4 = m_JackPotValue4All;
        }
        else
        {
            m_IfStartJackPot4 = true;
            m_StartJackPotGo4 = 0;
            m_JackPotValueSpeed4 = (m_JackPotValue4All - m_JackPotValue4) / m_StartJackPotTime4;
        }
        DiamondSlide.sliderValue = m_JackPotValue4;
    }
    private void ReflushTime()
    {
        int tempTime = m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarTime;
        if (tempTime > 0)
        {
            // The seconds count becomes a TimeSpan so the label reads hours, minutes and seconds;
            // 3725 shows as 01:02:05.
            System.TimeSpan t1 = new System.TimeSpan(0, 0, m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarTime);
            TimeBarTimeLab.text = string.Format("{0:00}:{1:00}:{2:00}", t1.Hours, t1.Minutes, t1.Seconds);        //改变控件能显示的时间格式
            TimeFalse[0].SetActive(false);
            TimeTrue[0].SetActive(true);
        }
        else
        {
            // Zero or a negative time clears the label and shows the TimeFalse state.
            TimeTrue[0].SetActive(false);
            TimeFalse[0].SetActive(true);
            TimeBarTimeLab.text = string.Empty;
        }
    }
    private void CheckTitle()
    {
        // Types 21 and 22 each get their own panel. Any other type uses panel 3 with a sprite
        // named after the type number. Every title formats a string looked up by id with
        // V_TimeBarAll as its argument.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarType == 21)
        {
            TimeBarType1.SetActive(true);
            TimeBarType2.SetActive(false);
            TimeBarType3.SetActive(false);
            TimeBarTypeLab1.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10332), m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarAll);
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarType == 22)
        {
            TimeBarType1.SetActive(false);
            TimeBarType2.SetActive(true);
            TimeBarType3.SetActive(false);
            TimeBarTypeLab2.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10331), m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarAll);
        }
        else
        {
            TimeBarType1.SetActive(false);
            TimeBarType2.SetActive(false);
            TimeBarType3.SetActive(true);
            TimeBarTypeLab3.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10333), m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarAll);
            // Switches panel 3's sprite to slotsAtlas[2] when V_SlotIcon contains "1"; otherwise
            // the sprite keeps its current atlas.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotIcon.Contains("1"))
            {
                TimeBarTypeSpr3.atlas = slotsAtlas[2];
            }
            TimeBarTypeSpr3.spriteName = m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarType.ToString();
        }
    }
    private void InitBG()
    {
        string resPath = "TimeBar";
        string PackName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;

        Texture2D tx = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(PackName, resPath);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(TimeBarBg, resPath, tx, "AllPngWH", string.Empty);
        TimeBarBg.MakePixelPerfect();

        resPath = "TimeBarLoad";
        tx = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(PackName, resPath);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(TimeBarLoad, resPath, tx, "AllPngWH", string.Empty);
        // The load bar is stretched to 811 by 10 rather than set to its pixel size.
        TimeBarLoad.transform.localScale = new Vector3(811f, 10, 1);

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name == "JungleRaiders")
        {
            TimeTrue[0] = TimeTrue[1];
            TimeFalse[0] = TimeFalse[1];
        }

        // Shows the running-time marker before the free-spin check, which then calls
        // SetTimeBarOnOff with true or false.
        TimeTrue[0].SetActive(true);
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0)   //如果是免费游戏，此工具是不显示的
        {
            SetTimeBarOnOff(false);      
        }
        else
        {
            SetTimeBarOnOff(true);
        }
    }
}
