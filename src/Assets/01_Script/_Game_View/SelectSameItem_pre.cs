/*
 * Drives one pick box in a matching mini-game. F_InitSameBox must store the cover name, touch size
 * and index before Start, which registers for miniGameEnd, applies the cover image, collider size
 * and score label layout, and loads the click sound. A click or the game-end event asks the parent
 * through SendMessage("askOpenOther", index). The parent answers with F_OpenItem. After a click
 * the box reveals itself once Update has counted m_openWait; after game end it reveals at once,
 * dimmed and silent. F_SameScoreFlash then blinks the score on boxes whose score matches.
 */
using UnityEngine;
using System;

public class SelectSameItem_pre : ViewBase,EventHandler
{
    public BoxCollider SelectClickBox;
    public UISprite covertImg;
    public TweenAlpha m_covertTweenShow;
    public UISprite ContentImg;
    public TweenAlpha ContentTween;
    public UILabel ScoreNum;
    public TweenAlpha ScoreTween;
    public UIPanel SelPanel;

    private bool m_IsOpen;
    private bool m_IsEndOpen;

    private string m_showImgName = string.Empty;
    private string m_coverImgName = string.Empty;

    private int m_boxScore;

    private float m_TouchX;
    private float m_TouchY;
    
    /// <summary>
    /// Seconds between F_OpenItem on a clicked box and its reveal; Update counts this time in
    /// m_waitCount.
    /// </summary>
    private float m_openWait = 0.5f;
    private float m_waitCount;
    private bool m_IsClickOpen;

    private AudioClip m_SelScore;

    private int m_Index;
    /// <summary>
    /// Blink state: the label stays shown for m_FlashShowTime, then hidden for m_FlashHideTime.
    /// Each return to shown counts one cycle, so with 2 cycles the flash lasts about
    /// 0.7+0.3+0.7+0.3 = 2 s and ends with the label visible.
    /// </summary>
    private bool m_IsNeedFlash;
    private bool m_IsFlashShow = true;
    private int m_FlashMaxCount = 2;
    private float m_FlashShowTime = 0.7f;
    private float m_FlashHideTime = 0.3f;

    private int m_FlashCount;
    private float m_FlashTimeCount;

    void Start()
    {
        RegisterEventHandle(EM_GAMEEVENT.miniGameEnd, this);

        SetImg();

        InitAudioRes();
    }

    void Update()
    {
        // Deferred reveal for a player click; the flag is cleared first so PlayOpenSelectItem runs
        // exactly once.
        if (m_IsClickOpen)
        {
            m_waitCount += Time.deltaTime;

            if (m_waitCount > m_openWait)
            {
                m_IsClickOpen = false;
                m_waitCount = 0;
                PlayOpenSelectItem(); 
            }
        }

        // Blink loop started by F_SameScoreFlash; m_FlashTimeCount restarts at each phase change.
        if (m_IsNeedFlash)
        {
            m_FlashTimeCount += Time.deltaTime;

            if (m_IsFlashShow)
            {
                if (m_FlashTimeCount >= m_FlashShowTime)
                {
                    m_FlashTimeCount = 0;
                    m_IsFlashShow = false;
                    ScoreNum.enabled = false;
                }
            }
            else 
            {
                if (m_FlashTimeCount >= m_FlashHideTime)
                {
                    m_FlashTimeCount = 0;
                    m_IsFlashShow = true;
                    ScoreNum.enabled = true;
                    m_FlashCount++;

                    if (m_FlashCount >= m_FlashMaxCount)
                    {
                        m_IsNeedFlash = false;
                        m_FlashCount = 0;
                    }
                }
            }
        }
    }

