/*
 * Shows a timed hot-symbol bonus panel. InitSymbol reads the symbol, countdown and bonus from the
 * slots data, fills in the sprite and labels, and subscribes to game events. Start switches on one
 * themed decoration chosen by the data's hot-symbol name. Update ticks the countdown once per
 * second until it runs out, then hides the panel and clears the slots data's hot-symbol flag. The
 * bonus label is rebuilt on every slotsInfoChange event, so it follows the current play cost.
 */
using UnityEngine;
using System.Timers;
using System;

public class HotSymbol_pre : ViewBase ,EventHandler
{
	public UISprite SymbolSpr;
	public UIAtlas SymbolAtlas;
	public UIAtlas SymbolAtlas2;
	public UIAtlas SymbolAtlas3;
	public UILabel SymbolLab;
	public UILabel SymbolLabPer;

	public GameObject AdminFire;
	public GameObject AdminIce;
	public GameObject AdminShui;
	public GameObject AdminFirePrincess;
	public GameObject AdminMedusa;

	/// <summary>
	/// Seconds left on the countdown, seeded from V_HotSymbolTime in InitSymbol.
	/// </summary>
	private int m_SymbolTime;

	/// <summary>
	/// Frame time gathered toward the next one-second tick.
	/// </summary>
	private float m_Refresh;

	public void InitSymbol()
	{
		safeUseDB();

		m_SymbolTime = m_ControlMgr.m_DBMgr.m_slotsDB.V_HotSymbolTime;
		// The total seconds are split into minutes and seconds for "mm:ss", so 125 seconds shows
		// "02:05".
		TimeSpan span = new System.TimeSpan (0, 0, m_SymbolTime);
		SymbolLab.text = string.Format ("{0:00}:{1:00}", span.Minutes ,span.Seconds);

		// An empty icon list picks SymbolAtlas, a list containing "1" picks SymbolAtlas3, and any
		// other non-empty list picks SymbolAtlas2.
		if(m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotIcon.Count > 0)
		{
			if(m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotIcon.Contains("1"))
			{
				SymbolSpr.atlas = SymbolAtlas3;
			}
			else
			{
				SymbolSpr.atlas = SymbolAtlas2;
			}
		}
		else
		{
			SymbolSpr.atlas = SymbolAtlas;
		}
			
		SymbolSpr.spriteName = m_ControlMgr.m_DBMgr.m_slotsDB.V_HotSymbolIcon.ToString();
		SymbolLab.enabled = true;

		float a = m_ControlMgr.m_DBMgr.m_slotsDB.V_HotSymbolBonusPer*m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
		// Whole amounts show no decimals and fractional ones show two: 0.5 × 3 gives "$1.50" and 2
		// × 100 gives "$200". The "n" format also adds group separators.
		if(a-(int)a>0)
		{
			SymbolLabPer.text = "$" + a.ToString("n2");
		}
		else
		{
			SymbolLabPer.text = "$" + a.ToString("n0");
		}



		RegisterEventHandle (EM_GAMEEVENT.CanSpin, this);
		RegisterEventHandle (EM_GAMEEVENT.FreeSpinClickSpin, this);
		RegisterEventHandle (EM_GAMEEVENT.slotsInfoChange, this);


	}

	// Use this for initialization
	void Start () 
	{
		// Only the matching decoration is switched on, and a name not listed here leaves all five
		// off.
		if(m_ControlMgr.m_DBMgr.m_slotsDB.V_HotSymbol == "fire")
		{
			AdminFire.SetActive(true);
		}
		else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_HotSymbol == "ice")
		{
			AdminIce.SetActive(true);
		}
		else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_HotSymbol == "shui")
		{
			AdminShui.SetActive(true);
		}
		else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_HotSymbol == "firePrincess")
		{
			AdminFirePrincess.SetActive(true);
		}
		else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_HotSymbol == "medusa")
		{
			AdminMedusa.SetActive(true);
		}
	}
	
	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		if(EventId == EM_GAMEEVENT.CanSpin)
		{
		}

		if(EventId == EM_GAMEEVENT.FreeSpinClickSpin)
		{
		}

		if(EventId == EM_GAMEEVENT.slotsInfoChange)
		{
			float a = m_ControlMgr.m_DBMgr.m_slotsDB.V_HotSymbolBonusPer*m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
			if(a-(int)a>0)
			{
				SymbolLabPer.text = "$" + a.ToString("n2");
			}
			else
			{
				SymbolLabPer.text = "$" + a.ToString("n0");
			}
		}
	}

	// Update is called once per frame
	void Update () 
	{
		m_Refresh += Time.deltaTime;

		if(m_Refresh >= 1)
		{
			// Subtracting one instead of zeroing keeps the leftover fraction, so the ticks stay
			// aligned with real seconds.
			m_Refresh--;

			m_SymbolTime--;
			ShowSymbol();

			// Deactivating the object also stops further Update calls.
			if(m_SymbolTime<0)
			{
				m_SymbolTime = 0;
				SymbolLab.enabled = false;

				this.gameObject.SetActive(false);
				m_ControlMgr.m_DBMgr.m_slotsDB.V_IfHotSymbol = false;
			}
			
		}


	}

	public void ShowSymbol()
	{
		TimeSpan span = new System.TimeSpan (0, 0, m_SymbolTime);
		SymbolLab.text = string.Format ("{0:00}:{1:00}", span.Minutes ,span.Seconds);
	}
}
