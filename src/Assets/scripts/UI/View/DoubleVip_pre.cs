/*
 * Shows or hides the Father and Eff objects for the activity record that the setting database
 * returns for key 6, and reloads that record whenever an ActiveOk event arrives. Each frame, while
 * the record's CountTime is above zero, it counts down one unit per elapsed second. Every 10
 * seconds it checks whether a local resource named from the hash of the record's image address
 * exists and shows the objects if so. It hides them on any frame where the record is null or the
 * countdown has reached zero.
 */
using System;
using UnityEngine;

public class DoubleVip_pre : ViewBase, EventHandler
{
    public GameObject Father;
    public GameObject Eff;
    SettingDB.ActivityInfo m_LimitInfo = null;
    float m_Refresh = 0;
    /// <summary>
    /// Starting equal to the interval means the strict greater-than check passes on the first frame
    /// with a nonzero deltaTime, so the first resource check happens at once.
    /// </summary>
    float m_checkPicTimeGo = 10;
    float m_checkPicTime = 10;
    string m_BackImg = string.Empty;

    void Start()
    {
        safeUseDB();

        RegisterEventHandle(EM_GAMEEVENT.ActiveOk, this);

        m_LimitInfo = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDouble(6);
    }

    void Update()
    {
        m_checkPicTimeGo += Time.deltaTime;

        if (m_LimitInfo != null)
        {
            if (m_LimitInfo.CountTime > 0)
            {
                m_Refresh += Time.deltaTime;

                if (m_Refresh >= 1.0f)
                {
                    // Subtracting one instead of zeroing keeps the fractional carry, so 1.03
                    // leaves 0.03. Only one unit is counted per frame, even after a frame longer
                    // than two seconds.
                    m_Refresh--;
                    m_LimitInfo.CountTime--;
                }

                if (m_checkPicTimeGo > m_checkPicTime)
                {
                    m_checkPicTimeGo = 0;
                    m_BackImg = "active/" + m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(m_LimitInfo.ActiveImgAdd);

                    // A missing file does not hide anything, so once shown the objects stay
                    // visible until the countdown ends.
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
            m_LimitInfo = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDouble(6);
        }
    }

    public void SetInfoOn()
    {
        Father.SetActive(true);
        Eff.SetActive(true);
    }

    public void SetInfoOff()
    {
        Father.SetActive(false);
        Eff.SetActive(false);
    }
}
