/*
 * Builds the scrollable list of race history rows from the settings DB. F_InitAllHistory reads how
 * many entries exist and shows the empty tip only at zero. It then grows the pooled row list or
 * deactivates surplus rows, and enables dragging only when the rows exceed what fits. Rows are
 * kept between calls. CleamAllHistoryObj destroys them all and clears the list, so the next init
 * recreates every row from index 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RaceScenceHistory_pre : ViewBase
{
    public GameObject ListRoot;	//历史信息排列的大盒子
    public GameObject HistoryBoxPre;	//每一条信息的预设
    public UIDraggablePanel ListDrag;	//可拖动组件
    public UISprite NoWinTip;			//该板块没有历史就提升

    int m_NeedShowNum;	//需要创建多少历史信息板块


    public GameObject Obj;
    /// <summary>
    /// Holds only rows whose prefab carried a RaceScenceHistoryBox_pre; the list index matches the
    /// DB index the row was created with.
    /// </summary>
    List<RaceScenceHistoryBox_pre> m_HistoryList = new List<RaceScenceHistoryBox_pre>();	//最近十次关卡历史预设的集合
    /// <summary>
    /// Row positions step downward from m_StartY: index 0 sits at y 90, index 1 at -40, index 2 at
    /// -170.
    /// </summary>
    int m_BoxHeght = -130;						//预设高度
    int m_StartY = 90;							//第一个预设排在那个位置
    int m_CanDragMaxNum = 3;					//最多可以显示3个信息板块

    public void F_InitAllHistory()
    {
        Debug.Log("初始化历史信息");

        safeUseDB();

        m_NeedShowNum = m_ControlMgr.m_DBMgr.m_SettingDB.V_GetScenceHistoryNum;
        if (m_NeedShowNum > 0)
        {
            NoWinTip.enabled = false;
        }
        else
        {
            NoWinTip.enabled = true;
        }
        CheckEnoughBox();
        CheckCanDragItem();

    }//F_InitAllHistory

    //判断是否有足够的BOX显示,不够就创建
    void CheckEnoughBox()
    {

        // New rows are created only for indices from the current count upward, so rows already in
        // the list keep their earlier index and content.
        if (m_NeedShowNum > m_HistoryList.Count)
        {

            for (int i = m_HistoryList.Count; i < m_NeedShowNum; i++)
            {
                CreateBox(i);
            }
        }
        else if (m_NeedShowNum < m_HistoryList.Count)
        {
            // Surplus rows are deactivated, not destroyed, so they can be reused by a later call.
            for (int i = m_NeedShowNum; i < m_HistoryList.Count; i++)
            {
                m_HistoryList[i].gameObject.SetActive(false);
            }
        }



    }//CheckEnoughBox
    void CreateBox(int index)
    {
        GameObject boxTemp = (GameObject)GameObject.Instantiate(HistoryBoxPre);
        boxTemp.name = "HistoryBox_" + index;
        boxTemp.transform.parent = ListRoot.transform;
        boxTemp.transform.localPosition = new Vector3(0, m_StartY + (index * m_BoxHeght), -1);
        boxTemp.transform.localScale = new Vector3(1, 1, 1);
        // The script is searched in children too; a clone without it stays under ListRoot but is
        // not tracked in m_HistoryList.
        RaceScenceHistoryBox_pre rscript = boxTemp.GetComponentInChildren<RaceScenceHistoryBox_pre>();
        if (rscript != null)
        {

            // Called right after instantiation, so the index is set before the row's Start reads
            // it.
            rscript.F_InitHistoryBox(index);
            m_HistoryList.Add(rscript);

        }

    }//CreateBox
    //判断是否需要GDrage组件
    void CheckCanDragItem()
    {
        // With three rows or fewer everything fits, so dragging is turned off; four or more enable
        // it.
        if (m_NeedShowNum > m_CanDragMaxNum)
        {
            ListDrag.enabled = true;
        }
        else
        {
            ListDrag.enabled = false;
        }

    }//CheckCanDragItem
    //删除所有HistoryObj
    public void CleamAllHistoryObj()
    {
        for (int i = 0; i < m_HistoryList.Count; i++)
        {
            GameObject.Destroy(m_HistoryList[i].gameObject);
        }
        m_HistoryList.Clear();
        // Also releases the atlas resources tagged "history".
        m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("history", false);


    }
    public int GetSonNum()
    {
        // childCount includes inactive children and any untracked clones, so it can differ from
        // m_HistoryList.Count.
        return ListRoot.transform.childCount;
    }
}
