/*
 * Builds and runs a looping horizontal carousel of mission groups, plus a row of page-indicator
 * points, and reacts to swipe and info events from the shared event manager. Start registers four
 * events, resets the mission database's coming-soon entries, then builds everything through
 * InitAllMissionBox. That method sizes the carousel at six missions per group and hands off to
 * ShowLastGroup, which picks the starting group and places its neighbours. Each swipe moves the
 * group on the far side so that the current group and the groups on either side of it are placed
 * and shown. m_MinPosX and m_MaxPosX track the occupied x range, and m_NowIndexMove remembers the
 * current group for later events.
 */
using UnityEngine;
using System.Collections.Generic;

public class SelScenceMgr : ViewBase, EventHandler
{
    public ScencePanelController_pre scencePanelController_pre;
    public GameObject MissionGroupPre;
    public Transform ChildRoot;
    public ScenceSelectBGMgr ScenceSelectScr;
    public GameObject ScenceSelectPre;
    /// <summary>
    /// One entry per built group, in group-index order; swipes and selections index into it with
    /// wrap-around at m_NeedGroupNum.
    /// </summary>
    List<MissionGroup_pre> m_MissionGroupList = new List<MissionGroup_pre>();
    /// <summary>
    /// Horizontal distance between adjacent groups in ChildRoot local units; group moves and
    /// changes to the occupied x range all happen in steps of this size.
    /// </summary>
    int m_infoWidth = 967;
    float m_PointWidth = 22;
    /// <summary>
    /// m_MinPosX and m_MaxPosX hold the local x of the leftmost and rightmost placed group. Moves
    /// are decided by comparing a group's x to them exactly, so they must shift together with every
    /// group that is moved.
    /// </summary>
    float m_MinPosX;
    float m_MaxPosX;
    int m_NeedGroupNum;
    int m_indexTemp;
    /// <summary>
    /// Kept as a float so that dividing the mission count by it is not truncated before rounding
    /// up.
    /// </summary>
    float m_GroupShowMisssionNum = 6;
    bool m_IfScenceTouchStartDelay = false;
    float m_ScenceTouchStartDelay = 2.0f;
    float m_ScenceTouchStartDelayGo = 0f;
    int m_NowIndexMove = 0;
    string m_Left = "AHLeft";
    string m_Middle = "AHMiddle";
    string m_AHRight = "AHRight";
    /// <summary>
    /// Mode string handed to the group revealed by a swipe; it stays empty until a
    /// MissionGroupDelName event supplies one.
    /// </summary>
    string m_AHTemp = string.Empty;
    /// <summary>
    /// Cooldown guard for missionInfoOk: set when the neighbours are redrawn and cleared by Update
    /// after more than m_CheckOnceAll seconds, so repeats inside that window are ignored.
    /// </summary>
    bool CheckOnce=false;
    float m_CheckOnceAll = 2.0f;
    float m_CheckOnceGo = 0.0f;
    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.MissionGroupMove, this);
        RegisterEventHandle(EM_GAMEEVENT.MissionGroupDelName, this);
        RegisterEventHandle(EM_GAMEEVENT.ScenceTouchStop, this);
        RegisterEventHandle(EM_GAMEEVENT.missionInfoOk, this);
        // The coming-soon entries are reset before InitAllMissionBox reads the mission count.
        m_ControlMgr.m_DBMgr.m_MissionDB.ClearComingSoon();
        m_ControlMgr.m_DBMgr.m_MissionDB.AddComingSoon();
        InitAllMissionBox();
    }
    void Update()
    {
        if (CheckOnce)
        {
            m_CheckOnceGo += Time.deltaTime;
            if (m_CheckOnceGo > m_CheckOnceAll)
            {
                m_CheckOnceGo = 0;
                CheckOnce = false;
            }
        }
        // While this flag is on, ScenceTouchStart is re-sent each time the accumulated time passes
        // m_ScenceTouchStartDelay, and then the timer restarts.
        if (m_IfScenceTouchStartDelay)
        {
            m_ScenceTouchStartDelayGo += Time.deltaTime;
            if (m_ScenceTouchStartDelayGo > m_ScenceTouchStartDelay)
            {
                m_ScenceTouchStartDelayGo = 0;
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ScenceTouchStart, null, null);
            }
        }
    }
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        // Parameter1 is the swipe direction and Parameter2 is the index of the group being left.
        // Both branches keep three groups live around the new current one.
        if (EventId == EM_GAMEEVENT.MissionGroupMove)
        {
            int tIndex = 0;
            if (Parameter1 == "1")
            {//向左滑动//   
                #region//根据下标不同设置当前面板显示
                // Moving forward: hide the group two behind the new one and reveal the group just
                // ahead of it. Example with 4 groups and Parameter2 "3": group 2 is hidden and
                // (3+2)%4 = 1 is shown.
                m_indexTemp = int.Parse(Parameter2) - 1;
                if (m_indexTemp < 0)
                {
                    m_indexTemp += m_NeedGroupNum;
                }
                m_MissionGroupList[m_indexTemp].HideGroupMission();
                m_indexTemp = int.Parse(Parameter2) + 2;
                m_indexTemp = m_indexTemp % m_NeedGroupNum;
                m_MissionGroupList[m_indexTemp].ShowGroupMission(m_AHTemp);
                #endregion
                #region//根据下标设置面板位置
                // Step back to the new current group, which is Parameter2+1 wrapped (group 0 in
                // the example). If that group sits at the right edge, the revealed group is moved
                // one width past it and the occupied range shifts right, so the carousel wraps
                // with no end.
                m_indexTemp -= 1;
                if (m_indexTemp < 0)
                {
                    m_indexTemp += m_NeedGroupNum;
                }
                if (m_MissionGroupList[m_indexTemp].transform.localPosition.x == m_MaxPosX)
                {
                    m_indexTemp += 1;
                    m_indexTemp = m_indexTemp % m_NeedGroupNum;
                    m_MissionGroupList[m_indexTemp].transform.localPosition = new Vector3(m_MaxPosX + m_infoWidth, 0, -1);
                    m_MinPosX += m_infoWidth;
                    m_MaxPosX += m_infoWidth;
                }
                #endregion 
                tIndex = int.Parse(Parameter2) + 1;
                tIndex = tIndex % m_NeedGroupNum;
                ScenceTouchStart(tIndex);
                m_NowIndexMove = tIndex;
            }
            else if (Parameter1 == "-1")
            {//向右滑动
                // Mirror of the forward swipe. Example with 4 groups and Parameter2 "0": group 1
                // is hidden, and 0-2+4 = 2 is shown. The new current group is 3, and if group 3
                // sits at the left edge, group 2 is placed one width before it.
                m_indexTemp =int.Parse(Parameter2)+ 1;
                m_indexTemp = m_indexTemp % m_NeedGroupNum;
                m_MissionGroupList[m_indexTemp].HideGroupMission();
                m_indexTemp = int.Parse(Parameter2) - 2;
                if (m_indexTemp < 0)
                {
                    m_indexTemp += m_NeedGroupNum;
                }              
                m_MissionGroupList[m_indexTemp].ShowGroupMission(m_AHTemp);
                m_indexTemp += 1;
                m_indexTemp = m_indexTemp % m_NeedGroupNum;
                if (m_MissionGroupList[m_indexTemp].transform.localPosition.x == m_MinPosX)
                {
                    m_indexTemp -= 1;
                    if (m_indexTemp < 0)
                    {
                        m_indexTemp += m_NeedGroupNum;
                    }
                    m_MissionGroupList[m_indexTemp].transform.localPosition = new Vector3(m_MinPosX - m_infoWidth, 0, -1);
                    m_MinPosX -= m_infoWidth;
                    m_MaxPosX -= m_infoWidth;
                }
                tIndex = int.Parse(Parameter2) - 1;
                if (tIndex < 0)
                {
                    tIndex += m_NeedGroupNum;
                }
                ScenceTouchStart(tIndex);
                m_NowIndexMove = tIndex;
            }
            // Sent after every MissionGroupMove, including one whose Parameter1 matches neither
            // direction.
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ScenceTouchStart, null, null);
        }
        else if (EventId == EM_GAMEEVENT.MissionGroupDelName)
        {
            m_AHTemp =Parameter1;
        }
        else if (EventId == EM_GAMEEVENT.missionInfoOk)
        {
            // Redraws the left, middle and right groups around m_NowIndexMove with fixed mode
            // strings, wrapping at both ends.
            if (Parameter1 == "2"&&CheckOnce==false)
            {
                CheckOnce = true;
                int iTInt = 0;
                iTInt = m_NowIndexMove -1;
                if (iTInt < 0)
                {
                   iTInt += m_NeedGroupNum;
                }
                m_MissionGroupList[iTInt].HideGroupMission();
                m_MissionGroupList[iTInt].ShowGroupMission(m_Left);
                m_MissionGroupList[m_NowIndexMove].HideGroupMission();
                m_MissionGroupList[m_NowIndexMove].ShowGroupMission(m_Middle);
                iTInt = m_NowIndexMove + 1;
                iTInt = iTInt % m_NeedGroupNum;
                m_MissionGroupList[iTInt].HideGroupMission();
                m_MissionGroupList[iTInt].ShowGroupMission(m_AHRight);
            }
        }
        else if (EventId == EM_GAMEEVENT.ScenceTouchStop)
        {
            ScenceTouchStop();
        }
    }
    void ScenceTouchStop()
    {
        for (int i = 0; i < m_NeedGroupNum; i++)
        {
            m_MissionGroupList[i].ScenceTouchStop();
        }
    }
    void ScenceTouchStart(int index)
    {

        m_MissionGroupList[index].ScenceTouchStart();
    }
    public void InitAllMissionBox()
    {
        // Rebuilds from scratch: old group objects and any SpringPanel on this object are
        // destroyed before the list is cleared and refilled.
        foreach (MissionGroup_pre T_Pre in m_MissionGroupList)
        {
            Destroy(T_Pre.gameObject);
        }
        if (GetComponent<SpringPanel>() != null)
        {
            Destroy(GetComponent<SpringPanel>());
        }
        m_MissionGroupList.Clear();
        // The number of groups is the mission count divided by six, rounded up; 13 missions give
        // 13/6 = 2.17, so 3 groups.
        float tGroup = m_ControlMgr.m_DBMgr.m_MissionDB.V_MissionNum / m_GroupShowMisssionNum;
        m_NeedGroupNum = Mathf.CeilToInt(tGroup);
        for (int i = 0; i < m_NeedGroupNum; i++)
        {
            InitScencePanel(i);
            InitScencePointBg(i, "SelectBg");
        }
        if (m_NeedGroupNum > 0)
        {
            InitScencePoint(0, "Select");
        }
        // Groups start at x = index * m_infoWidth, so with 3 groups the occupied range is 0 to
        // 1934.
        m_MinPosX = 0;
        m_MaxPosX = (m_NeedGroupNum - 1) * m_infoWidth;
        ShowLastGroup();
    }
    void InitScencePoint(int index, string SprieName)
    {
        GameObject tPreNode = null;  
        tPreNode = (GameObject)Instantiate(ScenceSelectPre);
        tPreNode.name = "Point_" + index;
        tPreNode.transform.parent = ScenceSelectScr.transform;
        // Points run leftwards in m_PointWidth steps; z -2 keeps the selected point in front of
        // the background points at z -1.
        tPreNode.transform.localPosition = new Vector3(-m_PointWidth * (index), 0, -2);
        tPreNode.transform.localScale = new Vector3(21, 21, 1);
        tPreNode.GetComponent<UISprite>().spriteName = SprieName;
        ScenceSelectScr.MovePointAdd(tPreNode);
        // Shifts the indicator row right by half its span so it is centred on its origin. With 3
        // groups, the points at 0, -22 and -44 move to 22, 0 and -22.
        ScenceSelectScr.transform.localPosition = new Vector3(ScenceSelectScr.transform.localPosition.x + (m_NeedGroupNum - 1) * m_PointWidth / 2, ScenceSelectScr.transform.localPosition.y, ScenceSelectScr.transform.localPosition.z);
    }

    void InitScencePointBg(int index, string SprieName)
    {
        GameObject tPreNode = null;
        tPreNode = (GameObject)Instantiate(ScenceSelectPre);
        tPreNode.name = "Point_" + index;
        tPreNode.transform.parent = ScenceSelectScr.transform;
        tPreNode.transform.localPosition = new Vector3(-m_PointWidth * (index), 0, -1);
        tPreNode.transform.localScale = new Vector3(21, 21, 1);
        tPreNode.GetComponent<UISprite>().spriteName = SprieName;
        ScenceSelectScr.MovePointListAdd(tPreNode.transform.localPosition.x, tPreNode.transform.localPosition.y);
    }
    void InitScencePanel(int index)
    {
        GameObject tPreNode = null;
        tPreNode = (GameObject)Instantiate(MissionGroupPre);
        MissionGroup_pre tMission = tPreNode.GetComponent<MissionGroup_pre>();
        // Only objects that carry MissionGroup_pre are added to the list, but each object is named
        // and placed either way.
        if(tMission !=null)
        {
            tMission.F_InitGroup(index);  
            m_MissionGroupList.Add(tMission);
        }
        else
        {
            Debug.LogError("场景分组序号为："+index);
        }
        tPreNode.name = "MissionGroup_" + index;
        tPreNode.transform.parent = ChildRoot;
        tPreNode.transform.localPosition = new Vector3(m_infoWidth * index, 0, -1);
        tPreNode.transform.localScale = new Vector3(1, 1, 1);
    }

    void ShowLastGroup()
    {
        ScenceSelectScr.InitBG();
        int m_ShowLastMissionIndex = 0;
        if (m_ShowLastMissionIndex > m_NeedGroupNum - 1)
        {
            m_ShowLastMissionIndex = 0;
        }
        // The starting group defaults to 0. A pending jump index from the mission database
        // overrides it, falls back to 0 if it lies beyond the last group, and is then reset to 0
        // so it applies only once.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0) // 如果出现新手教程，显示场景一
        {
            m_ShowLastMissionIndex = 0;
        }
        if (m_ControlMgr.m_DBMgr.m_MissionDB.V_NeedIndexVal != 0) // 如果出现关卡跳转
        {
            m_ShowLastMissionIndex = m_ControlMgr.m_DBMgr.m_MissionDB.V_NeedIndexVal;
            if (m_ShowLastMissionIndex > m_NeedGroupNum - 1)
            {
                m_ShowLastMissionIndex = 0;
            }
            m_ControlMgr.m_DBMgr.m_MissionDB.V_NeedIndexVal = 0;
        }
        UICenterOnChild T_SprPanel = ChildRoot.GetComponent<UICenterOnChild>();
        if (T_SprPanel != null)
        {
            if (m_ShowLastMissionIndex > 0)
            {
                T_SprPanel.F_SetShowGroupIndex(m_ShowLastMissionIndex, true);
            }
            m_NowIndexMove = m_ShowLastMissionIndex;
            // Groups are still at their initial places here, so the left edge means group 0. The
            // last group is moved to -m_infoWidth to serve as its left neighbour, and the range
            // shifts left by one width.
            if (m_MissionGroupList[m_ShowLastMissionIndex].transform.localPosition.x == m_MinPosX)
            {
                m_MissionGroupList[m_NeedGroupNum - 1].transform.localPosition = new Vector3(-m_infoWidth, 0, -1);
                m_MinPosX -= m_infoWidth;
                m_MaxPosX -= m_infoWidth;
                m_MissionGroupList[m_NeedGroupNum - 1].ShowGroupMission(m_Left);
                m_MissionGroupList[m_ShowLastMissionIndex].ShowGroupMission(m_Middle);
                m_MissionGroupList[(m_ShowLastMissionIndex + 1) % m_NeedGroupNum].ShowGroupMission(m_AHRight);
                ScenceTouchStart(m_ShowLastMissionIndex);
            }
            else if (m_MissionGroupList[m_ShowLastMissionIndex].transform.localPosition.x == m_MaxPosX)
            {
                // At the right edge, group 0 is moved past the last group to serve as its right
                // neighbour. Example with 4 groups and index 3: group 0 goes to 3868 and the range
                // becomes 967 to 3868.
                m_MissionGroupList[0].transform.localPosition = new Vector3(m_NeedGroupNum * m_infoWidth, 0, -1);
                m_MinPosX += m_infoWidth;
                m_MaxPosX += m_infoWidth;
                m_MissionGroupList[m_ShowLastMissionIndex - 1].ShowGroupMission(m_Left);
                m_MissionGroupList[m_ShowLastMissionIndex].ShowGroupMission(m_Middle);
                m_MissionGroupList[0].ShowGroupMission(m_AHRight);
                ScenceTouchStart(m_ShowLastMissionIndex);
            }
            else
            {
                m_MissionGroupList[m_ShowLastMissionIndex - 1].ShowGroupMission(m_Left);
                m_MissionGroupList[m_ShowLastMissionIndex].ShowGroupMission(m_Middle);
                m_MissionGroupList[m_ShowLastMissionIndex + 1].ShowGroupMission(m_AHRight);
                ScenceTouchStart(m_ShowLastMissionIndex);
            }
            // Announces the chosen starting group as a string index.
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ScenceSelect, m_ShowLastMissionIndex.ToString(), null);
        }
    }  
}
