/*
 * Builds one page of six mission boxes and plays their icon effects in sequence. F_InitGroup must
 * be called after instantiation: it fills the six slot positions and creates boxes for missions
 * GroupIndex*6 through GroupIndex*6+5. Update runs two timers. Every 25 seconds the first restarts
 * a sequence, and the second then calls CreateEff on one box every 4.05 seconds until all six have
 * played. ScenceTouchStart and ScenceTouchStop switch the boxes and this sequence on and off.
 * HideGroupMission releases the atlas resources for the icon id given to ShowGroupMission and
 * sends MissionGroupDelName with that id.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Timers;

public class MissionGroup_pre : ViewBase {

    public GameObject MissionBoxObj;
    public GameObject LeftImg;
    public GameObject RightImg;
    public GameObject BGGray;

    private int m_GroupIndex;
    private int m_GroupMaxMissionNum = 6;
    private List<Vector2> m_pos = new List<Vector2>();
    private List<MissionBox_pre> m_missionBoxScr = new List<MissionBox_pre>();

    private float m_IconShowTime = 25f;
    private float m_IconShowGo;
    private int m_missionAniIndex = 0;
    private float m_IconShowEachTime = 4.05f;
    private float m_IconShowEachGo;
    private bool m_ifStartShow;
    private bool m_ifStartShowEach;
    private string m_IconId = string.Empty;

    #region 系统函数
    //创建一个组
    public void F_InitGroup(int GroupIndex)
    {
        m_GroupIndex = GroupIndex;

        InitPos();

        // For example, GroupIndex 2 creates missions 12 to 17.
        for (int index = m_GroupIndex * m_GroupMaxMissionNum, count = index + m_GroupMaxMissionNum; index < count; index++)
        {
            CreateMission(index);
        }
    }

    void Start()
    {
        safeUseDB();
    }
	
	// Update is called once per frame
    void Update()
    {
        if (m_ifStartShow)
        {
            m_IconShowGo += Time.deltaTime;
            if (m_IconShowGo > m_IconShowTime)
            {
                m_IconShowGo = 0f;
                m_missionAniIndex = 0;
                m_ifStartShowEach = true;
                m_IconShowEachGo = 0f;
            }           
        }
        if (m_ifStartShowEach)
        {
            m_IconShowEachGo += Time.deltaTime;
            if (m_IconShowEachGo > m_IconShowEachTime)
            {
                m_IconShowEachGo = 0f;
                // The list must hold at least six entries, which F_InitGroup provides, because the
                // index runs up to the literal 6 checked below.
                m_missionBoxScr[m_missionAniIndex].CreateEff();

                m_missionAniIndex++;

                // After the sixth box the per-box timer stops until the 25-second timer restarts
                // it from box 0.
                if (m_missionAniIndex >= 6)
                {
                    m_ifStartShowEach = false;
                    m_IconShowEachGo = 0f;
                }
            }
        }
    }

    public void ScenceTouchStop()
    {
        m_ifStartShow = false;
        m_ifStartShowEach = false;
        m_IconShowGo = 0f;
        m_IconShowEachGo = 0f;
        m_missionAniIndex = 0;
        RightImg.SetActive(false);
        for (int i = 0; i < m_missionBoxScr.Count; i++)
        {
            m_missionBoxScr[i].SetBox(false);
            m_missionBoxScr[i].DeleteEff();
        }
    }

    public void ScenceTouchStart()
    {
        RightImg.SetActive(true);
        for (int i = 0; i < m_missionBoxScr.Count; i++)
        {
            m_missionBoxScr[i].SetBox(true);
        }
        m_ifStartShow = true;
        // Setting both flags lets the first effect appear 4.05 seconds after a touch instead of
        // waiting 25. The index restarts from 0 only if ScenceTouchStop has run since the last
        // sequence.
        m_ifStartShowEach = true;
        m_IconShowGo = 0f;
        m_IconShowEachGo = 0f;
    }

    /// <summary>
    /// The signature matches a System.Timers Elapsed handler; it only sets a flag that Update reads
    /// on the next frame.
    /// </summary>
    public void StartShow(System.Object source, ElapsedEventArgs e)
    {
        m_ifStartShow = true;
    }

    public void StartShowEach(System.Object source, ElapsedEventArgs e)
    {
        m_ifStartShowEach = true;
    }
    #endregion

    #region 自定义函数

    private void CreateMission(int MissionIndex)
    {
        // The modulo maps the global mission index to its slot 0 to 5 within the page.
        Vector2 pos = m_pos[MissionIndex % m_GroupMaxMissionNum];
        GameObject obj = null ;

        obj = (GameObject)Instantiate(MissionBoxObj);

        MissionBox_pre scr = obj.GetComponent<MissionBox_pre>();
        if (scr != null)
        {
            scr.F_InitMission(MissionIndex, m_GroupIndex);
        }
        else
        {
            Debug.LogError("场景预制件中没有找到对应脚本，场景序号为：" + MissionIndex);
        }

        // The script is added even when missing, so list positions stay aligned with slots.
        m_missionBoxScr.Add(scr);

        obj.name = "Mission_" + MissionIndex;
        obj.transform.parent = this.transform;

        // Each slot gets its own depth, from -0.1 for slot 0 to -0.6 for slot 5.
        float z = MissionIndex % m_GroupMaxMissionNum + 1;
        z *= 0.1f;
        obj.transform.localPosition = new Vector3(pos.x, pos.y, -z);
        obj.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
    }

    //初始化坐标
    private void InitPos()
    {
        m_pos.Clear();
        // Slots 0 to 2 form the top row and 3 to 5 the bottom row, 300 units apart horizontally.
        m_pos.Add(new Vector2(-230, 145));
        m_pos.Add(new Vector2(070, 145));
        m_pos.Add(new Vector2(370, 145));
        m_pos.Add(new Vector2(-230, -115));
        m_pos.Add(new Vector2(070, -115));
        m_pos.Add(new Vector2(370, -115));
    }

    private void OnClickDown()
    {
        // The parent must have a ChangeNextGroup method; SendMessage reaches components on the
        // parent's object.
        this.transform.parent.SendMessage("ChangeNextGroup");
    }

    private void OnClickUp()
    {
        this.transform.parent.SendMessage("ChangeUpGroup");
    }

    private void EndThisMissionAni()
    {
        for (int i = 0; i < m_missionBoxScr.Count; i++)
        {
            m_missionBoxScr[i].MissionStopAnim();
        }
    }

    public void ShowGroupMission(string IconId)
    {
        gameObject.SetActive(true);

        for (int i = 0; i < m_missionBoxScr.Count; i++)
        {
            m_missionBoxScr[i].ShowMissonIcon(IconId);
        }

        m_IconId = IconId;
    }

    public void HideGroupMission()
    {
        // The guard keeps an already hidden group from releasing resources and sending the event a
        // second time.
        if (gameObject.activeSelf)
        {
            gameObject.SetActive(false);

            for (int i = 0; i < m_missionBoxScr.Count; i++)
            {
                m_missionBoxScr[i].HideMissionIcon();
            }

            m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr(m_IconId);
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.MissionGroupDelName, m_IconId);
        }
    }
    #endregion
}
