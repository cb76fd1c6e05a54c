/*
 * Shows the mission's Minor, Major and Grand amounts and a row of collect markers, and runs the
 * collect sequence. A CollectSprite event whose first parameter matches OnceJackPotBarOpen spawns
 * a flying icon for each OnceCollectPos entry. Each icon calls EndWalletPoint when it lands.
 * Update then chains two half-second timers. The first plays the finish sound. The second lights
 * the markers, may show the jackpot alert and sends DiamondPointEnd. The amounts are redrawn on
 * each slotsResultOk. InitScr must run first: it stores the mission record, picks sounds,
 * registers both events, loads the background and clears the markers.
 */
using UnityEngine;

//一次性JackPot收集条(玩法58)：收集图标飞到条上，收满时弹出OnceJackPotBonus
public class OnceJackPotBar_pre : ViewBase, EventHandler
{
    public UILabel MinorLab;
    public UILabel MajorLab;
    public UILabel GrandLab;
    public GameObject[] SpriteCollects;
    public GameObject CollectSpriteIcon;
    public UISprite BarBg;

    private bool m_IfPointFinish = false;
    private float m_DiamondFinishTime = 0.5f;
    private float m_DiamondFinishTimeGo = 0f;
    private bool m_IfDelayCollect = false;
    private float m_DelayCollectTime = 0.5f;
    private float m_DelayCollectTimeGo = 0f;
    private bool m_IsPlayedDiamondStartEff = false;
    private bool m_IsPlayedDiamondFinishEff = false;
    public AudioClip DiamondFinishAudioDef;
    public AudioClip DiamondStartAudioDef;
    private AudioClip m_DiamondFinishAudio;
    private AudioClip m_DiamondStartAudio;
    /// <summary>
    /// Set once in InitScr from V_NowMission; every later read of amounts, positions and counts
    /// goes through this field.
    /// </summary>
    MissionDB.MissionInfo m_myMission;

