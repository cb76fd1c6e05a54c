/*
 * Shows a code-driven error or notice alert. F_ShowAlert parses an integer into EM_ErrType, and
 * SetInfoValue picks the title, info and button text for that type from the DB string table or
 * other managers. Start copies those strings into the three labels and registers for the Esc
 * event. Closing, by F_ClosedAlert or the Esc event, plays a sound, unregisters the handler, runs
 * a per-type follow-up and reports Cancel to the alert manager. The labels are written only in
 * Start, so text chosen after Start has run does not reach them.
 */
using System;
using UnityEngine;

public class GameSysErr_pre : ViewBase, AlertHandler, EventHandler
{
	public UILabel TitleLab;

	public UILabel InfoLab;

	public UILabel BtnLab;

	public AudioClip CloseSound;

	/// <summary>
	/// Set by F_ShowAlert and read by SetInfoValue and both close paths; until set it holds the
	/// enum's zero value.
	/// </summary>
	private EM_ErrType m_IsErrType;

	/// <summary>
	/// The strings start empty, so any field a case leaves unset shows empty text. BagBonus sets
	/// nothing, and several later cases set no title.
	/// </summary>
	private string m_titleStr = string.Empty;

	private string m_InfoStr = string.Empty;

	private string m_BtnStr = string.Empty;

	private void Start()
	{
		this.safeUseDB();
		// Lets HandleEventMsg close the alert on EscCloseAlert; OnClickClose removes this
		// registration again.
		base.RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
		this.TitleLab.text = this.m_titleStr;
		this.InfoLab.text = this.m_InfoStr;
		this.BtnLab.text = this.m_BtnStr;
	}

	public void F_ShowAlert(string Parameter)
	{
		this.safeUseDB();
		// int.Parse throws on non-numeric or out-of-range text. A number that matches no case
		// reaches default and leaves the strings unchanged.
		this.m_IsErrType = (EM_ErrType)int.Parse(Parameter);
		this.SetInfoValue();
	}

