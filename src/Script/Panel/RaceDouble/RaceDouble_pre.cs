/*
 * Shows a limited-time activity badge for settings entry 14 while its CountTime, in seconds, is
 * above zero. Start and each ActiveOk event fetch the entry and call SetInfoOn. Update then counts
 * CountTime down once per second, swaps the title and countdown labels every 3 seconds, and every
 * 10 seconds enables the click box if the activity image file exists. Once the entry is missing or
 * the count reaches zero, Update calls SetInfoOff on every frame, and a click opens the activity
 * alert box.
 */
using UnityEngine;

public class RaceDouble_pre : ViewBase, EventHandler
{
    public GameObject Father;
    public UILabel Title;
    public UILabel CoolDown;
    public BoxCollider CollBox;
    public GameObject Eff;
    SettingDB.ActivityInfo m_LimitInfo;

    /// <summary>
    /// Seconds accumulated toward the next one-second tick of CountTime.
    /// </summary>
    private float m_Refresh = 0;
    private bool m_IfStartChange = false;
    private float m_ChangeTime = 3f;
    private float m_ChangeTimeGo = 0f;

    /// <summary>
    /// Starts equal to the interval, so the first image check happens on the first frame with a
    /// positive deltaTime.
    /// </summary>
    private float m_checkPicTimeGo = 10f;
    private float m_checkPicTime = 10f;
    private string m_BackImg = "";
    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.ActiveOk, this);
        m_LimitInfo = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDouble(14);
        if (m_LimitInfo != null && m_LimitInfo.CountTime > 0)
        {
            SetInfoOn();
        }
    }

    void Update()
    {
        // Every 3 s the visible label flips, from title to countdown or from countdown to title.
        if (m_IfStartChange)
        {
            m_ChangeTimeGo += Time.deltaTime;
            if (m_ChangeTimeGo > m_ChangeTime)
            {
                m_ChangeTimeGo = 0;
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
                if (m_Refresh >= 1)
                {
                    // Subtracting 1 rather than zeroing keeps the fraction, so ticks average one
                    // per second; at most one tick is taken per frame.
                    m_Refresh--;
                    m_LimitInfo.CountTime--;
                    SetInfoStr();
                }
                if (m_checkPicTimeGo > m_checkPicTime)
                {
                    m_checkPicTimeGo = 0f;
                    // The path is "active/" plus the MD5 hash of ActiveImgAdd; the collider is
                    // enabled only once that file exists.
                    m_BackImg = "active/" + m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(m_LimitInfo.ActiveImgAdd);
                    if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_BackImg))
                    {
                        SetInfoOnBox();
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
            m_LimitInfo = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDouble(14);
            if (m_LimitInfo != null && m_LimitInfo.CountTime > 0)
            {
                SetInfoOn();
            }
        }
    }

    void SetInfoStr()
    {
        // CountTime is taken as seconds, and days are folded into hours so hours can exceed 24.
        // Example: 90061 s is 1 day 1:01:01 and shows as "25:01:01".
        System.TimeSpan LimitTime = new System.TimeSpan(0, 0, m_LimitInfo.CountTime);
        if (LimitTime.Days > 0)
        {
            CoolDown.text = string.Format("{0:00}:{1:00}:{2:00}", LimitTime.Days * 24 + LimitTime.Hours, LimitTime.Minutes, LimitTime.Seconds);
        }
        else
        {
            CoolDown.text = string.Format("{0:00}:{1:00}:{2:00}", LimitTime.Hours, LimitTime.Minutes, LimitTime.Seconds);
        }
    }

    public void SetInfoOn()
    {
        m_IfStartChange = true;
        m_ChangeTimeGo = 0;
        Father.SetActive(true);
        Eff.SetActive(true);
        // If neither label is active, the title is shown first so the 3-second swap has something
        // to flip.
        if (!CoolDown.gameObject.activeSelf && !Title.gameObject.activeSelf)
        {
            CoolDown.gameObject.SetActive(false);
            Title.gameObject.SetActive(true);
        }
    }

    public void SetInfoOnBox()
    {
        CollBox.enabled = true;
    }

    public void SetInfoOff()
    {
        // Clears everything SetInfoOn turned on and also disables the collider that SetInfoOnBox
        // enabled.
        m_IfStartChange = false;
        Father.SetActive(false);
        Eff.SetActive(false);
        CoolDown.gameObject.SetActive(false);
        Title.gameObject.SetActive(false);
        CollBox.enabled = false;
    }

    void OnClick()
    {
        // Opens the activity alert using the index the settings DB returns for entry 14.
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ActiveInfoBox, m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDoubleIndex(14), null, "", true);
    }
}
