/*
 * Lists collection missions inside an alert. Start asks the level data for the missions, and a
 * CollectMission event of type 0 swaps the loading view for a scrolling list with one box per
 * mission. OnClickRankClose(lv) requests that level's bonus, clears the list and shows loading
 * again. A type 3 event applies V_CollectBoxBonus, sends OnlyAddCoinAdmin, and after a
 * three-second delay fetches the missions again. Types 1 and 4, and the Escape close event, end
 * the alert with the forgo result.
 */
using UnityEngine;
using System.Collections.Generic;

public class CollectMission_pre : ViewBase,AlertHandler,EventHandler 
{
	public GameObject All;
	public GameObject LoadingAdmin;

	public GameObject CollectMissionInfo;
	public GameObject ListRoot;
	public UIDraggablePanel ListDrag;

	private int m_NeedShowNum;

	/// <summary>
	/// Vertical step between boxes: box i sits at y = 290 + i × (−126), so box 0 is at 290 and box
	/// 3 is at −88.
	/// </summary>
	private int m_BoxHeght = -126;
	private int m_StartY = 290;

	/// <summary>
	/// Dragging is turned on only when there are more boxes than this.
	/// </summary>
	private int m_CanDragMaxNum = 4;

	private List<CollectMissionInfo_pre> m_BagInfoList = new List<CollectMissionInfo_pre>();

	private bool m_EndDeLayBonus;
	private float m_DelayBonusEndGo = 0;
	private float m_DelayBonusEndTime = 3;

	public void F_ShowAlert (string Parameter)
	{
		safeUseDB();

		RegisterEventHandle (EM_GAMEEVENT.EscCloseAlert, this);
		RegisterEventHandle (EM_GAMEEVENT.CollectMission,this);
	}
	
	public void F_ClosedAlert ()
	{
		
	}

	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		if(EventId == EM_GAMEEVENT.EscCloseAlert)
		{
			OnClickClose();
		}

		if(EventId == EM_GAMEEVENT.CollectMission)
		{
			int ttype = int.Parse(Parameter1);

			if(ttype == 0)
			{
				All.SetActive(true);
				LoadingAdmin.SetActive(false);
				InitCollectMission();
			}
			else if(ttype == 1)
			{
				OnClickClose();
			}
			else if(ttype == 3)
			{
				m_EndDeLayBonus = true;
				m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(m_ControlMgr.m_DBMgr.m_LvDB.V_CollectBoxBonus);
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin,m_ControlMgr.m_DBMgr.m_LvDB.V_CollectBoxBonus.ToString(),"true");
			}
			else if(ttype == 4)
			{
				OnClickClose();
			}

		}

	}

	private void OnClickClose()
	{
		UnregisterObjEvent (this);
		m_ControlMgr.m_AlertMgr.F_SetAlertRetVal (EM_AlertRetVal.forgo, string.Empty, string.Empty);
	}

	// Use this for initialization
	void Start () 
	{
		m_ControlMgr.m_DBMgr.m_LvDB.F_GetCollectMission();		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(m_EndDeLayBonus)
		{
			m_DelayBonusEndGo+=Time.deltaTime;
			
			if(m_DelayBonusEndGo > m_DelayBonusEndTime)
			{
				m_EndDeLayBonus = false;
				m_DelayBonusEndGo = 0;
				
				m_ControlMgr.m_DBMgr.m_LvDB.F_GetCollectMission();
			}
		}

	}

	private void InitCollectMission()
	{
		// The scroll position is reset to the top before the list is rebuilt.
		ListDrag.verticalScrollBar.scrollValue = 0;
		
		m_NeedShowNum = m_ControlMgr.m_DBMgr.m_LvDB.V_CollectMission.Count;

		for(int i = 0; i<m_NeedShowNum; i++)
		{
			CreateBox(i);
		}
		
		CheckCanDragItem ();
	}

	private void CreateBox (int index)
	{
		GameObject tFrame = Instantiate(CollectMissionInfo) as GameObject;
		tFrame.name = "RankBox_"+index;
		tFrame.transform.parent = ListRoot.transform;
		tFrame.transform.localPosition = new Vector3(0,m_StartY+index*m_BoxHeght,-1);
		// Setting the parent keeps the world scale, so the local scale is forced back to one.
		tFrame.transform.localScale = new Vector3 (1, 1, 1);
		
		CollectMissionInfo_pre tComponent = tFrame.GetComponent<CollectMissionInfo_pre>();
		
		// Only boxes that carry the component go into m_BagInfoList, and so only they are
		// destroyed later by CleanAllObjAndRes.
		if(tComponent != null)
		{
			tComponent.F_InitCollectMisInfo(this.gameObject,index);
			m_BagInfoList.Add(tComponent);
		}
	}

	private void CheckCanDragItem() 
	{
		if(m_NeedShowNum > m_CanDragMaxNum)
		{
			this.ListDrag.enabled = true;
		}
		else
		{
			this.ListDrag.enabled = false;
		}
    }

	private void CleanAllObjAndRes()
	{
		int count = m_BagInfoList.Count;

		for(int i = 0; i<count; i++)
		{
			Destroy (m_BagInfoList[i].gameObject);
		}

		m_BagInfoList.Clear();
	}

	private void OnClickRankClose(string lv)
	{
		m_ControlMgr.m_DBMgr.m_LvDB.F_GetCollectMissionBonus(lv);		

		CleanAllObjAndRes();
		
		All.SetActive(false);
		LoadingAdmin.SetActive(true);

	}
}
