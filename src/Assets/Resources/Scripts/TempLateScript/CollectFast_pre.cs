/*
 * Drives a button that shows either a running speed-production activity (TruboIsOn) or a video-ad
 * offer (SpeedUp). Start registers for ActiveOk and MoneyNotEnoughAd events and loads the activity
 * info, and ActiveOk reloads it. Update counts the activity's CountTime down once per second and,
 * every m_checkPicTime seconds, turns the activity on only if its image exists in resources. When
 * the time runs out or there is no info, it turns the activity off. While ads are enabled, Update
 * also requests a video whenever m_ChangeTime elapses and m_IfSpeedUpCheck is false. Clicking
 * SpeedUp opens an ad alert whose EndVideo callback posts to the server and resets the request
 * timer.
 */
using UnityEngine;
using System.Collections;

public class CollectFast_pre : ViewBase, EventHandler
{
    public GameObject TruboIsOn;
    public GameObject SpeedUp;
    public BoxCollider CollBox;
    private SettingDB.ActivityInfo m_LimitInfo;
    private float m_Refresh;
    private bool m_IfSpeedUpCheck = false;
    /// <summary>
    /// Starting at the same value as m_checkPicTime, and testing with &gt;, makes the first image
    /// check happen on the first frame rather than after 10 seconds.
    /// </summary>
    private float m_checkPicTimeGo = 10f;
    private float m_checkPicTime = 10f;
    private string m_BackImg = string.Empty;
    /// <summary>
    /// Starting at 10 against a 15-second m_ChangeTime makes the first video request come about 5
    /// seconds after ads are on, not 15.
    /// </summary>
    private float m_ChangeTimeGo = 10f;
    private float m_ChangeTime = 15f;
    /// <summary>
    /// True while the activity is not shown; SetInfoOn clears it so a "6" ad reply cannot bring
    /// SpeedUp back over the activity.
    /// </summary>
    private bool m_IfSpeedUp = true;

	// Use this for initialization
	void Start () 
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.ActiveOk, this);
        RegisterEventHandle(EM_GAMEEVENT.MoneyNotEnoughAd, this);
        m_LimitInfo = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDouble((int)SettingDB.ActiveId.SpeedProduce);
    }
	
	// Update is called once per frame
	void Update () 
    {
        if (m_ControlMgr.m_DBMgr.m_LvDB.V_IFAd)
        {
            m_ChangeTimeGo += Time.deltaTime;
            if (!m_IfSpeedUpCheck && (m_ChangeTimeGo >= m_ChangeTime))
            {
                m_ChangeTimeGo = 0f;
                m_ControlMgr.m_PhoneHelper.F_MoneyNotEnoughVideoFisrtRequest(false);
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
                    // Subtracting one instead of zeroing keeps the leftover fraction, e.g. 1.02
                    // becomes 0.02, so the countdown stays in step with real time across uneven
                    // frames.
                    m_Refresh--;
                    m_LimitInfo.CountTime --;
                }

                if (m_checkPicTimeGo > m_checkPicTime)
                {
                    m_checkPicTimeGo = 0f;
                    // The image path is "active/" plus the MD5 hash of ActiveImgAdd. The button
                    // only turns on after that image is present, and the check repeats until it
                    // is.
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
            m_LimitInfo = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDouble((int)SettingDB.ActiveId.SpeedProduce);
        }
        else if (EventId == EM_GAMEEVENT.MoneyNotEnoughAd)
        {
            string str = Parameter1;

            // Parameter1 "7" only clears the check flag. "6" shows SpeedUp and enables the
            // collider when the activity is not on, and otherwise just clears the flag. "1" hides
            // SpeedUp.
            if (str == 7.ToString())
            {
                m_IfSpeedUpCheck = false;
            }
            else if (str == 6.ToString())
            {
                if (m_IfSpeedUp)
                {
                    if (!TruboIsOn.activeSelf)
                    {
                        CollBox.enabled = true;
                        SpeedUp.SetActive(true);
                    }
                    else
                    {
                        m_IfSpeedUpCheck = false;
                    }
                }
                else
                {
                    m_IfSpeedUpCheck = false;
                }
            }
            else if (str == 1.ToString())
            {
                SpeedUp.SetActive(false);
            }
        }
    }

    public void SetInfoOn()
    {
        CollBox.enabled = true;
        TruboIsOn.SetActive(true);
        SpeedUp.SetActive(false);
        m_IfSpeedUp = false;
    }

    public void SetInfoOff()
    {
        // While SpeedUp is visible, the collider and m_IfSpeedUp are left alone so the ad button
        // stays clickable after the activity ends. TruboIsOn is hidden in either case.
        if (!SpeedUp.activeSelf)
        {
            CollBox.enabled = false;
            m_IfSpeedUp = true;
        }
        TruboIsOn.SetActive(false);
    }

    void OnClick()
    {
        if (SpeedUp.activeSelf)
        {
            m_ControlMgr.m_PhoneHelper.ClickAdType = "1";
            // The alert is given this object and the name "EndVideo", the method below that starts
            // the server sync.
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.MoneyNotEnoughAd, "1", gameObject, "EndVideo", true);
        }
        else if (TruboIsOn.activeSelf)
        {
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ActiveInfoBox, m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDoubleIndex((int)SettingDB.ActiveId.SpeedProduce), null, string.Empty, true);
        }
    }

    void EndVideo()
    {
        SyncMissionAndPay();
    }

    void SyncMissionAndPay()
    {
        System.Collections.Hashtable map = new System.Collections.Hashtable();
        map.Add("box", "1");

        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getSlotDynamicInfo",
            map, MissionAndPay_CallBack, false);
    }

    void MissionAndPay_CallBack(string xml)
    {
        // Clearing the flag and the timer here makes the next video request wait a full
        // m_ChangeTime after the reward is processed. The reply xml itself is handed to LvDB.
        m_IfSpeedUpCheck = false;
        m_ChangeTimeGo = 0f;
        m_ControlMgr.m_DBMgr.m_LvDB.UserCollect_CallBack(xml);
    }
}
