/*
 * Shows a countdown badge for an activity record loaded with F_GetDouble(11) and reloads that
 * record on each ActiveOk event. Update ticks the record's CountTime down by one per elapsed
 * second and rewrites the three countdown labels. Every 7 seconds, it checks whether the activity
 * image exists in resources and, if so, calls SetInfoOn to show the badge. A null record or a zero
 * count calls SetInfoOff every frame. While the badge is shown, the title and countdown labels
 * swap every 3 seconds, and the one-shot X2/X3 burst effect is re-armed every 120 seconds.
 */
using UnityEngine;
using System;

public class GiftDouble_pre : ViewBase ,EventHandler
{
	public GameObject MainEff;
	public GameObject X2MainEff;
	public GameObject X3MainEff;
	public GameObject X2Eff;
	public GameObject X3Eff;
	public UILabel CollDown2;
	public UILabel CollDown3;
	public GameObject Father;
	public UILabel Title;
	public UILabel CoolDown;
	public BoxCollider CollBox;
	public GameObject Eff;
	/// <summary>
	/// Update decrements CountTime on this object directly, so the countdown lives in the shared
	/// record until HandleEventMsg replaces it.
	/// </summary>
	private SettingDB.ActivityInfo m_LimitInfo;
	private float m_Refresh;
	private bool m_IfStartChange = false;
	private float m_ChangeTimeGo = 0;
	private float m_ChangeTimeGo2 = 0;
	/// <summary>
	/// Starts at 3 rather than 0, so the first image check happens about 4 seconds after start
	/// instead of 7.
	/// </summary>
	private float m_checkPicTimeGo = 3;
	private float m_checkPicTime = 7;
	private string m_BackImg = string.Empty;
	private float m_ChangeTime = 3;
	/// <summary>
	/// Lets SetInfoOn show X2Eff/X3Eff once; Update sets it back to true each time m_ChangeTimeGo2
	/// passes m_ChangeTime2.
	/// </summary>
	private bool m_IfEff = true;
	private bool m_IfStartChange2 = true;
	private float m_ChangeTime2 = 120;
	
