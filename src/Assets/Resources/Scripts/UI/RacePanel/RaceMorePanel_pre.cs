/*
 * Drives a race side panel with three tabbed lists (history, reward and rank), chosen by
 * m_MoreType. F_SetMorePanel opens or closes the panel and resets the tab to None. On close it
 * sets m_StartClose, which makes all three click handlers ignore input until MoreInfoPlayEnd
 * clears the flag. A click while no tab is open only records the tab and plays MoreInfoOpen
 * forward, and MoreInfoPlayEnd later resets scrolling and calls ShowMoreInfo. A click on a
 * different open tab switches lists at once, and a RaceInfoChange event re-runs ShowMoreInfo.
 */
using UnityEngine;

public class RaceMorePanel_pre : ViewBase,EventHandler {
	
	public UISprite Img_RewardBtnFont;	//奖励列表按钮
	public UISprite Img_RankBtnFont;	//排名列表按钮
	public UISprite Img_HistoryBtnFont;	//历史记录按钮
	
	public UIScrollBar ScrollBar1;
	public UIScrollBar ScrollBar2;
	public UIScrollBar ScrollBar3;
	public Transform ScrollBar1ListRoot;					//列表挂点
	
	public TweenPosition OpenCloseAnim;					//打开关闭动画
	public TweenPosition MoreInfoOpen;					//切换历史记录列表打开关闭动作
	/// <summary>
	/// Set when closing starts; blocks every tab click until MoreInfoPlayEnd resets it.
	/// </summary>
	private bool m_StartClose=false;						//是否开始关闭界面
	
	public RaceHistory_pre HistoryInfo;					//历史记录
	public RaceReward_pre RewardInfo;						//奖励列表
	public RaceRank_pre RankInfo;							//排名列表
	
	public GameObject Img_BackPanel;
	public GameObject Race2XEff;						//双倍特效
	
	/// <summary>
	/// None means no tab is open; ShowMoreInfo then only re-enables the three button fonts and
	/// changes no list.
	/// </summary>
	private EM_ShowRaceInfo m_MoreType=EM_ShowRaceInfo.None;	//列表显示类别
	
	// Use this for initialization
	void Start () {	
		
		safeUseDB();
		// Registered before the first ShowMoreInfo so HandleEventMsg can redraw the current tab
		// whenever race info changes.
		RegisterEventHandle(EM_GAMEEVENT.RaceInfoChange,this); 
		ShowMoreInfo();
	}
	void Update()
	{		
	}
	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		if (EventId == EM_GAMEEVENT.RaceInfoChange)	
			ShowMoreInfo();
	}
	/// <summary>
	/// 显示或关闭界面
	/// </summary>
	/// <param name="isShow">界面显示，还是关闭 true是显示</param>
	public void F_SetMorePanel(bool isShow)
	{
		// Opening and closing both start from no tab selected, so the next tab click plays the
		// open animation again.
		m_MoreType=EM_ShowRaceInfo.None;
		
		if(isShow==false)
		{//关闭界面
			m_StartClose=true;
			MoreInfoOpen.Play(false);
			HistoryInfo.gameObject.SetActive(isShow);
			RewardInfo.gameObject.SetActive(isShow);
			RankInfo.gameObject.SetActive(isShow);
		}
		else
		{//显示界面
			
			// With m_MoreType just reset to None, this only re-enables the three button fonts.
			ShowMoreInfo();
			
			HistoryInfo.CleamAllHistoryObj();
			m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("raceHistory",false);//删除历史纹理
		}
		
		OpenCloseAnim.Play(isShow);
		
		Race2XEff.SetActive(false);
	}
	
	private void ShowMoreInfo()//选择按钮
	{
		Img_RewardBtnFont.enabled=true;
		Img_RankBtnFont.enabled=true;
		Img_HistoryBtnFont.enabled=true;
		
		// The selected tab's button font is hidden and only its list is made active; the Rank
		// branch only changes visibility and calls no init.
		if(m_MoreType==EM_ShowRaceInfo.History)
		{
			Img_HistoryBtnFont.enabled=false;
			
			RankInfo.gameObject.SetActive(false);
			RewardInfo.gameObject.SetActive(false);
			HistoryInfo.gameObject.SetActive(true);
			
			HistoryInfo.F_InitAllHistory();
		}
		else if(m_MoreType==EM_ShowRaceInfo.Reward)
		{
			Img_RewardBtnFont.enabled=false;
			
			HistoryInfo.gameObject.SetActive(false);
			RankInfo.gameObject.SetActive(false);
			RewardInfo.gameObject.SetActive(true);
			
			RewardInfo.F_InitAllReward();
		}
		else if(m_MoreType==EM_ShowRaceInfo.Rank)
		{
			Img_RankBtnFont.enabled=false;
			
			HistoryInfo.gameObject.SetActive(false);
			RewardInfo.gameObject.SetActive(false);
			RankInfo.gameObject.SetActive(true);
			
		}
	}
	
	#region 点击处理
	private void OnClickHistory()
	{
		if(m_StartClose==true)
		return;
		
		// From None, only the tab is recorded and the panel slides open; the list itself is
		// switched in MoreInfoPlayEnd. Clicking the tab that is already open does nothing.
		if(m_MoreType==EM_ShowRaceInfo.None)
		{
			m_MoreType=EM_ShowRaceInfo.History;
			MoreInfoOpen.Play(true);
			
			Race2XEff.SetActive(false);
		}
		else if(m_MoreType!=EM_ShowRaceInfo.History)
		{
			m_MoreType=EM_ShowRaceInfo.History;
			ShowMoreInfo();
		}
	}
	private void OnClickRank()
	{
		if(m_StartClose==true)
		return;
		
		if(m_MoreType==EM_ShowRaceInfo.None)
		{
			m_MoreType=EM_ShowRaceInfo.Rank;
			MoreInfoOpen.Play(true);
			
			Race2XEff.SetActive(false);
		}
		else if(m_MoreType!=EM_ShowRaceInfo.Rank)
		{
			m_MoreType=EM_ShowRaceInfo.Rank;
			ShowMoreInfo();
		}
	}
	private void OnClickReward()
	{
		if(m_StartClose==true)
		return;
		
		if(m_MoreType==EM_ShowRaceInfo.None)
		{
			m_MoreType=EM_ShowRaceInfo.Reward;
			MoreInfoOpen.Play(true);
			
			Race2XEff.SetActive(false);
		}
		else if(m_MoreType!=EM_ShowRaceInfo.Reward)
		{
			m_MoreType=EM_ShowRaceInfo.Reward;
			ShowMoreInfo();
		}
	}
	private void MoreInfoPlayEnd()
	{
		if(m_StartClose==true)
		{
			m_StartClose=false;
		}
		
		// Scroll positions and the list root's x are reset so the newly shown list starts at its
		// origin; y is kept.
		ScrollBar1.scrollValue=0;
		ScrollBar2.scrollValue=0;
		ScrollBar3.scrollValue=0;
		ScrollBar1ListRoot.localPosition=new Vector3(0,ScrollBar1ListRoot.localPosition.y,0);
		
		ShowMoreInfo();
		Race2XEff.SetActive(true);
	}
	private void MoreInfoPlayEnd2()//是为了防止，历史记录在播放时，播放动效重复 没有任何实际意义
	{
		Race2XEff.SetActive(true);
	}
	#endregion
	
}
