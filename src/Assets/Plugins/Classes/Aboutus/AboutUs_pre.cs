/*
 * An about panel shown as an alert. Start fills CopyInfo from a format string looked up by id,
 * passing the game version and a second looked-up string as its arguments. The panel closes by
 * reporting Cancel to the alert manager, either when the alert is closed or when the Esc-close
 * event arrives. The click handlers forward to phone helper actions.
 */
using System;
using UnityEngine;
public class AboutUs_pre : ViewBase, AlertHandler, EventHandler
{
	public UILabel CopyInfo;

	public void F_ShowAlert(string Parameter)
	{
	}

	public void F_ClosedAlert()
	{
		this.safeUseDB();
		this.OnClickClose();
	}

	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		if (EventId == EM_GAMEEVENT.EscCloseAlert)
		{
			this.OnClickClose();
		}
	}

	private void Start()
	{
		this.safeUseDB();
		base.RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
		string text = string.Format(ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(10037), ViewBase.m_ControlMgr.m_PhoneHelper.V_gameVerSetting, ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(50017));
		this.CopyInfo.text = text;
	}

	private void OnClickClose()
	{
		// Unregisters first, so this closing panel gets no further Esc events.
		this.UnregisterObjEvent(this);
		ViewBase.m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty, string.Empty);
	}

	private void OnClickFBLike()
	{
		ViewBase.m_ControlMgr.m_PhoneHelper.F_LikeUs();
	}

	private void OnClickSupport()
	{
		ViewBase.m_ControlMgr.m_PhoneHelper.F_SupportUser();
	}

	private void OnClickEmail()
	{
		ViewBase.m_ControlMgr.m_PhoneHelper.F_SendEmail();
	}
}