	public void F_ClosedAlert()
	{
		this.safeUseDB();
		this.OnClickClose();
	}

	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		if (EventId == EM_GAMEEVENT.EscCloseAlert)
		{
			this.OnClickClose();
		}
	}

	/// <summary>
	/// Unlike OnClickClose, this plays no sound and does not unregister the event handler. Its
	/// follow-up, ErrOnCloseSpc, also has no GameIsPlayed branch.
	/// </summary>
	private void OnClickCloseForSpc()
	{
		this.ErrOnCloseSpc();
		ViewBase.m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty, string.Empty);
	}

	private void OnClickClose()
	{
		// The close sound plays only when the V_Effect setting is nonzero.
		if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
		{
			ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(this.CloseSound, false);
		}
		base.UnregisterObjEvent(this);
		this.ErrOnClose();
		// The result is Cancel with empty strings for every error type; only ErrOnClose differs by
		// type.
		ViewBase.m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty, string.Empty);
	}

	private void SetInfoValue()
	{
		switch (this.m_IsErrType)
		{
		case EM_ErrType.GameIsPlayed:
			this.m_titleStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(30017);
			this.m_InfoStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(30018);
			this.m_BtnStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(30014);
			break;
		case EM_ErrType.NetConnectLost:
			this.m_titleStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(30040);
			this.m_InfoStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(30041);
			this.m_BtnStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(30042);
			break;
		// Shows the same three strings as NetConnectLost.
		case EM_ErrType.NetConnectAgain:
			this.m_titleStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(30040);
			this.m_InfoStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(30041);
			this.m_BtnStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(30042);
			break;
		case EM_ErrType.GameIsNotComp:
			this.m_titleStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(30009);
			this.m_InfoStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(30010);
			this.m_BtnStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(30016);
			break;
		case EM_ErrType.FBUserFirstLogin:
			this.m_titleStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(10032);
			// The template receives V_fbGetBonus as argument 0 and the game name as argument 1.
			this.m_InfoStr = string.Format(ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(10029), ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_fbGetBonus, ViewBase.m_ControlMgr.m_PhoneHelper.m_GameName);
			this.m_BtnStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(30013);
			break;
		case EM_ErrType.FBInitTimeOut:
			this.m_titleStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(30011);
			this.m_InfoStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(30012);
			this.m_BtnStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(30013);
			break;
		case EM_ErrType.FBUserLike:
			this.m_titleStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(10041);
			this.m_InfoStr = string.Format(ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(10040), ViewBase.m_ControlMgr.m_PhoneHelper.m_GameName);
			this.m_BtnStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(30013);
			break;
		case EM_ErrType.DownLoadResErr:
			this.m_titleStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(60026);
			this.m_InfoStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(30012);
			this.m_BtnStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(30013);
			break;
		case EM_ErrType.FreeSpaceNotEnough:
			this.m_titleStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(60026);
			this.m_InfoStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(10063);
			this.m_BtnStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(30013);
			break;
		case EM_ErrType.BagBonus:
			break;
		case EM_ErrType.accountErr:
			this.m_titleStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(10079);
			this.m_InfoStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(10078);
			this.m_BtnStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(10018);
			break;
		case EM_ErrType.BonusErr:
			this.m_titleStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(60030);
			this.m_InfoStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(60031);
			this.m_BtnStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(30013);
			break;
		case EM_ErrType.LevelBetErr:
			// "n0" adds group separators and drops decimals, so 1500000 becomes "1,500,000" under
			// an en-US culture.
			this.m_titleStr = string.Format(ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(60033), ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.HighRoller.ToString("n0"));
			this.m_InfoStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(60034);
			this.m_BtnStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(30013);
			break;
		case EM_ErrType.FBInvite:
			this.m_titleStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(10082);
			this.m_InfoStr = string.Format(ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(10083), ViewBase.m_ControlMgr.m_DBMgr.m_FriendGiftDB.V_FBFriendInvitedNum, ViewBase.m_ControlMgr.m_DBMgr.m_FriendGiftDB.V_FBFriendInvitedBonus);
			this.m_BtnStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(30013);
			// Besides setting text, this calls F_GetGiftById with the invited gift ID and 0 each
			// time this type is shown.
			ViewBase.m_ControlMgr.m_DBMgr.m_BagDB.F_GetGiftById(ViewBase.m_ControlMgr.m_DBMgr.m_FriendGiftDB.V_FBFriendInvitedID, 0);
			break;
		// This case and the next three set no title, so the title keeps its earlier value (empty
		// at first). Their text comes from fields on the bag DB or phone helper rather than the
		// string table.
		case EM_ErrType.StartGameBag:
			this.m_InfoStr = ViewBase.m_ControlMgr.m_DBMgr.m_BagDB.V_StartGameBagMsg;
			this.m_BtnStr = ViewBase.m_ControlMgr.m_DBMgr.m_BagDB.V_StartGameBagBtn;
			break;
		case EM_ErrType.StartGameGcm:
			this.m_InfoStr = ViewBase.m_ControlMgr.m_DBMgr.m_BagDB.V_gcmBagTex;
			this.m_BtnStr = ViewBase.m_ControlMgr.m_DBMgr.m_BagDB.V_m_gcmBagBtn;
			break;
		case EM_ErrType.MaintainNetWork:
			this.m_InfoStr = ViewBase.m_ControlMgr.m_PhoneHelper.V_MaintainText;
			this.m_BtnStr = ViewBase.m_ControlMgr.m_PhoneHelper.V_ManitainBtn;
			break;
		case EM_ErrType.HadGetReward:
			this.m_InfoStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(10084);
			this.m_BtnStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(30013);
			break;
		case EM_ErrType.LevelUnlock:
			this.m_titleStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(10312);
			this.m_InfoStr = string.Format(ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(10005), ViewBase.m_ControlMgr.m_DBMgr.m_MissionDB.V_UnlockValue);
			this.m_BtnStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(30013);
			break;
		case EM_ErrType.FacebookUnlock:
			this.m_titleStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(10312);
			this.m_InfoStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(10007);
			this.m_BtnStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(30013);
			break;
		case EM_ErrType.VipUnlock:
			this.m_titleStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(10312);
			this.m_InfoStr = string.Format(ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(60035), ViewBase.m_ControlMgr.m_DBMgr.m_MissionDB.V_UnlockValue);
			this.m_BtnStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(30013);
			break;
		// Unknown types leave all three strings as they were.
		default:
			break;
		}
	}

	/// <summary>
	/// Runs the follow-up for the current type. GameIsPlayed changes to the "Game" scene,
	/// FBInitTimeOut changes to "Quit", and accountErr sends an email. NetConnectLost and every
	/// other type do nothing.
	/// </summary>
	private void ErrOnClose()
	{
		if (this.m_IsErrType == EM_ErrType.GameIsPlayed)
		{
			ViewBase.m_ControlMgr.m_DBMgr.F_ChangeScence("Game", false, false, true, false);
		}
		else if (this.m_IsErrType != EM_ErrType.NetConnectLost)
		{
			if (this.m_IsErrType == EM_ErrType.FBInitTimeOut)
			{
				ViewBase.m_ControlMgr.m_DBMgr.F_ChangeScence("Quit", false, true, false, false);
			}
			else if (this.m_IsErrType == EM_ErrType.accountErr)
			{
				ViewBase.m_ControlMgr.m_PhoneHelper.F_SendEmail();
			}
		}
	}

	/// <summary>
	/// Same branching as ErrOnClose except that GameIsPlayed has no scene change here.
	/// </summary>
	private void ErrOnCloseSpc()
	{
		if (this.m_IsErrType != EM_ErrType.NetConnectLost)
		{
			if (this.m_IsErrType == EM_ErrType.FBInitTimeOut)
			{
				ViewBase.m_ControlMgr.m_DBMgr.F_ChangeScence("Quit", false, true, false, false);
			}
			else if (this.m_IsErrType == EM_ErrType.accountErr)
			{
				ViewBase.m_ControlMgr.m_PhoneHelper.F_SendEmail();
			}
		}
	}
}
