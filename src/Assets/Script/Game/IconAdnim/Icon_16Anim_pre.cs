/*
 * Plays the icon_16 frame animation on a sprite and removes itself after 16 loops. F_Init or
 * F_Init2 must run before Start so the sprite and animation handle have an atlas; they use the
 * atlas already cached under that name or build one from the mission's texture, based on the 256
 * model atlas when V_New256 is not empty. Start begins looping playback with PlayAnimLastFrame
 * named as the callback, which counts loops; at the limit F_PlayAnimEnd hides and stops the
 * animation, tells the father, destroys this object and releases resources tagged "DiamondPoint".
 */
using UnityEngine;

public class Icon_16Anim_pre : ViewBase
{
	public UIAtlas m_Icon_16Atlas;
	public UIAtlas m_Icon_16Atlas256;
	public UISprite Icon_16Img;
	private AnimHandle m_Icon_16Anim = new AnimHandle();
	private bool m_PlayAnim = false;
    private int m_AnimCount = 0; //动画计数
    private int m_AnimMaxCount = 16;//动画最大播放次数
	
	void Start ()
	{
        SatrtPlayIcon_16Anim();		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The handle advances frames only while m_PlayAnim is set; F_PlayAnimEnd stops the handle
		// and destroys this object.
		if (m_PlayAnim)
		{
			m_Icon_16Anim.F_Update();
		}
	}

    private GameObject m_father;
    /// <summary>
    /// Same setup as F_Init2, then places the object: world position minus the offsets, with z
    /// taken from PosZ. Example: world (100, 50), PosX 10, PosY 5, PosZ -1 gives local (90, 45,
    /// -1).
    /// </summary>
    public void F_Init(float PosX, float PosY, float PosZ, GameObject Father)
    {
        safeUseDB();
        m_father = Father;
        string animName = "icon_16_Anim";
        // An empty V_New256 selects the normal model atlas; any other value selects the 256 one.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
        {
            Icon_16Img.atlas = InitWildAnimRes(animName, m_Icon_16Atlas);
        }
        else
        {
            Icon_16Img.atlas = InitWildAnimRes(animName, m_Icon_16Atlas256);
        }
        Icon_16Img.spriteName = "01";
        Icon_16Img.MakePixelPerfect();
        m_Icon_16Anim.F_AddAnimAtlas(Icon_16Img.atlas);
        m_Icon_16Anim.F_SetPlayAnimObj(Icon_16Img);
        m_Icon_16Anim.AnimPlaySpeed = 15;
        transform.localPosition = new Vector3(transform.position.x - PosX, transform.position.y - PosY, PosZ);
    }
    /// <summary>
    /// 正常播放
    /// </summary>
    /// <param name="Father"></param>
    public void F_Init2(GameObject Father)
    {
        // Sets up the atlas, first frame and speed without moving the object.
        safeUseDB();
        m_father = Father;
        string animName = "icon_16_Anim";
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
        {
            Icon_16Img.atlas = InitWildAnimRes(animName, m_Icon_16Atlas);
        }
        else
        {
            Icon_16Img.atlas = InitWildAnimRes(animName, m_Icon_16Atlas256);
        }
        Icon_16Img.spriteName = "01";
        Icon_16Img.MakePixelPerfect();
        m_Icon_16Anim.F_AddAnimAtlas(Icon_16Img.atlas);
        m_Icon_16Anim.F_SetPlayAnimObj(Icon_16Img);
        m_Icon_16Anim.AnimPlaySpeed = 15;        
    }

    private void SatrtPlayIcon_16Anim()
    {
        m_PlayAnim = true;
        Icon_16Img.enabled = true;
        // Starts playback only when it is not already running, so a repeated call cannot restart
        // it.
        if (m_Icon_16Anim.IsPlayingAnim == false)
        {
            m_Icon_16Anim.F_StartPlayAnim(true, true, gameObject, "PlayAnimLastFrame");
        }
    }

    /// <summary>
    /// Builds an atlas only on a cache miss; a hit returns the existing atlas and ignores
    /// modelAtlas.
    /// </summary>
    private UIAtlas InitWildAnimRes(string resName, UIAtlas modelAtlas)
    {
        UIAtlas tempAtlas = m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);
        if (tempAtlas == null)
        {
            string modeName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
            Texture2D tex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(modeName, resName);
            tempAtlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(tex, resName, modelAtlas, "Icon_16Anim");
        }
        return tempAtlas;
    }

    /// <summary>
    /// Runs on each loop's last frame; with a maximum of 16 the sixteenth call ends the animation.
    /// </summary>
    private void PlayAnimLastFrame()
    {
        m_AnimCount++;
        if (m_AnimCount >= m_AnimMaxCount)
        {
            F_PlayAnimEnd();
        }
    }

    /// <summary>
    /// 动画播放完的回调
    /// </summary>
    public void F_PlayAnimEnd()
    {
        m_AnimCount = 0;
        Icon_16Img.enabled = false;
        m_Icon_16Anim.F_StopPlayAnim();
        // The father is optional here: without an EndIcon16_Anim receiver no error is logged.
        m_father.SendMessage("EndIcon16_Anim", SendMessageOptions.DontRequireReceiver);
        Destroy(gameObject);
        // Releases atlas resources tagged "DiamondPoint" after this object has been queued for
        // destruction.
        m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("DiamondPoint", false);
    }
}
