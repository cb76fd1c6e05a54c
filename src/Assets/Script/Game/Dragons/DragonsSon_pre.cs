/*
 * Shows the dragons counted in the current result one kind at a time, then an optional bonus, then
 * hands control back to the object passed to Init. Init counts position values 8, 9, 10 and 20
 * into four counters on the slots DB and queues each kind (0–3) once, in order of first
 * appearance. Update then drives a timer chain for the head of the queue: show for 3 s (a click
 * cuts it short), show its fly object, send DargonsEnd with its index after 0.5 s, then hide it
 * and dequeue after 2 s. Once the queue is empty, a nonzero V_DragonsBonus adds a "999" DargonsEnd
 * event and a spawned bonus object; otherwise the father gets EndDragons.
 */
using System.Collections.Generic;

using UnityEngine;

public class DragonsSon_pre : ViewBase
{
	public GameObject[] DragonsBetObj;
	public GameObject[] DragonsAdminObj;
	public GameObject[] DragonsFlyObj;
	public BoxCollider[] DragonsBoxs;
	public GameObject DragonsBonus;
	public GameObject DragonsBonusBG;
	private GameObject m_Father;
	/// <summary>
	/// Queue of dragon kinds 0–3, each present at most once; index 0 is the dragon on show and also
	/// indexes DragonsAdminObj, DragonsBoxs and DragonsFlyObj.
	/// </summary>
	private List<int> m_DragonAnimList = new List<int>();
	private bool m_IfStartAnim = false;
	private bool m_IfDelayFly = false;
	private bool m_IfDelayAnim = false;
	private bool m_IfDelayBonus = false;
	/// <summary>
	/// Phase lengths in seconds: show, delay before DargonsEnd, delay before the next dragon, and
	/// delay before the bonus spawns.
	/// </summary>
	private float m_DragonsAnimTime = 3;
	private float m_DragonsFlyDelayTime = 0.5f;
	private float m_DragonsAnimDelayTime = 2;
	private float m_DragonsBonusDelayTime = 2;
	/// <summary>
	/// Elapsed seconds for each phase, counted up by Update and reset to 0 when its phase fires.
	/// </summary>
	private float m_DragonsAnimGo = 0;
	private float m_DragonsFlyDelay = 0;
	private float m_DragonsAnimDelay = 0;
	private float m_DragonsBonusDelay = 0;

