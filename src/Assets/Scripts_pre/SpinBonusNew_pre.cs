/*
 * Runs a multi-pick bonus round: buttons are spawned at positions read from the slots data, and
 * the player reveals values from v_SpinBonus[1] one pick at a time. The revealed values are summed
 * into a gold total. Start loads the pick sound, starts the sprite animation and schedules button
 * creation, while F_ShowAlert swaps in mission textures and sets up the animation sprite. Update
 * drives a timer state machine: each pick locks input for m_waitMax seconds and is then scored.
 * Once the allowed picks are used, the remaining buttons are revealed, and three wait periods
 * later EndGame hands the total to EndGameObj.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class SpinBonusNew_pre : ViewBase, AlertHandler
{
    /// <summary>
    /// Buttons in creation order; CreateSpinBonus gives each button its creation index, which
    /// matches its slot here when every spawned prefab carries the component.
    /// </summary>
    private List<SpinBonusBtnNew_pre> m_CanSelectSpinBonus = new List<SpinBonusBtnNew_pre>();
    public GameObject Pre_SelectShowNum;

    public SpinBonueEnd_pre EndGameObj;

    /// <summary>
    /// Index of the button picked last; -1 until the first pick.
    /// </summary>
    int m_SelectIndex = -1;

    /// <summary>
    /// False while a pick's reveal delay runs; ClickSpinBonusBtn ignores input until Update sets it
    /// back.
    /// </summary>
    bool m_isCanSelOther = true;
    
    /// <summary>
    /// Seconds between a pick and its scoring; the end screen waits three times this.
    /// </summary>
    float m_waitMax = 1;

    public UISprite NoticeTitle;
    public UISprite Notice;
    public UISprite SpinBonusMain;

    public UILabel LifeText;
    public UILabel WinText;

    bool m_isCanEndGame = false;
    /// <summary>
    /// One timer shared by the per-pick delay and the end delay; it is reset to 0 at each
    /// transition, so the two never overlap.
    /// </summary>
    float m_waitCount = 0;

    /// <summary>
    /// Number of picks already scored, which is also the index in v_SpinBonus[1] of the next value
    /// a pick reveals.
    /// </summary>
    int m_OpenTime = 0;

    int m_CanOpenTime;
    long m_GetGoldNum;

    AudioClip m_ChangeIconAudio;
    AudioSource m_ChangeIconSource;

    AudioClip m_Audio;
    AudioSource m_Source;

    public UIAtlas m_speedUpAtlas;
    AnimHandle m_SpeedUpAnim = new AnimHandle();

    public UISprite SpecAnimImg;
    Vector3 m_IconPos;

    /// <summary>
    /// Gates m_SpeedUpAnim.F_Update in Update; only StartAnimPlaying sets it.
    /// </summary>
    bool m_PlayAnim;
    
	void Start ()
    {
        InitScenceSpinEff();
        // Only missions with V_SpinBonus2 set have a background clip; the same check guards
        // initSoundEff and StopEff. PlayEff plays m_Audio, which only initSoundEff assigns.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpinBonus2 != string.Empty)
        {
            PlayEff();
        }
        StartAnimPlaying();
        GetSpinBonusInfo();
	}
	
    /// <summary>
    /// Loads three mission textures into the title, notice and main sprites under the "SpinBonue"
    /// tag, which ResultInfoShowEnd later uses to release them. The title and notice get fixed
    /// scales, while the main sprite takes its pixel size.
    /// </summary>
    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();
        string path = "PickTitle";
        Texture2D tex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name, path);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(NoticeTitle, path, tex, "AllPngWH", "SpinBonue");
        NoticeTitle.transform.localScale = new Vector3(500, 60, 1);

        path = "Pick";
        tex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name, path);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(Notice, path, tex, "AllPngWH", "SpinBonue");
        Notice.transform.localScale = new Vector3(753, 376.5f, 1);
        
        path = "SpinBonusMain";
        tex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name, path);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(SpinBonusMain, path, tex, "AllPngWH", "SpinBonue");
        SpinBonusMain.MakePixelPerfect();
        // V_SpinBonusMain must hold at least three comma-separated floats, as "x,y,z"; float.Parse
        // throws otherwise.
        string[] mainPosStr = m_ControlMgr.m_DBMgr.m_slotsDB.V_SpinBonusMain.Split(',');
        SpinBonusMain.transform.localPosition = new Vector3(float.Parse(mainPosStr[0]), float.Parse(mainPosStr[1]), float.Parse(mainPosStr[2]));

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpinBonus2 != string.Empty)
        {
            initSoundEff();
        }
        // InitAnim also places SpecAnimImg, whose position CreateSpinBonus uses as the starting
        // point of every button.
        InitAnim();
    }

	void Update ()
    {
        // End phase: after m_waitMax * 3 seconds (3 s with the default of 1), the round closes
        // once, because the flag is cleared before EndGame.
        if (m_isCanEndGame)
        {
            m_waitCount += Time.deltaTime;
            if (m_waitCount >= m_waitMax * 3)
            {
                m_isCanEndGame = false;
                m_waitCount = 0;
                EndGame();
            }
        }
        else
        {
            // Pick phase. Trace with m_CanOpenTime 3: one second after the third pick, m_OpenTime
            // becomes 3, UpdateScore adds v_SpinBonus[1][2], and the round switches to the end
            // phase.
            if (!m_isCanSelOther)
            {
                m_waitCount += Time.deltaTime;
                if (m_waitCount >= m_waitMax)
                {
                    m_waitCount = 0;
                    m_isCanSelOther = true;
                    // Incremented before UpdateScore, which reads index m_OpenTime - 1, the value
                    // just revealed.
                    m_OpenTime++;
                    UpdateScore();
                    if (m_OpenTime >= m_CanOpenTime)
                    {
                        m_isCanEndGame = true;
                        // Reveals the unpicked buttons now, so they stay visible for the whole end
                        // delay.
                        ShowAnotherSelect();
                    }

                }
            }
        }
        if (m_PlayAnim)
        {
            m_SpeedUpAnim.F_Update();
        }
    }

    /// <summary>
    /// The buttons are destroyed before the end panel receives the summed gold.
    /// </summary>
    void EndGame()
    {
        CleanAll();
        EndGameObj.F_Init(m_GetGoldNum);
        EndGameObj.gameObject.SetActive(true);
    }

    void CleanAll()
    {
        for (int index = 0; index < m_CanSelectSpinBonus.Count; index++)
        {
            Destroy(m_CanSelectSpinBonus[index].gameObject);
        }
        m_CanSelectSpinBonus.Clear();

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpinBonus2 != string.Empty)
        {
            StopEff();
        }
    }

    /// <summary>
    /// Closes the end panel, reports forgo to the alert manager and releases every atlas resource
    /// loaded under the "SpinBonue" tag, including the animation atlas built by InitWildAnimRes.
    /// </summary>
    void ResultInfoShowEnd()
    {
        EndGameObj.gameObject.SetActive(false);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);

        m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("SpinBonue", false);

    }

    /// <summary>
    /// Enables the BoxCollider of every spawned button, so each button prefab is expected to carry
    /// one.
    /// </summary>
    void StartWork()
    {
        for (int index = 0; index < m_CanSelectSpinBonus.Count; index++)
        {
            BoxCollider boxCollider = m_CanSelectSpinBonus[index].gameObject.GetComponent<BoxCollider>();
            boxCollider.enabled = true;
        }
    }

    /// <summary>
    /// Accepted only in the pick phase with no reveal pending. The picked button shows the value at
    /// index m_OpenTime; the gold is added a second later, when Update scores the pick. Example:
    /// the first click shows v_SpinBonus[1][0].
    /// </summary>
    void ClickSpinBonusBtn(int index)
    {
        if (!m_isCanEndGame && m_isCanSelOther)
        {
            m_isCanSelOther = false;
            m_SelectIndex = index;
            m_CanSelectSpinBonus[m_SelectIndex].F_SetPicksNum(m_ControlMgr.m_DBMgr.m_slotsDB.v_SpinBonus[1][m_OpenTime].ToString(), true);
            PlayChangeIconEff();

        }
    }
    
    /// <summary>
    /// Parses V_SpinBonusBtn as "x,y,z|x,y,z|..." into m_PosList; the coroutine reads one position
    /// per entry of v_SpinBonus[1], so there must be at least that many. The life label starts at
    /// the full pick count, and the win label starts at 0.
    /// </summary>
    void GetSpinBonusInfo()
    {
        string[] spinBonusArr = m_ControlMgr.m_DBMgr.m_slotsDB.V_SpinBonusBtn.Split('|');
        for (int i = 0; i < spinBonusArr.Length;i++)
        {
            string[] str = spinBonusArr[i].Split(',');
            m_PosList.Add(new Vector3(float.Parse(str[0]), float.Parse(str[1]), float.Parse(str[2])));
        }
        StartCoroutine("CreatSpinBonusDelay");

        m_CanOpenTime = m_ControlMgr.m_DBMgr.m_slotsDB.v_SpinBonusNum;
        LifeText.text = m_CanOpenTime.ToString();

        m_GetGoldNum = 0;
        WinText.text = m_GetGoldNum.ToString("n0");

    }

    List<Vector3> m_PosList = new List<Vector3>();
    /// <summary>
    /// Spawns one button per entry of v_SpinBonus[1] in two waves a second apart. After 1 s it
    /// spawns indices 0 to Count/2 - 1, and after 2 s the rest. Example: 9 entries give buttons
    /// 0-3, then 4-8.
    /// </summary>
    IEnumerator CreatSpinBonusDelay()
    {
        yield return new WaitForSeconds(1.0f);
        for (int i = 0; i < m_ControlMgr.m_DBMgr.m_slotsDB.v_SpinBonus[1].Count / 2; i++)
        {
            CreateSpinBonus(i, m_PosList[i].x, m_PosList[i].y, m_PosList[i].z);
        }

        yield return new WaitForSeconds(1.0f);
        for (int i = m_ControlMgr.m_DBMgr.m_slotsDB.v_SpinBonus[1].Count / 2; i < m_ControlMgr.m_DBMgr.m_slotsDB.v_SpinBonus[1].Count; i++)
        {
            CreateSpinBonus(i, m_PosList[i].x, m_PosList[i].y, m_PosList[i].z);
        }
    }


    /// <summary>
    /// Example with m_CanOpenTime 5: after the second pick, the life label shows 3 and the gold is
    /// v_SpinBonus[1][0] + v_SpinBonus[1][1].
    /// </summary>
    void UpdateScore()
    {
        LifeText.text = (m_CanOpenTime - m_OpenTime).ToString();
		m_GetGoldNum += m_ControlMgr.m_DBMgr.m_slotsDB.v_SpinBonus [1] [m_OpenTime - 1];
        WinText.text = m_GetGoldNum.ToString("n0");
    }

    /// <summary>
    /// Each button starts at the animation sprite's x and y, at z -3 under this view; F_InitBox
    /// receives its target position from m_PosList.
    /// </summary>
    void CreateSpinBonus(int index,float PosX,float PosY,float PosZ)
    {
        GameObject newObj = (GameObject)Instantiate(Pre_SelectShowNum);
        newObj.name = "new_" + index;

        newObj.transform.parent = this.transform;
        newObj.transform.localPosition = new Vector3(SpecAnimImg.transform.localPosition.x, SpecAnimImg.transform.localPosition.y, -3f);
        newObj.transform.localScale = new Vector3(1f, 1f, 1f);

        SpinBonusBtnNew_pre newOItem = newObj.GetComponent<SpinBonusBtnNew_pre>();
        if (newOItem != null)
        {
            newOItem.F_InitBox(index, newObj.transform.parent, PosX, PosY, PosZ);

            m_CanSelectSpinBonus.Add(newOItem);
        }
    }

    /// <summary>
    /// Fills the buttons not yet showing a value, in list order, continuing along v_SpinBonus[1]
    /// from m_OpenTime, and passes false where a pick passes true. Example: 9 buttons and 3 picks
    /// fill the other six from indices 3 to 8. These values are not added to m_GetGoldNum.
    /// </summary>
    void ShowAnotherSelect()
    {
        int start = m_OpenTime ;
        for (int index = 0; index < m_CanSelectSpinBonus.Count; index++)
        {
            if (m_CanSelectSpinBonus[index].m_BtnStyle != SpinBonusBtnNew_pre.PicksGameStartType.PicksNum)
            {
                m_CanSelectSpinBonus[index].F_SetPicksNum(m_ControlMgr.m_DBMgr.m_slotsDB.v_SpinBonus[1][start].ToString(), false);
                start++;
            }
        }
    }
    #region sound

    void InitScenceSpinEff()
    {
        string currMissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        m_ChangeIconAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(currMissionName, "PickSound");
    }

    /// <summary>
    /// If the pick sound is still playing from an earlier pick, its source is stopped first, so
    /// each pick restarts the sound.
    /// </summary>
    void PlayChangeIconEff()
    {
        if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_ChangeIconAudio))
        {
            m_ChangeIconSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_ChangeIconAudio, false);
        }
        else
        {
            StopChangeIconEff();
            m_ChangeIconSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_ChangeIconAudio, false);
        }
    }

    void StopChangeIconEff()
    {
        if (m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_ChangeIconAudio))
        {
            if (m_ChangeIconSource != null)
                m_ChangeIconSource.Stop();
        }
    }

    /// <summary>
    /// The clip's implicit bool conversion checks that it exists before it is fetched again and
    /// stored; otherwise m_Audio keeps its previous value.
    /// </summary>
    void initSoundEff()
    {
        string currMissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(currMissionName, m_ControlMgr.m_DBMgr.m_slotsDB.V_SpinBonus2))
        {
            m_Audio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(currMissionName, m_ControlMgr.m_DBMgr.m_slotsDB.V_SpinBonus2);
        }
    }
    /// <summary>
    /// Plays only when the V_Effect setting is non-zero; any earlier source of this clip is stopped
    /// before a new one starts, with true as the second argument.
    /// </summary>
    public void PlayEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_Audio))
            {
                m_Source=m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Audio, true);
            }
            else
            {
                if (m_Source)
                {
                    m_Source.Stop();
                }

                m_Source=m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Audio, true);
            }
        }   
    }

    public void StopEff()
    {
        if (m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_Audio))
        {
            if (m_Source != null)
                m_Source.Stop();
        }      
    }
    #endregion

    /// <summary>
    /// Positions the animation sprite from V_SpinBonusAnim as "x,y,z", loads its atlas and starts
    /// on frame "01". It then registers the atlas and sprite with m_SpeedUpAnim at play speed 15.
    /// </summary>
    void InitAnim()
    {
        string[] AnimPosStr = m_ControlMgr.m_DBMgr.m_slotsDB.V_SpinBonusAnim.Split(',');

        SpecAnimImg.transform.localPosition = new Vector3(float.Parse(AnimPosStr[0]), float.Parse(AnimPosStr[1]), float.Parse(AnimPosStr[2]));

        string resName = "SpinBonusAnim";
        SpecAnimImg.atlas = InitWildAnimRes(resName, m_speedUpAtlas);
        SpecAnimImg.spriteName = "01";
        SpecAnimImg.MakePixelPerfect();
        m_SpeedUpAnim.F_AddAnimAtlas(SpecAnimImg.atlas);
        m_SpeedUpAnim.F_SetPlayAnimObj(SpecAnimImg);
        m_SpeedUpAnim.AnimPlaySpeed = 15;

    }

    /// <summary>
    /// Starts playback only if m_SpeedUpAnim is not already playing, so a repeated call does not
    /// restart it.
    /// </summary>
    void StartAnimPlaying()
    {
        m_PlayAnim = true;
        SpecAnimImg.enabled = true;
        if (m_SpeedUpAnim.IsPlayingAnim == false)
        {
            m_SpeedUpAnim.F_StartPlayAnim(true, true, null, string.Empty);

        }
    }

    /// <summary>
    /// Reuses an atlas named resName already held by the atlas manager; otherwise builds one from
    /// the mission texture with modelAtlas under the "SpinBonue" tag. If the texture is missing, it
    /// returns null and SpecAnimImg gets no atlas.
    /// </summary>
    UIAtlas InitWildAnimRes(string resName, UIAtlas modelAtlas)
    {
        UIAtlas anim = m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);
        if (anim == null)
        {
            string typeName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;

            Texture2D tex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(typeName, resName);
            if (tex == null)
            {
                return null;
            }
            anim = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(tex, resName, modelAtlas, "SpinBonue");
        }
        return anim;
    }
}
