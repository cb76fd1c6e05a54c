/*
 * Shows a Facebook gift. Start asks the settings record to begin the bonus, and each
 * FacebookBonusEvent result switches between the loading, bonus and expired views. Collect shows
 * loading and requests the bonus. A "2" result sends an add-coin event with the flag from
 * F_ShowAlert, dims the backdrop and closes after 3 seconds through Update, while "3" closes at
 * once.
 */
using System;
using UnityEngine;

public class FaceBookBonus_pre : ViewBase, AlertHandler, EventHandler
{
    public GameObject GiftExpired;
    public GameObject LoadingObj;
    public GameObject BonusObj;

    public UILabel FBBTitle;
    public UILabel FBBCoins;

    private bool m_IfScence = false;

    private bool m_IfDelay3 = false;
    private float m_DelayGo3;
    private float m_DelayTime3 = 3;

    private void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        RegisterEventHandle(EM_GAMEEVENT.FacebookBonusEvent, this);

        m_ControlMgr.m_DBMgr.m_SettingDB.F_StartFacebookBonus();
    }
    
    void Update()
    {
        if (m_IfDelay3)
        {
            m_DelayGo3 += Time.deltaTime;
            if (m_DelayGo3 > m_DelayTime3)
            {
                m_IfDelay3 = false;
                OnClickClose();
            }
        }
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        // Esc is received but ignored here.
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
        }
        else if (EventId == EM_GAMEEVENT.FacebookBonusEvent)
        {
            //收到时间控制 并且设置领取
            if (Parameter1 == "0")
            {
                FBBTitle.text = m_ControlMgr.m_DBMgr.m_SettingDB.V_FacebookBonusDesc;
                // The coin value must be an integer string or long.Parse throws; "25000" shows as
                // "$25,000".
                FBBCoins.text = "$" + long.Parse(m_ControlMgr.m_DBMgr.m_SettingDB.V_FacebookBonusCoins).ToString("n0");
                LoadingObj.SetActive(false);
                BonusObj.SetActive(true);
            }
            else if(Parameter1 == "1")
            {
                LoadingObj.SetActive(false);
                GiftExpired.SetActive(true);
            }
            else if (Parameter1 == "2")
            {
                // Both branches send OnlyAddCoinAdmin, and only the last argument follows
                // m_IfScence. The amount comes from V_FacebookBonusAddCoins, not from the coin
                // text shown.
                if (m_IfScence)
                {
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin,
                        m_ControlMgr.m_DBMgr.m_SettingDB.V_FacebookBonusAddCoins.ToString(), "true");
                }
                else
                {
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin,
                        m_ControlMgr.m_DBMgr.m_SettingDB.V_FacebookBonusAddCoins.ToString(), "false");
                }
                BonusObj.SetActive(false);
                m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0.2f);
                m_IfDelay3 = true;
            }
            else if (Parameter1 == "3")
            {
                OnClickClose();
            }
        }
    }
    #region AlertHandle
    public void F_ShowAlert(string Parameter)
    {
        if (Parameter == "0")
            m_IfScence = true;
        else
            m_IfScence = false;
    }

    public void F_ClosedAlert()
    {

    }
    #endregion

    private void OnClickCollect()
    {
        LoadingObj.SetActive(true);
        BonusObj.SetActive(false);
        m_ControlMgr.m_DBMgr.m_SettingDB.F_GetFacebookBonus();
    }

    /// <summary>
    /// Drops the event registrations and reports forgo to the alert manager.
    /// </summary>
    private void OnClickClose()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
    }
}
