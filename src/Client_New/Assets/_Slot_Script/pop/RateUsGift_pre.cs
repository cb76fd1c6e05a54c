/*
 * Rate-us reward popup that grants 5000 coins whenever it closes, whether by Esc, by the collect
 * button or by the alert manager closing it.
 */
using UnityEngine;

public class RateUsGift_pre : ViewBase, AlertHandler, EventHandler 
{
    public void F_ShowAlert(string Parameter)
    {

    }

    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickClose();
        }  
    }

    public void F_ClosedAlert()
    {
        safeUseDB();
        OnClickClose();
    }

    private void OnClickCollect()
    {
        OnClickClose();
    }

    /// <summary>
    /// Announces the 5000 through OnlyAddCoinAdmin and adds them to the points, then unregisters
    /// and reports forgo.
    /// </summary>
    private void OnClickClose()
    {
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, "5000", "true");
        m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(5000);

        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
    }
}
