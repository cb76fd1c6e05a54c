/*
 * Shows a daily bar bonus popup with the stored bonus total and plays a win sound when it starts.
 * Closing it, by the alert close or an Esc event, hides the panel and sends the total as a coin
 * event. After a three-second wait it zeroes the total, returns forgo to the alert manager and
 * sends DailyBar "1".
 */
using UnityEngine;

public class DailyBarBonus_pre : ViewBase, AlertHandler, EventHandler
{
    public AudioClip DoubleGameWinEff;
    public GameObject main;
    public UILabel TimeBarT;

    /// <summary>
    /// Set on the first close; while true, Update counts toward m_DelayTime5 and further closes are
    /// ignored.
    /// </summary>
    private bool m_IfDelay5;

    private float m_DelayGo5;

    private float m_DelayTime5 = 3f;

    public DailyBarBonus_pre()
    {
    }

    private void Start()
    {
        safeUseDB();
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DailyBar, "0");
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        InitTimaBarBonus();
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(DoubleGameWinEff, false);
    }

    private void Update()
    {
        if (!m_IfDelay5)
        {
            return;
        }
        m_DelayGo5 += Time.deltaTime;
        // The strict comparison means teardown runs on the first frame after more than 3 seconds
        // have passed.
        if (m_DelayGo5 <= m_DelayTime5)
        {
            return;
        }
        m_IfDelay5 = false;
        UnregisterObjEvent(this);
        // Zeroed only after OnClickClose has already sent the coin event with the pre-close total.
        m_ControlMgr.m_DBMgr.m_slotsDB.V_DailyBarBonusAll = 0L;
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DailyBar, "1");
    }

    private void InitTimaBarBonus()
    {
        TimeBarT.text = "$" + m_ControlMgr.m_DBMgr.m_slotsDB.V_DailyBarBonusAll.ToString("n0");
    }

    public void F_ShowAlert(string Parameter)
    {
    }

    public void F_ClosedAlert()
    {
        safeUseDB();
        OnClickClose();
    }

    private void OnClickClose()
    {
        // Both Esc and the alert close reach here, and this guard makes the coin event fire only
        // once.
        if (m_IfDelay5)
        {
            return;
        }
        m_IfDelay5 = true;
        main.SetActive(false);
        m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0f);
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, m_ControlMgr.m_DBMgr.m_slotsDB.V_DailyBarBonusAll.ToString(), "false");
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickClose();
        }
    }
}
