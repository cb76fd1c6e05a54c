/*
 * Shows the mini-game's closing window for the end type read at Start, and passes the window's
 * finish up to a parent that handles ResultInfoEnd, such as MiniGameView.
 */
using UnityEngine;

public class MiniEndMgr : ViewBase {

    public GameObject Pre_OnlyEndWin;

    private EM_GameEndWin m_EndType;

	// Use this for initialization
	void Start () {
        safeUseDB();
        m_EndType = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_NewMiniGameInfo.EndType;
	}
	
	public void F_ShowResultWin(){
        switch (m_EndType)
        {
            case EM_GameEndWin.OnlyEnd:
                Pre_OnlyEndWin.SetActive(true);
                break;
            default:
                break;
        }

	}

    void ResultInfoShowEnd()
    {
        transform.parent.SendMessage("ResultInfoEnd");
    }

}
