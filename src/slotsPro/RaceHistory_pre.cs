/*
 * Builds the race history list. It reuses row objects in m_HistoryList, creates missing ones from
 * HistoryBoxPre and hides extras, then has each needed row load its entry by index. The no-win tip
 * shows when there are no entries, and dragging is enabled only above m_CanDragMaxNum rows.
 * CleamAllHistoryObj destroys every row, so the next F_InitAllHistory creates them again.
 */
using UnityEngine;
using System.Collections.Generic;

public class RaceHistory_pre : ViewBase {
	
	public GameObject ListRoot;
	public GameObject HistoryBoxPre;
	public UIDraggablePanel ListDrag;
	public GameObject NoWinTip;
	
	
	
	private int m_NeedShowNum = 0;
	private List<RaceHistoryBox_pre> m_HistoryList = new List<RaceHistoryBox_pre>();
	
	/// <summary>
	/// Rows stack downward: y is 185 for index 0, 10 for index 1 and -165 for index 2.
	/// </summary>
	private int m_BoxHeght = -175;
	private int m_StartY = 185;
	
	/// <summary>
	/// With 2 or fewer rows the list is not draggable.
	/// </summary>
	private int m_CanDragMaxNum = 2;
	
	public void F_InitAllHistory(){
		Debug.Log("初始化历史信息");
		safeUseDB();
		
		m_NeedShowNum = m_ControlMgr.m_DBMgr.m_RaceDB.V_GetHistoryNum;
		
		if(m_NeedShowNum > 0){
			NoWinTip.SetActive(false);
		}else{
			NoWinTip.SetActive(true);
		}
		
		CheckEnoughBox();
		
		for(int i = 0; i < m_NeedShowNum ; i++){
			m_HistoryList[i].F_InitHistoryBox(i);
		}
		
		CheckCanDragItem();
	}
	
	private void CheckEnoughBox(){
		// Reactivates existing rows up to the needed count, since earlier calls may have hidden
		// them.
		for(int i = 0; i < m_NeedShowNum && i < m_HistoryList.Count; i++){
			m_HistoryList[i].gameObject.SetActive(true);
		}
		
		if(m_NeedShowNum > m_HistoryList.Count){
			for(int i = m_HistoryList.Count ; i < m_NeedShowNum; i++){
				CreateBox(i);
			}
		}else if(m_NeedShowNum < m_HistoryList.Count){
			for(int i = m_NeedShowNum; i < m_HistoryList.Count ; i++){
				m_HistoryList[i].gameObject.SetActive(false);
			}
		}
		
	}
	
	private void CreateBox(int index){
		GameObject box = (GameObject)GameObject.Instantiate(HistoryBoxPre);
		box.name = "HistoryBox_" + index;
		box.transform.parent = ListRoot.transform;
		box.transform.localPosition = new Vector3(0,m_StartY + index*m_BoxHeght,-1f);
		box.transform.localScale = new Vector3(1,1,1);
		
		// Only rows whose prefab contains RaceHistoryBox_pre are tracked.
		RaceHistoryBox_pre trTemp = box.GetComponentInChildren<RaceHistoryBox_pre>();
		
		if(trTemp != null){
			m_HistoryList.Add(trTemp);
		}
	}
	
	private void CheckCanDragItem(){
		if(m_NeedShowNum > m_CanDragMaxNum){
			ListDrag.enabled = true;
		}else{
			ListDrag.enabled = false;
		}
	}
	
	public void CleamAllHistoryObj(){
		for(int i = 0;i < m_HistoryList.Count ; i++){
			GameObject.Destroy(m_HistoryList[i].gameObject);
		}
		m_HistoryList.Clear();
	}
	
}
