/*
 * Shows a cooldown activity button whose title and countdown label take turns every 3 seconds.
 * Start registers for ActiveOk and loads the Cooldown activity info, and each ActiveOk event
 * reloads it. Update decrements CountTime once per accumulated second and rewrites the countdown
 * text. Every 10 seconds it turns the button on if the activity image, the MD5 of ActiveImgAdd
 * under "active/", exists in resources. It turns everything off when the info is missing or the
 * time reaches zero. Clicking opens the activity info alert.
 */
using UnityEngine;

public class CoolDownShopping_pre : ViewBase, EventHandler
{
    public UILabel Title;
    public UILabel CoolDown;
    public UISprite CollDownBg;
    public BoxCollider CollBox;
    private bool m_IfStartChange = false;
    private float m_ChangeTime = 3f;
    private float m_ChangeTimeGo = 0f;
    private SettingDB.ActivityInfo m_LimitInfo;
    private float m_Refresh;
    private float m_checkPicTimeGo = 10f;
    private float m_checkPicTime = 10f;
    private string m_BackImg = string.Empty;
    // Use this for initialization
	void Start () 
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.ActiveOk, this);
        m_LimitInfo = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDouble((int)SettingDB.ActiveId.Cooldown);
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (m_IfStartChange)
        {
            m_ChangeTimeGo += Time.deltaTime;

            // Each time m_ChangeTime passes, whichever label is showing is hidden and the other is
            // shown.
            if (m_ChangeTimeGo > m_ChangeTime)
            {
                m_ChangeTimeGo = 0f;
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
                if (m_Refresh >= 1f)
                {
                    // Subtracting one keeps the fractional remainder so the displayed seconds
                    // follow real time.
                    m_Refresh--;
                    m_LimitInfo.CountTime --;
                    SetInfoStr();
                }

                if (m_checkPicTimeGo > m_checkPicTime)
                {
                    m_checkPicTimeGo = 0f;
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
            m_LimitInfo = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDouble((int)SettingDB.ActiveId.Cooldown);
        }
    }

    private void SetInfoStr()
    {
        // Days are folded into hours so the label never shows a day field. For example, 90061
        // seconds is 1 day 1:01:01 and displays as 25:01:01.
        System.TimeSpan lefttime = new System.TimeSpan(0, 0, m_LimitInfo.CountTime);
        if (lefttime.Days > 0)
        {
            CoolDown.text = string.Format("{0:D2}:{1:D2}:{2:D2}", lefttime.Days * 24 + lefttime.Hours, lefttime.Minutes, lefttime.Seconds);
        }
        else
        {
            CoolDown.text = string.Format("{0:D2}:{1:D2}:{2:D2}", lefttime.Hours, lefttime.Minutes, lefttime.Seconds);
        }
    }

    public void SetInfoOn()
    {
        m_IfStartChange = true;
        m_ChangeTimeGo = 0f;
        CollDownBg.gameObject.SetActive(true);
        // The title is forced on only when both labels are hidden, as on the first call. Repeated
        // calls every 10 seconds then keep whichever label is current.
        if (!CoolDown.gameObject.activeSelf && !Title.gameObject.activeSelf)
        {
            CoolDown.gameObject.SetActive(false);
            Title.gameObject.SetActive(true);
        }
        CollBox.enabled = true;
    }

    public void SetInfoOff()
    {
        m_IfStartChange = false;
        CollDownBg.gameObject.SetActive(false);
        CoolDown.gameObject.SetActive(false);
        Title.gameObject.SetActive(false);
        CollBox.enabled = false;
    }

    void OnClickColl()
    {
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ActiveInfoBox, m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDoubleIndex((int)SettingDB.ActiveId.Cooldown));
    }
}
