/*
 * Builds the start window for a mini-game. Start reads the start type and its data table from the
 * redouble DB and instantiates the matching prefab. When data exists, it parents the window here
 * at the comma-separated pos entry. StartWinClose destroys that instance.
 */
using UnityEngine;
using System.Collections;

public class MiniStartMgr : ViewBase {

    public GameObject Pre_OnlyStartBtn;
    public GameObject Pre_ThreeSelectOne;

    private EM_GameStartWin m_StartWinType;

    private Hashtable m_StartWinInfo;

    private GameObject m_StartInitObj;

	public void F_InitStart(){
        
	}

    void Start() {
        safeUseDB();
        m_StartWinType = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_NewMiniGameInfo.StartType;
        m_StartWinInfo = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_NewMiniGameInfo.StartData;
        InitStartWin();
    }

    void StartWinClose() {
        Destroy(m_StartInitObj);


    }

    void InitStartWin() {

        switch (m_StartWinType)
        {
            case EM_GameStartWin.OnlyStart:
                m_StartInitObj = (GameObject)Instantiate(Pre_OnlyStartBtn);
                break;
            case EM_GameStartWin.ThreeSelectOne:
                m_StartInitObj = (GameObject)Instantiate(Pre_ThreeSelectOne);
                break;
            default:
                break;
        }
        // Types other than OnlyStart and ThreeSelectOne create nothing. With null StartData the
        // window is still created but left unparented and unpositioned. Otherwise pos "0,-120"
        // places it at (0,-120,-1).
        if (m_StartWinInfo != null && m_StartInitObj != null)
        {
            string[] pos = m_StartWinInfo["pos"].ToString().Split(',');
            float _x = float.Parse(pos[0]);
            float _y = float.Parse(pos[1]);
            m_StartInitObj.name = "StartWin";
            m_StartInitObj.transform.parent = this.transform;
            m_StartInitObj.transform.localPosition = new Vector3(_x, _y, -1);
            m_StartInitObj.transform.localScale = new Vector3(1, 1, 1);
        }
    }

}
