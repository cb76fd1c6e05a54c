/*
 * Runs the compass-wild sequence in the main game. Init loads three sound clips, turns the start
 * icon index into a position, spawns a CompassWildSon_pre child that spins the compass, and plays
 * the start sound. The child calls back by SendMessage: PlayCompassSound when its needle starts,
 * and EndCompassWild when it settles. Update then steps through three phases two seconds apart.
 * First every end position becomes icon 11, then the child and its Compass resources are removed,
 * and finally the sounds stop and EndCompassWild goes to the father object given to Init.
 */
using System.Linq;
using UnityEngine;

public class CompassWildMain_pre : ViewBase
{   
    public GameObject IconAdnim;

    GameObject m_Father;

    CompassWildSon_pre m_CompassWildScp;

    /// <summary>
    /// m_ChangeWildNum tracks the phase: below the end-position count means icons are still to
    /// change, equal means the child is to be removed, above means finishing.
    /// </summary>
    bool m_IfStartChangeWild;
    float m_ChangeWildTime = 2;
    float m_ChangeWildTimeGo;
    int m_ChangeWildNum;

    AudioClip m_Audio;
    AudioSource m_Source;

    AudioClip m_WildAudio;
    AudioSource m_WildSource;
    AudioClip m_CompassAudio;
    AudioSource m_CompassSource;



    void Start()
    {
        
    }

    void Update()
    {
        if (m_IfStartChangeWild)
        {
            m_ChangeWildTimeGo += Time.deltaTime;
            if (m_ChangeWildTimeGo >= m_ChangeWildTime)
            {
                m_ChangeWildTimeGo = 0;
                // With 3 end positions the counter goes 0 to 3 (icons changed), then 3 to 4 (child
                // removed), then 4 to 5 here with the finish. With none it goes 0 to 1 to 2,
                // skipping the icon phase.
                if (m_ChangeWildNum > m_ControlMgr.m_DBMgr.m_slotsDB.V_CompassWildEndPos.Count)
                {
                    StopDiamondStartEff();
                    m_Father.SendMessage("EndCompassWild");
                    m_IfStartChangeWild = false;
                    m_ChangeWildNum ++;
                }
                else if(m_ChangeWildNum ==  m_ControlMgr.m_DBMgr.m_slotsDB.V_CompassWildEndPos.Count)
                {
                    Destroy(m_CompassWildScp.gameObject);
                    // Releases atlas resources tagged Compass, the tag the child used when loading
                    // its animation and north picture.
                    m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("Compass", false);
                    m_ChangeWildNum ++;
                }
                else
                {
                    PlayWildStartEff();
                    for (int i = 0; i < m_ControlMgr.m_DBMgr.m_slotsDB.V_CompassWildEndPos.Count; i++)
                    {
                        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ChangeIconPicAlpha, m_ControlMgr.m_DBMgr.m_slotsDB.V_CompassWildEndPos[i].ToString(), 11.ToString());
                        // The event updates the shown icon, and this call writes value 11 into the
                        // slot data at the same index, keeping display and data in step.
                        m_ControlMgr.m_DBMgr.m_slotsDB.F_SetIconIntByIndex(m_ControlMgr.m_DBMgr.m_slotsDB.V_CompassWildEndPos[i], 11);
                    }
                    // Jumping straight to the count makes the next tick take the removal branch.
                    m_ChangeWildNum = m_ControlMgr.m_DBMgr.m_slotsDB.V_CompassWildEndPos.Count;
                }

            }
        }
    }

    public void Init(GameObject father)
    {
        safeUseDB();
        initSoundEff();
        Vector3 calPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(m_ControlMgr.m_DBMgr.m_slotsDB.V_CompassWildStartPos);
        CreateCompassWildSon(calPos);
        m_Father = father;
        PlayDiamondStartEff();
    }

    void CreateCompassWildSon(Vector3 pos)
    {
        GameObject CompassWildSon = (GameObject)Instantiate(IconAdnim);
        CompassWildSon.name = "CompassWildSon";
        CompassWildSon.transform.parent = transform;
        CompassWildSon.transform.localPosition = new Vector3(0, 0, -1);
        CompassWildSon.transform.localScale = new Vector3(1, 1, 1);
        m_CompassWildScp = CompassWildSon.GetComponent<CompassWildSon_pre>();
        if (m_CompassWildScp != null)
        {
            // The child gets this object, not m_Father, so its SendMessage callbacks land on
            // EndCompassWild and PlayCompassSound here.
            m_CompassWildScp.Init(pos, gameObject);
        }
        else
        {
            Debug.LogError("没有找到standWild动画");
        }
    }

    void EndCompassWild()
    {
        m_IfStartChangeWild = true;
        StopCompassSound();
        // Starting the timer at the 2 second threshold makes the first phase run on the next
        // Update instead of after a wait.
        m_ChangeWildTimeGo = 2;
    }

    void initSoundEff()
    {
        string slotsName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        // Each clip stays null when the resource pack lacks it.
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(slotsName, "CompassWildSound") != null)
        {
            m_Audio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(slotsName, "CompassWildSound");
        }
        else
        {
            m_Audio = null;
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(slotsName, "CompassSound") != null)
        {
            m_CompassAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(slotsName, "CompassSound");
        }
        else
        {
            m_CompassAudio = null;
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(slotsName, "WildChanger") != null)
        {
            m_WildAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(slotsName, "WildChanger");
        }
        else
        {
            m_WildAudio = null;
        }
    }

    void PlayDiamondStartEff()
    {
        // Sound plays only when the effect setting is non-zero. The returned source is kept so
        // StopDiamondStartEff can stop it.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Audio, false);
        }
    }

    void PlayCompassSound()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            // Played looping, so it runs until StopCompassSound in EndCompassWild.
            m_CompassSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_CompassAudio, true);
        }
    }

    void StopCompassSound()
    {
        if (m_CompassSource != null && m_CompassSource.isPlaying)
        {
            m_CompassSource.Stop();
        }
    }

    void StopDiamondStartEff()
    { 
        if (m_Source!=null && m_Source.isPlaying)
        {
            m_Source.Stop();
        }
        if (m_WildSource != null && m_WildSource.isPlaying)
        {
            m_WildSource.Stop();
        }
    }

    void PlayWildStartEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            // Stopping the previous wild source first means this object plays at most one
            // wild-change sound at a time.
            if (m_WildSource != null && m_WildSource.isPlaying)
            {
                m_WildSource.Stop();
            }
            m_WildSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_WildAudio, false);
        }
    }
}
