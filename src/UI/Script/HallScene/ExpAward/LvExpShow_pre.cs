/*
 * Shows the player's level, experience percent, VIP level and VIP boost, and swaps the level and
 * VIP panels with fades (level for 10 seconds, VIP for 6). When experience rises, showInfo counts
 * the percent label up over about one second and slides the slider from its old ratio to the new
 * one, using a TweenPosition's x value as the progress. Game events refresh the data, build or
 * remove a level-count popup made from CountLevelPre, and spawn reward effects with a sound.
 * Update runs all the timers and animations that these handlers start.
 */
using UnityEngine;

public class LvExpShow_pre : ViewBase, EventHandler
{
	// //进入场景
	public bool IfScence = true;
	public UILabel LvNum;
	public UILabel ExpNum;
	public UILabel VipBoostNum;
	public UILabel VipNum;
	// //progressBar components
	public UISlider ExpSlider;
	// //tween
	public TweenPosition AddExpAnim;


	// //Obj
	public GameObject CountLevelPre;
	/// <summary>
	/// The popup in use; it is destroyed together with the atlas resources tagged "ExpIcon" each
	/// time it is replaced or removed.
	/// </summary>
	private GameObject m_CountLevelObj;

	// //ExpData
	private float m_UpLevelPercent;
	/// <summary>
	/// Target ratio, clamped to 1; the slider animation stops when the tween x reaches it.
	/// </summary>
	private float m_NeedUpInfo;

	/// <summary>
	/// Whether the popup counts as open. OnClick and the delete timer toggle it.
	/// </summary>
	private bool m_CountShow;
	private bool m_AnimPlay;

	private bool m_AnimPlayValue = false;

	/// <summary>
	/// Shown experience value. It starts at 0, so the first showInfo counts up from zero.
	/// </summary>
	private double m_nowExp = 0;
	/// <summary>
	/// Set to the whole gap per second, so any gain takes about one second to count up.
	/// </summary>
	private double m_Speed = 0;


	// //历史站内信
	private bool m_IfShowHistory = false;
	private bool m_IfHistoryCloseCall = false;
	private bool m_CloseAfterHistory = false;

	private bool m_IfDelete = false;
	private float m_DeleteGo = 0f;
	private float m_DeletaTime = 4f;

	public UnityEngine.AudioClip m_AudioWait;
	private UnityEngine.AudioSource m_SourceWait;

	// //特效
	public GameObject[] EffListList;
	public GameObject EffListFather;

	public GameObject VipObj;
	public GameObject LvObj;
	private float m_ChangeGo = 0f;
	private float m_ChangeTime = 10f;

	void Start()
	{
		RegisterEventHandle(EM_GAMEEVENT.PlayerInfoChange, this);
		RegisterEventHandle(EM_GAMEEVENT.SelfLog, this);
        RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.slotsResultOk, this);
		RegisterEventHandle(EM_GAMEEVENT.PropCoinDiamEff, this);
		RegisterEventHandle(EM_GAMEEVENT.VipInfoOk, this);

