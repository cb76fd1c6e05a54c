/*
 * Builds a horizontal carousel of PlayTableSon_pre items under ChildRoot and keeps it endless by
 * moving the item at one end to the other end as the player swipes. F_InitPlayTable reads the
 * background list from the DB, creates the items m_infoWidth apart and starts the background
 * tween. PlayTableSonBG_pre then calls OnEndPlayTableStart, which places the last item to the left
 * of the first and shows ChildRoot, and on its next call OnEndPlayTableEnd, which destroys
 * everything. Between those calls, MissionGroupMove events hide and show items and recycle
 * positions, with m_MinPosX and m_MaxPosX tracking the two ends.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 播放游戏脚本(函数名以F_开头)
/// </summary>
/// 
public class PlayTablePanel_pre : ViewBase, EventHandler
{
    /// <summary>
    /// Horizontal distance between neighbouring items; it places them at creation and moves a
    /// recycled item one slot past either end.
    /// </summary>
    public int m_infoWidth = 920;
    public GameObject PlayTablePre;
    public Transform ChildRoot;

    /// <summary>
    /// Local x of the leftmost and rightmost item; both shift by m_infoWidth whenever an item is
    /// moved from one end to the other.
    /// </summary>
    private float m_MinPosX;
    private float m_MaxPosX;
    private List<PlayTableSon_pre> m_PlayTableLists = new List<PlayTableSon_pre>();
    /// <summary>
    /// Item count, which can exceed the number of background names (see InitAllPlayTable); all
    /// index arithmetic wraps modulo this value.
    /// </summary>
    private int m_NeedGroupNum;
    private string m_BackGround;
    /// <summary>
    /// Scratch index that HandleEventMsg reuses for each neighbour it touches.
    /// </summary>
    private int m_indexTemp;
    #region 初始化面板内容
    private bool m_IfScenceTouchStartDelay = false;
    private float m_ScenceTouchStartDelay = 0.1f;
    private float m_ScenceTouchStartDelayGo = 0.0f;
    private string[] m_PlayTableName;
    private string m_PlayTableEnd = "";
    private string m_PlayTableLeft = "";
    private string m_PlayTableRight = "";
    #endregion
    PlayTableSonBG_pre m_scenceBG;
    void Start()
    {
        //注册事件处理
        RegisterEventHandle(EM_GAMEEVENT.MissionGroupMove, this);         //任务列表滑动事件
        RegisterEventHandle(EM_GAMEEVENT.ScenceTouchStop, this);         //当场景触摸停止事件产生


    }



    void Update()
    {
        // While the flag is set, the ScenceTouchStart event is re-sent each time more than 0.1 s
        // has accumulated, and the timer restarts from zero rather than keeping the remainder.
        if (m_IfScenceTouchStartDelay == true)
        {
            m_ScenceTouchStartDelayGo += Time.deltaTime;
            if (m_ScenceTouchStartDelayGo > m_ScenceTouchStartDelay)
            {
                m_ScenceTouchStartDelayGo = 0.0f;
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ScenceTouchStart, null, null);
            }
        }
    }

    //初始化任务界面
    public void F_InitPlayTable(GameObject BG, string BackGround)
    {
        // safeUseDB comes first because InitAllPlayTable reads the slots DB.
        safeUseDB();
        // m_BackGround must be stored before InitAllPlayTable, because each item receives this
        // string when it is created.
        m_BackGround = BackGround;
        // PlayTableInfo is sent with "false" here and with "true" from OnEndPlayTableEnd,
        // bracketing the time the table exists.
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PlayTableInfo, "false", null);
        InitAllPlayTable();
        // BG must carry a PlayTableSonBG_pre, whose OnEndPlayTable later calls back into
        // OnEndPlayTableStart or OnEndPlayTableEnd.
        m_scenceBG = BG.GetComponent<PlayTableSonBG_pre>();
        m_scenceBG.OnClickPlayTable();
    }

    //点击动画表现
    void OnClickPlayTable()
    {
        m_scenceBG.OnClickPlayTable();
    }

    //返回游戏操作
    void OnClickBackToGame()
    {
        // Reached when PlayTableSon_pre sends this message name to its grandparent; it hides the
        // items, recentres on group 0 and plays the background tween backwards.
        ChildRoot.gameObject.SetActive(false);
        ChildRoot.GetComponent<UICenterOnChild>().F_SetShowGroupIndex(0, true);
        m_scenceBG.OnClickBackToGame();
    }
    /// <summary>
    ///任务界面水平滑动处理-使用第3方脚本，根据滑动方向与子item中心坐标顺序关系计算获得
    ///播放表表现关键代码部分
    /// </summary>
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.MissionGroupMove)
        {
            int index = 0;
            // Direction "1": Parameter2 is the current index p; item p-1 is hidden and p+2 shown.
            // Example with 5 items and p=1: hide 0 and show 3; if item 2 sits at m_MaxPosX, item 3
            // moves to m_MaxPosX+920, both bounds shift right by 920, and item 2 gets its buttons.
            if (Parameter1 == "1")
            {
                // Int32.Parse throws if Parameter2 is not an integer; a negative result wraps by
                // adding the item count.
                m_indexTemp = System.Int32.Parse(Parameter2) - 1;
                if (m_indexTemp < 0)
                {
                    m_indexTemp += m_NeedGroupNum;
                }
                m_PlayTableLists[m_indexTemp].HideGroupMission();
                m_indexTemp = System.Int32.Parse(Parameter2) + 2;
                m_indexTemp = m_indexTemp % m_NeedGroupNum;
                m_PlayTableLists[m_indexTemp].ShowGroupMission();

                // Steps back to p+1; when that item is already the rightmost one, p+2 is moved one
                // width past it.
                m_indexTemp = m_indexTemp - 1;
                if (m_indexTemp < 0)
                {
                    m_indexTemp += m_NeedGroupNum;
                }
                if (m_PlayTableLists[m_indexTemp].transform.localPosition.x == m_MaxPosX)
                {
                    m_indexTemp = m_indexTemp + 1;
                    m_indexTemp = m_indexTemp % m_NeedGroupNum;
                    m_PlayTableLists[m_indexTemp].transform.localPosition = new Vector3(m_MaxPosX + m_infoWidth, 0, -1);
                    m_MinPosX = m_MinPosX + m_infoWidth;
                    m_MaxPosX = m_MaxPosX + m_infoWidth;
                }

                // Item p+1, wrapped into range, gets its End, Left and Right buttons shown.
                index = System.Int32.Parse(Parameter2) + 1;
                index = index % m_NeedGroupNum;
                ScenceTouchStart(index);
            }
            else if (Parameter1 == "-1")
            {
                // Mirror of the branch above: hide p+1 and show p-2; if item p-1 is the leftmost,
                // p-2 moves one width to its left and both bounds shift left. Example with 5 items
                // and p=0: hide 1, show 3, check item 4 against m_MinPosX, then buttons go to item
                // 4.
                m_indexTemp = System.Int32.Parse(Parameter2) + 1;
                m_indexTemp = m_indexTemp % m_NeedGroupNum;
                m_PlayTableLists[m_indexTemp].HideGroupMission();
                m_indexTemp = System.Int32.Parse(Parameter2) - 2;
                if (m_indexTemp < 0)
                {
                    m_indexTemp += m_NeedGroupNum;
                }
                m_PlayTableLists[m_indexTemp].ShowGroupMission();

                m_indexTemp = m_indexTemp + 1;
                m_indexTemp = m_indexTemp % m_NeedGroupNum;
                if (m_PlayTableLists[m_indexTemp].transform.localPosition.x == m_MinPosX)
                {
                    m_indexTemp = m_indexTemp - 1;
                    if (m_indexTemp < 0)
                    {
                        m_indexTemp += m_NeedGroupNum;
                    }
                    m_PlayTableLists[m_indexTemp].transform.localPosition = new Vector3(m_MinPosX - m_infoWidth, 0, -1);
                    m_MinPosX = m_MinPosX - m_infoWidth;
                    m_MaxPosX = m_MaxPosX - m_infoWidth;
                }

                index = System.Int32.Parse(Parameter2) - 1;
                if (index < 0)
                {
                    index += m_NeedGroupNum;
                }
                ScenceTouchStart(index);
            }
            // Sent after either branch, and also when Parameter1 is neither "1" nor "-1".
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ScenceTouchStart, null, null);
        }
        else if (EventId == EM_GAMEEVENT.ScenceTouchStop)
        {
            ScenceTouchStop();
        }
    }

    //场景点击停止事件
    void ScenceTouchStop()
    {
        // Hides the buttons of the first m_NeedGroupNum listed items, so the list must hold at
        // least that many entries.
        for (int i = 0; i < m_NeedGroupNum; i++)
        {
            m_PlayTableLists[i].ScenceTouchStop();
        }
    }

    //场景点击开始事件
    void ScenceTouchStart(int index)
    {
        m_PlayTableLists[index].ScenceTouchStart();
    }
    //收起结束处理 显示播放table
    public void OnEndPlayTableStart()
    {
        // The wrap-around item is placed before ChildRoot is shown.
        ShowLastGroup();
        ChildRoot.gameObject.SetActive(true);
    }

    //起飞结束处理 删除播放table
    public void OnEndPlayTableEnd()
    {
        DestroyAllPlayTable();
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PlayTableInfo, "true", null);
    }

    /// <summary>
    ///删除资源-贴图
    /// </summary>
    void DestroyAllPlayTable()
    {
        // Releases atlas resources registered under m_BackGround, the same string passed to each
        // item as its icon id, before the items themselves are destroyed.
        m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr(m_BackGround, false);
        for (int i = 0; i < m_PlayTableLists.Count; i++)
        {
            Destroy(m_PlayTableLists[i].gameObject);
        }
        m_PlayTableLists.Clear();
        Destroy(m_scenceBG.gameObject);
    }

    void InitAllPlayTable()
    {
        // BG is a comma-separated list of texture names; Split returns at least one element, so an
        // empty string still yields one name and three items.
        m_PlayTableName = m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayerTable.BG.Split(',');
        m_PlayTableEnd = m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayerTable.End;
        m_PlayTableLeft = m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayerTable.Left;
        m_PlayTableRight = m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayerTable.Right;
        m_NeedGroupNum = m_PlayTableName.Length;
        // One name becomes 3 items and two names become 4; InitPlayTable repeats the names to fill
        // them.
        if (m_NeedGroupNum == 1)
        {
            m_NeedGroupNum = 3;
        }
        if (m_NeedGroupNum == 2)
        {
            m_NeedGroupNum = 4;
        }
        m_PlayTableLists.Clear();
        for (int i = 0; i < m_NeedGroupNum; i++)
        {
            InitPlayTable(i);
        }
        // Items start at x = 0, width, 2·width and so on; for example, 4 items at 920 give bounds
        // 0 and 2760.
        m_MinPosX = 0;
        m_MaxPosX = (m_NeedGroupNum - 1) * m_infoWidth;
    }

    /// <summary>
    ///2-初始化演奏表口表现-动画,每个item-订制长度
    /// </summary>
    /// <param name="index"></param>
    void InitPlayTable(int index)
    {
        GameObject GroupObj = null;
        GroupObj = (GameObject)Instantiate(PlayTablePre);
        PlayTableSon_pre Son = GroupObj.GetComponent<PlayTableSon_pre>();
        if (Son != null)
        {
            // Name choice: one name is used by every item, two names alternate by index%2
            // (0,1,0,1), and otherwise each index picks its own name.
            if (m_PlayTableName.Length == 1)
            {
                Son.F_InitPlayTable(m_PlayTableName[0], m_PlayTableEnd, m_PlayTableLeft, m_PlayTableRight, m_BackGround);
            }
            else if (m_PlayTableName.Length == 2)
            {
                Son.F_InitPlayTable(m_PlayTableName[index % 2], m_PlayTableEnd, m_PlayTableLeft, m_PlayTableRight, m_BackGround);
            }
            else
            {
                Son.F_InitPlayTable(m_PlayTableName[index], m_PlayTableEnd, m_PlayTableLeft, m_PlayTableRight, m_BackGround);
            }
            m_PlayTableLists.Add(Son);
        }
        else
        {
            // A prefab without PlayTableSon_pre only logs here; the object is still named and
            // placed but is not added to m_PlayTableLists.
            Debug.LogError("PlayTable序号为：" + index);
        }

        GroupObj.name = "MissionGroup_" + index;
        // The parent is set first so that the localPosition below is measured relative to
        // ChildRoot.
        GroupObj.transform.parent = ChildRoot;
        GroupObj.transform.localPosition = new Vector3(m_infoWidth * index, 0, -1);
        GroupObj.transform.localScale = new Vector3(1, 1, 1);
    }

    /// <summary>
    ///3-波浪接口-第1个动画start取最后1个显示
    /// </summary>
    void ShowLastGroup()
    {
        // Only index 0 is checked: if the first item still sits at m_MinPosX, the last item moves
        // to -m_infoWidth and both bounds shift left. Example with 3 items at 920: bounds 0 and
        // 1840 become -920 and 920, items 2, 0 and 1 are shown, and item 0 gets its buttons.
        int index = 0;
        UICenterOnChild icp = ChildRoot.GetComponent<UICenterOnChild>();
        // Nothing happens if ChildRoot has no UICenterOnChild.
        if (icp != null)
        {
            if (m_PlayTableLists[index].transform.localPosition.x == m_MinPosX)
            {
                m_PlayTableLists[m_NeedGroupNum - 1].transform.localPosition = new Vector3(-m_infoWidth, 0, -1);
                m_MinPosX = m_MinPosX - m_infoWidth;
                m_MaxPosX = m_MaxPosX - m_infoWidth;
                m_PlayTableLists[m_NeedGroupNum - 1].ShowGroupMission();
                m_PlayTableLists[0].ShowGroupMission();
                m_PlayTableLists[1].ShowGroupMission();
                m_PlayTableLists[0].ScenceTouchStart();
            }
        }
    }
}
