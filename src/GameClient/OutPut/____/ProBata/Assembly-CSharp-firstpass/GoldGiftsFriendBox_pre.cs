/*
 * Keeps the gold and diamond counters, the bag and collect badges and several shop and feature
 * buttons in step with the player data in m_ControlMgr.m_DBMgr. Start registers for game events
 * and fills the labels. HandleEventMsg reacts to player-info changes, admin coin grants, activity
 * updates and bag or collect results. When gold changes, StartGoldChange sets a target and a
 * speed. Update then counts the shown value toward that target frame by frame and writes the final
 * total back to the stored points.
 */
using System;
using UnityEngine;

public class GoldGiftsFriendBox_pre : ViewBase, EventHandler
{
	public GameObject ActivityBuyButton;

	public GameObject CollectCoinsNews;

	public GameObject DiamObj;

	public GameObject PigObj;

	public GameObject VipObj;

	public GameObject Vip2XObj;

	public UILabel GoldNum;

	public UILabel GensNum;

	public TweenPosition GoldChangeObj;

	public ScenceAddCoins_pre addCoinsAnim;

	public UILabel BagNumLab;

	public GameObject BagFlags;

	public GameObject CollectMisFlags;

	/// <summary>
	/// True while Update is stepping the shown gold toward m_newGoldNum.
	/// </summary>
	private bool m_StartChange;

	/// <summary>
	/// Direction of the running count: true counts up, false counts down. Update chooses its
	/// per-frame clamp and its end test from this.
	/// </summary>
	private bool m_NewGoldAddNum;

	/// <summary>
	/// Gold value on screen, which lags the stored point total while a count is running.
	/// </summary>
	private long m_GoldNum;

	private int m_GensNum;

	private long m_newGoldNum;

	private long m_ChangeGoldNum;

	/// <summary>
	/// Units per second, with the same sign as the change; set from ChangeGoldSpeedByValue.
	/// </summary>
	private long m_GoldChangeSpeed;

	/// <summary>
	/// Accumulator that Update advances and copies into m_GoldNum each frame.
	/// </summary>
	private long m_ChangeingGold;

	public TweenAlpha EffPreAlpha;

	public TweenScale EffPreScale;

	public UILabel MoveGoldNum;

	public GameObject Father;

	public GameObject NoFBLoginBtn;

	public UILabel NoFBLoginLable;

	public UILabel LabX2;

	/// <summary>
	/// Set by OnlyAddCoinAdmin so the next positive change also plays the +amount popup; it stays
	/// set until such a change uses it.
	/// </summary>
	private bool m_IsNeedAddCoinAnim;

