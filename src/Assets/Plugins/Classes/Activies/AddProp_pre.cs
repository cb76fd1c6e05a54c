/*
 * A prop-reward panel. Start maps slotsDB.V_AddPropType 1001 to wild (1) and 1002 to double (2),
 * dims the alert backdrop and turns on the matching effect. After 3 seconds, Update shows
 * "+V_AddPropValue" on the matching label. AlphaEndWild and AlphaEndDouble credit the prop through
 * F_SetmPropNum and send GetBuyPropResult. Outside the novice guide they close at once. In the
 * guide they show a tip, clear its flag and start a 6-second timer that stops auto spin and
 * closes.
 */
using System;
using UnityEngine;
public class AddProp_pre : ViewBase, AlertHandler, EventHandler
{
	public GameObject WildEff;

	public GameObject DoubleEff;

	public GameObject WildHand;

	public GameObject DoubleHand;

	public UILabel WildAddLab;

	public UILabel DoubleAddLab;

	public GameObject AddBG;

	public GameObject WildLab;

	public GameObject DoubleLab;

	public GameObject EndLab;

	public AudioClip CloseSound;

	/// <summary>
	/// Stays 0 when the type is neither code. Then no effect or label appears, but the 3-second
	/// timer still runs and clears itself.
	/// </summary>
	private int m_AddPropType;

	private bool m_IfStartNovice;

	private bool m_DelayAddNum;

	private float m_DelayAddGo;

	private bool m_DelayAddNum2;

	private float m_DelayAddGo2;

	private float m_DelayAddTime = 3f;

	/// <summary>
	/// The second timer starts only from AlphaEndWild or AlphaEndDouble in guide mode, so its 6
	/// seconds count from there.
	/// </summary>
	private float m_DelayAddTime2 = 6f;

	private void Start()
	{
		this.safeUseDB();
		base.RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
		ViewBase.m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0.2f);
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_AddPropType == 1001)
		{
			this.m_AddPropType = 1;
		}
		else if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_AddPropType == 1002)
		{
			this.m_AddPropType = 2;
		}
		this.m_IfStartNovice = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfGuidProp;
		this.StartAddAnim();
	}

	private void StartAddAnim()
	{
		if (this.m_AddPropType == 1)
		{
			this.WildEff.SetActive(true);
		}
		else if (this.m_AddPropType == 2)
		{
			this.DoubleEff.SetActive(true);
		}
		this.m_DelayAddNum = true;
	}

	private void Update()
	{
		if (this.m_DelayAddNum)
		{
			this.m_DelayAddGo += Time.deltaTime;
			if (this.m_DelayAddGo > this.m_DelayAddTime)
			{
				this.m_DelayAddGo = 0f;
				this.m_DelayAddNum = false;
				if (this.m_AddPropType == 1)
				{
					// With V_AddPropValue 5, the label reads "+5".
					this.WildAddLab.text = "+" + ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_AddPropValue.ToString();
					this.WildAddLab.gameObject.SetActive(true);
				}
				else if (this.m_AddPropType == 2)
				{
					this.DoubleAddLab.text = "+" + ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_AddPropValue.ToString();
					this.DoubleAddLab.gameObject.SetActive(true);
				}
			}
		}
		if (this.m_DelayAddNum2)
		{
			this.m_DelayAddGo2 += Time.deltaTime;
			if (this.m_DelayAddGo2 > this.m_DelayAddTime2)
			{
				this.m_DelayAddGo2 = 0f;
				this.m_DelayAddNum2 = false;
				ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StopAutoSpinOutSide, null, null);
				this.OnClickClose();
			}
		}
	}

	private void AlphaEndWild()
	{
		this.WildAddLab.gameObject.SetActive(false);
		ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.F_SetmPropNum(1001, ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_AddPropValue);
		if (this.m_IfStartNovice)
		{
			this.AddBG.SetActive(true);
			this.WildLab.SetActive(true);
			// Clearing this flag marks the wild tip as shown.
			ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_IfNoviceTipsFifthth = 0;
			ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetBuyPropResult, "0", null);
			this.m_DelayAddNum2 = true;
		}
		else
		{
			ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetBuyPropResult, "0", null);
			this.OnClickClose();
		}
	}

	private void AlphaEndDouble()
	{
		this.DoubleAddLab.gameObject.SetActive(false);
		ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.F_SetmPropNum(1002, ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_AddPropValue);
		if (this.m_IfStartNovice)
		{
			this.AddBG.SetActive(true);
			this.DoubleLab.SetActive(true);
			ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_IfNoviceTipsSixth = 0;
			ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetBuyPropResult, "0", null);
			this.m_DelayAddNum2 = true;
		}
		else
		{
			// Here the panel closes before the result event is sent, the reverse of AlphaEndWild's
			// order.
			this.OnClickClose();
			ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetBuyPropResult, "0", null);
		}
	}

	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		// Esc is registered but has no effect, so this panel closes only through its timers or the
		// AlphaEnd methods.
		if (EventId == EM_GAMEEVENT.EscCloseAlert)
		{
		}
	}

	public void F_ShowAlert(string Parameter)
	{
	}

	public void F_ClosedAlert()
	{
	}

	private void OnClickCollect()
	{
	}

	private void OnClickClose()
	{
		// The close sound plays only when the effects setting is non-zero.
		if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
		{
			ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(this.CloseSound, false);
		}
		this.UnregisterObjEvent(this);
		ViewBase.m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty, string.Empty);
	}
}
