/*
 * Rate-us prompt that shows the reward amount, sends the player off to rate, and on a first rating
 * waits, offers a coin bonus and pays it. OnClickOk marks the rating as done and arms a one-second
 * timer that Update uses to call F_GetRateUsResult. A later RateUsWindow event with "1" swaps the
 * loading view for the bonus view, and "0" closes. OnClickCollect pays the bonus and arms a
 * three-second timer, after which Update closes the alert. Every close path zeroes V_RateCoins and
 * unregisters events before it reports forgo.
 */
using UnityEngine;

public class GoToRate_pre : ViewBase,AlertHandler,EventHandler
{
	public UILabel StartLab;
	public UILabel EndLab;
	public UILabel MoneyLab;
	
	public GameObject FatherObj;
	public GameObject BonusObj;
	public GameObject LoadingObj;
	
	private bool m_DeLayBonus = false;	//延迟获取奖励商店数据
	private float m_DelayBonusGo = 0.0f;
	private bool m_EndDeLayBonus = false;
	private float m_DelayBonusEndGo = 0.0f;
	
	/// <summary>
	/// Delays in seconds, checked against the summed deltaTime. The first is the wait before the
	/// rating result is requested; the second is the wait after collecting before closing.
	/// </summary>
	private float m_DelayBonusTime = 1.0f;
	private float m_DelayBonusEndTime = 3.0f;
	
	/// <summary>
	/// 这个界面所做的事情是：
	/// 1、引导用户给游戏评分
	/// </summary>
	private void Start ()
	{
		RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert,this);
		RegisterEventHandle(EM_GAMEEVENT.RateUsWindow,this);
		// "n0" adds group separators and drops decimals, so 5000 shows as 5,000 in an en-US
		// culture. String 10302 receives the same amount in its first slot.
		MoneyLab.text = m_ControlMgr.m_DBMgr.m_SettingDB.V_RateCoins.ToString("n0");
		EndLab.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10302),m_ControlMgr.m_DBMgr.m_SettingDB.V_RateCoins.ToString("n0"));
	}
	
	private void Update ()
	{
		if(m_DeLayBonus)
		{
			m_DelayBonusGo += Time.deltaTime;
			// The check is strict. With frames of 0.016 s the request fires on the first frame
			// where the sum passes 1.0. Clearing the flag stops it from repeating.
			if(m_DelayBonusGo > m_DelayBonusTime)
			{
				m_DeLayBonus = false;
				Debuger.Log("F_GetRateUsResult");
				m_ControlMgr.m_DBMgr.m_SettingDB.F_GetRateUsResult();
			}
		}
		
		
		if(m_EndDeLayBonus)
		{
			m_DelayBonusEndGo += Time.deltaTime;
			if(m_DelayBonusEndGo > m_DelayBonusEndTime)
			{
				m_EndDeLayBonus = false;
				OnClickClose();
			}
		}
	}
	
	/// <summary>
	/// 确定跳转到appstore方法。
	/// </summary>
	/// 1：不管用户想不想评分，让他跳转出去。
	private void OnClickOk()
	{
		m_ControlMgr.m_DBMgr.m_SettingDB.V_IsVistPlay = true;
		m_ControlMgr.m_PhoneHelper.F_GotoPlayLike();
		
		
		// Only the first rating starts the bonus flow. V_IfRate is set to "1" just below, so any
		// later tap closes at once.
		if (m_ControlMgr.m_DBMgr.m_LvDB.V_IfRate != "1") {
			//新增功能，给金币，等待评分界面弹出来之前奖励。
			//这个给奖励的入口应该在评分界面消失优先。
			FatherObj.SetActive(false);
			LoadingObj.SetActive(true);
			//把请求修改为1。
			m_ControlMgr.m_DBMgr.m_LvDB.V_IfRate = "1";
			m_DeLayBonus = true;
			// Both RateBonus markers are cleared again when any "0" or "1" RateUsWindow answer
			// arrives.
			m_ControlMgr.m_PhoneHelper.RateBonus = 1;
			m_ControlMgr.m_DBMgr.m_SettingDB.RateBonus = "1";
		} else {
			OnClickClose();
		}
	}
	
	public void HandleEventMsg (EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		if(EventId == EM_GAMEEVENT.EscCloseAlert)
		{
			OnClickClose();
		}
		else if(EventId == EM_GAMEEVENT.RateUsWindow)
		{
			// Any Parameter1 other than "1" or "0" is ignored, and the loading view stays up.
			if(Parameter1 == "1")
			{
				m_ControlMgr.m_PhoneHelper.RateBonus = 0;
				m_ControlMgr.m_DBMgr.m_SettingDB.RateBonus = string.Empty;
				LoadingObj.SetActive(false);
				BonusObj.SetActive(true);
			}
			else if (Parameter1 == "0")
			{
				m_ControlMgr.m_PhoneHelper.RateBonus = 0;
				m_ControlMgr.m_DBMgr.m_SettingDB.RateBonus = string.Empty;
				OnClickClose();
			}
		}
	}
	
	
	private void OnClickCollect()
	{
		BonusObj.SetActive(false); 
		// Credits V_RateBonus and announces the same amount through OnlyAddCoinAdmin. Closing
		// waits for Update's three-second timer.
		m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(m_ControlMgr.m_DBMgr.m_SettingDB.V_RateBonus);
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin,m_ControlMgr.m_DBMgr.m_SettingDB.V_RateBonus.ToString(),"true");
		m_EndDeLayBonus = true;
		m_ControlMgr.m_DBMgr.m_SettingDB.V_RateCoins = 0;
	}
	
	
	/// <summary>
	/// 关闭该界面
	/// </summary>
	private void OnClickClose()
	{
		m_ControlMgr.m_DBMgr.m_SettingDB.V_RateCoins = 0;
		UnregisterObjEvent(this);
		m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo);		
	}
	
	#region AlertHandler接口实现
	public void F_ShowAlert (string Parameter)
	{
		
	}

	public void F_ClosedAlert ()
	{
		safeUseDB();
		OnClickClose();
	}
	#endregion 
}