	public void Init(GameObject father)
	{
		safeUseDB();

		m_Father = father;

		// Clearing the queue and zeroing the counters keeps a repeated Init from adding to the
		// last result's totals.
		m_DragonAnimList.Clear();
		
		m_ControlMgr.m_DBMgr.m_slotsDB.V_Dragon1Num = 0;
		m_ControlMgr.m_DBMgr.m_slotsDB.V_Dragon2Num = 0;
		m_ControlMgr.m_DBMgr.m_slotsDB.V_Dragon3Num = 0;
		m_ControlMgr.m_DBMgr.m_slotsDB.V_Dragon4Num = 0;

		// Example: positions [8, 9, 8, 20] give Dragon1Num 2, Dragon2Num 1, Dragon4Num 1 and queue
		// [0, 1, 3]; any other value is ignored.
		for (int i = 0; i < m_ControlMgr.m_DBMgr.m_slotsDB.V_DragonsPosList.Count; i++)
		{
			if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DragonsPosList[i] == 8)
			{
				if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Dragon1Num == 0)
				{
					m_DragonAnimList.Add(0);
				}
				m_ControlMgr.m_DBMgr.m_slotsDB.V_Dragon1Num++;
			}
			else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DragonsPosList[i] == 9)
			{
				if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Dragon2Num == 0)
				{
					m_DragonAnimList.Add(1);
				}
				m_ControlMgr.m_DBMgr.m_slotsDB.V_Dragon2Num++;
			}
			else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DragonsPosList[i] == 10)
			{
				if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Dragon3Num == 0)
				{
					m_DragonAnimList.Add(2);
				}
				m_ControlMgr.m_DBMgr.m_slotsDB.V_Dragon3Num++;
			}
			else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DragonsPosList[i] == 20)
			{
				if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Dragon4Num == 0)
				{
					m_DragonAnimList.Add(3);
				}
				m_ControlMgr.m_DBMgr.m_slotsDB.V_Dragon4Num++;
			}
		}

		// With no dragon values no flag is set, so Update stays idle and nothing from this
		// component tells the father to continue.
		if (m_DragonAnimList.Count > 0)
		{
			PlayDragonsAppearEff();
			m_IfStartAnim = true;
			m_DragonsAnimGo = 0;
			for (int i = 0; i < DragonsAdminObj.Length; i++)
			{
				DragonsAdminObj[i].SetActive(false);
			}
			for (int i = 0; i < DragonsBetObj.Length; i++)
			{
				DragonsBetObj[i].SetActive(false);
			}
			// Runs after every bet object has been hidden, so at most one bet object is visible
			// for the current dragon.
			CheckBetEff();
			DragonsAdminObj[m_DragonAnimList[0]].SetActive(true);
			DragonsBoxs[m_DragonAnimList[0]].enabled = true;
			DragonsBonusBG.SetActive(true);
		}
	}

	/// <summary>
	/// Picks the bet object from the head dragon's count: 2 shows DragonsBetObj[0], 3 shows [1], 4
	/// shows [2], 5 shows [3]; a count of 1 or above 5 shows none. Example: head 2 with Dragon3Num
	/// 4 shows DragonsBetObj[2].
	/// </summary>
	private void CheckBetEff()
	{
		if (m_DragonAnimList[0] == 0)
		{
			if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Dragon1Num == 2)
			{
				DragonsBetObj[0].SetActive(true);
			}
			else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Dragon1Num == 3)
			{
				DragonsBetObj[1].SetActive(true);
			}
			else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Dragon1Num == 4)
			{
				DragonsBetObj[2].SetActive(true);
			}
			else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Dragon1Num == 5)
			{
				DragonsBetObj[3].SetActive(true);
			}
		}
		else if (m_DragonAnimList[0] == 1)
		{
			if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Dragon2Num == 2)
			{
				DragonsBetObj[0].SetActive(true);
			}
			else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Dragon2Num == 3)
			{
				DragonsBetObj[1].SetActive(true);
			}
			else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Dragon2Num == 4)
			{
				DragonsBetObj[2].SetActive(true);
			}
			else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Dragon2Num == 5)
			{
				DragonsBetObj[3].SetActive(true);
			}
		}
		else if (m_DragonAnimList[0] == 2)
		{
			if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Dragon3Num == 2)
			{
				DragonsBetObj[0].SetActive(true);
			}
			else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Dragon3Num == 3)
			{
				DragonsBetObj[1].SetActive(true);
			}
			else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Dragon3Num == 4)
			{
				DragonsBetObj[2].SetActive(true);
			}
			else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Dragon3Num == 5)
			{
				DragonsBetObj[3].SetActive(true);
			}
		}
		else if (m_DragonAnimList[0] == 3)
		{
			if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Dragon4Num == 2)
			{
				DragonsBetObj[0].SetActive(true);
			}
			else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Dragon4Num == 3)
			{
				DragonsBetObj[1].SetActive(true);
			}
			else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Dragon4Num == 4)
			{
				DragonsBetObj[2].SetActive(true);
			}
			else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Dragon4Num == 5)
			{
				DragonsBetObj[3].SetActive(true);
			}
		}
	}

	void Start()
	{

	}

	/// <summary>
	/// The four checks run in order each frame, so a phase that fires can make the next check start
	/// counting in the same frame.
	/// </summary>
	void Update()
	{
		if (m_IfDelayFly == true)
		{
			m_DragonsFlyDelay += Time.deltaTime;
			if (m_DragonsFlyDelay > m_DragonsFlyDelayTime)
			{
				m_DragonsFlyDelay = 0;
				m_IfDelayFly = false;

				// The event carries the dragon kind as text, e.g. "2" for the dragon counted from
				// value 10.
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DargonsEnd, m_DragonAnimList[0].ToString(), null);

				m_IfDelayAnim = true;
				m_DragonsAnimDelay = 0;			
			}
		}

		// Show phase: when it ends, the fly phase begins and only the head dragon's fly object is
		// left active.
		if (m_IfStartAnim == true && m_DragonAnimList.Count > 0)
		{
			m_DragonsAnimGo += Time.deltaTime;
			if (m_DragonsAnimGo >= m_DragonsAnimTime)
			{
				m_DragonsAnimGo = 0;
				m_IfStartAnim = false;
				m_IfDelayFly = true;
				PlayDragonsCollectEff();
				m_DragonsFlyDelay = 0;
				for (int i = 0; i < DragonsFlyObj.Length; i++)
				{
					DragonsFlyObj[i].SetActive(false);
				}
				DragonsFlyObj[m_DragonAnimList[0]].SetActive(true);		
			}
		}

		// After the hand-off delay the current dragon's objects are hidden before the queue moves
		// on, so the next dragon starts from a clean panel.
		if (m_IfDelayAnim == true)
		{
			m_DragonsAnimDelay += Time.deltaTime;
			if (m_DragonsAnimDelay >= m_DragonsAnimDelayTime)
			{
				m_IfDelayAnim = false;
				m_DragonsAnimDelay = 0;
				DragonsBonusBG.SetActive(false);
				for (int i = 0; i < DragonsAdminObj.Length; i++)
				{
					DragonsAdminObj[i].SetActive(false);
				}
				for (int i = 0; i < DragonsBetObj.Length; i++)
				{
					DragonsBetObj[i].SetActive(false);
				}
				// Dequeues the dragon that just finished; the next one reuses the same show, fly
				// and hand-off phases.
				m_DragonAnimList.RemoveAt(0);
				if (m_DragonAnimList.Count > 0)
				{
					PlayDragonsAppearEff();
					CheckBetEff();
					DragonsAdminObj[m_DragonAnimList[0]].SetActive(true);
					DragonsBoxs[m_DragonAnimList[0]].enabled = true;
					DragonsBonusBG.SetActive(true);
					m_IfStartAnim = true;
				}
				else
				{
                    // Reached only after the last queued dragon has finished.
                    CheckDragonsBonus();
				}				
			}
		}

		// Bonus delay, started by CheckDragonsBonus.
		if (m_IfDelayBonus == true)
		{
			m_DragonsBonusDelay += Time.deltaTime;
			if (m_DragonsBonusDelay >= m_DragonsBonusDelayTime)
			{
				m_IfDelayBonus = false;
				m_DragonsBonusDelay = 0;
				PlayDragonsBonusEff();
				CreatDragonsBonus(m_ControlMgr.m_DBMgr.m_slotsDB.V_DragonsBonus);
				// Zeroed after spawning so that the next CheckDragonsBonus, run through
				// EndDragonsBonus, takes the EndDragons branch instead of spawning again.
				m_ControlMgr.m_DBMgr.m_slotsDB.V_DragonsBonus = 0;
			}
		}
	}

	/// <summary>
	/// Disables every dragon collider so a dragon takes one click; the current one is re-enabled
	/// when its show phase starts.
	/// </summary>
	void OnClickDragons()
	{
		for (int i = 0; i < DragonsBoxs.Length; i++)
		{
			DragonsBoxs[i].enabled = false;
		}
		// Setting elapsed time to the limit makes the next Update end the show phase as if 3 s had
		// passed; it has no effect outside that phase.
		m_DragonsAnimGo = m_DragonsAnimTime;
		m_Father.SendMessage("StopDragonsAppearEff");	
	}

	/// <summary>
	/// Either starts the bonus step or finishes the whole sequence by sending EndDragons to the
	/// father.
	/// </summary>
	private void CheckDragonsBonus()
	{
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DragonsBonus != 0)
		{
            m_IfDelayBonus = true;
            PlayDragonsCollectEff();
            // "999" marks the bonus step in the same event used for single dragons, whose text is
            // 0–3.
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DargonsEnd, "999", null);
		}
		else
		{
			m_Father.SendMessage("EndDragons");
		}		
	}

	/// <summary>
	/// Spawns the bonus prefab as a child one unit in front on z, at unit scale, and passes it the
	/// amount and this object.
	/// </summary>
	private void CreatDragonsBonus(float Bonus)
	{
		GameObject goClone;
		goClone = (GameObject)Instantiate(DragonsBonus);
		goClone.name = "DragonsBonus";
		goClone.transform.parent = this.transform;
		goClone.transform.localPosition = new Vector3(0, 0, -1);
		goClone.transform.localScale = new Vector3(1, 1, 1);
        DragonsBonus_pre goScript = goClone.GetComponent<DragonsBonus_pre>();
		if (goScript != null)
		{
			goScript.Init(Bonus, this.gameObject);
		}
		else
		{
			Debug.LogError("没有找到standWild动画");
		}
	}

	/// <summary>
	/// Runs CheckDragonsBonus again; since V_DragonsBonus was zeroed when the bonus spawned, this
	/// ends the sequence.
	/// </summary>
	private void EndDragonsBonus()
	{
		CheckDragonsBonus();
	}

	/// <summary>
	/// Effects are played by the father; these helpers only forward the message, and with Unity's
	/// default SendMessage options a father lacking the method logs an error.
	/// </summary>
	private void PlayDragonsAppearEff()
	{
		m_Father.SendMessage("PlayDragonsAppearEff");
	}

	private void PlayDragonsCollectEff()
	{
		m_Father.SendMessage("PlayDragonsCollectEff");
	}

	private void PlayDragonsBonusEff()
	{
		m_Father.SendMessage("PlayDragonsBonusEff");
	}
}
