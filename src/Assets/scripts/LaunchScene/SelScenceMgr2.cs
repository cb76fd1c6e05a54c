/*
 * Lays out a horizontal strip of mission boxes, one for each mission plus two more, and plays a
 * repeating staggered effect across them. Start builds the boxes and arms the timers. Update then
 * fires the effect on every fourth box per step, so one wave takes four steps about 3.05 s apart,
 * and every 13 s the wave restarts. Missionsign writes the strip's position back as
 * V_MissionIndex, which is the inverse of the offset applied when the strip is built.
 */
using UnityEngine;
using System.Collections.Generic;
public class SelScenceMgr2 : ViewBase, EventHandler
{
    public GameObject MissionGroupPre;
    public Transform ChildRoot;
    List<MissionBox_pre> m_missionBoxScr = new List<MissionBox_pre>();
    int m_infoWidth = 256;//pix
    float m_NeedGroupNum;
    float m_IconShowTime =13.0f;//持续播放时间
    float m_IconShowEachTime = 3.05f;//波浪间隔时间
    float m_IconShowTime2 = 1.0f;//换页动画播放时间
    int m_missionAniIndex = 0;//波浪序数
    bool m_ifStartShow = false;
    bool m_ifStartShowEach = false;
    float m_IconShowGo= 0;
    float m_IconShowEachGo = 0;
    bool m_ifStartShow2 = false;
    float m_IconShowGo2 = 0;

    void Start()
    {
        safeUseDB();
        InitAllMissionBox();
        m_ifStartShow = true;
        m_ifStartShowEach = true;
        m_IconShowGo = 0;
        m_IconShowEachGo = 0;
    }

    void Update()
    {
        if (m_ifStartShow)
        {
            m_IconShowGo+=1 * Time.deltaTime;
            // Every m_IconShowTime seconds the wave restarts from step 0, whether or not the
            // previous wave has finished.
            if (m_IconShowGo > m_IconShowTime)
            {
                m_IconShowGo = 0;
                m_missionAniIndex = 0;
                m_ifStartShowEach = true;
                m_IconShowEachGo = 0;
            }
        }
        if (m_ifStartShow2)
        {
            m_IconShowGo2 += 1 * Time.deltaTime;
            if (m_IconShowGo2 > m_IconShowTime2)
            {
                m_ifStartShow2 = false;
                m_IconShowGo2 = 0;
            }
        }
        if (m_ifStartShowEach)
        {
            m_IconShowEachGo += 1 * Time.deltaTime;
            if (m_IconShowEachGo > m_IconShowEachTime)
            {
                m_IconShowEachGo = 0;
                for (int i = 0; i < m_missionBoxScr.Count; i++)
                {
                    // Each step fires the boxes whose index mod 4 equals the step. With 10 boxes,
                    // step 0 hits boxes 0, 4 and 8, and step 1 hits boxes 1, 5 and 9; after step 3
                    // the wave stops.
                    if (i % 4 == m_missionAniIndex)
                    {
                        m_missionBoxScr[i].CreateEff();
                    }
                }
                ++m_missionAniIndex;
                if (m_missionAniIndex >= 4)
                {
                    m_ifStartShowEach = false;
                    m_IconShowEachGo = 0;
                }
            }
        }
    }
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2) { }
    void InitAllMissionBox()
    {
        
        m_NeedGroupNum = m_ControlMgr.m_DBMgr.m_MissionDB.V_MissionNum + 2;
        for (int i = 0; i < m_NeedGroupNum; i++)
        {
            InitScencePanel(i);
        }
        // The strip offset is V_MissionIndex times the strip width (box count * 256). The clip
        // centre uses the negated value so the visible window follows the shift, and the window is
        // 915 by 661.3.
        transform.localPosition=new Vector3(m_ControlMgr.m_DBMgr.m_MissionDB.V_MissionIndex * m_NeedGroupNum * m_infoWidth, transform.localPosition.y, transform.localPosition.z);
        transform.GetComponent<UIPanel>().clipRange = new Vector4(-m_ControlMgr.m_DBMgr.m_MissionDB.V_MissionIndex * m_NeedGroupNum * m_infoWidth, 0, 915, 661.3f);
    }
    void Missionsign()
    {
        
        // Inverse of the build-time offset: 12 boxes give a 3072-wide strip, so x = 1536 stores
        // 0.5.
        m_ControlMgr.m_DBMgr.m_MissionDB.V_MissionIndex = transform.localPosition.x / (m_NeedGroupNum * m_infoWidth);
    }
    void InitScencePanel(int index)
    {
        GameObject tPreNode = null;
        tPreNode = (GameObject)Instantiate(MissionGroupPre);
        MissionBox_pre tMission = tPreNode.GetComponent<MissionBox_pre>();
        if (tMission != null)
        {
            // The box index is passed as both of the first two arguments, together with this
            // manager's object.
            tMission.F_InitMission(index, index,this.gameObject);
            tMission.ShowMissonIcon("ICON");
            m_missionBoxScr.Add(tMission);
        }
        else
        {
            Debug.LogError("场景预制件中没有找到对应脚本，场景序号为：" + index);
        }
        tPreNode.name = "MissionBox_" + index;
        tPreNode.transform.parent = ChildRoot;
        tPreNode.transform.localPosition = new Vector3(m_infoWidth * index, 0, -1);
        tPreNode.transform.localScale = new Vector3(1, 1,1);
    }
}
