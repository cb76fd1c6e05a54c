/*
 * Shows a limited-time activity badge with a countdown, using the activity info returned by
 * F_GetDouble(8). Update lowers CountTime once per elapsed second. Every 10 seconds it checks
 * whether the activity image exists in resources and, if so, shows the badge. While the badge is
 * shown, Title and CoolDown swap every 3 seconds. The badge is hidden whenever the info is null or
 * its count has reached zero. The ActiveOk event fetches the info again, and a click opens the
 * activity alert.
 */
using UnityEngine;

public class TruBo_pre : ViewBase ,EventHandler
{
	public GameObject Father;
	public UILabel Title;
	public UILabel CoolDown;
	public BoxCollider CollBox;
	public GameObject Eff;
	
	private SettingDB.ActivityInfo m_LimitInfo;
	
	private float m_Refresh = 0;
	
	private bool m_IfStartChange=false;
	private float m_ChangeTimeGo=0;
	private float m_ChangeTime=3;
	
	/// <summary>
	/// Starts equal to the threshold, and the check uses &gt;, so the first image check runs on the
	/// first frame in which time has passed.
	/// </summary>
	private float m_checkPicTimeGo = 10f;
	private float m_checkPicTime = 10f;
	
	private string m_BackImg=string.Empty;
	// Use this for initialization
	void Start ()
	{
		safeUseDB();
		RegisterEventHandle(EM_GAMEEVENT.ActiveOk,this);
		m_LimitInfo=m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDouble(8);
	}
	
	void Update ()
	{
		if(m_IfStartChange)
		{
			m_ChangeTimeGo+=Time.deltaTime;
			if(m_ChangeTimeGo>m_ChangeTime)
			{
				m_ChangeTimeGo=0;
				if(Title.gameObject.activeSelf)
				{
					CoolDown.gameObject.SetActive(true);
					Title.gameObject.SetActive(false);
				}else
				{
					CoolDown.gameObject.SetActive(false);
					Title.gameObject.SetActive(true);
				}
			}
		}
		m_checkPicTimeGo += Time.deltaTime;
		//需要倒计时
		if(m_LimitInfo!=null)
		{
			if(m_LimitInfo.CountTime>0)
			{
				m_Refresh += Time.deltaTime;
				if(m_Refresh>=1f)
				{
					// Subtracting 1 instead of zeroing keeps the fractional remainder, e.g. 1.02
					// becomes 0.02, so the countdown does not drift.
					m_Refresh--;
					
					m_LimitInfo.CountTime--;
					SetInfoStr();
				}
				if (m_checkPicTimeGo > m_checkPicTime)
				{
					m_checkPicTimeGo = 0;
					// The image is looked up under "active/" plus the MD5 hash of the activity's
					// image address.
					m_BackImg = "active/"+m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(m_LimitInfo.ActiveImgAdd);
					if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_BackImg))
					{
						SetInfoOn();
					}
				}

			}else
			{
				SetInfoOff();
			}
		}else
		{
			SetInfoOff();
		}
	}
	
	//退出框架管理，必须实现这个处理事件函数	
	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		if(EventId == EM_GAMEEVENT.ActiveOk)
		{
			//活动更新了，重新获取一下当前值
			m_LimitInfo=m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDouble(8);
		}
	}
	
	private void SetInfoStr()
	{
		// Days are folded into hours, e.g. 93784 seconds (1 day 2:03:04) shows as "26:03:04".
		System.TimeSpan t = new System.TimeSpan(0,0,m_LimitInfo.CountTime);
		if(t.Days>0)
		{
			CoolDown.text=string.Format("{0:00}:{1:00}:{2:00}", t.Days*24+t.Hours, t.Minutes, t.Seconds);
		}else
		{
			CoolDown.text=string.Format("{0:00}:{1:00}:{2:00}", t.Hours, t.Minutes, t.Seconds);
		}
	}
	
	public void SetInfoOn()
	{
		m_IfStartChange=true;
		m_ChangeTimeGo=0;
		Father.SetActive(true);
		Eff.SetActive(true);
		// Both labels are off only after SetInfoOff, so a newly shown badge starts on Title while
		// an already running swap keeps its current side.
		if(CoolDown.gameObject.activeSelf == false && Title.gameObject.activeSelf == false)
		{
			CoolDown.gameObject.SetActive(false);
			Title.gameObject.SetActive(true);
		}
		CollBox.enabled=true;
	}
	
	public void SetInfoOff()
	{
		m_IfStartChange=false;
		Father.SetActive(false);
		Eff.SetActive(false);
		CoolDown.gameObject.SetActive(false);
		Title.gameObject.SetActive(false);
		CollBox.enabled=false;
	}
	
	private void OnClick()
	{
		m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ActiveInfoBox,m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDoubleIndex(8),null,string.Empty,true);
	}
}
