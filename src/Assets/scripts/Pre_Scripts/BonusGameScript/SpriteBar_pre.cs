/*
 * Shows a row of collected-icon slots for the current mission and animates newly collected icons
 * flying into that row. InitScr chooses one of three slot arrays from the collect title: 9, 12, or
 * a separate 12-slot set for the WolfTotem mission. It then clamps the saved count and lights that
 * many slots. A CollectSprite event plays the start sound and spawns one flying icon per position
 * index. After EndWalletPoint, Update waits 0.1 s and plays the finish sound. After another 0.1 s
 * it lights slots up to the collected count and sends DiamondPointEnd.
 */
using UnityEngine;
using System;

public class SpriteBar_pre : ViewBase, EventHandler
{
    /// <summary>
    /// Slot set that InitScr picks from the three public arrays. It is indexed by the collected
    /// count, so it needs at least CollectTitle entries, and CreateOneJackPotPoint reads index 8
    /// when the title is 12.
    /// </summary>
    GameObject[] SpriteCollects;
    public GameObject[] SpriteCollects9;
    public GameObject[] SpriteCollects12_1;
    public GameObject[] SpriteCollects12_2;

    public GameObject CollectSpriteIcon;

    SlotsAndRewardMgr slotsAndRewardMgr;
    /// <summary>
    /// Set by EndWalletPoint. Update adds frame time to m_DiamondFinishTimeGo until it passes
    /// m_DiamondFinishTime (0.1 s), then plays the finish sound and arms the delayed collect.
    /// </summary>
    private bool m_IfPointFinish;
    private float m_DiamondFinishTimeGo;
    private float m_DiamondFinishTime = 0.1f;
    /// <summary>
    /// Armed by the finish step. After a further m_DelayCollectTime (0.1 s), Update calls
    /// CreatCollect, so slots light roughly 0.2 s after EndWalletPoint.
    /// </summary>
    private bool m_IfDelayCollect;
    private float m_DelayCollectTimeGo;
    private float m_DelayCollectTime = 0.1f;
    /// <summary>
    /// One-shot guards for the two sounds. InitWildSpritePoint and Update clear them just before
    /// the play call, so each sound plays once per cycle.
    /// </summary>
    private bool m_IsPlayedDiamondStartEff;
    private bool m_IsPlayedDiamondFinishEff;
    /// <summary>
    /// Fallback clips, used only when the mission's resource pack has no CollectFinish or
    /// CollectStart clip.
    /// </summary>
    public AudioClip DiamondFinishAudioDef;
    public AudioClip DiamondStartAudioDef;
    private AudioClip m_DiamondFinishAudio;
    private AudioSource m_DiamondFinishSource;
    private AudioClip m_DiamondStartAudio;
    private AudioSource m_DiamondStartSource;

    MissionDB.MissionInfo m_myMission;

    GameObject m_Father;

