/*
 * Runs the race overlay on the spin screen. Start registers for spin and race events and asks
 * RaceDB whether a race is open. A RaceOpenValue event then either requests race info or switches
 * to the no-race layout, and RaceInfoChange switches to the race layout. While no race is open,
 * Update re-asks every 25 seconds. Escape and the back buttons may raise alerts or a leave ad
 * before changing scene. Leaving is allowed only while m_IsCanGoBackHome is set, which StartSpin
 * clears and SpinEnd sets. The show/hide buttons toggle compact views through tweens, and
 * OnShowHideEnd restores the 2X button afterwards.
 */
using System;
using UnityEngine;

public class RaceingPanel_pre : ViewBase, EventHandler
{
    public TweenPosition RaceingInfoUP1;
    public TweenPosition RaceingInfoUP2;
    public TweenPosition RaceingInfoUP3;
    public GameObject HideminiDownBg;
    public GameObject HideminiDownObj;
    public GameObject HideminiUpObj;
    public GameObject HideEff;
    //===================================

    public TweenPosition ShowHideAnim;
    //满screen panel
    public RaceNoFBLoginPanel_pre NoFBLogin;
    //排名
    public RaceStartRacePanel_pre StartRacePanel;
    //移动窗口里的panel
    public RaceMorePanel_pre MorePanelControl;
    //隐藏按钮的背景图
    public UISprite HideBtnBackImg;
    //more按钮的图
    public UISprite MoreBtnImg;
    //转盘上部的因为打开了比赛所以需要往下放一些
    public UISprite HomeBackImg;
    public UISprite RaceingImg;
    public GameObject RaceHomeBtn;
    public GameObject NoRaceHomeBtn;
    public GameObject RankBtn;

    /// <summary>
    /// 父亲物体
    /// </summary>
    public GameObject raceObj;
    /// <summary>
    /// 档Mini
    /// </summary>
    public GameObject RaceLeftRight;
    public GameObject Race2X;
    public BoxCollider Race2XBox;
    /// <summary>
    /// 转大2X
    /// </summary>
    public GameObject Race2XEff;
    /// <summary>
    /// 找不到网络检测延迟
    /// </summary>
    private float m_delayTimeGo;
    /// <summary>
    /// 国定时间
    /// </summary>
    private bool m_IfRaceCheck = true;
    private float m_delayTime = 25; 	//25秒
    bool m_isHide;
    /// <summary>
    /// Tracks whether the More panel is open; OnClickMore flips it.
    /// </summary>
    bool m_isOpen;

    /// <summary>
    /// 该返回了
    /// </summary>
    private bool m_IsCanGoBackHome;
    /// <summary>
    /// Set by the timer and consumed at the end of Update, so at most one request goes out per
    /// frame.
    /// </summary>
    private bool m_IsNeedCheckRaceOpen;
    /// <summary>
    /// 音效
    /// </summary>
    public AudioClip EnterSound;
    public GameObject RaceNotice;

    void Start()
    {
        //注册消息
        RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.RaceInfoChange, this);
        RegisterEventHandle(EM_GAMEEVENT.RaceOpenValue, this);
        RegisterEventHandle(EM_GAMEEVENT.SpinEnd, this);


