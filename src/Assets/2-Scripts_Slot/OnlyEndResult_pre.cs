/*
 * Shows the final reward screen: positions the close button and score label from the EndData
 * table, displays the total reward, and plays a bonus sound when effects are on.
 */
using UnityEngine;
using System.Collections;

public class OnlyEndResult_pre : ViewBase
{

    public GameObject CloseBtn;

    public UILabel Lab_Score;

    public AudioClip BonusSound;

    Hashtable m_EndInfo;

	// Use this for initialization
	void Start () {
	
        safeUseDB();

        m_EndInfo = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_NewMiniGameInfo.EndData;

        InitWin();

        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(BonusSound, false);
        }
	}

    void InitWin()
    {
        //设置开始按钮位置 
        string[] Pos = m_EndInfo["startBtn"].ToString().Split(',');
        float PosX = float.Parse(Pos[0]);
        float PosY = float.Parse(Pos[1]);
        CloseBtn.transform.localPosition = new Vector3(PosX, PosY, CloseBtn.transform.localPosition.z);

        Pos = m_EndInfo["scorePos"].ToString().Split(',');
        PosX = float.Parse(Pos[0]);
        PosY = float.Parse(Pos[1]);
        // The score label takes the close button's z rather than its own.
        Lab_Score.transform.localPosition = new Vector3(PosX, PosY, CloseBtn.transform.localPosition.z);
        Lab_Score.text = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetAllReward.ToString("n0");
    }

    void OnClickEnd()
    {
        // SendMessage with default options logs an error if no component on the parent handles
        // ResultInfoShowEnd.
        transform.parent.SendMessage("ResultInfoShowEnd");
    }
}
