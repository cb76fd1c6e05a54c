/*
 * Shows a leaderboard with five ranking categories and three time ranges: week, month and all
 * time. Picking a category clears the rows, shows a waiting animation and asks the settings DB for
 * that ranking. The list is only built when the AllRankOk event arrives, which also starts a
 * once-a-second countdown tick. Switching the time range rebuilds rows from data already loaded,
 * without a new request. Rows live in m_TopInfoList and are destroyed by CleanAllObjAndRes before
 * each rebuild; closing returns Cancel to the alert manager.
 */
using UnityEngine;
using System.Collections.Generic;

public class Top100_pre :ViewBase ,AlertHandler,EventHandler{
	
	public GameObject InfoObj;
	public GameObject InfoObj1;
	public GameObject InfoObj2;
	public GameObject InfoObj3;
	public GameObject InfoObj4;
	public GameObject InfoObj5;
 
	/// <summary>
	/// Start activates one entry for each index stored in V_ListRankEff, so every stored value must
	/// be a valid index into this array.
	/// </summary>
	public GameObject [] TopListEff;
	public UILabel TitleLab;
	
	public GameObject First;
	public UILabel FirstLab;
	public GameObject TopListRoot ;
	public GameObject TopInfoPre;
	public GameObject WaitAnimObj;
	public GameObject TopDataInfo;
	public UIDraggablePanel ScrollBar;
	public GameObject Title1;
	public GameObject Title2;
	public GameObject Title3;
	public GameObject Title4;
	public GameObject Title5;
	public GameObject ThisWeek;
	public GameObject ThisMonth;
	public GameObject AllTime;
	public GameObject ThisWeekBG;
	public GameObject ThisMonthBG;
	public GameObject AllTimeBG;
	public TopInfoSelf_pre TopSelf;
	/// <summary>
	/// Current category (Top1–Top5), with m_SelLeft holding the time range; both are passed to
	/// every row and to TopSelf.
	/// </summary>
	private EM_TopStyle m_SelTop;
	private EM_TopStyle m_SelLeft;
	private List<TopInfo_pre> m_TopInfoList = new List<TopInfo_pre>();
	

	private float m_topHeight =94f;//一个topinfo的高度
	private float m_ListTopY = 191f;//第一个topinfo放的位置，以为topListRoot的y是0，这里的y就是topinfo的y
	
	/// <summary>
	/// Set when ranking data arrives and cleared when a new category is requested, so countdowns
	/// only tick while a loaded list is shown.
	/// </summary>
	private bool m_IfStartTime = false;
	private float m_TimeGo = 0;
	
	/// <summary>
	/// Category requested through F_ShowAlert (1–5), or 0 for none; it is zeroed once data arrives,
	/// so the banner appears only once.
	/// </summary>
	private int m_IfFirst = 0;
	
	
	void EndFirst()
	{
		First.SetActive(false);
	}
	//初始化
	void Start()
	{
		safeUseDB();
		RegisterEventHandle(EM_GAMEEVENT.AllRankOk, this);
		RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
		ScrollBar.onDragFinished = OnDragStop;
		
		// Week is the default range: the selected tab's button is hidden and its background shown,
		// the same pattern ShowLeftInfo uses.
		m_SelLeft = EM_TopStyle.ThisWeek;
		ThisWeek.SetActive(false);
		ThisWeekBG.SetActive(true);
		ThisMonth.SetActive(true);
		ThisMonthBG.SetActive(false);
		AllTime.SetActive(true);
		AllTimeBG.SetActive(false);
		
		// An explicit request wins; otherwise the stored V_ClickTop1 is used, and any value
		// outside 2–5 falls back to Top1. m_IfFirst only counts here if F_ShowAlert ran before
		// Start.
		if(m_IfFirst == 5)
		{
			OnClickTop5();
		}
		else if(m_IfFirst == 4)
		{
			OnClickTop4();
		}
		else if(m_IfFirst == 3)
		{
			OnClickTop3();
		}
		else if(m_IfFirst == 2)
		{
			OnClickTop2();
		}
		else if(m_IfFirst == 1)
		{
			OnClickTop1();
		}
		else if(m_ControlMgr.m_DBMgr.m_SettingDB.V_ClickTop1 == 5)
		{
			OnClickTop5();
		}
		else if(m_ControlMgr.m_DBMgr.m_SettingDB.V_ClickTop1 == 4)
		{
			OnClickTop4();
		}
		else if(m_ControlMgr.m_DBMgr.m_SettingDB.V_ClickTop1 == 3)
		{
			OnClickTop3();
		}
		else if(m_ControlMgr.m_DBMgr.m_SettingDB.V_ClickTop1 == 2)
		{
			OnClickTop2();
		}
		else
		{
			OnClickTop1();
		}
		
		for(int i =0;i<m_ControlMgr.m_DBMgr.m_SettingDB.V_ListRankEff.Count;i++)
		{
			TopListEff[m_ControlMgr.m_DBMgr.m_SettingDB.V_ListRankEff[i]].SetActive(true);
		}
	}
	
