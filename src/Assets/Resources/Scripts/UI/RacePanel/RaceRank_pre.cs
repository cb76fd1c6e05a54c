/*
 * Keeps a pooled, vertically stacked list of RaceRankBox_pre rows sized to RaceDB's
 * V_GetReawardNum. Rows are created on demand, and surplus rows are hidden rather than destroyed.
 * Each shown row is redrawn from its index, and dragging is enabled only above five rows. CleanBox
 * destroys every row and clears the reward info list in RaceDB.
 */
using UnityEngine;
using System.Collections.Generic;

public class RaceRank_pre : ViewBase {
	
	public GameObject RankBoxPre;
	public GameObject ListRoot;
	public UIDraggablePanel ListDrag;
	
	private int m_NeedShowNum=0;
	
	/// <summary>
	/// Row n sits at y = 220 + n*(-112), so row 2 is at -4.
	/// </summary>
	private int m_BoxHeght=-112;
	private int m_StartY=220;
	
	private List<RaceRankBox_pre> m_RankList=new List<RaceRankBox_pre>();
	
	private int m_CanDragMaxNum=5;

	#region 初始化数据和框
	public void F_InitAllRank()
	{
		safeUseDB();
		m_NeedShowNum=m_ControlMgr.m_DBMgr.m_RaceDB.V_GetReawardNum;
		
		CheckEnoughBox();
	}
	private void CheckEnoughBox()//计算需要的框数量 是否超出 或是没数据
	{
		if(m_NeedShowNum>m_RankList.Count)
		{
			for(int i=m_RankList.Count;i<m_NeedShowNum;i++)
			{
				CreateBox(i);
			}
		}
		else if(m_NeedShowNum<m_RankList.Count)
		{
			for(int i=m_NeedShowNum;i<m_RankList.Count;i++)
			{
				m_RankList[i].gameObject.SetActive(false);
			}
			
		}
		// After creating boxes this holds unless a prefab lacked the component; such a box is
		// destroyed and nothing is redrawn on this call.
		if(m_NeedShowNum<=m_RankList.Count)
		{
			for(int i=0;i<m_NeedShowNum;i++)
			{
				m_RankList[i].gameObject.SetActive(true);
				m_RankList[i].F_InitRankBox(i);
			}
			CheckCanDragItem();
		}
		
	}
	private void CreateBox(int index)//创建框
	{
		GameObject box=(GameObject)Instantiate(RankBoxPre);
		box.name="RankBox_"+index;
		box.transform.parent=ListRoot.transform;
		box.transform.localPosition=new Vector3(0,m_StartY+index*m_BoxHeght,-1);
		box.transform.localScale=new Vector3(1,1,1);
		RaceRankBox_pre rankBox=box.GetComponentInChildren<RaceRankBox_pre>();
		if(rankBox!=null)
		{
			m_RankList.Add(rankBox);
		}
		else
		{
			Destroy(box);
		}
	}
	private void CheckCanDragItem()
	{
		if(m_NeedShowNum>m_CanDragMaxNum)
		{
			ListDrag.enabled=true;
		}
		else
		{
			ListDrag.enabled=false;
			
		}
		
	}
	
	public void CleanBox()
	{
		for(int i=0;i<m_RankList.Count;i++)
		{
			// Destruction is delayed by one second, but the list is cleared at once, so the next
			// F_InitAllRank builds fresh rows.
			Destroy(m_RankList[i].gameObject,1);
		}
		
		m_ControlMgr.m_DBMgr.m_RaceDB.m_AllGetRewardInfo.Clear();
		
		m_RankList.Clear();
	}
	#endregion
}
