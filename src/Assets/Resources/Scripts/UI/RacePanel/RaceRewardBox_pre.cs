/*
 * Shows one reward row with the reward and rank strings of RaceDB's all-rank entry at the given
 * index, and does nothing if that entry is null.
 */
using UnityEngine;

public class RaceRewardBox_pre : ViewBase {
	
	public UILabel rewardNum;//奖励数值
	public UILabel RankNum;//排名数值
	
	private RaceDB.RankInfo m_Rank=null;
	
	#region 初始化数据
	public void F_InitRankBox(int index)
	{
		safeUseDB();
		m_Rank=m_ControlMgr.m_DBMgr.m_RaceDB.F_GetAllRankInfoByIndex(index);
		
		if(m_Rank!=null)
		{
			SetRankInfo();
		}
	}
	
	private void SetRankInfo()
	{
		rewardNum.text=m_Rank.reward;
		
		RankNum.text=m_Rank.rank;
	}
	#endregion
}
