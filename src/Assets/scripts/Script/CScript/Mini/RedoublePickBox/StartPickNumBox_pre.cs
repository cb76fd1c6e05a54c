/*
 * Builds the start screen of the pick game and runs its reveal sequence. Start creates one
 * SelectPicksBtn_pre for each entry of the StartBtnInfo setting. The first click stores the chosen
 * index, requests mini game info from the data manager and disables every button created. When
 * miniGameOk arrives, the chosen button gets the number at the index the data manager returns. Two
 * seconds later the other buttons get the remaining numbers, and two seconds after that ViewObj is
 * told to close the start box.
 */
using UnityEngine;
using System.Collections.Generic;

public class StartPickNumBox_pre : ViewBase , EventHandler {
	public GameObject ViewObj ;
	
	public GameObject SelectPicks_pre ;
	public Transform BtnRoot ;
	
	private List<string> PicksBtnPos ;
	private List<int> m_startInfo = null ;
	
	/// <summary>
	/// A value of -1 means no pick yet, so only the first click is accepted. ShowSelectBtn uses
	/// this value as a list index, so miniGameOk is expected only after a click.
	/// </summary>
	private int m_SelectIndex = -1 ;
	
	private bool m_isShowSelectPicks = false ;
	private float m_TimeCount = 0.0f ;
	private float m_TimeDaly = 2.0f ;
	
	private bool m_isAllShowPicks = false ;
	private float m_WaitCount = 0.0f ;
	private float m_WaitDaly = 2.0f ;
	
	List<SelectPicksBtn_pre> m_CanSelectPicks = new List<SelectPicksBtn_pre>();
	
	private int m_ShowIndex = -1 ;
	void Start()
	{
		RegisterEventHandle(EM_GAMEEVENT.miniGameOk, this );
		
		GetGameStartBtnInfo() ;
	}
	
	void Update()
	{
		if(m_isShowSelectPicks){
			m_TimeCount += Time.deltaTime ;
			// The two timers run one after the other: ShowAnotherSelect runs 2 s after the chosen
			// number appears, and CloseStartBox 2 s later, about 4 s in all.
			if(m_TimeCount >= m_TimeDaly){
				m_isShowSelectPicks = false ;
				m_isAllShowPicks = true;
				
				m_TimeCount = 0.0f ;
				ShowAnotherSelect();
			}	
		}	
		
		if(m_isAllShowPicks){
			m_WaitCount += Time.deltaTime ;
			if(m_WaitCount >= m_WaitDaly){
				m_isAllShowPicks = false ;
				m_WaitCount = 0.0f ;
				
				ViewObj.SendMessage("CloseStartBox");
			}
		}
	}
	
	private void ClickPicksBtn(int index)
	{
		if(m_SelectIndex == -1){
			m_SelectIndex = index ;
			
			//设置玩家选择点击的位置与显示内容
			m_ControlMgr.m_DBMgr.m_RedoubleDB.F_GetMiniGameInfo();
			
			for(int i=0 ; i<m_CanSelectPicks.Count ; i++){
				BoxCollider nowBox = m_CanSelectPicks[i].gameObject.GetComponent<BoxCollider>() ;
				// Every button loses its collider, so no other box can be clicked while the result
				// is pending.
				nowBox.enabled = false ;
			}	
		}
		
	}
	
	public void HandleEventMsg (EM_GAMEEVENT EventId , string Parameter1 , string Parameter2){
		if(EventId == EM_GAMEEVENT.miniGameOk)
		{
			
			//设置服务器AI计算的结果  与 玩家选择后 显示给玩家的位置
			m_startInfo = m_ControlMgr.m_DBMgr.m_RedoubleDB.F_GetGameNumInfoByScence(0) ;
			m_ShowIndex = m_ControlMgr.m_DBMgr.m_RedoubleDB.F_GEtGameEndInfoByScence(0);
			ShowSelectBtn();	
		}
	}
	
	private void GetGameStartBtnInfo()
	{
		//获取该关卡内可选择次数的位置
		string[] Info = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.StartBtnInfo.Split(new char[1]{'|'}) ;
		// Entries are separated by '|'; each one becomes one button, and its position in the list
		// is the button's index.
		PicksBtnPos = new List<string>(Info) ;	
		
		//根据可选择的次数，创建相应个数的可选择积分的button
		for(int i=0 ; i<PicksBtnPos.Count ; i++){
			CreatePicksBtn(i , PicksBtnPos[i]);
		}
	}
	
	private void CreatePicksBtn(int index , string info)
	{
		// Each entry needs nine comma-separated fields in this order: x, y, cover image, label x,
		// label y, label scale x, label scale y, score image x, score image y. float.Parse uses
		// the current culture's decimal separator.
		string[] pos = info.Split(new char[1]{','}) ;
		
		float x = float.Parse(pos[0]) ;
		
		float y = float.Parse(pos[1]) ;
		
		string img = pos[2] ;
		//选择后显示的图
		string pickImg =  m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.SelectPicks ;
		//如果没有被选中的显示图
		string notpick = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.NotPicks ;
		//字体的信息
		float fontX = float.Parse(pos[3]) ;
		float fontY = float.Parse(pos[4]) ;
		
		float fontSizeX = float.Parse(pos[5]) ;
		float fontSizeY = float.Parse(pos[6]) ;
		
		//图中心的位置
		float conX = float.Parse(pos[7]) ;
		float conY = float.Parse(pos[8]) ;
		
		//创建基本Button 并摆放好位置
		GameObject newBox = (GameObject)Instantiate(SelectPicks_pre);
		newBox.name = "new_" + index ;	
		newBox.transform.parent =  this.transform;
		newBox.transform.localPosition = new Vector3(x, y , -1.0f) ;
		newBox.transform.localScale = new Vector3(1.0f , 1.0f , 1.0f);
		
		//脚本是否可以初始化，初始化游戏
		SelectPicksBtn_pre newPicksBtnCom = newBox.GetComponent<SelectPicksBtn_pre>() ;
		// A prefab without SelectPicksBtn_pre leaves the object in the scene but not in
		// m_CanSelectPicks, so later list positions no longer match button indexes.
		if(newPicksBtnCom != null){
			newPicksBtnCom.F_InitBox(index , img , pickImg , notpick , fontX , fontY , fontSizeX , fontSizeY , conX , conY) ;
			m_CanSelectPicks.Add(newPicksBtnCom);
		}
	}
	
	private void ShowSelectBtn()
	{
		string num = m_startInfo[m_ShowIndex].ToString() ;
		m_CanSelectPicks[m_SelectIndex].F_SetPicksNum(num);
		
		m_isShowSelectPicks = true ;
		
	}
	
	private void ShowAnotherSelect()
	{
		List<int> NotSelect = new List<int>(m_startInfo) ;
		// List.Remove drops only the first equal value. For example, numbers [3,5,3,8] with
		// m_ShowIndex 2 show 3 on the picked button and leave [5,3,8], which are handed out in
		// button order. There must be at least as many numbers left as there are unpicked buttons.
		NotSelect.Remove(m_startInfo[m_ShowIndex]);
		
		int num = 0 ;
		for(int i=0 ; i<m_CanSelectPicks.Count ; i++){
			if(m_CanSelectPicks[i].m_BtnStyle != SelectPicksBtn_pre.PicksGameStartType.PicksNum){
				m_CanSelectPicks[i].F_SetPicksNum(NotSelect[num].ToString());
				num ++ ;
			}
		}
	}
}
