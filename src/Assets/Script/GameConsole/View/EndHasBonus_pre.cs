/*
 * Drives the end-of-race result panel. Start reads the race end record and shows either a
 * rank-only list or a bonus panel with rank, VIP and win amounts, then builds the rank rows. In
 * bonus mode the player can share, buy a turntable spin or collect. A CheckPay event starts an
 * arctangent-eased wheel spin that Update animates, and collecting goes through EndOpenShop, which
 * sends an add-coin event and starts a 3 second timer. When that timer ends, Update either hides
 * Main, sends a rank event and closes a second later, or closes at once; closing deletes the race
 * record, frees icons loaded under the "icon" tag and may open the shop alert.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class EndHasBonus_pre : ViewBase, AlertHandler, EventHandler
{
    public GameObject loading;
    /// <summary>
    /// Sum of the VIP extra and the race reward, parsed in setInfo. It is shown on the wheel, and
    /// it is taken off the player's points when a bought spin is collected.
    /// </summary>
    private double AllNum;

    //Rotate
    public GameObject Main;
    public GameObject TurntableBtn;
    public GameObject Turntable;
    public GameObject TurntableClose;
    public BoxCollider TurntableBox;
    public UILabel Price2B;

    public Transform TurntablePre2;
    public TweenPosition EndTween2;
    public UILabel BonusText2;
    public UILabel BonusText3;
    public UILabel VipBonusText2;
    public UILabel AllBonusText2;
     
    /// <summary>
    /// Spin curve tuning: the wheel turns fastest at m_dCurveMid2 seconds, m_dCurveParam2 sets how
    /// sharp that peak is, and the spin lasts m_dwRotateTime2 seconds. m_dRotateAngle2 is the angle
    /// in degrees that CheckPay adds the stop offset to.
    /// </summary>
    public float m_dCurveMid2 = 7;
    public float m_dCurveParam2 = 1;
    public float m_dRotateAngle2 = 3600;
    public float m_dwRotateTime2 = 15;

    /// <summary>
    /// m_dCurveScale2 and m_dCurveOffset2 are set in HandleEventMsg so that the curve gives 0
    /// degrees at time 0 and the full target angle at m_dwRotateTime2.
    /// </summary>
    private float m_dCurAngle2;
    private float m_dTime2;
    private float m_dCurveScale2;
    private float m_dCurveOffset2;
    
    /// <summary>
    /// Set by a paid CheckPay; Update spins the wheel while it is true. m_IfStart2 is set only by
    /// InitSecond when the race has a turntable price, and without it a payment never starts the
    /// spin.
    /// </summary>
    public bool m_IfStartRotation2 = false;
    private bool m_IfStart2 = false;

    public AudioClip WheelSound;
    private AudioSource m_wheelSound;
    public AudioClip EndWheelSound;
    private AudioSource m_EndWheelSound;
    //Rotate

    public GameObject Bonus;
    public GameObject Rank;
    public GameObject RankBoxPre;
    public GameObject ListRoot;
    public UIDraggablePanel ListDrag;
    public EndRankInfo_pre RankBoxPreBonus;
    public GameObject ListRootBonus;
    public UIDraggablePanel ListDragBonus;

    public UILabel rankNum;
    public UILabel WinNum;
    public UILabel VipNum;
    public UILabel AllBonus;

    public UISprite MissionIcon;
    public UISprite MissionIcon2;
    public UISprite MissionIconRank;

    public GameObject First;
    public GameObject Second;

    public AudioClip ConestWinAudioClipTop3;
    public AudioClip ConestWinAudioClipOther;
    public AudioClip CloseSound;

    /// <summary>
    /// Row layout for the rank list: row i sits at y = m_StartY + i * m_BoxHeght. m_CanDragMaxNum
    /// is the row count above which the list can be dragged, and Start sets it for each mode.
    /// </summary>
    private int m_BoxHeght = -86;
    private int m_StartY = 278;
    private int m_CanDragMaxNum = 5;

    private int m_tempRankNum;

    public GameObject FaceBookObj;
    public UISprite ShareObj;
    public UILabel ShareLab;

    public GameObject BecomeVip;

    public UIAtlas[] PrefabIconAtlas;
    
    /// <summary>
    /// True for the bonus panel and false for rank-only; it decides what Esc and the rank close
    /// button do.
    /// </summary>
    private bool m_IfBonus = true;
    private int m_NeedShowNum;

    /// <summary>
    /// Three-second timer started by EndOpenShop and advanced in Update. While it or the top timer
    /// runs, EndOpenShop ignores further calls.
    /// </summary>
    private bool m_IfDelay3 = false;
    private float m_DelayGo3;
    private float m_DelayTime3 = 3;

    /// <summary>
    /// Chosen by EndOpenShop; when true, closing opens the shop alert.
    /// </summary>
    private bool m_IfShop = false;

    /// <summary>
    /// Set from the alert parameter in F_ShowAlert; it selects which add-coin event EndOpenShop
    /// sends.
    /// </summary>
    private bool m_IfScence = false;

    //top
    private bool m_IfDelayTop = false;
    private float m_DelayGoTop;
    private float m_DelayTimeTop = 1f;

    /// <summary>
    /// Set when a bought spin finishes, so that EndOpenShop pays the wheel result instead of the
    /// plain sum.
    /// </summary>
    private bool hasbuyTurntableMega = false;

	// Use this for initialization
	private void Start ()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        RegisterEventHandle(EM_GAMEEVENT.PayOver, this);
        
        // Without an end record there is nothing to show, so the view closes at once and the rest
        // of Start is skipped.
        if (m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo == null)
        {
            OnClickClose2();
            return;
        }
        
        if (m_ControlMgr.m_DBMgr.m_RaceDB.V_isOnlyRank)
        {
            m_IfBonus = false;
            Rank.SetActive(true);
            m_CanDragMaxNum = 5;
            ListRoot.SetActive(true);

            bool ifOut = false;
            // The first loop only checks whether any atlas holds a sprite named after the mission,
            // and the second picks the first such atlas. Otherwise the icon is loaded from
            // "icon/<mission>.png" into an atlas tagged "icon", which OnClickClose2 frees. If that
            // file is missing, neither branch sets the icon.
            for (int i = 0; i < PrefabIconAtlas.Length; i++)
            {
                if (PrefabIconAtlas[i].GetListOfSprites().Contains(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.RaceMissionName))
                {
                    ifOut = true;
                }
            }
            if (ifOut)
            {
                for (int i = 0; i < PrefabIconAtlas.Length; i++)
                {
                    if (PrefabIconAtlas[i].GetListOfSprites().Contains(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.RaceMissionName))
                    {
                        MissionIcon.atlas = PrefabIconAtlas[i];
                        MissionIcon2.atlas = PrefabIconAtlas[i]; 
                        break;
                    }
                }
                
                MissionIcon.spriteName = m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.RaceMissionName; 
                MissionIcon2.spriteName = m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.RaceMissionName;
            }
            else
            {
                string File = "icon/" + m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.RaceMissionName + ".png";
                if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(File))
                {
                    Texture2D temp = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(File);   
                    m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIcon, File, temp, "AllPngWH", "icon");
                    m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIcon2, File, temp, "AllPngWH", "icon");
                }
            }
            // On these widgets the local scale sets the displayed icon size.
            MissionIcon.transform.localScale = new Vector3(200, 200, 1);
            MissionIcon2.transform.localScale = new Vector3(130, 130, 1);
        }
        else
        {
            m_IfBonus = true;
            Bonus.SetActive(true);
            // On the bonus panel the list becomes draggable above 4 rows instead of 5.
            m_CanDragMaxNum = 4;
            RankBoxPreBonus.gameObject.SetActive(true);
            ListRootBonus.SetActive(true);
        }

        if (m_IfBonus)
        {
            // Share and payment events are handled only in bonus mode.
            RegisterEventHandle(EM_GAMEEVENT.EndShare, this);
            RegisterEventHandle(EM_GAMEEVENT.CheckPay, this);
            
            // The share offer is set up only when m_FeedAdd is non-empty. A FbShare other than "0"
            // is a coin amount parsed with long.Parse, so "25000" shows as 25,000, and a
            // non-numeric value throws. With "0" the Facebook object moves 200 units right and a
            // text without an amount is used.
            if (m_ControlMgr.m_PhoneHelper.m_FeedAdd != string.Empty)
            {
                if (m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.FbShare != "0")
                {
                    ShareLab.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10136),
      (long.Parse(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.FbShare)).ToString("n0"));
                }
                else
                {
                    FaceBookObj.transform.localPosition = new Vector3(FaceBookObj.transform.localPosition.x + 200, FaceBookObj.transform.localPosition.y, FaceBookObj.transform.localPosition.z);
                    ShareLab.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10137));
                }
            }
            
            setInfo();
            playWinAudio();
            InitSecond();
        }
        
        // The row count comes from the rank reward list and must be set before CheckEnoughBox
        // builds the rows.
        m_NeedShowNum = m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRankRewardNum;
        CheckEnoughBox();
        DisableLoading();
	}

    void Update()
    {
        if (m_IfStartRotation2)
        {
            // Spin time accumulates each frame, and the angle is negated so the wheel turns in the
            // negative z direction. With the defaults mid 7, param 1 and time 15: offset =
            // atan(-7) ≈ -1.429 and atan(8) ≈ 1.446, so the denominator is ≈ 2.875. A target of
            // 3915 degrees gives a scale of ≈ 1362, and at t = 7 the angle is 1362 * 1.429 ≈ 1946,
            // about half the turn.
            m_dTime2 += Time.deltaTime;
            if (m_dTime2 <= m_dwRotateTime2)
            {
                m_dCurAngle2 = m_dCurveScale2 * (Mathf.Atan((m_dTime2 - m_dCurveMid2) / m_dCurveParam2) - m_dCurveOffset2);
                m_dCurAngle2 = -m_dCurAngle2;
                TurntablePre2.localEulerAngles = new Vector3(0, 0, m_dCurAngle2);
            }
            else
            {
                // After the spin time the wheel keeps its last angle and the timer and angle
                // fields reset. The end tween starts and the bought flag is set, so collecting
                // pays the wheel result. The wheel sound stops, and the end sound plays only when
                // effects are on.
                m_IfStartRotation2 = false;
                m_dTime2 = 0;
                m_dCurAngle2 = 0;

                EndTween2.enabled = true;
                hasbuyTurntableMega = true;
              
                if (m_wheelSound != null && m_wheelSound.isPlaying)
                {
                    m_wheelSound.Stop();
                }
                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
                {
                    m_EndWheelSound = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(EndWheelSound);
                }
            }
        }

        // When EndOpenShop's 3 seconds are up and the top-race flag is set, the flag is cleared,
        // Main is hidden and an AddRank event is sent. The close then waits for the 1 second top
        // timer; without the flag the view closes now.
        if (m_IfDelay3)
        {
            m_DelayGo3 += Time.deltaTime;
            if (m_DelayGo3 > m_DelayTime3)
            {
                m_IfDelay3 = false;

                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTopRace)
                {
                    m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTopRace = false;
                    Main.SetActive(false);
                    m_IfDelayTop = true;
                    m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0);
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.AddRank, "1", null);
                }
                else
                {
                    OnClickClose2();
                }
            }
        }

        //top
        if (m_IfDelayTop)
        {
            m_DelayGoTop += Time.deltaTime;
            if (m_DelayGoTop > m_DelayTimeTop)
            {
                m_IfDelayTop = false;
                OnClickClose2();
            }
        }
    }

    /// <summary>
    /// Ends the view: it drops all event registrations, deletes the current race record, reports
    /// forgo to the alert manager and frees the atlas resources tagged "icon". When EndOpenShop was
    /// last called with true, the shop alert opens afterwards.
    /// </summary>
    private void OnClickClose2()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_DBMgr.m_RaceDB.DeleteOneRace();
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
        m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("icon",false);
        if (m_IfShop)
        {
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShopNew2, "0", null, string.Empty, true);
        }
    }

    private void OnClickRank()
    {
        Rank.SetActive(true); 
        Bonus.SetActive(false);
    }

    /// <summary>
    /// In bonus mode, closing the rank list returns to the bonus panel. In rank-only mode it plays
    /// the close sound when effects are on and closes the whole view.
    /// </summary>
    private void OnClickRankClose()
    {
        if (m_IfBonus)
        {
            Rank.SetActive(false);
            Bonus.SetActive(true);
        }
        else
        {
			if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect!=0)
			{
            	m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(CloseSound);
			}
            OnClickClose2();
        }
    }

    /// <summary>
    /// Sets the rank panel icon by the same atlas-or-resource lookup as Start, then creates one row
    /// per rank reward entry. A row whose user id matches the player's also fills RankBoxPreBonus
    /// with that index, so the player's own row appears there too. With m_NeedShowNum 0 no rows are
    /// made and dragging is turned off.
    /// </summary>
    private void CheckEnoughBox()
    {
        bool ifOut = false;
        for (int i = 0; i < PrefabIconAtlas.Length; i++)
        {
            if (PrefabIconAtlas[i].GetListOfSprites().Contains(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.RaceMissionName))
            {
                ifOut = true;
            }
        }
        if (ifOut)
        {
            for (int i = 0; i < PrefabIconAtlas.Length; i++)
            {
                if (PrefabIconAtlas[i].GetListOfSprites().Contains(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.RaceMissionName))
                {
                    MissionIconRank.atlas = PrefabIconAtlas[i];
                    break;
                }
            }
            MissionIconRank.spriteName = m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.RaceMissionName;
        }
        else
        {
            string File = "icon/" + m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.RaceMissionName + ".png";
            if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(File))
            {
                Texture2D temp = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(File);   
                m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIconRank, File, temp, "AllPngWH", "icon");
            }
        }
        MissionIconRank.transform.localScale = new Vector3(164, 328, 1);

        for (int i = 0; i < m_NeedShowNum; i++)
        {
            CreateBox(i);
            if (m_ControlMgr.m_DBMgr.m_RaceDB.F_GetRankRewardInfo(i).UserId == m_ControlMgr.m_DBMgr.m_LvDB.V_UserId)
            {
                RankBoxPreBonus.F_InitRankBox(i);
            }
        }
        CheckCanDragItem();
    }

    /// <summary>
    /// Clones the row prefab under the list root of the current mode and places it by index: with
    /// start y 278 and step -86, row 3 sits at 278 - 258 = 20. The z of -1 and the unit scale are
    /// set after parenting. If the clone has an EndRankInfo_pre component, it fills the row from
    /// its index.
    /// </summary>
    private void CreateBox(int index)
    {
        GameObject RankBox = (GameObject)GameObject.Instantiate(RankBoxPre);
        RankBox.name = "RankBox_" + index;
        if(m_ControlMgr.m_DBMgr.m_RaceDB.V_isOnlyRank)
            RankBox.transform.parent = ListRoot.transform;
        else
            RankBox.transform.parent = ListRootBonus.transform;
        RankBox.transform.localPosition = new Vector3(0, m_StartY + (index * m_BoxHeght), -1);
        RankBox.transform.localScale = new Vector3(1, 1, 1);
        EndRankInfo_pre endRankInfo = RankBox.GetComponent<EndRankInfo_pre>();
        if (endRankInfo != null)
        {
            endRankInfo.F_InitRankBox(index);
        }
    }

    /// <summary>
    /// Dragging is on only when rows exceed m_CanDragMaxNum: 6 rows in rank mode (limit 5) can
    /// drag, but 4 rows in bonus mode (limit 4) cannot. Only the list of the current mode is
    /// changed.
    /// </summary>
    void CheckCanDragItem()
    {
        if (m_NeedShowNum > m_CanDragMaxNum)
        {
            if (m_ControlMgr.m_DBMgr.m_RaceDB.V_isOnlyRank)
                ListDrag.enabled = true;
            else
                ListDragBonus.enabled = true;
        }
        else
        {
            if (m_ControlMgr.m_DBMgr.m_RaceDB.V_isOnlyRank)
                ListDrag.enabled = false;
            else
                ListDragBonus.enabled = false;
        }
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        // In bonus mode Esc is ignored while the turntable is open. Otherwise it steps back from
        // the rank list to the bonus panel, or collects as OnClickShowBonus does. In rank-only
        // mode Esc closes the view.
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            if (m_IfBonus)
            {
                if(!Turntable.activeSelf)
                {
                    if (Rank.activeSelf)
                    {
                        Rank.SetActive(false);
                        Bonus.SetActive(true);
                    }
                    else
                    {
                        OnClickShowBonus();
                    }
                }
            }
            else
            {
                OnClickClose2();
            }
        }
        else if (EventId == EM_GAMEEVENT.EndShare)
        {
            // The share result picks the collect path: "3" goes on to the shop and "4" does not;
            // other values do nothing.
            if (Parameter1 == "3")
            {
                EndOpenShop(true);
            }
            else if (Parameter1 == "4")
            {
                EndOpenShop(false);
            }
        }
        else if (EventId == EM_GAMEEVENT.CheckPay)
        {
            // A positive gold value in the shop record marks a paid spin. The turntable close
            // button and its collider are turned off, and the shop's race index selects both the
            // multiplier and the stop angle.
            if (m_ControlMgr.m_DBMgr.m_ShopDB.V_GetGold > 0)
            {
                TurntableClose.SetActive(false);
                TurntableBox.enabled = false;

                int index = m_ControlMgr.m_DBMgr.m_ShopDB.V_RaceIndex;


                float Multiple = m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.TurntableMega[index];

                if (m_IfStart2)
                {
                    // Each index step moves the stop point back 22.5 degrees: index 2 adds 360 -
                    // 45 = 315 to the rotate angle. The offset makes the curve start at 0, and the
                    // scale makes it reach the full angle exactly at m_dwRotateTime2.
                    m_dRotateAngle2 += (360 - index * 22.5f);

                    m_IfStartRotation2 = true;
                    m_dCurveOffset2 = Mathf.Atan(-m_dCurveMid2 / m_dCurveParam2);
                    m_dCurveScale2 = m_dRotateAngle2 / (Mathf.Atan((m_dwRotateTime2 - m_dCurveMid2) / m_dCurveParam2) - m_dCurveOffset2);

                    BonusText2.text = AllNum.ToString("n0");

                    // The race reward is replaced by the paid gold amount; EndOpenShop pays this
                    // value after the spin.
                    m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.Reward = m_ControlMgr.m_DBMgr.m_ShopDB.V_GetGold.ToString();

                    // A fractional multiplier shows one decimal, so 1.5 reads "1.5", and a whole
                    // one shows none, so 2.0 reads "2".
                    if ((Multiple - (int)Multiple) > 0)
                    {
                        VipBonusText2.text = Multiple.ToString("n1");
                    }
                    else
                    {
                        VipBonusText2.text = Multiple.ToString("n0");
                    }

                    AllBonusText2.text = m_ControlMgr.m_DBMgr.m_ShopDB.V_GetGold.ToString("n0");
					if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect!=0)
					{
                    	m_wheelSound = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(WheelSound);
                    }
                }
            }
        }
        else if (EventId == EM_GAMEEVENT.PayOver)
        {
            // PayOver hides the loading overlay and cancels its 30 second timeout.
            DisableLoading();
        }
    }

    /// <summary>
    /// Fills the bonus panel: rank 3 or lower shows First, and a higher rank shows Second. VipMore
    /// and Reward are parsed as doubles, and double.Parse throws on non-numeric text. With "5000"
    /// and "20000", AllNum is 25,000; it is shown, put into text 10349 and sent as the best
    /// tournament win leaderboard value. BecomeVip appears only when the VIP extra is 0 and
    /// F_CtrlsInfo(3) is true.
    /// </summary>
    private void setInfo()
    {
        m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0.8f);
        m_tempRankNum = m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.Rank;
        if (m_tempRankNum <= 3)
        {
            First.SetActive(true);
        }
        else
        {
            Second.SetActive(true);
        }
        
        rankNum.text = m_tempRankNum.ToString("n0");
        bool ifOut = false;
        for (int i = 0; i < PrefabIconAtlas.Length; i++)
        {
            if (PrefabIconAtlas[i].GetListOfSprites().Contains(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.RaceMissionName))
            {
                ifOut = true;
            }
        }
        if (ifOut)
        {
            for (int i = 0; i < PrefabIconAtlas.Length; i++)
            {
                if (PrefabIconAtlas[i].GetListOfSprites().Contains(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.RaceMissionName))
                {
                    MissionIcon.atlas = PrefabIconAtlas[i];
                    MissionIcon2.atlas = PrefabIconAtlas[i];
                    break;
                }
            }
            MissionIcon.spriteName = m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.RaceMissionName;
            MissionIcon2.spriteName = m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.RaceMissionName;
        }
        else
        {
            string File = "icon/" + m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.RaceMissionName + ".png";
            if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(File))
            {
                Texture2D temp = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(File);   
                m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIcon, File, temp, "AllPngWH", "icon");
                m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIcon2, File, temp, "AllPngWH", "icon");
            }
        }
        MissionIcon.transform.localScale = new Vector3(200, 200, 1);
        MissionIcon2.transform.localScale = new Vector3(130, 130, 1);

        double vipNum = double.Parse(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.VipMore);
        if (vipNum == 0)
        {
            if (m_ControlMgr.m_DBMgr.m_LvDB.F_CtrlsInfo(3))
            {
                BecomeVip.SetActive(true);
            }
        }
        VipNum.text = vipNum.ToString("n0");

        double winNum = double.Parse(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.Reward);
        WinNum.text = winNum.ToString("n0");
        AllNum = vipNum + winNum;
        AllBonus.text = AllNum.ToString("n0");
        BonusText3.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10349), AllBonus.text);
        m_ControlMgr.m_GoogleServerHelper.F_SetLeaderBoardsValue(GoogleServerHelper.EM_AchievementsId.BestTournamentWin,
            (long)AllNum);
    }

    /// <summary>
    /// Toggles the share choice; the enabled state of ShareObj is read as whether to share on
    /// collect.
    /// </summary>
    private void OnClickOther()
    {
        if (ShareObj.enabled)
        {
            ShareObj.enabled = false;
        }
        else
        {
            ShareObj.enabled = true;
        }
    }

    private void OnClickOpenShop()
    {
        // With a Facebook login and sharing chosen, a feed is sent whose last flag says whether
        // FbShare is non-"0", and the EndShare event then calls EndOpenShop. In every other case
        // the shop path starts at once.
        if (m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin)
        {
            if (ShareObj.enabled)
            {//奖励
                if (m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.FbShare != "0")
                {
                    m_ControlMgr.m_FbHelper.F_SendFeed(EM_ShareStyle.WinRace, true,true);
                }
                else
                {
                    m_ControlMgr.m_FbHelper.F_SendFeed(EM_ShareStyle.WinRace, true,false);
                }
                
                m_ControlMgr.m_PhoneHelper.GetSocialTrack("fb", "share", "socil_share_contest");
            }
            else
            {
                EndOpenShop(true);
            }
        }
        else
        {
            EndOpenShop(true);
        }
    }

    /// <summary>
    /// Pays out once: a call while either timer runs is dropped. Normally the amount is VipMore +
    /// Reward, e.g. 5000 + 20000 = 25000. After a bought spin it is Reward alone, which CheckPay
    /// set to the paid gold, and AllNum is first taken off the player's points. The flag is cleared
    /// so that deduction happens once, and m_IfScence picks the event name and its last argument.
    /// </summary>
    private void EndOpenShop(bool IfShop)
    {
        if (m_IfDelay3 || m_IfDelayTop)
        {
            return;
        }
        m_IfShop = IfShop;
        
        m_IfDelay3 = true;
        Bonus.SetActive(false);
        Turntable.SetActive(false);
        long allGet = long.Parse(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.VipMore) + long.Parse(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.Reward);
        if (hasbuyTurntableMega)
        {
            allGet = long.Parse(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.Reward);
            m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(long.Parse(AllNum.ToString()) * -1);
            hasbuyTurntableMega = false;
        }
        m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0);
        if (m_IfScence)
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, allGet.ToString(), "true");
        }
        else
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin2, allGet.ToString(), "false");
        }
    }

    /// <summary>
    /// Works like OnClickOpenShop but without the shop. Without a Facebook login and with sharing
    /// chosen, it starts the Facebook login instead of collecting.
    /// </summary>
    private void OnClickShowBonus()
    {
        if (m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin)
        {
            if (ShareObj.enabled)
            {//奖励
                if (m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.FbShare != "0")
                {
                    m_ControlMgr.m_FbHelper.F_SendFeed(EM_ShareStyle.WinRace, false,true);
                }
                else
                {
                    m_ControlMgr.m_FbHelper.F_SendFeed(EM_ShareStyle.WinRace, false, false);
                }
                
                m_ControlMgr.m_PhoneHelper.GetSocialTrack("fb", "share", "socil_share_contest");
            }
            else
            {
                EndOpenShop(false);
            }
        }
        else
        {
            if (ShareObj.enabled)
            {
                m_ControlMgr.m_FbHelper.FB_CallFBLogin(null);
            }
            else
            {
                EndOpenShop(false);
            }
        }
    }
    /// <summary>
    /// When a random activity type is pending, disabling the view requests it with from = 3, clears
    /// StopRandomCallBack and shows the random activity alert.
    /// </summary>
    private void OnDisable()
    {
        if (m_ControlMgr.m_DBMgr.m_RaceDB.M_RandomActivityType != string.Empty)
        {
            Hashtable ht = new Hashtable();
            ht.Add("type", m_ControlMgr.m_DBMgr.m_RaceDB.M_RandomActivityType);
            ht.Add("from", 3);
            m_ControlMgr.m_DBMgr.m_SettingDB.F_GetRandomAct(ht);
            m_ControlMgr.m_DBMgr.m_SettingDB.StopRandomCallBack = false;
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.RandomActiveInfoBox, string.Empty, null, string.Empty, true);
        }
    }
    /// <summary>
    /// Collect after a spin: it stops both wheel sounds, then collects without the shop.
    /// </summary>
    private void OnClickShowBonus2()
    {
        if (m_wheelSound != null && m_wheelSound.isPlaying)
        {
            m_wheelSound.Stop();
        }
        if (m_EndWheelSound != null && m_EndWheelSound.isPlaying)
        {
            m_EndWheelSound.Stop();
        }
        EndOpenShop(false);
    }

    #region AlertHandle
    /// <summary>
    /// "0" makes EndOpenShop send OnlyAddCoinAdmin with "true"; any other value gives
    /// OnlyAddCoinAdmin2 with "false".
    /// </summary>
    public void F_ShowAlert(string Parameter)
    {
        if (Parameter == "0")
            m_IfScence = true;
        else
            m_IfScence = false;
    }

    /// <summary>
    /// Closing from the alert manager collects the same way the collect button does.
    /// </summary>
    public void F_ClosedAlert()
    {
        safeUseDB();
        OnClickShowBonus();
    }
    #endregion

    private void playWinAudio()
    {
        if (m_tempRankNum <= 3)
        {
			if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect!=0)
			{
            	m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(ConestWinAudioClipTop3);
			}
        }
        else
        {
			if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect!=0)
			{
            	m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(ConestWinAudioClipOther);
			}
        }
    }
    private void OnClickBuy()
    {
        Turntable.SetActive(true);
        Bonus.SetActive(false);
    }
    private void OnClickBuyEnd()
    {
        Turntable.SetActive(false);
        Bonus.SetActive(true);
    }
    private void OnClickTurntable()
    {
        // Starts buying the turntable product; a later CheckPay event drives the spin.
        m_ControlMgr.m_PhoneHelper.F_BuyItem(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.TurntablePid, 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE",0);

        // Outside the editors a loading overlay shows. Any earlier timeout is cancelled so
        // repeated taps keep one timer, and the overlay hides after 30 seconds unless PayOver
        // arrives first.
        if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
        {//电脑不要
            loading.SetActive(true);
            CancelInvoke("DisableLoading");
            Invoke("DisableLoading", 30);
        }
    }


    private void DisableLoading()
    {
        CancelInvoke("DisableLoading");
        loading.SetActive(false);
    }

    /// <summary>
    /// An empty turntable price leaves the buy button hidden and m_IfStart2 false. Otherwise the
    /// price text is set and the shop item is prepared for OnClickTurntable.
    /// </summary>
    private void InitSecond()
    {
        if (m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.TurntablePrice != string.Empty)
        {
            TurntableBtn.SetActive(true);
            m_IfStart2 = true;
            Price2B.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10140), m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.TurntablePrice);
            m_ControlMgr.m_PhoneHelper.F_InitShopItem(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.TurntablePid);
        }
    }
}
