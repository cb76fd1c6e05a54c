/*
 * Plays the compass-wild spin for CompassWildMain_pre. Init places the wild animation at the given
 * position and loads its atlas, cached or built from the mission's resource pack. It also loads
 * the north-needle picture under the Compass tag and offsets the needle from the wild icon. Start
 * runs the frame animation, and after 15 last-frame callbacks F_PlayAnimEnd stops it, StartWheel
 * aims the needle, and the father gets PlayCompassSound. Update then turns the needle along an
 * arctangent ease for m_dwRotateTime seconds, shows Eff, waits 1.5 seconds and sends
 * EndCompassWild to the father.
 */
using UnityEngine;

public class CompassWildSon_pre : ViewBase
{
    #region 参数
    /// <summary>
    /// 曲线中点时间
    /// </summary>
    public float m_dCurveMid = 7;

    /// <summary>
    /// 曲线参数
    /// </summary>
    public float m_dCurveParam = 1;

    /// <summary>
    /// 中奖转盘需要转的角度
    /// </summary>
    public float m_dRotateAngle = 3600;

    /// <summary>
    /// 计算中奖结果时间
    /// </summary>
    public float m_dwRotateTime = 15;

    public UIAtlas m_speedUpAtlas;

    public UISprite SpecAnimImg;
    public UISprite NorthPic;
    public Transform NorthTra;
    public GameObject Eff;


    #endregion

    AnimHandle m_SpeedUpAnim = new AnimHandle();
    bool m_PlayAnim;
    int m_AnimMaxCount = 15;
    int m_AnimCount;

    /// <summary>
    /// Number of full animation runs before the wheel starts; at 1 the first run ends it.
    /// </summary>
    int m_AnimAll = 1;
    int m_AnimGo;

    GameObject m_Father;

    /// <summary>
    /// 当前的角度
    /// </summary>
    float m_dCurAngle;

    /// <summary>
    /// 当前总共经过的时间
    /// </summary>
    float m_dTime;

    /// <summary>
    /// 数值计算用
    /// </summary>
    float m_dCurveScale;
    float m_dCurveOffset;

    //开始指南针的转动
    public bool m_IfStartRotation;

    bool m_IfDelay;
    float m_DelayTime = 1.5f;
    float m_DelayGo;

    public void Init(Vector3 Pos, GameObject father)
    {
        safeUseDB();
        SpecAnimImg.transform.localPosition = Pos;
        string wildName = m_ControlMgr.m_DBMgr.m_slotsDB.V_CompassWild;
        SpecAnimImg.atlas = InitWildAnimRes(wildName, m_speedUpAtlas);
        SpecAnimImg.spriteName = "01";
        m_SpeedUpAnim.F_AddAnimAtlas(SpecAnimImg.atlas);
        m_SpeedUpAnim.F_SetPlayAnimObj(SpecAnimImg);
        m_SpeedUpAnim.AnimPlaySpeed = 10;
        m_Father = father;
        // The needle sits 1 unit left of and 7 units above the wild icon, at z -2.
        NorthTra.localPosition = new Vector3(Pos.x-1, Pos.y + 7, -2);

        string NorthName = m_ControlMgr.m_DBMgr.m_slotsDB.V_CompassWildNorth;
        string curStr = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        Texture2D pic = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(curStr, NorthName);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(NorthPic, NorthName, pic, "AllPngWH", "Compass");
        NorthPic.MakePixelPerfect();
    }

    void Start()
    {
        m_PlayAnim = true;
        SpecAnimImg.enabled = true;
        // m_AnimCount is reset only when no animation is already running.
        if (!m_SpeedUpAnim.IsPlayingAnim)
        {
            m_AnimCount = 0;
            m_SpeedUpAnim.F_StartPlayAnim(true, true, gameObject, "PlayAnimLastFrame");
        }
    }

