/*
 * Locked-feature notice. Start fills string 10248 with F_CtrlsLevelInfo(8), and the close button
 * or F_ClosedAlert reports Cancel. It registers no events, so nothing needs unregistering.
 */
using UnityEngine;

/// <summary>
/// Lock prop.
/// </summary>
public class LockProp_pre : ViewBase,AlertHandler {

	public UILabel MyLab;
	
	private void Start()
	{
		safeUseDB();
		MyLab.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10248),m_ControlMgr.m_DBMgr.m_LvDB.F_CtrlsLevelInfo(8).ToString());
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
	/// 关闭该界面方法
	/// </summary>
	private void OnClickClose()
	{
		m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel);		
	}
}
