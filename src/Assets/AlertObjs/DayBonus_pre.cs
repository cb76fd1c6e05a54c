/*
 * Simple daily bonus alert set up in Start. It shows the consecutive-day count, or hides that
 * label when the count is zero, and shows how many days can be collected. Close, collect and Esc
 * all go through OnClickClose, which plays the close sound when effects are on, unregisters events
 * and reports Cancel to the alert manager.
 */
using UnityEngine;

public class DayBonus_pre : ViewBase, AlertHandler, EventHandler
{
	public UILabel ContineDayNum;
	public UILabel CollectNumLab;

	public AudioClip CloseSound;
	// Use this for initialization
	void Start () {
		safeUseDB ();
		RegisterEventHandle (EM_GAMEEVENT.EscCloseAlert, this);
		int Day = m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerDayPayBonus.day;
		if (Day > 0) {
			// String 10042 is a template that receives the day count.
			ContineDayNum.text = string.Format (m_ControlMgr.m_DBMgr.F_GetStrById (10042), Day);
				} else {
			ContineDayNum.enabled = false;
				}
		GetCanCollectNum ();
	}

	// Update is called once per frame
	void Update () {
	}
	/// <summary>
	/// Nothing happens here; all setup is in Start.
	/// </summary>
	public void F_ShowAlert(string Parameter)
	{
	}
	public void F_ClosedAlert()
	{
		safeUseDB ();
		OnClickClose ();
	}
	public void HandleEventMsg (EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		if (EventId == EM_GAMEEVENT.EscCloseAlert)
		{
			OnClickClose ();
		}
	}
	void OnClickClose()
	{
		if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
		{
			m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip (CloseSound, false);
		}
		UnregisterObjEvent (this);
		m_ControlMgr.m_AlertMgr.F_SetAlertRetVal (EM_AlertRetVal.Cancel, string.Empty, string.Empty);
	}
	void OnClickCollect()
	{
		OnClickClose ();
	}
	void GetCanCollectNum()
	{
		// Shows the day count plus one, capped at 5; for example, day 2 gives 3, and day 4 or more
		// gives 5.
		int x = m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerDayPayBonus.day + 1;
		if (x > 4) 
		{
			x = 5;
		}
		CollectNumLab.text = x.ToString ("n0");
	}
	
}
