/*
 * High-roller notice showing MinBet times OpenRule as the required stake. A checkbox sprite, if
 * ticked when the alert closes, sets HighRollerOnce before Cancel is reported.
 */
using UnityEngine;

/// <summary>
/// High roller.
/// </summary>
public class HighRoller_pre : ViewBase,AlertHandler {

	public UILabel MyLab;
	public UISprite WildYes;							//不再提示这个界面的状态标志
	
	
	private void Start()
	{
		safeUseDB();
		// Example: MinBet 1000 and OpenRule 5 show 5,000.
		MyLab.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10344),(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.MinBet*m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.OpenRule).ToString("n0"));
	}
		
	private void Update()
	{
		
	}

	#region AlertHandler接口实现
	public void F_ShowAlert (string Parameter)
	{
		
	}
	
	public void F_ClosedAlert ()
	{
		OnClickClose();
	}
	#endregion 
	
	/// <summary>
	/// 点击选定模块
	/// </summary>
	private void OnClickShow()
	{
		// The sprite's enabled state is the checkbox itself; no other field tracks it.
		if(WildYes.enabled)
		{
			//选中的话，就不再提示了
			WildYes.enabled = false;
		}
		else
		{
			//没有选中，下次继续提示
			WildYes.enabled = true;
		}
	}

	
	/// <summary>
	/// 关闭该界面方法
	/// </summary>
	private void OnClickClose()
	{
		if(WildYes.enabled)
		{
			m_ControlMgr.m_DBMgr.m_slotsDB.HighRollerOnce = true;
		}
		m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel);		
	}
}