	private void Start()
	{
		RegisterEventHandle(EM_GAMEEVENT.CollectOk, this);
		RegisterEventHandle(EM_GAMEEVENT.CollectNotOk, this);
		RegisterEventHandle(EM_GAMEEVENT.CollectOk2, this);
		RegisterEventHandle(EM_GAMEEVENT.CollectNotOk2, this);
		RegisterEventHandle(EM_GAMEEVENT.PlayerInfoChange, this);
		RegisterEventHandle(EM_GAMEEVENT.OnlyAddCoinAdmin, this);
		RegisterEventHandle(EM_GAMEEVENT.ActiveOk, this);
		RegisterEventHandle(EM_GAMEEVENT.GetBagOK, this);
		// Seed both counters and the badges from the stored totals before any event arrives.
		OnChangeEnd();
		OnChangeGensEnd();
		ChangeBagNum();
		// OnChangeGensEnd has already hidden DiamObj below 5 diamonds, so with control 11 set
		// DiamObj ends hidden whatever the count.
		if (m_ControlMgr.m_DBMgr.m_LvDB.F_CtrlsInfo(11) && m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowDaim >= 5)
		{
			DiamObj.SetActive(value: false);
		}
		if (m_ControlMgr.m_DBMgr.m_LvDB.F_CtrlsInfo(9))
		{
			PigObj.SetActive(value: true);
		}
		if (m_ControlMgr.m_DBMgr.m_LvDB.F_CtrlsInfo(3))
		{
			VipObj.SetActive(value: true);
			Vip2XObj.SetActive(value: true);
		}
		if (m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin)
		{
			NoFBLoginBtn.SetActive(value: false);
			return;
		}
		NoFBLoginBtn.SetActive(value: true);
		// V_fbShowBonus must parse as an int; in an en-US culture 50000 shows as "$50,000".
		NoFBLoginLable.text = "$" + int.Parse(m_ControlMgr.m_DBMgr.m_LvDB.V_fbShowBonus).ToString("n0");
	}

	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		if (EventId == EM_GAMEEVENT.PlayerInfoChange)
		{
			// Compares shown against stored totals, so a PlayerInfoChange that alters neither
			// counter does nothing.
			if (m_GoldNum != m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint)
			{
				StartGoldChange();
			}
			if (m_GensNum != m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowDaim)
			{
				OnChangeGensEnd();
			}
		}
		else if (EventId == EM_GAMEEVENT.OnlyAddCoinAdmin)
		{
			m_IsNeedAddCoinAnim = true;
			// Parameter1 must parse as a long; "true" also plays the coin animation, and any other
			// Parameter2 starts no change.
			if (Parameter2 == "true")
			{
				StartGoldChange(long.Parse(Parameter1), eff: true);
			}
			else if (Parameter2 == "false")
			{
				StartGoldChange(long.Parse(Parameter1));
			}
			// Doubling halves the roughly ten-second count: a bonus of 5,000 starts at 500/s and
			// becomes 1,000/s, about five seconds.
			m_GoldChangeSpeed *= 2L;
		}
		else if (EventId == EM_GAMEEVENT.ActiveOk)
		{
			int num = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetActiveEff(11);
			if (num != -1)
			{
				LabX2.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10146), num.ToString("n0"));
			}
		}
		else
		{
			// Each bag and collect result only refreshes the badges.
			if (EventId == EM_GAMEEVENT.GetBagOK)
			{
				ChangeBagNum();
				return;
			}
			if (EventId == EM_GAMEEVENT.CollectOk)
			{
				ChangeBagNum();
				return;
			}
			if (EventId == EM_GAMEEVENT.CollectNotOk)
			{
				ChangeBagNum();
				return;
			}
			if (EventId == EM_GAMEEVENT.CollectOk2)
			{
				ChangeBagNum();
				return;
			}
			if (EventId == EM_GAMEEVENT.CollectNotOk2)
			{
				ChangeBagNum();
			}
		}
	}

	private void Update()
	{
		// Polled every frame, so both shop indicators follow the shop data without events.
		if (m_ControlMgr.m_DBMgr.m_ShopDB.hasCollectCoins == "true")
		{
			CollectCoinsNews.SetActive(value: true);
		}
		else
		{
			CollectCoinsNews.SetActive(value: false);
		}
		if (m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopInfoExtra != 0)
		{
			ActivityBuyButton.SetActive(value: true);
		}
		else
		{
			ActivityBuyButton.SetActive(value: false);
		}
		if (!m_StartChange)
		{
			return;
		}
		// A change under 10 gets speed 0, yet the clamp below still moves one unit per frame, so a
		// change of 7 takes seven frames.
		double num = Time.deltaTime * (float)m_GoldChangeSpeed;
		if (m_NewGoldAddNum)
		{
			if (num < 1.0)
			{
				num = 1.0;
			}
		}
		else if (num > -1.0)
		{
			num = -1.0;
		}
		m_ChangeingGold += (long)num;
		m_GoldNum = m_ChangeingGold;
		// On reaching or passing the target, snap to it, stop the count and store the final value
		// as the player's points.
		if (m_NewGoldAddNum)
		{
			if (m_GoldNum >= m_newGoldNum)
			{
				m_GoldNum = m_newGoldNum;
				m_StartChange = false;
				m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayerPoint(m_newGoldNum);
			}
		}
		else if (m_GoldNum <= m_newGoldNum)
		{
			m_GoldNum = m_newGoldNum;
			m_StartChange = false;
			m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayerPoint(m_newGoldNum);
		}
		ShowGoldChange();
	}

	private void OnClickBaoXiang()
	{
		CollectMisFlags.SetActive(value: false);
		m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.CollectMission, string.Empty, null, string.Empty, true);
	}

	private void ChangeBagNum()
	{
		if (m_ControlMgr.m_DBMgr.m_LvDB.V_IfCanCollectMis)
		{
			CollectMisFlags.SetActive(value: true);
		}
		else
		{
			CollectMisFlags.SetActive(value: false);
		}
		int v_BagNum = m_ControlMgr.m_DBMgr.m_LvDB.V_BagNum;
		if (v_BagNum > 0)
		{
			BagNumLab.enabled = true;
			BagFlags.SetActive(value: true);
			BagNumLab.text = v_BagNum.ToString();
		}
		else
		{
			BagNumLab.enabled = false;
			BagFlags.SetActive(value: false);
		}
	}

	private void ShowGoldChange()
	{
		GoldNum.text = "$" + m_GoldNum.ToString("n0");
	}

	private void AlphaEnd()
	{
		Father.SetActive(value: false);
	}

	private void StartGoldChange(long Bonus = 0L, bool eff = false)
	{
		// Without a bonus the target is the stored total; with one, the target is taken relative
		// to the shown value.
		if (Bonus == 0)
		{
			m_newGoldNum = m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint;
			m_ChangeGoldNum = m_newGoldNum - m_GoldNum;
		}
		else
		{
			// A bonus during a running count first jumps to the old target so amounts stack:
			// counting to 1,000 plus 500 aims at 1,500.
			if (m_StartChange)
			{
				m_GoldNum = m_newGoldNum;
			}
			m_newGoldNum = m_GoldNum + Bonus;
			m_ChangeGoldNum = Bonus;
		}
		if (m_ChangeGoldNum == 0)
		{
			return;
		}
		if (m_ChangeGoldNum > 0)
		{
			m_NewGoldAddNum = true;
			m_GoldChangeSpeed = ChangeGoldSpeedByValue(m_ChangeGoldNum);
			m_ChangeingGold = m_GoldNum;
			m_StartChange = true;
			// The popup shows the gained amount, e.g. "+5,000", and AlphaEnd later hides it again.
			if (m_IsNeedAddCoinAnim)
			{
				m_IsNeedAddCoinAnim = false;
				if (eff)
				{
					addCoinsAnim.F_StartPlay(true);
				}
				EffPreAlpha.Reset();
				EffPreAlpha.enabled = true;
				EffPreScale.Reset();
				EffPreScale.enabled = true;
				MoveGoldNum.text = "+" + m_ChangeGoldNum.ToString("n0");
				Father.SetActive(value: true);
			}
		}
		else
		{
			m_NewGoldAddNum = false;
			m_GoldChangeSpeed = -1 * ChangeGoldSpeedByValue(m_ChangeGoldNum);
			// A drop with no count running is shown at once; only a drop during a count is
			// animated down.
			if (!m_StartChange)
			{
				m_GoldNum = m_newGoldNum;
				ShowGoldChange();
			}
			else
			{
				m_ChangeingGold = m_GoldNum;
				m_StartChange = true;
			}
		}
	}

	private void OnClickPig()
	{
		m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.PigCoins, string.Empty, null, string.Empty, true);
		m_ControlMgr.m_PhoneHelper.GetEventTrack("click_pig", "CLICK", "UI", 1L);
	}

	private void OnClickBuy()
	{
		m_ControlMgr.m_PhoneHelper.F_GooglePlayPay();
	}

	private void OnClickBuyDiam()
	{
		m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShopNew, "3", null, string.Empty, true);
		m_ControlMgr.m_PhoneHelper.GetEventTrack("click_shop", "CLICK", "UI", 1L);
	}

	private void OnClickGiftsSystem()
	{
		BagNumLab.enabled = false;
		BagFlags.SetActive(value: false);
		// The dialog gets this object and the name of CloseGiftSystem; keep that string in step
		// with the method name.
		m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GiftSystem, string.Empty, base.gameObject, "CloseGiftSystem", true);
		m_ControlMgr.m_PhoneHelper.GetEventTrack("click_gift", "CLICK", "UI", 1L);
	}

	private void CloseGiftSystem()
	{
		// Refreshes collect data before the bag count is read again.
		m_ControlMgr.m_DBMgr.m_LvDB.F_GetUserCollect(0);
		int v_BagNum = m_ControlMgr.m_DBMgr.m_LvDB.V_BagNum;
		if (v_BagNum > 0)
		{
			BagNumLab.enabled = true;
			BagFlags.SetActive(value: true);
			BagNumLab.text = v_BagNum.ToString();
		}
		else
		{
			BagNumLab.enabled = false;
			BagFlags.SetActive(value: false);
		}
	}

	private void OnClickFriend()
	{
		m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.InviteSystem, string.Empty, null, string.Empty, true);
		m_ControlMgr.m_PhoneHelper.GetEventTrack("click_facebook", "CLICK", "UI", 1L);
	}

	private void OnClickGift()
	{
		if (m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin)
		{
			m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.SendGift, string.Empty, null, string.Empty, true);
		}
	}

	private void OnChangeEnd()
	{
		m_StartChange = false;
		m_GoldNum = m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint;
		// Novice and new players see a fixed balance instead of the stored one, while m_GoldNum
		// follows it.
		if (m_ControlMgr.m_DBMgr.m_LvDB.V_IFNoviceShow && m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)
		{
			if (m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin)
			{
				m_GoldNum = 7000L;
				GoldNum.text = "$7000";
			}
			else
			{
				m_GoldNum = 2000L;
				GoldNum.text = "$2,000";
			}
		}
		else if (m_ControlMgr.m_DBMgr.m_LvDB.V_isNew)
		{
			m_GoldNum = 0L;
			GoldNum.text = "$0";
		}
		else
		{
			GoldNum.text = "$" + m_GoldNum.ToString("n0");
		}
	}

	private void OnChangeGensEnd()
	{
		m_GensNum = m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowDaim;
		GensNum.text = m_GensNum.ToString("n0");
		if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowDaim < 5)
		{
			DiamObj.SetActive(value: false);
		}
	}

	private long ChangeGoldSpeedByValue(long ChangeNum)
	{
		// Speed is a tenth of the change's size, so any count lasts about ten seconds; 3,000 gives
		// 300/s.
		if (ChangeNum < 0)
		{
			ChangeNum = -ChangeNum;
		}
		return ChangeNum / 10;
	}
}
