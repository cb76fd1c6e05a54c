/*
 * Places the mini-game start button from the StartData table and, on click, requests mini-game
 * info once.
 */
using UnityEngine;
using System.Collections;

public class GameBaseStart_pre : ViewBase
{

    public GameObject StartBtn;

    bool m_IsRequest = false;
    System.Collections.Hashtable m_StartWinInfo;

    // Use this for initialization
    void Start()
    {
        safeUseDB();

        m_StartWinInfo = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_NewMiniGameInfo.StartData;

        InitWin();
    }

    void InitWin()
    {
        //设置开始按钮位置 
        string[] Pos = m_StartWinInfo["startBtn"].ToString().Split(',');
        // "startBtn" holds "x,y" for the button's local position; the button's current z is kept.
        float PosX = float.Parse(Pos[0]);
        float PosY = float.Parse(Pos[1]);
        StartBtn.transform.localPosition = new Vector3(PosX, PosY, StartBtn.transform.localPosition.z);
    }

    void OnClickStart()
    {
        // m_IsRequest is set after the first request and never cleared here, so later clicks do
        // nothing.
        if(!m_IsRequest)
        {
            m_ControlMgr.m_DBMgr.m_RedoubleDB.F_GetMiniGameInfo();
            m_IsRequest = true;
        }
    }
}
