/*
 * Shows the running mini-game score, styled from GameData entries, until a miniGameEnd event
 * freezes it. F_ChangeToValue shows a caller's number and F_changeValue shows the stored selected
 * reward; both are ignored once the flag is set.
 */
using UnityEngine;
using System.Collections;

public class InfoGetScore_pre : ViewBase
{

    public UILabel AllScoreLab;

    public MiniPlayMgr m_parentScr;

    bool m_IsGameEnd = false;

    Hashtable m_gameInfo;

    // Use this for initialization
    void Start()
    {
        safeUseDB();

        m_gameInfo = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_NewMiniGameInfo.GameData;
        if (m_gameInfo.ContainsKey("ScoreLabColor"))
        {
            string[] color = m_gameInfo["ScoreLabColor"].ToString().Split(',');

            float a = float.Parse(color[0]) / 255;
            float b = float.Parse(color[1]) / 255;
            float c = float.Parse(color[2]) / 255;

            // The label is checked here and in initScoreInfo, so Start skips styling and resetting
            // a missing label.
            if (AllScoreLab)
            {
                AllScoreLab.color = new Color(a, b, c);
            }
        }

        if (m_gameInfo.ContainsKey("ScoreLabSize"))
        {
            string[] size = m_gameInfo["ScoreLabSize"].ToString().Split(',');

            float x = float.Parse(size[0]);
            float y = float.Parse(size[1]);

            if (AllScoreLab)
            {
                AllScoreLab.transform.localScale = new Vector3(x, y, 1);
            }
        }

        initScoreInfo();
    }

    public void F_Init(MiniPlayMgr parentScr)
    {
        m_parentScr = parentScr;
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.miniGameEnd)
        {
            // Never reset in this class, so the displayed score stays as it was at the end event.
            m_IsGameEnd = true;
        }
    }

    public void F_ChangeToValue(int num)
    {
        if (!m_IsGameEnd)
        {
            // "n0" groups thousands with no decimals, so 12345 shows as "12,345" under a
            // comma-grouping culture.
            AllScoreLab.text = num.ToString("n0");
        }
    }

    //防止过度addMutil 导致金额超额
    public void F_changeValue()
    {
        if (!m_IsGameEnd)
        {
            AllScoreLab.text = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_SelectReward.ToString("n0");
        }
    }

    void initScoreInfo()
    {
        if (AllScoreLab)
        {
            AllScoreLab.text = "0";
        }
    }
}