    public UISprite SpriteBarBg;
    /// <summary>
    /// Must run before any event arrives: the handlers use SpriteCollects and slotsAndRewardMgr,
    /// which are set here. safeUseDB runs first because every later step reads through
    /// m_ControlMgr.
    /// </summary>
    public void InitScr(GameObject father)
    {
        safeUseDB();
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        initSoundEff();
        RegisterEventHandle(EM_GAMEEVENT.EndFreeSpin,this);
        RegisterEventHandle(EM_GAMEEVENT.CollectSprite,this);
        InitBG();
        m_Father = father;

        slotsAndRewardMgr = m_Father.GetComponent<SlotsAndRewardMgr> ();
        // The WolfTotem test must come before the plain title-12 test, which would otherwise catch
        // it too. Only titles 9 and 12 select a slot array here.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.CollectTitle == 12 && m_myMission.name == "WolfTotem")
        {
            SpriteCollects = SpriteCollects12_2;
            // int.Parse throws FormatException if the stored count string is not an integer.
            m_myMission.CollectSprite = int.Parse(m_myMission.CollectSprite12);
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.CollectTitle == 12)
        {
            SpriteCollects = SpriteCollects12_1;
            m_myMission.CollectSprite = int.Parse (m_myMission.CollectSprite12);
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.CollectTitle == 9)
        {
            SpriteCollects = SpriteCollects9;
            m_myMission.CollectSprite = int.Parse (m_myMission.CollectSprite9);
        }

        // Clamps the count so the loop below stays inside the slot array. Example: title 9 with a
        // saved count of 11 becomes 9.
        if(m_myMission.CollectSprite >= m_ControlMgr.m_DBMgr.m_slotsDB.CollectTitle)
        {
            m_myMission.CollectSprite = m_ControlMgr.m_DBMgr.m_slotsDB.CollectTitle ;
        }

        for (int i = 0; i < m_myMission.CollectSprite; i++)
        {
            SpriteCollects[i].SetActive(true);
        }
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId,string Parameter1,string Parameter2)
    {
        // Only parameter "1" ends the bar. Both the integer count and the two stored strings are
        // zeroed so a later InitScr starts empty. Destroy is delayed 1.1 s so the reversed
        // TweenPosition can play, and the handler is unregistered at once so no event reaches the
        // dying object.
        if (EM_GAMEEVENT.EndFreeSpin == EventId && Parameter1 == "1")
        {
            slotsAndRewardMgr.m_isPanelShow = true;
            m_myMission.CollectSprite = 0;                         //赢得免费次数后收集物全部消失
            this.GetComponent<TweenPosition>().Play(false);
            Destroy(this.gameObject, 1.1f);
            m_myMission.CollectSprite12 = "0";
            m_myMission.CollectSprite9 = "0";
            slotsAndRewardMgr.minify = "max";

            UnregisterObjEvent(this);
        }
        if (EM_GAMEEVENT.CollectSprite == EventId)                 //收集图标来了
        {
            InitWildSpritePoint();
        }
    }
    /// <summary>
    /// Clears the start guard so the start sound plays on every CollectSprite event. Each string in
    /// m_collectPosIndexStr is parsed as an icon index and turned into a position by the reward
    /// config. An empty list only plays the sound.
    /// </summary>
    private void InitWildSpritePoint()
    {
        m_IsPlayedDiamondStartEff = false;
        PlayDiamondStartEff();
        foreach (string cur in m_ControlMgr.m_DBMgr.m_slotsDB.m_collectPosIndexStr)                 //如果有几个图标，就遍历几次
        {
            Debuger.LogError("在这里创建收集物：" + cur);
            Vector3 tempPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(int.Parse(cur));
            CreateOneJackPotPoint(tempPos);
        }
    }
    /// <summary>
    /// Converts the given position into bar-local coordinates by scaling it by 0.9 and subtracting
    /// the bar's world position. Example: Pos (2, 1) with the bar at (0.5, 0) gives local (1.3,
    /// 0.9). The z value of -1 puts the icon in front of the bar.
    /// </summary>
    private void CreateOneJackPotPoint(Vector3 Pos)
    {
        GameObject tempObj = (GameObject)Instantiate(CollectSpriteIcon);
        tempObj.name = "CollectSpriteIcon";
        tempObj.transform.parent = this.transform;
        tempObj.transform.localPosition = new Vector3(Pos.x * 0.9f - this.transform.position.x, Pos.y * 0.9f - this.transform.position.y, -1f);
        tempObj.transform.localScale = new Vector3(1f, 1f, 1f);
        CollectSpriteIcon_pre temppoint = tempObj.GetComponent<CollectSpriteIcon_pre>();                //获取收集物脚本
        float fromX = tempObj.transform.localPosition.x;
        float fromY = tempObj.transform.localPosition.y;
        float toX = -400f;
        float toY = 310f;
        // Picks the flight target from the highest filled checkpoint slot, checking the highest
        // index first. For title 9: slot 5 active gives x 200, else slot 2 gives -100, else -400.
        // For title 12: slot 8 gives 300, slot 5 gives 100, slot 2 gives -100, else -300. y is 310
        // in every case.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.CollectTitle == 9)                                               //如果是9个图标的关卡
        {
            toX = -400f;
            toY = 310f;
            if (SpriteCollects[5].activeSelf)
            {
                toX = 200f;
                toY = 310f;
            }
            else if (SpriteCollects[2].activeSelf)
            {
                toX = -100f;
                toY = 310f;
            }
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.CollectTitle == 12)
        {
            toX = -300f;
            toY = 310f;
            if (SpriteCollects[8].activeSelf)
            {
                toX = 300f;
                toY = 310f;
            }
            else if (SpriteCollects[5].activeSelf)
            {
                toX = 100f;
                toY = 310f;
            }
            else if (SpriteCollects[2].activeSelf)
            {
                toX = -100f;
                toY = 310f;
            }
        }
        // A prefab without CollectSpriteIcon_pre is still parented and placed, but it gets no
        // target and so no flight.
        if (temppoint != null)
        {
            temppoint.F_Init(fromX, fromY, toX, toY);                                       //初始化收集物脚本中的数据
        }
    }
    /// <summary>
    /// Only turns slots on, never off, and m_collectNum is not clamped here, so it must not exceed
    /// the slot array length. DiamondPointEnd is sent after the slots are lit.
    /// </summary>
    private void CreatCollect()                         //创建收集物
    {
        Debuger.LogError("已经收集了：" + m_ControlMgr.m_DBMgr.m_slotsDB.m_collectNum + "个");
        for (int i = 0; i < m_ControlMgr.m_DBMgr.m_slotsDB.m_collectNum; i++)
        {
            SpriteCollects[i].SetActive(true);
        } 
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DiamondPointEnd, null, null);
    }
    /// <summary>
    /// The collect check runs before the finish check, so a collect armed in one frame fires at the
    /// earliest on a later frame.
    /// </summary>
    void Update()
    {
        if (m_IfDelayCollect)
        {
            m_DelayCollectTimeGo += Time.deltaTime;
            if (m_DelayCollectTimeGo > m_DelayCollectTime)
            {
                m_IfDelayCollect = false;
                m_DelayCollectTimeGo = 0;
                CreatCollect();
            }
        }
        if (m_IfPointFinish)
        {
            m_DiamondFinishTimeGo += Time.deltaTime;
            if (m_DiamondFinishTimeGo > m_DiamondFinishTime)
            {
                m_DiamondFinishTimeGo = 0;
                m_IfPointFinish = false;
                m_IsPlayedDiamondFinishEff = false;
                PlayDiamondFinishEff();
                m_IfDelayCollect = true;
            }
        }
    }
    /// <summary>
    /// Loads the "SpriteBar" texture from the current mission's pack into the background sprite,
    /// then resizes it to the texture's pixel size.
    /// </summary>
    void InitBG()
    {
        string resPath = "SpriteBar";
        string PackName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;

        Texture2D tx = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(PackName, resPath);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(SpriteBarBg, resPath, tx, "AllPngWH", string.Empty);
        SpriteBarBg.MakePixelPerfect();
    }
    /// <summary>
    /// Only raises the flag; the timed finish sound and slot update happen in Update.
    /// </summary>
    public void EndWalletPoint()
    {
        m_IfPointFinish = true;
    }
    /// <summary>
    /// Each pack lookup is made twice, once for the null test and once to store the clip.
    /// </summary>
    private void initSoundEff()
    {
        string NowUseSlotsName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(NowUseSlotsName, "CollectStart") != null)
        {
            m_DiamondStartAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(NowUseSlotsName, "CollectStart");
        }
        else
        {
            m_DiamondStartAudio = DiamondStartAudioDef;
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(NowUseSlotsName, "CollectFinish") != null)
        {
            m_DiamondFinishAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(NowUseSlotsName, "CollectFinish");
        }
        else
        {
            m_DiamondFinishAudio = DiamondFinishAudioDef;
        }
    }
    //播放特效声(结束声音)
    private void PlayDiamondFinishEff()
    {
        // Plays only when the effect volume setting is nonzero. The returned source is kept so
        // StopDiamondFinishEff can stop it later.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            if (!m_IsPlayedDiamondFinishEff)
            {
                m_IsPlayedDiamondFinishEff = true;
                m_DiamondFinishSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_DiamondFinishAudio, false);
            }
        }
    }
    //播放特效声(开始声音)
    private void PlayDiamondStartEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            if (!m_IsPlayedDiamondStartEff)
            {
                m_IsPlayedDiamondStartEff = true;
                m_DiamondStartSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_DiamondStartAudio, false);
            }
        }
    }
    //停止特效声
    private void StopDiamondFinishEff()
    {
        // Stops only when a source exists and is still playing.
        if (m_DiamondFinishSource != null && m_DiamondFinishSource.isPlaying)
        {
            m_DiamondFinishSource.Stop();
        }
    }
    //停止特效声(开始声音)
    private void StopDiamondStartEff()
    {
        if (m_DiamondStartSource != null && m_DiamondStartSource.isPlaying)
        {
            m_DiamondStartSource.Stop();
        }
    }
    /// <summary>
    /// Unregisters on destruction by any path, not only the EndFreeSpin one.
    /// </summary>
    void OnDestroy()
    {
        UnregisterObjEvent(this);
    }
}
