/*
 * Shows a welcome coin amount taken from the level data, and closes itself after 6 seconds or on
 * the Esc event. Closing sends OnlyAddCoinAdmin with the amount, clears the new-player flag,
 * unregisters the handler and reports forgo.
 */
using System;

public class WelcomeBonus_pre : ViewBase, AlertHandler, EventHandler
{
    public UILabel CoinLab;

    private long NewCoins = 0;

    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        InitLab();
        Invoke("OnClickClose", 6.0f);
    }

    private void InitLab()
    {
        // The amount is shown with group separators, e.g. 5000 displays as "$ 5,000".
        NewCoins = (int)m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint;
        CoinLab.text = "$ " + NewCoins.ToString("n0");
    }

    void Update()
    {

    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickClose();
        }
    }

    public void F_ShowAlert(string Parameter)
    {


    }

    public void F_ClosedAlert()
    {


    }

    void OnClickClose()
    {
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, NewCoins.ToString(), "true");
        m_ControlMgr.m_DBMgr.m_LvDB.V_isNew = false;
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
    }
}