	//时间统计
	void Update()
	{
		if(m_IfStartTime)
		{
			// Subtracting 1 keeps the remainder, so frames summing to 1.03 s give one tick and
			// carry 0.03 s. Week and month countdowns both drop, whichever range is shown.
			m_TimeGo = m_TimeGo + Time.deltaTime ;
			if(m_TimeGo >= 1.0f)
			{
				m_TimeGo = m_TimeGo - 1.0f ;
				m_ControlMgr.m_DBMgr.m_SettingDB.V_WeekRankTime -- ;
				m_ControlMgr.m_DBMgr.m_SettingDB.V_MonthRankTime -- ;
				ReflushTime();
			} 
		}
	}
	
	void ShowAllRankOkInfo()
	{
		WaitAnimObj.SetActive(false);
		TopDataInfo.SetActive(true);
		OnClickTop1();
	}
	
	public void HandleEventMsg(EM_GAMEEVENT EventId,string Parameter1,string Parameter2)
	{
		if(EventId == EM_GAMEEVENT.AllRankOk)
		{
			CleanAllObjAndRes();
			if(m_IfFirst == 5)
			{
				FirstLab.text = m_ControlMgr.m_DBMgr.F_GetStrById(10368);
				First.SetActive(true);
			}
			else if(m_IfFirst == 4)
			{
				FirstLab.text = m_ControlMgr.m_DBMgr.F_GetStrById(10367);
				First.SetActive(true);
			}
			else if(m_IfFirst == 3)
			{
				FirstLab.text = m_ControlMgr.m_DBMgr.F_GetStrById(10366);
				First.SetActive(true);
			}
			else if(m_IfFirst == 2)
			{
				FirstLab.text = m_ControlMgr.m_DBMgr.F_GetStrById(10365);
				First.SetActive(true);
			}
			else if(m_IfFirst == 1)
			{
				FirstLab.text = m_ControlMgr.m_DBMgr.F_GetStrById(10347);
				First.SetActive(true);
			}
			m_IfFirst = 0;
			m_IfStartTime = true;
			m_TimeGo = 0;
			WaitAnimObj.SetActive(false);
			int TopNum = 0;
			// Row count is the stored count for the selected range; a count of 0 leaves the list
			// empty but still shows TopSelf.
			if(m_SelLeft == EM_TopStyle.ThisWeek)
			{
				TopNum = m_ControlMgr.m_DBMgr.m_SettingDB.V_WeekRankInfoNum;
			}
			else if(m_SelLeft == EM_TopStyle.ThisMonth)
			{
				TopNum = m_ControlMgr.m_DBMgr.m_SettingDB.V_MonthRankInfoNum;
			}
			else
			{
				TopNum = m_ControlMgr.m_DBMgr.m_SettingDB.V_RankInfoNum;
			}
			for(int m=0;m<TopNum;m++)
			{
				CreateOneTop(m);
			}
			ScrollBar.verticalScrollBar.scrollValue = 0f;
			TopSelf.gameObject.SetActive(true);
			TopSelf.F_initTopInfo(m_SelTop,m_SelLeft);
		}
		else if(EventId== EM_GAMEEVENT.EscCloseAlert)
		{
			OnClickClose();
		}
	}
	
	void ReflushTime()
	{
		for(int n=0;n<m_TopInfoList.Count;n++)
		{
			m_TopInfoList[n].ReflushTime();
		}
		TopSelf.ReflushTime();
	}
	
	void CreateOneTop(int index)
	{
		GameObject GameObject = (GameObject)Instantiate(TopInfoPre);
		GameObject.name = "top_"+index;
		GameObject.transform.parent = TopListRoot.transform;
		// Rows stack downward in m_topHeight steps from m_ListTopY: index 0 sits at y 191, index 3
		// at 191 - 3*94 = -91.
		GameObject.transform.localPosition = new Vector3(0,m_ListTopY-m_topHeight*index,-1f);
		GameObject.transform.localScale = new Vector3(1f,1f,1f);
		TopInfo_pre pTopInfo = GameObject.GetComponent<TopInfo_pre>();
		
		if(pTopInfo!=null)
		{
			pTopInfo.F_initTopInfo(index,m_SelTop,m_SelLeft);
			m_TopInfoList.Add(pTopInfo);
		}
	}
	
