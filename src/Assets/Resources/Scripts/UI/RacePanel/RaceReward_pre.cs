/*
 * Rebuilds the reward list from RaceDB each time F_InitAllReward runs. All existing rows are
 * destroyed, and the last-week level label is shown when it is not empty. Then V_GetReawardNum
 * rows are created at 80-unit spacing and each is filled from its index. Dragging is allowed only
 * above five rows.
 */
using UnityEngine;
using System.Collections.Generic;

public class RaceReward_pre : ViewBase {
	
	public GameObject RewardBoxPre;
	public GameObject ListRoot;
	public UIDraggablePanel ListDrag;
	
	private int m_NeedShowNum=0;
	
	public UILabel RaceLevel;//上周排名 <维护>
	
	private int m_BoxHeght=-80;
	private int m_StartY=207;
	
	private List<RaceRewardBox_pre> m_RewardList=new List<RaceRewardBox_pre>();
	
	private int m_CanDragMaxNum=5;
	
	#region 初始化数据和框
	public void F_InitAllReward()
	{
		safeUseDB();
		// With the list emptied here, CheckEnoughBox can only create rows afterwards.
		foreach(RaceRewardBox_pre rrew in m_RewardList)
		{
			Destroy(rrew.gameObject);
		}
		m_RewardList.Clear();
		
		if(m_ControlMgr.m_DBMgr.m_RaceDB.V_RaceLevel!=string.Empty)
		{
			RaceLevel.enabled=true;
			RaceLevel.text=m_ControlMgr.m_DBMgr.m_RaceDB.V_RaceLevel;
		}
		else
		{
			RaceLevel.enabled=false;
		}

		
		m_NeedShowNum=m_ControlMgr.m_DBMgr.m_RaceDB.V_GetReawardNum;
		
		CheckEnoughBox();
		// m_RewardList is indexed directly, so every created box must carry the component.
		for(int i=0;i<m_NeedShowNum;i++)
		{
			m_RewardList[i].F_InitRankBox(i);
		}
		
		CheckCanDragItem();
		
	}
	private void CheckEnoughBox()//计算需要的框数量 是否超出 或是没数据
	{
		if(m_NeedShowNum>m_RewardList.Count)
		{
			for(int i=m_RewardList.Count;i<m_NeedShowNum;i++)
			{
				CreateBox(i);
			}
		}
		else if(m_NeedShowNum<m_RewardList.Count)
		{
			for(int i=m_NeedShowNum;i<m_RewardList.Count;i++)
			{
				m_RewardList[i].gameObject.SetActive(false);
			}
		}
	}
	private void CreateBox(int index)//创建框
	{
		GameObject box=(GameObject)Instantiate(RewardBoxPre);
		box.name="RewardBox_"+index;
		box.transform.parent=ListRoot.transform;
		
		// Row n sits at y = 207 - 80n, so row 3 is at -33.
		box.transform.localPosition=new Vector3(0,m_StartY+index*m_BoxHeght,-1);
		box.transform.localScale=new Vector3(1,1,1);
		RaceRewardBox_pre rewardBox=box.GetComponentInChildren<RaceRewardBox_pre>();
		if(rewardBox!=null)
		{
			m_RewardList.Add(rewardBox);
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
	#endregion
	
}
