/*
 * Init shows the bonus after the localized string 10024 and keeps its whole part. OnClickCollect
 * hides StartObj and starts FlyCoins, which sends that whole amount as an OnlyAddCoinAdmin event
 * and, three seconds later, sends "EndDragonsBonus" to the father passed to Init. The sound
 * helpers load, play and stop the "DragonsBonus" clip.
 */
using UnityEngine;
using System.Collections;

public class DragonsBonus_pre : ViewBase {
    public GameObject StartObj;
    private GameObject m_father;
    public UILabel m_BonusValue;
    private int m_bonus;
    private AudioClip m_Audio;
    private AudioSource m_Source;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Init(float bonus, GameObject father)
    {
        safeUseDB();
        m_father = father;
        // A fractional part picks two decimals: 12.5 shows as "12.50" and 12.0 as "12". A negative
        // fraction such as -1.5 gives -0.5 here and takes the whole-number format.
        if (bonus - (int) bonus > 0)
        {
            m_BonusValue.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10024)) + bonus.ToString("n2");
        }
        else
        {
            m_BonusValue.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10024)) + bonus.ToString("n0");
        }
         // Truncates toward zero, so 12.5 credits 12.
         m_bonus = (int)bonus;
    }

    void OnClickCollect()
    {
        StartObj.SetActive(false);
        StartCoroutine(FlyCoins());
    }

    IEnumerator FlyCoins()
    {
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, m_bonus.ToString(), "false");
        yield return new WaitForSeconds(3f);
        m_father.SendMessage("EndDragonsBonus");
    }

    void initSoundEff()
    {
        string m_currMissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_currMissionName, "DragonsBonus") != null)
        {
            m_Audio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_currMissionName, "DragonsBonus");
        }
        else
        {
            m_Audio = null;
        }
    }

    void PlayDiamondStartEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Audio, false);
        }
    }
    void StopDiamondStartEff()
    {
        if (m_Source != null && m_Source.isPlaying)
        {
            m_Source.Stop();
        }
    }
}
