/*
 * Shows the result of a finished purchase: Start picks the success panel, filled by showInfo from
 * ShopDB, VipDB and the string table, or the failure panel, and shows the VIP object when
 * F_CtrlsInfo(3) holds. F_ShowAlert("false") sets IfFlase, which Start reads, so it must come
 * before Start for the failure panel to win. Closing by Esc, button or alert dismissal goes
 * through OnClickClose, which may open the VIP level-up alert.
 */
using UnityEngine;

public class ShopPayEnd_pre : ViewBase,
	AlertHandler, EventHandler
{
	public GameObject VipObj;
	
	public UILabel FirstBuyStr;
	public UILabel FirstBuyNum;

	public UILabel BuyCoins;
	public UILabel TotalNum;
	public UILabel VipExp;

	public AudioClip GetCollectAudioClip;
	public GameObject SucessObj;
	public GameObject FailsObj;
	private bool IfFlase;
	// Use this for initialization
	void Start()
	{
		safeUseDB();
		
		RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert,this);
		
		//判断是否购买垯成黿
		if(IfFlase)
		{
			// Without the flag, a V_GetGold of zero or less also shows the failure panel.
			FailsObj.SetActive(true);
		}
		else if(m_ControlMgr.m_DBMgr.m_ShopDB.V_GetGold > 0)
		{
			SucessObj.SetActive(true);
			//设置信恿
			showInfo();
		}
		else
		{
			FailsObj.SetActive(true);
		}
		
		
		if(m_ControlMgr.m_DBMgr.m_LvDB.F_CtrlsInfo(3))
		{
			VipObj.SetActive(true);
		}
	}

	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1,string Parameter2)
	{
		
		if(EventId == EM_GAMEEVENT.EscCloseAlert)
		{
			OnClickClose();
		}
		
		
	}
	
	public void F_ShowAlert(string Parameter) 
	{
		if(Parameter == "false")
		{
			IfFlase = true;
		}
	}
    
    public void F_ClosedAlert()
	 {
		safeUseDB(); 
		OnClickClose();  
    }
    
    #region 信息展示
    //展示信息垯
    void showInfo()
	{
		BuyCoins.text = m_ControlMgr.m_DBMgr.m_ShopDB.V_NorGold.ToString("n0");
		// A first-purchase bonus above zero takes the label pair; otherwise the same two labels
		// show the VIP bonus with string 30034.
		if(m_ControlMgr.m_DBMgr.m_ShopDB.V_FirstBuy > 0)
		{
			FirstBuyStr.text = m_ControlMgr.m_DBMgr.F_GetStrById(30032);
			FirstBuyNum.text = m_ControlMgr.m_DBMgr.m_ShopDB.V_FirstBuy.ToString("n0");
		}
		else
		{
			FirstBuyStr.text = m_ControlMgr.m_DBMgr.F_GetStrById(30034);
			FirstBuyNum.text = m_ControlMgr.m_DBMgr.m_ShopDB.V_VipBonus.ToString("n0");
		}
		
		TotalNum.text = m_ControlMgr.m_DBMgr.m_ShopDB.V_GetGold.ToString("n0");
		int tempNum = int.Parse(m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.ShopAddExp);
		VipExp.text = tempNum.ToString("n0");
		//播放收集金币音效
		m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(GetCollectAudioClip ,false);	
	}
    
    #endregion

	#region 点击操作
	
	void OnClickClose()
	{
		UnregisterObjEvent(this);
		
		m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel,string.Empty,string.Empty);
		// The VIP alert follows only the success case, the same test Start used, and only when
		// VipInfo.isLvUp is set.
		if(!IfFlase && m_ControlMgr.m_DBMgr.m_ShopDB.V_GetGold > 0 && m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.isLvUp)
		{
			m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.VipShowInfo,"1",null,string.Empty,true);
		}
	}
	
	#endregion

    void OnClickContactUs()
    {
       m_ControlMgr.m_PhoneHelper.F_SendEmail();
       Debuger.Log("已进入邮件");
    }
}
