/*
 * Inbox alert. Start creates one row per V_NewInfoNum, stacking each row below the previous one by
 * that row's V_BoxH. It then turns dragging on only when the summed row heights exceed m_CanDragY.
 * Esc or F_ClosedAlert unregisters events and reports forgo.
 */
using UnityEngine;
using System.Collections.Generic;

public class InBoxInfo_pre : ViewBase,AlertHandler,EventHandler {
	public GameObject InfoPre;
	public Transform ListRoot;
	public UIDraggablePanel RootDraggable;
	
	/// <summary>
	/// m_StartY is the y of the next row and moves down as rows are added. Rows 40 and 60 high put
	/// row 0 at 150, row 1 at 110 and row 2 at 50.
	/// </summary>
	private float m_StartY = 150;
	private float m_CanDragY = 450;
	
	private List<InBoxListBox_pre> m_infoList = new List<InBoxListBox_pre>();
	
	private void Start()
	{
		safeUseDB();
		RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert,this);
		
		ShowInfoList();
		CheckNeedDrag();
	}
	
	public void HandleEventMsg (EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		if(EventId == EM_GAMEEVENT.EscCloseAlert)
		{
			OnClickClose();
		}
	}
	
	#region AlertHandler接口实现
	public void F_ShowAlert (string Parameter)
	{
		
	}

	public void F_ClosedAlert ()
	{
		safeUseDB();
		OnClickClose();
	}
	#endregion 
	
	private void ShowInfoList()
	{
		Debug.Log(m_ControlMgr.m_DBMgr.m_SettingDB.V_NewInfoNum);
		int infoNum = m_ControlMgr.m_DBMgr.m_SettingDB.V_NewInfoNum;
		for(int i = 0 ; i < infoNum ; i++)
		{
			CreateInfo(i);
			// Rows are matched to m_infoList by the same index i that created them.
			m_StartY -= m_infoList[i].V_BoxH;
		}
	}
	
	private void CreateInfo(int index)
	{
		GameObject ob = GameObject.Instantiate(InfoPre) as GameObject;
		ob.name = "new_" + index;
		ob.transform.parent = ListRoot;
		ob.transform.localPosition = new Vector3(0,m_StartY,-1);
		ob.transform.localScale = new Vector3(1,1,1);
		InBoxListBox_pre inBoxScr = ob.GetComponent<InBoxListBox_pre>();
		if(inBoxScr!= null)
		{
			inBoxScr.F_InitInfo(index);
			m_infoList.Add(inBoxScr);
		}
	}
	
	
	
	/// <summary>
	/// 检查是否需要可以托拽
	/// </summary>
	private void CheckNeedDrag()
	{
		float dragH = 0;
		for(int i = 0 ; i < m_infoList.Count ; i++)
		{
			// Sums each row's BoxSize height. Three rows of 200 give 600, which exceeds 450, so
			// dragging is enabled.
			dragH += m_infoList[i].BoxSize.size.y;
		}
		
		if(dragH > m_CanDragY)
		{
			RootDraggable.enabled = true;
		}
		else
		{
			RootDraggable.enabled = false;
		}
	}
	
	private void OnClickClose()
	{
		UnregisterObjEvent(this);
		m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo);	
	}
}
