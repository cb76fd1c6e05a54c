/*
 * Shows a free-spin counter panel while free spins remain and the V_NoviceTips setting is 1,
 * sliding it in and out with a TweenPosition. Start registers for five game events. CanSpin,
 * StartSpin and FreeSpin refresh the counters, EndFreeSpin with Parameter1 "1" may hide the panel,
 * and EndFreeSpinStart refreshes only the bonus total. Every value is read from the shared slots
 * database when it is needed. m_FreeNumAll and m_FreeBonusAll cache what the total labels last
 * showed, so those labels are rewritten only when a value changes.
 */
using UnityEngine;

public class ShowFreeSpin_pre : ViewBase,EventHandler
{
	public TweenPosition MoveTOShowAnim;
	public UILabel FreeNumLab;
	public UILabel FreeNumAllLab;
	public UILabel FreeBonusAllLab;
	/// <summary>
	/// True between the slide-in in CheckNeedShow and the slide-out in CheckNeedClose, so neither
	/// tween is replayed while the panel is already in that state.
	/// </summary>
	private bool m_isPanelShow = false;
	
	/// <summary>
	/// -1 means nothing has been shown yet. CheckNeedClose resets it, so the next panel rewrites
	/// the label even when its total equals the previous round's.
	/// </summary>
	private int m_FreeNumAll=-1;

	private float m_FreeBonusAll=-1;
	
