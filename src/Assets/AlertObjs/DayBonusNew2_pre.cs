/*
 * Daily sign-in alert. F_ShowAlert registers for Esc and CheckDayBonus events. With "1" it builds
 * at once from the level database's day-bonus data; with "0" it shows the wait object, sends a
 * request, and builds when the first CheckDayBonus event arrives. StartAlert creates a row of day
 * buttons for the current month and fills the progress bar, the reward texts and the collect
 * buttons. Today's day button and the coin, VIP and streak buttons each send a claim request,
 * clear the matching local flag and lock the buttons. Later CheckDayBonus events play the reward
 * effects, update points, and re-enable the buttons through CheckButton.
 */
using UnityEngine;
using System.Collections.Generic;

public class DayBonusNew2_pre : ViewBase, AlertHandler, EventHandler
{
	public GameObject AlertObj;
	public GameObject WaitObj;
	public GameObject CloseObj;

	public UILabel DayYearMonth;
	public UILabel DayLeftCoin;
	public UILabel DayLeftVip;
	public UILabel DayRightDay;
	public UILabel DayRightCoin;
	public GameObject DayBtnObj;
	public GameObject Father;

	public AudioClip CloseSound;

	public BoxCollider LeftCoin;
	public BoxCollider LeftVip;
	public BoxCollider RightCoin;

	public GameObject LeftCoinEff;
	public GameObject LeftVipEff;
	public GameObject RightCoinEff;

	public UISprite LeftCoinSprite;
	public UISprite LeftVipSprite;
	public UISprite RightCoinSprite;

	public UILabel DayLeftVipLab;

	public GameObject CollectNotice;

	public UISlider SpriteLoading;
	public GameObject SpriteLoadingEff1;
	public GameObject SpriteLoadingEff2;
	public GameObject SpriteLoadingEff3;

	public UILabel DayBet1;
	public UILabel DayBetDay1;
	public UILabel DayBet2;
	public UILabel DayBetDay2;
	public UILabel DayBet3;
	public UILabel DayBetDay3;

	
	/// <summary>
	/// Position of today's entry in DayBonusData.
	/// </summary>
	private int m_TodayIndex;
	/// <summary>
	/// Position of today's button in m_DayBonusBtnList, which can differ from m_TodayIndex.
	/// </summary>
	private int m_TodayIndexList;

	private string CoinSpriteName = "collect";
	private string CoinSpriteNameNot = "collect_gray";
	private string VipSprite = "Vip-button";
	private string VipSpriteNot = "Vip-button_grya";
	/// <summary>
	/// Filled by CreatDays in creation order, so a button's list position equals the ListIndex it
	/// was created with.
	/// </summary>
	private List<DayBonus_Btn_pre> m_DayBonusBtnList = new List<DayBonus_Btn_pre>();

	/// <summary>
	/// Replaced by the level database value in StartAlert. The collect handlers clear its sign
	/// flags, and the other methods read it.
	/// </summary>
	private LevelDB.DayBonusPay m_PlayerDayBonus = new LevelDB.DayBonusPay ();
	
	private bool m_IfClickLeft;

	/// <summary>
	/// True only between a "0" request and the next CheckDayBonus event. This lets that first event
	/// build the view instead of being treated as a claim result.
	/// </summary>
	private bool m_IfAlertWait;
	
