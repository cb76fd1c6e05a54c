/*
 * Runs a two-stage daily-bonus popup built around two prize wheels. In stage one, F_ShowAlert
 * fills the first panel, OnClickSpin asks LvDB for the collect result, and the CollectOk "2" event
 * sets up a spin that Update animates. OnClickCollect then pays out, and three seconds later
 * Update calls InitSecond to open the second wheel. Stage two is a purchase: OnClick299 starts a
 * store buy, the CheckPay event spins the second wheel toward the bought amount, and
 * OnClickCollect2 pays it. Each spin's angle follows an arctangent ease-in/ease-out curve over a
 * fixed time, and both wheels share the wheel and end-of-wheel sounds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DayBonusNew_pre : ViewBase, AlertHandler, EventHandler
{
	/// <summary>
	/// Highlight objects indexed by the enumeration position of each tier in V_VipWheel2; InitFirst
	/// lights the ones matching the player's VIP level.
	/// </summary>
	public GameObject[] Effs;

	/// <summary>
	/// Loading overlay, shown while a collect request or store purchase is pending and hidden by
	/// DisableLoading or by CollectOk "1".
	/// </summary>
	public GameObject amin;

	public GameObject First;

	public GameObject Second;

	public GameObject Third;

	public UILabel ThirdLab1;

	public UILabel ThirdLab2;

	public GameObject StartPre;

	public GameObject FirstPre;

	public GameObject SecondPre;

	public Transform TurntablePre;

	public GameObject ArrawPre;

	public BoxCollider SpinBox;

	public TweenPosition EndTween;

	public UILabel BonusText;

	public UILabel VipBonusText;

	public UILabel AllBonusText;

	public List<UILabel> TurntableList;

	public List<UILabel> VipNameList;

	public List<UILabel> VipValueList;

	/// <summary>
	/// Current first-wheel angle in degrees; Update stores it negated before applying it to
	/// TurntablePre.
	/// </summary>
	private float m_dCurAngle;

	private float m_dTime;

	/// <summary>
	/// Seconds into the spin where the arctangent curve is steepest, so the wheel turns fastest
	/// there; m_dCurveParam sets how wide that fast stretch is.
	/// </summary>
	public float m_dCurveMid = 7f;

	public float m_dCurveParam = 1f;

	/// <summary>
	/// Scale and offset are computed in HandleEventMsg so that the curve gives 0 at time 0 and
	/// m_dRotateAngle at m_dwRotateTime.
	/// </summary>
	private float m_dCurveScale;

	private float m_dCurveOffset;

	/// <summary>
	/// Degrees turned per spin; the target slot's offset is added to this field before each spin
	/// starts.
	/// </summary>
	public float m_dRotateAngle = 3_600f;

	public float m_dwRotateTime = 15f;

	public bool m_IfStartRotation;

	/// <summary>
	/// Set only by OnClickSpin; CollectOk "2" starts the first wheel only once this is true.
	/// </summary>
	private bool m_IfStart;

	public AudioClip WheelSound;

	private AudioSource m_wheelSound;

	public AudioClip EndWheelSound;

	private AudioSource m_EndWheelSound;

	/// <summary>
	/// Timer that opens the second wheel m_DelaySecondTime seconds after OnClickCloseFirst.
	/// </summary>
	private bool m_IfDelaySecond;

	private float m_DelaySecondTime = 3f;

	private float m_DelaySecondGo;

	private LevelDB.DayBonusPay m_PlayerDayBonus = new LevelDB.DayBonusPay();

	private Dictionary<string, string> m_VipWheel = new Dictionary<string, string>();

	private Dictionary<string, List<int>> m_VipWheel2 = new Dictionary<string, List<int>>();

	public Transform TurntablePre2;

	public UILabel Price2B;

	public GameObject ArrawPre2;

	public BoxCollider SpinBox2B;

	public TweenPosition EndTween2;

	public UILabel BonusText2;

	public UILabel VipBonusText2;

	public UILabel AllBonusText2;

	public List<UILabel> TurntableList2;

	private float m_dCurAngle2;

	private float m_dTime2;

	public float m_dCurveMid2 = 7f;

	public float m_dCurveParam2 = 1f;

	private float m_dCurveScale2;

	private float m_dCurveOffset2;

	public float m_dRotateAngle2 = 3_600f;

	public float m_dwRotateTime2 = 15f;

	public bool m_IfStartRotation2;

	private bool m_IfStart2;

	/// <summary>
	/// Set when the player declines the second wheel (Third panel), so a later successful CheckPay
	/// brings the Second panel back.
	/// </summary>
	private bool m_IfBuyFormThree;

	/// <summary>
	/// Largest second-wheel prize, found by InitSecond and shown on the Third panel.
	/// </summary>
	private int m_MaxNum;

	public AudioClip BGSound;

	private AudioSource m_BGSound;

	private string m_AmaZonPid = string.Empty;

	private long m_BonusTurnTable;

	private float m_VipTurnTable;

	/// <summary>
	/// The ChangeSound "0" sent on open is paired with the "1" that OnClickClose and
	/// OnClickCloseForgo send on exit.
	/// </summary>
	private void Start()
	{
		this.safeUseDB();
		base.RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
		base.RegisterEventHandle(EM_GAMEEVENT.CollectOk, this);
		base.RegisterEventHandle(EM_GAMEEVENT.CheckPay, this);
		base.RegisterEventHandle(EM_GAMEEVENT.PayOver, this);
		ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ChangeSound, "0", null);
		this.PlayBGSound();
		this.DisableLoading();
	}

	private void Update()
	{
		// After the delay, InitSecond runs once and the timer resets.
		if (this.m_IfDelaySecond)
		{
			this.m_DelaySecondGo += Time.deltaTime;
			if (this.m_DelaySecondGo > this.m_DelaySecondTime)
			{
				this.m_DelaySecondGo = 0f;
				this.m_IfDelaySecond = false;
				this.InitSecond();
			}
		}
		if (this.m_IfStartRotation)
		{
			this.m_dTime += Time.deltaTime;
			if ((float)this.m_dTime <= this.m_dwRotateTime)
			{
				// angle(t) = scale * (atan((t - mid) / param) - offset), so the motion eases in
				// and out around m_dCurveMid.
				this.m_dCurAngle = this.m_dCurveScale * (Mathf.Atan(((float)this.m_dTime - this.m_dCurveMid) / this.m_dCurveParam) - this.m_dCurveOffset);
				this.m_dCurAngle = -this.m_dCurAngle;
				this.TurntablePre.localEulerAngles = new Vector3(0f, 0f, this.m_dCurAngle);
			}
			else
			{
				// The spin is over: reset timing, slide the result in with EndTween, swap the
				// looping wheel sound for the end sound when effects are on.
				this.m_IfStartRotation = false;
				this.m_dTime = 0f;
				this.m_dCurAngle = 0f;
				this.EndTween.enabled = true;
				if (this.m_wheelSound != null && this.m_wheelSound.isPlaying)
				{
					this.m_wheelSound.Stop();
				}
				if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
				{
					this.m_EndWheelSound = ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(this.EndWheelSound, false);
				}
			}
		}
		// The second wheel mirrors the first, using the *2 fields and EndTween2.
		if (this.m_IfStartRotation2)
		{
			this.m_dTime2 += Time.deltaTime;
			if ((float)this.m_dTime2 <= this.m_dwRotateTime2)
			{
				this.m_dCurAngle2 = this.m_dCurveScale2 * (Mathf.Atan(((float)this.m_dTime2 - this.m_dCurveMid2) / this.m_dCurveParam2) - this.m_dCurveOffset2);
				this.m_dCurAngle2 = -this.m_dCurAngle2;
				this.TurntablePre2.localEulerAngles = new Vector3(0f, 0f, this.m_dCurAngle2);
			}
			else
			{
				this.m_IfStartRotation2 = false;
				this.m_dTime2 = 0f;
				this.m_dCurAngle2 = 0f;
				this.EndTween2.enabled = true;
				if (this.m_wheelSound != null && this.m_wheelSound.isPlaying)
				{
					this.m_wheelSound.Stop();
				}
				if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
				{
					this.m_EndWheelSound = ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(this.EndWheelSound, false);
				}
			}
		}
	}

	private void PlayBGSound()
	{
		if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
		{
			if (this.m_BGSound != null && this.m_BGSound.isPlaying)
			{
				this.m_BGSound.Stop();
			}
			this.m_BGSound = ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(this.BGSound, true);
		}
	}

	private void StopBGSound()
	{
		if (this.m_BGSound != null && this.m_BGSound.isPlaying)
		{
			this.m_BGSound.Stop();
		}
	}

	private void OnDelayWheel()
	{
		this.FirstPre.SetActive(false);
		this.SecondPre.SetActive(true);
	}

	public void F_ShowAlert(string Parameter)
	{
		this.safeUseDB();
		// "1" skips the first wheel: it requests collect type 0 and waits behind the loading
		// overlay until CollectOk "1" opens the second wheel.
		if (Parameter == "1")
		{
			ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.F_GetUserCollect(0);
			this.amin.SetActive(true);
		}
		else
		{
			this.First.SetActive(true);
			this.InitFirst();
		}
	}

	/// <summary>
	/// Fills the first panel: VIP tier highlights, VIP names with multipliers, and wheel prize
	/// labels from LvDB.
	/// </summary>
	private void InitFirst()
	{
		int num = 0;
		float num2 = 0f;
		this.m_VipWheel = ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_VipWheel;
		this.m_VipWheel2 = ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_VipWheel2;
		foreach (string key in this.m_VipWheel2.Keys)
		{
			List<int> list = this.m_VipWheel2[key];
			// A single-bound tier counts only at position 0 (level at or below the bound) or
			// position 5 (level above it).
			if (list.Count == 1)
			{
				if (ViewBase.m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv <= list[0])
				{
					if (num == 0)
					{
						this.Effs[num].SetActive(true);
					}
				}
				if (ViewBase.m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv > list[0])
				{
					if (num == 5)
					{
						this.Effs[num].SetActive(true);
					}
				}
			}
			else if (list.Count == 2 && ViewBase.m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv >= list[0] && ViewBase.m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv <= list[1])
			{
				this.Effs[num].SetActive(true);
			}
			num++;
		}
		num = 0;
		foreach (string current in this.m_VipWheel.Keys)
		{
			this.VipNameList[num].text = current;
			num2 = float.Parse(this.m_VipWheel[current]);
			// A fractional multiplier shows two decimals and a whole one shows none, e.g. 1.5
			// gives "X1.50" and 2 gives "X2".
			if (num2 - (float)((int)num2) > 0f)
			{
				this.VipValueList[num].text = "X" + num2.ToString("n2");
			}
			else
			{
				this.VipValueList[num].text = "X" + num2.ToString("n0");
			}
			num++;
		}
		this.m_PlayerDayBonus = ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerDayPayBonus;
		for (int i = 0; i < this.TurntableList.Count; i++)
		{
			// Expects dayBonus to have at least as many entries as TurntableList.
			this.TurntableList[i].text = long.Parse(this.m_PlayerDayBonus.dayBonus[i]).ToString("n0");
		}
	}

	public void F_ClosedAlert()
	{
	}

	/// <summary>
	/// Receives the replies to collect and purchase requests and starts the matching wheel spin.
	/// </summary>
	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		if (EventId == EM_GAMEEVENT.EscCloseAlert)
		{
			return;
		}
		if (EventId == EM_GAMEEVENT.CollectOk)
		{
			if (Parameter1 == "1")
			{
				if (this.amin.activeSelf)
				{
					this.amin.SetActive(false);
					this.InitSecond();
				}
				return;
			}
			if (Parameter1 == "2")
			{
				int num = 0;
				this.m_PlayerDayBonus = ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerDayPayBonus;
				this.m_BonusTurnTable = this.m_PlayerDayBonus.Bonus;
				this.m_VipTurnTable = this.m_PlayerDayBonus.VipBonus;
				if (this.m_IfStart)
				{
					// Finds the slot whose text equals the won Bonus; if none matches, slot 0 is
					// the target.
					for (int i = 0; i < this.m_PlayerDayBonus.dayBonus.Count; i++)
					{
						if (this.m_PlayerDayBonus.dayBonus[i] == this.m_PlayerDayBonus.Bonus.ToString())
						{
							num = i;
							break;
						}
					}
					// Slots are 24 degrees apart (15 per turn), e.g. slot 3 adds 360 - 72 = 288
					// degrees.
					this.m_dRotateAngle += (float)(360 - num * 24);
					this.m_IfStartRotation = true;
					this.m_dCurveOffset = Mathf.Atan(-this.m_dCurveMid / this.m_dCurveParam);
					// With the defaults (mid 7, param 1, time 15) the offset is atan(-7) ≈ -1.429
					// and atan(8) ≈ 1.446, so the scale is the total angle divided by about 2.875.
					this.m_dCurveScale = this.m_dRotateAngle / (Mathf.Atan((this.m_dwRotateTime - this.m_dCurveMid) / this.m_dCurveParam) - this.m_dCurveOffset);
					this.BonusText.text = this.m_PlayerDayBonus.Bonus.ToString("n0");
					if (this.m_PlayerDayBonus.VipBonus - (float)((int)this.m_PlayerDayBonus.VipBonus) > 0f)
					{
						this.VipBonusText.text = this.m_PlayerDayBonus.VipBonus.ToString("n2");
					}
					else
					{
						this.VipBonusText.text = ((int)this.m_PlayerDayBonus.VipBonus).ToString("n0");
					}
					// Works in hundredths of the multiplier, e.g. Bonus 5000 with VipBonus 1.5
					// gives 5000 * 150 / 100 = 7500.
					this.AllBonusText.text = (this.m_PlayerDayBonus.Bonus * (long)(this.m_PlayerDayBonus.VipBonus * 100f) / 100L).ToString("n0");
					if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
					{
						this.m_wheelSound = ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(this.WheelSound, false);
						return;
					}
				}
			}
			else if (Parameter1 == "0")
			{
				return;
			}
		}
		else if (EventId == EM_GAMEEVENT.CheckPay)
		{
			if (ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.V_GetGold > 0L)
			{
				if (this.m_IfBuyFormThree)
				{
					this.Second.SetActive(true);
					this.Third.SetActive(false);
				}
				// Recovers the base prize from the paid gold and the VIP multiplier, then spins
				// the second wheel to the slot with that value.
				long num2 = ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.V_GetGold / ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.V_VipBonus;
				this.SpinBox2B.enabled = false;
				this.ArrawPre2.SetActive(false);
				int num3 = 0;
				if (this.m_IfStart2)
				{
					for (int i = 0; i < this.m_PlayerDayBonus.dayBonus2.Count; i++)
					{
						if (this.m_PlayerDayBonus.dayBonus2[i] == num2.ToString())
						{
							num3 = i;
							break;
						}
					}
					this.m_dRotateAngle2 += (float)(360 - num3 * 24);
					this.m_IfStartRotation2 = true;
					this.m_dCurveOffset2 = Mathf.Atan(-this.m_dCurveMid2 / this.m_dCurveParam2);
					this.m_dCurveScale2 = this.m_dRotateAngle2 / (Mathf.Atan((this.m_dwRotateTime2 - this.m_dCurveMid2) / this.m_dCurveParam2) - this.m_dCurveOffset2);
					this.BonusText2.text = num2.ToString("n0");
					this.VipBonusText2.text = ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.V_VipBonus.ToString("n0");
					this.AllBonusText2.text = ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.V_GetGold.ToString("n0");
					if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
					{
						this.m_wheelSound = ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(this.WheelSound, false);
						return;
					}
				}
			}
			else
			{
				// No gold arrived, so the popup closes.
				this.OnClickClose();
			}
		}
		else if (EventId == EM_GAMEEVENT.PayOver)
		{
			this.DisableLoading();
		}
	}

	/// <summary>
	/// Pays the first-wheel total, recomputed from the multiplier as shown in VipBonusText, then
	/// clears the pending pay amount.
	/// </summary>
	private void OnClickCollect()
	{
		this.OnClickCloseFirst();
		ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, (this.m_PlayerDayBonus.Bonus * (long)(float.Parse(this.VipBonusText.text) * 100f) / 100L).ToString(), "true");
		ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(this.m_PlayerDayBonus.Bonus * (long)(float.Parse(this.VipBonusText.text) * 100f) / 100L);
		ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.m_PlayerPayInfo.m_GetPay = 0L;
	}

	private void OnClickCollect2()
	{
		this.OnClickClose();
		ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.V_GetGold.ToString(), "true");
	}

	/// <summary>
	/// Hides the first panel and starts the timer that opens the second wheel in Update.
	/// </summary>
	private void OnClickCloseFirst()
	{
		if (this.m_wheelSound != null && this.m_wheelSound.isPlaying)
		{
			this.m_wheelSound.Stop();
		}
		if (this.m_EndWheelSound != null && this.m_EndWheelSound.isPlaying)
		{
			this.m_EndWheelSound.Stop();
		}
		this.First.SetActive(false);
		this.m_IfDelaySecond = true;
	}

	/// <summary>
	/// Shows the Third panel with the largest possible prize and the price, keeping the purchase
	/// reachable.
	/// </summary>
	private void OnClickCloseSecond()
	{
		this.m_IfBuyFormThree = true;
		this.Second.SetActive(false);
		this.Third.SetActive(true);
		this.ThirdLab1.text = string.Format(ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(10_281), this.m_MaxNum.ToString("n0"));
		this.ThirdLab2.text = string.Format(ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(10_280), this.m_PlayerDayBonus.Price2);
	}

	/// <summary>
	/// Both close handlers restore sound, unregister events and cancel the alert; this one stops
	/// only the end sound, while OnClickCloseForgo also stops the wheel sound.
	/// </summary>
	private void OnClickClose()
	{
		if (this.m_EndWheelSound != null && this.m_EndWheelSound.isPlaying)
		{
			this.m_EndWheelSound.Stop();
		}
		ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ChangeSound, "1", null);
		this.StopBGSound();
		base.UnregisterObjEvent(this);
		ViewBase.m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty, string.Empty);
	}

	private void OnClickCloseForgo()
	{
		if (this.m_wheelSound != null && this.m_wheelSound.isPlaying)
		{
			this.m_wheelSound.Stop();
		}
		if (this.m_EndWheelSound != null && this.m_EndWheelSound.isPlaying)
		{
			this.m_EndWheelSound.Stop();
		}
		ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ChangeSound, "1", null);
		this.StopBGSound();
		base.UnregisterObjEvent(this);
		ViewBase.m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty, string.Empty);
	}

	/// <summary>
	/// Sends the first-wheel collect request; the spin itself starts when CollectOk "2" arrives.
	/// </summary>
	private void OnClickSpin()
	{
		this.m_IfStart = true;
		ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.F_GetUserCollect(1);
		this.SpinBox.enabled = false;
		this.ArrawPre.SetActive(false);
	}

	/// <summary>
	/// Fills the second wheel from dayBonus2 and prepares the store item Pid2 for OnClick299.
	/// </summary>
	private void InitSecond()
	{
		this.Second.SetActive(true);
		this.m_PlayerDayBonus = ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerDayPayBonus;
		for (int i = 0; i < this.TurntableList2.Count; i++)
		{
			this.TurntableList2[i].text = long.Parse(this.m_PlayerDayBonus.dayBonus2[i]).ToString("n0");
			// Since m_MaxNum starts at 0, it ends as the largest dayBonus2 value seen.
			if (this.m_MaxNum <= int.Parse(this.m_PlayerDayBonus.dayBonus2[i]))
			{
				this.m_MaxNum = int.Parse(this.m_PlayerDayBonus.dayBonus2[i]);
			}
		}
		this.Price2B.text = string.Format(ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(10_140), this.m_PlayerDayBonus.Price2);
		ViewBase.m_ControlMgr.m_PhoneHelper.F_InitShopItem(this.m_PlayerDayBonus.Pid2);
	}

	private void OnClick299()
	{
		this.m_IfStart2 = true;
		// On devices the loading overlay shows for at most 30 seconds, and any earlier timeout is
		// cancelled first.
		if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
		{
			this.amin.SetActive(true);
			base.CancelInvoke("DisableLoading");
			base.Invoke("DisableLoading", 30f);
		}
		ViewBase.m_ControlMgr.m_PhoneHelper.F_BuyItem(this.m_PlayerDayBonus.Pid2, 10_001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", 0);
	}

	/// <summary>
	/// Also cancels any pending timeout so it cannot fire later.
	/// </summary>
	private void DisableLoading()
	{
		base.CancelInvoke("DisableLoading");
		this.amin.SetActive(false);
	}
}
