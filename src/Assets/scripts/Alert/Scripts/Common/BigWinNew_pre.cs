/*
 * Shows the win popup used for both big and small wins. F_ShowAlert reads the win type from its
 * parameter and sets up the shared SlotsWinLineMgr. It then calls LateShowBigWin at once, or after
 * three seconds when a wild-change animation is pending. LateShowBigWin picks the total, effect,
 * tween durations and icon atlases, and StartLater starts the counting tween. Update, gated by
 * canShowBigWin, runs several timers: it counts up the shown amount, reveals the close button and
 * plays the drum sound after two seconds, and cycles winning lines. Closing takes two OnClickClose
 * calls: the first jumps to the final amount, the second ends the popup.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 大奖页，大小奖通用
/// </summary>

public class BigWinNew_pre : ViewBase, AlertHandler, EventHandler
{
    public GameObject MainObj;
    public GameObject Collect;
    public GameObject closeObj;
    public GameObject LBObj;
    public UILabel LineBonus;

    public UIAtlas IconAtlas;
    public UIAtlas IconAtlas2;
    public UIAtlas IconAtlas3;
    public UIAtlas IconAtlas4;

    public UISprite[] IconSprite;

    private string m_rewardStr = string.Empty;
    private int m_lineId;
    private int m_iconNum;
    private string m_lineIdBonus = string.Empty;
    private string[] m_boxIndex;

    public TweenAlpha AutoEnd;
    public GameObject Main;
    public TweenPosition MyPos;
    public MeshRenderer MyRender;
    public BoxCollider bigBox;
    public GameObject Anim;
    public UILabel WinNum;
    public TweenPosition ChangeAnim;
    public AudioClip[] BigWinSoundEff;
    public GameObject[] EffShow;
    public GameObject WinCollect;
    private float m_WinAllNum;

    /// <summary>
    /// Seconds, summed from Time.deltaTime once StartLater sets m_IfWait, before m_NeedQuit freezes
    /// the label on the final total; being public, the Inspector value may replace this one.
    /// </summary>
    public float m_delayTime = 5000;
    private bool m_NeedQuit;
    private bool m_IfWait;
    private float m_WaitGo;
    private AudioSource m_EffSource;

    private bool m_IfDelay;
    private float m_DelayGo;
    /// <summary>
    /// Seconds before the close button appears, the drum sound plays and line cycling begins.
    /// </summary>
    private float m_DelayTime = 2;

    private bool m_IfDelay2;
    private float m_DelayGo2;
    /// <summary>
    /// Seconds counted by the m_IfDelay2 timer in Update; OnClickClose sets it to 0 so that period
    /// ends on the next frame.
    /// </summary>
    private float m_DelayTime2 = 5;

    /// <summary>
    /// Index of the winning line shown next; wraps to 0 at V_WinRuleNum.
    /// </summary>
    private int lineGo;
    private bool m_IfShowLine;
    private float m_ShowLineGo;
    /// <summary>
    /// Seconds each winning line stays on screen before the next one is loaded.
    /// </summary>
    private float m_ShowLineTime = 1.5f;

    private bool m_IfEnd;
    /// <summary>
    /// While true, Update copies ChangeAnim's x position into WinNum as the running count.
    /// </summary>
    private bool m_IsAnimPlay = true;
    /// <summary>
    /// Parsed from the alert parameter; values above 2 take the total from the redouble score, then
    /// the value is reduced mod 3 to pick effect, duration and sound.
    /// </summary>
    private int BigWinType;

    private bool m_IfDelayTop;
    private float m_DelayGoTop;
    /// <summary>
    /// Seconds between closing a top big win and OnClickClose2, during which Main is hidden.
    /// </summary>
    private float m_DelayTimeTop = 0.6f;
    public jiezhou_Script[] jiezhouArr;

    public List<DestroyEff> EffDes = new List<DestroyEff>();


    private SlotsWinLineMgr slotsWinLineMgr;

    /// <summary>
    /// Keeps Update idle until LateShowBigWin has set the total and effects.
    /// </summary>
    bool canShowBigWin = false;
    void LateShowBigWin()
    {
        canShowBigWin = true;
        MainObj.SetActive(true);
        if (BigWinType > 2)
        {
            m_WinAllNum = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetScoreNumTemp;
        }
        else
        {
            m_WinAllNum = m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin;
        }
        // For example, type 4 reads the redouble score above and then becomes 1, selecting
        // EffShow[1], a 29 second count and BigWinSoundEff[1].
        BigWinType %= 3;
        if (BigWinType == 0)
        {
            EffShow[0].SetActive(true);
            // ChangeAnim's x runs to the win total over this many seconds, so this is how long the
            // count takes.
            ChangeAnim.duration = 11.0f;
            // Types 0 and 2 move MyPos to this target; type 1 keeps the target set in the scene.
            MyPos.to = new Vector3(0, 90, -405);
        }
        else if (BigWinType == 1)
        {
            ChangeAnim.duration = 29.0f;
            EffShow[1].SetActive(true);
        }
        else if (BigWinType == 2)
        {
            ChangeAnim.duration = 30.0f;
            EffShow[2].SetActive(true);
            MyPos.to = new Vector3(0, 90, -405);
        }
        // MyPos starts after four seconds; OnClickClose cancels this and runs NumEnabled at once.
        Invoke("NumEnabled", 4f);
        for (int i = 0; i < IconSprite.Length; i++)
        {
            // A 3x3 panel uses IconAtlas2; otherwise any entries in V_SlotIcon select IconAtlas4
            // if they contain "1", else IconAtlas3; with no entries the default IconAtlas is used.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.ThreeThreeThree)
            {
                IconSprite[i].atlas = IconAtlas2;
            }
            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotIcon.Count > 0)
            {
                IconSprite[i].atlas = IconAtlas3;
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotIcon.Contains("1"))
                {
                    IconSprite[i].atlas = IconAtlas4;
                }
                else
                {
                    IconSprite[i].atlas = IconAtlas3;
                }
                // Multiplies the current x and y by 1.2, e.g. 1 becomes 1.2, and sets z to 1.
                IconSprite[i].transform.localScale = new Vector3(1.2f * IconSprite[i].transform.localScale.x, 1.2f * IconSprite[i].transform.localScale.y, 1);
            }
            else
            {
                IconSprite[i].atlas = IconAtlas;
            }
        }
        StartLater();
    }

    /// <summary>
    /// The parameter must be an integer string, as int.Parse throws otherwise.
    /// </summary>
    public void F_ShowAlert(string Parameter)
    {
        BigWinType = int.Parse(Parameter);
        // Needs an active object named LinePanel carrying SlotsWinLineMgr; the flags set below
        // make it show all winning lines.
        slotsWinLineMgr = GameObject.Find("LinePanel").GetComponent<SlotsWinLineMgr>();
        slotsWinLineMgr.ShowWinLineInfo();
        slotsWinLineMgr.m_IsStartShowReward = true;
        slotsWinLineMgr.m_NeedShowAllLine = true;
        slotsWinLineMgr.m_once = false;

        m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0);
        if (m_ControlMgr.m_DBMgr.m_slotsDB.ChWildPos75 != null) //是否有变身77动画
        {

            // Waits three seconds so the wild-change animation can finish before the popup
            // appears.
            Invoke("LateShowBigWin", 3);
        }
        else
        {
            LateShowBigWin();
        }
    }

    void NumEnabled()
    {
        MyPos.enabled = true;
    }

    public void F_ClosedAlert()
    {
        safeUseDB();
        OnClickClose();
    }

    /// <summary>
    /// First call while not ended skips the count to the final amount and shows Collect; a later
    /// call closes, going through the top-rank delay when V_IfTopBigWin is set.
    /// </summary>
    private void OnClickClose()
    {
        if (!m_IfEnd)
        {
            closeObj.SetActive(false);
            m_IfEnd = true;
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_AutoSpinNum > 0)
            {
            }
            else
            {

            }
            ChangeAnim.enabled = false;
            m_IsAnimPlay = false;
            WinNum.text = "$" + m_WinAllNum.ToString("n0");
            for (int i = 0; i < jiezhouArr.Length; i++) //测试爆炸方法
            {
                jiezhouArr[i].playAction();
            }
            
            // Cancels every pending Invoke on this behaviour, including the four-second
            // NumEnabled, which is then run directly.
            CancelInvoke();
            NumEnabled();
            m_DelayTime2 = 0;
            Collect.SetActive(true);
        }
        else
        {
            if (m_EffSource != null)
            {
                m_EffSource.Stop();
            }

            // For a top win the popup hides and sends AddRank; Update calls OnClickClose2 after
            // m_DelayTimeTop seconds.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTopBigWin == true)
            {
                m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTopBigWin = false;
                Main.SetActive(false);
                m_IfDelayTop = true;
                m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.AddRank, "5");
            }
            else
            {
                OnClickClose2();
                if (m_EffSource != null)
                {
                    m_EffSource.Stop();
                }
            }
        }
    }

    /// <summary>
    /// Clears the line manager's reward flags, blocks it from showing the lines again, unregisters
    /// events and returns forgo to the alert manager.
    /// </summary>
    private void OnClickClose2()
    {
        if (m_EffSource != null)
        {
            m_EffSource.Stop();
        }
        GameObject.Find("LinePanel").GetComponent<SlotsWinLineMgr>().m_IsStartShowReward = false;
        GameObject.Find("LinePanel").GetComponent<SlotsWinLineMgr>().m_NeedShowAllLine = false;
        GameObject.Find("LinePanel").GetComponent<SlotsWinLineMgr>().m_WinLineDontShowAgain = true;
        UnregisterObjEvent(this);
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinSound, "10");
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
    }

    /// <summary>
    /// Marks the count as ended, so the next OnClickClose goes straight to closing.
    /// </summary>
    private void AnimEnd()
    {
        m_IfEnd = true;
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_AutoSpinNum > 0)
        {
        }
        else
        {

        }
    }

    private void StartLater()
    {
        safeUseDB();

        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        m_ControlMgr.m_DBMgr.m_slotsDB.m_BigWinShow = true;


        // The tween's x position serves as the counter: with a total of 12345, Update shows values
        // rising to "$12,345".
        ChangeAnim.to.x = m_WinAllNum;
        ChangeAnim.enabled = true;
        m_IfWait = true;
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinSound, "1");
    }

    void Update()
    {

        if(!canShowBigWin)
            return;
        // Sends SpinSound "1" on every frame while the popup is shown.
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinSound, "1");
        // No-line games, or an index with no line (id -1), turn line display off for this frame.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.F_IsExitsSlotsType(EM_SlotsGameStyle.NoLine)
           || m_ControlMgr.m_DBMgr.m_slotsDB.F_GetLineIdByIndex(lineGo) == -1)
        {
            m_IfShowLine = false;
        }

        if (!m_IfDelay2)
        {
            m_DelayGo2 += Time.deltaTime;
            if (m_DelayGo2 > m_DelayTime2)
            {
                m_IfDelay2 = true;
                if (m_IfShowLine)
                {
                }
            }
        }

        if (m_IfShowLine)
        {
            m_ShowLineGo += Time.deltaTime;
            if (m_ShowLineGo > m_ShowLineTime)
            {
                m_ShowLineGo = 0;
                m_lineId = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetLineIdByIndex(lineGo);
                m_iconNum = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetWinIconNumByLine(lineGo);
                m_lineIdBonus = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetLineBonusByIndex(lineGo);
                // Line id 0 takes the cell list from the win data; any other id takes it from the
                // rule config.
                if (m_lineId == 0)
                {
                    m_rewardStr = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetLineIdListByIndex(lineGo);
                }
                else
                {
                    m_rewardStr = m_ControlMgr.m_DBMgr.m_RuleConfig.F_GetRuleInfoById(m_lineId);
                }
                
                // The comma list needs at least IconSprite.Length integer entries; e.g. "0,4,8"
                // puts the icons of cells 0, 4 and 8 into the first three sprites.
                m_boxIndex = m_rewardStr.Split(',');
                for (int i = 0; i < IconSprite.Length; i++)
                {
                    IconSprite[i].enabled = false;
                }
                for (int i = 0; i < IconSprite.Length; i++)
                {
                    int m_okcard = int.Parse(m_boxIndex[i]);
                    IconSprite[i].spriteName = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconByIndex(m_okcard);
                    IconSprite[i].enabled = true;
                }
                // The line bonus string must parse as a float; it is shown with thousands
                // separators.
                LineBonus.text = float.Parse(m_lineIdBonus).ToString("n0");
                lineGo++;
                if (lineGo >= m_ControlMgr.m_DBMgr.m_slotsDB.V_WinRuleNum)
                {
                    lineGo = 0;
                }
            }
        }

        if (m_IfWait)
        {
            m_WaitGo += Time.deltaTime;
            if (m_WaitGo > m_delayTime)
            {
                m_IfWait = false;
                m_WaitGo = 0;
                m_NeedQuit = true;
            }
        }

        // After m_DelayTime seconds this block runs once: close button, drum sound if effects are
        // on and none is playing, and line cycling.
        if (!m_IfDelay)
        {
            m_DelayGo += Time.deltaTime;
            if (m_DelayGo > m_DelayTime)
            {
                closeObj.SetActive(true);
                m_DelayGo = 0;
                m_IfDelay = true;
                //播放啊啊啊啊啊大奖鼓声
                if ((m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0) && m_EffSource == null)
                {
                    Debuger.Log("播放bigWin声效");
                    // BigWinType is already reduced mod 3, so the else branch covers type 2.
                    if (BigWinType == 0)
                    {
                        m_EffSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(BigWinSoundEff[0], false);
                    }
                    else if (BigWinType == 1)
                    {
                        m_EffSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(BigWinSoundEff[1], false);
                    }
                    else
                    {
                        m_EffSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(BigWinSoundEff[2], false);
                    }

                }
                m_IfShowLine = true;
                // Starting the elapsed time at the full interval makes the first line load on the
                // next frame.
                m_ShowLineGo = m_ShowLineTime;//默认显示第一个线

            }
        }

        if (m_IsAnimPlay)
        {
            WinNum.text = "$" + ChangeAnim.transform.localPosition.x.ToString("n0");

            // Only an x exactly equal to the total swaps the close button for Collect.
            if (ChangeAnim.transform.localPosition.x == m_WinAllNum)
            {
                closeObj.SetActive(false);
                Collect.SetActive(true);
            }
        }

        // m_NeedQuit is never cleared, so once set every frame rewrites the final total.
        if (m_NeedQuit)
        {
            m_IsAnimPlay = false;
            ShowWinText();

        }

        if (m_IfDelayTop)
        {
            m_DelayGoTop += Time.deltaTime;
            if (m_DelayGoTop > m_DelayTimeTop)
            {
                m_IfDelayTop = false;
                OnClickClose2();
            }
        }
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickClose();
        }
    }

    private void ShowWinText()
    {
        WinNum.text = "$" + m_WinAllNum.ToString("n0");
    }
}
