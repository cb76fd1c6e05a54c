/*
 * Fills one collect-mission row with the mission's extra bonus, up to five reward icons and a
 * claim sprite whose look and collider depend on how many bonus entries exist.
 * F_InitCollectMisInfo must run before the click handler, because it stores the parent object and
 * mission index that the handler reads. Mission index n owns bonus entries n*5 to n*5+4 of
 * V_CollectMissionBonus.
 */
using UnityEngine;

public class CollectMissionInfo_pre : ViewBase
{
    public UILabel[] CollectListLab;
    public UISprite[] CollectListSprite;
    public UISprite[] CollectListSpriteBG;
    public UILabel CollectLv;
    public UILabel CollectBonus;
    public UISprite CollectSprite;
    public BoxCollider CollectBox;

    private GameObject m_Father;
    private int m_index;
    private string CollectYes = "collect";
    private string CollectNo = "collectHui";
    private string Collected = "collected";

    /// <summary>
    /// Slots per mission: both the slice offset (index * 5) and the number of row icons come from
    /// this value.
    /// </summary>
    private int m_CollectCount = 5;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void F_InitCollectMisInfo(GameObject Father, int index)
    {
        m_Father = Father;
        m_index = index;
        CollectBonus.text = m_ControlMgr.m_DBMgr.m_LvDB.V_CollectMission[index].m_ExtraBonus.ToString("n0");
        // Start of this mission's slice in the bonus list; for example, index 2 starts at entry
        // 10.
        int toIndex = index * m_CollectCount;

        // Claimable only when the mission is not yet collected and the list reaches the slice end,
        // so index 2 needs at least 15 entries. With enough entries but already collected, the
        // collected sprite shows. Otherwise the greyed sprite shows. The collider is on only in
        // the claimable case.
        if ( m_ControlMgr.m_DBMgr.m_LvDB.V_CollectMission[index].m_IfCollect == false && m_ControlMgr.m_DBMgr.m_LvDB.V_CollectMissionBonus.Count >= toIndex+m_CollectCount)
        {
            CollectSprite.spriteName = CollectYes;
            CollectBox.enabled = true;
        }
        else if (m_ControlMgr.m_DBMgr.m_LvDB.V_CollectMissionBonus.Count >= toIndex + m_CollectCount)
        {
            CollectSprite.spriteName = Collected;
            CollectBox.enabled = false;
        }
        else
        {
            CollectSprite.spriteName = CollectNo;
            CollectBox.enabled = false;
        }

        // A partial slice fills only the entries that exist. With index 2 and 13 entries, slots 0
        // to 2 show entries 10 to 12, and with 15 entries all five slots fill. Slots not reached
        // keep their previous state, and nothing fills when the list ends at or before toIndex.
        if (m_ControlMgr.m_DBMgr.m_LvDB.V_CollectMissionBonus.Count > toIndex && m_ControlMgr.m_DBMgr.m_LvDB.V_CollectMissionBonus.Count <= toIndex + m_CollectCount)
        {
            for ( int i = 0 ; i < m_ControlMgr.m_DBMgr.m_LvDB.V_CollectMissionBonus.Count - toIndex;i ++ )
            {
                CollectListLab[i].text = m_ControlMgr.m_DBMgr.m_LvDB.V_CollectMissionBonus[i+toIndex].m_SpriteBonus.ToString("n0");
                CollectListSprite[i].spriteName = m_ControlMgr.m_DBMgr.m_LvDB.V_CollectMissionBonus[i + toIndex].m_SpriteName;
                CollectListLab[i].enabled = true;
                CollectListSprite[i].enabled = true;
                CollectListSpriteBG[i].enabled = true;
            }
        }else if ( m_ControlMgr.m_DBMgr.m_LvDB.V_CollectMissionBonus.Count > toIndex + m_CollectCount)
        {
            for (int i = 0; i < m_CollectCount; i++)
            {
                CollectListLab[i].text = m_ControlMgr.m_DBMgr.m_LvDB.V_CollectMissionBonus[i + toIndex].m_SpriteBonus.ToString("n0");
                CollectListSprite[i].spriteName = m_ControlMgr.m_DBMgr.m_LvDB.V_CollectMissionBonus[i + toIndex].m_SpriteName;
                CollectListLab[i].enabled = true;
                CollectListSprite[i].enabled = true;
                CollectListSpriteBG[i].enabled = true;
            }
        }
    }
    void OnClickRankClose()
    {
        // Sends the mission's m_LV to the parent object; DontRequireReceiver means no error is
        // raised if the parent has no matching method.
        m_Father.SendMessage("OnClickRankClose", m_ControlMgr.m_DBMgr.m_LvDB.V_CollectMission[m_index].m_LV,SendMessageOptions.DontRequireReceiver);
    }
}
