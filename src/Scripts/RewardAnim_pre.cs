/*
 * Builds and loops a sprite animation on a wild reward symbol when the object starts. Start picks
 * an animation name from slots database state and the object's name, loads that texture from the
 * current mission's resource pack, turns it into an atlas at one of three sizes, and starts
 * playback that Update then advances each frame. F_InitBoom and F_InitFristEff only set fields
 * that Start reads, so they must be called before Start runs to take effect. The animation handle
 * calls PlayAnimLastFrame by name, and after m_AnimMaxCount calls F_PlayAnimEnd restarts playback
 * with the count cleared.
 */
using UnityEngine;

public class RewardAnim_pre : ViewBase {
    public UISprite WildSpr;
    public UIAtlas WildAtlas;
    public UIAtlas WildAtlas256;
    public UIAtlas WildAtlas256_5;
    private AnimHandle m_SpeedUpAnim = new AnimHandle();
    private bool m_ifBoom = false;
    public GameObject Boom;
    public GameObject[] OnlyFristEff;
    private string OnlyFristEffNum = null;
    public GameObject changeWild;
    private SlotsAndRewardMgr slotsAndRewardMgr;
    private bool m_PlayAnim;
    /// <summary>
    /// Number of PlayAnimLastFrame callbacks before playback is restarted; Start sets it to 16 or
    /// 24 depending on atlas layout.
    /// </summary>
    private int m_AnimMaxCount = 16;
    private int m_AnimCount = 0;
    private AudioClip DiamondStartAudioDef;
    private AudioClip m_DiamondStartAudio;
    private AudioSource m_DiamondStartSource;
    void Start() {
        safeUseDB();

        UIAtlas tmpAtlasChange = null;

        initSoundEff();
        // Sound is loaded and played before any of the atlas setup below.
        PlayDiamondStartEff();


        if(tmpAtlasChange == null) {
            slotsAndRewardMgr = GameObject.Find("SlotsAndReward").GetComponent<SlotsAndRewardMgr>();
            string tmpAnimName = "WildAnim";
            if(m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName == "CollectIconJackPot") {
                // The object name must contain an underscore followed by an integer, since the
                // part after the first '_' is parsed as the icon index; a name like "Wild_3" gives
                // index 3, and a name without it throws.
                int tmpCurCount = int.Parse(this.gameObject.name.Split('_')[1]);
                if(m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(tmpCurCount) == 8) {
                    tmpAnimName = "icon_8_Anim";
                } else if(m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(tmpCurCount) == 9) {
                    tmpAnimName = "icon_9_Anim";
                }
            }

            // Each of these checks can overwrite tmpAnimName, so the last one that matches wins:
            // V_NewWildAnim, then the first-effect case, then CollectTitle 12, then this block,
            // then the jackpot check above.
            if((m_ControlMgr.m_DBMgr.m_slotsDB.CollectTitle == 9 && GameObject.Find("SpriteBarObj")) || m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name == "WildMardiGras") {
                int tmpCurCount = int.Parse(this.gameObject.name.Split('_')[1]);
                if(m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(tmpCurCount) == 8) {
                    tmpAnimName = "icon_8_AnimEff";
                } else if(m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(tmpCurCount) == 9) {
                    tmpAnimName = "icon_9_AnimEff";
                } else if(m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(tmpCurCount) == 7) {
                    tmpAnimName = "icon_7_AnimEff";
                } else if(m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(tmpCurCount) == 10) {
                    tmpAnimName = "icon_10_AnimEff";
                }
            }
            if(m_ControlMgr.m_DBMgr.m_slotsDB.CollectTitle == 12 && GameObject.Find("SpriteBarObj")) {
                // ChIconNum is joined into the name, so a value of 5 gives "icon_5_Anim".
                tmpAnimName = "icon_" + m_ControlMgr.m_DBMgr.m_slotsDB.ChIconNum + "_Anim"; ;
            }
            if(OnlyFristEffNum != null) {
                tmpAnimName = "icon_no_Anim";
            }
            if(m_ControlMgr.m_DBMgr.m_slotsDB.V_NewWildAnim != string.Empty) {
                tmpAnimName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NewWildAnim; ;
            }

            string tmpMissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
            Texture2D tmpTexture2d = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(tmpMissionName, tmpAnimName);

            // The Wonderland missions choose between the 184 and 256 atlases and leave
            // m_AnimMaxCount at its current value, which is 16 unless changed earlier.
            if(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name == "WonderlandParty" || m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name == "WonderlandParty2") {
                if(m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.WonderlandSpc == string.Empty) {
                    tmpAtlasChange = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(tmpTexture2d, tmpAnimName, WildAtlas, tmpAnimName);
                    WildSpr.transform.localScale = new Vector3(184, 184, 1);
                } else {
                    tmpAtlasChange = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(tmpTexture2d, tmpAnimName, WildAtlas256, tmpAnimName);
                    WildSpr.transform.localScale = new Vector3(256, 256, 1);
                }
            } else {
                // V_New256 picks the layout: empty gives a 184x184 sprite and 16 callbacks, "0"
                // gives 256x256 and 16, and any other value gives the 256x170 atlas with 24.
                if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty) {
                    tmpAtlasChange = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(tmpTexture2d, tmpAnimName, WildAtlas, tmpAnimName);
                    WildSpr.transform.localScale = new Vector3(184, 184, 1);
                    m_AnimMaxCount = 16;
                } else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0") {
                    tmpAtlasChange = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(tmpTexture2d, tmpAnimName, WildAtlas256, tmpAnimName);
                    WildSpr.transform.localScale = new Vector3(256, 256, 1);
                    m_AnimMaxCount = 16;
                } else {
                    tmpAtlasChange = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(tmpTexture2d, tmpAnimName, WildAtlas256_5, tmpAnimName);
                    WildSpr.transform.localScale = new Vector3(256, 170, 1);
                    m_AnimMaxCount = 24;
                }
            }
        } else {
            if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty) {
                WildSpr.transform.localScale = new Vector3(184, 184, 1);
                m_AnimMaxCount = 16;
            } else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0") {
                m_AnimMaxCount = 16;
                WildSpr.transform.localScale = new Vector3(256, 256, 1);
            } else {
                m_AnimMaxCount = 24;
                WildSpr.transform.localScale = new Vector3(256, 170, 1);
            }
        }
        WildSpr.atlas = tmpAtlasChange;
        // Playback begins from the frame named "01" in the new atlas.
        WildSpr.spriteName = "01";

        m_SpeedUpAnim.F_AddAnimAtlas(WildSpr.atlas);
        m_SpeedUpAnim.F_SetPlayAnimObj(WildSpr);
        m_SpeedUpAnim.AnimPlaySpeed = 7;
        m_PlayAnim = true;
        WildSpr.enabled = true;

        if(!m_SpeedUpAnim.IsPlayingAnim) {
            // The count is cleared before starting, so the first loop gets the full m_AnimMaxCount
            // callbacks.
            m_AnimCount = 0;
            m_SpeedUpAnim.F_StartPlayAnim(true, true, this.gameObject, "PlayAnimLastFrame");
        }

        if(m_ifBoom) {
            Boom.SetActive(true);
        }

        if(OnlyFristEffNum != null) {
            // OnlyFristEffNum is 1-based: "2" enables OnlyFristEff[1]; a value that does not parse
            // or is out of range throws here.
            OnlyFristEff[int.Parse(OnlyFristEffNum) - 1].SetActive(true);
            // Resetting the tween before playing it restarts the camera scale effect from its
            // start.
            GameObject.Find("Camera").GetComponent<TweenScale>().Reset();
            GameObject.Find("Camera").GetComponent<TweenScale>().Play(true);
        }

        // The change-wild effect shows only when a collect effect is configured and the
        // first-effect case is not in use, and is destroyed 1.5 seconds later.
        if(m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.CollectEffNum != string.Empty && OnlyFristEffNum == null) {
            changeWild.SetActive(true);
            Destroy(changeWild, 1.5f);
        }
    }

    void Update() {
        if(m_PlayAnim) {
            // Frames advance only after Start has set m_PlayAnim, since the handle is driven from
            // here.
            m_SpeedUpAnim.F_Update();
        }
    }

    void PlayAnimLastFrame() {
        m_AnimCount++;
        // With m_AnimMaxCount of 24, the 24th callback reaches this branch and playback restarts.
        if(m_AnimCount >= m_AnimMaxCount) {
            F_PlayAnimEnd();
        }
    }

    /// <summary>
    /// Stops and restarts playback with the same callback so the loop continues and the count
    /// starts again from zero.
    /// </summary>
    public void F_PlayAnimEnd() {
        m_AnimCount = 0;
        m_SpeedUpAnim.F_StopPlayAnim();
        m_SpeedUpAnim.F_StartPlayAnim(true, true, this.gameObject, "PlayAnimLastFrame");
    }

    public void F_InitBoom() {
        m_ifBoom = true;
    }

    public void F_InitFristEff(string i) {
        OnlyFristEffNum = i;
    }

    private void initSoundEff() {
        string tmpMisName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(tmpMisName, "ChWildStart") != null) {
            // The clip is fetched a second time here; when the first lookup returns null the field
            // is set to null, so playback is skipped.
            m_DiamondStartAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(tmpMisName, "ChWildStart");
        } else {
            m_DiamondStartAudio = null;
        }
    }

    private void PlayDiamondStartEff() {
        // A V_Effect value of zero turns the start sound off; otherwise the returned source is
        // kept in m_DiamondStartSource.
        if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0) {
            if(m_DiamondStartAudio != null) {
                m_DiamondStartSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_DiamondStartAudio, false);
            }
        }
    }
}
