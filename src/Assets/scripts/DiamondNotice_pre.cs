/*
 * Skins NoticeSprite with the current mission's "Notice" texture on Awake and listens for the
 * end-of-notice and spin-start events. An end-notice event whose Parameter1 is "0" arms a
 * countdown in Update that destroys the parent object once m_DestoryDelayTIme runs out. Any other
 * Parameter1, or a spin start, destroys the parent at once. A click unregisters and destroys the
 * parent after six seconds, and becoming visible destroys this object itself after two seconds.
 */
using UnityEngine;

public class DiamondNotice_pre : ViewBase , EventHandler
{
    public UISprite NoticeSprite;
    private bool m_ifStartDestory = false;
    /// <summary>
    /// Seconds left before the deferred destroy. It counts down only after m_ifStartDestory is set
    /// and is never reset.
    /// </summary>
    private float m_DestoryDelayTIme = 6.0f;


    private void Awake()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EndDiaMondNOtice, this);
        RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);
        Init();
    }

    private void Init()
    {
        string pngName = "Notice";
        string m_currMissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        Texture2D tmpT = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(m_currMissionName, pngName);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(NoticeSprite, pngName, tmpT, "AllPngWH", "line");
        NoticeSprite.MakePixelPerfect();
    }
    // Use this for initialization
	void Start ()
	{
	   
	}

    /// <summary>
    /// 根据传入参数判断是否已经播放完毕一轮
    /// 注意 当收到开始spin事件时 需要销毁掉这个预制件
    /// </summary>
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        //当收到该事件时 可以判断出是否已经播放完钻石提示 从而执行销毁操作
        if (EventId == EM_GAMEEVENT.EndDiaMondNOtice)
        {
            // "0" defers destruction so slow particle effects can finish; every other value tears
            // down immediately.
            if (Parameter1 == "0")//判断是否是一轮播放了一次
            {
                m_ifStartDestory = true;
            }
            else
            {
                UnregisterObjEvent(this);
                Destroy(transform.parent.gameObject);
            }
        }
        else if (EventId == EM_GAMEEVENT.StartSpin)
        {
                UnregisterObjEvent(this);
                Destroy(transform.parent.gameObject);
        }
    }

    //点击则销毁该预制件 
    void OnClick()
    {
        UnregisterObjEvent(this);
        Destroy(transform.parent.gameObject, 6.0f);
    }

    /// <summary>
    /// 这个预制件被摧毁后 该类的内容自然随之销毁
    /// 由于有些粒子效果播放的较慢 所以不能立即摧毁 故先保存着事件
    /// </summary>
    void Update()
    {
        if (m_ifStartDestory)
        {
            // Subtracts frame time, so from 6.0 at a steady 60 fps the parent goes after about 360
            // frames.
            m_DestoryDelayTIme -= Time.deltaTime;
            if(m_DestoryDelayTIme <= 0.0f){
            UnregisterObjEvent(this);
            Destroy(transform.parent.gameObject);
            }
        }
    }
    void OnBecameVisible()
    {
        // Targets this object, not the parent, unlike every other destroy here.
        Destroy(gameObject, 2.0f);
    }
}
