/*
 * A collect panel. Start shows the current drop sprite name on three sprites. OnStartCollect hides
 * First. OnClickCollect plays the close sound when effects are on, swaps Second for Third and arms
 * a timer. After 3 seconds, Update calls OnClickClose, which unregisters Esc and reports forgo. An
 * Esc event also closes the panel at once.
 */
using System;
using UnityEngine;
public class AddCollectMis_pre : ViewBase, AlertHandler, EventHandler
{
	public UISprite MySprite1;

	public UISprite MySprite2;

	public UISprite MySprite3;

	public GameObject First;

	public GameObject Second;

	public GameObject Third;

	public AudioClip CloseSound;

	/// <summary>
	/// Set by OnClickCollect. Update then adds Time.deltaTime to m_DelayBonusEndGo until it passes
	/// 3 seconds, about 180 frames at 60 fps, and resets both before closing.
	/// </summary>
	private bool m_EndDeLayBonus;

	private float m_DelayBonusEndGo;

	private float m_DelayBonusEndTime = 3f;

	public void F_ShowAlert(string Parameter)
	{
		this.safeUseDB();
		base.RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
	}

	public void F_ClosedAlert()
	{
	}

	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		if (EventId == EM_GAMEEVENT.EscCloseAlert)
		{
			this.OnClickClose();
		}
	}

	private void OnClickClose()
	{
		this.UnregisterObjEvent(this);
		ViewBase.m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
	}

	private void Start()
	{
		this.MySprite1.spriteName = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_DropName;
		this.MySprite2.spriteName = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_DropName;
		this.MySprite3.spriteName = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_DropName;
	}

	private void Update()
	{
		if (this.m_EndDeLayBonus)
		{
			this.m_DelayBonusEndGo += Time.deltaTime;
			if (this.m_DelayBonusEndGo > this.m_DelayBonusEndTime)
			{
				this.m_EndDeLayBonus = false;
				this.m_DelayBonusEndGo = 0f;
				this.OnClickClose();
			}
		}
	}

	private void OnClickCollect()
	{
		if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
		{
			ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(this.CloseSound, false);
		}
		this.m_EndDeLayBonus = true;
		this.Second.SetActive(false);
		this.Third.SetActive(true);
	}

	private void OnStartCollect()
	{
		this.First.SetActive(false);
	}
}
