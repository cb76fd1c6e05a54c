/*
 * Drives a countdown badge for the activity record that the setting database returns for key 1,
 * using the same per-second countdown and periodic resource check as the other badge. While the
 * badge is shown, the Title and CoolDown labels swap every 3 seconds. Three labels show the
 * remaining time. SetInfoOn picks the X2 or X3 effects from F_GetActiveEff(1). A separate
 * 120-second timer lets the one-shot X2Eff/X3Eff burst play again. An ActiveOk event reloads the
 * record and shows the badge at once when time remains. A click opens an alert for that activity.
 */
using System;
using UnityEngine;

public class ExpDouble_pre : ViewBase, EventHandler
{
    public GameObject MainEff;
    public GameObject X2MainEff;
    public GameObject X3MainEff;
    public GameObject X2Eff;
    public GameObject X3Eff;
    public UILabel CollDown2;
    public UILabel CollDown3;
    public GameObject Father;
    public UILabel Title;
    public UILabel CoolDown;
    public BoxCollider CollBox;
    public GameObject Eff;
    SettingDB.ActivityInfo m_LimitInfo = null;
    float m_Refresh = 0;
    bool m_IfStartChange = false;
    float m_ChangeTimeGo = 0;
    float m_ChangeTimeGo2 = 0;
    /// <summary>
    /// Starting one second short of the 7-second interval makes the first resource check come about
    /// one second after start.
    /// </summary>
    float m_checkPicTimeGo = 6;
    float m_checkPicTime = 7;
    string m_BackImg = string.Empty;
    float m_ChangeTime = 3;
    bool m_IfEff = true;
    /// <summary>
    /// While this is true, the 120-second re-arm timer below runs every frame.
    /// </summary>
    bool m_IfStartChange2 = true;
    float m_ChangeTime2 = 120;

    void Start()
    {
        safeUseDB();

        RegisterEventHandle(EM_GAMEEVENT.ActiveOk, this);

        m_LimitInfo = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDouble(1);
    }

    void Update()
    {
        if (m_IfStartChange2)
        {
            m_ChangeTimeGo2 += Time.deltaTime;

            if (m_ChangeTimeGo2 > m_ChangeTime2)
            {
                m_ChangeTimeGo2 = 0;

                // Re-arming m_IfEff lets the next SetInfoOn show the burst effect once more.
                if (!m_IfEff)
                {
                    m_IfEff = true;
                }
            }
        }

        if (m_IfStartChange)
        {
            m_ChangeTimeGo += Time.deltaTime;

            if (m_ChangeTimeGo > m_ChangeTime)
            {
                m_ChangeTimeGo = 0;

                // If neither label is active, this branch activates Title. From then on the two
                // labels alternate, each shown for 3 seconds.
                if (Title.gameObject.activeSelf)
                {
                    CoolDown.gameObject.SetActive(true);
                    Title.gameObject.SetActive(false);
                }
                else
                {
                    CoolDown.gameObject.SetActive(false);
                    Title.gameObject.SetActive(true);
                }
            }
        }

        m_checkPicTimeGo += Time.deltaTime;

        if (m_LimitInfo != null)
        {
            if (m_LimitInfo.CountTime > 0)
            {
                m_Refresh += Time.deltaTime;

                if (m_Refresh >= 1.0f)
                {
                    m_Refresh--;
                    m_LimitInfo.CountTime--;
                    // The labels change only when a whole second is counted, so they hold their
                    // previous text until the first tick.
                    SetInfoStr();
                }

                if (m_checkPicTimeGo > m_checkPicTime)
                {
                    m_checkPicTimeGo = 0;
                    m_BackImg = "active/" + m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(m_LimitInfo.ActiveImgAdd);

                    if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_BackImg))
                    {
                        SetInfoOn();
                    }
                }
            }
            else
            {
                SetInfoOff();
            }
        }
        else
        {
            SetInfoOff();
        }
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.ActiveOk)
        {
            m_LimitInfo = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDouble(1);

            // This path calls SetInfoOn without the resource-file check used in Update.
            if (m_LimitInfo != null)
            {
                if (m_LimitInfo.CountTime > 0)
                {
                    SetInfoOn();
                }
            }
        }
    }

    void SetInfoStr()
    {
        // Days are folded into hours for display. For example, 90061 seconds is 1 day, 1:01:01,
        // and shows as "25:01:01".
        TimeSpan t = new TimeSpan(0, 0, m_LimitInfo.CountTime);

        if (t.Days > 0)
        {
            CoolDown.text = string.Format("{0:00}:{1:00}:{2:00}", t.Days * 24 + t.Hours, t.Minutes, t.Seconds);
            CollDown2.text = string.Format("{0:00}:{1:00}:{2:00}", t.Days * 24 + t.Hours, t.Minutes, t.Seconds);
            CollDown3.text = string.Format("{0:00}:{1:00}:{2:00}", t.Days * 24 + t.Hours, t.Minutes, t.Seconds);
        }
        else
        {
            CoolDown.text = string.Format("{0:00}:{1:00}:{2:00}", t.Hours, t.Minutes, t.Seconds);
            CollDown2.text = string.Format("{0:00}:{1:00}:{2:00}", t.Hours, t.Minutes, t.Seconds);
            CollDown3.text = string.Format("{0:00}:{1:00}:{2:00}", t.Hours, t.Minutes, t.Seconds);
        }
    }

    public void SetInfoOn()
    {
        m_IfStartChange = true;
        // Resetting restarts the 3-second label phase. Because Update calls this method about
        // every 7 seconds, each swap cycle restarts at that point.
        m_ChangeTimeGo = 0;
        Father.SetActive(true);
        Eff.SetActive(true);

        if (!CoolDown.gameObject.activeSelf && !Title.gameObject.activeSelf)
        {
            CoolDown.gameObject.SetActive(false);
            Title.gameObject.SetActive(true);
        }

        // An id other than 2 or 3 leaves X2MainEff and X3MainEff in their current state.
        int id = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetActiveEff(1);
        if (id == 2)
        {
            X2MainEff.SetActive(true);
            X3MainEff.SetActive(false);
        }
        else if (id == 3)
        {
            X2MainEff.SetActive(false);
            X3MainEff.SetActive(true);
        }

        // Update repeats SetInfoOn about every 7 seconds. So a burst shown by one call is turned
        // off by the next call, about 7 seconds later. It stays off until the 120-second timer
        // re-arms m_IfEff.
        if (m_IfEff)
        {
            m_IfEff = false;
            m_ChangeTimeGo2 = 0;

            if (id == 2)
            {
                X2Eff.SetActive(true);
                X3Eff.SetActive(false);
            }
            else if (id == 3)
            {
                X2Eff.SetActive(false);
                X3Eff.SetActive(true);
            }
        }
        else
        {
            X2Eff.SetActive(false);
            X3Eff.SetActive(false);
        }
    }

    public void SetInfoOnBox()
    {
    }

    public void SetInfoOff()
    {
        m_IfStartChange = false;
        Father.SetActive(false);
        Eff.SetActive(false);

        CoolDown.gameObject.SetActive(false);
        Title.gameObject.SetActive(false);

        X2MainEff.SetActive(false);
        X3MainEff.SetActive(false);

        X2Eff.SetActive(false);
        X3Eff.SetActive(false);
    }

    void OnClick()
    {
        // The alert's content index comes from F_GetDoubleIndex(1), which uses the same key as the
        // record in F_GetDouble(1).
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ActiveInfoBox, m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDoubleIndex(1), null, string.Empty, true);
    }
}
