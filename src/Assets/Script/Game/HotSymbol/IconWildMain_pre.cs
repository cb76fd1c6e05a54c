/*
 * Plays a two-stage wild-change animation and then returns control to the father. Init plays the
 * icon sound and either activates one prepared effect from IconEffList (index from ChangeWildEff;
 * stage one lasts 2 s for index 3, else 5 s) or, when that index is -1, spawns three icon
 * animations at icon indices 0–2 for 2 s. When stage one ends or is clicked away, the effect is
 * destroyed, the icon sound stops, the wild sound plays and a wild icon is spawned at each
 * position in V_ChangeWildIndex2. Stage two lasts 4 s, then the wild sound stops and the father
 * receives EndIconWild.
 */
using UnityEngine;

public class IconWildMain_pre : ViewBase
{
	public GameObject[] IconEffList;
	public GameObject IconAdnim;
	private GameObject m_Father;
	/// <summary>
	/// Holds only the script of the most recently spawned clone.
	/// </summary>
	private ICONAnim_pre m_IconWildScp;
    /// <summary>
    /// Stage lengths in seconds; Init overwrites the first one.
    /// </summary>
    private float m_EffTimeSound0 = 2;
    private float m_EffTimeSound1 = 4;
	private bool m_IfEffSound0 = false;
    private float m_EffTimeSoundGo0;
	private bool m_IfEffSound1 = false;
    private float m_EffTimeSoundGo1;
	/// <summary>
	/// Index into IconEffList of the active prepared effect, or -1 when icons were spawned instead.
	/// </summary>
	private int m_EffIndex = -1;
	private AudioClip m_WildAudio = null;
	private AudioSource m_WildSource = null;
	private AudioClip m_IconAudio = null;
	private AudioSource m_IconSource = null;

	void Start()
	{

	}

	void Update()
	{
		// Stage one: when it ends it starts stage two by setting m_IfEffSound1.
		if (m_IfEffSound0 == true)
		{
            m_EffTimeSoundGo0 += Time.deltaTime;
            if (m_EffTimeSoundGo0 > m_EffTimeSound0)
            {
                m_EffTimeSoundGo0 = 0;
                m_IfEffSound0 = false;
                // With index -1 there is no prepared effect to remove; the spawned icon clones are
                // not destroyed here.
                if (m_EffIndex != -1)
                {
                    Destroy(IconEffList[m_EffIndex].gameObject);
                }
                StopIconSound();
                PlayWildStartEff();
                m_IfEffSound1 = true;
                // Each entry is an icon index turned into a panel position; every clone shows the
                // V_ChangeWildIcon2 icon.
                for (int i = 0; i < m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildIndex2.Count; i++)
                {
                    Vector3 pos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildIndex2[i]);
                    CreateIconWildSon(pos, m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildIcon2);
                }
            }
		}

        // Stage two: after m_EffTimeSound1 seconds the sequence ends.
        if (m_IfEffSound1 == true)
		{
            m_EffTimeSoundGo1 += Time.deltaTime;
            if (m_EffTimeSoundGo1 > m_EffTimeSound1)
            {
                m_EffTimeSoundGo1 = 0;
                m_IfEffSound1 = false;
                EndIconWild();
            }
		}
	}

	/// <summary>
	/// Sets stage one's elapsed time to its limit, so the next Update, after adding deltaTime,
	/// passes the strict &gt; check and ends stage one; once stage one is over this has no effect.
	/// </summary>
	void OnClickEnd()
	{
        m_EffTimeSoundGo0 = m_EffTimeSound0;
	}

	public void Init(GameObject father)
	{
		safeUseDB();
        initSoundEff();
        m_IfEffSound0 = true;
        m_EffIndex = m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig2.ChangeWildEff;
        if (m_EffIndex != -1)
        {
            // Example: ChangeWildEff 3 gives a 2 s first stage; 0, 1 or 2 give 5 s.
            if (m_EffIndex == 3)
            {
                m_EffTimeSound0 = 2;
            }
            else
            {
                m_EffTimeSound0 = 5;
            }
            // IconEffList needs an entry for every ChangeWildEff value that can occur.
            IconEffList[m_EffIndex].SetActive(true);
        }
        else
        {
            m_EffTimeSound0 = 2;
            // Uses icon indices 0, 1 and 2 as positions and the config id as the icon to show.
            for (int i = 0; i < 3; i++)
            {
                Vector3 pos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(i);
                CreateIconWildSon(pos, m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig2.id);
            }
        }       
		m_Father = father;
		PlayIconSound();
	}

	/// <summary>
	/// Spawns an icon animation clone at pos, with z forced to -1 so it sits in front, and starts
	/// it with the given icon index.
	/// </summary>
	private void CreateIconWildSon(Vector3 pos, int index)
	{
		GameObject goClone;
		goClone = (GameObject)Instantiate(IconAdnim);
		goClone.name = "IconWildSon";
		goClone.transform.parent = this.transform;
		goClone.transform.localPosition = new Vector3(pos.x, pos.y, -1);
		goClone.transform.localScale = new Vector3(1, 1, 1);
		m_IconWildScp = goClone.GetComponent<ICONAnim_pre>();
		if (m_IconWildScp != null)
		{
			m_IconWildScp.InitICONAnim(index, 1);
		}
		else
		{
			Debug.LogError("没有找到standWild动画");
		}
	}

	/// <summary>
	/// Stops the wild sound before handing control back.
	/// </summary>
	private void EndIconWild()
	{
        StopDiamondStartEff();
		m_Father.SendMessage("EndIconWild");
	}

    /// <summary>
    /// Loads both clips from the mission's resource pack; a missing clip stays null.
    /// </summary>
    private void initSoundEff()
    {
        string modeName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(modeName, "IconSound") != null)
        {
            m_IconAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(modeName, "IconSound");
        }
        else
        {
            m_IconAudio = null;
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(modeName, "WildChanger") != null)
        {
            m_WildAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(modeName, "WildChanger");
        }
        else
        {
            m_WildAudio = null;
        }
    }

    private void PlayIconSound()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != (int)EM_SwitchManage.Off)
        {
            m_IconSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_IconAudio, false);
        }
    }

    private void StopIconSound()
    {
        if (m_IconSource != null && m_IconSource.isPlaying == true)
        {
            m_IconSource.Stop();
        }
    }

    /// <summary>
    /// Despite its name, this stops the wild-change source started by PlayWildStartEff.
    /// </summary>
    private void StopDiamondStartEff()
    {
        if (m_WildSource != null && m_WildSource.isPlaying == true)
        {
            m_WildSource.Stop();
        }
    }

    /// <summary>
    /// Plays only when the effect setting is not Off, stopping any wild sound still playing so one
    /// is heard at a time.
    /// </summary>
    private void PlayWildStartEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != (int)EM_SwitchManage.Off)
        {
            if (m_WildSource != null && m_WildSource.isPlaying == true)
            {
                m_WildSource.Stop();
            }
            m_WildSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_WildAudio, false);
        }
    }
}
