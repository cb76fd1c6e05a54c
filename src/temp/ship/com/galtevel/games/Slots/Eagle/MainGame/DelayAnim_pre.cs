/*
 * Plays a one-shot collect animation and then removes itself. F_Init loads the CollectAnim atlas
 * under the DelayAnim tag, sets the play speed and shifts the object by the given offset, and
 * Start begins playback. After 16 last-frame callbacks one run counts as done. Since one run is
 * the maximum, EndDelayAnim then stops it, tells the parent's DiamondBar_pre, destroys the object
 * and frees DelayAnim resources.
 */
using UnityEngine;
public class DelayAnim_pre : ViewBase
{   
    public UIAtlas m_DelayAtlas;
    public UISprite DelayImg;

    bool m_PlayAnim;
    int m_AnimPlayCount;
    AnimHandle m_DelayAnim = new AnimHandle();
    int m_AnimMaxCount = 16;
    int m_AnimPlayMaxCount = 1;
    int m_AnimCount;

    void Start()
    {
        SatrtPlayDelayAnim();
    }

    void Update()
    {
        if (m_PlayAnim)
        {
            m_DelayAnim.F_Update();
        }
    }

    public void F_Init(float PosX, float PosY)
    {
        safeUseDB();

        string delayName = "CollectAnim";
        DelayImg.atlas = InitWildAnimRes(delayName, m_DelayAtlas);
        DelayImg.spriteName = "01";
        DelayImg.MakePixelPerfect();
        m_DelayAnim.F_AddAnimAtlas(DelayImg.atlas);
        m_DelayAnim.F_SetPlayAnimObj(DelayImg);
        m_DelayAnim.AnimPlaySpeed = 15;
        // Subtracts the offset from the current local position: (100, 50) with PosX 20 and PosY 10
        // becomes (80, 40, -5).
        transform.localPosition = new UnityEngine.Vector3(transform.localPosition.x - PosX, transform.localPosition.y - PosY, -5);
    }

    void SatrtPlayDelayAnim()
    {
        m_PlayAnim = true;
        DelayImg.enabled = true;
        if (!m_DelayAnim.IsPlayingAnim)
        {
            m_DelayAnim.F_StartPlayAnim(true, true, gameObject, "PlayAnimLastFrame");
        }
    }

    #region 资源相关

    UIAtlas InitWildAnimRes(string resName, UIAtlas modelAtlas)
    {
        UIAtlas tempAtlas = m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);
        if (tempAtlas == null)
        {
            string curStr = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
            UnityEngine.Texture2D pic = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(curStr, resName);
            tempAtlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(pic, resName, modelAtlas, "DelayAnim");
        }
        return tempAtlas;
    }

    #endregion

    void PlayAnimLastFrame()
    {
        m_AnimCount++;
        if (m_AnimCount >= m_AnimMaxCount)
        {
            // The replay started here is stopped straight away by EndDelayAnim once the run limit
            // is reached.
            RepalyAnim();
            m_AnimPlayCount++;
            if (m_AnimPlayCount >= m_AnimPlayMaxCount)
            {
                EndDelayAnim();
            }
        }
    }

    void RepalyAnim()
    {
        m_AnimCount = 0;
        m_DelayAnim.F_StopPlayAnim();
        m_DelayAnim.F_StartPlayAnim(true, true, gameObject, "PlayAnimLastFrame");
    }

    public void EndDelayAnim()
    {
        m_AnimCount = 0;
        m_AnimPlayCount = 0;
        DelayImg.enabled = false;
        m_DelayAnim.F_StopPlayAnim();
        UnityEngine.Transform tra = transform.parent;
        // The parent must carry a DiamondBar_pre component.
        tra.GetComponent<DiamondBar_pre>().EndDelayAnim();
        Destroy(gameObject);
        // Destroy takes effect at the end of the frame, so this release still runs.
        m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("DelayAnim", false);
    }

}
