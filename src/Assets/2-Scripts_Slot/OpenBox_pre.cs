/*
 * Plays the open-box effect and notifies the parent with OpenShowEnd when it finishes. For two
 * named diamond bars it shows a prefab effect and ends on a one-second timer in Update; otherwise
 * it builds a frame animation from an atlas and ends after its callback fires enough times. F_Init
 * starts either path and can run before Start, since it calls safeUseDB itself.
 */
using UnityEngine;

public class OpenBox_pre : ViewBase
{
    public GameObject BaoEff;

    AnimHandle m_OpenBoxAnim = new AnimHandle();
    public UIAtlas OpenBoxAtlas;
    public UISprite SpecAnimImg;
    public int AnimSpeed;
    bool m_PlayAnim = false;
    int m_AnimCount = 0;
    /// <summary>
    /// PlayAnimLastFrame ends the animation once its count exceeds this, i.e. on the 15th call.
    /// </summary>
    int m_AnimMaxCount = 14;

    bool m_IfEffSound0 = false;

    float m_EffTimeSoundGo0 = 0f;
    float m_EffTimeSound0 = 1f;

    public void F_Init(string anim)
    {
        safeUseDB();

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "GeniesBar"
            || m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "HattersBar")
        {
            BaoEff.SetActive(true);
            m_IfEffSound0 = true;
        }
        else
        {
            SpecAnimImg.atlas = InitWildAnimRes(anim, OpenBoxAtlas);
            SpecAnimImg.spriteName = "01";
            //让图片增加修正，对准美工画的位置
            SpecAnimImg.MakePixelPerfect();

            m_OpenBoxAnim.F_AddAnimAtlas(SpecAnimImg.atlas);
            m_OpenBoxAnim.F_SetPlayAnimObj(SpecAnimImg);

            m_OpenBoxAnim.AnimPlaySpeed = AnimSpeed;

            m_PlayAnim = true;

            SpecAnimImg.enabled = true;

            if (!m_OpenBoxAnim.IsPlayingAnim)
            {
                m_AnimCount = 0;
                // PlayAnimLastFrame is passed by name as the callback on this object; the count is
                // reset first so a fresh playback needs the full number of calls.
                m_OpenBoxAnim.F_StartPlayAnim(true, true, gameObject, "PlayAnimLastFrame");
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        safeUseDB();
    }

    // Update is called once per frame
    void Update()
    {
        if (m_IfEffSound0)
        {
            m_EffTimeSoundGo0 += Time.deltaTime;
            // Accumulates frame time until it passes m_EffTimeSound0, so the effect ends just
            // after 1 second.
            if (m_EffTimeSoundGo0 > m_EffTimeSound0)
            {
                m_EffTimeSoundGo0 = 0;
                m_IfEffSound0 = false;
                
                transform.parent.SendMessage("OpenShowEnd");
                Destroy(BaoEff.gameObject);
            }
        }
        if (m_PlayAnim)
        {
            m_OpenBoxAnim.F_Update();
        }
    }

    UIAtlas InitWildAnimRes(string resName, UIAtlas modelAtlas)
    {
        //资源存在
        UIAtlas atlas = m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);
        // Builds the atlas from the mission resource pack texture only when the atlas manager does
        // not already hold one under this name.
        if (atlas == null)
        {
            string ResName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
            Texture2D Tex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(ResName, resName);

            atlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(Tex, resName, modelAtlas, "line");
        }

        return atlas;
    }

    public void F_PlayAnimEnd()
    {
        m_PlayAnim = false;
        SpecAnimImg.enabled = false;

        m_OpenBoxAnim.F_StopPlayAnim();
        transform.parent.SendMessage("OpenShowEnd");
    }

    void PlayAnimLastFrame()
    {
        m_AnimCount++;
        if (m_AnimCount > m_AnimMaxCount)
        {
            F_PlayAnimEnd();
        }
    }
}
