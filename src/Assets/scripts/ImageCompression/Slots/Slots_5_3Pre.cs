/*
 * Drives a board of five rows: it lays out row strips according to SlotType, starts them one at a
 * time, stops them one at a time once the spin result arrives, and reports the end of a spin
 * through the SpinEnd event. Game events enter through HandleEventMsg. Timed steps are
 * flag-and-timer pairs polled in Update. RowStartEnd and RowInEnd advance the stop sequence and
 * count finished rows. m_RecvCount is the shared cursor of the stop sequence and m_StartRow the
 * cursor of the start sequence. While rows stop, bonus and scatter tallies from the result decide
 * speed-up animations and stop sounds, and also the flag handed to each stopping row; locked
 * respin rows are skipped, and clone icons are spawned over chosen rows.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Implements EventHandler so that Start can register this object for game events; every registered
/// event is handled in HandleEventMsg.
/// </summary>
public class Slots_5_3Pre : ViewBase, EventHandler
{	
	/// <summary>
	/// Read in Awake by initAllRow, so it must be set before the object wakes. Layout 3 gives each
	/// row a different icon count, and layout 4 starts and stops rows 1 to 3 together.
	/// </summary>
	public int SlotType = 0;//0、5行3列 1、5行4列 2、5行5列 3、5行3-4-5-4-3列 4、5行3列
	
	public GameObject RowImgPreObj;//单行图标预制
	
	public SlotsRewardMgr SlotsReward;
	
	/// <summary>
	/// One panel per row, indexed by row number. It needs at least RowCount entries, and its Length
	/// ends both the start loop in Update and the stop sequence in RowStartEnd.
	/// </summary>
	public Transform[] RowLists;
	
	public GameObject SlotClone;//同时出现多个图标
	
	private int RowCount = 5;	//行数
	/// <summary>
	/// IconInRowCount is added to the running scatter sum in StopRollRow, to test whether one more
	/// row could reach V_SpeedScattarNum.
	/// </summary>
	private int IconInRowCount = 5;	//每行图标个数
	
	/// <summary>
	/// Cursor of the start sequence: the row that Update starts next. It returns to 0 once every
	/// row has started, and the delayed stop step in Update then reads RowPassStart at that index.
	/// </summary>
	private int m_StartRow = 0;
	/// <summary>
	/// Icon count per row, filled by initAllRow. Flat icon positions are numbered row by row in
	/// this order.
	/// </summary>
	private List<int> EachRow = new List<int>();//每行个数
	
	/// <summary>
	/// Also the index of the row that StopRollRow stops next. Reaching RowCount switches
	/// StopRollRow to its end-of-spin branch, and the cursor returns to 0 whenever this class sends
	/// SpinEnd with "0".
	/// </summary>
	private int m_RecvCount = 0;//收到关闭消息的次数
	
	private bool m_IsSendEndMsg = false;//是否发送完毕消息
	private float m_SendEndMsgGo = 0;//发送完毕消息延迟开始值
	private float m_SendEndMsgTime = 1.5f;	//发送完毕消息延迟时间
	
	/// <summary>
	/// Set when the result reports a money shortage; while it is set, RowStartEnd only moves the
	/// counter and stops no further rows.
	/// </summary>
	private bool m_IsMoneyNotSpin = false;
	
	/// <summary>
	/// m_IfWait paces the start sequence and m_IfFirst arms the one-off SpinEnd after layout; both
	/// wait m_DelayTime seconds per step.
	/// </summary>
	private bool m_IfWait = false;
	private bool m_IfFirst = false;
	private float m_WaitGo = 0;
	private float m_FirstGo = 0f;
	private float m_DelayTime = 0.1f;
	
	/// <summary>
	/// Running totals built as rows stop. m_bounsGOing counts stopped rows holding a bonus and
	/// m_scatterGOing counts rows holding a scatter. m_scatterNumGOing sums scatters instead, and
	/// is used when V_SpeedScattarNum is not "0".
	/// </summary>
	private int m_bounsGOing = 0;
	private int m_scatterGOing = 0;
	private int m_scatterNumGOing = 0;
	
	/// <summary>
	/// Passed as the first argument of F_RecvEnd for each row stopped through the normal path, so
	/// it marks rows that stop while a speed-up event is running.
	/// </summary>
	private bool m_ifStartBounsScatterEvent = false;
	/// <summary>
	/// Per-row bonus and scatter counts and their flat positions for the current result, rebuilt by
	/// initScatterBonusCount and initClone. The Start animation helpers zero a row's count once its
	/// animation has started.
	/// </summary>
	private List<int> m_bonusList = new List<int>();
	private List<int> m_scatterList = new List<int>();
	private List<int> m_scatterPos = new List<int>();
	private List<int> m_bonusPos = new List<int>();
	private bool m_ifStartBounsEvent = false;
	private bool m_ifStartScatterEvent = false;
	
	
	
	public AudioClip SpeedSoundDelayDef;
	public AudioClip SpeedSoundStopDef;
	public AudioClip SpeedSoundStopDefB;
	AudioClip m_BonusScatterDelayAudio;
	AudioSource m_BonusScatterDelaySource;
	
	AudioClip m_NewSpeedAudio;
	AudioSource m_NewSpeedSource;
	
	AudioClip m_NewSpeedAudioB;
	AudioSource m_NewSpeedSourceB;
	
	
	
	/// <summary>
	/// Clone scripts spawned this spin; CleanAllCloneObj destroys them together.
	/// </summary>
	private List<Slots_Clone> m_CloneScr = new List<Slots_Clone>();
	/// <summary>
	/// m_CloneDelayStop and m_CloneChangeIcon are one-shot flags consumed by the next grouped
	/// StopRowRun. m_CloneChangeIconID holds the icon sent with IconStopChangeClone.
	/// </summary>
	private bool m_CloneDelayStop = false;
	private bool m_CloneChangeIcon = false;
	private int m_CloneChangeIconID = 0;
	
	/// <summary>
	/// Set when the clone falls on the last row. The spin end is then sent from the
	/// IconStopChangeClone handler, and IsSendEndMsg does not send it.
	/// </summary>
	private bool m_Clone5To4 = false;
	
	/// <summary>
	/// One-based number of the row over which RowInEnd spawns a clone; 0 means no clone is pending.
	/// </summary>
	private int m_CloneHide = 0;
	
	private AudioClip m_LockWildAudio;
	private AudioClip m_FreeSpinWildAudio;
	
	/// <summary>
	/// Makes the next grouped StopRowRun stop its row directly, with all arguments false, after a
	/// clone has finished.
	/// </summary>
	private bool m_AfterClone = false;
	
	/// <summary>
	/// Clone objects are removed m_CloneDelayTime (0.5 s) after the end branch of StopRollRow arms
	/// this flag.
	/// </summary>
	private bool m_CleanAllCloneObjDelay = false;
	private float m_CloneDelayGo = 0f;
	private float m_CloneDelayTime = 0.5f;
	
	
	/// <summary>
	/// Used when the result arrives while money is short but the rows keep running: StopSpinResult
	/// then runs after m_DelayStopTime seconds.
	/// </summary>
	private bool m_DelayStopSpinResult = false;
	private float m_DelayStopGo = 0;
	private float m_DelayStopTime = 1f;
	
	/// <summary>
	/// Short gap between StopRowRunCommon and the first row stop; the recount and the respin
	/// locking run in that step.
	/// </summary>
	private bool m_DelaySpinResult = false;
	private float m_DelaySpinGo = 0;
	private float m_DelaySpinTime = 0.01f;
	
	private AudioClip m_RespinAudio;
	
	/// <summary>
	/// Set by the SpinStop event. StopRollRow then stops the remaining rows with type 3 until its
	/// end branch clears the flag.
	/// </summary>
	bool m_IfSpinStop = false;
	
	
	public GameObject speedUpAnim_pre;//动画预制
	/// <summary>
	/// One entry per row, created in Start, so the index equals the row number.
	/// </summary>
	List<SpeedUpAnim_pre> ScatterspeedUpList = new List<SpeedUpAnim_pre>();//播放动画脚本List
	
	public GameObject FirstSpeedUpAnim_pre;//第一个ScatterBouns动画预制
	/// <summary>
	/// Each list holds three objects when its name is configured; CreateFirstFreeSpinAniObj picks
	/// one by level.
	/// </summary>
	List<firstSpeedUpAnim_pre> FirstSpeedUpAnimList = new List<firstSpeedUpAnim_pre>();//播放ScatterBouns
	List<firstSpeedUpAnim_pre> FirstSpeedUpAnimList2 = new List<firstSpeedUpAnim_pre>();//播放Scaater第二个
	List<firstSpeedUpAnim_pre> FirstSpeedUpAnimList3 = new List<firstSpeedUpAnim_pre>();//播放FreeSpin
	
	/// <summary>
	/// One-shot guards that initScatterBonusCount sets to true, so each level animation starts at
	/// most once per spin.
	/// </summary>
	bool m_ifFirstAnim = false;
	bool m_ifSecondAnim = false;
	bool m_ifThirdAnim = false;
	
	bool m_ifFirstAnim2 = false;
	bool m_ifSecondAnim2 = false;
	bool m_ifThirdAnim2 = false;
	
	/// <summary>
	/// Which scatter and bonus levels (1 to 3) have been reached this spin. They are checked in
	/// order, so one row stop advances at most one level of each kind.
	/// </summary>
	bool m_ScattarGet1 = false;
	bool m_ScattarGet2 = false;
	bool m_ScattarGet3 = false;
	
	bool m_BonusGet1 = false;
	bool m_BonusGet2 = false;
	bool m_BonusGet3 = false;
	/// <summary>
	/// RowPass marks rows locked by respin, which are not started. RowPassStart records which rows
	/// were skipped in the current spin, so that the stop sequence passes over them.
	/// </summary>
	List<bool> RowPass = new List<bool>();
	List<bool> RowPassStart = new List<bool>();
	
	/// <summary>
	/// Vertical spacing between icons, set per layout by initAllRow and used to place row strips.
	/// </summary>
	int m_RowPexW;
	
	/// <summary>
	/// Loads the clip once. If the resource pack has no RespinTrigger clip, the field stays null.
	/// </summary>
	void initRespinSound()
    {
        if (m_RespinAudio == null)
        {
            string missionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
            if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, "RespinTrigger") != null)
            {
                m_RespinAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, "RespinTrigger");
            }
        }
    }

    /// <summary>
    /// 播放Respin声音
    /// </summary>
    void PlayRespinSound()
    {
        // Plays only when the effect setting is not 0; every sound method here uses this same
        // gate.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_RespinAudio, false);
        }
    }
	
	/// <summary>
	/// The layout has to exist before Start runs, because Start reads RowCount to size RowPass and
	/// to create speed-up objects.
	/// </summary>
	void Awake()
    {
        safeUseDB();
        //初始化
        initAllRow();
    }

    void Start()
    {
        // Each event registered here is handled in HandleEventMsg.
        RegisterEventHandle(EM_GAMEEVENT.slotsResultOk, this);
        RegisterEventHandle(EM_GAMEEVENT.StartPlayIconAnim, this);
        RegisterEventHandle(EM_GAMEEVENT.EndPlayIconAnim, this);
        RegisterEventHandle(EM_GAMEEVENT.EndFreeSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.SpinEnd, this);
        RegisterEventHandle(EM_GAMEEVENT.IconStopChangeClone, this);
        RegisterEventHandle(EM_GAMEEVENT.StartClone, this);
        RegisterEventHandle(EM_GAMEEVENT.ChangeIconPic, this);
        RegisterEventHandle(EM_GAMEEVENT.ChangeIconPicAlpha, this);
        RegisterEventHandle(EM_GAMEEVENT.PropWildAnim, this);
        RegisterEventHandle(EM_GAMEEVENT.SpinStop, this);

        // The stop and loop clips are only loaded when either speed-up name is configured;
        // PlayBonusScatterEff and PlayNewSpeedEff use these clips.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty || m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpSoundName != string.Empty)
        {
            initSoundEff();

            initNewSpeedSoundEff();
        }

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_LockWildSound != string.Empty)
        {
            InitLockWildSoundEff();
        }
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreespinWildSound != string.Empty)
        {
            InitFreeSpinWildSoundEff();
        }

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Respin != string.Empty)
        {
            initRespinSound();
        }

        //FreeSpin
        for (int i = 0; i < RowCount; i++)
        {
            // One speed-up object per row keeps ScatterspeedUpList[row] aligned with the row
            // number; RowPass and RowPassStart each get one false entry per row.
            CreateFreeSpinAniObjFirst(i);

            RowPass.Add(false);
            RowPassStart.Add(false);
        }

        // Three objects per level type, indexed 0 to 2 by CreateFirstFreeSpinAniObj. During free
        // spins, type 2 is used in place of type 0.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstSpeedUpAnimName != string.Empty)
        {
            CreateFirstFreeSpinAniObjFirst(0);
            CreateFirstFreeSpinAniObjFirst(0);
            CreateFirstFreeSpinAniObjFirst(0);
        }

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstSpeedUpAnimName2 != string.Empty)
        {
            CreateFirstFreeSpinAniObjFirst(1);
            CreateFirstFreeSpinAniObjFirst(1);
            CreateFirstFreeSpinAniObjFirst(1);
        }

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName != string.Empty)
        {
            CreateFirstFreeSpinAniObjFirst(2);
            CreateFirstFreeSpinAniObjFirst(2);
            CreateFirstFreeSpinAniObjFirst(2);
        }

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.IfRespin)
        {
            //list
            Dictionary<int, List<int>> RespinAnim = new Dictionary<int, List<int>>();
            // For the first respin spin, a row counts as locked when every flat position in it
            // appears in any list of the mission's RespinAnim table.
            RespinAnim = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinAnim;
            List<int> temp = new List<int>();
            // The keys are not used; the listed positions of all keys are merged into temp.
            foreach (int speedSpc in RespinAnim.Keys)
            {
                foreach (int num in RespinAnim[speedSpc])
                {
                    temp.Add(num);
                }
            }
            for (int i = 0; i < RowPass.Count; i++)
            {
                if (!RowPass[i])
                {
                    //第一次
                    int Icon = m_ControlMgr.m_DBMgr.m_slotsDB.V_IconEachRow[i];
                    RowPass[i] = true;
                    // Row i covers V_IconEachRow[i] positions starting at V_AddIconEachRow[i]. For
                    // example, start 3 with count 3 checks positions 3, 4 and 5, and a single
                    // missing position leaves the row unlocked.
                    for (int j = m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconEachRow[i]; j < m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconEachRow[i] + Icon; j++)
                    {

                        if (!temp.Contains(j))
                        {

                            RowPass[i] = false;
                            break;
                        }
                    }
                }
            }
        }
    }

    
    //开始摇奖
    public void StartSpin()
    {
		// Icons hidden for animations are shown again first. While V_MoneyNotEnough is set, the
		// rows are not started here.
		ShowAllRowIcon();
		if (!m_ControlMgr.m_DBMgr.m_slotsDB.V_MoneyNotEnough)
        {
            StartRun();
		}
	}
	
	
	/// <summary>
	/// Parameters arrive as strings and are parsed with int.Parse where needed, so a non-numeric
	/// parameter throws for those events.
	/// </summary>
	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
		//老虎机 结果信息
		if (EventId == EM_GAMEEVENT.slotsResultOk)
        {
            // Three outcomes. If the result says money ran out, rows stop at once or the spin ends
            // at once. Otherwise the rows stop normally, or they keep running and StopSpinResult
            // follows after m_DelayStopTime.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NotEnoughMoney)
            {
                // If rows are running they stop immediately with type 0. Otherwise nothing is
                // running, so SpinEnd is sent at once after resetting the counter.
                if (!m_ControlMgr.m_DBMgr.m_slotsDB.V_MoneyNotEnough)
                {
                    m_IfSpinStop = false;
                    m_IsMoneyNotSpin = true;
                    
                    //停止所有行滚动
                    StopAllRowRun();
                }
                else
                {
                    m_IfSpinStop = false;
                    m_IsMoneyNotSpin = true;
                    m_RecvCount = 0;
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinEnd, "0", null);
                }
            }
            else if (!m_ControlMgr.m_DBMgr.m_slotsDB.V_MoneyNotEnough)
            {
                //停止旋转
                StopSpinResult();
            }
            else
            {
                //继续旋转
                StartRun();
                // StartRun only arms the start flag; the stop comes one second later through
                // Update.
                m_DelayStopSpinResult = true;
            }

		}
        else if (EventId == EM_GAMEEVENT.SpinStop)
        {
            // Must arrive after slotsResultOk is handled, because StopSpinResult clears this flag
            // again.
            m_IfSpinStop = true;
            StopBonusScatterEff();
        }
		else if(EventId == EM_GAMEEVENT.PropWildAnim)
		{
			//播放prop动画
			if (int.Parse(Parameter1) != 0)
			{
				// A first parameter of 0 means there is no prop animation. Otherwise Parameter1 is
				// the times index and Parameter2 the flat icon position.
				PropWildAnim(int.Parse(Parameter1), int.Parse(Parameter2));
			}
		}
		else if(EventId == EM_GAMEEVENT.StartPlayIconAnim)
        {
            // Parameter1 is a flat icon position, which GetRowBySlotsIconIndex maps to its row.
            HideIcon(int.Parse(Parameter1));
        }
		else if(EventId == EM_GAMEEVENT.EndPlayIconAnim)
        {
			ShowIcon();
		}
		else if(EventId == EM_GAMEEVENT.EndFreeSpin || EventId == EM_GAMEEVENT.SpinEnd)
        {
			//重置值
			if(m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty)
			{
				// Tallies are cleared for the next spin; the row speed-up objects are only stopped
				// when the animation name is set.
				CleanAllBounsScatterValue();
				
				F_DesSpeedUpAnim();
			}
			else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpSoundName != string.Empty)
			{
				CleanAllBounsScatterValue();
			}
			
		}
		else if(EventId == EM_GAMEEVENT.IconStopChangeClone)
        {
			// When the clone was on the last row, the spin ends here: the last row's change is
			// finalised, the counter is reset and SpinEnd is sent. Otherwise the next stop takes
			// the after-clone path of StopRowRun.
			m_CloneChangeIconID = int.Parse(Parameter1);
			
			if(m_Clone5To4)
			{
				RowStartEnd();
				StopCloneRun();
				m_RecvCount = 0;
				m_Clone5To4 = false;
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinEnd, "0", null);
			}
			else
            {
                m_AfterClone = true;
                m_CloneChangeIcon = true;
				RowStartEnd();
			}
		}
		else if(EventId == EM_GAMEEVENT.StartClone)
        {
			// Recounts bonus and scatter positions from the current result without touching the
			// level flags.
			initClone();			
		}
		else if(EventId == EM_GAMEEVENT.ChangeIconPic)
        {
			//改变图标
            ChangeIcon(int.Parse(Parameter1), int.Parse(Parameter2));
		}
		else if(EventId == EM_GAMEEVENT.ChangeIconPicAlpha)
        {
			ChangeIconAlpha(int.Parse(Parameter1), int.Parse(Parameter2));
		}

    }
	
	/// <summary>
	/// Both paths end in StopRowRunCommon, either directly or once the middle big icon has been
	/// shown when a receive list is present.
	/// </summary>
	void StopSpinResult()
    {
		m_IfSpinStop = false;
		m_IsMoneyNotSpin = false;

        //是否有MiddleBigIcon
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_MiddleBigIcon != string.Empty)
        {
            //有接收列表
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_MiddleBigIconListCount > 0)
            {
                // Passes this object and the name of MiddleBigIconShowEnd, which continues with
                // StopRowRunCommon.
                SlotsReward.F_PlayMiddleBigIcon(gameObject, "MiddleBigIconShowEnd");
            }
            else
            {
                StopRowRunCommon();
            }
        }
        else
        {
            StopRowRunCommon();
        }

    }
	
	/// <summary>
	/// Polls each pending timed step. Each block resets its own timer and flag before it acts, so a
	/// step fires once each time it is armed.
	/// </summary>
	void Update()
    {
        if (m_IfWait)
        {
            m_WaitGo += Time.deltaTime;
            if (m_WaitGo >= m_DelayTime)
            {
                m_WaitGo = 0;
                
                // Layout 4 starts rows 1, 2 and 3 in the same tick, which moves m_StartRow from 1
                // to 4.
                if(SlotType == 4 && m_StartRow == 1)
                {
                    //逻辑改为直接转动行图标
                    StartRollRow();
					m_StartRow++;
					StartRollRow();
					m_StartRow++;
					StartRollRow();
					m_StartRow++;
                }
                else
                {
                    //如果是Respin
                    if(m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum != -1)
                    {
                        // In respin, a locked row is not started and is flagged in RowPassStart so
                        // the stop sequence skips it; m_StartRow still advances.
                        if(RowPass[m_StartRow])
                        {
                            RowPassStart[m_StartRow] = true;

                            m_StartRow++;

                        }
                        else
                        {
                            RowPassStart[m_StartRow] = false;
                            
                            StartRollRow();
                        
                            m_StartRow++;
                        }
                    }
                    else
                    {
                        RowPassStart[m_StartRow] = false;
    
                        StartRollRow();

                        m_StartRow++;
                    }
                }

                // After the last row of RowLists the start sequence ends and the cursor returns to
                // 0.
                if (m_StartRow == RowLists.Length)
                {
                    m_IfWait = false;
                    m_StartRow = 0;
                }
            }
        }

        if (m_IfFirst)
        {
            m_FirstGo += Time.deltaTime;
            if (m_FirstGo >= m_DelayTime)
            {
				m_FirstGo = 0;

                m_IfFirst = false;
                
                // Sent with "1", unlike the "0" that each end of a spin in this class sends.
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinEnd, "1", null);
            }
        }
		
		if(m_CleanAllCloneObjDelay)
        {
			m_CloneDelayGo += Time.deltaTime;
			if(m_CloneDelayGo > m_CloneDelayTime)
            {
				m_CloneDelayGo = 0;
				m_CleanAllCloneObjDelay = false;
				CleanAllCloneObj();
			}
		}
		
		if(m_DelayStopSpinResult)
        {
			m_DelayStopGo += Time.deltaTime;
			if(m_DelayStopGo > m_DelayStopTime)
            {
				m_DelayStopGo = 0;
				m_DelayStopSpinResult = false;
				StopSpinResult();
			}
		}

        if(m_DelaySpinResult)
        {
            m_DelaySpinGo += Time.deltaTime;
            if(m_DelaySpinGo > m_DelaySpinTime)
            {
                m_DelaySpinGo = 0;
                m_DelaySpinResult = false;

                //重置bonous和scaater参数
                if(m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty
                    || m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpSoundName != string.Empty)
                {
                    // Tallies are rebuilt from the result before the first row stops, because
                    // StopRollRow consumes them row by row.
                    initScatterBonusCount();
                }
                //Respin消除图标动画
                if(m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum != -1)
                {
                    // Respin round 2 clears all locks. Each unlocked row then becomes locked if
                    // every icon in it equals the icon at position 0 or equals 11. Rows locked
                    // earlier stay locked until that reset.
                    if(m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum == 2)
                    {
                        for (int i = 0; i < RowPass.Count; i++)
                        {
                            RowPass[i] = false;
                            RowPassStart[i] = false;
                        }
                    }
                    int Icon_RespinNum = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(0);
                    for (int i = 0; i < RowPass.Count; i++)
                    {
                        if (!RowPass[i])
                        {
                            //第一次
                            int Icon = m_ControlMgr.m_DBMgr.m_slotsDB.V_IconEachRow[i];
                            RowPass[i] = true;
                            for (int j = m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconEachRow[i]; j < m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconEachRow[i] + Icon; j++)
                            {
                                // For example, if position 0 holds 4 and the row holds 4, 11 and
                                // 4, the row locks; a 6 anywhere in the row keeps it unlocked.
                                if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(j) != Icon_RespinNum && m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(j) != 11)
                                {
                                    RowPass[i] = false;
                                    break;
                                }
                            }
                        }
                    }
                }
                
                // m_StartRow is 0 here. If row 0 was skipped, it is counted as stopped and
                // RowStartEnd moves on; otherwise stopping begins with row 0.
                if(RowPassStart[m_StartRow])
                {
                    m_StopRowNum++;
                    RowStartEnd();
                }
                else
                    StopRollRow();
            }
        }

        // Update polls this timer, and reaching it also runs IsSendEndMsg.
        if (m_IsSendEndMsg)
        {
            m_SendEndMsgGo += Time.deltaTime;
            if (m_SendEndMsgGo > m_SendEndMsgTime)
            {
                m_SendEndMsgGo = 0;
                m_IsSendEndMsg = false;
                
                IsSendEndMsg();
            }
        }


    }
	
	/// <summary>
	/// Stops the speed-up loop sound. When the clone is on the last row, sending SpinEnd is left to
	/// the IconStopChangeClone handler.
	/// </summary>
	void IsSendEndMsg()
    {
        //播完DelayAmaintion后关闭触发SpinEnd
		StopBonusScatterEff();

		if (!m_Clone5To4)
        {
			m_RecvCount = 0;
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinEnd, "0", null);
		}
	}
	
	/// <summary>
	/// Continues the stop path after the middle big icon has been shown.
	/// </summary>
	void MiddleBigIconShowEnd()
    {
		StopRowRunCommon();
	}
	
	/// <summary>
	/// Walks the result in flat order, row by row, and fills the per-row counts and the position
	/// lists. Values 12 and 17 go to the bonus tallies and 13 to the scatter tallies, and 9 also
	/// counts as a scatter when V_TurntableType is set. The method also rearms the level flags and
	/// the one-shot animation guards for the new spin.
	/// </summary>
	void initScatterBonusCount()
	{
		m_ScattarGet1 = false;
		m_ScattarGet2 = false;
		m_ScattarGet3 = false;
		
		m_BonusGet1 = false;
		m_BonusGet2 = false;
		m_BonusGet3 = false;
		
		m_ifStartBounsScatterEvent	= false;
		m_ifStartBounsEvent = false;
		
		m_bonusList.Clear();
		m_scatterList.Clear();
		m_scatterPos.Clear();
		m_bonusPos.Clear();
		
		m_ifFirstAnim = true;
		m_ifSecondAnim = true;
		m_ifThirdAnim = true;
		
		m_ifFirstAnim2 = true;
		m_ifSecondAnim2 = true;
		m_ifThirdAnim2 = true;	
		
		// For example, in layout 3 (3, 4, 5, 4, 3) row 2 covers flat positions 7 to 11.
		int index = 0;
		for(int i = 0; i < EachRow.Count; i++)
		{
			m_bonusList.Add(0);
			m_scatterList.Add(0);
			for(int j = 0; j < EachRow[i]; j++)
			{
				if(m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(index) == 12)
				{
					m_bonusList[i]++;
					m_bonusPos.Add(index);
				}
				else if(m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(index) == 17)
				{
					m_bonusList[i]++;
					m_bonusPos.Add(index);
				}
                
                // The turntable variant is the only case in which value 9 is counted.
                if(m_ControlMgr.m_DBMgr.m_slotsDB.V_TurntableType != string.Empty)
                {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(index) == 9)
                    {
                        m_scatterList[i]++;
                        m_scatterPos.Add(index);
                    }
                    else if(m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(index) == 13)
                    {
                        m_scatterList[i]++;
                        m_scatterPos.Add(index);
                    }
                }
                else
                {
                    if(m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(index) == 13)
                    {
                        m_scatterList[i]++;
                        m_scatterPos.Add(index);
                    }
                }
				
				index++;
			}
		}
	}
	
	/// <summary>
	/// Same walk as initScatterBonusCount, but 9 never counts as a scatter, and the level flags and
	/// guards are left as they are.
	/// </summary>
	void initClone()
	{
		//重置bonous和scaater参数
		m_bonusList.Clear();
		m_scatterList.Clear();
		m_scatterPos.Clear();
		m_bonusPos.Clear();		
		
		int index = 0;
		for(int i = 0; i < EachRow.Count; i++)
		{
			m_bonusList.Add(0);
			m_scatterList.Add(0);
			for(int j = 0; j < EachRow[i]; j++)
			{
				if(m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(index) == 12)
				{
					m_bonusList[i]++;
					m_bonusPos.Add(index);
				}
				else if(m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(index) == 17)
				{
					m_bonusList[i]++;
					m_bonusPos.Add(index);
				}
				else if(m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(index) == 13)
				{
					m_scatterList[i]++;
					m_scatterPos.Add(index);
				}
				
				index++;
			}
		}
	}
	
	/// <summary>
	/// Clears counts and running totals but not the position lists or level flags;
	/// initScatterBonusCount resets those before the next stop sequence.
	/// </summary>
	void CleanAllBounsScatterValue()
	{
		m_ifStartBounsScatterEvent = false;
		m_ifStartBounsEvent = false;
		m_bonusList.Clear();
		m_scatterList.Clear();
		m_bounsGOing = 0;
		m_scatterGOing = 0;
		m_scatterNumGOing = 0;
	}
		
    
    //初始化行对象
    void initAllRow()
    {

        // SlotType must be 0 to 4. Any other value leaves EachRow empty, and the row-creation loop
        // below then indexes past it.
        switch (SlotType)
        {
			//5行3列
            case 0:
                {
                    RowCount = 5;
					IconInRowCount = 3;
					
					// Spacing shrinks as the icons per row grow: 184 for 3, 138 for 4 and 110 for
					// 5. Layout 3 uses 110 for all its rows.
					m_RowPexW = 184;
					
					EachRow.Clear();
					EachRow.Add(3);
					EachRow.Add(3);
					EachRow.Add(3);
					EachRow.Add(3);
					EachRow.Add(3);
                }
                break;
			//5行4列
            case 1:
                {
                    RowCount = 5;
					IconInRowCount = 4;
					m_RowPexW = 138;
					
					EachRow.Clear();
					EachRow.Add(4);
					EachRow.Add(4);
					EachRow.Add(4);
					EachRow.Add(4);
					EachRow.Add(4);
                }
                break;
			//5行5列
			case 2:
                {
                    RowCount = 5;
					IconInRowCount = 5;
					m_RowPexW = 110;
					
					EachRow.Clear();
					EachRow.Add(5);
					EachRow.Add(5);
					EachRow.Add(5);
					EachRow.Add(5);
					EachRow.Add(5);
                }
                break;
			//5行3-4-5-4-3列
			case 3:
                {
                    RowCount = 5;
					// IconInRowCount is 5 here even though rows hold 3 to 5 icons, and the scatter
					// level 2 test in StopRollRow uses this value.
					IconInRowCount = 5;
					m_RowPexW = 110;
					
					EachRow.Clear();
					EachRow.Add(3);
					EachRow.Add(4);
					EachRow.Add(5);
					EachRow.Add(4);
					EachRow.Add(3);
                }
                break;
			//5行3列
			case 4:
                {
                    RowCount = 5;
					IconInRowCount = 3;
					m_RowPexW = 184;
					
					EachRow.Clear();
					EachRow.Add(3);
					EachRow.Add(3);
					EachRow.Add(3);
					EachRow.Add(3);
					EachRow.Add(3);
                }
                break;
            default:
                break;
        }

        //初始化Iconshow
        m_ControlMgr.m_DBMgr.m_RewardConfig.F_InitIconPos(SlotType);

        // Each row gets its first strip in the resting position, with isFirst set to true.
        for (int i = 0; i < RowCount; i++)
        {
            CreateRowImg(RowLists[i], i, true);
        }

        // Arms the one-off SpinEnd that Update sends 0.1 seconds later.
        m_IfFirst = true;

    }

    //生成行图标
    void CreateRowImg(Transform PanelObj, int rowNum, bool isFirst = false)
    {
        // Resting strips are centred at -spacing*(n-1)/2, so 3 icons at 184 give -184. Other
        // strips start above at spacing*(3n+1)/2, for example 184*5 = 920 for 3 icons or 110*8 =
        // 880 for 5.
        float YPos = 0;
		if(!isFirst)
            YPos = m_RowPexW * ((3 * EachRow[rowNum] + 1) / 2.0f);
		else
			YPos = -m_RowPexW * ((EachRow[rowNum] - 1) / 2.0f);

        GameObject RowImgObj = (GameObject)Instantiate(RowImgPreObj);
        RowImgObj.name = "rowImg_" + rowNum;
        RowImgObj.transform.parent = PanelObj;
        RowImgObj.transform.localPosition = new Vector3(0, YPos, -1);
        RowImgObj.transform.localScale = new Vector3(1, 1, 1);

        Slots_RowPre RowImgScr = RowImgObj.GetComponent<Slots_RowPre>();
        if (RowImgScr != null)
        {
            // recvObj is set to this object so the strip has a reference back to the board.
            RowImgScr.recvObj = gameObject;
            RowImgScr.F_InitImg(rowNum, isFirst, SlotType, YPos);
        }
        else
        {
            Debug.LogError("创建单行图标元素时无法找到指定脚本！");
        }
		
		
    }
    
    //开始游戏 开始转动图标
    void StartRun()
    {
        // Only arms the paced start; the rows begin moving in later Update ticks.
        m_IfWait = true;
    }

    /// <summary>
    /// Starts the row at the start cursor; the caller advances m_StartRow.
    /// </summary>
    void StartRollRow()
    {
        RunRowImg(RowLists[m_StartRow]);
    }

    //开始转动图标行
    void RunRowImg(Transform PanelObj)
    {
        // Each strip under the panel runs out. The argument is true only during free spins when
        // V_NoviceTips is 1.
        Slots_RowPre[] RowImgScr = PanelObj.GetComponentsInChildren<Slots_RowPre>();
        for (int i = 0; i < RowImgScr.Length; i++)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0 && m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1)
            {
                RowImgScr[i].F_RunOut(true);
            }
            else
            {
                RowImgScr[i].F_RunOut(false);
            }
        }

    }
	
	/// <summary>
	/// Places a clone over the given row with the icon from V_ChangeIcon[index]. The last row's
	/// clone gets -184 and the row before it; any other row's clone gets +184 and the row after it.
	/// 184 matches the spacing of the 3-icon layouts.
	/// </summary>
	void CreateClone(int index)
	{
		GameObject ChangeObj = (GameObject)Instantiate(SlotClone);
        ChangeObj.name = "Clone_" + index;
        ChangeObj.transform.parent = transform;
        ChangeObj.transform.localScale = new Vector3(1, 1, 1);
		
		if(index == (RowCount - 1))
		{
			ChangeObj.transform.localPosition = RowLists[index].localPosition;
			
			Slots_Clone CloneScr = ChangeObj.GetComponent<Slots_Clone>();
			if (CloneScr != null)
			{
				CloneScr.F_Init(-184f, m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeIcon[index].ToString(), index - 1);
				m_CloneScr.Add(CloneScr);
			}
		}
		else
        {
			ChangeObj.transform.localPosition = RowLists[index].localPosition;
			
			Slots_Clone CloneScr = ChangeObj.GetComponent<Slots_Clone>();
			if (CloneScr != null)
			{
				CloneScr.F_Init(184f, m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeIcon[index].ToString(), index + 1);
				m_CloneScr.Add(CloneScr);
			}
		}
	}
	
	/// <summary>
	/// Destroys the clone objects and empties the list, so the next spin starts with none.
	/// </summary>
	void CleanAllCloneObj()
	{
		foreach(Slots_Clone scr in m_CloneScr)
		{
			Destroy(scr.gameObject);
		}
		
		m_CloneScr.Clear();
	}

    //停止转动图标
    void StopRollRow()
    {
        // Stops row m_RecvCount, the next row in order, or, once m_RecvCount reaches RowCount,
        // runs the end-of-spin work. Before stopping row n it tallies row n-1, which has just
        // stopped, and uses the running totals to decide speed-up levels, sounds and animations.
        if (m_RecvCount < RowCount)
        {
			// After SpinStop, rows stop with type 3 and skip all speed-up checks.
			if(m_IfSpinStop)
            {
				StopRowRun(RowLists[m_RecvCount], 3, false);
			}
            else
            {
				// A clone on this row delays its stop and schedules the clone for RowInEnd. On the
				// last row, sending the spin end moves to the IconStopChangeClone handler.
				if(m_ControlMgr.m_DBMgr.m_slotsDB.V_Clone != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeIcon.ContainsKey(m_RecvCount))
                {
					m_CloneDelayStop = true;
					if(m_RecvCount == RowCount - 1)
                    {
						m_Clone5To4 = true;
					}
					
					//RowInEnd前生成新的图标
					m_CloneHide = m_RecvCount + 1;
				}
				
				//播放新的动画5列开始播放前一列是否有scatter将那一列的3个停止
				if(m_RecvCount > 3 && m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpSoundName != string.Empty && m_scatterGOing == 2)
				{
					// From the fifth row onward, when the sound variant is configured and exactly
					// two rows have held scatters, the row speed-up objects are stopped.
					F_DesSpeedUpAnim();
				}
				
				// Row 0 has no earlier row to tally, so it always stops with type 1.
				if(m_RecvCount > 0)
				{
					if(m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty || m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpSoundName != string.Empty)
                    {
						//统计Onus and scatter数量
						EveryRowBonusScatterCount(m_RecvCount - 1);
						
						//bonous 没出现
						if(!m_BonusGet1)
						{
							// Bonus levels: level 1 needs one bonus row before the fourth row
							// stops, level 2 needs two before the fifth, and level 3 needs three.
							// Level 2 starts the bonus speed-up event and level 3 ends it.
							if(m_bounsGOing == 1 && m_RecvCount < 4)
							{
								m_BonusGet1 = true;
								
								if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstSpeedUpAnimName2 != string.Empty && m_ifFirstAnim2)
	                            {
									m_ifFirstAnim2 = false;
									// Starts an animation at the first bonus position, using the
									// type 1 objects.
									CreateFirstFreeSpinAniObj(0, m_bonusPos[0], 1);
								}

                                StopRowRunSound(RowLists[m_RecvCount - 1], 1);
                            }
						}
						else if(!m_BonusGet2)
						{
							if(m_bounsGOing == 2 && m_RecvCount < 5)
							{
								m_BonusGet2 = true;
							
								//播放FreeSpin Place bonus 2
								if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstSpeedUpAnimName2 != string.Empty && m_ifSecondAnim2)
	                            {
									m_ifSecondAnim2 = false;
									CreateFirstFreeSpinAniObj(1, m_bonusPos[1], 1);
								}

								StopRowRunSound(RowLists[m_RecvCount - 1], 1);
	                            
								//播放m_RecvCount行之前的所有layer动画
								StartAllBeforeBounsAnim(m_RecvCount - 1);

								m_ifStartBounsScatterEvent = true;
								m_ifStartBounsEvent = true;
							}
						}
                        else if (!m_BonusGet3)
                        {
                            if (m_bounsGOing == 3)
                            {
                                if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstSpeedUpAnimName2 != string.Empty && m_ifThirdAnim2)
	                            {
									m_ifThirdAnim2 = false;
								}
								m_BonusGet3 = true;
								StopRowRunSound(RowLists[m_RecvCount - 1], 1);
	                            
								//播放Place bonus 2 结束的动画
								EndBeforeBounsAnim(m_RecvCount - 1);
								
								m_ifStartBounsScatterEvent = false;
								m_ifStartBounsEvent = false;
							}
						}
						
						//scatter 没出现
						if(!m_ScattarGet1)
						{
							// Scatter levels follow the same pattern. In sum mode, level 1 needs
							// any scatter, level 2 needs the sum plus IconInRowCount to reach
							// V_SpeedScattarNum, and level 3 needs the sum alone to reach it. For
							// example, with threshold 5 and 3 icons per row, level 2 is reached
							// once 2 scatters are counted.
							if(m_scatterGOing == 1 || (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedScattarNum != "0" && m_scatterNumGOing > 0))
							{
                                
                                // With the sound variant and no event running, rows after the
                                // second stop plainly and the method returns early, which also
                                // skips the respin branch below.
                                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpSoundName != string.Empty)
                                {
                                    if (m_RecvCount > 1)
                                    {
                                        if (!m_ifStartBounsScatterEvent)
                                        {
                                            StopRowRun(RowLists[m_RecvCount], 1, false);
                                            return;
                                        }
                                    }
                                }
                                
                                if (m_RecvCount < 4)
                                {
                                        // Level 1 is only taken while fewer than four rows have
                                        // stopped; later it stays pending.
                                        m_ScattarGet1 = true;

                                        //播放runingout一层
                                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstSpeedUpAnimName != string.Empty && m_ifFirstAnim)
                                        {
                                            m_ifFirstAnim = false;
                                            CreateFirstFreeSpinAniObj(0, m_scatterPos[0]);
                                        }

                                        //播放音效
                                        StopRowRunSound(RowLists[m_RecvCount - 1]);
                                    
                                }
							}
						}
						else if(!m_ScattarGet2)
						{
							if(m_scatterGOing == 2 || (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedScattarNum != "0" && (m_scatterNumGOing + IconInRowCount) >= int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedScattarNum)))
							{
                                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpSoundName != string.Empty)
                                {
                                    if (m_RecvCount > 2)
                                    {
                                        if (!m_ifStartBounsScatterEvent)
                                        {
                                            StopRowRun(RowLists[m_RecvCount], 1, false);
                                            return;
                                        }
                                    }
                                }
								
								if(m_RecvCount < 5)
                                {
                                    //不是FreeSpin 的reTrigger为直接播放
                                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinRetrigger != string.Empty)
                                    {
                                        // With retrigger configured, if V_NewFreeSpin is above 0
                                        // and not above V_FreeSpinNum, level 2 is not entered and
                                        // the row stops plainly. For example, 3 new spins out of
                                        // 10 skips it; 0 new spins sets the event flag.
                                        int temp_NewFreeSpin = m_ControlMgr.m_DBMgr.m_slotsDB.V_NewFreeSpin;
                                        int temp_FreeSpinNum = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum;
                                        if (temp_NewFreeSpin > 0 && temp_FreeSpinNum - temp_NewFreeSpin >= 0)
                                        {
                                            StopRowRun(RowLists[m_RecvCount], 1, false);
                                            return;
                                        }
                                        else
                                            m_ifStartBounsScatterEvent = true;
                                    }
                                    else
                                        m_ifStartBounsScatterEvent = true;

									// Reaching level 2 sets the event flag, which is passed to
									// every following row until level 3 or the sound variant
									// clears it.
									m_ScattarGet2 = true;

									//播放scatter动画 runningout第二层
									if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstSpeedUpAnimName != string.Empty && m_ifSecondAnim)
		                            {
										m_ifSecondAnim = false;
										// Starts an animation at the second scatter position.
										CreateFirstFreeSpinAniObj(1, m_scatterPos[1]);
									}
			
									//播放音效
									StopRowRunSound(RowLists[m_RecvCount - 1]);
		                            
									//播放前面的动画
									StartAllBeforeScatterAnim(m_RecvCount - 1);
								}
							}
						}
						else if(!m_ScattarGet3)
						{
							// Level 3 ends the scatter event and starts the level 3 animation for
							// the row just stopped.
							if(m_scatterGOing == 3 || (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedScattarNum != "0" && m_scatterNumGOing >= int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedScattarNum)))
							{
								//播放scatter动画 runningout第三层
	                            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstSpeedUpAnimName != string.Empty && m_ifThirdAnim)
	                            {
	                                m_ifThirdAnim = false;
	                            }

								m_ScattarGet3 = true;

								//播放音效
                                StopRowRunSound(RowLists[m_RecvCount - 1]);
	                            
								//播放前面动画结束
								EndBeforeScatterAnim(m_RecvCount - 1);
								
								m_ifStartBounsScatterEvent = false;
							}

                            // With the sound variant, unless a bonus event is running, the scatter
                            // event ends and the row stops plainly. This check runs on every stop
                            // while level 3 is still pending.
                            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpSoundName != string.Empty)
                            {
								//已经开始了3个计数则直接停掉不再播放sound
                                if (!m_ifStartBounsEvent)
                                {
                                    m_ifStartBounsScatterEvent = false;
                                    StopRowRun(RowLists[m_RecvCount], 1, false);
                                    return;
                                }
                            }
						}
					}
					
					//Respin 点亮图标动画
					if(m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum != -1)
					{
						// The trigger sound plays once per first respin round, on the stop of row
						// 1.
						if(m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum == 2 && m_RecvCount == 1)
						{
							PlayRespinSound();
						}
						// During respin, each row after the first stops with type 2 and starts its
						// row speed-up animation.
						StopRowRun(RowLists[m_RecvCount] , 2);
		                CreateFreeSpinAniObj(m_RecvCount, true);
					}
					else
	                {
		                // Normal stop, which hands the current event flag to the row.
		                StopRowRun(RowLists[m_RecvCount], 1);
					}
				}
				else
				{
					StopRowRun(RowLists[m_RecvCount], 1);
				}
			}
            
        }
        else
        {
            //关闭老虎机跟图标动画等
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Clone != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeIcon.Count > 0)
            {
                // When clones were used this spin: their removal is scheduled, hidden icons are
                // shown, and after SpinStop the last row's change icon is sent again as
                // IconStopChangeClone.
                m_CloneHide = 0;
                m_CleanAllCloneObjDelay = true;
                ShowIcon();

                if (m_IfSpinStop && m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeIcon.ContainsKey(4))
                {
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.IconStopChangeClone, m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeIcon[4].ToString(), null);
                }
            }

			// After SpinStop the flag is simply cleared. Otherwise the last row is tallied, and
			// scatter or bonus level 3 can still be reached here.
			if(m_IfSpinStop)
            {
                m_IfSpinStop = false;
			}
            else
            {
                //最后一行关闭，如果有scatter或bouns则播放动效
                if(m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != string.Empty
                    || m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpSoundName != string.Empty)
                {
                    //统计Onus and scatter数量
                    EveryRowBonusScatterCount(m_RecvCount - 1);

                    // The same level 3 rule as in the row loop, applied to the last row.
                    if(!m_ScattarGet3)
                    {
                        if (m_scatterGOing == 3 || (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedScattarNum != "0" && m_scatterNumGOing >= int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedScattarNum)))
                        {

                            //播放scatter动画 runningout第三层
                            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstSpeedUpAnimName != string.Empty && m_ifThirdAnim)
                            {
                                m_ifThirdAnim = false;
                            }

                            //防止爆音播放出界了
                            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpSoundName != string.Empty && m_RecvCount > 3)
                            { 
                                Debug.Log("m_RecvCount:" + m_RecvCount);
                                StopRowRun(RowLists[m_RecvCount], 1, false);

                                return; 
                            }

                            m_ScattarGet3 = true;

                            //播放音效
                            StopRowRunSound(RowLists[m_RecvCount - 1]);

                            //播放前面动画结束
                            EndBeforeScatterAnim(m_RecvCount - 1);

                            m_ifStartBounsScatterEvent = false;
                        }
                    }
                    
                    
                    
                    //bonous动画到3时关闭
                    if(!m_BonusGet3)
                    {
                        // Bonus level 3 reached on the last row ends the bonus animation and the
                        // event flag.
                        if(m_bounsGOing == 3)
                        {
                            if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstSpeedUpAnimName2 != string.Empty && m_ifThirdAnim2)
                            {
								m_ifThirdAnim2 = false;
							}
                            
							m_BonusGet3 = true;

                            StopRowRunSound(RowLists[m_RecvCount - 1], 1);

                            //播放Place bonus 2 结束的动画
                            EndBeforeBounsAnim(m_RecvCount - 1);

                            m_ifStartBounsScatterEvent = false;
                        }
                    }
                }
            }
        }
    }

    //统计bouns and scatter个数
    void EveryRowBonusScatterCount(int index)
    {
        // Adds row index to the running totals; an index beyond the lists is ignored. While
        // V_NoBonusSpeed is set, bonuses never count, so bonus levels stay unreached. Scatters go
        // to the sum when V_SpeedScattarNum is not "0", and to the row count otherwise.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NoBonusSpeed != string.Empty)
        { 
            //不开启bonus简素
        }
        else
        {
            if (index < m_bonusList.Count)
            {
                if (m_bonusList[index] > 0)
                {
                    m_bounsGOing++;
                }
            }
        }

        if(index < m_scatterList.Count)
        {
			if(m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedScattarNum != "0")
			{
				m_scatterNumGOing += m_scatterList[index];
			}
			else
			{
				if(m_scatterList[index] > 0)
                {
					m_scatterGOing++;
				}
			}
        }
        
    }
	
	//停止 Clone
	void StopCloneRun()
    {
		// Finalises the icon change on the last row with the id received with IconStopChangeClone.
		Slots_RowPre[] rowPreScr = RowLists[RowCount-1].GetComponentsInChildren<Slots_RowPre>();
        for (int i = 0; i < rowPreScr.Length; i++)
        {
            rowPreScr[i].F_RealEndChangeIcon(m_CloneChangeIconID);
		}
	}

    //停止行滚动
    void StopRowRun(Transform PanelObj, int Type, bool ifDelay = false)
    {
        // Types 0 and 3 stop each strip of the panel with fixed arguments. Any other type takes
        // the grouped path, where pending clone flags are consumed by the first strip only,
        // because each flag is cleared inside the loop.
        Slots_RowPre[] rowPreScr = PanelObj.GetComponentsInChildren<Slots_RowPre>();
        //单独行停止
        if (Type == 0)
        {
            for (int i = 0; i < rowPreScr.Length; i++)
            {
                rowPreScr[i].F_RecvEnd(false, false, false, false);
            }
        }
		//单独行停止 无动画
        else if (Type == 3)
        {
            for (int i = 0; i < rowPreScr.Length; i++)
            {
                rowPreScr[i].F_RecvEnd(false, true, false, false);
            }
        }
        //全体行停止
        else
        {
            for (int i = 0; i < rowPreScr.Length; i++)
            {
				if(m_CloneDelayStop)
                {
					m_CloneDelayStop = false;
					rowPreScr[i].F_RecvEndDelay();
				}
				
				if(m_CloneChangeIcon)
                {
					m_CloneChangeIcon = false;
					rowPreScr[i].F_EndChangeIcon(m_CloneChangeIconID);
				}
				
				// After a clone the row stops with all arguments false, type 2 passes true first,
				// and otherwise the current event flag is passed.
				if(m_AfterClone)
                {
					//clone之后直接停
					m_AfterClone = false;
					rowPreScr[i].F_RecvEnd(false, false, false, false);
				}
                else if (Type == 2)    //reSpin不做任何判断
                    rowPreScr[i].F_RecvEnd(true, false, false, false);
                else
                {
                    if (ifDelay)
                    {
                        rowPreScr[i].F_RecvEnd(m_ifStartBounsScatterEvent, false, true, true);
                    }
                    else
                    {
                        rowPreScr[i].F_RecvEnd(m_ifStartBounsScatterEvent, false, false, true);
                    }
                }
            }
        }
    }

    //播放音效
    void StopRowRunSound(Transform PanelObj, int type = 0)
    {
        // Passes the type to each strip: callers pass 0 for scatter levels and 1 for bonus levels.
        Slots_RowPre[] rowPreScr = PanelObj.GetComponentsInChildren<Slots_RowPre>();
        for (int i = 0; i < rowPreScr.Length; i++)
        {
            rowPreScr[i].F_ChangeSpeedSound(type);
        }
    }

    //行级关闭
    void RowLevelOutEnd(int rowNum)
    {

        // Adds a fresh strip for rowNum above the panel, with isFirst set to false.
        CreateRowImg(RowLists[rowNum], rowNum, false);

    }

    //播放FreeSpin 的前面动效
    void StartAllBeforeBounsAnim(int index)
    { 
        // Rows 0 to index that hold bonuses start their speed-up animation; zeroing the count
        // keeps a row from starting a second time.
        for(int i = 0; i <= index; i++)
        {
            if(m_bonusList[i] > 0)
            {
                m_bonusList[i] = 0;
                CreateFreeSpinAniObj(i);
            }
        }
    }

    //播放FreeSpin 的前面动效 scatter
    void StartAllBeforeScatterAnim(int index)
    {
        // Skipped during a free-spin retrigger, using the same test as StopRollRow; otherwise rows
        // 0 to index that hold scatters start their animation once.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinRetrigger != string.Empty)
        {
            int temp_NewFreeSpin = m_ControlMgr.m_DBMgr.m_slotsDB.V_NewFreeSpin;
            int temp_FreeSpinNum = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum;
            if (temp_NewFreeSpin > 0 && temp_FreeSpinNum - temp_NewFreeSpin >= 0)
            {
                return;
            }
        }
        
        for (int i = 0; i <= index; i++)
        {
            if (m_scatterList[i] > 0)
            {
                m_scatterList[i] = 0;
                CreateFreeSpinAniObj(i, true);
            }
        }
    }

    //播放FreeSpin 的本层动效
    void StartBeforeBounsScatterAnim(int index)
    {
        // Does the same for a single row, bonus first; the retrigger test only blocks the scatter
        // part.
        if (m_bonusList[index] > 0)
        {
            m_bonusList[index] = 0;
            CreateFreeSpinAniObj(index);
        }
        
        if (m_scatterList[index] > 0)
        {
            //不是FreeSpin 的reTrigger为直接播放
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinRetrigger != string.Empty)
            {
                int temp_NewFreeSpin = m_ControlMgr.m_DBMgr.m_slotsDB.V_NewFreeSpin;
                int temp_FreeSpinNum = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum;
                if (temp_NewFreeSpin > 0 && temp_FreeSpinNum - temp_NewFreeSpin >= 0)
                {
                    return;
                }
            }

            m_scatterList[index] = 0;
            CreateFreeSpinAniObj(index, true);
        }
    }

    //播放FreeSpin 的前面动效结束动画
    void EndBeforeBounsAnim(int index)
    {
        // Starts the animation of the row that reached level 3; the count is not zeroed here.
        if (m_bonusList[index] > 0)
        {
            CreateFreeSpinAniObj(index);
        }
    }

    //播放FreeSpin 的前面动效结束动画
    void EndBeforeScatterAnim(int index)
    {
        //不是FreeSpin 的reTrigger为直接播放
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinRetrigger != string.Empty)
        {
            // Same retrigger test as above; if it passes, the row's scatter animation starts and
            // its count is zeroed.
            int temp_NewFreeSpin = m_ControlMgr.m_DBMgr.m_slotsDB.V_NewFreeSpin;
            int temp_FreeSpinNum = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum;
            if (temp_NewFreeSpin > 0 && temp_FreeSpinNum - temp_NewFreeSpin >= 0)
            {
                return;
            }
        }
        
        if (m_scatterList[index] > 0)
        {
            m_scatterList[index] = 0;
            CreateFreeSpinAniObj(index, true);
        }
    }

    //清除FreeSpin的动画Obj
    public void F_DesSpeedUpAnim()
    {
        // Stops each row speed-up object; the objects stay in the list for later spins.
        CleanAllSpeedUpObj();
    }

    //播放 SpeedupAnim_pre
    void CreateFreeSpinAniObj(int rowNum, bool ifScatter = false)
    {
        // Starts the speed-up object of the given row; rowNum must be below RowCount.
        ScatterspeedUpList[rowNum].F_StartAnim();
    }
    
    /// <summary>
    /// 生成所有的SpeedUp
    /// </summary>
    void CreateFreeSpinAniObjFirst(int rowNum)
    {
        // The component is added even when it is missing, so list positions stay aligned with row
        // numbers.
        GameObject speedUpObj = (GameObject)Instantiate(speedUpAnim_pre);
        speedUpObj.name = "speedUp" + rowNum;
        speedUpObj.transform.parent = this.transform;
        speedUpObj.transform.localPosition = new Vector3(0, 0, 0);
        speedUpObj.transform.localScale = new Vector3(1, 1, 1);

        SpeedUpAnim_pre speedUpObj_pre = speedUpObj.GetComponent<SpeedUpAnim_pre>();
        if (speedUpObj_pre != null)
        {
            speedUpObj_pre.F_Init(rowNum);
        }
        else
        {
            Debug.LogError("没有找到FreeSpinAni动画");
        }

        ScatterspeedUpList.Add(speedUpObj_pre);
    }

    //initFirstSpeedupAnimObj
    void CreateFirstFreeSpinAniObjFirst(int type = 0)
    {
        // Level objects sit at z -10 under this object, and type picks their list: 0, 1, or any
        // other value for the free-spin list.
        GameObject speedUpObj = (GameObject)Instantiate(FirstSpeedUpAnim_pre);
        speedUpObj.name = "speedUp";
        speedUpObj.transform.parent = this.transform;
        speedUpObj.transform.localPosition = new Vector3(0, 0, -10);
        speedUpObj.transform.localScale = new Vector3(1, 1, 1);

        firstSpeedUpAnim_pre speedUpObj_pre = speedUpObj.GetComponent<firstSpeedUpAnim_pre>();
        if (speedUpObj_pre != null)
        {
            speedUpObj_pre.F_Init(type);
        }
        else
        {
            Debug.LogError("没有找到FreeSpinAni动画");
        }
        if(type == 0)
            FirstSpeedUpAnimList.Add(speedUpObj_pre);
        else if(type == 1)
            FirstSpeedUpAnimList2.Add(speedUpObj_pre);
        else
            FirstSpeedUpAnimList3.Add(speedUpObj_pre);
    }

    //CreateFirstFreeSpinAniObj
    void CreateFirstFreeSpinAniObj(int pos, int PosNum, int type = 0)
    {
        // pos picks one of the three objects and PosNum is the flat position handed to StartAnim.
        // Type 0 uses the free-spin list while V_InFreeSpin is set and its name is configured.
        if(type == 0)
        {
			if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin)
            {
				FirstSpeedUpAnimList3[pos].StartAnim(PosNum);
			}
            else
            {
				FirstSpeedUpAnimList[pos].StartAnim(PosNum);
			}
		}				
        else
            FirstSpeedUpAnimList2[pos].StartAnim(PosNum);
    }

    //清除所有的speedUpObj的方法 SpeedupAnim_pre
    void CleanAllScatterSpeedUpObj()
    {
        // Stops each row speed-up object.
        if (ScatterspeedUpList.Count > 0)
        {
            for (int i = 0; i < ScatterspeedUpList.Count; i++)
            {
                ScatterspeedUpList[i].F_StopAnim();
            }
        }
    }

    //清除所有的speedUpObj的方法 SpeedupAnim_pre
    void CleanAllSpeedUpObj()
    {
        // Called through F_DesSpeedUpAnim when a spin ends and from StopRollRow.
        if (ScatterspeedUpList.Count > 0)
        {
            for (int i = 0; i < ScatterspeedUpList.Count; i++)
            {
                ScatterspeedUpList[i].F_StopAnim();
            }
        }
    }


    //延迟停止行滚动
    void StopRowRunCommon()
    {
        // Only arms the short step in Update, which recounts, updates the respin locks and then
        // stops the first row.
        m_DelaySpinResult = true;
    }

    //止行滚动
    void StopAllRowRun()
    {
        // Stops every panel with type 0.
        for (int i = 0; i < RowLists.Length; i++)
        {
            StopRowRun(RowLists[i], 0);
        }
    }

    //接收行级关闭消息
    int m_StopRowNum = 0;
    /// <summary>
    /// Counts a finished row in m_StopRowNum, spawns the clone due for it, and sends the spin end
    /// once m_RecvCount and m_StopRowNum both reach RowCount. m_StopRowNum also counts rows skipped
    /// by respin and returns to 0 when the end is sent. The method returns at once while
    /// m_IsSendEndMsg is set.
    /// </summary>
    void RowInEnd(int rowNum)
    {
        if (m_IsSendEndMsg)
        {
            return;
        }
		
        m_StopRowNum++;
		
		// For example, a clone on row 2 sets m_CloneHide to 3; when row 2 finishes, a clone
		// appears there and flat positions 6 to 8 are hidden, which matches 3 icons per row.
		if(m_CloneHide == (1 + rowNum) && m_CloneHide != 0)
        {
			if(m_CloneHide == 1)
			{
				CreateClone(0);
				HideIconSpec(0);
				HideIconSpec(1);
				HideIconSpec(2);
			}
			else if(m_CloneHide == 2)
			{
				CreateClone(1);
				HideIconSpec(3);
				HideIconSpec(4);
				HideIconSpec(5);
			}
			else if(m_CloneHide == 3)
			{
                // With the five-row sound variant configured, the event flag is cleared before the
                // third row's clone is created.
                if(m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedFiveSoundName != string.Empty)
                {
                    m_ifStartBounsScatterEvent = false;
                    if (m_ifStartScatterEvent)
                    {
                        CleanAllScatterSpeedUpObj();
                    }
                }

				CreateClone(2);
				HideIconSpec(6);
				HideIconSpec(7);
				HideIconSpec(8);
			}
			else if(m_CloneHide == 4)
			{
				CreateClone(3);
				HideIconSpec(9);
				HideIconSpec(10);
				HideIconSpec(11);
			}
			else if(m_CloneHide == 5)
			{
				CreateClone(4);
				HideIconSpec(12);
				HideIconSpec(13);
				HideIconSpec(14);
			}
			
			m_CloneHide = 0;
			
		}
		
        //图标全停之后发送结束 
        if(m_RecvCount >= RowCount && rowNum == RowCount - 1 && m_StopRowNum >= RowCount)
        {
            // The spin end goes out only after both counters have reached RowCount; m_StopRowNum
            // is then reset for the next spin.
            IsSendEndMsg();

            m_StopRowNum = 0;
        }
        else if(m_RecvCount >= RowCount && m_StopRowNum >= RowCount)
        {
            IsSendEndMsg();

            m_StopRowNum = 0;
        }
    }
	
	/// <summary>
	/// Advances the stop cursor and picks the next step: skip a locked row by recursing, finish
	/// when every row was skipped, or stop the next row through StopRollRow, which also runs the
	/// end branch at RowCount. While m_IsMoneyNotSpin is set, only the counter moves.
	/// </summary>
	void RowStartEnd()
    {
        if (m_RecvCount > RowLists.Length)
        {
            return;
        }
        m_RecvCount++;
        if (!m_IsMoneyNotSpin)
        {
            // Layout 4: after row 0, rows 1 to 3 are stopped together and the cursor jumps from 1
            // to 3.
            if (SlotType == 4 && m_RecvCount == 1)
            {
                for(int i = 0; i < 3; i++)
                {
                    StopRowRun(RowLists[1 + i], 1, false);
                }
                m_RecvCount++;
                m_RecvCount++;
            }
            else
            {
                // For example, if rows 1 and 2 are locked, then after row 0 the cursor moves to 1
                // and counts it, recurses to 2 and counts it, and at 3 stops row 3.
                if(m_RecvCount < RowLists.Length && RowPassStart[m_RecvCount])
                {
                    m_StopRowNum++;
                    RowStartEnd();
                }
                else if(m_RecvCount == RowLists.Length && RowPassStart[m_RecvCount - 1])
                {
                    // NoRow becomes true if any row was started. The end is only sent here when
                    // every row was skipped; otherwise RowInEnd sends it.
                    bool NoRow = false;
                    for (int i = 0; i < RowPassStart.Count; i++)
                    {
                        if (!RowPassStart[i])
                        {
                            NoRow = true;
                            break;
                        }
                    }
                    m_StopRowNum++;
                    if (!NoRow)
                    {
                        IsSendEndMsg();
                        m_StopRowNum = 0;
                    }
                }
                else
                {
                    // Also reached when the cursor equals RowLists.Length and the last row ran,
                    // which leads to the end branch of StopRollRow.
                    StopRollRow();
                }
            }
        }
	}

    //刷新图标
    public void F_RefrushAllIcon()
    {
        // Refreshes each strip of each row.
        for (int i = 0; i < RowLists.Length; i++)
        {
            RefrushIcon(RowLists[i]);
        }
    }

    void RefrushIcon(Transform PanelObj)
    {
        Slots_RowPre[] rowPreScr = PanelObj.GetComponentsInChildren<Slots_RowPre>();
        for (int j = 0; j < rowPreScr.Length; j++)
        {
            rowPreScr[j].F_RefrushIcon();
        }
    }
	
	/// <summary>
	/// Hides a single icon given by its flat position, using the strip's Spec hide call, which
	/// RowInEnd uses for clone rows.
	/// </summary>
	void HideIconSpec(int IconIndex)
    {
        int rowIconIndex;
        Transform RowTrans = GetRowBySlotsIconIndex(IconIndex, out rowIconIndex);

        //设置指定行指定图标状态
        SetSlotsIconStateSpec(RowTrans, rowIconIndex);
    }
	
	/// <summary>
	/// Same mapping as HideIconSpec, but uses the plain hide call for icon animations.
	/// </summary>
	void HideIcon(int IconIndex)
	{
		int rowIconIndex;
        Transform RowTrans = GetRowBySlotsIconIndex(IconIndex, out rowIconIndex);

        //设置指定行指定图标状态
        SetSlotsIconState(RowTrans, rowIconIndex);
	}

    //改变图标
    void ChangeIcon(int IconIndex, int Result)
    {
        // Parameter order follows the event: flat position first, then the new icon value.
        int rowIconIndex;
        Transform RowTrans = GetRowBySlotsIconIndex(IconIndex, out rowIconIndex);

        //设置指定行指定图标状态
        ChangeSlotsIconPic(RowTrans, rowIconIndex, Result);
    }

    //播放Prop动画
    void PropWildAnim(int TimesIndex, int IconIndex)
    {
        // TimesIndex comes from Parameter1 and the position from Parameter2 of PropWildAnim.
        int rowIconIndex;
        Transform RowTrans = GetRowBySlotsIconIndex(IconIndex, out rowIconIndex);

        //开始播放prop动画
        StartPropWildAnim(RowTrans, rowIconIndex, TimesIndex);
    }

    //改变图标Alpha值
    void ChangeIconAlpha(int IconIndex, int Result)
    {
        // Same mapping as ChangeIcon, with Result passed on as the alpha argument.
        int rowIconIndex;
        Transform RowTrans = GetRowBySlotsIconIndex(IconIndex, out rowIconIndex);

        //设置指定行指定图标状态
        ChangeSlotsIconPicAlpha(RowTrans, rowIconIndex, Result);
    }

    //显示指定图标
    void ShowIcon()
    {
        // Shows every icon in every row.
        ShowAllRowIcon();
    }

    //显示所有行图标
    void ShowAllRowIcon()
    {
        // Passes -1 for each row, which means show all icons.
        for (int i = 0; i < RowLists.Length; i++)
        {
            SetSlotsIconState(RowLists[i], -1);
        }
    }


    //设置指定行指定图标状态,当图标Index等于-1时表示指定所有图标
    void SetSlotsIconStateSpec(Transform PanelObj, int IconIndex)
    {
        // -1 shows every hidden icon; any other index hides that icon in each strip of the panel.
        Slots_RowPre[] rowPreScr = PanelObj.GetComponentsInChildren<Slots_RowPre>();

        for (int j = 0; j < rowPreScr.Length; j++)
        {
            if (IconIndex != -1)
            {
                rowPreScr[j].F_HideIconByIndexSpec(IconIndex);
            }
            else
            {
                rowPreScr[j].F_ShowHideIcon();
            }
        }

    }
	
	//设置指定行指定图标状态,当图标Index等于-1时表示指定所有图标
    void SetSlotsIconState(Transform PanelObj, int IconIndex)
    {
        // Same rule as SetSlotsIconStateSpec, with the plain hide call.
        Slots_RowPre[] rowPreScr = PanelObj.GetComponentsInChildren<Slots_RowPre>();

        for (int j = 0; j < rowPreScr.Length; j++)
        {
			if(IconIndex != -1)
            {
                rowPreScr[j].F_HideIconByIndex(IconIndex);
            }
            else
            {
                rowPreScr[j].F_ShowHideIcon();
            }
        }

    }
	
	//改变图标
    void ChangeSlotsIconPic(Transform PanelObj, int IconIndex, int Result)
    {
        // An index of -1 changes nothing here.
        Slots_RowPre[] rowPreScr = PanelObj.GetComponentsInChildren<Slots_RowPre>();

        for (int j = 0; j < rowPreScr.Length; j++)
        {
            if (IconIndex != -1)
            {
                rowPreScr[j].F_ChangeIconPicByIndex(IconIndex, Result);
            }
        }
    }

    //开始播放prop动画
    void StartPropWildAnim(Transform PanelObj, int IconIndex, int Result)
    {
        // An index of -1 starts nothing; otherwise each strip of the panel gets the index and
        // times value.
        Slots_RowPre[] rowPreScr = PanelObj.GetComponentsInChildren<Slots_RowPre>();

        for (int j = 0; j < rowPreScr.Length; j++)
        {
            if (IconIndex != -1)
            {
                rowPreScr[j].F_StartPropWildAnim(IconIndex, Result);
            }
        }
    }

    //改变图标Alpha为
    void ChangeSlotsIconPicAlpha(Transform PanelObj, int IconIndex, int Result)
    {
        // An index of -1 changes nothing here.
        Slots_RowPre[] rowPreScr = PanelObj.GetComponentsInChildren<Slots_RowPre>();

        for (int j = 0; j < rowPreScr.Length; j++)
        {
            if (IconIndex != -1)
            {
                rowPreScr[j].F_ChangeIconPicByIndexAlpha(IconIndex, Result);
            }
        }
    }

    //通过图标位置编号得到指定行的Transform 跟行的iconIndex（0-2）
    Transform GetRowBySlotsIconIndex(int iconIndex, out int rowIconIndex)
    {
        // Subtracts the row sizes in order. For example, in layout 3, position 8 passes totals 3
        // and 7, stops at 12, and returns row 2 with in-row index 8 - 7 = 1.
        int totalNum = 0;
        for (int i = 0; i < RowCount; i++)
        {
            totalNum += EachRow[i];
            if(iconIndex < totalNum)
            {
                int subtractNum = totalNum - EachRow[i];
                rowIconIndex = iconIndex - subtractNum;
                return RowLists[i];
            }
        }

        // A position beyond the last row falls back to row 0 with the index left unchanged.
        rowIconIndex = iconIndex;
        return RowLists[0];

    }
    
    /// <summary>
    /// The clip stays null if the pack has no clip with the configured name.
    /// </summary>
    void InitLockWildSoundEff()
    {
        string missionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        m_LockWildAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, m_ControlMgr.m_DBMgr.m_slotsDB.V_LockWildSound);
    }

    /// <summary>
    /// The clip stays null if the pack has no clip with the configured name.
    /// </summary>
    void InitFreeSpinWildSoundEff()
    {
        string missionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        m_FreeSpinWildAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, m_ControlMgr.m_DBMgr.m_slotsDB.V_FreespinWildSound);
    }

    //音效播放
    public void PlayLockWildEff()
    {
        // Plays the lock wild clip when effects are on.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        { m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_LockWildAudio, false); }
    }

    /// <summary>
    /// Plays the free-spin wild clip when effects are on.
    /// </summary>
    public void PlayFreeSpinWildEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        { m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_FreeSpinWildAudio, false); }
    }

    //--bonous and scatter speedup sound
    void initSoundEff()
	{
        // Uses the pack's SpcSpeedUp clip when present, tested with Unity's object truth check,
        // and falls back to the inspector default otherwise.
        string missionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, "SpcSpeedUp"))
			m_BonusScatterDelayAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, "SpcSpeedUp");
		else
			m_BonusScatterDelayAudio = SpeedSoundDelayDef;
    }

    /// <summary>
    /// Restarts the speed-up sound: if the clip is already playing, the stored source is stopped
    /// before a new one starts. This is the only call here that passes true as the second argument.
    /// </summary>
    public void PlayBonusScatterEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_BonusScatterDelayAudio))
            {
                m_BonusScatterDelaySource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_BonusScatterDelayAudio, true);
            }
            else
            {
                if (m_BonusScatterDelaySource)
                {
                    m_BonusScatterDelaySource.Stop();
                }
                m_BonusScatterDelaySource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_BonusScatterDelayAudio, true);
            }
        }
    }

    /// <summary>
    /// Stops the stored source only when effects are on.
    /// </summary>
    public void StopBonusScatterEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            if (m_BonusScatterDelaySource)
            {
                m_BonusScatterDelaySource.Stop();
            }
        }
    }
	

    //--except 5*4 3 row reel sound eff
	void initNewSpeedSoundEff()
    {
        // Each stop clip falls back to SpeedSoundStopDef when the pack lacks it, so without pack
        // clips both types play the same sound.
        string missionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, "SpcStopSca"))
			m_NewSpeedAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, "SpcStopSca");
		else
			m_NewSpeedAudio = SpeedSoundStopDef;

        //bounsOrFreeSpin
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, "SpcStopBon"))
            m_NewSpeedAudioB = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, "SpcStopBon");
        else
            m_NewSpeedAudioB = SpeedSoundStopDef;
    }

    /// <summary>
    /// Type 0 plays the scatter stop clip and any other type plays the bonus clip; each restarts
    /// its own source if it is already playing.
    /// </summary>
    public void PlayNewSpeedEff(int SpeedType)
    {
        if (SpeedType == 0)
        {
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
            {
                if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_NewSpeedAudio))
                {
                    m_NewSpeedSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_NewSpeedAudio, false);
                }
                else
                {
                    if (m_NewSpeedSource)
                    {
                        m_NewSpeedSource.Stop();
                    }
                    m_NewSpeedSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_NewSpeedAudio, false);
                }
            }
        }
		else
        {
			if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
            {
				if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_NewSpeedAudioB))
                {
					m_NewSpeedSourceB = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_NewSpeedAudioB, false);
				}
                else
                {
					if (m_NewSpeedSourceB)
                    {
						m_NewSpeedSourceB.Stop();
					}
					m_NewSpeedSourceB = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_NewSpeedAudioB, false);
				}
			}
		}
    }

}
