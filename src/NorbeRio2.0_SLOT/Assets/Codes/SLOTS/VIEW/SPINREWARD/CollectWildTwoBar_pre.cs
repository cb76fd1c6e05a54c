/*
 * Shows a five-column collect bar with two marks per column and runs the collect sequence for each
 * round. InitScr restores the marks saved in the mission's CollectWildPos, adds a lock big wild
 * for each column already at level two and subscribes to CollectTwoWild. On that event, the start
 * sound plays and a flying collect icon, plus an optional animation, is spawned at each
 * CollectPos. After EndWalletPoint arms it, Update waits m_DiamondFinishTime and plays the finish
 * sound. It then waits m_DelayCollectTime and calls CreatCollect, which lights the marks from
 * CollectNum and sends DiamondPointEnd.
 */
using UnityEngine;


public class CollectWildTwoBar_pre : ViewBase, EventHandler
{
    public GameObject[] ReadyChangeEff;
    public GameObject EffAnimObj;
    public UIAtlas CollectAtlas;
	public GameObject[] SpriteCollects;
	public GameObject CollectSpriteIcon;	
    SlotsAndRewardMgr slotsAndRewardMgr;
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
    private AudioSource m_DiamondFinishSource;
    private AudioClip m_DiamondStartAudio;
    private AudioSource m_DiamondStartSource;
    MissionDB.MissionInfo m_myMission;
    private GameObject m_Father;
    private SlotsRewardMgr SlotsRewardMgr;
    public UISprite BarBg;

