/*
 * Keeps the index of the centered child group and pages through the groups with wraparound,
 * reporting each move by events. ChangeNextGroup and ChangeUpGroup both go through MoveGroup. It
 * prefers the index parsed from the centered child's name suffix, such as 2 from "MissionGroup_2",
 * over the one last received from ScenceSelect. It sends ScenceTouchStop and MissionGroupMove with
 * the old index, steps the index, then rebroadcasts ScenceSelect and recenters the panel.
 */
using UnityEngine;

//大厅关卡面板控制：关卡分组的翻页(MissionGroup_pre的上下按钮)和比赛信息检查
//也挂在牌桌的Pages上：牌桌页的翻页(PlayTableSon_pre的左右按钮)
public class ScencePanelController_pre : ViewBase, EventHandler
{
	int m_NowIndex = 0;
	float m_GroupShowMisssionNum = 6;

	void Start()
	{
		safeUseDB();
		RegisterEventHandle(EM_GAMEEVENT.ScenceSelect, this);
	}

	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		if (EventId == EM_GAMEEVENT.ScenceSelect)
		{
			//SelScenceMgr显示的分组序号
			m_NowIndex = int.Parse(Parameter1);
		}
	}

	//比赛关卡：获取比赛通知
	public void CheckTournament()
	{
		m_ControlMgr.m_DBMgr.m_MissionDB.F_GetRaceInfo();
	}

	//下一组(MissionGroup_pre.OnClickDown)
	void ChangeNextGroup()
	{
		MoveGroup("1", 1);
	}

	//上一组(MissionGroup_pre.OnClickUp)
	void ChangeUpGroup()
	{
		MoveGroup("-1", -1);
	}

	void MoveGroup(string direction, int step)
	{
		//分组数：挂载物体下的分组(大厅的关卡组，牌桌的页)
		int GroupNum = transform.childCount;
		// With zero or one child there is nothing to page to.
		if (GroupNum <= 1)
		{
			return;
		}
		UICenterOnChild T_SprPanel = GetComponent<UICenterOnChild>();
		//当前居中的组("MissionGroup_<序号>"):回到大厅时SelScenceMgr的ScenceSelect可能早于本脚本的注册
		if (T_SprPanel != null && T_SprPanel.centeredObject != null)
		{
			string name = T_SprPanel.centeredObject.name;
			m_NowIndex = int.Parse(name.Substring(name.LastIndexOf('_') + 1));
		}
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ScenceTouchStop, null, null);
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.MissionGroupMove, direction, m_NowIndex.ToString());
		// Adding GroupNum keeps the sum non-negative: with 4 groups at index 0, step -1 gives (0 -
		// 1 + 4) % 4 = 3, and step 1 from index 3 gives 0.
		m_NowIndex = (m_NowIndex + step + GroupNum) % GroupNum;
		//翻页点(ScenceSelectBGMgr)跟随当前组
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ScenceSelect, m_NowIndex.ToString(), null);
		if (T_SprPanel != null)
		{
			T_SprPanel.F_SetShowGroupIndex(m_NowIndex, false);
		}
	}

	void OnDestroy()
	{
		UnregisterObjEvent(this);
	}
}
