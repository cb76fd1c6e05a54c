/*
 * Shows a time-limited activity button read from the settings store as activity 13. Start loads
 * the activity, and each ActiveOk event reloads it and turns the button on when time is left.
 * Update counts CountTime down once per second and swaps the title and countdown every 3 seconds.
 * It enables the click box once the activity image is cached, and hides everything when time runs
 * out or there is no activity.
 */
using UnityEngine;

public class WinDouble_pre : ViewBase, EventHandler {

	public GameObject Father;
	public UILabel Title;
	public UILabel CoolDown;
	public BoxCollider CollBox;

	public GameObject Eff;
	private SettingDB.ActivityInfo m_LimitInfo;
	private float m_Refresh;
	
	private bool m_IfStartChange;
	private float m_ChangeTimeGo;				//切换用
	
	/// <summary>
	/// Seconds that the title or the countdown stays visible before the two swap.
	/// </summary>
	private float m_ChangeTime = 3; //icon切换
	/// <summary>
	/// Starts equal to m_checkPicTime, so the image check runs on the first frame that counts down.
	/// </summary>
	private float m_checkPicTimeGo = 10; //下载检查用
	private float m_checkPicTime = 10;  // 10秒检查一次
	
	private string m_BackImg = string.Empty;
	
	void Start () {
		safeUseDB ();
		RegisterEventHandle (EM_GAMEEVENT.ActiveOk, this);
		m_LimitInfo = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDouble(13);
	}
	
	public void HandleEventMsg (EM_GAMEEVENT EventId, string Parameter1, string Parameter2) {
		switch (EventId) {
		case EM_GAMEEVENT.ActiveOk: {
				m_LimitInfo = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDouble(13);
		        if (m_LimitInfo != null && m_LimitInfo.CountTime > 0) {
				  SetInfoOn();
		        }
				break;
			}
		} 
	}

	void Update () {
		
		if(m_IfStartChange){
			m_ChangeTimeGo += Time.deltaTime;
			if(m_ChangeTimeGo > m_ChangeTime){
				m_ChangeTimeGo = 0;
				if(Title.gameObject.activeSelf){
					CoolDown.gameObject.SetActive(true);
					Title.gameObject.SetActive(false);
				} else {
					CoolDown.gameObject.SetActive(false);
					Title.gameObject.SetActive(true);
				}
			}
		}
		m_checkPicTimeGo += Time.deltaTime;
		
		if(m_LimitInfo != null){
			if(m_LimitInfo.CountTime > 0){
				m_Refresh += Time.deltaTime;
				if(m_Refresh >= 1f){
					// Subtracting keeps the leftover fraction of a second, so uneven frame times
					// do not make the countdown drift.
					m_Refresh -= 1f;
					m_LimitInfo.CountTime --;
					
					SetInfoStr();
				}
			 
			    //检查图片下载是否ok
		 	   if(m_checkPicTimeGo > m_checkPicTime){
					m_checkPicTimeGo =0;
					 m_BackImg = "active/" + m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(m_LimitInfo.ActiveImgAdd);
				     if(m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_BackImg)){
						SetInfoOnBox();
				     }
				 }
				
			} else {
				//活动自动关闭
				SetInfoOff();
			}
		} else {
			SetInfoOff();
		}
	}
	
	private void SetInfoStr() {
		// Days fold into hours: 90061 seconds is 1 day and 1:01:01, which shows as 25:01:01.
		System.TimeSpan ts = new System.TimeSpan(0,0,m_LimitInfo.CountTime);
		if(ts.Days > 0){
			CoolDown.text = string.Format("{0:00}:{1:00}:{2:00}",
				(ts.Days*24 + ts.Hours),
				ts.Minutes,
				ts.Seconds);
		} else {
			CoolDown.text = string.Format("{0:00}:{1:00}:{2:00}",
				ts.Hours,
				ts.Minutes,
				ts.Seconds);
		}
	}
	
	public void  SetInfoOn() {
		m_IfStartChange = true;
		m_ChangeTimeGo = 0;
		Father.SetActive(true);
		Eff.SetActive(true);
		// The title is shown only when both labels are hidden; otherwise the running swap keeps
		// its current label.
		if(!CoolDown.gameObject.activeSelf && !Title.gameObject.activeSelf){
		 CoolDown.gameObject.SetActive(false);
		 Title.gameObject.SetActive(true);
		}
	}

	public void  SetInfoOnBox() {
		CollBox.enabled = true;
	}
	
	public void  SetInfoOff() {
		m_IfStartChange = false;
		Father.SetActive(false);
		Eff.SetActive(false);
		CoolDown.gameObject.SetActive(false);
		Title.gameObject.SetActive(false);
		CollBox.enabled = false;
	}
	
	void OnClick() {
	    m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ActiveInfoBox, m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDoubleIndex(13), null, string.Empty, true);
	}

}