    public void InitScr(GameObject father) 
	{
        // Must be resolved before the loop below, which calls CreateLockBigWild on it.
        this.SlotsRewardMgr = GameObject.Find("RewardPanel").GetComponent<SlotsRewardMgr>();
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        safeUseDB();
        initSoundEff();
		this.RegisterEventHandle(EM_GAMEEVENT.CollectTwoWild, this);
        InitBG();
        m_Father = father;
        slotsAndRewardMgr = m_Father.GetComponent<SlotsAndRewardMgr>();
        // CollectWildPos needs at least five entries, each "0", "1" or "2". A mark sits at index
        // column*2 + level-1, so column 3 at "2" lights index 7 and, just below, index 6; at "1"
        // it lights only index 6.
        for (int i = 0; i < 5; i++)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CollectWildPos[i] != "0")
            {
                SpriteCollects[i * 2 + (int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CollectWildPos[i]) - 1)].SetActive(true);
                if(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CollectWildPos[i] == "2")
                {
                    //双bonus显示
                    SpriteCollects[i * 2 ].SetActive(true);
                    //显示锁
                    this.SlotsRewardMgr.CreateLockBigWild(i);
                }
            }
        }
	}
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
            switch (EventId)
            {
                case EM_GAMEEVENT.CollectTwoWild:
		            InitWildSpritePoint();
                    break;
            }
    }

    /// <summary>
    /// The played flag is cleared first, so the start sound plays once for each CollectTwoWild
    /// event even though PlayDiamondStartEff has a guard.
    /// </summary>
    private void InitWildSpritePoint()
    {
        m_IsPlayedDiamondStartEff = false;
        PlayDiamondStartEff();
        foreach (string PosIndex in m_ControlMgr.m_DBMgr.m_slotsDB.CollectPos)
        {
            Debuger.LogError("在这里创建收集物：" + PosIndex);
            // Each CollectPos entry is parsed as an icon index, and the reward config turns it
            // into the spawn position.
            Vector3 CreatePos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(int.Parse(PosIndex));
            CreateOneJackPotPoint(CreatePos);
            // The animation is created only when the theme pack contains a "CollectAnim" texture.
            if (m_ControlMgr.m_ResHelper.F_GetTextureInResPack(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name, "CollectAnim") != null)
            {
                CreatAnim(CreatePos);
            }
        }
    }

    /// <summary>
    /// The clone is parented to this bar's parent, so pos is applied in the parent's local space,
    /// unlike the collect icons, which are children of the bar.
    /// </summary>
    private void CreatAnim(Vector3 pos)
    {
        GameObject EffAnimObjClone = (GameObject)Instantiate(EffAnimObj);
        EffAnimObjClone.transform.parent = this.transform.parent;
        EffAnimObjClone.transform.localPosition = pos;
        string indexPath = "CollectAnim";
        // InitWildAnimRes reuses a cached atlas or builds one from the theme texture, passing
        // ifDel as false.
        EffAnimObjClone.GetComponent<UISprite>().atlas = InitWildAnimRes(indexPath, CollectAtlas, false);
        EffAnimObjClone.GetComponent<UISprite>().MakePixelPerfect();
        EffAnimObjClone.GetComponentInChildren<UISpriteAnimation>().framesPerSecond = 10;
    }

    private void CreateOneJackPotPoint(Vector3 Pos)
    {
        GameObject CreateObj = (GameObject)GameObject.Instantiate(CollectSpriteIcon);
        CreateObj.name = "CollectSpriteIcon";
        CreateObj.transform.parent = this.transform;
        // The reel position is scaled by 0.9 and shifted by the bar's world position, with z set
        // to -1. Example: Pos (100, 50) with the bar at world (0, 0) gives local (90, 45, -1).
        CreateObj.transform.localPosition = new Vector3(Pos.x * 0.9f - transform.position.x, Pos.y * 0.9f - transform.position.y, -1);
        CreateObj.transform.localScale = new Vector3(1f, 1f, 1f);
        CollectSpriteIcon_pre slotAnim = CreateObj.GetComponent<CollectSpriteIcon_pre>();
        float strPosX = CreateObj.transform.localPosition.x;
        float strPosY = CreateObj.transform.localPosition.y;
        float endPosX = CreateObj.transform.localPosition.x;
        // The icon flies straight up from its spawn point to a fixed local y of 330, keeping its
        // x.
        float endPosY = 330f;
        if (slotAnim != null)
        {
            slotAnim.F_Init(strPosX, strPosY, endPosX,endPosY);
        }
    }

    /// <summary>
    /// CollectNum uses the same per-column "0"/"1"/"2" values and the same column*2 + level-1
    /// indexing as CollectWildPos. When a column first reaches level two, the level-two sprite is
    /// still inactive, so the current V_PlayCost is saved as that column's CollectWildBet before
    /// the sprite is shown.
    /// </summary>
    private void CreatCollect()
    {
        for (int i = 0; i < 5; i++)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.CollectNum[i] != "0")
            {
                if (!SpriteCollects[i * 2 + (int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.CollectNum[i]) - 1)].activeSelf && m_ControlMgr.m_DBMgr.m_slotsDB.CollectNum[i] == "2")
                {
                    m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CollectWildBet[i] = m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost.ToString();
                }
                SpriteCollects[i * 2 + (int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.CollectNum[i]) - 1)].SetActive(true);
                if(m_ControlMgr.m_DBMgr.m_slotsDB.CollectNum[i] == "2")
                    SpriteCollects[i * 2 ].SetActive(true);
            }
        }

        // Sent only after all five columns are updated, so listeners see the final mark state.
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DiamondPointEnd, null, null);
    }
    /// <summary>
    /// This is a two-stage timer. The delay stage is checked before the finish stage, so
    /// CreatCollect runs no earlier than the frame after the finish stage arms it. With the default
    /// 0.5 s values, the marks appear about one second after EndWalletPoint.
    /// </summary>
    void Update()
    {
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

        if (m_IfPointFinish)
        {
            m_DiamondFinishTimeGo += Time.deltaTime;
            if (m_DiamondFinishTimeGo > m_DiamondFinishTime)
            {
                m_DiamondFinishTimeGo = 0f;
                m_IfPointFinish = false;
                // The flag is cleared so the finish sound plays once per collect round despite its
                // guard.
                m_IsPlayedDiamondFinishEff = false;
                PlayDiamondFinishEff();
                m_IfDelayCollect = true;
            }
        }
    }
    void InitBG()
    {
        string indexPath = "CollectWildTwoBG";
        string myTheme = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        Texture2D m_tempTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(myTheme, indexPath);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(BarBg, indexPath, m_tempTexture, "AllPngWH", string.Empty);
        BarBg.MakePixelPerfect();
    }
    /// <summary>
    /// Starts the finish-then-collect sequence that Update advances.
    /// </summary>
    public void EndWalletPoint()
    {
        m_IfPointFinish = true;
    }

    #region SoundSystems
    private void initSoundEff()
    {

        string MY_THEME_ID = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name; //声音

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
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 && !m_IsPlayedDiamondFinishEff)
        {
            m_IsPlayedDiamondFinishEff = true;
            m_DiamondFinishSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_DiamondFinishAudio, false);
        }
    }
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
    /// 获取共用图集中的图片资源
    /// </summary>
    /// <param name="resName">图片资源名字</param>
    /// <param name="modelAtlas">依赖图集</param>
    /// <param name="ifBox">该类资源是否跟换过box图片标记</param>
    /// <returns></returns>
    private UIAtlas InitWildAnimRes(string resName, UIAtlas modelAtlas, bool ifDel, bool ifBox = false)
    {
        // A cached atlas under resName is returned as is. Otherwise one is built from the theme
        // texture, passing "line" only when ifDel is true. The result is null when there is
        // neither a cached atlas nor a texture.
        UIAtlas tempAtlas = m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);
        if (tempAtlas == null)
        {
            string currentTheme = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
            Texture2D tempTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(currentTheme, resName);

            if (tempTexture != null)
            {
                if (ifDel)
                {
                    tempAtlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(tempTexture, resName, modelAtlas, "line");
                }
                else
                {
                    tempAtlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(tempTexture, resName, modelAtlas, string.Empty);
                }
            }
        }
        return tempAtlas;
    }

    /// <summary>
    /// i indexes ReadyChangeEff and must be within that array.
    /// </summary>
    public void StartEff(int i, bool act)
    {
        ReadyChangeEff[i].SetActive(act);
    }

}