	// Use this for initialization
	void Start () {
	}
	void StartAlert()
	{
		m_PlayerDayBonus = m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerDayPayBonus;
		int ListIndex = 0;
		int MaxDayBonusDay = 0;
		// Counts the current month's entries. The result is compared with today's day number to
		// find the month's last day.
		for(int i = 0; i < m_PlayerDayBonus.DayBonusData.Count; i++)
		{
			if(m_PlayerDayBonus.DayBonusData[i].ThisMonth == m_PlayerDayBonus.DayBonusMonth)
			{
				MaxDayBonusDay ++;		
			}
		}
		for(int i = 0; i < m_PlayerDayBonus.DayBonusData.Count; i++)
		{
			if(m_PlayerDayBonus.DayBonusData[i].ThisMonth == m_PlayerDayBonus.DayBonusMonth)
			{
				if(m_PlayerDayBonus.DayBonusDay <= 5)//显示1-5
				{
					if(m_PlayerDayBonus.DayBonusData[i].DayLab == m_PlayerDayBonus.DayBonusDay)
					{
						m_TodayIndex = i;
						m_TodayIndexList = ListIndex;
						CreatDays(ListIndex,i,true);
					}
					else
					{
						CreatDays(ListIndex,i,false);
					}
					// ListIndex counts only the buttons actually created, so it gives the slot
					// position.
					ListIndex++;
				}
				else if(m_PlayerDayBonus.DayBonusDay == MaxDayBonusDay)
				{
					// On the month's last day, labels above day - 6 are shown; for example, day 30
					// shows 25 to 30.
					if(m_PlayerDayBonus.DayBonusData[i].DayLab > m_PlayerDayBonus.DayBonusDay - 6)
					{
						if(m_PlayerDayBonus.DayBonusData[i].DayLab == m_PlayerDayBonus.DayBonusDay)
						{
							m_TodayIndex = i;
							m_TodayIndexList = ListIndex;
							CreatDays(ListIndex,i,true);
						}
						else
						{
							CreatDays(ListIndex,i,false);
						}
						ListIndex++;
					}
				}
				else
				{
					// On other days, labels above day - 5 are shown; for example, day 12 starts
					// from 8.
					if(m_PlayerDayBonus.DayBonusData[i].DayLab > m_PlayerDayBonus.DayBonusDay - 5)
					{
						if(m_PlayerDayBonus.DayBonusData[i].DayLab == m_PlayerDayBonus.DayBonusDay)
						{
							m_TodayIndex = i;
							m_TodayIndexList = ListIndex;
							CreatDays(ListIndex,i,true);
						}
						else
						{
							CreatDays(ListIndex,i,false);
						}
						ListIndex++;
					}
				}
			}
		}
		InitLab();
		CheckCoin();
		// When today is already signed, CheckVipRight sets texts and button states. Otherwise
		// CheckOnlyCoin changes only the texts.
		if(m_PlayerDayBonus.DayBonusData[m_TodayIndex].IfYes)
		{
			CheckVipRight();
		}
		else
		{
			CheckOnlyCoin();
		}
	}
	void InitLab()
	{
		// This is float division; for example, 15 of 30 gives 0.5.
		SpriteLoading.sliderValue = (float)m_PlayerDayBonus.DayBonusSignProgress  /(float)m_PlayerDayBonus.DayBonusSignAll;
		// Only one milestone effect can show: progress exactly 10, exactly 20, or a full bar,
		// checked in that order.
		if(m_PlayerDayBonus.DayBonusSignProgress == 10)
		{
			SpriteLoadingEff1.SetActive(true);
		}
		else if(m_PlayerDayBonus.DayBonusSignProgress == 20)
		{
			SpriteLoadingEff2.SetActive(true);
		}
		else if(SpriteLoading.sliderValue == 1)
		{
			SpriteLoadingEff3.SetActive(true);
		}
		DayBet1.text = m_PlayerDayBonus.DayBonusSignBet1.ToString() + "x";
		// String 10233 is a template whose {0} receives the day count.
		DayBetDay1.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10233),m_PlayerDayBonus.DayBonusSignData1.ToString());
		DayBet2.text = m_PlayerDayBonus.DayBonusSignBet2.ToString() + "x";
		DayBetDay2.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10233),m_PlayerDayBonus.DayBonusSignData2.ToString());
		DayBet3.text = m_PlayerDayBonus.DayBonusSignBet3.ToString() + "x";
		DayBetDay3.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10233),m_PlayerDayBonus.DayBonusSignData3.ToString());
	}
	// Update is called once per frame
	void Update () {
	}
	public void F_ShowAlert(string Parameter)
	{
		safeUseDB ();
		RegisterEventHandle (EM_GAMEEVENT.EscCloseAlert, this);
		RegisterEventHandle (EM_GAMEEVENT.CheckDayBonus, this);
		if(Parameter == "1")
		{
			StartAlert();
		}
		else if(Parameter == "0")
		{
			WaitObj.SetActive(true);
			AlertObj.SetActive(false);
			m_IfAlertWait = true;
			// The reply arrives as a CheckDayBonus event, handled while m_IfAlertWait is set.
			m_ControlMgr.m_DBMgr.m_LvDB.F_GetUserDayBonusNew2();
		}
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
		else if(EventId == EM_GAMEEVENT.CheckDayBonus)
		{
			if(m_IfAlertWait)
			{
				m_IfAlertWait = false;
				StartAlert();
				WaitObj.SetActive(false);
				AlertObj.SetActive(true);
			}
			else
			{
				// Parameter1 "0" is a coin claim result; any other value goes to the diamond and
				// prop branch.
				if(Parameter1 == "0")//金币
				{
					if(m_PlayerDayBonus.Bonus > 0)
					{
						m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin,m_PlayerDayBonus.Bonus.ToString(), "true");
					}
					long Point = m_PlayerDayBonus.gold;
					// The point change is applied only when the current points differ from the
					// server's gold.
					if(m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint != Point)
					{
						m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(m_PlayerDayBonus.Bonus);
					}
				}
				else//钻石+道具
				{
					if(m_PlayerDayBonus.Bonus > 0)
					{
						// The effect code is "1" at progress 10 or 20, "2" at a full bar, and "0"
						// otherwise. These follow the same milestones as InitLab.
						if(m_PlayerDayBonus.DayBonusSignProgress == 10)//第一次完成
						{
							m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PropCoinDiamEff,"1");
						}
						else if(m_PlayerDayBonus.DayBonusSignProgress == 20)
						{
							m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PropCoinDiamEff,"1");
						}
						else if(SpriteLoading.sliderValue == 1)
						{
							m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PropCoinDiamEff,"2");
						}
						else
						{
							m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PropCoinDiamEff,"0");
						}
					}
					long Point = m_PlayerDayBonus.gold;
					if(m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint != Point)
					{
						m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPoint(m_PlayerDayBonus.Bonus);
					}
				}
				// Re-shows the close object and rebuilds button states, which CloseBtn turned off
				// before the request.
				CheckButton();
			}
		}
	}
	void CreatDays(int index,int i,bool IfBg)
	{
		GameObject Daybtn = (GameObject)GameObject.Instantiate(DayBtnObj);
		Daybtn.name = "Btn" + index;
		Daybtn.transform.parent = Father.transform;
		// Slots are 188 apart starting at -470, so slot 5 sits at 470.
		Daybtn.transform.localPosition = new Vector3(-470 + index * 188,-51,-1);
		Daybtn.transform.localScale = new Vector3(1,1,1);

		DayBonus_Btn_pre btnpre = Daybtn.GetComponent<DayBonus_Btn_pre>();

		if(btnpre != null)
		{
			btnpre.InitDayBonusBtn(index,
			                       m_PlayerDayBonus.DayBonusData[i].DayLab,
			                       m_PlayerDayBonus.DayBonusData[i].IfYes,
			                       m_PlayerDayBonus.DayBonusMonth,
			                       IfBg,
			                       m_PlayerDayBonus.DayBonusData[i].DayDiam,
			                       m_PlayerDayBonus.DayBonusData[i].DayPropType,
			                       m_PlayerDayBonus.DayBonusData[i].DayPropValue,
			                       m_PlayerDayBonus.DayBonusData[i].VipDayDiam,
			                       m_PlayerDayBonus.DayBonusData[i].VipDayPropType,
			                       m_PlayerDayBonus.DayBonusData[i].VipDayPropValue,
			                       this.gameObject
			                       );
			m_DayBonusBtnList.Add(btnpre);
		}
	}
	void OnClickClose()
	{
		if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
		{
			m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip (CloseSound, false);
		}
		// Unregisters this handler before the alert manager is told the alert was cancelled.
		UnregisterObjEvent (this);
		m_ControlMgr.m_AlertMgr.F_SetAlertRetVal (EM_AlertRetVal.Cancel, string.Empty, string.Empty);
	}
	
	void CheckCoin()
	{
		// "n0" adds group separators; for example, "3/7".
		DayRightDay.text = m_PlayerDayBonus.DayBonusRightday.ToString("n0") + "/" + m_PlayerDayBonus.DayBonusRightdays.ToString("n0");
		DayRightCoin.text = m_PlayerDayBonus.DayBonusRightBonus.ToString("n0");
		if(m_PlayerDayBonus.DayBonusRightsign)
		{
			RightCoin.enabled = true;
			RightCoinEff.SetActive(true);
			RightCoinSprite.spriteName = CoinSpriteName;
		}
		else
		{
			RightCoin.enabled = false;
			RightCoinEff.SetActive(false);
			RightCoinSprite.spriteName = CoinSpriteNameNot;
		}
	}
	/// <summary>
	/// Sets only the texts. When a sign flag is cleared, the next entry's value is shown, so
	/// DayBonusData must hold an entry after today.
	/// </summary>
	void CheckOnlyCoin()//领取左边
	{
		if(m_PlayerDayBonus.DayBonussign)
		{
			DayLeftCoin.text = m_PlayerDayBonus.DayBonusData[m_TodayIndex].BonusValue.ToString("n0");
		}
		else
		{
			DayLeftCoin.text = m_PlayerDayBonus.DayBonusData[m_TodayIndex + 1].BonusValue.ToString("n0");
		}
		if(m_PlayerDayBonus.DayBonusVipsign)
		{
			DayLeftVip.text = m_PlayerDayBonus.DayBonusData[m_TodayIndex].VipValue.ToString("n0");
		}
		else
		{
			// A VIP Lv of -1 is the case that opens the VIP info alert in OnClickCollectVip. That
			// case shows today's VIP value instead of the next one.
			if(m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv != -1)
			{
				DayLeftVip.text = m_PlayerDayBonus.DayBonusData[m_TodayIndex + 1].VipValue.ToString("n0");
			}
			else
			{
				DayLeftVip.text = m_PlayerDayBonus.DayBonusData[m_TodayIndex].VipValue.ToString("n0");
			}
		}
		
	}
	void CheckVipRight()//领取左边
	{
		if(m_PlayerDayBonus.DayBonussign)
		{
			DayLeftCoin.text = m_PlayerDayBonus.DayBonusData[m_TodayIndex].BonusValue.ToString("n0");
			LeftCoin.enabled = true;
			LeftCoinEff.SetActive(true);
			LeftCoinSprite.spriteName = CoinSpriteName;
		}
		else
		{
			DayLeftCoin.text = m_PlayerDayBonus.DayBonusData[m_TodayIndex + 1].BonusValue.ToString("n0");
			LeftCoin.enabled = false;
			LeftCoinEff.SetActive(false);
			LeftCoinSprite.spriteName = CoinSpriteNameNot;
		}
		if(m_PlayerDayBonus.DayBonusVipsign)
		{
			// With Lv -1 the VIP button is enabled whatever the flag, using string 60042.
			// Otherwise it is enabled only while DayBonusVipsign is set, using string 60025.
			if(m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv != -1)
			{
				DayLeftVip.text = m_PlayerDayBonus.DayBonusData[m_TodayIndex].VipValue.ToString("n0");
				LeftVip.enabled = true;
				LeftVipEff.SetActive(true);
				LeftVipSprite.spriteName = VipSprite;
				DayLeftVipLab.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(60025));
			}
			else
			{
				DayLeftVip.text = m_PlayerDayBonus.DayBonusData[m_TodayIndex].VipValue.ToString("n0");
				LeftVip.enabled = true;
				LeftVipEff.SetActive(true);
				LeftVipSprite.spriteName = VipSprite;
				DayLeftVipLab.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(60042));
			}
		}
		else
		{
			if(m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv != -1)
			{
				DayLeftVip.text = m_PlayerDayBonus.DayBonusData[m_TodayIndex + 1].VipValue.ToString("n0");
				LeftVip.enabled = false;
				LeftVipEff.SetActive(false);
				LeftVipSprite.spriteName = VipSpriteNot;
				DayLeftVipLab.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(60025));
			}
			else
			{
				DayLeftVip.text = m_PlayerDayBonus.DayBonusData[m_TodayIndex].VipValue.ToString("n0");
				LeftVip.enabled = true;
				LeftVipEff.SetActive(true);
				LeftVipSprite.spriteName = VipSprite;
				DayLeftVipLab.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(60042));
			}
		}
	}
	void CloseBtn()
	{
		// Locks every collect button and hides the close object until CheckButton restores them
		// after the server reply.
		CloseObj.SetActive(false);
		RightCoin.enabled = false;
		RightCoinEff.SetActive(false);
		RightCoinSprite.spriteName = CoinSpriteNameNot;
		LeftCoin.enabled = false;
		LeftCoinEff.SetActive(false);
		LeftCoinSprite.spriteName = CoinSpriteNameNot;
		LeftVip.enabled = false;
		LeftVipEff.SetActive(false);
		LeftVipSprite.spriteName = VipSpriteNot;
	}
	void OnClickNotice()//提示领取
	{
		CollectNotice.SetActive(false);
	}
	void OnClickToday()//从领取今日
	{
		// Advances the bar by one before the server confirms. That is why the checks use 9 and 19,
		// which become 10 and 20 after the step.
		SpriteLoading.sliderValue = (float)(m_PlayerDayBonus.DayBonusSignProgress +1)  /(float)m_PlayerDayBonus.DayBonusSignAll;
		if(m_PlayerDayBonus.DayBonusSignProgress == 9)
		{
			SpriteLoadingEff1.SetActive(true);
		}
		else if(m_PlayerDayBonus.DayBonusSignProgress == 19)
		{
			SpriteLoadingEff2.SetActive(true);
		}
		else if(SpriteLoading.sliderValue == 1)
		{
			SpriteLoadingEff3.SetActive(true);
		}
		// Claim kinds sent here are 0 for today, 1 for coin, 2 for VIP and 3 for the
		// consecutive-day reward.
		m_ControlMgr.m_DBMgr.m_LvDB.F_GetUserDayBonusNew (true, 0);//发送领取今天消息			

		m_DayBonusBtnList [m_TodayIndexList].SetYes ();
		m_IfClickLeft = true;
		
		// Called directly because today now counts as signed.
		CheckVipRight ();
		// Shows the notice when the previous entry is still unsigned.
		if(m_TodayIndex > 0 && !m_PlayerDayBonus.DayBonusData[m_TodayIndex - 1].IfYes)
		{
			CollectNotice.SetActive (true);
		}
	}
	void OnClickCollectCoin()
	{
		// The flag is cleared locally first, so the refresh after the reply keeps this button
		// disabled.
		m_PlayerDayBonus.DayBonussign = false;
		CloseBtn ();
		m_ControlMgr.m_DBMgr.m_LvDB.F_GetUserDayBonusNew (true, 1);//发送领取Coin消息	
	}
	void OnClickCollectVip()
	{
		// Users with Lv -1 are sent to the VIP info alert instead of claiming.
		if(m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv != -1)
		{
			m_PlayerDayBonus.DayBonusVipsign = false;
			CloseBtn ();
			m_ControlMgr.m_DBMgr.m_LvDB.F_GetUserDayBonusNew (true, 2);//发送领取Vip消息 	
		}
		else
		{
			OnClickClose();
			m_ControlMgr.m_AlertMgr.F_ShowAlert (EM_AlertStyle.VipShowInfo,string.Empty);
		}
	}
	void OnClickCollectRight()
	{
		m_PlayerDayBonus.DayBonusRightsign = false;
		CloseBtn ();
		m_ControlMgr.m_DBMgr.m_LvDB.F_GetUserDayBonusNew (true, 3);//发送领取连续签到消息		
	}
	void CheckButton()//检查刷新按钮
	{
		CloseObj.SetActive (true);
		CheckCoin ();
		// Uses the same branch as StartAlert.
		if(m_PlayerDayBonus.DayBonusData[m_TodayIndex].IfYes)
		{
			CheckVipRight ();
		}
		else
		{
			CheckOnlyCoin();
		}
	}
}
