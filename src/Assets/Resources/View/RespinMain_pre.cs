/*
 * Plays the respin animation for icon 8, 9 or 11. After a 2 s delay it runs two cycles of the
 * sprite animation, then sends FirstEndRespin to the parent and, 2 s later, EndRespin. The atlas
 * is built from the mission's texture and tagged "Respin". Start and StartAdmin both restart the
 * delay.
 */
using UnityEngine;

public class RespinMain_pre : ViewBase {
    public UIAtlas m_speedUpAtlas;

    public UISprite SpecAnimImg;

    string m_Icon = string.Empty;

    bool m_PlayAnim = false;  //是否启动Spec动作

    AnimHandle m_SpeedUpAnim = new AnimHandle();

    /// <summary>
    /// Sixteen last-frame callbacks make one cycle, and m_AnimAll cycles end the animation. That is
    /// 32 callbacks before FirstEndRespin.
    /// </summary>
    int m_AnimMaxCount = 16;
    int m_AnimCount = 0;

    int m_AnimGo = 0;
    int m_AnimAll = 2;

    GameObject m_Father;

    bool m_IfdelayDes = false;
    float m_DelayDesGo = 0;
    float m_DelayDesTime = 2f;

    bool m_IfdelayPlay = false;
    float m_DelayPlayGo = 0;
    float m_DelayPlayTime = 2f;

    public void Init(int icon, GameObject father) {
        safeUseDB();


        // Any other icon value leaves m_Icon empty.
        if (icon == 8) {
            m_Icon = "icon_8_Anim";
        }
        else if (icon == 9) {
            m_Icon = "icon_9_Anim";
        }
        else if (icon == 11) {
            m_Icon = "WildAnim";
        }


        SpecAnimImg.atlas = InitWildAnimRes(m_Icon, m_speedUpAtlas);
        SpecAnimImg.spriteName = "01";

        m_SpeedUpAnim.F_AddAnimAtlas(SpecAnimImg.atlas);
        m_SpeedUpAnim.F_SetPlayAnimObj(SpecAnimImg);
        m_SpeedUpAnim.AnimPlaySpeed = 9;

        m_Father = father;
    }

    void Start() {
        m_IfdelayPlay = true;
    }
    
    //与Bar或滚轴绑定控制
    public void StartAdmin() {
        m_IfdelayPlay = true;
    }
    void Update() {
        if (m_PlayAnim) {
            m_SpeedUpAnim.F_Update();
        }
        if (m_IfdelayDes) {
            m_DelayDesGo += Time.deltaTime;
            if (m_DelayDesGo > m_DelayDesTime) {
                m_IfdelayDes = false;
                m_DelayDesGo = 0;
                m_Father.SendMessage("EndRespin");
            }
        }
        if (m_IfdelayPlay) {
            m_DelayPlayGo += Time.deltaTime;
            if (m_DelayPlayGo > m_DelayPlayTime) {
                m_IfdelayPlay = false;
                m_DelayPlayGo = 0;

                m_PlayAnim = true;  //开启控制
                SpecAnimImg.enabled = true;
                // If the handle is already playing, the counters are not reset and playback is not
                // restarted.
                if (!m_SpeedUpAnim.IsPlayingAnim) {
                    m_AnimCount = 0;
                    m_AnimGo = 0;
                    // Hands this object and the method name PlayAnimLastFrame to the handle. This
                    // is the only path in the code that reaches the cycle counting below.
                    m_SpeedUpAnim.F_StartPlayAnim(true, true, gameObject, "PlayAnimLastFrame");
                }
            }
        }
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
            tmpAtlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(tmpTex, resName, modelAtlas, "Respin");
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
            m_IfdelayDes = true;
            m_Father.SendMessage("FirstEndRespin");

            m_PlayAnim = false;
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Respin != "2") {
                SpecAnimImg.spriteName = "01";
            }
            else {
                // When V_Respin is "2", it stays on the frame named "16", the value of
                // m_AnimMaxCount. Otherwise it returns to the first frame.
                SpecAnimImg.spriteName = m_AnimMaxCount.ToString();
            }
        }
        else {
            m_SpeedUpAnim.F_StopPlayAnim();
            m_SpeedUpAnim.F_StartPlayAnim(true, true, gameObject, "PlayAnimLastFrame");
        }
    }
}