	public void F_ShowAlert(string Parameter)
	{
		if(Parameter != string.Empty)
		{
			// int.Parse throws on non-numeric text; an empty parameter leaves m_IfFirst unchanged.
			m_IfFirst = int.Parse(Parameter);
		}
	}
	
	public void F_ClosedAlert()
	{
		
	}
	
	void OnClickClose()
	{
		CleanAllObjAndRes();
		UnregisterObjEvent(this);
		ScrollBar.onDragFinished -= OnDragStop;
		m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel,string.Empty,string.Empty);
		m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("TopFBHead", true);
	}
	
	void OnDragStop()
	{
		//算出当前整数行数：
		int TmpRow = (int)(Mathf.CeilToInt(ScrollBar.verticalScrollBar.scrollValue*100));
		if(TmpRow<0)
		{
			TmpRow = 0;
		}
		else if(TmpRow>90)
		{
			TmpRow = 90;
		}
		int TmpEnd = TmpRow+10;
		if(TmpEnd>m_TopInfoList.Count)
		{
			TmpEnd = m_TopInfoList.Count;
		}


		
		for(int i=TmpRow;i<TmpEnd;i++)
		{
			m_TopInfoList[i].F_StartGetIcon();
		}
	}
	
	void ShowLeftInfo()
	{
		if(m_SelLeft == EM_TopStyle.ThisWeek)
		{
			ThisWeek.SetActive(false);
			ThisWeekBG.SetActive(true);
		}
		else 
		{
			ThisWeek.SetActive(true);
			ThisWeekBG.SetActive(false);
		}
		
		if(m_SelLeft == EM_TopStyle.ThisMonth)
		{
			ThisMonth.SetActive(false);
			ThisMonthBG.SetActive(true);
		}
		else 
		{
			ThisMonth.SetActive(true);
			ThisMonthBG.SetActive(false);
		}
		
		if(m_SelLeft == EM_TopStyle.AllTime)
		{
			AllTime.SetActive(false);
			AllTimeBG.SetActive(true);
		}
		else 
		{
			AllTime.SetActive(true);
			AllTimeBG.SetActive(false);
		}
		// Rebuilds from data already held for the new range; unlike ShowTopInfo it sends no
		// request and doesn't wait for AllRankOk.
		CleanAllObjAndRes();
		int TopNum = 0;
		if(m_SelLeft == EM_TopStyle.ThisWeek)
		{
			TopNum = m_ControlMgr.m_DBMgr.m_SettingDB.V_WeekRankInfoNum;
		}
		else if(m_SelLeft == EM_TopStyle.ThisMonth)
		{
			TopNum = m_ControlMgr.m_DBMgr.m_SettingDB.V_MonthRankInfoNum;
		}
		else
		{
			TopNum = m_ControlMgr.m_DBMgr.m_SettingDB.V_RankInfoNum;
		}
		for(int m=0;m<TopNum;m++)
		{
			CreateOneTop(m);
		}
		ScrollBar.verticalScrollBar.scrollValue = 0f;
		TopSelf.gameObject.SetActive(true);
		TopSelf.F_initTopInfo(m_SelTop,m_SelLeft);
	}
	
	void ShowTopInfo()
	{
		WaitAnimObj.SetActive(true);
		CleanAllObjAndRes();
		m_IfStartTime = false;
		// Each category hides its own title button and requests its ranking. The argument is 2 for
		// Top1, 1 for Top2 and 3–5 for Top3–Top5.
		if(m_SelTop == EM_TopStyle.Top1)
		{
			Title1.SetActive(false);
			m_ControlMgr.m_DBMgr.m_SettingDB.F_GetAllPlayerRank(2);
			TitleLab.text = m_ControlMgr.m_DBMgr.F_GetStrById(60069);
		}
		else
		{
			Title1.SetActive(true);
		}
		if(m_SelTop == EM_TopStyle.Top2)
		{
			Title2.SetActive(false);
			m_ControlMgr.m_DBMgr.m_SettingDB.F_GetAllPlayerRank(1);
			TitleLab.text = m_ControlMgr.m_DBMgr.F_GetStrById(60070);
		}
		else
		{
			Title2.SetActive(true);
		}
		if(m_SelTop == EM_TopStyle.Top3)
		{
			Title3.SetActive(false);
			m_ControlMgr.m_DBMgr.m_SettingDB.F_GetAllPlayerRank(3);
			TitleLab.text = m_ControlMgr.m_DBMgr.F_GetStrById(60071);
		}
		else
		{
			Title3.SetActive(true);
		}
		if(m_SelTop == EM_TopStyle.Top4)
		{
			Title4.SetActive(false);
			m_ControlMgr.m_DBMgr.m_SettingDB.F_GetAllPlayerRank(4);
			TitleLab.text = m_ControlMgr.m_DBMgr.F_GetStrById(60072);
		}
		else
		{
			Title4.SetActive(true);
		}
		if(m_SelTop == EM_TopStyle.Top5)
		{
			Title5.SetActive(false);
			m_ControlMgr.m_DBMgr.m_SettingDB.F_GetAllPlayerRank(5);
			TitleLab.text = m_ControlMgr.m_DBMgr.F_GetStrById(60073);
		}
		else
		{
			Title5.SetActive(true);
		}
	}
	
	void OnClickTop1()
	{
		// A click on the category already selected is ignored, so no duplicate request is sent.
		if(m_SelTop != EM_TopStyle.Top1)
		{
			m_SelTop = EM_TopStyle.Top1;
			ShowTopInfo();
		}
	}
	
	void OnClickTop2()
	{
		if(m_SelTop != EM_TopStyle.Top2)
		{
			m_SelTop = EM_TopStyle.Top2;
			ShowTopInfo();
		}
	}
	
	void OnClickTop3()
	{
		if(m_SelTop != EM_TopStyle.Top3)
		{
			m_SelTop = EM_TopStyle.Top3;
			ShowTopInfo();
		}
	}
	
	void OnClickTop4()
	{
		if(m_SelTop != EM_TopStyle.Top4)
		{
			m_SelTop = EM_TopStyle.Top4;
			ShowTopInfo();
		}
	}
	
	void OnClickTop5()
	{
		if(m_SelTop != EM_TopStyle.Top5)
		{
			m_SelTop = EM_TopStyle.Top5;
			ShowTopInfo();
		}
	}
	
	void OnClickWeek()
	{
		if(m_SelLeft != EM_TopStyle.ThisWeek)
		{
			m_SelLeft = EM_TopStyle.ThisWeek;
			ShowLeftInfo();
		}
	}
	
	void OnClickMonth()
	{
		if(m_SelLeft != EM_TopStyle.ThisMonth)
		{
			m_SelLeft = EM_TopStyle.ThisMonth;
			ShowLeftInfo();
		}
	}
	
	void OnClickAll()
	{
		if(m_SelLeft != EM_TopStyle.AllTime)
		{
			m_SelLeft = EM_TopStyle.AllTime;
			ShowLeftInfo();
		}
	}
	
	//清除运营数据
	void CleanAllObjAndRes()
	{
		// Resets TopListRoot's position and clip window after destroying the rows, so a new list
		// starts unscrolled.
		TopSelf.gameObject.SetActive(false);
		for(int i = 0;i<m_TopInfoList.Count;i++)
		{
			Destroy(m_TopInfoList[i].gameObject);
		}
		m_TopInfoList.Clear();
		TopListRoot.transform.localPosition = new Vector3(40f,-107f,0f);
		TopListRoot.GetComponent<UIPanel>().clipRange = new Vector4(0f,50f,860f,376f);
	}
	
	void OnClickInfo()
	{
		// OnClickBack hides every page, so only the current category's page is shown next time.
		InfoObj.SetActive(true);
		if(m_SelTop == EM_TopStyle.Top1)
		{
			InfoObj1.SetActive(true);
		}
		else if(m_SelTop == EM_TopStyle.Top2)
		{
			InfoObj2.SetActive(true);
		}
		else if(m_SelTop == EM_TopStyle.Top3)
		{
			InfoObj3.SetActive(true);
		}
		else if(m_SelTop == EM_TopStyle.Top4)
		{
			InfoObj4.SetActive(true);
		}
		else if(m_SelTop == EM_TopStyle.Top5)
		{
			InfoObj5.SetActive(true);
		}
	}
	
	void OnClickBack()
	{
		InfoObj.SetActive(false);
		InfoObj1.SetActive(false);
		InfoObj2.SetActive(false);
		InfoObj3.SetActive(false);
		InfoObj4.SetActive(false);
		InfoObj5.SetActive(false);
	}
}