        // CheckRaceNeedInfo reacts when the RaceOpenValue event follows.
        m_ControlMgr.m_DBMgr.m_RaceDB.F_GetRaceOpen();
    }
    //==========================================

    private string m_upSprName = "hideOther";
    private string m_DownSprName = "ShowAllBtn";
    private string m_OpenMore = "OpenMore";
    private string m_CloseMore = "CloseMore";

    void Update()
    {

        if (m_IfRaceCheck)
        {
            // Example: after 25.01 accumulated seconds the timer resets to 0 and, if no race is
            // open, a new open check is requested later in this frame.
            m_delayTimeGo += Time.deltaTime;
            if (m_delayTimeGo > m_delayTime)
            {

                m_delayTimeGo = 0;

                if (!m_ControlMgr.m_DBMgr.m_RaceDB.V_IsOpenRace)
                {

                    m_IsNeedCheckRaceOpen = true;
                }
            }
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape is handled in priority order: close an open alert first, then warn about
            // leaving while in a rewarded rank, and only after the novice tips show the leave
            // confirmation.
            if (m_ControlMgr.m_AlertMgr.F_IsHasAlert())
            {
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.EscCloseAlert, null, null);
            }

            else if (m_ControlMgr.m_DBMgr.m_RaceDB.V_IsOpenRace && int.Parse(m_ControlMgr.m_DBMgr.m_RaceDB.F_GetNearRankInfoByIndex(m_ControlMgr.m_DBMgr.m_RaceDB.F_GetSelfRankIndex()).rank) <= m_ControlMgr.m_DBMgr.m_RaceDB.V_GetReawardNum)
            {
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GoOutRank, string.Empty, null, string.Empty, true);
            }

            else if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1)
            {
                //过新手就变成感叹,
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BackToLobby, string.Empty, this.gameObject, "BockToLabby", true);
            }
        }
        // The open-state request is sent here rather than inside the timer block.
        if (m_IsNeedCheckRaceOpen)
        {

            m_IsNeedCheckRaceOpen = false;
            m_ControlMgr.m_DBMgr.m_RaceDB.F_GetRaceOpen();
        }
    }


    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        // StartSpin and SpinEnd bracket a spin and gate leaving; RaceInfoChange switches to the
        // race layout; RaceOpenValue decides between requesting race info and the no-race layout.
        if (EventId == EM_GAMEEVENT.StartSpin)
        {
            m_IsCanGoBackHome = false;
        }
        else if (EventId == EM_GAMEEVENT.RaceInfoChange)
        {


            CheckPanelShow();

        }
        else if (EventId == EM_GAMEEVENT.RaceOpenValue)
        {


            CheckRaceNeedInfo();

        }
        else if (EventId == EM_GAMEEVENT.SpinEnd)
        {

            m_IsCanGoBackHome = true;
        }

    }




    void BockToLabby()
    {
        // Only a last alert return value of 0 continues to the leave path.
        if ((int)m_ControlMgr.m_AlertMgr.V_getLastAlertRetVal == 0)
        {
            OnClickBackHome();
        }
    }


    void OnClickBackHome()
    {

        // New players who have not passed the second novice tip and are below level 2 cannot leave
        // at all.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTipsSecond == 0 && m_ControlMgr.m_DBMgr.m_LvDB.V_Level < 2)
        {
            return;
        }


        // Same rewarded-rank check as on Escape: leaving is replaced by a warning alert.
        if (m_ControlMgr.m_DBMgr.m_RaceDB.V_IsOpenRace && int.Parse(m_ControlMgr.m_DBMgr.m_RaceDB.F_GetNearRankInfoByIndex(m_ControlMgr.m_DBMgr.m_RaceDB.F_GetSelfRankIndex()).rank) <= m_ControlMgr.m_DBMgr.m_RaceDB.V_GetReawardNum)
        {
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GoOutRank, string.Empty, null, string.Empty, true);
            return;
        }

        // Random.Range with int arguments returns 1 to 99, and the loop matches it against 1
        // through the rate. With a rate of 10, values 1 to 10 show the ad, about 10 in 99. The ad
        // also needs Vungle placement 2 to be available. Showing it returns early, and EndVideo
        // performs the scene change later.
        if (m_ControlMgr.m_DBMgr.m_LvDB.M_LeaveADRate > 0)
        {
            int RanNumVideo = m_ControlMgr.m_DBMgr.m_LvDB.M_LeaveADRate;


            float rannum = UnityEngine.Random.Range(1, 100);
            for (int i = 1; i <= RanNumVideo; i++)
            {
                if (rannum == i && Vungle.isAdvertAvailable(VungleScript.placements[2]))
                {
                    m_ControlMgr.m_PhoneHelper.ClickAdType = "2";
                    m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.MoneyNotEnoughAd, "1", this.gameObject, "EndVideo", true);
                    return;
                }
            }
        }
        // Resource packs are released before the lobby scene loads; the enter sound plays only
        // when effects are on.
        if (m_IsCanGoBackHome)
        {
            m_ControlMgr.m_ResHelper.F_CleanAllLoadResPack();

            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
                m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(EnterSound, false);

            m_ControlMgr.m_DBMgr.F_ChangeScence("Scence", false, true);
        }
    }

    /// <summary>
    /// Same as OnClickBackHome but without the novice and rank checks, and public so other code can
    /// call it.
    /// </summary>
    public void OnClickBackHome2()
    {
        if (m_ControlMgr.m_DBMgr.m_LvDB.M_LeaveADRate > 0)
        {
            int RanNumVideo = m_ControlMgr.m_DBMgr.m_LvDB.M_LeaveADRate;


            float rannum = UnityEngine.Random.Range(1, 100);
            for (int i = 1; i <= RanNumVideo; i++)
            {
                if (rannum == i && Vungle.isAdvertAvailable(VungleScript.placements[2]))
                {
                    m_ControlMgr.m_PhoneHelper.ClickAdType = "2";
                    m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.MoneyNotEnoughAd, "1", this.gameObject, "EndVideo", true);
                    return;
                }
            }
        }
        if (m_IsCanGoBackHome)
        {
            m_ControlMgr.m_ResHelper.F_CleanAllLoadResPack();

            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
                m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(EnterSound, false);

            m_ControlMgr.m_DBMgr.F_ChangeScence("Scence", false, true);
        }
    }

    /// <summary>
    /// Runs after the leave-ad alert. It syncs video info and changes scene without checking
    /// m_IsCanGoBackHome.
    /// </summary>
    void EndVideo()
    {
        SyncMissionAndPay();
        m_ControlMgr.m_ResHelper.F_CleanAllLoadResPack();

        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(EnterSound, false);

        m_ControlMgr.m_DBMgr.F_ChangeScence("Scence", false, true);
    }

    void SyncMissionAndPay()
    {
        m_ControlMgr.m_DBMgr.m_LvDB.F_GetVideo777Info();
    }

    private void OnClickFBLogin()
    {
    }

    /// <summary>
    /// 显示快滚
    /// </summary>
    private void OnClickMore()
    {
        // The 2X effect is hidden on every toggle, open or closed.
        Race2XEff.SetActive(false);
        m_isOpen = !m_isOpen;
        MorePanelControl.F_SetMorePanel(m_isOpen);
        if (m_isOpen)
        {
            MoreBtnImg.spriteName = m_CloseMore;
            // The tracking event is sent only when the panel opens.
            m_ControlMgr.m_PhoneHelper.GetEventTrack("click_tour_more", "CLICK", "UI", 1);
        }
        else
        {
            MoreBtnImg.spriteName = m_OpenMore;
        }
    }
    /// <summary>
    /// 点击隐藏按钮
    /// </summary>
    private void OnClickShowHide()
    {
        // Hides the 2X button, its collider and effect until OnShowHideEnd brings them back after
        // the tween.
        m_isHide = !m_isHide;
        Race2X.SetActive(false);
        Race2XBox.enabled = false;
        Race2XEff.SetActive(false);
        if (m_isHide)
        {
            RaceLeftRight.SetActive(false);
        }
        SetShowHideAnim();
        // Calling OnClickMore while open closes the More panel and flips m_isOpen back to false.
        if (m_isOpen)
            OnClickMore();
        StartRacePanel.F_SelfRacePlayerInfoHide();

        //add 2016-01-26
        if (HideminiDownObj.activeSelf || hasClickHideUp)
        {
            HideminiDownObj.SetActive(false);
            HideminiUpObj.SetActive(false);
            HideminiDownBg.SetActive(false);
        }
        else
        {
            HideminiDownObj.SetActive(true);
            HideminiUpObj.SetActive(true);
            HideminiDownBg.SetActive(true);
        }
        // Leaving the up view reverses the three UP tweens, clears the flag and shows HideEff
        // again.
        if (hasClickHideUp)
        {
            SetShowHideAnim2(false);
            hasClickHideUp = false;

            //add 2016-01-26
            HideminiDownObj.SetActive(false);
            HideminiUpObj.SetActive(false);
            HideminiDownBg.SetActive(false);
            HideEff.SetActive(true);
        }
    }
    /// <summary>
    /// 显示隐藏2
    /// </summary>
    bool hasClickHideUp = false;
    void OnClickShowHideUp()//点击隐藏按钮2
    {
        // Plays the three UP tweens forward and hides the mini objects; the next OnClickShowHide
        // reverses this.
        hasClickHideUp = true;


        HideEff.SetActive(false);
        Race2X.SetActive(false);
        Race2XBox.enabled = false;
        Race2XEff.SetActive(false);
        if (m_isHide)
        {
            RaceLeftRight.SetActive(false);
        }
        SetShowHideAnim2(true);
        if (m_isOpen)
            OnClickMore();
        StartRacePanel.F_SelfRacePlayerInfoHide();

        //add 2016-01-26
        HideminiDownObj.SetActive(false);
        HideminiUpObj.SetActive(false);
        HideminiDownBg.SetActive(false);
    }
    /// <summary>
    /// 隐藏排行时不需要显示多余人
    /// </summary>
    private void OnShowHideEnd()
    {
        // In the hidden state only the player's own row is shown and 2X moves to y -102; otherwise
        // the full ranking and side arrows return and 2X goes back to the origin.
        if (m_isHide)
        {
            StartRacePanel.V_IsOnlyShowSelf = true;
            StartRacePanel.F_SelfRacePlayerInfo();

            Race2X.transform.localPosition = new Vector3(0, -102, 0);
            Race2X.SetActive(true);
            Race2XBox.enabled = true;
        }
        else
        {
            StartRacePanel.V_IsOnlyShowSelf = false;
            StartRacePanel.F_InitRacePlayerInfo2();
            RaceLeftRight.SetActive(true);
            Race2X.transform.localPosition = new Vector3(0, 0, 0);
            Race2X.SetActive(true);
            Race2XBox.enabled = true;
        }
        Race2XEff.SetActive(true);
    }
    /// <summary>
    /// 隐藏mini着色器曲线
    /// </summary>
    private void SetShowHideAnim()
    {
        // The tween plays forward when hiding and in reverse when showing.
        ShowHideAnim.Play(m_isHide);
        if (m_isHide)
        {
            HideBtnBackImg.spriteName = m_DownSprName;
        }
        else
        {
            HideBtnBackImg.spriteName = m_upSprName;
        }
        // MakePixelPerfect resizes the sprite to the newly chosen sprite's size.
        HideBtnBackImg.MakePixelPerfect();
    }

    private void SetShowHideAnim2(bool canPlay)
    {
        RaceingInfoUP1.Play(canPlay);
        RaceingInfoUP2.Play(canPlay);
        RaceingInfoUP3.Play(canPlay);
    }
    public void NewPlayerNotice()
    {
        // The notice is shown at most once, since V_RaceNotice is set to 1 immediately.
        if (raceObj.activeSelf && m_ControlMgr.m_DBMgr.m_SettingDB.V_RaceNotice == 0)
        {
            RaceNotice.SetActive(true);
            m_ControlMgr.m_DBMgr.m_SettingDB.V_RaceNotice = 1;
        }
    }

    void CheckPanelShow()
    {
        // The same one-time notice, here only after the first novice tip has been passed.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1 && m_ControlMgr.m_DBMgr.m_SettingDB.V_RaceNotice == 0)
        {
            RaceNotice.SetActive(true);
            m_ControlMgr.m_DBMgr.m_SettingDB.V_RaceNotice = 1;
        }


        // The race layout puts RankBtn at x 180; the no-race layout in CheckRaceNeedInfo puts it
        // at x 115.
        raceObj.SetActive(true);
        RaceHomeBtn.SetActive(true);
        NoRaceHomeBtn.SetActive(false);
        RankBtn.transform.localPosition = new Vector3(180f, -42f, 20f);
        HomeBackImg.enabled = true;
        RaceingImg.gameObject.SetActive(true);
        NoFBLogin.gameObject.SetActive(true);
        NoFBLogin.InitRaceBegin();
        StartRacePanel.gameObject.SetActive(true);
        StartRacePanel.F_InitRacePlayerInfo();


    }
    void CheckRaceNeedInfo()
    {
        if (m_ControlMgr.m_DBMgr.m_RaceDB.V_IsOpenRace)
        {

            // Only requests race info here; the race layout is built when RaceInfoChange arrives.
            m_ControlMgr.m_DBMgr.m_RaceDB.F_GetRaceInfoStart();

        }
        else
        {
            raceObj.SetActive(false);
            RaceHomeBtn.SetActive(false);
            NoRaceHomeBtn.SetActive(true);
            RankBtn.transform.localPosition = new Vector3(115f, -42f, 20f);
            NoFBLogin.gameObject.SetActive(false);
            HomeBackImg.enabled = false;
            RaceingImg.gameObject.SetActive(false);
        }
    }
}//Race
