/*
 * Shows the race participant count and up to three RacePlayer_pre entries. Normally they show
 * indices 0 to 2 of the near-rank list. With V_IsOnlyShowSelf, all three are reset through
 * F_HideEff and only the first shows the local player's index. The init and self methods clear
 * m_IfNotEff afterwards, so SelfImg can come back on the next redraw.
 */
using UnityEngine;

public class RaceStartRacePanel_pre : ViewBase {
	
	public RacePlayer_pre PlayerInfo_1;		//比赛参与者信息 第一名
	public RacePlayer_pre PlayerInfo_2;		//比赛参与者信息 第二名
	public RacePlayer_pre PlayerInfo_3;		//比赛参与者信息 第三名
	
	public UILabel Lab_RaceNum;//比赛人数
	
	public bool V_IsOnlyShowSelf=false;//是否只显示自己
	
	public void F_InitRacePlayerInfo()
	{
		safeUseDB();

		SetInfo();
	}
	public void F_InitRacePlayerInfo2()//开始比赛时 进行播放
	{
		safeUseDB();

		SetInfo();
		
		// Cleared after SetInfo, so this draw still respects the hidden state and only later
		// refreshes may show SelfImg.
		PlayerInfo_1.m_IfNotEff=false;
		PlayerInfo_2.m_IfNotEff=false;
		PlayerInfo_3.m_IfNotEff=false;
	}
	private void SetInfo()
	{
		Lab_RaceNum.text=m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceInfo.m_PopNum.ToString("n0");
		if(V_IsOnlyShowSelf==false)
		{
			PlayerInfo_1.F_InitRacePlayer(0);
			PlayerInfo_2.F_InitRacePlayer(1);
			PlayerInfo_3.F_InitRacePlayer(2);
		}
		else
		{
			F_SelfRacePlayerInfoHide();
			int index=m_ControlMgr.m_DBMgr.m_RaceDB.F_GetSelfRankIndex();
			PlayerInfo_1.F_InitRacePlayer(index);
		}
	}
	
	//最后的晋级只播放自己的成绩
	public void F_SelfRacePlayerInfo()
	{
		int index=m_ControlMgr.m_DBMgr.m_RaceDB.F_GetSelfRankIndex();
		PlayerInfo_1.F_InitRacePlayer(index);
		
		PlayerInfo_1.m_IfNotEff=false;
		PlayerInfo_2.m_IfNotEff=false;
		PlayerInfo_3.m_IfNotEff=false;
	}
	public void F_SelfRacePlayerInfoHide()
	{
		PlayerInfo_1.F_HideEff();
		PlayerInfo_2.F_HideEff();
		PlayerInfo_3.F_HideEff();
	}
}
