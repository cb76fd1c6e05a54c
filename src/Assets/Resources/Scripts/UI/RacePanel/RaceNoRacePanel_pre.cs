/*
 * Shown when no race runs: at Start it picks the logged-in or the login-button layout from the
 * Facebook login flag, and every 15 seconds it asks RaceDB whether a race has opened.
 */
using UnityEngine;

public class RaceNoRacePanel_pre : ViewBase {
	
	public GameObject IsLoginPanel;//是否登录显示 登录信息
	public GameObject NotLoginPanel;//未登录显示 登录按钮
	
	private float m_Refresh=0;
	private int m_RefreshRank=0;
	private int m_IntervalRank=15;
	
	void Start () {	
		
		safeUseDB();

		CheckRaceShowInfo();
		
	}
	
	void Update () {
		// Subtracting 1 carries the fractional remainder into the next second.
		m_Refresh+=Time.deltaTime;
		if(m_Refresh>=1)
		{
			m_Refresh--;
			m_RefreshRank++;
			
			if(m_RefreshRank>=m_IntervalRank)//到达刷新排行榜的时机
			{
				m_RefreshRank=0;
				m_ControlMgr.m_DBMgr.m_RaceDB.F_GetRaceOpen();
			}
		}
	}
	
	private void CheckRaceShowInfo()//检测是否登录
	{
		if(m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin==true)
		{
			IsLoginPanel.SetActive(true);
			NotLoginPanel.SetActive(false);
		}
		else
		{
			IsLoginPanel.SetActive(false);
			NotLoginPanel.SetActive(true);
		}
	}
	#region 点击处理
	
	private void OnClickFBLogin()
	{
		m_ControlMgr.m_FbHelper.FB_CallFBLogin(null);
	}
	
	#endregion
}
