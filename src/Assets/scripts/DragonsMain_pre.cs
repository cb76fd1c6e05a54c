/*
 * Init loads the mission's appear, collect and bonus clips, creates a DragonsSon child from
 * IconAdnim when the bar name is "DragonsBar", and then records the father. EndDragons relays
 * "EndDragons" to that father through SendMessage. The play methods do nothing when the effect
 * setting is 0, and the appear and bonus sources are kept so they can be stopped.
 */
using UnityEngine;

public class DragonsMain_pre : ViewBase {
    public GameObject IconAdnim;

    private GameObject m_Father;

    private AudioClip m_Audio;
    private AudioSource m_Source;
    private AudioClip m_WildAudio;
    private AudioSource m_WildSource;
    private AudioClip m_NtoNAudio;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Init(GameObject father)
    {
        safeUseDB();
        initSoundEff();
        CreateDragonsSon();
        // Assigned after CreateDragonsSon, so EndDragons can reach the father only once Init has
        // returned.
        m_Father = father;
    }

    void CreateDragonsSon()
    {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DragonsBarName == "DragonsBar")
        {
            GameObject tmpbj = (GameObject)Object.Instantiate(IconAdnim);
            tmpbj.name = "DragonsSon";
            // The copy is parented here and then given local position (0, 0, -1) and unit scale,
            // so the prefab's own transform values don't carry over.
            tmpbj.transform.parent = transform;
            tmpbj.transform.localPosition = new Vector3(0, 0, -1);
            tmpbj.transform.localScale = new Vector3(1, 1, 1);
            DragonsSon_pre son = tmpbj.GetComponent<DragonsSon_pre>();
            if (son != null)
            {
                // This object is passed as the son's father.
                son.Init(gameObject);
            }
            else
            {
                // The child stays in place even without the component.
                Debug.LogError("没有找到standWild动画");
            }
        }
    }

    void EndDragons()
    {
        m_Father.SendMessage("EndDragons");
    }

    void initSoundEff()
    {
        string m_currMissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_currMissionName, "DragonsAppear") != null)
        {
            m_Audio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_currMissionName, "DragonsAppear");
        }
        else
        {
            m_Audio = null;
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_currMissionName, "DragonsCollect") != null)
        {
            m_NtoNAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_currMissionName, "DragonsCollect");
        }
        else
        {
            m_NtoNAudio = null;
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_currMissionName, "DragonsBonus") != null)
        {
            m_WildAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_currMissionName, "DragonsBonus");
        }
        else
        {
            m_WildAudio = null;
        }
    }

    void PlayDragonsAppearEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Audio, false);
        }
    }
    void StopDragonsAppearEff()
    {
        if (m_Source != null && m_Source.isPlaying)
        {
            m_Source.Stop();
        }
    }
    /// <summary>
    /// The collect source is not kept, so repeated calls may overlap.
    /// </summary>
    void PlayDragonsCollectEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_NtoNAudio, false);
        }
    }
    void PlayDragonsBonusEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            // Stops the previous bonus sound first, so at most one bonus sound started here plays
            // at a time.
            if (m_WildSource != null && m_WildSource.isPlaying)
            {
                m_WildSource.Stop();
            }
            m_WildSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_WildAudio, false);
        }
    }
}
