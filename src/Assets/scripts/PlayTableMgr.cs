/*
 * Opens the player table panel on click and sends it back on a later click. The first click
 * instantiates a background under PlayTableBGPlane, activates the table panel, initializes it with
 * that background and the PlayTable key, and links the background to the panel. While the
 * background object named MissionGroup_BG exists, a click instead sends OnClickBackToGame to the
 * panel.
 */
using UnityEngine;

public class PlayTableMgr : ViewBase
{
    public GameObject InfoPre;
    public GameObject PlayTableBGPre;

    public Transform PlayTableBGPlane;

    private PlayTablePanel_pre m_PlayTableScr;
    private PlayTableSonBG_pre m_scenceBG;

    public GameObject PlayTable;

    public GameObject InfoNotice;

    private string m_BackGround = "PlayTable";
    
    void Start()
    {
		safeUseDB ();
        // With no table background configured, the info object is hidden.
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayerTable.BG == string.Empty)
        {
            InfoPre.SetActive(false);
        }
    }

    void OnClickPlayTable()
    {
        // The background's name serves as the open-state marker; InitPlayTableBG gives it the name
        // MissionGroup_BG that this check searches for.
        if (GameObject.Find("MissionGroup_BG"))
        {
			GameObject.Find("PlayTablePanel").GetComponent<PlayTablePanel_pre>().SendMessage("OnClickBackToGame");
            return;
        }

        if(InfoNotice)
        {
            if (InfoNotice.activeSelf)
            {
                Destroy(InfoNotice.gameObject);
            }
        }

        // Order matters: InitPlayTable passes m_scenceBG to the panel, so the background must be
        // created first.
        InitPlayTableBG();
        InitPlayTable();

        m_scenceBG.F_InitPlayTableFather(m_PlayTableScr.gameObject);
        ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("click_info", "CLICK", "UI", 1L);

    }

    //初始化背景
    private void InitPlayTableBG()
    {
        GameObject go = null;

        go = (GameObject)GameObject.Instantiate(PlayTableBGPre);
        m_scenceBG = go.GetComponent<PlayTableSonBG_pre>();

        go.name = "MissionGroup_BG";
        go.transform.parent = PlayTableBGPlane;

        go.transform.localPosition = new Vector3(0, 0, 0);
        go.transform.localScale = new Vector3(1, 1, 1);
    }

    void InitPlayTable()
    {
        PlayTable.SetActive(true);
        m_PlayTableScr = PlayTable.GetComponent<PlayTablePanel_pre>();

        if (m_PlayTableScr != null)
        {
            m_PlayTableScr.F_InitPlayTable(m_scenceBG.gameObject, m_BackGround);
        }
    }
}
