/*
 * Plays a rank-up effect when an AddRank event arrives. The 1-based rank type in Parameter1 picks
 * one effect object and its position tween, which slides in from a per-type offset to the origin,
 * and V_ClickTop1 records that type. AddRankEff events show or hide RankEff according to the
 * V_RankEff setting. Closing the effect while V_IfFirstTop is set raises a one-time Top100 alert.
 */
using System;
using UnityEngine;

public class AddRank_pre : ViewBase,EventHandler
{
	public GameObject RankEff;

	public GameObject[] EffList;
	public TweenPosition[] EffListPos;

	/// <summary>
	/// Zero-based index of the effect opened last; OnClickClose uses it to hide that same effect.
	/// </summary>
	private int m_Type;

	private bool m_IfDelayTop = true;
	private float m_DelayGoTop = 115f;
	private float m_DelayTimeTop = 120f;

	

	public void HandleEventMsg(EM_GAMEEVENT EventId,string Parameter1,string Parameter2)
	{
		if(EventId == EM_GAMEEVENT.AddRank)
		{
			// Parameter1 "3" gives index 2, and a value beyond the arrays' length throws when they
			// are indexed.
			m_Type = int.Parse(Parameter1)-1;
			// The tween is reset before its endpoints change so that it replays from the new
			// start.
			EffListPos[m_Type].Reset();
			Vector3 tFrom = Vector3.zero;
            if (m_Type==0)
	        {
	         	tFrom = new Vector3(566,-266,-35);        
                 m_ControlMgr.m_DBMgr.m_SettingDB.V_ClickTop1=1;
	        }
            else if (m_Type == 1)
            {
                tFrom = new Vector3(10, -613, -35);
                m_ControlMgr.m_DBMgr.m_SettingDB.V_ClickTop1 = 2;
            }
            else if (m_Type == 2)
            {
                tFrom = new Vector3(566, -263, -35);
                m_ControlMgr.m_DBMgr.m_SettingDB.V_ClickTop1 = 3;
            }
            else if (m_Type == 3)
            {
                tFrom = new Vector3(566, -402, -35);
                m_ControlMgr.m_DBMgr.m_SettingDB.V_ClickTop1 = 4;
                
            }
            else if (m_Type == 4)
            {
                tFrom = new Vector3(566, -402, -35);
                m_ControlMgr.m_DBMgr.m_SettingDB.V_ClickTop1 = 5;
            }
			
			EffListPos[m_Type].from = tFrom;
			EffListPos[m_Type].to =new Vector3(0,0,0);
			EffListPos[m_Type].enabled =true;
			EffList[m_Type].SetActive(true);

		}
		else if(EventId == EM_GAMEEVENT.AddRankEff)
		{
			if(m_ControlMgr.m_DBMgr.m_SettingDB.V_RankEff)
			{
				RankEff.SetActive(true);
			}
			else
			{
				RankEff.SetActive(false);
			}
		}
	}

	private void OnClickClose()
	{
		EffList[m_Type].SetActive(false);

		// Clearing V_IfFirstTop first makes the Top100 alert show only once; the alert receives
		// the 1-based type.
		if(m_ControlMgr.m_DBMgr.m_slotsDB.V_IfFirstTop != 0)
		{
			m_ControlMgr.m_DBMgr.m_slotsDB.V_IfFirstTop = 0;
			m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.Top100,(m_Type+1).ToString(),null,string.Empty);
		}
	}

	void Start () 
	{
		safeUseDB();

		RegisterEventHandle(EM_GAMEEVENT.AddRank,this);
		RegisterEventHandle(EM_GAMEEVENT.AddRankEff,this);
	}

	void Update () 
	{
		if(m_IfDelayTop)
		{
			// While m_IfDelayTop is true, this counter starts at 115 and wraps to zero each time
			// it passes 120.
			m_DelayGoTop+=Time.deltaTime;
			if(m_DelayGoTop> m_DelayTimeTop)
			{
				m_DelayGoTop = 0;
			}
		}

		

	}
}
