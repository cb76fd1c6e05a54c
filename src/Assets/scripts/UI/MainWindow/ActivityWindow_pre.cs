/*
 * Builds and runs a horizontal carousel of promotion panels with a row of page dots, one panel per
 * propaganda entry in the setting database. InitWindows creates each panel and its background dot,
 * records which entries are type 0, and then adds a single selection dot. MovePoint keeps
 * m_NowIndex and that dot in step with the panel on show. OnClickActivity branches on the current
 * entry's type to open alerts, links, purchases or mission events. The ActiveOk event rebuilds
 * everything when the propaganda change flag is set and the carousel is idle, and it refreshes the
 * countdowns that Update ticks down once per second.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ActivityWindow_pre : ViewBase, EventHandler 
{	
	public GameObject loading;
	
	public UICenterOnChild_Old	MyMove;
	public GameObject			ActivityPre;
	public Transform			ActivityRoot;
	
	public Transform 			PointRoot;
	public GameObject 			PointPre;
	/// <summary>
	/// Count of panels created since the last clear. CreatActivityPanel increments it and InitPoint
	/// uses it to center the dot row.
	/// </summary>
	int							m_ActivityWindowNum = 0;
	GameObject 					m_MovePoint;
	/// <summary>
	/// Propaganda index of the selected panel. MovePoint sets it and OnClickActivity reads it.
	/// </summary>
	int							m_NowIndex = 0;
	
	SettingDB.PropagandaInfo	m_PropagandaInfo;
	SettingDB.PropagandaInfo	m_PropagandaInfo2;
	GameObject					m_scenceInfo;
	float[] 					m_PassTime;
	
	List<GameObject> 			PointLists = new List<GameObject>();
	/// <summary>
	/// Local spacing between dots. m_ActivityWidth below is the spacing between panels.
	/// </summary>
	float						m_PointWidth = 20;
	int							m_ActivityWidth = 245;
	/// <summary>
	/// Background dot positions in creation order, with entry i at x = -m_PointWidth*i. MovePoint
	/// reads this list in reverse.
	/// </summary>
	List<Vector2>				m_MovePointList = new List<Vector2>();
	
	/// <summary>
	/// False between OnPressPanel and OnReleasePanel, which blocks a rebuild from ActiveOk while a
	/// panel is held.
	/// </summary>
	bool						m_IfCanMove = true;
	
	List<ActivityPanel_pre>		m_ActivityPanelList = new List<ActivityPanel_pre>();
	/// <summary>
	/// m_activeInfo and m_ActiveIndex_List run parallel to m_current_intList, which holds the
	/// propaganda indices of type 0 entries. m_Dic maps such a propaganda index to its slot in
	/// those lists.
	/// </summary>
	List<SettingDB.ActivityInfo> m_activeInfo = new List<SettingDB.ActivityInfo>();
	List<int>					m_current_intList = new List<int>();
	List<int>					m_ActiveIndex_List = new List<int>();
	Dictionary<int, int>		m_Dic = new Dictionary<int, int>();
	
	/// <summary>
	/// Timer state for the type 9 link: Update waits m_UrlTime seconds after the link opens before
	/// it checks the app.
	/// </summary>
	private bool				m_IfStartUrl = false;
	private float				m_UrlGo = 0;
	private float				m_UrlTime = 2;
	
	private int					m_AmaZonType;
	private string				m_AmaZonPid = string.Empty;
	private bool				m_StartBuy = false;
	
	void Start () 
	{
		safeUseDB();
		//registe event
		RegisterEventHandle(EM_GAMEEVENT.ActiveOk, this);
		RegisterEventHandle(EM_GAMEEVENT.PayOver, this);
		
		//we recreat the window only when you first into the game or some buyed event in this level ended.
		if(m_ControlMgr.m_DBMgr.m_SettingDB.v_IfChangePropaganda == true)
		{
			// Clearing the flag before InitWindows means the next ActiveOk will not rebuild again
			// for the same change.
			m_ControlMgr.m_DBMgr.m_SettingDB.v_IfChangePropaganda = false;
		}
		//init all panel
		
		InitWindows();
		
		// Starts with the loading overlay hidden and any pending timeout cancelled.
		DisableLoading();
	}
	
	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		if(EventId == EM_GAMEEVENT.ActiveOk)
		{
			//we recreat the window only when you Exit the game or some buyed event in this level ended.
			if((MyMove.m_IfMove == false) && m_IfCanMove && m_ControlMgr.m_DBMgr.m_SettingDB.v_IfChangePropaganda == true)
			{
				// The flag is reset before the rebuild so later events do not repeat it. If MyMove
				// is moving or a panel is pressed, the rebuild waits for a later ActiveOk while
				// the flag stays set.
				m_ControlMgr.m_DBMgr.m_SettingDB.v_IfChangePropaganda = false;
				ClearAllPanel();
				InitWindows();
			}
			
			//refresh the active time.
			if(m_current_intList.Count > 0)
			{
				// Both lists are refilled from scratch to stay index-aligned with
				// m_current_intList. An entry with an empty value gets -1 and null placeholders
				// instead of being dropped, which keeps that alignment.
				m_activeInfo.Clear();
				m_ActiveIndex_List.Clear();
				for(int i=0;i< m_current_intList.Count;i++)
				{
					if(m_ControlMgr.m_DBMgr.m_SettingDB.F_GetPropagandaByIndex(m_current_intList[i]).PropagandaValue == string.Empty)
					{
						m_ActiveIndex_List.Add(-1);
						m_activeInfo.Add(null);
						continue;
					}
					
					// The value is parsed as an integer id, and Int32.Parse throws on non-numeric
					// text. The returned index is treated as one-based, so a lookup result of 3
					// reads active entry 2.
					m_ActiveIndex_List.Add(m_ControlMgr.m_DBMgr.m_SettingDB.F_GetActiveByEidIndex(Int32.Parse(m_ControlMgr.m_DBMgr.m_SettingDB.F_GetPropagandaByIndex(m_current_intList[i]).PropagandaValue)));
					m_activeInfo.Add(m_ControlMgr.m_DBMgr.m_SettingDB.F_GetActiveByIndex(m_ActiveIndex_List[i]-1));
				}
			}
			
		}
		else if(EventId == EM_GAMEEVENT.PayOver)
		{
			DisableLoading();
		}
	}
	
	void Update()
	{
		for(int i=0;i<m_activeInfo.Count;i++)
		{
			if(m_activeInfo[i]  != null && m_activeInfo[i].CountTime > 0)
			{
				// Adds up frame time and moves one whole second into CountTime, keeping the
				// remainder. For example, frames of 0.4 s give 0.4, 0.8 and 1.2, after which
				// PassTime is 0.2 and CountTime has dropped by one. Entries that reach 0 stop
				// ticking.
				m_activeInfo[i].PassTime += Time.deltaTime;
				if(m_activeInfo[i].PassTime > 1.0f)
				{
					m_activeInfo[i].PassTime-=1;
					m_activeInfo[i].CountTime-=1;
				}
			}
		}
		
		if(m_IfStartUrl)
		{
			m_UrlGo += Time.deltaTime;
			if(m_UrlGo >= m_UrlTime)
			{
				m_IfStartUrl = false;
				m_UrlGo = 0;
				
				// Once m_UrlTime has passed, the stored link details in SettingDB are cleared. The
				// coin grant runs only if the target app is now installed and IfGoogleBag is still
				// set, and clearing IfGoogleBag first limits the grant to one per click.
				m_ControlMgr.m_DBMgr.m_SettingDB.V_GoogleNum = string.Empty;
				m_ControlMgr.m_DBMgr.m_SettingDB.V_GoogleFileNum = string.Empty;
				
				if(m_ControlMgr.m_PhoneHelper.F_IsAppInstalled(m_ControlMgr.m_PhoneHelper.GoogleNum) && m_ControlMgr.m_PhoneHelper.IfGoogleBag == true)
				{
					m_ControlMgr.m_PhoneHelper.IfGoogleBag = false;
					m_ControlMgr.m_DBMgr.m_LvDB.F_GetGoogleCoins(m_ControlMgr.m_PhoneHelper.GoogleFileNum);
				}
			}
		}
	}
	
	void InitWindows()
	{
		// Built in order: all panels and background dots first, then the single selection dot,
		// which needs the full position list and the panel count.
		m_current_intList.Clear();
		m_Dic.Clear();
		//init the panel
		for(int i=0;i<m_ControlMgr.m_DBMgr.m_SettingDB.V_PropagandaInfoNum;i++)
		{
			m_PropagandaInfo = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetPropagandaByIndex(i);
			CreatActivityPanel(i, m_PropagandaInfo.Id, m_PropagandaInfo.type, m_PropagandaInfo.PropagandaImg);
			
			if(m_PropagandaInfo.type == 0)
			{
				m_current_intList.Add(i);
				// For example, types [1,0,7,0] give m_current_intList [1,3] and m_Dic {1:0, 3:1}.
				// The clears above let a rebuild reuse the same keys.
				m_Dic.Add(i, m_current_intList.Count-1);
			}
			else if(m_PropagandaInfo.type == 9)
			{
				// Type 9 values are underscore-separated: part 0 becomes the panel label here, and
				// OnClickActivity uses part 1 as the app id and part 2 as the link. Indexing
				// m_ActivityPanelList by i assumes every earlier prefab carried ActivityPanel_pre.
				string[] text = m_PropagandaInfo.PropagandaValue.Split('_');
				m_ActivityPanelList[i].InitLab(text[0]);
			}
		}
		
		//init the puan fanwei
		InitPoint(0, "Select");
	}
	
	void OnPressPanel()
	{
		m_IfCanMove = false;
	}
	
	void OnReleasePanel()
	{
		m_IfCanMove = true;
	}
	
	void OnClickActivity()
	{
		// Dispatches on the type of the panel at m_NowIndex. Type 2 and any unlisted type do
		// nothing.
		int type = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetPropagandaByIndex(m_NowIndex).type;
		switch(type)
		{
		case 0:
			// Needs m_ActiveIndex_List filled by an earlier ActiveOk. m_Dic turns the propaganda
			// index into its slot there, and -1 marks an entry with no active id, so no alert
			// opens. The alert receives the zero-based active index as text.
			if(m_ActiveIndex_List[m_Dic[m_NowIndex]] != -1)
			{
				m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ActiveInfoBox, (m_ActiveIndex_List[m_Dic[m_NowIndex]] - 1).ToString(), null, string.Empty, true);
			}
			
			break;
			
		case 10:
			
			// The entry's value is opened directly as a link.
			Application.OpenURL(m_ControlMgr.m_DBMgr.m_SettingDB.F_GetPropagandaByIndex(m_NowIndex).PropagandaValue);
			
			break;

		case 11:
			//invite window
			m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.InviteSystem, string.Empty, null, string.Empty, true);
			m_ControlMgr.m_PhoneHelper.GetEventTrack("click_facebook", "CLICK", "UI", 1);
			break;
			
		case 2:
			break;
			
		case 1:
			//vip system info
			m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.VipShowInfo, string.Empty , null, string.Empty, true);
			break;
			
		case 3:
			//card system info
			m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.CardInfo, "0", null,string.Empty, true);
			break;
			
		case 4:
			//first purchase
			m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FirstPurch, string.Empty, null,string.Empty, true);
			break;
			
		case 5:
			//fund
			m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FundInfo, "0", null, string.Empty, true);
			break;

		case 6:
			//Pet
			m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShopNew2, "0", null, string.Empty, true);
			break;

		case 7:
			//payment order
			if(Application.platform != RuntimePlatform.WindowsEditor
			   && Application.platform != RuntimePlatform.OSXEditor)
			{
				// The overlay appears only in device builds. CancelInvoke followed by Invoke
				// restarts a 30 s timeout, so repeated taps never stack timers, and PayOver can
				// hide the overlay sooner.
				loading.SetActive(true);
				CancelInvoke("DisableLoading");
				Invoke("DisableLoading", 30f);
			}
			
			m_ControlMgr.m_PhoneHelper.F_BuyItem(m_ControlMgr.m_DBMgr.m_SettingDB.F_GetPropagandaByIndex(m_NowIndex).PropagandaValue, 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", 888888);
			m_ControlMgr.m_PhoneHelper.GetEventTrack("buy_activies", "CLICK", "BUY", 1);
			break;
			
		case 8:
			//mission
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnClickMissionInWindow, m_ControlMgr.m_DBMgr.m_SettingDB.F_GetPropagandaByIndex(m_NowIndex).PropagandaValue, null);
			break;
			
		case 9:
			string[] text = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetPropagandaByIndex(m_NowIndex).PropagandaValue.Split('_');
				
			// Starts the wait that Update watches. Resetting m_UrlGo makes a second tap restart
			// the full delay.
			m_IfStartUrl = true;
			m_UrlGo = 0;
				
			//sent local data
			m_ControlMgr.m_PhoneHelper.IfGoogleBag = true;
			m_ControlMgr.m_PhoneHelper.GoogleNum = text[1];
			m_ControlMgr.m_PhoneHelper.GoogleFileNum = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetPropagandaByIndex(m_NowIndex).Id;
			
			// SettingDB keeps its own copies alongside PhoneHelper's, and Update clears the
			// SettingDB copies when the wait ends.
			m_ControlMgr.m_DBMgr.m_SettingDB.V_GoogleNum = m_ControlMgr.m_PhoneHelper.GoogleNum;
			m_ControlMgr.m_DBMgr.m_SettingDB.V_GoogleFileNum = m_ControlMgr.m_PhoneHelper.GoogleFileNum;
				
			Application.OpenURL(text[2]);
			break;
			
		default:
			break;
		}
	}
	
	void DisableLoading()
	{
		// Cancels any pending timeout, so a manual hide is not followed by a second call.
		CancelInvoke("DisableLoading");
		loading.SetActive(false);
	}
	
	void CreatActivityPanel(int index, string id, int type, string image)
	{
		// Each panel adds its background dot first, so m_MovePointList grows in step with panel
		// indices.
		InitPointBg(index, "SelectBg");
		
		GameObject go = null;
		go = (GameObject)Instantiate(ActivityPre);
		go.name = "ActivityPre_" + index;
		go.transform.parent = ActivityRoot.transform;
		// Panels sit side by side m_ActivityWidth apart, so index 2 lands at x = 490.
		go.transform.localPosition = new Vector3(m_ActivityWidth*index, 0, 0);
		go.transform.localScale = new Vector3(1, 1, 1);
		
		UIButtonMessage[] uiButtons = go.GetComponents<UIButtonMessage>();
		foreach(UIButtonMessage uiButton in uiButtons)
		{
			// Retargets every UIButtonMessage on the new panel so the messages they send reach
			// this window's methods.
			uiButton.target = this.gameObject;
		}
		
		ActivityPanel_pre myPanel = go.GetComponent<ActivityPanel_pre>();
		if(myPanel != null)
		{
			myPanel.InitActivityPanel(index, id, type, image);
			m_ActivityPanelList.Add(myPanel);
		}
		else
		{
			Debug.LogError("ActivePanel Lost !");
		}
		
		// Counted even when the panel component is missing, so this count can exceed
		// m_ActivityPanelList.Count.
		m_ActivityWindowNum ++;
	}
	
	void ClearAllPanel()
	{
		// Undoes InitWindows by resetting the count and removing the selection dot, the panels,
		// the background dots and the dot positions, so the next build starts again from index 0.
		m_ActivityWindowNum = 0;
		
		Destroy(m_scenceInfo.gameObject);
		
		if(m_ActivityPanelList.Count > 0)
		{
			for(int i=0;i<m_ActivityPanelList.Count;i++)
			{
				Destroy(m_ActivityPanelList[i].gameObject);
			}
			m_ActivityPanelList.Clear();
		}
		
		if(PointLists.Count > 0)
		{
			for(int i=0;i<PointLists.Count;i++)
			{
				Destroy(PointLists[i].gameObject);
			}
			PointLists.Clear();
		}
		m_MovePointList.Clear();

	}
	
	void InitPoint(int index, string SprieName)//yuandian
	{
		m_scenceInfo = (GameObject)Instantiate(PointPre);
		m_scenceInfo.name = "Point_"+index;
		m_scenceInfo.transform.parent = PointRoot.transform;
		m_scenceInfo.transform.localPosition = new Vector3(-m_PointWidth*index, 0, -2);		
		m_scenceInfo.transform.localScale = new Vector3(21f, 21f, 1);
		m_scenceInfo.GetComponent<UISprite>().spriteName = SprieName;
		
		// Snaps the selection dot to the last recorded position, the same spot that MovePoint(0)
		// gives.
		MovePointAdd(m_scenceInfo);
		
		// Shifts the dot row right by half its span to center it. With 5 panels the shift is
		// (5-1)*20/2 = 40, which turns dot x values 0 to -80 into 40 to -40.
		PointRoot.transform.localPosition = new Vector3(0 + (float)(m_ActivityWindowNum - 1 ) * m_PointWidth / 2.0f, PointRoot.transform.localPosition.y, PointRoot.transform.localPosition.z);
	}
	
	void InitPointBg(int index, string SprieName)//yuandian
	{
		GameObject go = null;
		go = (GameObject)Instantiate(PointPre);
		go.name = "Point_"+index;
		go.transform.parent = PointRoot.transform;
		// Background dots run right to left by index at z -1, while the selection dot uses z -2.
		go.transform.localPosition = new Vector3(-m_PointWidth*index, 0, -1);		
		go.transform.localScale = new Vector3(21f, 21f, 1);
		go.GetComponent<UISprite>().spriteName = SprieName;
		PointLists.Add(go);
		
		MovePointListAdd(go.transform.localPosition.x, go.transform.localPosition.y);
	}
	
	public void MovePointListAdd(float x, float y)
	{
		Vector2 pointInfo = new Vector2(x, y);
		m_MovePointList.Add(pointInfo);
	}
	
	public void MovePointAdd(GameObject MovePoint)
	{
		m_MovePoint = MovePoint;
		// With no recorded positions, the dot keeps the position InitPoint gave it.
		if(m_MovePointList.Count > 0)
		{
			m_MovePoint.transform.localPosition = new Vector3(m_MovePointList[m_MovePointList.Count -1].x, m_MovePointList[m_MovePointList.Count -1].y, -2);
		}
	}
	
	public void MovePoint(int index)
	{
		// Wraps only one step past either end: with 5 dots, -1 becomes 4 and 5 becomes 0. Indices
		// further out are not brought back into range.
		if(index < 0)
		{
			index += m_MovePointList.Count;
		}
		
		if(index >= m_MovePointList.Count)
		{
			index -= m_MovePointList.Count;
		}
		
		m_NowIndex = index;
		
		// Reads the list in reverse because the dots were laid out right to left. Index 0 takes
		// entry Count-1, the leftmost dot, so panel order and dot order match from left to right.
		Vector2 pointInfo = m_MovePointList[m_MovePointList.Count - (index + 1)];
		m_MovePoint.transform.localPosition = new Vector3(pointInfo.x, pointInfo.y, -2);
	}
}