	void Start ()
	{
		RegisterEventHandle(EM_GAMEEVENT.CanSpin,this);
		RegisterEventHandle(EM_GAMEEVENT.StartSpin,this);
		RegisterEventHandle(EM_GAMEEVENT.FreeSpin,this);
		RegisterEventHandle(EM_GAMEEVENT.EndFreeSpin,this);
		RegisterEventHandle(EM_GAMEEVENT.EndFreeSpinStart,this);
		// On load the panel is opened at once only with novice tips on and V_IsNewFreeSpin2 false;
		// otherwise it waits for the next CanSpin event.
		if(m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips==1 && m_ControlMgr.m_DBMgr.m_slotsDB.V_IsNewFreeSpin2 == false)
		{
			CheckNeedShow();
		}
	}
	
	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		if(EventId == EM_GAMEEVENT.CanSpin)
		{
			if(m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips==1)
			{
				CheckNeedShow();
				// CheckNeedShow refreshes the labels only when it opens the panel, so this call
				// picks up changed totals while the panel is already open.
				ShowFreeNumRestart();
			}
		}
		else if(EventId == EM_GAMEEVENT.StartSpin)
		{
			if(m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips==1)
			{
				ShowFreeNum();
			}
		}
		else if(EventId == EM_GAMEEVENT.FreeSpin)
		{
			if(m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips==1)
			{
				ShowFreeNumRestart();
			}
		}
		else if(EventId == EM_GAMEEVENT.EndFreeSpin)
		{
			if(Parameter1 == "1" && m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips==1)
			{
				CheckNeedClose();
			}
		}else if(EventId == EM_GAMEEVENT.EndFreeSpinStart)
		{
			// Unlike the other events, this one is not gated by the novice-tips setting.
			ShowFreeBonusAll();
		}
	}
	
	void Update ()
	{
		
	}
	
	
	private void CheckNeedShow()
	{
		// The slide-in target is the first matching rule in this chain, so the order of the
		// branches decides which layout wins when several conditions hold.
		if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0 && !m_isPanelShow)
		{
			if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName == "CollectIconJackPot")
			{
				MoveTOShowAnim.to=new Vector3(0, 205f, -150f);
			}
			else if(m_ControlMgr.m_DBMgr.m_slotsDB.CollectTitle!=0 || m_ControlMgr.m_DBMgr.m_slotsDB.V_FlyWildRankNum==2)
			{
				MoveTOShowAnim.to=new Vector3(0, 250f, -150f);
			}
			else if(m_ControlMgr.m_DBMgr.m_slotsDB.FreeSpinChangeTitle!=0)
			{
				MoveTOShowAnim.to=new Vector3(35, 299f, -150f);
			}
			else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName=="CollectWildTwo")
			{
				MoveTOShowAnim.to=new Vector3(0, 260f, -150f);
			}
			else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_AlightName=="Phoenix" || m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName== "ReSpinNew" || m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name=="FortuneEmperor")
			{
				MoveTOShowAnim.to=new Vector3(0, 322, -150f);
			}
			else if(m_ControlMgr.m_DBMgr.m_slotsDB.FreeSpinPosY!=0)
			{
				// A nonzero FreeSpinPosY selects a position stored in the database; FreeSpinPosX
				// is used as is, even when it is 0.
				MoveTOShowAnim.to=new Vector3(m_ControlMgr.m_DBMgr.m_slotsDB.FreeSpinPosX, m_ControlMgr.m_DBMgr.m_slotsDB.FreeSpinPosY, -150f);
			}
			else
			{
				MoveTOShowAnim.to=new Vector3(0, 339f, -150f);
			}
			// The flag is set before Play, so Play(true) runs the tween forward toward the chosen
			// target.
			m_isPanelShow = true;
			MoveTOShowAnim.Play(m_isPanelShow);
			ShowFreeNum();
			ShowFreeNumRestart();
			// Runs last because it writes both labels directly, and seeds V_FreeSpinAll when it is
			// still 0.
			ShowFreeNumStart();
		}
	}
	
	/// <summary>
	/// Shows the number of the current spin as All - Remaining + 1, e.g. All 10, Remaining 3 gives
	/// "8". With V_IsNewFreeSpin3 set and Remaining below V_NewFreeSpin, the +1 is dropped: All 10,
	/// Remaining 3, V_NewFreeSpin 5 gives "7".
	/// </summary>
	private void ShowFreeNum()
	{
		int isAuto = m_ControlMgr.m_DBMgr.m_slotsDB.V_NewFreeSpin;
		int nowFree = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum;
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IsNewFreeSpin3 && (nowFree - isAuto < 0))
		{
			FreeNumLab.text = (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAll - m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum).ToString();
		}
		else
		{
			FreeNumLab.text = (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAll - m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum+1).ToString();
		}
	}
	
	private void ShowFreeBonusAll()
	{
		if(m_FreeBonusAll!=m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinBonusAll)
		{
			m_FreeBonusAll=m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinBonusAll;
			// The cast drops any fraction before "n0" adds group separators, e.g. 12345.6 shows as
			// "12,345" under an English culture.
			FreeBonusAllLab.text = ((long)m_FreeBonusAll).ToString("n0");
		}
	}
	
	private void ShowFreeNumRestart()
	{
		if(m_FreeNumAll!=m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAll)
		{
			m_FreeNumAll=m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAll;
			FreeNumAllLab.text = m_FreeNumAll.ToString();
		}
		
		if(m_FreeBonusAll!=m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinBonusAll)
		{
			m_FreeBonusAll=m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinBonusAll;
			FreeBonusAllLab.text = ((long)m_FreeBonusAll).ToString("n0");
		}
	}
	
	public void ShowFreeNumStart()
	{
		// A total of 0 is replaced in the shared database by the remaining count, so a fresh round
		// of 10 spins reads "1" of "10".
		if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAll==0)
		{
			m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAll=m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum;
		}
		
		int isAuto = m_ControlMgr.m_DBMgr.m_slotsDB.V_NewFreeSpin;
		int nowFree = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum;
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IsNewFreeSpin3 && (nowFree - isAuto < 0))
		{
			FreeNumLab.text = (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAll - m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum).ToString();
		}
		else
		{
			FreeNumLab.text = (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAll - m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum+1).ToString();
		}
		// Writes the label without updating m_FreeNumAll, so a later ShowFreeNumRestart may write
		// the same value again.
		FreeNumAllLab.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAll.ToString();
	}
	
	private void CheckNeedClose()
	{
		// Closes only once all spins are used and the panel is showing. It zeroes the labels,
		// resets both caches and plays the tween backward.
		if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum<=0 && m_isPanelShow)
		{
			FreeNumAllLab.text = "0";
			FreeNumLab.text = "0";
			m_FreeNumAll=-1;
			m_FreeBonusAll=-1;
			m_FreeBonusAll=-1;
			m_isPanelShow=false;
			MoveTOShowAnim.Play(m_isPanelShow);

		}
	}
}
