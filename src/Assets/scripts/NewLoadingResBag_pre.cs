/*
 * Prepares the bet choices when a mission loads. Start fills the level database's bet lists,
 * either from the mission's NewBet string or from the shared lists. If btc is set, it also labels
 * one bet button per btc entry and locks those above the player's level. A SetBetClick handler
 * stores the chosen bet, and half a second later CanLoadEnd clears V_WaitForBet and recomputes bet
 * use. Without btc, costNeedUseInfo runs immediately.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewLoadingResBag_pre : ViewBase
{
	public GameObject MainObj;
	public GameObject[] ClickBetDisable;	
	public UILabel[] ClickBetLable;	
	public UILabel[] LockLable;	
	public GameObject[] Lock;
	public GameObject[] JackPotBet;

	public UILabel[] UnlockLable;

	public GameObject LockAll;

	private string[] canUseBit;
	private List<int> m_selMultList = new List<int>();
		
	void Start()
	{	
		if(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.AllJackPotPanelType == 0)
		{
			JackPotBet[0].SetActive(true);
			JackPotBet[1].SetActive(true);
			JackPotBet[2].SetActive(true);
		}


		if(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.NewBet!=string.Empty)
		{
			//选自己的注额
			m_ControlMgr.m_DBMgr.m_LvDB.m_Multiple.Clear();
			m_ControlMgr.m_DBMgr.m_LvDB.m_MultipleOld.Clear();
			canUseBit=m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.NewBet.Split(',');	
			for(int i=0;i<canUseBit.Length;i++)
			{
				// Both lists get the same parsed values. long.Parse throws on an empty or
				// non-numeric item, such as one left by a trailing comma.
				m_ControlMgr.m_DBMgr.m_LvDB.m_Multiple.Add(long.Parse(canUseBit[i]));
				m_ControlMgr.m_DBMgr.m_LvDB.m_MultipleOld.Add(long.Parse(canUseBit[i]));
			}
		}
		else
		{
			//选公用的注额
			m_ControlMgr.m_DBMgr.m_LvDB.m_Multiple.Clear();
			m_ControlMgr.m_DBMgr.m_LvDB.m_MultipleOld.Clear();
			for(int i=0;i<m_ControlMgr.m_DBMgr.m_LvDB.m_Multiple2.Count;i++)
			{
				// m_MultipleOld2 is read at m_Multiple2's indices, so it must be at least as long.
				m_ControlMgr.m_DBMgr.m_LvDB.m_Multiple.Add(m_ControlMgr.m_DBMgr.m_LvDB.m_Multiple2[i]);	
				m_ControlMgr.m_DBMgr.m_LvDB.m_MultipleOld.Add(m_ControlMgr.m_DBMgr.m_LvDB.m_MultipleOld2[i]);	
			}
			m_ControlMgr.m_DBMgr.m_slotsDB.CountUseBet();
		}
		
		if(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.btc!=string.Empty)
		{
			MainObj.SetActive(true);
		
			string[] aa=m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.btc.Split(',');
			for(int i=0;i<aa.Length;i++)
			{
				// Each btc entry has the form level-multiplier. For example, "10-5" with OpenRule
				// 100 gives the label PLAY 500 and lock text 10, and the button stays locked while
				// V_Level is below 10.
				m_selMultList.Add(int.Parse(aa[i].Split('-')[1]));
				long cc=m_selMultList[i]*m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.OpenRule;
				// The n0 format adds group separators and drops decimals, so 5000 shows as 5,000
				// in cultures that use commas.
				ClickBetLable[i].text="PLAY "+cc.ToString("n0");
				LockLable[i].text=aa[i].Split('-')[0];
				UnlockLable[i].text="UNLOCKS AT LEVEL "+aa[i].Split('-')[0];
				// Only the locked state is set here; an unlocked button keeps its scene defaults.
				if(m_ControlMgr.m_DBMgr.m_LvDB.V_Level<int.Parse(aa[i].Split('-')[0]))
				{
					Lock[i].SetActive(true);
					ClickBetDisable[i].SetActive(true);
				}
			}
		
		}
		else
		{
			m_ControlMgr.m_DBMgr.m_slotsDB.costNeedUseInfo();
		}
	}

	/// <summary>
	/// Each SetBetClick disables the other three buttons and shows LockAll, which prevents a second
	/// choice. Index N needs at least N+1 btc entries.
	/// </summary>
	public void SetBetClick3()
	{
		LockAll.SetActive(true);
		ClickBetDisable[0].SetActive(true);		
		ClickBetDisable[1].SetActive(true);		
		ClickBetDisable[2].SetActive(true);
		m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayUseBet(m_selMultList[3]);
		this.Invoke("CanLoadEnd",0.5f);
	}

	public void SetBetClick2()
	{
		LockAll.SetActive(true);
		ClickBetDisable[0].SetActive(true);		
		ClickBetDisable[1].SetActive(true);		
		ClickBetDisable[3].SetActive(true);
		m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayUseBet(m_selMultList[2]);
		this.Invoke("CanLoadEnd",0.5f);
	}

	public void SetBetClick1()
	{
		LockAll.SetActive(true);
		ClickBetDisable[0].SetActive(true);		
		ClickBetDisable[2].SetActive(true);		
		ClickBetDisable[3].SetActive(true);
		m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayUseBet(m_selMultList[1]);
		this.Invoke("CanLoadEnd",0.5f);
	}

	public void SetBetClick0()
	{
		LockAll.SetActive(true);
		ClickBetDisable[1].SetActive(true);		
		ClickBetDisable[2].SetActive(true);		
		ClickBetDisable[3].SetActive(true);
		m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayUseBet(m_selMultList[0]);
		this.Invoke("CanLoadEnd",0.5f);
	}

	void CanLoadEnd()
	{
		// Runs 0.5 seconds after a choice, so the bet from F_SetPlayUseBet is already in place
		// when CountUseBet runs.
		m_ControlMgr.m_DBMgr.V_WaitForBet = false;	
		m_ControlMgr.m_DBMgr.m_slotsDB.CountUseBet();
		m_ControlMgr.m_DBMgr.m_slotsDB.costNeedUseInfo();
	}

	void ClickLock3()
	{
		// Shows the unlock text for three seconds. Clicking again within that time does not extend
		// it, because the earlier hide still fires.
		UnlockLable[3].enabled=true;
		Invoke("CloseLock3",3);
	}

	void ClickLock2()
	{
		UnlockLable[2].enabled=true;
		Invoke("CloseLock2",3);
	}

	void ClickLock1()
	{
		UnlockLable[1].enabled=true;
		Invoke("CloseLock1",3);
	}

	void ClickLock0()
	{
		UnlockLable[0].enabled=true;
		Invoke("CloseLock0",3);
	}

	void CloseLock3()
	{
		UnlockLable[3].enabled=false;
	}

	void CloseLock2()
	{
		UnlockLable[2].enabled=false;
	}

	void CloseLock1()
	{
		UnlockLable[1].enabled=false;
	}

	void CloseLock0()
	{
		UnlockLable[0].enabled=false;
	}
}
