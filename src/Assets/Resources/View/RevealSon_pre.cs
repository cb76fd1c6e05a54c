/*
 * Plays one reveal animation at a reel position, using an atlas named by V_Reveal and tagged
 * "Reveal". When the animation finishes, it reports EndReveal to the RevealMain_pre that created
 * it. Init must run before Start, which it does when called straight after Instantiate.
 */
using UnityEngine;

public class RevealSon_pre : ViewBase {
    public UIAtlas m_speedUpAtlas;

    //播放的Spec
    public UISprite SpecAnimImg;

    bool m_PlayAnim = false;  //是否启动Spec动作

    AnimHandle m_SpeedUpAnim = new AnimHandle();

    /// <summary>
    /// Fifteen last-frame callbacks make one cycle, and a single cycle ends the animation.
    /// </summary>
    int m_AnimMaxCount = 15;
    int m_AnimCount = 0;

    int m_AnimGo = 0;
    int m_AnimAll = 1;

    public TweenScale EndTween;

    GameObject m_Father;

    public void Init(Vector3 Pos, GameObject father) {
        safeUseDB();

        // Only the tween's transform moves. The root keeps the position the parent gave it.
        EndTween.transform.localPosition = Pos;

        string icon = m_ControlMgr.m_DBMgr.m_slotsDB.V_Reveal;
        SpecAnimImg.atlas = InitWildAnimRes(icon, m_speedUpAtlas);
        SpecAnimImg.spriteName = "01";

        m_SpeedUpAnim.F_AddAnimAtlas(SpecAnimImg.atlas);
        m_SpeedUpAnim.F_SetPlayAnimObj(SpecAnimImg);
        m_SpeedUpAnim.AnimPlaySpeed = 7;

        m_Father = father;
    }

    void Start() {
        m_PlayAnim = true;  //开启控制
        SpecAnimImg.enabled = true;

        // Playback starts at once, with no delay as in the respin version.
        if (!m_SpeedUpAnim.IsPlayingAnim) {
            m_AnimCount = 0;
            m_SpeedUpAnim.F_StartPlayAnim(true, true, gameObject, "PlayAnimLastFrame");
        }
    }


    void Update() {
        if (m_PlayAnim) {
            m_SpeedUpAnim.F_Update();
        }
    }

    void OnEnd() {
        // Goes to RevealMain_pre.EndReveal, which counts reports from all the sons.
        m_Father.SendMessage("EndReveal");
    }

    //初始化wild动画
    UIAtlas InitWildAnimRes(string resName, UIAtlas modelAtlas) {
        // Reuses an atlas already cached under this name. Otherwise it builds one from the mission
        // texture, and returns null when that texture is missing.
        UIAtlas tmpAtlas = m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);
        if (tmpAtlas == null) {
            string missionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;

            Texture2D tmpTex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(missionName, resName);
            if (tmpTex == null) {
                return null;
            }
            tmpAtlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(tmpTex, resName, modelAtlas, "Reveal");
        }
        return tmpAtlas;
    }

    void PlayAnimLastFrame() {
        m_AnimCount++;
        if (m_AnimCount >= m_AnimMaxCount) {
            F_PlayAnimEnd();
        }
    }

    public void F_PlayAnimEnd() {
        m_AnimCount = 0;
        m_AnimGo++;
        if (m_AnimGo >= m_AnimAll) {
            m_SpeedUpAnim.F_StopPlayAnim();


            // The father is the RevealMain_pre object that passed itself in CreateRevealSon.
            m_Father.SendMessage("EndReveal");
        }
        else {
            m_SpeedUpAnim.F_StopPlayAnim();
            m_SpeedUpAnim.F_StartPlayAnim(true, true, gameObject, "PlayAnimLastFrame");
        }
    }
}