    public void InitScr(GameObject father)
    {
        safeUseDB();
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        initSoundEff();
        RegisterEventHandle(EM_GAMEEVENT.CollectSprite, this);
        RegisterEventHandle(EM_GAMEEVENT.slotsResultOk, this);
        InitBG();
        ShowJackPotLab();
        CleanCollectSprite();
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.CollectSprite)
        {
            //收集图标来了
            if (Parameter1 == m_ControlMgr.m_DBMgr.m_slotsDB.OnceJackPotBarOpen.ToString() && m_myMission.OnceCollectPos != null)
            {
                InitCollectSpritePoint();
            }
        }
        else if (EventId == EM_GAMEEVENT.slotsResultOk)
        {
            ShowJackPotLab();
        }
    }

    //显示三个奖池
    private void ShowJackPotLab()
    {
        // The "n0" format adds group separators and drops decimals, for example 1234567 shows as
        // 1,234,567 under an English culture.
        MinorLab.text = m_myMission.OnceMinor.ToString("n0");
        MajorLab.text = m_myMission.OnceMajor.ToString("n0");
        GrandLab.text = m_myMission.OnceGrand.ToString("n0");
    }

    //spin前清掉上次收集的标记
    public void CleanCollectSprite()
    {
        // Hides every marker so the next collect starts from an empty row.
        for (int i = 0; i < SpriteCollects.Length; i++)
        {
            SpriteCollects[i].SetActive(false);
        }
    }

    private void InitCollectSpritePoint()
    {
        // Clearing the guard first lets the start sound play once for each matching event.
        m_IsPlayedDiamondStartEff = false;
        PlayDiamondStartEff();
        foreach (string PosIndex in m_myMission.OnceCollectPos)
        {
            Vector3 CreatePos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(int.Parse(PosIndex));
            CreateCollectPoint(CreatePos);
        }
    }

    private void CreateCollectPoint(Vector3 Pos)
    {
        GameObject CreateObj = (GameObject)GameObject.Instantiate(CollectSpriteIcon);
        CreateObj.name = "CollectSpriteIcon";
        CreateObj.transform.parent = this.transform;
        // Same placement as the other collect bars: the reel position is scaled by 0.9 and offset
        // by this bar's world position, with z set to -1.
        CreateObj.transform.localPosition = new Vector3(Pos.x * 0.9f - transform.position.x, Pos.y * 0.9f - transform.position.y, -1);
        CreateObj.transform.localScale = new Vector3(1f, 1f, 1f);
        CollectSpriteIcon_pre slotAnim = CreateObj.GetComponent<CollectSpriteIcon_pre>();
        if (slotAnim != null)
        {
            slotAnim.F_Init(CreateObj.transform.localPosition.x, CreateObj.transform.localPosition.y, 0f, 310f);
        }
    }

    //收集物飞到后点亮标记，中奖则弹出OnceJackPotBonus(奖励弹窗关闭时自己清StartRewardTopCollectNum并CanSpin，spin结束流程不等它)
    private void CreatCollect()
    {
        // Lights the first OnceCollectNum markers, capped by the array length: 7 collected with 5
        // markers lights all 5, and 0 lights none.
        for (int i = 0; i < m_myMission.OnceCollectNum && i < SpriteCollects.Length; i++)
        {
            SpriteCollects[i].SetActive(true);
        }

        // Zero or less means no jackpot this time, so no alert is shown but DiamondPointEnd is
        // still sent.
        if (m_myMission.OnceRewardNum > 0)
        {
            string JackPotName = "Minor";
            // The reward is matched against the displayed amounts, Grand first: with
            // 1,000/5,000/50,000, a reward of 5,000 gives Major and 800 still gives Minor.
            // Checking Major first would hide Grand.
            if (m_myMission.OnceRewardNum >= m_myMission.OnceGrand)
            {
                JackPotName = "Grand";
            }
            else if (m_myMission.OnceRewardNum >= m_myMission.OnceMajor)
            {
                JackPotName = "Major";
            }
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.OnceJackPotBonus, JackPotName);
        }
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DiamondPointEnd, null, null);
    }

    void Update()
    {
        // Second stage: runs after the finish sound's half second, so markers light about a second
        // after the first icon lands.
        if (m_IfDelayCollect)
        {
            m_DelayCollectTimeGo += Time.deltaTime;
            if (m_DelayCollectTimeGo > m_DelayCollectTime)
            {
                m_IfDelayCollect = false;
                m_DelayCollectTimeGo = 0f;
                CreatCollect();
            }
        }

        // Icons landing before this fires share one finish cycle; a later landing starts another.
        if (m_IfPointFinish)
        {
            m_DiamondFinishTimeGo += Time.deltaTime;
            if (m_DiamondFinishTimeGo > m_DiamondFinishTime)
            {
                m_DiamondFinishTimeGo = 0f;
                m_IfPointFinish = false;
                m_IsPlayedDiamondFinishEff = false;
                PlayDiamondFinishEff();
                m_IfDelayCollect = true;
            }
        }
    }

    void InitBG()
    {
        // Loads the OnceJackPotBar texture from the current theme's pack into BarBg, then
        // MakePixelPerfect sizes the sprite to the new image.
        string indexPath = "OnceJackPotBar";
        string myTheme = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        Texture2D m_tempTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(myTheme, indexPath);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(BarBg, indexPath, m_tempTexture, "AllPngWH", string.Empty);
        BarBg.MakePixelPerfect();
    }

    //收集物飞到(CollectSpriteIcon_pre.TweenFinished)
    public void EndWalletPoint()
    {
        m_IfPointFinish = true;
    }

    private void initSoundEff()
    {
        string MY_THEME_ID = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MY_THEME_ID, "CollectStart") != null)
        {
            m_DiamondStartAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MY_THEME_ID, "CollectStart");
        }
        else
        {
            m_DiamondStartAudio = DiamondStartAudioDef;
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MY_THEME_ID, "CollectFinish") != null)
        {
            m_DiamondFinishAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MY_THEME_ID, "CollectFinish");
        }
        else
        {
            m_DiamondFinishAudio = DiamondFinishAudioDef;
        }
    }

    private void PlayDiamondFinishEff()
    {
        // Plays only when effects are on and this cycle has not yet played it.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 && !m_IsPlayedDiamondFinishEff)
        {
            m_IsPlayedDiamondFinishEff = true;
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_DiamondFinishAudio, false);
        }
    }

    private void PlayDiamondStartEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 && !m_IsPlayedDiamondStartEff)
        {
            m_IsPlayedDiamondStartEff = true;
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_DiamondStartAudio, false);
        }
    }

    void OnDestroy()
    {
        UnregisterObjEvent(this);
    }
}