    void Update()
    {
        if (m_PlayAnim)
        {
            m_SpeedUpAnim.F_Update();
        }

        if (m_IfStartRotation)
        {


            m_dTime += Time.deltaTime;

            if (m_dTime <= m_dwRotateTime)
            {
                // The angle follows scale times (atan((t minus mid) / param) minus offset). This
                // is 0 at t = 0, reaches m_dRotateAngle at t = m_dwRotateTime and turns fastest at
                // t = mid. It is negated so the needle spins toward negative Z rotation.
                m_dCurAngle = m_dCurveScale * (Mathf.Atan((m_dTime - m_dCurveMid) / m_dCurveParam) - m_dCurveOffset);
                m_dCurAngle = -m_dCurAngle;
                NorthTra.transform.localEulerAngles = new Vector3(0, 0, m_dCurAngle);
            }
            else
            {
                m_IfStartRotation = false;
                m_dTime = 0;
                m_dCurAngle = 0;
                m_IfDelay = true;
                Eff.SetActive(true);
            }
        }

        if (m_IfDelay)
        {
            m_DelayGo += Time.deltaTime;
            if (m_DelayGo > m_DelayTime)
            {
                m_IfDelay = false;
                m_DelayGo = 0;
                m_Father.SendMessage("EndCompassWild");
            }
        }
    }

    //开始转动指针
    void StartWheel()
    {
        NorthPic.enabled = true;
        // Each direction value adds a final offset in 45 degree steps on top of the full turns.
        // Any other value, such as 1, adds nothing and the needle stops at the base angle.
        int HitIndex = m_ControlMgr.m_DBMgr.m_slotsDB.V_CompassWildDir;
        // 最终的角度
        if (HitIndex == 4)
        {
            m_dRotateAngle += 45;
        }
        else if (HitIndex == 3)
        {
            m_dRotateAngle += 90;
        }
        else if (HitIndex == 2)
        {
            m_dRotateAngle += 135;
        }
        else if (HitIndex == -1)
        {
            m_dRotateAngle += 180;
        }
        else if (HitIndex == -4)
        {
            m_dRotateAngle += 225;
        }
        else if (HitIndex == -3)
        {
            m_dRotateAngle += 270;
        }
        else if (HitIndex == -2)
        {
            m_dRotateAngle += 315;
        }


        // Take the defaults mid 7, param 1 and time 15 with direction 4. Then offset = atan(-7) ≈
        // -1.429 and atan(8) ≈ 1.446, so scale ≈ 3645 / 2.875 ≈ 1268. At t = 7 the needle has
        // covered about 1811 degrees, roughly half.
        m_dCurveOffset = Mathf.Atan(-m_dCurveMid / m_dCurveParam);
        m_dCurveScale = m_dRotateAngle / (Mathf.Atan((m_dwRotateTime - m_dCurveMid) / m_dCurveParam) - m_dCurveOffset);

        m_IfStartRotation = true;
    }

    /// <summary>
    /// Returns a cached atlas for resName if one exists, otherwise builds one from the texture
    /// under the Compass tag. Returns null when the texture is missing.
    /// </summary>
    UIAtlas InitWildAnimRes(string resName, UIAtlas modelAtlas)
    {
        UIAtlas tempAtlas = m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);
        if (tempAtlas == null)
        {
            string curStr = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
            Texture2D pic = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(curStr, resName);
            if (pic == null)
            {
                return null;
            }
            tempAtlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(pic, resName, modelAtlas, "Compass");
        }
        return tempAtlas;
    }

    /// <summary>
    /// Callback registered by name in F_StartPlayAnim; after m_AnimMaxCount (15) calls it ends the
    /// current run.
    /// </summary>
    void PlayAnimLastFrame()
    {
        m_AnimCount++;
        if (m_AnimCount >= m_AnimMaxCount)
        {
            F_PlayAnimEnd();
        }
    }

    public void F_PlayAnimEnd()
    {
        m_AnimCount = 0;
        m_AnimGo++;
        if (m_AnimGo >= m_AnimAll)
        {
            m_SpeedUpAnim.F_StopPlayAnim();
            StartWheel();
            // Sent only after StartWheel, so the looping compass sound starts with the needle.
            m_Father.SendMessage("PlayCompassSound");
        }
        else
        {
            m_SpeedUpAnim.F_StopPlayAnim();
            m_SpeedUpAnim.F_StartPlayAnim(true, true, gameObject, "PlayAnimLastFrame");
        }
    }
}