    /// <summary>
    /// On game end every still-closed box asks the parent to open it. Because m_IsEndOpen is
    /// already true, the resulting F_OpenItem reveals immediately in NotSelColor.
    /// </summary>
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        m_IsEndOpen = true;
        if (!m_IsOpen)
        {
            transform.parent.gameObject.SendMessage("askOpenOther", m_Index);
        }
    }

    //设置资源
    private void SetImg()
    {
        // Resource-pack textures are looked up under the current mission's name.
        string ResPath = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        Texture2D CovTex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(ResPath, m_coverImgName);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(covertImg, m_coverImgName, CovTex, "AllPngWH", string.Empty);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlas(covertImg, m_coverImgName, "AllPngWH", string.Empty);

        SelectClickBox.size = new Vector3(m_TouchX, m_TouchY, 1);

        ScoreNum.transform.localPosition = new Vector3(m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.UpLabPos.x, m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.UpLabPos.y, -1);
        ScoreNum.transform.localScale = new Vector3(m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.UpLabSize.x, m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.UpLabSize.y, 1);

        // The zoom multiplies the existing scale rather than replacing it: zoom 0.8 on a scale of
        // 1 gives 0.8. A second SetImg call would shrink the image again.
        float xScale = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.CovertImgZoom[m_Index] * covertImg.transform.localScale.x;
        float yScale = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.CovertImgZoom[m_Index] * covertImg.transform.localScale.y;
        covertImg.transform.localScale = new Vector3(xScale,yScale,1); 
    }

    //初始化信息
    public void F_InitSameBox(string CovImgName,float touchX,float touchY,int Index)
    {
        m_coverImgName = CovImgName;
        m_TouchX = touchX;
        m_TouchY = touchY;
        m_Index = Index;
    }

    //加载资源--点击音效
    private void InitAudioRes()
    {
        string ResPath = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;

        m_SelScore = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(ResPath, "MiniGameHitScore");
    }

    //监听点击事件
    void OnClick()
    {
        // Clicks are ignored once this box is open or the game has ended, so each box asks the
        // parent at most once by click.
        if ((!m_IsEndOpen) && (!m_IsOpen))
        {
            transform.parent.gameObject.SendMessage("askOpenOther", m_Index);
        }     
    }

    //收到外部关闭
    public void F_GameEnd()
    {
        m_IsEndOpen = true;
    }

    //获取打开状态
    public bool V_IsOpen
    {
        get 
        {
            return m_IsOpen;
        }
    }

    //打开播放对应动效
    public void F_OpenItem(int score,string ContentImgName)
    {
        m_IsOpen = true;
           
        m_boxScore = score;
        // m_showImgName starts empty, so the first call leaves it equal to ContentImgName.
        m_showImgName += ContentImgName; 

        // After game end the reveal is immediate; otherwise Update waits m_openWait before
        // revealing.
        if (m_IsEndOpen)
        {
            PlayOpenSelectItem();
        }
        else 
        {
            m_IsClickOpen = true;
        }  
    }

    //设置字体格式
    private void SetScoreLab()
    {
        ScoreNum.color = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.ScoreColor;
    }

    //播放声音
    private void PlayAudio()
    {
        // The sound plays only when the V_Effect setting is non-zero.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_SelScore,false);
        }
    }

    //正常播放选择动效
    private void PlayOpenSelectItem()
    {
        // The colour is reset to ScoreColor first, so the NotSelColor override below wins only for
        // game-end reveals.
        SetScoreLab();
        // "n0" formats with group separators and no decimals, for example 12345 becomes "12,345"
        // under a culture that uses commas.
        ScoreNum.text = m_boxScore.ToString("n0");

        string ResPath = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        Texture2D ShowTex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(ResPath, m_showImgName);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(ContentImg, m_showImgName, ShowTex, "AllPngWH", string.Empty);

        // Same compounding zoom as the cover image, applied to the revealed content image.
        float xScale = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.CovertImgZoom[m_Index] * ContentImg.transform.localScale.x;
        float yScale = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.CovertImgZoom[m_Index] * ContentImg.transform.localScale.y;
        ContentImg.transform.localScale = new Vector3(xScale,yScale, 1); 

        ContentTween.enabled = true;
        ScoreTween.enabled = true;
        // Plays the cover's alpha tween in reverse to uncover the content.
        m_covertTweenShow.Play(false);

        // Boxes opened by the game end are tinted NotSelColor and stay silent; only player-picked
        // boxes play the score sound.
        if (m_IsEndOpen)
        {
            ContentImg.color = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.NotSelColor;
            ScoreNum.color = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.NotSelColor;
        }
        else 
        {
            PlayAudio();
        }       
    }

    //开奖，开启对应动效
    public void F_SameScoreFlash(int score)
    {
        // Only a box whose stored score equals the drawn score starts blinking.
        if (score == m_boxScore)
        { 
            m_IsNeedFlash = true;   
        }
    }
}