	void Start ()
	{
		// Called before any m_ControlMgr access in this class.
		safeUseDB ();
		RegisterEventHandle (EM_GAMEEVENT.ActiveOk,this);
		m_LimitInfo = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDouble (11);
	}
	void Update ()
	{
		if (m_IfStartChange2) {
			m_ChangeTimeGo2 += Time.deltaTime;
			if (m_ChangeTimeGo2 > m_ChangeTime2) {
				m_ChangeTimeGo2 = 0;
				if(!m_IfEff){
					m_IfEff = true;
				}
			}
		}
		
		if (m_IfStartChange) {
			m_ChangeTimeGo += Time.deltaTime;
			if (m_ChangeTimeGo > m_ChangeTime) {
				m_ChangeTimeGo = 0;
				if (Title.gameObject.activeSelf) {
					CoolDown.gameObject.SetActive (true);
					Title.gameObject.SetActive (false);
				} else {
					CoolDown.gameObject.SetActive (false);
					Title.gameObject.SetActive (true);
				}
			}
		}
		// This timer keeps counting even while there is no record, so the check can fire on the
		// first frame a record with time left appears.
		m_checkPicTimeGo += Time.deltaTime;
		if (m_LimitInfo != null) {
			if (m_LimitInfo.CountTime > 0) {
				m_Refresh += Time.deltaTime;
				if (m_Refresh >= 1) {
					// Subtracting 1 instead of resetting keeps the leftover fraction: a frame that
					// brings m_Refresh to 1.03 leaves 0.03. At most one second is taken per frame,
					// and any extra carries over to the next frame.
					m_Refresh--;
					m_LimitInfo.CountTime--;
					SetInfoStr ();
				}
				if (m_checkPicTimeGo > m_checkPicTime) {
					m_checkPicTimeGo = 0;
					// The resource key is "active/" followed by the hash m_PhoneHelper returns for
					// ActiveImgAdd.
					m_BackImg = "active/" + m_ControlMgr.m_PhoneHelper.CalculateMD5Hash (m_LimitInfo.ActiveImgAdd);
					
					if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes (m_BackImg)) {
						// Runs again on every check while the image exists, and each call restarts
						// the title/countdown swap timer.
						SetInfoOn ();
					}
				}
			} else {
				SetInfoOff ();
			}
		} else {
			SetInfoOff ();
		}
	}
	public void HandleEventMsg (EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		if (EventId == EM_GAMEEVENT.ActiveOk) {
			m_LimitInfo = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDouble (11);
		}
	}
	void SetInfoStr ()
	{		
		// Example: 90061 seconds is 1 day 1:01:01, so the Days branch prints "25:01:01" with days
		// folded into hours. When Days is 0, the extra term adds nothing, so all three labels get
		// the same text in both branches.
		TimeSpan _TimeSpan = new TimeSpan (0, 0, m_LimitInfo.CountTime);
		if (_TimeSpan.Days > 0) {
			CoolDown.text = string.Format ("{0:00}:{1:00}:{2:00}", _TimeSpan.Days * 24 + _TimeSpan.Hours, _TimeSpan.Minutes, _TimeSpan.Seconds);
			CollDown2.text = string.Format ("{0:00}:{1:00}:{2:00}", _TimeSpan.Days * 24 + _TimeSpan.Hours, _TimeSpan.Minutes, _TimeSpan.Seconds);
			CollDown3.text = string.Format ("{0:00}:{1:00}:{2:00}", _TimeSpan.Days * 24 + _TimeSpan.Hours, _TimeSpan.Minutes, _TimeSpan.Seconds);
		} else {
			CoolDown.text = string.Format ("{0:00}:{1:00}:{2:00}", _TimeSpan.Hours, _TimeSpan.Minutes, _TimeSpan.Seconds);
			CollDown2.text = string.Format ("{0:00}:{1:00}:{2:00}", _TimeSpan.Days * 24 + _TimeSpan.Hours, _TimeSpan.Minutes, _TimeSpan.Seconds);
			CollDown3.text = string.Format ("{0:00}:{1:00}:{2:00}", _TimeSpan.Days * 24 + _TimeSpan.Hours, _TimeSpan.Minutes, _TimeSpan.Seconds);
			
		}
	}
	public void SetInfoOn ()
	{
		m_IfStartChange = true;
		m_ChangeTimeGo = 0;
		Father.SetActive (true);
		Eff.SetActive(true);
		// After SetInfoOff, both labels are hidden, so the first show starts with the title.
		if (!CoolDown.gameObject.activeSelf && !Title.gameObject.activeSelf) {
			CoolDown.gameObject.SetActive (false);
			Title.gameObject.SetActive (true);
		}	
		int nNowIndex = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetActiveEff(11);
		// Only the indices 2 and 3 switch variants; any other value leaves the main effects as
		// SetInfoOff left them (MainEff on).
		if(nNowIndex ==2)
		{
			MainEff.SetActive (false);
			X2MainEff.SetActive (true);
			X3MainEff.SetActive (false);
		}
		else if(nNowIndex ==3)
		{
			MainEff.SetActive (false);
			X2MainEff.SetActive (false);
			X3MainEff.SetActive (true);
		}
		// The flag is consumed even when the index is neither 2 nor 3; until it is re-armed, both
		// burst effects stay hidden.
		if (m_IfEff) {
			m_IfEff = false;
			m_ChangeTimeGo2 = 0;
			if(nNowIndex ==2)
			{
				X2Eff.SetActive (true);
				X3Eff.SetActive (false);
			}
			else if(nNowIndex ==3)
			{
				X2Eff.SetActive(false);
				X3Eff.SetActive(true);
			}
		} else {
			X2Eff.SetActive(false);
			X3Eff.SetActive(false);
		}
	}
	public void SetInfoOff ()
	{
		m_IfStartChange = false;
		Father.SetActive (false);
		Eff.SetActive(false);
		CoolDown.gameObject.SetActive (false);
		Title.gameObject.SetActive (false);
		MainEff.SetActive(true);
		X2MainEff.SetActive(false);
		X3MainEff.SetActive(false);
		X2Eff.SetActive(false);
		X3Eff.SetActive(false);
	}
	void OnClick ()
	{
		// Opens the ActiveInfoBox alert for the index F_GetDoubleIndex(11) returns.
		m_ControlMgr.m_AlertMgr.F_ShowAlert (EM_AlertStyle.ActiveInfoBox, m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDoubleIndex(11), null, "",true);
	}
}
