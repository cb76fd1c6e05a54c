/*
 * Displays a jackpot collect bar for the current mission and plays its bonus sequence. InitScr
 * must run first: it caches the mission, loads the theme's background and collect icons, picks the
 * sounds and subscribes to CollectIconJackPot. Each frame Update moves the shown bonus amounts
 * toward the mission's CollectIconBonus values and writes them to the labels. When the event
 * arrives, GetBouns shows the bonus animation at CollectIconBonusPos, plays the finish sound,
 * spawns wild objects on the reward panel and sets hasBouns. Once bonusTime seconds pass, Update
 * hides the animation, shows the bonus alert and stops the sound.
 */
using UnityEngine;

public class CollectIconJackPotBar_pre : ViewBase,EventHandler
{
	public UISprite[] CollectIcon;
	public UISprite[] CollectIconTwo;
    public UILabel[] CollectNum;
    public UILabel[] BonusValue;

    public GameObject[] BonusAm;
    SlotsAndRewardMgr slotsAndRewardMgr;
    private bool m_IfPointFinish = false;
    private float m_DiamondFinishTime = 0.1f;
    private float m_DiamondFinishTimeGo = 0f;
    private bool m_IfDelayCollect = false;
    private float m_DelayCollectTime = 0.1f;
    private float m_DelayCollectTimeGo = 0f;
    private bool m_IsPlayedDiamondStartEff = false;
    private bool m_IsPlayedDiamondFinishEff = false;
    public AudioClip DiamondFinishAudioDef;
    public AudioClip DiamondStartAudioDef;
    private AudioClip m_DiamondFinishAudio;
    private AudioSource m_DiamondFinishSource;
    private AudioClip m_DiamondStartAudio;
    private AudioSource m_DiamondStartSource;

    MissionDB.MissionInfo m_myMission;
    private GameObject m_Father;
    public UISprite CollectIconJackPotBarBG;

    bool hasBouns = false;
    public float bonusTime = 3;
    float bonusTimeGo = 0;

