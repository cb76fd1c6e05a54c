/*
 * Contact popup offering email and Facebook actions, closed by Esc or the close button with a
 * forgo result.
 */
using UnityEngine;

public class ContactUs_pre : ViewBase, AlertHandler, EventHandler
{
    void Start()
    {
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
    }

    public void F_ShowAlert(string Parameter)
    {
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

    /// <summary>
    /// Opens email and records a click_help tracking event.
    /// </summary>
    void OnClickEmail()
    {
        m_ControlMgr.m_PhoneHelper.F_SendEmail();
        m_ControlMgr.m_PhoneHelper.GetEventTrack("click_help", "CLICK", "UI", 1);
    }

    void OnClickClose()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
    }

    void OnClickFB()
    {
        m_ControlMgr.m_PhoneHelper.F_LikeUs();
    }

    void OnEnable()
    {
        Debug.Log("查询fb状态");
    }
}
