/*
 * Drives what a slot room shows after each spin: highlight boxes, win-line widgets, win sounds and
 * the alerts for special features. When a spin ends, SpinEndShowWinRule runs CheckSpecEvent, a
 * long ordered chain of feature checks. Each check that fires starts an alert or animation and
 * returns false, and that alert's callback calls SpinEndShowWinRule again, so the chain resumes
 * past the check whose trigger was consumed. Only when nothing is pending does V_RewardStyle
 * choose between an all-lines pass and a line-by-line box pass. Update then drives that pass
 * through the shared m_DelayCount timer and the m_NeedShowAllLine/m_NeedShowBox flags. Widgets are
 * pooled in m_showListNew under m_RewardFather, one box per reel cell sits in m_RewardBoxList, and
 * m_LineInfo maps each widget index to the cells it covers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Alert and effect callbacks are given to other components as method-name strings together with
/// base.gameObject, so renaming any private callback here means updating every string literal that
/// names it.
/// </summary>
public class SlotsWinLineMgr : ViewBase, EventHandler
{
	public GameObject WinNumFather;

	public GameConsole_pre MyGameConsole;

	/// <summary>
	/// Box prefabs indexed by V_BoxAnimType for the ThreeToFive and ThreeThreeThree layouts. Entry
	/// 0 is the fallback, and CreateEveryBox overwrites the selected entry with a prefab loaded
	/// from Resources.
	/// </summary>
	public GameObject[] BoxEffList;

	/// <summary>
	/// Same role as BoxEffList for the FourToFive layout, loaded from the 4_5 folder.
	/// </summary>
	public GameObject[] BoxEffList4_5;

	/// <summary>
	/// Same role as BoxEffList for any other layout, loaded from the 5_5 folder.
	/// </summary>
	public GameObject[] BoxEffList5_5;

	public GameObject RewardFather;

	/// <summary>
	/// Prefabs for prop wild animations. CreatPropWildEndAnim uses the 5_3 one for both ThreeToFive
	/// and ThreeThreeThree panels.
	/// </summary>
	public GameObject PropWildAnimPre5_3;

	public GameObject PropWildAnimPre5_4;

	public GameObject PropWildAnimPre5_5;

	public GameObject showNewRewardPre;

	public SlotsRewardMgr SlotsReward;

	public UILabel SlotLineIdLab;

	public GameObject BackHome;

	public GameObject ClickFast;

	/// <summary>
	/// While true, Update counts m_StartClickFastGo up and hides the ClickFast button after
	/// m_showBoxAnimTimeAll seconds.
	/// </summary>
	private bool m_StartClickFast;

	private float m_StartClickFastGo;

	/// <summary>
	/// One highlight box per reel cell, where the list index equals the cell index counted row by
	/// row through V_IconEachRow. Boxes stay inactive until ShowBoxAnim turns on the cells of a
	/// shown line.
	/// </summary>
	private List<GameObject> m_RewardBoxList = new List<GameObject>();

	private List<GameObject> m_PropWildAnimList = new List<GameObject>();

	private List<ShowRewardRule_pre> m_showList = new List<ShowRewardRule_pre>();

	/// <summary>
	/// Pool of reward widgets that only grows inside CheckNeedCreateReward. For one spin, entries
	/// 0..V_WinRuleNum-1 hold normal win lines and the next V_SpeWinNum entries hold special wins.
	/// </summary>
	private List<ShowRewardRuleNew_pre> m_showListNew = new List<ShowRewardRuleNew_pre>();

	/// <summary>
	/// Maps a widget index in m_showListNew to the cell indices it lights. Entries are only added
	/// when the key is absent, and the map is cleared only by the SpinEnd handler.
	/// </summary>
	private Dictionary<int, List<int>> m_LineInfo = new Dictionary<int, List<int>>();

	/// <summary>
	/// Index of the widget currently shown by the box pass. It wraps to 0 after the last widget.
	/// </summary>
	private int m_ShowLineIndex;

	private int m_NeedShowLineNum;

	private int m_NeedShowSpeLine;

	/// <summary>
	/// Blink cycle used by ShowAllRewardLine and ShowRewardBox: 0.7 s shown plus 0.3 s hidden makes
	/// 1 s per blink, so 4 blinks last about 4 s.
	/// </summary>
	private int m_MaxShowCount = 4;

	private int m_showCount;

	/// <summary>
	/// Shared timer for the display passes. Update adds deltaTime once for each active mode flag,
	/// so if both m_NeedShowAllLine and m_NeedShowBox are set it advances twice per frame.
	/// </summary>
	private float m_DelayCount;

	private bool m_RewardShowState = true;

	private float m_ChangeShowCount = 0.7f;

	private float m_ChangeHideCount = 0.3f;

	public bool m_IsStartShowReward;

	public bool m_NeedShowAllLine;

	public bool m_NeedShowBox;

	/// <summary>
	/// Delay before the deferred CanSpin is sent by the m_IfCanSendFinshDelay block in Update.
	/// </summary>
	private float m_CanSendFinshTime = 2f;

	public bool m_WinLineDontShowAgain;

	private bool m_IsShowWinAnim;

	private bool m_IsThisWinLineIsMiniGame;

	private bool m_StartCheckFinsh;

	private bool m_IsCanSendFinsh;

	private bool m_IfCanSendFinshDelay;

	/// <summary>
	/// Set by the SpinEnd handler once m_StartCheckFinsh is true. Update then waits m_WaitMaxCount
	/// seconds (1 s) before rerunning SpinEndShowWinRule.
	/// </summary>
	private bool m_waitIconStop;

	private float m_CheckCount;

	private float m_WaitMaxCount = 1f;

	/// <summary>
	/// Set by CheckIsEndFreeSpin with isCheckSpec while a free-spin run has just ended. It is
	/// cleared at the start of every CheckIsEndFreeSpin call, and while set it withholds CanSpin in
	/// the noReward and gold paths.
	/// </summary>
	private bool m_WaitFreeSpinBox;

	private AudioClip m_TinyWinAudio;

	private AudioClip m_SmallWinAudio;

	private AudioClip m_MidWinAudio;

	private AudioSource m_TinyWinSource;

	private AudioSource m_SmallWinSource;

	private AudioSource m_MidWinSource;

	private bool m_IsPlayedTinyWinEff;

	private bool m_IsPlayedSmallWinEff;

	private bool m_IsPlayedMidWinEff;

	private bool m_ifFreeSpinEnd;

	private float m_FreeSpinEndTimeGo;

	private float m_FreeSpinEndTime = 2f;

	private AudioClip m_MultiWildSound;

	private bool m_ifFirstMultiWild;

	private bool m_FreeSpinEndNoReward;

	private float m_FreeNoRewardTimeGo;

	private float m_FreeNoRewardTime = 2f;

	private AudioClip m_BounsAudio;

	private AudioClip m_ScatterAudio;

	private AudioSource m_BounsSource;

	private AudioSource m_ScatterSource;

	/// <summary>
	/// While true, SpinEndShowWinRule returns at once. IsPlayWinRewardAnim sets it when the big-win
	/// alert will call back into CloseWinAnim, and CloseWinAnim clears it.
	/// </summary>
	private bool m_IfBigWin;

	private bool m_EndSpinBOnus;

	private bool m_EndFreeSpinEvent;

	/// <summary>
	/// Hold time of the all-lines pass during free spins. ShowAllAnim picks it from the win-size
	/// tier below. Start overwrites the tiny, small and mid values with the sound length plus 1.5 s
	/// in initSoundEff.
	/// </summary>
	private float m_freeSpinTime;

	private float m_freeSpinNoneAnimTime = 1f;

	private float m_freeSpinNoneAnimTime2 = 3f;

	private float m_freeSpinTinyAnimTime = 4f;

	private float m_freeSpinSmallAnimTime = 6f;

	private float m_freeSpinMidAnimTime = 12f;

	private GameObject m_RewardFather;

	/// <summary>
	/// Length of the all-at-once box display for special rewards. It is public, and the spin-bonus
	/// branch of ShowAllBoxAnim sets it back to 5.
	/// </summary>
	public float m_showBoxAnimTimeAll = 5f;

	private float m_showBoxAnimTime = 2f;

	/// <summary>
	/// Set on the first start-up pass that shows no rule alert. If fewer than two special wins
	/// exist, the first post-spin wait in Update then ends without running SpinEndShowWinRule. Any
	/// start-up check that opens an alert clears it.
	/// </summary>
	private bool m_NoSpecShow;

	private bool m_NoSpecShowOnece = true;

	/// <summary>
	/// Gates the one-time setup of ShowAllAnim and ShowAllBoxAnim. Clearing it makes the next frame
	/// redo the setup, for example replaying widgets or moving the box pass to the next line.
	/// </summary>
	public bool m_once;

	public bool IconToWildOnce;

	private bool m_IconToWildOnce2;

	private bool m_BigRankWild;

	private bool m_BigIconAdminOnce;

	private bool m_StandWildOnce;

	private bool m_JackPotOnce;

	private bool m_OnceHigh = true;

	private bool m_OnceCheckIsJackPotBet = true;

	private bool m_DragonsOnce;

	/// <summary>
	/// State for the new-respin bonus sweep in Update. Positions 0..ReSpinNewPosAll (15 slots) are
	/// visited, with one bonus animation every m_PlayReSpinNewTimeAll seconds.
	/// </summary>
	private bool fristRespinNew = true;

	private int ReSpinNewPosAll = 14;

	private int ReSpinNewPosGo;

	private float m_PlayReSpinNewTimeAll = 0.5f;

	private float m_PlayReSpinNewTimeGo;

	private bool canPlayReSpinNewBounsAnim;

	private AudioClip m_ReadyAudio;

	private AudioSource m_Source;

	private bool m_RespinOnce;

	private bool m_HotSymbolOnce;

	private bool m_PositionBonusOnce;

	private bool m_CompassWildOnce;

	private bool m_NtoNWildOnce;

	private bool m_RevealOnce;

	private bool m_WildPropOnce;

	private bool m_MiddleBigIconOnce;

	private MissionDB.MissionInfo m_myMission;

	public AudioClip[] BigWinRandomAudio;

	public AudioClip[] BigBigWinRandomAudio;

	/// <summary>
	/// Registers every event HandleEventMsg handles and then runs the start-up check chain.
	/// CreateRewardBox comes last and needs V_IconEachRow for the current layout to build one box
	/// per cell.
	/// </summary>
	private void Start()
	{
		safeUseDB();
		m_waitIconStop = false;
		RegisterEventHandle(EM_GAMEEVENT.SpinEnd, this);
		RegisterEventHandle(EM_GAMEEVENT.AddCoinAnimEnd, this);
		RegisterEventHandle(EM_GAMEEVENT.DiamondPointEnd, this);
		RegisterEventHandle(EM_GAMEEVENT.DiamondBonusEnd, this);
		RegisterEventHandle(EM_GAMEEVENT.MultiWildSound, this);
		RegisterEventHandle(EM_GAMEEVENT.FreeSpinClickSpin, this);
		RegisterEventHandle(EM_GAMEEVENT.PropWildEndAnim, this);
		RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);
		CheckSpecInStart();
		initSoundEff();
		InitGetAudio();
		InitInStart();
		CreateRewardBox();
	}

	private void InitInStart()
	{
	}

	/// <summary>
	/// Several independent timers run each frame. The respin bonus sweep, the click-fast button,
	/// the deferred CanSpin, the free-spin end alerts and the display passes each advance only
	/// while their own flag is set.
	/// </summary>
	private void Update()
	{
		// Bonus animations play in slot order. An empty slot does not reset the timer, so the
		// following frames keep skipping ahead one slot at a time until an occupied slot is found.
		if (canPlayReSpinNewBounsAnim)
		{
			m_PlayReSpinNewTimeGo += Time.deltaTime;
			if (m_PlayReSpinNewTimeGo >= m_PlayReSpinNewTimeAll)
			{
				if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinLockPosList.ContainsKey(ReSpinNewPosGo))
				{
					ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinLockPosList[ReSpinNewPosGo].GetComponent<ReSpinIconLable_pre>().PlayBonusAnim();
					// The locked icon is destroyed after the same 0.5 s the next step waits, which
					// leaves time for its bonus animation to play.
					UnityEngine.Object.Destroy(ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinLockPosList[ReSpinNewPosGo], m_PlayReSpinNewTimeAll);
					m_PlayReSpinNewTimeGo = 0f;
				}
				ReSpinNewPosGo++;
				// Once slot 14 has been visited, ReSpinNewPosGo becomes 15 and the sweep stops.
				// RespinNewAnimOK then clears the respin state 2 s later and resumes the spin-end
				// chain.
				if (ReSpinNewPosGo > ReSpinNewPosAll)
				{
					canPlayReSpinNewBounsAnim = false;
					ReSpinNewPosGo = 0;
					m_PlayReSpinNewTimeGo = 0f;
					Invoke("RespinNewAnimOK", 2f);
				}
			}
		}
		if (m_StartClickFast)
		{
			m_StartClickFastGo += Time.deltaTime;
			if (m_StartClickFastGo >= m_showBoxAnimTimeAll)
			{
				m_StartClickFast = false;
				m_StartClickFastGo = 0f;
				ClickFast.SetActive(false);
			}
		}
		// The deferred CanSpin and the free-spin-end block below both advance
		// m_FreeNoRewardTimeGo, so if both are active in one frame the field gains two deltaTimes.
		if (m_IfCanSendFinshDelay)
		{
			m_FreeNoRewardTimeGo += Time.deltaTime;
			if (m_FreeNoRewardTimeGo > m_CanSendFinshTime)
			{
				m_FreeNoRewardTimeGo = 0f;
				m_IfCanSendFinshDelay = false;
				if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum == 0)
				{
					ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CanSpin);
				}
				else
				{
					Debuger.LogError("无法Spin：" + ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum);
				}
			}
		}
		// Started by CheckIsEndFreeSpin for a free-spin run that ends with no reward. After
		// m_FreeNoRewardTime seconds it shows the FreeSpinEnd alert, whose callback
		// CloseGetFreeReward allows spinning again.
		if (m_FreeSpinEndNoReward)
		{
			m_FreeNoRewardTimeGo += Time.deltaTime;
			if (m_FreeNoRewardTimeGo > m_FreeNoRewardTime)
			{
				m_FreeSpinEndNoReward = false;
				m_ifFirstMultiWild = false;
				ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin = false;
				ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FreeSpinEnd, string.Empty, base.gameObject, "CloseGetFreeReward");
				ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.EndFreeSpinStart);
				SlotsReward.F_DesFreeSpinAniAnim();
			}
		}
		// Drives the display pass chosen by SpinEndShowWinRule. Each method below is called every
		// frame and decides itself when m_DelayCount has run long enough.
		if (m_IsStartShowReward)
		{
			if (m_NeedShowAllLine)
			{
				ShowAllAnim();
				m_DelayCount += Time.deltaTime;
			}
			if (m_NeedShowBox)
			{
				ShowAllBoxAnim();
				m_DelayCount += Time.deltaTime;
			}
		}
		// One-shot flag set by CheckSpecInStart. For special reward styles it may arm the 2 s
		// deferred CanSpin unless a second new free spin is pending, and in every case it runs the
		// spin-end display once.
		if (m_IsCanSendFinsh)
		{
			m_IsCanSendFinsh = false;
			if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle == EM_RewardStyle.goldAndSpecial || ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle == EM_RewardStyle.SpecialReward)
			{
				if (IsFreeSpinToPlay2())
				{
					Debuger.Log("IsFreeSpinToPlay0");
				}
				else
				{
					m_IfCanSendFinshDelay = true;
					Debuger.Log("IsFreeSpinToPlay1");
				}
				Debuger.Log("EM_GAMEEVENT.CanSpin1");
			}
			else
			{
				Debuger.Log("m_IsCanSendFinsh");
			}
			SpinEndShowWinRule();
		}
		// Waits 1 s after SpinEnd so the icons have settled before the spin-end chain runs.
		if (m_waitIconStop)
		{
			m_CheckCount += Time.deltaTime;
			if (m_CheckCount >= m_WaitMaxCount)
			{
				// Only the first wait after start-up can be swallowed here, since m_NoSpecShow is
				// set once in CheckIsSpecRuleNeedShow and cleared on either branch.
				if (m_NoSpecShow && ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeWinNum < 2)
				{
					Debuger.Log("m_NoSpecShow0");
					m_waitIconStop = false;
					m_NoSpecShow = false;
				}
				else
				{
					if (m_NoSpecShow)
					{
						m_NoSpecShow = false;
					}
					Debuger.Log("m_NoSpecShow1");
					m_waitIconStop = false;
					SpinEndShowWinRule();
				}
			}
		}
		// After m_FreeSpinEndTime seconds it shows the FreeSpinEnd alert and clears
		// V_FirstEndFreeSpin so CheckIsEndFreeSpin stops treating the run as just ended.
		if (m_ifFreeSpinEnd)
		{
			m_FreeSpinEndTimeGo += Time.deltaTime;
			if (m_FreeSpinEndTimeGo >= m_FreeSpinEndTime)
			{
				m_FreeSpinEndTimeGo = 0f;
				m_ifFreeSpinEnd = false;
				ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin = false;
				ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FreeSpinEnd, string.Empty, base.gameObject, "CloseGetFreeReward");
				SlotsReward.F_DesFreeSpinAniAnim();
			}
		}
	}

	/// <summary>
	/// Called as a new spin begins. It hides the widget container and every box without destroying
	/// them, resets the per-spin state and cuts off any win sound still playing.
	/// </summary>
	public void StartSpin()
	{
		CleanAllLine();
		ResetAllValue();
		StopTinyWinEff();
		StopSmallWinEff();
		StopMidWinEff();
	}

	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		switch (EventId)
		{
		// Parameter1 "1" keeps the existing widgets. Any other value destroys the container, and
		// with it the pooled widgets and prop wild objects parented under it, so the lists that
		// point at them are cleared as well.
		case EM_GAMEEVENT.SpinEnd:
			if (Parameter1 != "1" && m_RewardFather != null)
			{
				UnityEngine.Object.Destroy(m_RewardFather);
				if (m_showListNew.Count > 0)
				{
					m_showListNew.Clear();
					m_LineInfo.Clear();
				}
				if (m_PropWildAnimList.Count > 0)
				{
					m_PropWildAnimList.Clear();
				}
			}
			// m_StartCheckFinsh is only set by CheckSpecInStart. Until then a SpinEnd event does
			// not start the post-spin wait.
			if (m_StartCheckFinsh)
			{
				m_waitIconStop = true;
				m_CheckCount = 0f;
			}
			break;
		case EM_GAMEEVENT.AddCoinAnimEnd:
			AddCoinAnimAlertEnd();
			break;
		case EM_GAMEEVENT.PropWildEndAnim:
			break;
		// Resumes the spin-end chain after the diamond point effect, silencing the win sound first
		// when the spin had any reward.
		case EM_GAMEEVENT.DiamondPointEnd:
			if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle != EM_RewardStyle.noReward)
			{
				ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StopWinSound);
			}
			SpinEndShowWinRule();
			break;
		case EM_GAMEEVENT.DiamondBonusEnd:
			SpinEndShowWinRule();
			break;
		// Plays the wild sound once per spin. ResetAllValue clears m_ifFirstMultiWild when the
		// next spin starts.
		case EM_GAMEEVENT.MultiWildSound:
			if (!m_ifFirstMultiWild)
			{
				m_ifFirstMultiWild = true;
				if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
				{
					ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_MultiWildSound);
				}
			}
			break;
		case EM_GAMEEVENT.FreeSpinClickSpin:
			FreeSpinStopWinShow();
			break;
		// Allows CheckNeedCreateReward to close and grow the widget pool again on the next spin
		// end.
		case EM_GAMEEVENT.StartSpin:
			m_WinLineDontShowAgain = false;
			break;
		}
	}

	/// <summary>
	/// Central re-entrant step of the spin-end flow, called again by nearly every alert and effect
	/// callback in this class. Each call reads the win counts, prepares the widget pool, and either
	/// lets CheckSpecEvent start the next pending feature or picks the display mode and fills the
	/// widgets.
	/// </summary>
	private void SpinEndShowWinRule()
	{
		if (m_IfBigWin)
		{
			return;
		}
		m_NeedShowLineNum = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_WinRuleNum;
		m_NeedShowSpeLine = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeWinNum;
		// When m_WinLineDontShowAgain is set, the pool is neither grown nor closed, so
		// ShowWinLineInfo relies on the pool already holding enough widgets.
		if (!m_WinLineDontShowAgain)
		{
			CheckNeedCreateReward();
		}
		m_IsStartShowReward = false;
		m_ShowLineIndex = 0;
		// CheckSpecEvent returns true only when no feature is pending. In that case m_once is
		// cleared so the chosen display pass redoes its setup.
		if (CheckSpecEvent())
		{
			m_once = false;
			switch (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle)
			{
			// The result of CheckIsEndFreeSpin is not used here. It is called for its effects: it
			// resets m_WaitFreeSpinBox and, at the end of a free-spin run, starts the timed
			// FreeSpinEnd alert.
			case EM_RewardStyle.noReward:
				if (CheckIsEndFreeSpin(true))
				{
				}
				if (!ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin)
				{
					if (!m_WaitFreeSpinBox)
					{
						Debuger.Log("EM_GAMEEVENT.CanSpin2");
						// With m_WaitFreeSpinBox set, no CanSpin is sent and the else branch logs
						// an error. With it clear, a nonzero StartRewardTopCollectNum withholds
						// CanSpin without any log.
						if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum == 0)
						{
							ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CanSpin);
						}
					}
					else
					{
						Debuger.LogError("无法Spin：" + ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum);
					}
				}
				break;
			// Gold wins start the all-lines pass. When V_NoviceTips is 0, CanSpin is sent right
			// away so spinning is allowed while the lines still animate.
			case EM_RewardStyle.goldReward:
			case EM_RewardStyle.multiGoldReward:
				m_IsStartShowReward = true;
				m_NeedShowAllLine = true;
				if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)
				{
					Debuger.Log("EM_GAMEEVENT.CanSpin3");
					if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum == 0)
					{
						ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CanSpin);
					}
					else
					{
						Debuger.LogError("无法Spin：" + ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum);
					}
				}
				else
				{
					// During free spins the next free spin is not released here. GoldChangeSpec
					// and FreeSpinShowSpin are sent instead, and ShowAllAnim sends FreeSpin once
					// its hold time has passed.
					if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IsStartFreeSpin)
					{
						ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GoldChangeSpec);
						ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FreeSpinShowSpin, "true");
					}
					else if (!m_WaitFreeSpinBox)
					{
						Debuger.Log("EM_GAMEEVENT.CanSpin4");
						if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum == 0)
						{
							ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CanSpin);
						}
						else
						{
							Debuger.LogError("无法Spin：" + ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum);
						}
					}
					break;
				}
				break;
			// Special rewards go straight to the box pass and skip the all-lines pass. The
			// PandaAnim alert receives "1" when this object's parent is shifted along x and "0"
			// when it sits at x = 0.
			case EM_RewardStyle.goldAndSpecial:
				if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectEffType == 2)
				{
					if (base.transform.parent.localPosition.x != 0f)
					{
						ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.PandaAnim, "1");
					}
					else
					{
						ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.PandaAnim, "0");
					}
				}
				m_IsStartShowReward = true;
				m_NeedShowAllLine = false;
				m_NeedShowBox = true;
				ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GoldChangeSpec);
				// With two or more special wins, this may start the box pass at index 1 instead of
				// 0.
				CheckIsSpecWinShowIndex();
				break;
			case EM_RewardStyle.SpecialReward:
				if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectEffType == 2)
				{
					if (base.transform.parent.localPosition.x != 0f)
					{
						ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.PandaAnim, "1");
					}
					else
					{
						ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.PandaAnim, "0");
					}
				}
				m_IsStartShowReward = true;
				m_NeedShowAllLine = false;
				m_NeedShowBox = true;
				CheckIsSpecWinShowIndex();
				break;
			}
			// Runs after the pool was grown in CheckNeedCreateReward, so ShowWinLineInfo can index
			// widgets up to V_WinRuleNum + V_SpeWinNum - 1.
			CheckFreeFpinAniNeedPlay();
			ShowWinLineInfo();
			ShowBlockIcon();
		}
	}

	/// <summary>
	/// Fills the pool in order: normal lines first, then special wins. For example, with 3 lines
	/// and 2 special wins, widgets 0-2 get lines and widgets 3-4 get the special wins at indexes 3
	/// and 4.
	/// </summary>
	public void ShowWinLineInfo()
	{
		for (int i = 0; i < m_NeedShowLineNum; i++)
		{
			// num is the rule (line) id and num2 the number of winning icons on that line.
			// InitLineInfo uses both to work out which cells to highlight.
			int num = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.F_GetLineIdByIndex(i);
			int num2 = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.F_GetWinIconNumByLine(i);
			string lineIdList = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.F_GetLineIdListByIndex(i);
			string lineBonus = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.F_GetLineBonusByIndex(i);
			m_showListNew[i].F_InitNewReward(num, num2, lineIdList, lineBonus);
			InitLineInfo(i, num, lineIdList, num2);
		}
		for (int j = 0; j < m_NeedShowSpeLine; j++)
		{
			int num3 = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.F_GetSpeWinLineIdByIndex(j);
			string speWinIconPos = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.F_GetSpeWinIconPosByIndex(j);
			int iconId = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.F_GetSpeWinIconIdByIndex(j);
			m_showListNew[m_NeedShowLineNum + j].F_InitSpecReward(num3, speWinIconPos, iconId);
			InitLineInfoSpec(m_NeedShowLineNum + j, 0, speWinIconPos);
		}
	}

	/// <summary>
	/// Parses an underscore-separated list of cell indices, for example "2_7_12" into [2, 7, 12].
	/// LineIndex is not used. int.Parse throws on any part that is not an integer.
	/// </summary>
	private void InitLineInfoSpec(int BoxIndex, int LineIndex, string lineIdList)
	{
		List<int> list = new List<int>();
		string[] array = lineIdList.Split('_');
		for (int i = 0; i < array.Length; i++)
		{
			list.Add(int.Parse(array[i]));
		}
		if (!m_LineInfo.ContainsKey(BoxIndex))
		{
			m_LineInfo.Add(BoxIndex, list);
		}
	}

	/// <summary>
	/// LineIndex here is the rule id. Rule 0 takes its cells from the comma-separated lineIdList,
	/// and any other rule takes them from the configured rule text. Only the first iconNum cells
	/// are kept: rule cells "0,6,12,8,4" with 3 icons give [0, 6, 12].
	/// </summary>
	private void InitLineInfo(int BoxIndex, int LineIndex, string lineIdList, int iconNum)
	{
		List<int> list = new List<int>();
		string[] array;
		if (LineIndex == 0)
		{
			array = lineIdList.Split(',');
		}
		else
		{
			array = ViewBase.m_ControlMgr.m_DBMgr.m_RuleConfig.F_GetRuleInfoById(LineIndex).Split(',');
		}
		for (int i = 0; i < iconNum; i++)
		{
			list.Add(int.Parse(array[i]));
		}
		if (!m_LineInfo.ContainsKey(BoxIndex))
		{
			m_LineInfo.Add(BoxIndex, list);
		}
	}

	/// <summary>
	/// Makes sure the container exists and holds at least one widget per line and special win, then
	/// closes those widgets. For example, a pool of 2 with 3 lines plus 2 special wins creates 3
	/// more.
	/// </summary>
	private void CheckNeedCreateReward()
	{
		int num = m_NeedShowLineNum + m_NeedShowSpeLine;
		CreateRewardFather();
		if (num > m_showListNew.Count)
		{
			int num2 = num - m_showListNew.Count;
			for (int i = 0; i < num2; i++)
			{
				CreateReward();
			}
		}
		for (int j = 0; j < num; j++)
		{
			m_showListNew[j].F_Close();
		}
	}

	/// <summary>
	/// Created lazily. After the SpinEnd handler destroys it, the next call creates a new one at
	/// the local origin of this object.
	/// </summary>
	private void CreateRewardFather()
	{
		if (!(m_RewardFather == null))
		{
			return;
		}
		m_RewardFather = (GameObject)UnityEngine.Object.Instantiate(RewardFather);
		m_RewardFather.name = "RewardFather";
		m_RewardFather.transform.parent = base.transform;
		m_RewardFather.transform.localPosition = Vector3.zero;
		m_RewardFather.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// Each widget is named after the pool size at creation time and placed at z -1 under the
	/// container. It joins the pool only when the prefab has a ShowRewardRuleNew_pre component.
	/// </summary>
	private void CreateReward()
	{
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(showNewRewardPre);
		gameObject.name = "reward_" + m_showListNew.Count;
		gameObject.transform.parent = m_RewardFather.transform;
		gameObject.transform.localPosition = new Vector3(0f, 0f, -1f);
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		ShowRewardRuleNew_pre shwoRewardRuleCom = gameObject.GetComponentInChildren<ShowRewardRuleNew_pre>();
		if ((bool)shwoRewardRuleCom)
		{
			m_showListNew.Add(shwoRewardRuleCom);
		}
	}

	/// <summary>
	/// Creates one prop wild animation per cell in V_UseWildResult. Each is placed at that cell's
	/// configured position at z -1 under m_RewardFather, which must already exist, and is listed so
	/// SpinEnd can clear it.
	/// </summary>
	private void CreatPropWildEndAnim()
	{
		List<int> v_UseWildResult = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_UseWildResult;
		GameObject g = null;
		for (int i = 0; i < v_UseWildResult.Count; i++)
		{
			if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.ThreeToFive)
			{
				g = (GameObject)UnityEngine.Object.Instantiate(PropWildAnimPre5_3);
			}
			else if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.FourToFive)
			{
				g = (GameObject)UnityEngine.Object.Instantiate(PropWildAnimPre5_4);
			}
			else if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.ThreeThreeThree)
			{
				g = (GameObject)UnityEngine.Object.Instantiate(PropWildAnimPre5_3);
			}
			else
			{
				g = (GameObject)UnityEngine.Object.Instantiate(PropWildAnimPre5_5);
			}
			g.transform.parent = m_RewardFather.transform;
			Vector3 vector = ViewBase.m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(v_UseWildResult[i]);
			g.transform.localPosition = new Vector3(vector.x, vector.y, -1f);
			g.transform.localScale = new Vector3(1f, 1f, 1f);
			m_PropWildAnimList.Add(g);
		}
	}

	/// <summary>
	/// Builds the boxes in row order with consecutive indices. Rows [3, 3, 3, 3, 3], for example,
	/// give 15 boxes indexed 0 to 14, the range that the cell indices in m_LineInfo must fall in.
	/// </summary>
	private void CreateRewardBox()
	{
		int num = 0;
		for (int i = 0; i < ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IconEachRow.Count; i++)
		{
			for (int j = 0; j < ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IconEachRow[i]; j++)
			{
				CreateEveryBox(num);
				num++;
			}
		}
	}

	/// <summary>
	/// Picks the box prefab for the panel layout. If the layout's list has a non-null entry at
	/// V_BoxAnimType, that entry is replaced with the Resources prefab named
	/// "&lt;type&gt;_&lt;layout&gt;TBbiankuang"; otherwise entry 0 is used. ThreeThreeThree shares
	/// the 3_5 list and folder.
	/// </summary>
	private void CreateEveryBox(int index)
	{
		GameObject gameObject;
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.ThreeToFive)
		{
			if (BoxEffList.Length > ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_BoxAnimType && BoxEffList[ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_BoxAnimType] != null)
			{
				string text = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_BoxAnimType + "_3_5TBbiankuang";
				BoxEffList[ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_BoxAnimType] = Resources.Load("TBbiankuang/3_5/" + text) as GameObject;
				gameObject = (GameObject)UnityEngine.Object.Instantiate(BoxEffList[ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_BoxAnimType]);
			}
			else
			{
				gameObject = (GameObject)UnityEngine.Object.Instantiate(BoxEffList[0]);
			}
		}
		else if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.FourToFive)
		{
			if (BoxEffList4_5.Length > ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_BoxAnimType && BoxEffList4_5[ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_BoxAnimType] != null)
			{
				string text2 = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_BoxAnimType + "_4_5TBbiankuang";
				BoxEffList4_5[ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_BoxAnimType] = Resources.Load("TBbiankuang/4_5/" + text2) as GameObject;
				gameObject = (GameObject)UnityEngine.Object.Instantiate(BoxEffList4_5[ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_BoxAnimType]);
			}
			else
			{
				gameObject = (GameObject)UnityEngine.Object.Instantiate(BoxEffList4_5[0]);
			}
		}
		else if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.ThreeThreeThree)
		{
			if (BoxEffList.Length > ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_BoxAnimType && BoxEffList[ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_BoxAnimType] != null)
			{
				string text3 = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_BoxAnimType + "_3_5TBbiankuang";
				BoxEffList[ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_BoxAnimType] = Resources.Load("TBbiankuang/3_5/" + text3) as GameObject;
				gameObject = (GameObject)UnityEngine.Object.Instantiate(BoxEffList[ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_BoxAnimType]);
			}
			else
			{
				gameObject = (GameObject)UnityEngine.Object.Instantiate(BoxEffList[0]);
			}
		}
		else if (BoxEffList5_5.Length > ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_BoxAnimType && BoxEffList5_5[ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_BoxAnimType] != null)
		{
			string text4 = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_BoxAnimType + "_5_5TBbiankuang";
			BoxEffList5_5[ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_BoxAnimType] = Resources.Load("TBbiankuang/5_5/" + text4) as GameObject;
			gameObject = (GameObject)UnityEngine.Object.Instantiate(BoxEffList5_5[ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_BoxAnimType]);
		}
		else
		{
			gameObject = (GameObject)UnityEngine.Object.Instantiate(BoxEffList5_5[0]);
		}
		gameObject.transform.parent = base.transform;
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		// The box sits at the cell's configured position shifted by (-175, -51), at z -5. Insert
		// at index keeps list order equal to cell index while boxes are rebuilt.
		gameObject.transform.localPosition = new Vector3(-175f + ViewBase.m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(index).x, -51f + ViewBase.m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(index).y, -5f);
		m_RewardBoxList.Insert(index, gameObject);
	}

	/// <summary>
	/// Rebuilds only the boxes that are currently hidden. RemoveAt(i) followed by CreateEveryBox(i)
	/// puts the new box back at index i, so other boxes keep their indices.
	/// </summary>
	public void CreateBoxNew()
	{
		for (int i = 0; i < m_RewardBoxList.Count; i++)
		{
			if (m_RewardBoxList[i] != null && !m_RewardBoxList[i].activeSelf)
			{
				UnityEngine.Object.Destroy(m_RewardBoxList[i]);
				m_RewardBoxList.RemoveAt(i);
				CreateEveryBox(i);
			}
		}
	}

	/// <summary>
	/// Same rebuild as CreateBoxNew, but for every box, whether shown or not.
	/// </summary>
	public void CreateBoxNew2()
	{
		for (int i = 0; i < m_RewardBoxList.Count; i++)
		{
			if (m_RewardBoxList[i] != null)
			{
				UnityEngine.Object.Destroy(m_RewardBoxList[i]);
				m_RewardBoxList.RemoveAt(i);
				CreateEveryBox(i);
			}
		}
	}

	/// <summary>
	/// allLineNum is not read. Every box is hidden.
	/// </summary>
	private void CloseBox(int allLineNum = 0)
	{
		for (int i = 0; i < m_RewardBoxList.Count; i++)
		{
			if (m_RewardBoxList[i] != null)
			{
				m_RewardBoxList[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Hides every box whose cell is not listed in V_RewardBoxAnim. ShowBoxAnim fills that list
	/// just before, so only the current line's cells stay lit.
	/// </summary>
	private void CloseBox2()
	{
		for (int i = 0; i < m_RewardBoxList.Count; i++)
		{
			if (!ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardBoxAnim.Contains(i) && m_RewardBoxList[i] != null)
			{
				m_RewardBoxList[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Lights the cells of one widget. V_RewardBoxAnim records each lit cell, so a cell shared by
	/// several lines is added once and later kept visible by CloseBox2.
	/// </summary>
	private void ShowBoxAnim(int index)
	{
		if (m_LineInfo.ContainsKey(index))
		{
			for (int i = 0; i < m_LineInfo[index].Count; i++)
			{
				int item = m_LineInfo[index][i];
				if (!ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardBoxAnim.Contains(item))
				{
					ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardBoxAnim.Add(item);
					if (m_RewardBoxList[item] != null)
					{
						m_RewardBoxList[item].SetActive(true);
					}
				}
			}
		}
	}

	/// <summary>
	/// All-lines pass, called every frame while m_NeedShowAllLine is set. The first call of a pass
	/// clears the shared animation lists, plays every widget and chooses a win sound and hold time.
	/// Later calls only check whether the pass should end.
	/// </summary>
	public void ShowAllAnim()
	{
		int num = m_NeedShowLineNum + m_NeedShowSpeLine;
		if (!m_once)
		{
			m_once = true;
			ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardIconAnim.Clear();
			ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardIconAnimFather.Clear();
			ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardLongIconAnim.Clear();
			ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardBoxAnim.Clear();
			for (int i = 0; i < num; i++)
			{
				m_showListNew[i].F_ShowAllAnim();
				// During free spins, or while waiting for the free-spin end box, once V_NoviceTips
				// is 1, the normal-line boxes are lit too and FreeSpinClickSpinStart is sent once
				// for each widget.
				if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1 && (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0 || m_WaitFreeSpinBox))
				{
					if (i < m_NeedShowLineNum)
					{
						ShowBoxAnim(i);
					}
					ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FreeSpinClickSpinStart);
				}
			}
			if (m_WaitFreeSpinBox)
			{
				ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GoldChangeSpec);
			}
			// The hold time follows the win tier. For example, with V_PlayCost 100 and V_LastWin
			// 350 the result is smallWin (100 ≤ 350 < 500), which plays the small sound and holds
			// for V_SmallWinTime + 1.5 s.
			switch (CheckWinRewardNumUseAudio(ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin))
			{
			case EM_WinRewardAudioStyle.smallWin:
				PlaySmallWinEff();
				m_freeSpinTime = m_freeSpinSmallAnimTime;
				ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinSound, "3");
				break;
			case EM_WinRewardAudioStyle.midWin:
				PlayMidWinEff();
				m_freeSpinTime = m_freeSpinMidAnimTime;
				ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinSound, "3");
				break;
			case EM_WinRewardAudioStyle.tinyWin:
				PlayinyWinEff();
				m_freeSpinTime = m_freeSpinTinyAnimTime;
				ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinSound, "3");
				break;
			case EM_WinRewardAudioStyle.none:
				if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin == 0L)
				{
					m_freeSpinTime = m_freeSpinNoneAnimTime;
				}
				else
				{
					m_freeSpinTime = m_freeSpinNoneAnimTime2;
				}
				break;
			}
		}
		// In free spins the next spin is released after m_freeSpinTime, but not while a BigWinNew
		// alert object exists and not for goldAndSpecial rewards.
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0 && ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1)
		{
			if (m_DelayCount >= m_freeSpinTime)
			{
				m_DelayCount = 0f;
				m_ShowLineIndex = 0;
				m_NeedShowAllLine = false;
				m_NeedShowBox = false;
				m_once = false;
				if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0 && !GameObject.Find("BigWinNew(Clone)") && ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle != EM_RewardStyle.goldAndSpecial)
				{
					Debuger.Log("EM_GAMEEVENT.CanSpin11");
					ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FreeSpin);
				}
				ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FreeSpinShowSpin, "false");
			}
		}
		else if (m_WaitFreeSpinBox && !GameObject.Find("BigWinNew(Clone)"))
		{
			if (m_DelayCount >= m_freeSpinTime && CheckIsEndFreeSpin(true))
			{
				m_NeedShowBox = false;
				m_NeedShowAllLine = false;
				m_IsStartShowReward = false;
				m_DelayCount = 0f;
				m_ShowLineIndex = 0;
				m_once = false;
			}
		}
		else if (!GameObject.Find("BigWinNew(Clone)"))
		{
			m_DelayCount = 0f;
			m_ShowLineIndex = 0;
			m_NeedShowAllLine = false;
			m_NeedShowBox = true;
			m_once = false;
		}
	}

	/// <summary>
	/// Handles FreeSpinClickSpin: it ends whatever display pass is running and, unless the reward
	/// is goldAndSpecial, starts the next free spin at once.
	/// </summary>
	private void FreeSpinStopWinShow()
	{
		m_DelayCount = 0f;
		m_ShowLineIndex = 0;
		m_NeedShowAllLine = false;
		m_NeedShowBox = false;
		m_once = false;
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0 && ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle != EM_RewardStyle.goldAndSpecial)
		{
			Debuger.Log("EM_GAMEEVENT.CanSpin10");
			ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FreeSpin);
		}
		ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FreeSpinShowSpin, "false");
	}

	/// <summary>
	/// Sets m_DelayCount to the full display time, so the next ShowAllBoxAnim call sees its time as
	/// elapsed and moves on.
	/// </summary>
	private void OnClickFast()
	{
		m_StartClickFast = false;
		m_StartClickFastGo = 0f;
		ClickFast.SetActive(false);
		m_DelayCount = m_showBoxAnimTimeAll;
	}

	private void StartClickFast()
	{
		m_StartClickFast = true;
		ClickFast.SetActive(true);
	}

	/// <summary>
	/// Box pass, called every frame while m_NeedShowBox is set. Special styles show every widget
	/// and all normal-line boxes at once for m_showBoxAnimTimeAll seconds. Other styles show one
	/// widget and its boxes for 1 s, then advance m_ShowLineIndex.
	/// </summary>
	public void ShowAllBoxAnim()
	{
		int num = m_NeedShowLineNum + m_NeedShowSpeLine;
		if (!m_once)
		{
			m_once = true;
			if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle == EM_RewardStyle.goldAndSpecial || ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle == EM_RewardStyle.SpecialReward)
			{
				m_showBoxAnimTime = m_showBoxAnimTimeAll;
				ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardIconAnim.Clear();
				ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardIconAnimFather.Clear();
				ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardLongIconAnim.Clear();
				ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardBoxAnim.Clear();
				for (int i = 0; i < num; i++)
				{
					m_showListNew[i].F_ShowAllAnim();
					if (i < m_NeedShowLineNum)
					{
						ShowBoxAnim(i);
					}
				}
				// V_Speconce lets the ClickFast button show only once, and it is cleared here when
				// used.
				if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_Speconce)
				{
					ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_Speconce = false;
					StartClickFast();
				}
			}
			else
			{
				// The line label is used only when a later widget exists in the pool and the line
				// bonus parses to more than 0, and not at index 0 while the label still reads
				// "WIN" as set by ResetAllValue. The fallback writes " WIN " with spaces, which
				// that check does not match. float.Parse throws on a bonus that is not numeric.
				if (m_showListNew.Count > m_ShowLineIndex + 1 && float.Parse(m_showListNew[m_ShowLineIndex].F_GetLineBonus()) > 0f && (m_ShowLineIndex != 0 || !(SlotLineIdLab.text == "WIN")))
				{
					SlotLineIdLab.text = string.Format(ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(10203), m_showListNew[m_ShowLineIndex].F_GetLineId(), m_showListNew[m_ShowLineIndex].F_GetLineBonus());
				}
				else
				{
					SlotLineIdLab.text = " WIN ";
				}
				m_showBoxAnimTime = 1f;
				ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardBoxAnim.Clear();
				ShowBoxAnim(m_ShowLineIndex);
				CloseBox2();
			}
		}
		// Setup runs once per step, but the post-display logic below runs only after m_DelayCount
		// reaches m_showBoxAnimTime (1 s per line, or the full special time).
		if (!(m_DelayCount >= m_showBoxAnimTime))
		{
			return;
		}
		m_DelayCount = 0f;
		StopSoundScattar();
		// When V_NoviceTips is 1, the order is: pending mini game, then spin bonus, then new free
		// spin, then end of a free-spin run. Each of the first three stops the display pass before
		// opening its alert or scene.
		if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1)
		{
			bool flag = IsNewMiniGameToPlay();
			if ((m_IsThisWinLineIsMiniGame || flag) && ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_AlightName == "Phoenix")
			{
				flag = false;
				m_NeedShowAllLine = false;
				m_IsStartShowReward = false;
				m_NeedShowBox = false;
				GameObject.Find("AlightBar").GetComponent<Alight_pre>().HasMiniGame();
			}
			else if (m_IsThisWinLineIsMiniGame || flag)
			{
				flag = false;
				m_NeedShowAllLine = false;
				m_NeedShowBox = false;
				m_IsStartShowReward = false;
				if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_MiniGameNameEffOnce != string.Empty)
				{
					ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.MiniGameStart, string.Empty, base.gameObject, "CloseMiniGame");
				}
				else
				{
					CloseMiniGame();
				}
			}
			else if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.v_SpinBonus.Count >= 1)
			{
				if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SpinBonus != string.Empty)
				{
					m_NeedShowAllLine = false;
					m_NeedShowBox = false;
					m_IsStartShowReward = false;
					if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.v_SpinBonusNum != 0)
					{
						ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.SpinBonusNew, string.Empty, base.gameObject, "CloseSpinBonus");
					}
					else
					{
						ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.SpinBonus, string.Empty, base.gameObject, "CloseSpinBonus");
					}
				}
				else if (IsFreeSpinToPlay())
				{
					m_NeedShowAllLine = false;
					m_NeedShowBox = false;
					m_IsStartShowReward = false;
					ShowNewFreeSpin();
					m_showBoxAnimTimeAll = 5f;
				}
				else
				{
					Debuger.Log("EM_GAMEEVENT.CanSpin5");
					if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum == 0)
					{
						ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CanSpin);
					}
					else
					{
						Debuger.LogError("无法Spin：" + ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum);
					}
				}
			}
			else if (IsFreeSpinToPlay())
			{
				m_NeedShowAllLine = false;
				m_NeedShowBox = false;
				m_IsStartShowReward = false;
				ShowNewFreeSpin();
			}
			else if (CheckIsEndFreeSpin(isLineShowEnd: false))
			{
				m_ShowLineIndex = 0;
				m_NeedShowAllLine = false;
				m_NeedShowBox = true;
			}
		}
		// The index always advances after a step. Both wrap branches below reset it to 0 and keep
		// the box pass running, so it repeats until a branch above or another handler clears the
		// flags.
		m_ShowLineIndex++;
		m_once = false;
		if (m_ShowLineIndex >= num)
		{
			if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_WinRuleNum == 0 && !ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.F_IsAllSpeWinLineHasId())
			{
				m_ShowLineIndex = 0;
				m_NeedShowBox = true;
				m_NeedShowAllLine = false;
			}
			else
			{
				m_ShowLineIndex = 0;
				m_NeedShowAllLine = false;
				m_NeedShowBox = true;
			}
		}
	}

	/// <summary>
	/// Blinks every widget in m_showList: 0.7 s shown, 0.3 s hidden, 4 times. It then moves to the
	/// box pass and either releases the next free spin or handles the end of a free-spin run.
	/// </summary>
	private void ShowAllRewardLine()
	{
		int num = m_NeedShowLineNum + m_NeedShowSpeLine;
		for (int i = 0; i < num; i++)
		{
			m_showList[i].F_OnlyShowLine(m_RewardShowState);
		}
		if (m_RewardShowState)
		{
			if (m_DelayCount >= m_ChangeShowCount)
			{
				m_RewardShowState = false;
				m_DelayCount = 0f;
			}
		}
		else if (m_DelayCount >= m_ChangeHideCount)
		{
			m_RewardShowState = true;
			m_DelayCount = 0f;
			m_showCount++;
			if (m_MaxShowCount <= m_showCount)
			{
				m_ShowLineIndex = 0;
				m_showCount = 0;
				m_NeedShowAllLine = false;
				m_NeedShowBox = true;
				if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0)
				{
					// During free spins, goldAndSpecial returns without sending FreeSpin, leaving
					// the box pass to run.
					if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle == EM_RewardStyle.goldAndSpecial)
					{
						return;
					}
					Debuger.Log("EM_GAMEEVENT.CanSpin9");
					ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FreeSpin);
				}
				else if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle != EM_RewardStyle.goldAndSpecial)
				{
					if (CheckIsEndFreeSpin(true))
					{
						m_NeedShowBox = false;
						m_NeedShowAllLine = false;
						m_IsStartShowReward = false;
					}
				}
				else if (m_EndSpinBOnus)
				{
					m_EndSpinBOnus = false;
					if (CheckIsEndFreeSpin(true))
					{
						m_NeedShowBox = false;
						m_NeedShowAllLine = false;
						m_IsStartShowReward = false;
					}
				}
			}
		}
	}

	/// <summary>
	/// Blinks one widget at m_ShowLineIndex with the same 0.7/0.3 s cycle. After 4 blinks it sends
	/// EndPlayIconAnim, checks for a mini game or new free spin, and advances the index.
	/// </summary>
	private void ShowRewardBox()
	{
		int num = m_NeedShowLineNum + m_NeedShowSpeLine;
		for (int i = 0; i < num; i++)
		{
			if (i == m_ShowLineIndex)
			{
				m_showList[i].F_ShowDetailedInfo(true);
			}
			else
			{
				m_showList[i].F_Close();
			}
		}
		m_showList[m_ShowLineIndex].F_ShowDetailedInfo(m_RewardShowState);
		if (m_RewardShowState)
		{
			if (m_DelayCount >= m_ChangeShowCount)
			{
				m_RewardShowState = false;
				m_DelayCount = 0f;
			}
		}
		else if (m_DelayCount >= m_ChangeHideCount)
		{
			m_RewardShowState = true;
			m_DelayCount = 0f;
			m_showCount++;
			if (m_MaxShowCount <= m_showCount)
			{
				m_showCount = 0;
				ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.EndPlayIconAnim);
				bool isMiniGame = IsNewMiniGameToPlay();
				if ((m_IsThisWinLineIsMiniGame || isMiniGame) && ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_AlightName == "Phoenix")
				{
					isMiniGame = false;
					m_NeedShowAllLine = false;
					m_IsStartShowReward = false;
					m_NeedShowBox = false;
					Debug.LogError("小游戏？？？");
					GameObject.Find("AlightBar").GetComponent<Alight_pre>().HasMiniGame();
				}
				else if (m_IsThisWinLineIsMiniGame || isMiniGame)
				{
					isMiniGame = false;
					m_NeedShowAllLine = false;
					m_NeedShowBox = false;
					m_IsStartShowReward = false;
					if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_MiniGameNameEffOnce != string.Empty)
					{
						ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.MiniGameStart, string.Empty, base.gameObject, "CloseMiniGame");
					}
					else
					{
						CloseMiniGame();
					}
				}
				else if (IsFreeSpinToPlay())
				{
					m_NeedShowAllLine = false;
					m_NeedShowBox = false;
					m_IsStartShowReward = false;
					ShowNewFreeSpin();
				}
				else if (m_WaitFreeSpinBox)
				{
					m_IsStartShowReward = false;
				}
				m_ShowLineIndex++;
				// After the last widget all widgets are hidden. If there are normal lines, or
				// every special win has a line id, control goes back to the all-lines pass;
				// otherwise the box pass restarts at 0.
				if (m_ShowLineIndex >= num)
				{
					HideLine();
					if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_WinRuleNum == 0 && !ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.F_IsAllSpeWinLineHasId())
					{
						m_ShowLineIndex = 0;
						m_NeedShowBox = true;
						m_NeedShowAllLine = false;
					}
					else
					{
						m_NeedShowAllLine = true;
						m_NeedShowBox = false;
					}
				}
			}
		}
	}

	/// <summary>
	/// m_NeedShowSpeLine and m_ShowLineIndex are left as they are, because SpinEndShowWinRule sets
	/// both before the next display. Resetting m_IsShowWinAnim allows one big-win alert per spin
	/// again.
	/// </summary>
	private void ResetAllValue()
	{
		m_NeedShowLineNum = 0;
		m_IsShowWinAnim = false;
		m_IsStartShowReward = false;
		m_NeedShowAllLine = false;
		m_NeedShowBox = false;
		m_showCount = 0;
		m_DelayCount = 0f;
		m_IsPlayedTinyWinEff = false;
		m_IsPlayedSmallWinEff = false;
		m_IsPlayedMidWinEff = false;
		m_ifFirstMultiWild = false;
		SlotLineIdLab.text = "WIN";
	}

	/// <summary>
	/// Closes the whole pool, including widgets beyond the current spin's line count.
	/// </summary>
	private void HideLine()
	{
		for (int i = 0; i < m_showListNew.Count; i++)
		{
			m_showListNew[i].F_Close();
		}
	}

	private void HideLineBox()
	{
		CloseBox();
	}

	/// <summary>
	/// With two or more special wins and no mini game pending, the box pass starts at index 1. For
	/// example, 0 lines and 2 special wins give widgets 0 and 1, and the pass begins on widget 1.
	/// </summary>
	private void CheckIsSpecWinShowIndex()
	{
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeWinNum >= 2)
		{
			m_IsThisWinLineIsMiniGame = IsNewMiniGameToPlay();
			if (!m_IsThisWinLineIsMiniGame)
			{
				m_NeedShowAllLine = false;
				m_NeedShowBox = true;
				m_ShowLineIndex = 1;
			}
		}
	}

	/// <summary>
	/// The sources are only set after a sound was played, so the null check covers spins where no
	/// win sound ran.
	/// </summary>
	private void StopTinyWinEff()
	{
		if (m_TinyWinSource != null && m_TinyWinSource.isPlaying)
		{
			m_TinyWinSource.Stop();
		}
	}

	private void StopSmallWinEff()
	{
		if (m_SmallWinSource != null && m_SmallWinSource.isPlaying)
		{
			m_SmallWinSource.Stop();
		}
	}

	private void StopMidWinEff()
	{
		if (m_MidWinSource != null && m_MidWinSource.isPlaying)
		{
			m_MidWinSource.Stop();
		}
	}

	/// <summary>
	/// Hides the container instead of destroying it, so the pooled widgets survive for the next
	/// spin.
	/// </summary>
	private void CleanAllLine()
	{
		if (m_RewardFather != null)
		{
			m_RewardFather.SetActive(false);
		}
		CloseBox();
	}

	/// <summary>
	/// Chooses the free-spin entry alert in priority order: selection, then turntable (which delays
	/// spinning by 15 and chains to FreeSpinStart through CloseFreeSpin2), then free-spin turn. A
	/// top-collect count of 2 or 4 only logs. Any other case shows FreeSpinStart directly.
	/// </summary>
	private void ShowNewFreeSpin()
	{
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IsSellectFreeSpin)
		{
			ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IsSellectFreeSpin = false;
			ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FreeSpinSelect, string.Empty, base.gameObject, "CloseFreeSpin");
		}
		else if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTurntableFreeSpin)
		{
			MyGameConsole.DelaySpin(15);
			ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTurntableFreeSpin = false;
			ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.TurntableScattar, string.Empty, base.gameObject, "CloseFreeSpin2");
		}
		else if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinTurn != string.Empty)
		{
			// With a V_FreeSpinTurn string but V_IfFreeSpinTurn already false, nothing is shown.
			if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfFreeSpinTurn)
			{
				ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfFreeSpinTurn = false;
				ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FreeSpinTurn, string.Empty, base.gameObject, "CloseFreeSpin2");
			}
		}
		else if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum == 2 || ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum == 4)
		{
			Debuger.Log("移动条中freespin奖励");
		}
		else
		{
			ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FreeSpinStart, string.Empty, base.gameObject, "CloseFreeSpin");
		}
	}

	/// <summary>
	/// Loads the tiny, small and mid win sounds for the current mission and stores their lengths as
	/// whole seconds in the slots DB. Tiny falls back to SmallWin and then to the generic Win clip
	/// at 2 s; small and mid fall back to Win at 4 s and 6 s.
	/// </summary>
	private void initSoundEff()
	{
		string name = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		if ((bool)ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(name, "tinyWin"))
		{
			m_TinyWinAudio = ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(name, "tinyWin");
			ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyWinTime = (long)m_TinyWinAudio.length;
		}
		else if ((bool)ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(name, "SmallWin"))
		{
			m_TinyWinAudio = ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(name, "SmallWin");
			ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyWinTime = (long)m_TinyWinAudio.length;
		}
		else
		{
			ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyWinTime = 2L;
			m_TinyWinAudio = ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(name, "Win");
		}
		if ((bool)ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(name, "SmallWin"))
		{
			m_SmallWinAudio = ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(name, "SmallWin");
			ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallWinTime = (long)m_SmallWinAudio.length;
		}
		else
		{
			ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallWinTime = 4L;
			m_SmallWinAudio = ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(name, "Win");
		}
		if ((bool)ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(name, "MidWin"))
		{
			m_MidWinAudio = ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(name, "MidWin");
			ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_MidWinTime = (long)m_MidWinAudio.length;
		}
		else
		{
			ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_MidWinTime = 6L;
			m_MidWinAudio = ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(name, "Win");
		}
		// The long cast truncates, so a clip shorter than 1 s stores 0. That value is then
		// replaced by 2, 3 or 4 s for tiny, small and mid.
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyWinTime == 0L)
		{
			ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyWinTime = 2L;
		}
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallWinTime == 0L)
		{
			ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallWinTime = 3L;
		}
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_MidWinTime == 0L)
		{
			ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_MidWinTime = 4L;
		}
		// Free-spin hold time is the stored length plus 1.5 s. For example, a 3.8 s SmallWin clip
		// is stored as 3 and gives 4.5 s.
		m_freeSpinTinyAnimTime = (float)ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyWinTime + 1.5f;
		m_freeSpinSmallAnimTime = (float)ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallWinTime + 1.5f;
		m_freeSpinMidAnimTime = (float)ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_MidWinTime + 1.5f;
	}

	/// <summary>
	/// Plays at most once per spin, and only with sound effects on. ResetAllValue clears the played
	/// flag, and the returned source is kept so StartSpin can stop it.
	/// </summary>
	private void PlaySmallWinEff()
	{
		if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 && !m_IsPlayedSmallWinEff)
		{
			m_IsPlayedSmallWinEff = true;
			m_SmallWinSource = ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_SmallWinAudio);
		}
	}

	private void PlayinyWinEff()
	{
		if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 && !m_IsPlayedTinyWinEff)
		{
			m_IsPlayedTinyWinEff = true;
			m_TinyWinSource = ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_TinyWinAudio);
		}
	}

	private void PlayMidWinEff()
	{
		if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 && !m_IsPlayedMidWinEff)
		{
			m_IsPlayedMidWinEff = true;
			m_MidWinSource = ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_MidWinAudio);
		}
	}

	/// <summary>
	/// Ordered chain of pending features. The first one found starts its alert, event or animation
	/// and returns false, and its callback later re-enters SpinEndShowWinRule, which calls this
	/// again. Most checks clear their trigger first so the next pass falls through to later checks.
	/// The method returns true only when nothing is pending.
	/// </summary>
	private bool CheckSpecEvent()
	{
		if (ViewBase.m_ControlMgr.m_PhoneHelper.IfFacebookBonus)
		{
			ViewBase.m_ControlMgr.m_PhoneHelper.IfFacebookBonus = false;
			ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FaceBookBonus, "1", base.gameObject, "FreeSpinAniPlayFirstEnd");
			return false;
		}
		if (ViewBase.m_ControlMgr.m_DBMgr.m_RaceDB.V_HasRankBonus() && ViewBase.m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo != null)
		{
			ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.EndHasBonus, "1", base.gameObject, "CloseRaceInfoWin");
			return false;
		}
		// A positive AllJackPotType opens the jackpot reward alert. With a bonus type string set,
		// it goes through AllJackPotRewardA first, which reopens the same alert with no parameter
		// before the chain resumes.
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLjackPotName == "ALLjackPot" || ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.AllJackPotPanelType != -1)
		{
			int num = 0;
			num = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.AllJackPotType;
			if (num > 0)
			{
				if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_AllJackPotBonusType != string.Empty)
				{
					ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.AllJackPotReward, "0", base.gameObject, "AllJackPotRewardA");
				}
				else
				{
					ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.AllJackPotReward, string.Empty, base.gameObject, "CloseOneJackPotBonus");
				}
				return false;
			}
		}
		// Each collect flag is cleared whether or not its value is nonzero, so a zero title or bar
		// value lets the chain continue in the same call.
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.m_hasCollectSprite)
		{
			ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.m_hasCollectSprite = false;
			if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.CollectTitle != 0)
			{
				ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectSprite, ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.CollectTitle.ToString());
				return false;
			}
		}
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.m_hasOnceJackPotCollect)
		{
			ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.m_hasOnceJackPotCollect = false;
			if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.OnceJackPotBarOpen != 0)
			{
				ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectSprite, ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.OnceJackPotBarOpen.ToString());
				return false;
			}
		}
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.HasTopCollect)
		{
			ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.HasTopCollect = false;
			if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName == "ALLTopCollect")
			{
				ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectMoveIcon);
				return false;
			}
		}
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.HasCollectWild)
		{
			ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.HasCollectWild = false;
			if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName == "CollectWildTwo")
			{
				ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectTwoWild);
				return false;
			}
		}
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.HasCollectIconJackPot)
		{
			ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.HasCollectIconJackPot = false;
			if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName == "CollectIconJackPot")
			{
				ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectIconJackPot);
				return false;
			}
		}
		if (CheckCollectMis())
		{
			return false;
		}
		if (CheckCollectMisBonus())
		{
			return false;
		}
		if (CheckSendCoin())
		{
			return false;
		}
		if (CheckRespinPlay())
		{
			return false;
		}
		if (CheckRespinNewPlay())
		{
			return false;
		}
		if (CheckTwoBirdWildPlay())
		{
			return false;
		}
		if (CheckHotSymbolPlay())
		{
			return false;
		}
		if (CheckCompassWildPlay())
		{
			return false;
		}
		if (CheckNtoNWildPlay())
		{
			return false;
		}
		if (CheckMiddleBigIconPlay())
		{
			return false;
		}
		if (CheckRevealPlay())
		{
			return false;
		}
		if (CheckJackPotPlay())
		{
			return false;
		}
		if (CheckDragonsPlay())
		{
			return false;
		}
		// When V_NoviceTips is 0 the chain stops here and reports nothing pending, so every later
		// check is skipped.
		if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)
		{
			return true;
		}
		if (CheckChangeIconToWild())
		{
			return false;
		}
		if (CheckCircleWildEnd())
		{
			return false;
		}
		if (CheckBigRankWild())
		{
			return false;
		}
		if (CheckMovieNeedPlay())
		{
			return false;
		}
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_BigIconVideo == 1 && BigIconAdminPlay())
		{
			return false;
		}
		if (CheckStandIconNeedPlay())
		{
			return false;
		}
		// When V_TurntableScattarResult is 3, the turntable and second diamond bonus are checked
		// before icon-to-wild and diamond points. Otherwise diamond points and bonus come first.
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_TurntableScattarResult == 3)
		{
			if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_TurntableType != string.Empty)
			{
				if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTurntableScattar)
				{
					MyGameConsole.DelaySpin(15);
					ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTurntableScattar = false;
					ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.TurntableScattar, string.Empty, base.gameObject, "CloseTurntableScattar");
					return false;
				}
				if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfGetDiamondBonus2)
				{
					ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfGetDiamondBonus2 = false;
					ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.DiamondBonus, string.Empty, base.gameObject, "CloseDiamondBonus");
					return false;
				}
			}
			if (CheckChangeIconToWild2())
			{
				return false;
			}
			if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName != string.Empty)
			{
				if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfGetDiamond)
				{
					ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfGetDiamond = false;
					ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DiamondPoint, "-1");
					return false;
				}
				if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfGetDiamondBonus)
				{
					ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfGetDiamondBonus = false;
					ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.DiamondBonus, string.Empty, base.gameObject, "CloseDiamondBonus");
					return false;
				}
			}
		}
		else
		{
			if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName != string.Empty)
			{
				if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfGetDiamond)
				{
					ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfGetDiamond = false;
					ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DiamondPoint, "-1");
					return false;
				}
				if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfGetDiamondBonus)
				{
					ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfGetDiamondBonus = false;
					ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.DiamondBonus, string.Empty, base.gameObject, "CloseDiamondBonus");
					return false;
				}
			}
			if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_TurntableType != string.Empty)
			{
				if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTurntableScattar)
				{
					MyGameConsole.DelaySpin(15);
					ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTurntableScattar = false;
					ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.TurntableScattar, string.Empty, base.gameObject, "CloseTurntableScattar");
					return false;
				}
				if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfGetDiamondBonus2)
				{
					ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfGetDiamondBonus2 = false;
					ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.DiamondBonus, string.Empty, base.gameObject, "CloseDiamondBonus");
					return false;
				}
			}
			if (CheckChangeIconToWild2())
			{
				return false;
			}
		}
		if (CheckPositionBonus())
		{
			return false;
		}
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_OneJackPotName == "OneJackPot")
		{
			if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfOneJackPotCollect)
			{
				ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfOneJackPotCollect = false;
				ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OneJackPot, "0");
				return false;
			}
			if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfOneJackPotBonus)
			{
				ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfOneJackPotBonus = false;
				if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_AllJackPotBonusType != string.Empty)
				{
					ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.AllJackPotReward, "0", base.gameObject, "AllJackPotRewardB");
				}
				else
				{
					ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.OneJackPotBonus, string.Empty, base.gameObject, "CloseOneJackPotBonus");
				}
				return false;
			}
		}
		if (CheckWildPropPlay())
		{
			return false;
		}
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IsMaxIconShow)
		{
			ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FiveInARow, string.Empty, base.gameObject, "CloseMaxIconShow", false);
			return false;
		}
		// Free bet alert needs a multiplier string, a win above 0 and a V_FreeBet above 1.
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_Mulitiply != string.Empty && ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin > 0L && ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeBet > 1)
		{
			ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FreeBet, string.Empty, base.gameObject, "CloseFreeBet");
			return false;
		}
		// For wins of at least 10 times V_PlayCost this opens the big-win alert and sets
		// m_IfBigWin, which blocks SpinEndShowWinRule until CloseWinAnim.
		if (IsPlayWinRewardAnim(ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin, "CloseWinAnim"))
		{
			return false;
		}
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.ScatterSelectIcon.Count > 0)
		{
			ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.TwoScatterSelect, string.Empty, base.gameObject, "CloseRateWin");
			return false;
		}
		// For the four handled reward styles, isCheckSpec only marks m_WaitFreeSpinBox and returns
		// false, so the chain continues. The end alert itself comes later from the display passes.
		if (CheckIsEndFreeSpin(isLineShowEnd: true, isCheckSpec: true))
		{
			return false;
		}
		if (CheckAddProp())
		{
			return false;
		}
		if (CheckTimeBarBonus())
		{
			return false;
		}
		if (CheckDailyBarBonus())
		{
			return false;
		}
		if (ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_IsLvUped)
		{
			ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.PlayerLevelUpNew, string.Empty, base.gameObject, "CloseLvUp");
			return false;
		}
		// The rate prompt opens when V_RateCoins is nonzero and m_PhoneHelper.m_GooglePlayAdd is
		// not empty.
		if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_RateCoins != 0 && ViewBase.m_ControlMgr.m_PhoneHelper.m_GooglePlayAdd != string.Empty)
		{
			ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GoToRate, string.Empty, base.gameObject, "CloseRateWin");
			return false;
		}
		// Requests the random activity once per RandomActivityOnce flag, with the activity type
		// and a "from" value of 2, and then shows its info box.
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.M_RandomActivityType != string.Empty && ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.RandomActivityOnce)
		{
			ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.RandomActivityOnce = false;
			Hashtable hashtable = new Hashtable();
			hashtable.Add("type", ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.M_RandomActivityType);
			hashtable.Add("from", 2);
			ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.F_GetRandomAct(hashtable);
			ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.StopRandomCallBack = false;
			ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.RandomActiveInfoBox, string.Empty, base.gameObject, "CloseRateWin");
			return false;
		}
		return true;
	}

	/// <summary>
	/// Sorts the win into animation tiers by multiples of V_PlayCost: [5,10) plays the big-win
	/// sound and WinNumFather animation but still returns smallWin; [10,20) is bigWin, [20,50)
	/// megaWin and 50 or more surperWin. For example, cost 100 and win 1500 gives bigWin. Calling
	/// it plays sounds as a side effect.
	/// </summary>
	private EM_WinRewardAnimStyle CheckWinRewardNumUseAnim(float winNum)
	{
		if ((float)ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 5f <= winNum && (float)ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 10f > winNum)
		{
			PlayBigWinRandomSound();
			WinNumFather.GetComponent<WinNumFather_pre>().PlayAnim();
		}
		if ((float)ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 10f <= winNum)
		{
			PlayBigBigWinRandomSound();
		}
		if ((float)ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 10f <= winNum && (float)ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 20f > winNum)
		{
			return EM_WinRewardAnimStyle.bigWin;
		}
		if ((float)ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 20f <= winNum && (float)ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 50f > winNum)
		{
			return EM_WinRewardAnimStyle.megaWin;
		}
		if ((float)ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 50f <= winNum)
		{
			return EM_WinRewardAnimStyle.surperWin;
		}
		return EM_WinRewardAnimStyle.smallWin;
	}

	/// <summary>
	/// Sorts the win into sound tiers by multiples of V_PlayCost: (0,1) tiny, [1,5) small, [5,10)
	/// mid. A zero win and a win of 10 or more times the cost both return none. For example, cost
	/// 100 and win 50 gives tinyWin.
	/// </summary>
	public EM_WinRewardAudioStyle CheckWinRewardNumUseAudio(float winNum)
	{
		if ((float)ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 5f <= winNum && (float)ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 10f > winNum)
		{
			return EM_WinRewardAudioStyle.midWin;
		}
		if ((float)ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 1f <= winNum && (float)ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 5f > winNum)
		{
			return EM_WinRewardAudioStyle.smallWin;
		}
		if (0f < winNum && (float)ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 1f > winNum)
		{
			return EM_WinRewardAudioStyle.tinyWin;
		}
		return EM_WinRewardAudioStyle.none;
	}

	/// <summary>
	/// Shows at most one big-win alert per spin, gated by m_IsShowWinAnim. The sound played inside
	/// CheckWinRewardNumUseAnim also sets that flag, which affects only later calls. type 1 uses
	/// alert parameters 3-5 and the NewEnd callbacks; type 0 uses 0-2.
	/// </summary>
	private bool IsPlayWinRewardAnim(float WinNum, string CallBack, int type = 0)
	{
		if (!m_IsShowWinAnim)
		{
			switch (CheckWinRewardNumUseAnim(WinNum))
			{
			case EM_WinRewardAnimStyle.bigWin:
				if (CallBack == "CloseWinAnim" && !m_IfBigWin)
				{
					m_IfBigWin = true;
				}
				// When a pre-effect is configured, the caller's CallBack is not used. The
				// pre-effect's callback always opens BigWinNew with CloseWinAnim.
				if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_BeforeBigWinEff != -1)
				{
					if (type == 1)
					{
						ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BeforeBigWin, string.Empty, base.gameObject, "NewEndBeforeBigWinEff1");
					}
					else
					{
						ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BeforeBigWin, string.Empty, base.gameObject, "EndBeforeBigWinEff1");
					}
				}
				else if (type == 1)
				{
					ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BigWinNew, "3", base.gameObject, CallBack);
				}
				else
				{
					ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BigWinNew, "0", base.gameObject, CallBack);
				}
				m_IsShowWinAnim = true;
				ViewBase.m_ControlMgr.m_GoogleServerHelper.F_AddAchievement(GoogleServerHelper.EM_AchievementsId.bigWin5);
				switch (ViewBase.m_ControlMgr.PlatformType)
				{
				case EM_PlatformType.Amazon:
					ViewBase.m_ControlMgr.m_AmazonHelper.F_AddAchievement(AmazonHelper.EM_AchievementsId.bigWin5);
					break;
				}
				return true;
			case EM_WinRewardAnimStyle.megaWin:
				if (CallBack == "CloseWinAnim" && !m_IfBigWin)
				{
					m_IfBigWin = true;
				}
				if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_BeforeBigWinEff != -1)
				{
					if (type == 1)
					{
						ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BeforeBigWin, string.Empty, base.gameObject, "NewEndBeforeBigWinEff2");
					}
					else
					{
						ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BeforeBigWin, string.Empty, base.gameObject, "EndBeforeBigWinEff2");
					}
				}
				else if (type == 1)
				{
					ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BigWinNew, "4", base.gameObject, CallBack);
				}
				else
				{
					ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BigWinNew, "1", base.gameObject, CallBack);
				}
				m_IsShowWinAnim = true;
				ViewBase.m_ControlMgr.m_GoogleServerHelper.F_AddAchievement(GoogleServerHelper.EM_AchievementsId.megaWin5);
				switch (ViewBase.m_ControlMgr.PlatformType)
				{
				case EM_PlatformType.Amazon:
					ViewBase.m_ControlMgr.m_AmazonHelper.F_AddAchievement(AmazonHelper.EM_AchievementsId.megaWin5);
					break;
				}
				return true;
			case EM_WinRewardAnimStyle.surperWin:
				if (CallBack == "CloseWinAnim" && !m_IfBigWin)
				{
					m_IfBigWin = true;
				}
				if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_BeforeBigWinEff != -1)
				{
					if (type == 1)
					{
						ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BeforeBigWin, string.Empty, base.gameObject, "NewEndBeforeBigWinEff3");
					}
					else
					{
						ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BeforeBigWin, string.Empty, base.gameObject, "EndBeforeBigWinEff3");
					}
				}
				else if (type == 1)
				{
					ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BigWinNew, "5", base.gameObject, CallBack);
				}
				else
				{
					ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BigWinNew, "2", base.gameObject, CallBack);
				}
				m_IsShowWinAnim = true;
				// surperWin records the same megaWin5 achievement id as megaWin.
				ViewBase.m_ControlMgr.m_GoogleServerHelper.F_AddAchievement(GoogleServerHelper.EM_AchievementsId.megaWin5);
				switch (ViewBase.m_ControlMgr.PlatformType)
				{
				case EM_PlatformType.Amazon:
					ViewBase.m_ControlMgr.m_AmazonHelper.F_AddAchievement(AmazonHelper.EM_AchievementsId.megaWin5);
					break;
				}
				return true;
			case EM_WinRewardAnimStyle.smallWin:
				break;
			}
		}
		return false;
	}

	/// <summary>
	/// Does anything only while V_FirstEndFreeSpin is set, and then returns true unless isCheckSpec
	/// took an early return. noReward arms the 2 s timer in Update, gold styles end the run at once
	/// when isLineShowEnd is true, and special styles end it at once when isLineShowEnd is false.
	/// </summary>
	private bool CheckIsEndFreeSpin(bool isLineShowEnd, bool isCheckSpec = false)
	{
		m_WaitFreeSpinBox = false;
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin)
		{
			switch (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle)
			{
			case EM_RewardStyle.noReward:
				if (isCheckSpec)
				{
					m_WaitFreeSpinBox = true;
					return false;
				}
				if (isLineShowEnd)
				{
					m_FreeSpinEndNoReward = true;
				}
				break;
			case EM_RewardStyle.goldReward:
			case EM_RewardStyle.multiGoldReward:
				if (isCheckSpec)
				{
					m_WaitFreeSpinBox = true;
					return false;
				}
				if (isLineShowEnd)
				{
					// SpinEndShowWinRule runs before V_FirstEndFreeSpin is cleared, so any
					// CheckIsEndFreeSpin call it makes still sees the run as just ended.
					SpinEndShowWinRule();
					ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin = false;
					ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FreeSpinEnd, string.Empty, base.gameObject, "CloseGetFreeReward");
					ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.EndFreeSpinStart);
					SlotsReward.F_DesFreeSpinAniAnim();
				}
				break;
			case EM_RewardStyle.SpecialReward:
			case EM_RewardStyle.goldAndSpecial:
				if (isCheckSpec)
				{
					m_EndFreeSpinEvent = true;
					m_WaitFreeSpinBox = true;
					return false;
				}
				if (!isLineShowEnd)
				{
					SpinEndShowWinRule();
					ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin = false;
					ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FreeSpinEnd, string.Empty, base.gameObject, "CloseGetFreeReward");
					ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.EndFreeSpinStart);
					SlotsReward.F_DesFreeSpinAniAnim();
				}
				break;
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Runs when the FreeSpinEnd alert closes. It sends CanSpin without checking
	/// StartRewardTopCollectNum and then reruns the chain.
	/// </summary>
	private void CloseGetFreeReward()
	{
		if (m_EndFreeSpinEvent)
		{
			m_EndFreeSpinEvent = false;
		}
		Debuger.Log("EM_GAMEEVENT.CanSpin6");
		ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CanSpin);
		SpinEndShowWinRule();
	}

	private void PlayLevelAddCoinAnim()
	{
		ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.LevelUpAddCoinAinm, "0");
	}

	private void PlayRaceAddCoinAnim()
	{
		ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.RaceEndAddCoinAinm);
	}

	/// <summary>
	/// Answers the open alert with forgo once the coin animation ends.
	/// </summary>
	private void AddCoinAnimAlertEnd()
	{
		ViewBase.m_ControlMgr.m_AlertMgr.F_AfterSetAlertRetVal(EM_AlertRetVal.forgo);
	}

	/// <summary>
	/// The first time V_NoviceTipsSecond is 0, reaching level 2 shows the BackHome button and
	/// records two tracking events. The flag is then set to 1 so this runs once.
	/// </summary>
	private void CloseLvUp()
	{
		if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTipsSecond == 0)
		{
			if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTipsSecond == 0 && ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_Level == 2)
			{
				BackHome.SetActive(true);
				ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("BackToLobby", "TutorialStep", "Tutorial", 1L);
				ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("BackToLobbyCoins", "TutorialCoins", "Tutorial", ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint);
			}
			ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTipsSecond = 1;
		}
		if (ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpOpenMission != string.Empty)
		{
			ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.UnLockNewMissionNew, string.Empty, base.gameObject, "CloseOpenNewMission");
		}
		else
		{
			SpinEndShowWinRule();
		}
	}

	private void CloseOpenNewMission()
	{
		SpinEndShowWinRule();
	}

	/// <summary>
	/// Zeroes V_LastWin before spinning is allowed again.
	/// </summary>
	private void CloseFreeSpin()
	{
		ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin = 0L;
		Debuger.Log("EM_GAMEEVENT.CanSpin7");
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum == 0)
		{
			ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CanSpin);
		}
		else
		{
			Debuger.LogError("无法Spin：" + ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum);
		}
	}

	private void CloseFreeSpin2()
	{
		ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FreeSpinStart, string.Empty, base.gameObject, "CloseFreeSpin");
	}

	/// <summary>
	/// Prepares mini-game data and loads the mini-game scene: "MiniGame" when IsUseMiniGame is set,
	/// otherwise the scene that matches GameType.
	/// </summary>
	private void CloseMiniGame()
	{
		ViewBase.m_ControlMgr.m_DBMgr.m_RedoubleDB.F_InitMiniGame();
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.IsUseMiniGame)
		{
			ViewBase.m_ControlMgr.m_DBMgr.F_ChangeScence("MiniGame");
			return;
		}
		switch (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.GameType)
		{
		case EM_MiniGameType.SelectSame:
			ViewBase.m_ControlMgr.m_DBMgr.F_ChangeScence("SameDouble");
			break;
		case EM_MiniGameType.Selectlimit:
			ViewBase.m_ControlMgr.m_DBMgr.F_ChangeScence("Redouble");
			break;
		case EM_MiniGameType.SelectPickNum:
			ViewBase.m_ControlMgr.m_DBMgr.F_ChangeScence("PicksDouble");
			break;
		case EM_MiniGameType.SelectMutli:
			ViewBase.m_ControlMgr.m_DBMgr.F_ChangeScence("PicksMutli");
			break;
		default:
			ViewBase.m_ControlMgr.m_DBMgr.F_ChangeScence("MiniGame");
			break;
		}
	}

	private void EndBeforeBigWinEff1()
	{
		ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BigWinNew, "0", base.gameObject, "CloseWinAnim");
	}

	private void EndBeforeBigWinEff2()
	{
		ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BigWinNew, "1", base.gameObject, "CloseWinAnim");
	}

	private void EndBeforeBigWinEff3()
	{
		ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BigWinNew, "2", base.gameObject, "CloseWinAnim");
	}

	private void NewEndBeforeBigWinEff1()
	{
		ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BigWinNew, "3", base.gameObject, "CloseWinAnim");
	}

	private void NewEndBeforeBigWinEff2()
	{
		ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BigWinNew, "4", base.gameObject, "CloseWinAnim");
	}

	private void NewEndBeforeBigWinEff3()
	{
		ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BigWinNew, "5", base.gameObject, "CloseWinAnim");
	}

	/// <summary>
	/// Clears m_IfBigWin so SpinEndShowWinRule can proceed. Random.Range(0, 99) returns 0 to 98, so
	/// num &lt; 10 hits 10 of 99 values (about 10%), and only then, for a player above level 5 who
	/// has not rated, is the rate prompt requested. Both branches below make the same call.
	/// </summary>
	private void CloseWinAnim()
	{
		if (m_IfBigWin)
		{
			m_IfBigWin = false;
		}
		if (ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_IfRate != "1")
		{
			int num = UnityEngine.Random.Range(0, 99);
			if (num < 10 && ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_Level > 5)
			{
				ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NeedShowRate = true;
			}
		}
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle != EM_RewardStyle.goldAndSpecial)
		{
			SpinEndShowWinRule();
		}
		else
		{
			SpinEndShowWinRule();
		}
	}

	private void CloseMaxIconShow()
	{
		SpinEndShowWinRule();
	}

	private bool IsNewMiniGameToPlay()
	{
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IsLeftMiniGame)
		{
			return true;
		}
		return false;
	}

	private bool IsFreeSpinToPlay()
	{
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IsNewFreeSpin)
		{
			return true;
		}
		return false;
	}

	private bool IsFreeSpinToPlay2()
	{
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IsNewFreeSpin2)
		{
			return true;
		}
		return false;
	}

	private void CloseRaceInfoWin()
	{
		SpinEndShowWinRule();
	}

	private void CloseRateWin()
	{
		SpinEndShowWinRule();
	}

	private void CloseDiamondBonus()
	{
		ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DiamondBonus);
	}

	private void CloseTurntableScattar()
	{
		SpinEndShowWinRule();
	}

	private void AllJackPotRewardA()
	{
		ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.AllJackPotReward, string.Empty, base.gameObject, "CloseOneJackPotBonus");
	}

	private void AllJackPotRewardB()
	{
		ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.AllJackPotReward, string.Empty, base.gameObject, "CloseOneJackPotBonus");
	}

	private void CloseOneJackPotBonus()
	{
		SpinEndShowWinRule();
	}

	private void CloseFreeBet()
	{
		SpinEndShowWinRule();
	}

	/// <summary>
	/// m_EndSpinBOnus is read later in ShowAllRewardLine. Clearing v_SpinBonus stops ShowAllBoxAnim
	/// from reopening the spin bonus alert. CanSpin is withheld while a free-spin end event is
	/// pending.
	/// </summary>
	private void CloseSpinBonus()
	{
		m_EndSpinBOnus = true;
		ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.v_SpinBonus.Clear();
		if (!m_EndFreeSpinEvent)
		{
			Debuger.Log("EM_GAMEEVENT.CanSpin8");
			ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CanSpin);
		}
		SpinEndShowWinRule();
	}

	/// <summary>
	/// Start-up chain, also used as the callback of its own alerts. The &amp;&amp; chain stops at
	/// the first check that opens an alert, and closing that alert reruns the whole chain; checks
	/// whose trigger is already used up then pass.
	/// </summary>
	private void CheckSpecInStart()
	{
		if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)
		{
			// When V_NoviceTips is 0, every start-up check is skipped and the next Update runs one
			// spin-end display.
			m_IsCanSendFinsh = true;
			m_StartCheckFinsh = true;
		}
		else if (CheckIsSpecRuleNeedShow() && CheckIsJackPotBet() && CheckIsHighRoller() && CheckIsDoubleJackPot() && CheckIsFinshLastMiniGame() && CheckIsStandWildInStart() && CheckIsFreeSpinAniInStart() && CheckLastMiniGameCanPlayAnim())
		{
			// Once all checks pass, later SpinEnd events start the 1 s wait. A single special win
			// or none, with no free-spin run just ended, also triggers one immediate display pass.
			m_StartCheckFinsh = true;
			if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeWinNum < 2 && !CheckIsEndFreeSpin(false))
			{
				m_IsCanSendFinsh = true;
			}
		}
	}

	/// <summary>
	/// A positive V_PlayMiniGameGetSpc is consumed and passes. A pending mini game either goes to
	/// the alight bar for "Phoenix", or opens a GameSysErr alert whose callback is CloseMiniGame
	/// rather than CheckSpecInStart.
	/// </summary>
	private bool CheckIsFinshLastMiniGame()
	{
		if (ViewBase.m_ControlMgr.m_DBMgr.m_RedoubleDB.V_PlayMiniGameGetSpc > 0)
		{
			ViewBase.m_ControlMgr.m_DBMgr.m_RedoubleDB.V_PlayMiniGameGetSpc = 0;
			return true;
		}
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IsLeftMiniGame)
		{
			if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_AlightName == "Phoenix")
			{
				GameObject.Find("AlightBar").GetComponent<Alight_pre>().HasMiniGame();
				return true;
			}
			ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GameSysErr, "20002", base.gameObject, "CloseMiniGame");
			// The reward style is promoted to a special style so that the next spin-end display
			// uses the box pass.
			if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle == EM_RewardStyle.noReward)
			{
				ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle = EM_RewardStyle.SpecialReward;
			}
			else
			{
				ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle = EM_RewardStyle.goldAndSpecial;
			}
			if (m_NoSpecShow)
			{
				m_NoSpecShow = false;
			}
			return false;
		}
		return true;
	}

	/// <summary>
	/// Handles the result of the last mini game. A nonzero V_GetAllReward is copied to
	/// V_GetScoreNumTemp, may resume auto spin, and is then zeroed, so a rerun of the chain sees 0.
	/// Outside free spins, a large result opens the type 1 big-win alert and returns false;
	/// otherwise the stored amount is added as coins.
	/// </summary>
	private bool CheckLastMiniGameCanPlayAnim()
	{
		int num = ViewBase.m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetAllReward;
		if (num != 0)
		{
			ViewBase.m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetScoreNumTemp = num;
		}
		if (num == 0)
		{
			ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.EndDiaMondNOtice, "0");
		}
		else
		{
			ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfDoubleGame = false;
			if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_AutoSpinNum > 0 && ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_TurntableScattarResult == 0)
			{
				MyGameConsole.StartAutoSpin();
			}
			ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.EndDiaMondNOtice, "1");
		}
		ViewBase.m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetAllReward = 0;
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0)
		{
			return true;
		}
		bool flag = IsPlayWinRewardAnim(num, "CheckSpecInStart", 1);
		if (flag)
		{
			if (m_NoSpecShow)
			{
				m_NoSpecShow = false;
			}
			return false;
		}
		MyGameConsole.AddCoins(ViewBase.m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetScoreNumTemp);
		return true;
	}

	/// <summary>
	/// The special rule alert opens while either V_NewNoviceTips or V_NewIfNoviceTips_11 is 1. The
	/// first pass without the alert sets m_NoSpecShow.
	/// </summary>
	private bool CheckIsSpecRuleNeedShow()
	{
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SpecShowImg != string.Empty)
		{
			if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 1 || ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_11 == 1)
			{
				if (m_NoSpecShowOnece)
				{
					m_NoSpecShowOnece = false;
				}
				ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShowSpecRule, string.Empty, base.gameObject, "CheckSpecInStart");
				return false;
			}
		}
		// When both tip values are 0, V_NewIfNoviceTips_11 becomes 1, so a later rerun of
		// CheckSpecInStart shows the rule alert.
		if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0 && ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_11 == 0)
		{
			ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_11 = 1;
		}
		if (m_NoSpecShowOnece)
		{
			m_NoSpecShowOnece = false;
			m_NoSpecShow = true;
		}
		return true;
	}

	/// <summary>
	/// A double jackpot is pending while icons exist and nothing is selected (-1). Bonus type "1"
	/// selects 0 and reruns the start chain immediately, and that inner run passes this check; this
	/// call then returns false, so the outer chain stops.
	/// </summary>
	private bool CheckIsDoubleJackPot()
	{
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_DoubleJackPotIconList.Count > 0 && ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SelectedDoubleJackPot == -1)
		{
			if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_AllJackPotBonusType == "1")
			{
				ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SelectedDoubleJackPot = 0;
				CheckSpecInStart();
			}
			else
			{
				ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.DoubleJackPot, string.Empty, base.gameObject, "CheckSpecInStart");
			}
			if (m_NoSpecShow)
			{
				m_NoSpecShow = false;
			}
			return false;
		}
		return true;
	}

	/// <summary>
	/// Shows the HighRoller alert at most once per component, for missions with isNew 4 that have
	/// not had HighRollerOnce set.
	/// </summary>
	private bool CheckIsHighRoller()
	{
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.isNew == 4 && !ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.HighRollerOnce && m_OnceHigh)
		{
			m_OnceHigh = false;
			ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.HighRoller, string.Empty, base.gameObject, "CheckSpecInStart");
			return false;
		}
		return true;
	}

	/// <summary>
	/// While m_OnceCheckIsJackPotBet is true, each rerun calls BetOld. The flag is cleared only
	/// when the mission has jackpot bets, which are then added once.
	/// </summary>
	private bool CheckIsJackPotBet()
	{
		if (m_OnceCheckIsJackPotBet)
		{
			ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.BetOld();
		}
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.JackpotBet.Count > 0 && m_OnceCheckIsJackPotBet)
		{
			m_OnceCheckIsJackPotBet = false;
			foreach (long item in ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.JackpotBet)
			{
				ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.AddBet(item);
			}
			// Missions with isNew 4 or 6, a FreeTime above 0 or a respin get the bets without the
			// JackPotBet alert.
			if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.isNew == 4 || ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.isNew == 6 || ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.FreeTime > 0 || ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.IfRespin)
			{
				return true;
			}
			ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.JackPotBet, string.Empty, base.gameObject, "CheckSpecInStart");
			if (m_NoSpecShow)
			{
				m_NoSpecShow = false;
			}
			return false;
		}
		return true;
	}

	/// <summary>
	/// V_StandWildPos is filled only for the duration of the animation start and cleared right
	/// after it.
	/// </summary>
	private bool CheckIsStandWildInStart()
	{
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_StartStandWildPos != string.Empty)
		{
			ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_StandWildPos = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_StartStandWildPos;
			SlotsReward.F_PlayStandWildAnim(base.gameObject, "CheckSpecInStart");
			ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_StandWildPos = string.Empty;
			if (m_NoSpecShow)
			{
				m_NoSpecShow = false;
			}
			return false;
		}
		return true;
	}

	/// <summary>
	/// IfFreeSel is consumed, and because V_IsSellectFreeSpin is set and then tested, the
	/// FreeSpinSelect alert always opens in this case.
	/// </summary>
	private bool CheckIsFreeSpinAniInStart()
	{
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.IfFreeSel)
		{
			ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.IfFreeSel = false;
			ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IsSellectFreeSpin = true;
			if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IsSellectFreeSpin)
			{
				ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IsSellectFreeSpin = false;
				ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FreeSpinSelect, string.Empty, base.gameObject, "CheckSelectFreeSpinInStart");
				if (m_NoSpecShow)
				{
					m_NoSpecShow = false;
				}
				return false;
			}
			return true;
		}
		return true;
	}

	private void CheckSelectFreeSpinInStart()
	{
		CheckSpecInStart();
	}

	/// <summary>
	/// IconToWildOnce makes sure PlayEndChangeAnim resumes the chain only once, even if the
	/// animation reports its end more than once.
	/// </summary>
	private bool CheckChangeIconToWild()
	{
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IsNeedChangeWild)
		{
			IconToWildOnce = true;
			SlotsReward.F_StartChangeWildAnim(base.gameObject, "PlayEndChangeAnim");
			return true;
		}
		return false;
	}

	/// <summary>
	/// Circle wild ending plays only when CircleAnim is 1, and the trigger is cleared so the next
	/// chain pass moves on.
	/// </summary>
	private bool CheckCircleWildEnd()
	{
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IsNeedCircleWild && ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.CircleAnim == 1)
		{
			SlotsReward.F_StartCircleWildStop(base.gameObject, "CheckCircleWildOver");
			ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IsNeedCircleWild = false;
			return true;
		}
		return false;
	}

	private void PlayEndChangeAnim()
	{
		if (IconToWildOnce)
		{
			IconToWildOnce = false;
			SpinEndShowWinRule();
		}
	}

	private void CheckCircleWildOver()
	{
		SpinEndShowWinRule();
	}

	private bool CheckChangeIconToWild2()
	{
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IsNeedChangeWild2)
		{
			m_IconToWildOnce2 = true;
			SlotsReward.F_CreateIconWildMain(base.gameObject, "PlayEndChangeAnim2");
			return true;
		}
		return false;
	}

	private void PlayEndChangeAnim2()
	{
		if (m_IconToWildOnce2)
		{
			m_IconToWildOnce2 = false;
			SpinEndShowWinRule();
		}
	}

	private bool CheckBigRankWild()
	{
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IsNeedBigRankWild)
		{
			m_BigRankWild = true;
			SlotsReward.F_CreateBigRankWildMain(base.gameObject, "PlayEndBigRankWild");
			return true;
		}
		return false;
	}

	private void PlayEndBigRankWild()
	{
		if (m_BigRankWild)
		{
			m_BigRankWild = false;
			SpinEndShowWinRule();
		}
	}

	private void ShowBlockIcon()
	{
		EM_IconBlockType v_IconBlock = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IconBlock;
		if (v_IconBlock != 0)
		{
			SlotsReward.F_StartBlockIconAnim(v_IconBlock);
		}
	}

	/// <summary>
	/// The callback passed is MoviePlayEnd, which reruns SpinEndShowWinRule without checking
	/// m_BigIconAdminOnce.
	/// </summary>
	private bool BigIconAdminPlay()
	{
		EM_BigAdminType v_BigIconAdminType = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_BigIconAdminType;
		if (v_BigIconAdminType != 0)
		{
			m_BigIconAdminOnce = true;
			SlotsReward.F_StartBigIconAnim(v_BigIconAdminType, base.gameObject, "MoviePlayEnd");
			return true;
		}
		return false;
	}

	private void BigIconAdminEnd()
	{
		if (m_BigIconAdminOnce)
		{
			m_BigIconAdminOnce = false;
			SpinEndShowWinRule();
		}
	}

	private bool CheckMovieNeedPlay()
	{
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCombMovie)
		{
			SlotsReward.F_StartMoviePlay(base.gameObject, "MoviePlayEnd");
			return true;
		}
		return false;
	}

	private void MoviePlayEnd()
	{
		SpinEndShowWinRule();
	}

	private bool CheckStandIconNeedPlay()
	{
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_StandWildPos != string.Empty)
		{
			m_StandWildOnce = true;
			SlotsReward.F_PlayStandWildAnim(base.gameObject, "StandWildPlayFirstEnd");
			return true;
		}
		return false;
	}

	private void StandWildPlayFirstEnd()
	{
		if (m_StandWildOnce)
		{
			m_StandWildOnce = false;
			SpinEndShowWinRule();
		}
	}

	/// <summary>
	/// The jackpot flag is cleared here. JackPotEnd silences the win sound when the reward style is
	/// not the enum's zero value, then resumes the chain.
	/// </summary>
	private bool CheckJackPotPlay()
	{
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_JackPotValue)
		{
			m_JackPotOnce = true;
			SlotsReward.F_PlayJackPot(base.gameObject, "JackPotEnd");
			ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_JackPotValue = false;
			return true;
		}
		return false;
	}

	private void JackPotEnd()
	{
		if (m_JackPotOnce)
		{
			m_JackPotOnce = false;
			if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle != 0)
			{
				ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StopWinSound);
			}
			SpinEndShowWinRule();
		}
	}

	private bool CheckDragonsPlay()
	{
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_DragonsValue)
		{
			m_DragonsOnce = true;
			SlotsReward.F_PlayDragons(base.gameObject, "DragonsEnd");
			ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_DragonsValue = false;
			return true;
		}
		return false;
	}

	private void DragonsEnd()
	{
		if (m_DragonsOnce)
		{
			m_DragonsOnce = false;
			if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle != 0)
			{
				ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StopWinSound);
			}
			SpinEndShowWinRule();
		}
	}

	/// <summary>
	/// Sends hasJumpWild when the jump wild mode is active and jump positions exist.
	/// </summary>
	private bool CheckJumpEffPlay()
	{
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_JumpWild == "JumpWild" && ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.JumpWildIconPos.Count != 0)
		{
			ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.hasJumpWild);
			return true;
		}
		return false;
	}

	public void JumpWildOK()
	{
	}

	/// <summary>
	/// Sends hasTwoBirdWild when two fly-wild ranks and fly positions exist. TwoBirdWildOK is
	/// public and resumes the chain.
	/// </summary>
	private bool CheckTwoBirdWildPlay()
	{
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FlyWildRankNum == 2 && ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FlyRankNum.Count != 0)
		{
			ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.hasTwoBirdWild);
			return true;
		}
		return false;
	}

	public void TwoBirdWildOK()
	{
		SpinEndShowWinRule();
	}

	/// <summary>
	/// While a new respin has spins left, the first call plays the ready sound and sends
	/// ReSpinNewReset 2.5 s later; later calls send it at once. When no spins remain and a bonus
	/// exists, the Update sweep starts after 1 s. Either way the chain stops until RespinNewAnimOK.
	/// </summary>
	private bool CheckRespinNewPlay()
	{
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_IfNewRespin && ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinSpinNumNow > 0)
		{
			if (fristRespinNew)
			{
				PlayReadyAudioSound();
				Invoke("LateReSpinNewReset", 2.5f);
				fristRespinNew = false;
			}
			else
			{
				LateReSpinNewReset();
			}
			return true;
		}
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinBonus != 0)
		{
			Invoke("GetReSpinNewBouns", 1f);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Setting m_IsShowWinAnim blocks the big-win alert for this spin while the bonus sweep plays.
	/// </summary>
	private void GetReSpinNewBouns()
	{
		ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ReSpinNewBouns);
		canPlayReSpinNewBounsAnim = true;
		m_IsShowWinAnim = true;
		WinNumFather.GetComponent<WinNumFather_pre>().PlayAnim();
		fristRespinNew = true;
	}

	private void LateReSpinNewReset()
	{
		ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ReSpinNewReset);
	}

	public void RespinNewAnimOK()
	{
		ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_IfNewRespin = false;
		ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinBonus = 0L;
		SpinEndShowWinRule();
	}

	/// <summary>
	/// Stops the previous ready sound and loads ReadyRespin when the mission has it; otherwise the
	/// clip already held is used.
	/// </summary>
	public void PlayReadyAudioSound()
	{
		string name = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		if (m_Source != null && m_Source.isPlaying)
		{
			m_Source.Stop();
		}
		if (ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(name, "ReadyRespin") != null)
		{
			m_ReadyAudio = ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(name, "ReadyRespin");
		}
		if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
		{
			m_Source = ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_ReadyAudio);
		}
	}

	/// <summary>
	/// A mission respin plays once. For V_IfRespin, a count of 0 ends the respin (clean-up, count
	/// set to -1) and lets the chain continue; any other count plays the respin and stops the
	/// chain.
	/// </summary>
	private bool CheckRespinPlay()
	{
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.IfRespin)
		{
			ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.IfRespin = false;
			m_RespinOnce = true;
			SlotsReward.F_PlayRespin(base.gameObject, "RespinEnd", false);
			return true;
		}
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfRespin)
		{
			if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum == 0)
			{
				ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfRespin = false;
				if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle != 0)
				{
					ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StopWinSound);
				}
				ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum = -1;
				SlotsReward.CleanAllRespin();
				return false;
			}
			m_RespinOnce = true;
			ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfRespin = false;
			SlotsReward.F_PlayRespin(base.gameObject, "RespinEnd", true);
			return true;
		}
		return false;
	}

	/// <summary>
	/// The chain reruns before the clean-up, and the clean-up happens only when the respin count
	/// has reached 0.
	/// </summary>
	private void RespinEnd()
	{
		if (m_RespinOnce)
		{
			m_RespinOnce = false;
			if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle != 0)
			{
				ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StopWinSound);
			}
			SpinEndShowWinRule();
			if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum == 0)
			{
				ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum = -1;
				SlotsReward.CleanAllRespin();
			}
		}
	}

	private bool CheckCollectMis()
	{
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfDropCollect)
		{
			ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfDropCollect = false;
			ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.AddCollectMis, string.Empty, base.gameObject, "CheckCollectMisEnd");
			return true;
		}
		return false;
	}

	private void CheckCollectMisEnd()
	{
		SpinEndShowWinRule();
	}

	private bool CheckCollectMisBonus()
	{
		return false;
	}

	private void CheckCollectMisBonusEnd()
	{
		SpinEndShowWinRule();
	}

	private bool CheckSendCoin()
	{
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SendCoinWithoutBuy)
		{
			ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SendCoinWithoutBuy = false;
			ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.SendCoins, string.Empty, base.gameObject, "SendCoinEnd");
			return true;
		}
		return false;
	}

	private void SendCoinEnd()
	{
		SpinEndShowWinRule();
	}

	/// <summary>
	/// The prop alert is checked only on the Amazon platform type, and its flag is consumed.
	/// </summary>
	private bool CheckAddProp()
	{
		switch (ViewBase.m_ControlMgr.PlatformType)
		{
		case EM_PlatformType.Amazon:
			if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfStartAddProp)
			{
				ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfStartAddProp = false;
				ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.AddProp, string.Empty, base.gameObject, "AddPropEnd");
				return true;
			}
			break;
		}
		return false;
	}

	/// <summary>
	/// The callback is SpinEndShowWinRule itself. V_TimeBarBonusAll is not cleared here.
	/// </summary>
	private bool CheckTimeBarBonus()
	{
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarBonusAll != 0)
		{
			ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.TimeBarBonus, string.Empty, base.gameObject, "SpinEndShowWinRule");
			return true;
		}
		return false;
	}

	private bool CheckDailyBarBonus()
	{
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_DailyBarBonusAll != 0)
		{
			ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.DailyBarBonus, string.Empty, base.gameObject, "SpinEndShowWinRule");
			return true;
		}
		return false;
	}

	private void AddPropEnd()
	{
		SpinEndShowWinRule();
	}

	/// <summary>
	/// Like the checks below, this requires both a non-empty feature string and an unused once
	/// flag. The flag is consumed, and the end callback resumes the chain.
	/// </summary>
	private bool CheckHotSymbolPlay()
	{
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_HotSymbol != string.Empty)
		{
			if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfHotSymbolOnce)
			{
				m_HotSymbolOnce = true;
				SlotsReward.F_PlayHotSymbol(base.gameObject, "HotSymbolEnd");
				ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfHotSymbolOnce = false;
				return true;
			}
			return false;
		}
		return false;
	}

	private void HotSymbolEnd()
	{
		if (m_HotSymbolOnce)
		{
			m_HotSymbolOnce = false;
			if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle != 0)
			{
				ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StopWinSound);
			}
			SpinEndShowWinRule();
		}
	}

	private bool CheckPositionBonus()
	{
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PositionBonus != string.Empty)
		{
			if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfPositionBonusOnce)
			{
				m_PositionBonusOnce = true;
				SlotsReward.F_PlayPositionBonus(base.gameObject, "PositionBonusEnd");
				ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfPositionBonusOnce = false;
				return true;
			}
			return false;
		}
		return false;
	}

	private void PositionBonusEnd()
	{
		if (m_PositionBonusOnce)
		{
			m_PositionBonusOnce = false;
			if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle != 0)
			{
				ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StopWinSound);
			}
			SpinEndShowWinRule();
		}
	}

	private bool CheckCompassWildPlay()
	{
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_CompassWild != string.Empty)
		{
			if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfCompassWild)
			{
				m_CompassWildOnce = true;
				SlotsReward.F_PlayCompassWild(base.gameObject, "CompassWildEnd");
				ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfCompassWild = false;
				return true;
			}
			return false;
		}
		return false;
	}

	private void CompassWildEnd()
	{
		if (m_CompassWildOnce)
		{
			m_CompassWildOnce = false;
			if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle != 0)
			{
				ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StopWinSound);
			}
			SpinEndShowWinRule();
		}
	}

	private bool CheckNtoNWildPlay()
	{
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NtoNWild != string.Empty)
		{
			if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfNtoNWild)
			{
				m_NtoNWildOnce = true;
				SlotsReward.F_PlayNtoNWild(base.gameObject, "NtoNWildEnd");
				ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfNtoNWild = false;
				return true;
			}
			return false;
		}
		return false;
	}

	private void NtoNWildEnd()
	{
		if (m_NtoNWildOnce)
		{
			m_NtoNWildOnce = false;
			if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle != 0)
			{
				ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StopWinSound);
			}
			SpinEndShowWinRule();
		}
	}

	private bool CheckRevealPlay()
	{
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_Reveal != string.Empty)
		{
			if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfReveal)
			{
				m_RevealOnce = true;
				SlotsReward.F_PlayReveal(base.gameObject, "RevealEnd");
				ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfReveal = false;
				return true;
			}
			return false;
		}
		return false;
	}

	private void RevealEnd()
	{
		if (m_RevealOnce)
		{
			m_RevealOnce = false;
			if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle != 0)
			{
				ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StopWinSound);
			}
			SpinEndShowWinRule();
		}
	}

	private bool CheckWildPropPlay()
	{
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfWildProp)
		{
			m_WildPropOnce = true;
			SlotsReward.F_PlayWildProp(base.gameObject, "WildPropEnd");
			ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfWildProp = false;
			return true;
		}
		return false;
	}

	private void WildPropEnd()
	{
		if (m_WildPropOnce)
		{
			m_WildPropOnce = false;
			if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle != 0)
			{
				ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StopWinSound);
			}
			SpinEndShowWinRule();
		}
	}

	/// <summary>
	/// The once flag is cleared before the effect starts. MiddleBigIconEnd resumes the chain
	/// without stopping the win sound.
	/// </summary>
	private bool CheckMiddleBigIconPlay()
	{
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_MiddleBigIcon != string.Empty)
		{
			if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfMiddleBigIcon)
			{
				m_MiddleBigIconOnce = true;
				ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfMiddleBigIcon = false;
				SlotsReward.F_PlayMiddleBigIconEff(base.gameObject, "MiddleBigIconEnd");
				return true;
			}
			return false;
		}
		return false;
	}

	private void MiddleBigIconEnd()
	{
		if (m_MiddleBigIconOnce)
		{
			m_MiddleBigIconOnce = false;
			SpinEndShowWinRule();
		}
	}

	/// <summary>
	/// Plays the free-spin position animation once per position string, which is then cleared.
	/// </summary>
	private void CheckFreeFpinAniNeedPlay()
	{
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAniPos != string.Empty)
		{
			SlotsReward.F_PlayFreeSpinAniAnim();
			ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAniPos = string.Empty;
		}
	}

	private void FreeSpinAniPlayFirstEnd()
	{
		SpinEndShowWinRule();
	}

	/// <summary>
	/// Loads the RandWild clip that the MultiWildSound event plays.
	/// </summary>
	private void initMultiWildSoundEff()
	{
		string name = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		m_MultiWildSound = ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(name, "RandWild");
	}

	/// <summary>
	/// Loads each clip only when it is still null. The bonus clip is loaded only when V_NoBonus is
	/// empty.
	/// </summary>
	private void InitGetAudio()
	{
		string name = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		if (m_ScatterAudio == null)
		{
			m_ScatterAudio = ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(name, "RandScatter");
		}
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NoBonus == string.Empty && m_BounsAudio == null)
		{
			m_BounsAudio = ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(name, "RandBonus");
		}
	}

	private void StopSoundScattar()
	{
		if (m_BounsSource != null && m_BounsSource.isPlaying)
		{
			m_BounsSource.Stop();
		}
		if (m_ScatterSource != null && m_ScatterSource.isPlaying)
		{
			m_ScatterSource.Stop();
		}
	}

	/// <summary>
	/// SpinSound "3" is sent whether or not sound effects are on.
	/// </summary>
	public void PlayBonusSound()
	{
		if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
		{
			m_BounsSource = ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_BounsAudio);
		}
		ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinSound, "3");
	}

	public void PlayScatterSound()
	{
		if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
		{
			m_ScatterSource = ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_ScatterAudio);
		}
		ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinSound, "3");
	}

	/// <summary>
	/// Picks a random clip from BigWinRandomAudio, which must be non-empty when effects are on.
	/// m_IsShowWinAnim is set only in that case, so with effects off the big-win alert can still
	/// open.
	/// </summary>
	public void PlayBigWinRandomSound()
	{
		if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
		{
			ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(BigWinRandomAudio[UnityEngine.Random.Range(0, BigWinRandomAudio.Length)]);
			m_IsShowWinAnim = true;
		}
		ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinSound, "3");
	}

	/// <summary>
	/// Same as PlayBigWinRandomSound, but draws from BigBigWinRandomAudio for wins of 10 or more
	/// times the cost.
	/// </summary>
	public void PlayBigBigWinRandomSound()
	{
		if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
		{
			ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(BigBigWinRandomAudio[UnityEngine.Random.Range(0, BigBigWinRandomAudio.Length)]);
			m_IsShowWinAnim = true;
		}
		ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinSound, "3");
	}
}