    /// <summary>
    /// Displayed amounts, one per bonus slot; they start at zero, so the first frames count up
    /// toward the mission values instead of showing them at once.
    /// </summary>
    float[] bonus = new float[6];
	public void InitScr(GameObject father)
	{
        // m_myMission is assigned before InitBG, which reads its CollectIconJackPot entries;
        // Update also reads it from then on.
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        safeUseDB();
        initSoundEff();
        this.RegisterEventHandle(EM_GAMEEVENT.CollectIconJackPot, this);
        InitBG();
        m_Father = father;
        slotsAndRewardMgr = m_Father.GetComponent<SlotsAndRewardMgr>();
	}

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        switch (EventId)
        {
            case EM_GAMEEVENT.CollectIconJackPot:
                GetBouns();
                break;
        }
    }
    void GetBouns()
    {
        // The reward panel is looked up by object name on every bonus, so a GameObject named
        // "RewardPanel" must exist at that moment.
        SlotsRewardMgr slotsRewardMgr = GameObject.Find("RewardPanel").GetComponent<SlotsRewardMgr>();
        BonusAm[m_myMission.CollectIconBonusPos].SetActive(true);
        hasBouns = true;
        PlayDiamondFinishEff();
        // A null ChPos skips wild creation; each entry is parsed as an integer icon index and gets
        // one wild object.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.ChPos != null)
        {
            for (int i = 0; i < m_ControlMgr.m_DBMgr.m_slotsDB.ChPos.Length; i++)
            {
                slotsRewardMgr.CreatWildObj(int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.ChPos[i]), slotsRewardMgr.RewardAnim_pre, false);
            }
        }
    }	
	void Update () 
    {
        if (m_myMission.CollectIconBonus != null)
        {
            for (int i = 0; i < bonus.Length; i++)
            {
                // Small gaps snap to the target and large ones ease by 3% per frame. Example:
                // shown 0, target 1000 gives 30 on the first frame; shown 995 snaps to 1000. A
                // target below the shown value gives a negative difference, which snaps at once.
                if(float.Parse(m_myMission.CollectIconBonus[i]) - bonus[i] < 10)
                {
                    bonus[i] = float.Parse(m_myMission.CollectIconBonus[i]);
                }
                else
                {
                    bonus[i] = Mathf.Lerp(bonus[i], float.Parse(m_myMission.CollectIconBonus[i]), 0.03f);
                }
            }
            for (int i = 0; i < BonusValue.Length; i++)
            {
                // "n0" rounds to a whole number with group separators, e.g. 12345.6 becomes
                // "$12,346" under a culture that uses commas.
                BonusValue[i].text = "$" + bonus[i].ToString("n0");
            }
        }
        if(hasBouns)
        {
            // Counts real frame time; the counter is reset to zero on expiry, so the next bonus
            // waits the full bonusTime again.
            bonusTimeGo += Time.deltaTime;
            if(bonusTimeGo >= bonusTime)
            {
                hasBouns = false;
                bonusTimeGo = 0;
                BonusAm[m_myMission.CollectIconBonusPos].SetActive(false);
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.CollectIconJackPotBonus, string.Empty, null, string.Empty,true);
                StopDiamondFinishEff();
            }
        }
	}

    /// <summary>
    /// Each CollectIconJackPot entry reads as "count*icon" or "count*iconA-iconB". For example,
    /// "5*A-B" sets the label to "5" and loads "ACollectIcon" into CollectIcon and "BCollectIcon"
    /// into CollectIconTwo. The label and sprite arrays need at least as many elements as there are
    /// entries.
    /// </summary>
    void InitBG()
    {
        string indexPath = "CollectIconJackPotBar";
        string myTheme = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        Texture2D m_tempTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(myTheme, indexPath);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(CollectIconJackPotBarBG, indexPath, m_tempTexture, "AllPngWH", string.Empty);
        CollectIconJackPotBarBG.MakePixelPerfect();

        for (int i = 0; i < m_myMission.CollectIconJackPot.Length; i++)
        {
            string[] slpitStr = m_myMission.CollectIconJackPot[i].Split('*');
            CollectNum[i].text = slpitStr[0];
            if (slpitStr[1].Contains("-"))
            {
                indexPath = slpitStr[1].Split('-')[0] + "CollectIcon"; ;
                m_tempTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(myTheme, indexPath);
                m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(CollectIcon[i], indexPath, m_tempTexture, "AllPngWH", string.Empty);
                CollectIcon[i].MakePixelPerfect();
                indexPath = slpitStr[1].Split('-')[1] + "CollectIcon"; ;
                m_tempTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(myTheme, indexPath);
                m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(CollectIconTwo[i], indexPath, m_tempTexture, "AllPngWH", string.Empty);
                CollectIconTwo[i].MakePixelPerfect();
            }
            else
            {
                indexPath = slpitStr[1] + "CollectIcon";
                m_tempTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(myTheme, indexPath);
                m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(CollectIcon[i], indexPath, m_tempTexture, "AllPngWH", string.Empty);
                CollectIcon[i].MakePixelPerfect();
            }
        }
    }

    #region SoundSystems
    /// <summary>
    /// Each clip comes from the theme's resource pack when the checked name is present there;
    /// otherwise the inspector default is used.
    /// </summary>
    private void initSoundEff()
    {

        string MY_THEME_ID = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name; //声音

        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MY_THEME_ID, "CollectJackPotStart") != null)
        {
            m_DiamondStartAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MY_THEME_ID, "CollectStart");
        }
        else
        {
            m_DiamondStartAudio = DiamondStartAudioDef;
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MY_THEME_ID, "CollectJackPotFinish") != null)
        {
            m_DiamondFinishAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MY_THEME_ID, "CollectJackPotFinish");
        }
        else
        {
            m_DiamondFinishAudio = DiamondFinishAudioDef;
        }
    }
    /// <summary>
    /// Plays only while the effect setting is non-zero. This one has no played-once guard, so each
    /// bonus plays it again, and the returned source is kept so Update can stop it.
    /// </summary>
    private void PlayDiamondFinishEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_DiamondFinishSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_DiamondFinishAudio, false);
        }
    }
    /// <summary>
    /// The flag is set here and nothing in this class clears it, so the start sound plays at most
    /// once per instance.
    /// </summary>
    private void PlayDiamondStartEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 && !m_IsPlayedDiamondStartEff)
        {
            m_IsPlayedDiamondStartEff = true;
            m_DiamondStartSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_DiamondStartAudio, false);
        }
    }
    private void StopDiamondFinishEff()
    {
        if (m_DiamondFinishSource != null && m_DiamondFinishSource.isPlaying)
        {
            m_DiamondFinishSource.Stop();
        }
    }
    private void StopDiamondStartEff()
    {
        if (m_DiamondStartSource != null && m_DiamondStartSource.isPlaying)
        {
            m_DiamondStartSource.Stop();
        }
    }
    #endregion

    /// <summary>
    /// Unregistering keeps the event system from calling HandleEventMsg on a destroyed object.
    /// </summary>
    void OnDestroy()
    {
        this.UnregisterObjEvent(this);
    }
}
