/*
 * Shows the result popup of a slot collection bar: it sets labels and a title effect by the
 * current bar or mission, and plays a collect sound after a short delay. For the Genies and
 * Hatters bars, F_ShowAlert immediately calls OnClickClose, which switches to the MiniGame scene
 * instead of waiting for input.
 */
using UnityEngine;

public class DiamondBonus_Pre : ViewBase, AlertHandler
{
	public GameObject Father;

	public UILabel DiamondLab;

	public UILabel BonusLab;

	public UILabel BonusTex;

	public UILabel DiamondTex;

	public UILabel MiniGameTex;

	public AudioClip CollectBonus;

	public GameObject[] TitleEff;

	private AudioClip m_CollectBonus;

	private AudioSource m_EffSource;

	private bool m_IfSound;

	/// <summary>
	/// Countdown in seconds before Update plays the collect sound.
	/// </summary>
	private float m_SoundTime = 0.8f;

	public void F_ShowAlert(string Parameter)
	{
		this.safeUseDB();
		this.initSoundEff();
		this.DiamondLab.text = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IconFullNumOld.ToString("n0");
		string text = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IconColl.ToString("n0");
		this.BonusLab.text = text;
		this.MiniGameTex.text = string.Format(ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(60025), new object[0]);
		// A custom bonus name takes priority, and when it is set the bar-name checks below are
		// skipped.
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBonusName != string.Empty)
		{
			this.BonusTex.text = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBonusName;
			if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name == "AlohaBeach")
			{
				this.TitleEff[1].SetActive(true);
				return;
			}
			else if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "WalletBar")
			{
				this.TitleEff[5].SetActive(true);
				return;
			}
		}
		else if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "DiamondBar")
		{
			this.BonusTex.text = "Diamonds collected:";
			if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name == "CupidsDay")
			{
				this.TitleEff[4].SetActive(true);
				return;
			}
			this.TitleEff[2].SetActive(true);
			return;
		}
		else if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "ArcticBar")
		{
			this.BonusTex.text = "Icicles collected:";
			this.TitleEff[3].SetActive(true);
			return;
		}
		else if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "TellersBar")
		{
			this.BonusTex.text = "Lucky charms collected:";
			this.TitleEff[0].SetActive(true);
			return;
		}
		else if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "GeniesBar")
		{
			// Setting m_IfSound here stops Update from playing the collect sound; the scene change
			// is requested before the labels below are filled.
			this.m_IfSound = true;
			this.OnClickClose();
			this.Father.SetActive(false);
			this.BonusTex.text = "Genies collected:";
			this.TitleEff[6].SetActive(true);
			this.DiamondTex.text = "MiniGame awarded:";
			this.BonusLab.text = "1";
			this.MiniGameTex.text = string.Format(ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(10_111), new object[0]);
		}
		else if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "HattersBar")
		{
			this.m_IfSound = true;
			this.OnClickClose();
			this.Father.SetActive(false);
			this.BonusTex.text = "Hatters collected:";
			this.TitleEff[7].SetActive(true);
			this.DiamondTex.text = "MiniGame awarded:";
			this.BonusLab.text = "1";
			this.MiniGameTex.text = string.Format(ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(10_111), new object[0]);
		}
	}

	private void CloseMiniGame()
	{
		ViewBase.m_ControlMgr.m_DBMgr.m_RedoubleDB.F_InitMiniGame();
		ViewBase.m_ControlMgr.m_DBMgr.F_ChangeScence("MiniGame", false, false, true, false);
	}

	/// <summary>
	/// For the Genies and Hatters bars closing starts the mini game; otherwise it stops the sound
	/// and cancels the alert.
	/// </summary>
	private void OnClickClose()
	{
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "GeniesBar" || ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "HattersBar")
		{
			this.CloseMiniGame();
			return;
		}
		if (this.m_EffSource != null)
		{
			this.m_EffSource.Stop();
		}
		ViewBase.m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty, string.Empty);
	}

	private void Start()
	{
	}

	/// <summary>
	/// Plays the collect sound once, when m_SoundTime drops below zero, and only if effects are on.
	/// </summary>
	private void Update()
	{
		if (!this.m_IfSound)
		{
			this.m_SoundTime -= Time.deltaTime;
			if (this.m_SoundTime < 0f)
			{
				this.m_IfSound = true;
				if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
				{
					this.m_EffSource = ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(this.m_CollectBonus, false);
				}
			}
		}
	}

	/// <summary>
	/// Uses the current mission's own "CollectBonus" clip from its resource pack when one exists,
	/// otherwise the clip assigned in the inspector.
	/// </summary>
	private void initSoundEff()
	{
		string name = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		if (ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(name, "CollectBonus"))
		{
			this.m_CollectBonus = ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(name, "CollectBonus");
			return;
		}
		this.m_CollectBonus = this.CollectBonus;
	}
}
