/*
 * Reward alert shown after an ad video. F_ShowAlert stores the bonus as a decimal string and shows
 * it; collecting sends OnlyAddCoinAdmin with that string, credits the parsed amount and closes.
 * Pressing Esc collects rather than dismisses, so backing out still pays.
 */
using UnityEngine;

/// <summary>
/// 这个脚本是控制广告视频播放后，赠送广告界面。
/// </summary>
public class GoogleAd_pre : ViewBase,AlertHandler,EventHandler {

	public UILabel BonusLab;		//奖金数
	
	private string m_Bonus = string.Empty;
	
	private void Start()
	{
		RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert,this);
	}
	
	private void Update()
	{
		
	}
	
	public void F_ShowAlert(string Parameter)
	{
		//解析触发该界面时带进来的参数
		safeUseDB();
		m_Bonus = Parameter;
		// int.Parse throws on an empty or non-numeric Parameter. "n0" shows 2500 as 2,500 inside
		// string 10131.
		BonusLab.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10131),(int.Parse(m_Bonus).ToString("n0")));
	}
	
	/// <summary>
	/// 按返回键时的反应，这里直接收集奖励。
	/// </summary>
	/// <param name='EventId'>
	/// Event identifier.
	/// </param>
	/// <param name='Parameter1'>
	/// Parameter1.
	/// </param>
	/// <param name='Parameter2'>
	/// Parameter2.
	/// </param>
	public void HandleEventMsg (EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		if(EventId == EM_GAMEEVENT.EscCloseAlert)
		{
			OnClickCollect();
		}
	}
	
	/// <summary>
	/// 点击关闭按钮的反应。
	/// </summary>
	private void OnClickClose()
	{
		UnregisterObjEvent(this);
		m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo);		
	}
	
	private void OnClickCollect()
	{
		//收集通知的是该交互的事件。然后UI反映到账户。
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin,m_Bonus,"true");
		// m_Bonus is parsed again here, so it must still hold the value F_ShowAlert stored.
		m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(int.Parse(m_Bonus));
		OnClickClose();
	}
}