		// Seeding the baseline with the current ratio means the first showInfo finds no gain and
		// sets the slider without animating.
		m_UpLevelPercent = (float)m_ControlMgr.m_DBMgr.m_LvDB.V_CutExpNum / (float)m_ControlMgr.m_DBMgr.m_LvDB.V_NowNeedExpNum;
		showInfo();
	}

	//切换到VIP经验计数界面
	private void ChangeLVToVip()
	{
		// Restarts the panel timer. The next swap comes after m_ChangeTime, which is set below for
		// the panel now shown.
		m_ChangeGo = 0;
		if(VipObj.activeSelf == true)
		{
			TweenAlpha[] m_TweenAlphaList = VipObj.GetComponentsInChildren<TweenAlpha>();
			foreach(TweenAlpha m_AlphaInfo in m_TweenAlphaList)
			{
				m_AlphaInfo.Play(false);
			}

			LvObj.SetActive(true);
			TweenAlpha[] m_TweenAlphaList2 = LvObj.GetComponentsInChildren<TweenAlpha>();
			foreach(TweenAlpha m_AlphaInfo in m_TweenAlphaList2)
			{
				m_AlphaInfo.Play(true);
			}

			m_ChangeTime = 10;
			// The outgoing panel is deactivated 2.2 seconds later, after its fade-out has had time
			// to play.
			Invoke("VipObjChange", 2.2f);
		}
		else if(VipObj.activeSelf == false)
		{
			TweenAlpha[] m_TweenAlphaList = LvObj.GetComponentsInChildren<TweenAlpha>();
			foreach(TweenAlpha m_AlphaInfo in m_TweenAlphaList)
			{
				m_AlphaInfo.Play(false);
			}

			VipObj.SetActive(true);
			TweenAlpha[] m_TweenAlphaList2 = VipObj.GetComponentsInChildren<TweenAlpha>();
			foreach(TweenAlpha m_AlphaInfo in m_TweenAlphaList2)
			{
				m_AlphaInfo.Play(true);
			}

			m_ChangeTime = 6;
			Invoke("LvObjChange", 2.2f);
		}
	}

	private void VipObjChange()
	{
		VipObj.SetActive(false);
	}

	private void LvObjChange()
	{
		LvObj.SetActive(false);
	}

	void Update()
	{
		m_ChangeGo += UnityEngine.Time.deltaTime;
		if(m_ChangeGo >= m_ChangeTime)
		{
			ChangeLVToVip();
		}

		if(m_IfDelete)
		{
			m_DeleteGo += UnityEngine.Time.deltaTime;

			// Only the scene copy sets m_IfDelete, so only there does the popup close by itself
			// after 4 seconds.
			if(m_DeleteGo >= m_DeletaTime)
			{
				m_IfDelete = false;
				m_DeleteGo = 0;
				if(m_CountLevelObj)
				{
					m_CountShow = !m_CountShow;
					Destroy(m_CountLevelObj.gameObject);
					m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("ExpIcon", false);
				}
			}
		}

		if(m_AnimPlayValue)
		{
			m_nowExp += m_Speed * UnityEngine.Time.deltaTime;
			// Percent of the level's needed experience; for example 250 of 1000 shows "25%".
			ExpNum.text = (((long)m_nowExp) * 100 / m_ControlMgr.m_DBMgr.m_LvDB.V_NowNeedExpNum).ToString("n0") + "%";
			// Snaps to the exact value on the frame it overshoots, so the label ends on the true
			// figure.
			if(m_nowExp >= m_ControlMgr.m_DBMgr.m_LvDB.V_CutExpNum)
			{
				m_nowExp = m_ControlMgr.m_DBMgr.m_LvDB.V_CutExpNum;
				m_AnimPlayValue = false;
				ExpNum.text = (m_ControlMgr.m_DBMgr.m_LvDB.V_CutExpNum * 100 / m_ControlMgr.m_DBMgr.m_LvDB.V_NowNeedExpNum).ToString("n0") + "%";
			}
		}

		if(m_AnimPlay)
		{
			// The tween moves only an x coordinate, which the slider reads as its fill value, for
			// example from 0.4 to 0.7.
			ExpSlider.sliderValue = AddExpAnim.transform.localPosition.x;
			if(AddExpAnim.transform.localPosition.x >= m_NeedUpInfo)
			{
				m_AnimPlay = false;
				m_UpLevelPercent = m_NeedUpInfo;
				// The reached target becomes the new baseline, and the tween is reset so it can
				// play again from new values.
				AddExpAnim.Reset();
			}
		}

		
	}

	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		if(EventId == EM_GAMEEVENT.SelfLog)
		{
			if(IfScence)
			{
				// The popup is built on each SelfLog event, but the auto-close timer starts only
				// in the scene copy.
				m_IfDelete = true;
				m_DeleteGo = 0;
			}
			InstantiateCountLevel();
		}
		else if(EventId == EM_GAMEEVENT.PlayerInfoChange)
		{
			showInfo();
		}
		else if(EventId == EM_GAMEEVENT.VipInfoOk)
		{
			showInfo();
		}
		else if(EventId == EM_GAMEEVENT.PropCoinDiamEff)
		{
			PlayDiamondStartEffWait();
			// Parameter1 must be a valid index into EffListList. The effect is placed at the
			// origin of EffListFather at unit scale.
			GameObject m_EffObj = (GameObject)Instantiate(EffListList[int.Parse(Parameter1)]);
			m_EffObj.transform.parent = EffListFather.transform;
			m_EffObj.transform.localPosition = new Vector3(0, 0, 0);
			m_EffObj.transform.localScale = new Vector3(1, 1, 1);
		}
		else if(EventId == EM_GAMEEVENT.StartSpin)
		{
			if(m_CountShow)
			{
				// If the popup is open, OnClick closes it through the toggle; otherwise any
				// leftover popup is removed directly.
				OnClick();
			}
			else if(m_CountLevelObj)
			{
				Destroy(m_CountLevelObj.gameObject);
				m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("ExpIcon", false);
			}
		}
		else if(EventId == EM_GAMEEVENT.slotsResultOk)
		{
			if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0 || m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin)
			{
				if(m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1)
				{
					// With novice tips on, during or just after free spins, a result is skipped
					// unless it is a new free-spin round or a free-spin choice.
					if(m_ControlMgr.m_DBMgr.m_slotsDB.V_NewFreeSpin != (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum + 1) && m_ControlMgr.m_DBMgr.m_slotsDB.V_IsSellectFreeSpin == false)
					{
						return;
					}
				}
			}
			// Updates only the target. The animation itself is started by showInfo on
			// PlayerInfoChange.
			m_NeedUpInfo = (float)m_ControlMgr.m_DBMgr.m_LvDB.V_CutExpNum / (float)m_ControlMgr.m_DBMgr.m_LvDB.V_NowNeedExpNum;
			if(m_NeedUpInfo > 1)
			{
				m_NeedUpInfo = 1;
			}
		}
	}

	private void showInfo()
	{
		LvNum.text = m_ControlMgr.m_DBMgr.m_LvDB.V_Level.ToString();
		if(m_nowExp < m_ControlMgr.m_DBMgr.m_LvDB.V_CutExpNum)
		{
			m_Speed = m_ControlMgr.m_DBMgr.m_LvDB.V_CutExpNum - m_nowExp;
			m_AnimPlayValue = true;
		}
		else
		{
			m_nowExp = m_ControlMgr.m_DBMgr.m_LvDB.V_CutExpNum;
			ExpNum.text = (m_ControlMgr.m_DBMgr.m_LvDB.V_CutExpNum * 100 / m_ControlMgr.m_DBMgr.m_LvDB.V_NowNeedExpNum).ToString("n0") + "%";
		}
		
		m_NeedUpInfo = (float)m_ControlMgr.m_DBMgr.m_LvDB.V_CutExpNum / (float)m_ControlMgr.m_DBMgr.m_LvDB.V_NowNeedExpNum;
		if(m_NeedUpInfo > 1)
		{
			m_NeedUpInfo = 1;
		}

		// A gain animates the slider. A drop, such as a level-up that lowers the ratio, sets the
		// slider at once.
		if(m_NeedUpInfo > m_UpLevelPercent)
		{
			AddExpAnim.from.x = m_UpLevelPercent;
			AddExpAnim.to.x = m_NeedUpInfo;
			AddExpAnim.Play(true);
			m_AnimPlay = true;
		}
		else
		{
			m_UpLevelPercent = m_NeedUpInfo;
			if (IfScence)
			{
				ExpSlider.sliderValue = m_UpLevelPercent;
			}
			else
			{
				ExpSlider.sliderValue = m_UpLevelPercent;
			}
		}

		// A VIP level of -1 shows as level 0 with a "0%" boost; otherwise the boost text is shown
		// as given.
		if(m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv == -1)
		{
			VipNum.text = "0";
			VipBoostNum.text = "0%";
		}
		else
		{
			VipNum.text = m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv.ToString();
			VipBoostNum.text = m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.AddExp;
		}
	}

	//初始化经验计数
	private void InstantiateCountLevel()
	{
		SettingDB.WinsLog m_LogInfo = m_ControlMgr.m_DBMgr.m_SettingDB.V_SelfLog;
		//对战信息
		if(m_CountLevelObj)
		{
			Destroy(m_CountLevelObj.gameObject);
			m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("ExpIcon", false);
		}

		m_CountLevelObj = (GameObject)Instantiate(CountLevelPre);
		m_CountLevelObj.name = "CountLevel";
		m_CountLevelObj.transform.parent = transform;
		m_CountLevelObj.transform.localScale = new Vector3(1, 1, 1);
		// The popup uses a different local position in the scene copy than elsewhere.
		if(IfScence)
		{
			m_CountLevelObj.transform.localPosition = new Vector3(20, -50, -130);
		}
		else
		{
			m_CountLevelObj.transform.localPosition = new Vector3(-490, 24, -130);
		}
		CountLevel_pre m_LevelInfo = m_CountLevelObj.GetComponent<CountLevel_pre>();
		if (m_LevelInfo != null)
		{
			// The popup is filled from the self log held in SettingDB at the time of the event.
			m_LevelInfo.InitCountLevel(m_LogInfo.MyLevel, m_LogInfo.LeftLevel, m_LogInfo.RightLevel, m_LogInfo.LeftName, m_LogInfo.RightName, m_LogInfo.NextLevelExp, m_LogInfo.NextLevelBonus, m_LogInfo.NextLevelBet, false);
		}
	}

	//经验+玩家信息测试,首先对其做处理
	private void ShowCountInfo()
	{
		if (m_CountLevelObj)
		{
			Destroy(m_CountLevelObj.gameObject);
			m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("ExpIcon", false);
		}

		// When opening, it just returns; the popup is built only in the SelfLog branch of
		// HandleEventMsg.
		if (m_CountShow)
		{
			return;
		}	
		else if(m_IfShowHistory)
		{
			m_CloseAfterHistory = true;
			m_IfHistoryCloseCall = true;
		}
		else
		{
			return;
		}
	}

	//经验+玩家信息测试,慢慢进出  
	private void CountInfoMoveEnd()
	{
	}

	//经验+玩家信息测试,处理点击也用作静止处理
	private void OnClick()
	{
		// The toggle runs before ShowCountInfo, so that method sees the new state.
		m_CountShow = !m_CountShow;
		ShowCountInfo();

		if (m_CountShow)
		{
			// Opening asks SettingDB for the self log and records a tracking event.
			m_ControlMgr.m_DBMgr.m_SettingDB.F_GetSelfLog();
			m_ControlMgr.m_PhoneHelper.GetEventTrack("click_exp", "CLICK", "UI", 1);	
		}
	}

	/// <summary>
	/// 展示经验替换
	/// </summary>
	private void ShowCountNum()
	{
	}

	// 历史站内信
	private void OnClickHistory()
	{
		if (m_IfShowHistory)
		{
			OnClickHistoryEnd();
		}
		else
		{
			m_IfShowHistory = true;
			m_IfHistoryCloseCall = false;
		}
	}

	private void OnClickHistoryEnd()
	{
		m_IfHistoryCloseCall = true;
	}

	//历史界面消失之后消失
	private void OnHistoryEnd()
	{
		// Clears the history flags only after a close was requested, so an end callback from the
		// opening has no effect.
		if(m_IfHistoryCloseCall)
		{
			m_IfHistoryCloseCall = false;
			m_IfShowHistory = false;
			if(m_CloseAfterHistory)
			{
				m_CloseAfterHistory = false;
			}
		}
		else
		{
			return;
		}
	}

	// 播放等待中的声音
	private void PlayDiamondStartEffWait()
	{
		if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
		{
			// Starts the sound only if sound effects are on and no earlier sound from this method
			// is still playing, so repeated effects do not stack it.
			if (m_SourceWait == null)
			{
				m_SourceWait = ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioWait, false);
			}
			else if (!m_SourceWait.isPlaying)
			{
				m_SourceWait = ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioWait, false);
			}
		}
	}
}
