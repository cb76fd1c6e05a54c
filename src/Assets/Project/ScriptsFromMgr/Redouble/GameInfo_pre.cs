/*
 * Shows the running win amount in the Redouble game. Start registers for miniGameEnd, styles and
 * places the label from RedoubleDB, and sets it to "0". F_changeValue and F_ChangeToValue update
 * the text until miniGameEnd arrives, after which the label keeps its last value.
 */
using System;
using UnityEngine;

public class GameInfo_pre : ViewBase, EventHandler
{
    public UILabel Scorelab;	//赢钱数值

    Vector2 m_labPos;
    /// <summary>
    /// Set once by the miniGameEnd event and never cleared here, so later updates are ignored for
    /// the rest of this object's life.
    /// </summary>
    bool m_IsGameEnd;//如果游戏结束了.就不会加钱动画了

    void Start()
    {
        RegisterEventHandle(EM_GAMEEVENT.miniGameEnd, this);
        m_labPos = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.scor;
        Scorelab.color = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.LabColor;
        // Only x and y come from LabSize; z is kept at 1.
        Scorelab.transform.localScale = new Vector3(m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.LabSize.x, m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.LabSize.y, 1);
        initScoreInfo();
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.miniGameEnd)
        {
            m_IsGameEnd = true;

        }


    }
    void initScoreInfo()
    {
        Scorelab.transform.localPosition = new Vector3(m_labPos.x, m_labPos.y, Scorelab.transform.localPosition.z);
        Scorelab.enabled = true;
        Scorelab.text = "0";
    }
    /// <summary>
    /// 在服务器返回时就要被调用,加钱
    /// </summary>
    public void F_changeValue()
    {
        if (!m_IsGameEnd)
        {
            // Shows the reward value stored in RedoubleDB, formatted with thousands separators.
            Scorelab.text = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_SelectReward.ToString("n0");
        }
    }
    public void F_ChangeToValue(int num)
    {
        if (!m_IsGameEnd)
        {
            // Shows the given number instead of reading the DB.
            Scorelab.text = num.ToString("n0");
        }


    }
}
