/*
 * Shows a Facebook login prompt with a bonus figure. It closes on the Escape event or on the alert
 * manager's close callback; closing changes scene, unregisters the event and reports Cancel.
 */
using System;
using UnityEngine;

public class FacebookLogin_pre : ViewBase, AlertHandler, EventHandler
{
    public UILabel FBNum1;

    public void F_ShowAlert(string Parameter)
    {
    }

    public void F_ClosedAlert()
    {
        safeUseDB();
        this.OnClickClose();
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            this.OnClickClose();
        }
    }

    private void OnClickClose()
    {
		ViewBase.m_ControlMgr.m_DBMgr.F_ChangeScence("Scence", true, true, false, false);
        base.UnregisterObjEvent(this);
        ViewBase.m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty, string.Empty);
    }

    private void OnClickFacebook()
    {
        ViewBase.m_ControlMgr.m_FbHelper.FB_CallFBLogin(null);
    }

    private void Start()
    {
        safeUseDB();
        base.RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        // V_fbShowBonus is parsed as an integer and shown with group separators, so "50000"
        // becomes 50,000. A non-numeric value makes int.Parse throw here.
        FBNum1.text = int.Parse(ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_fbShowBonus).ToString("n0");
    }
    private void Update()
    {

    }
}
