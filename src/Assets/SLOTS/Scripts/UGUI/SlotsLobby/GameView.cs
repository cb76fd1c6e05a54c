/*
 * Drives the in-game slots screen around the reels. Awake takes the current mission's resource
 * pack name and swaps background, icon-frame and special-symbol textures into fixed sprites and
 * atlases, then picks a still or movie background. Start subscribes to two events, and
 * HandleEventMsg refreshes the prop panel, multiplier labels and activity images when the activity
 * event arrives. Update runs several independent frame timers. They periodically request race
 * rewards, ad videos and preferential and video info, and they walk the queue of next-open
 * missions to fetch those resource packs one at a time.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GameView : ViewBase, EventHandler
{
	public GameObject 		videoObj;
	public GameObject       PropObj;

	public UISprite 		BackGroundImg;

	public UISprite 		BackGroundIcon;
	public UISprite 		BackGroundIcon2;
	public UISprite 		BackGroundIcon3;

	public GameObject       BackPlayMovieImg;
 
	public UISprite 		ChangeImg;

	public UIAtlas			SpecBounsAtlas;
	public UIAtlas			SpecScatterAtlas;
	public UIAtlas			SpecWildAtlas;
	public UIAtlas 			SpecChangeAtlas;
	public UIAtlas 			SpecLongAtlas;

	public UIAtlas 			ChangeingAtlas;

    public UIAtlas 			SpecChangeAtlas256;
    public UIAtlas 			ChangeingAtlas256;

    public UIAtlas 			Round2x2Atlas;
	public UIAtlas 			Round3x3Atlas;

	public UIAtlas 			DragonsAtlas;

    public NoviceTipsGame_pre NoviceTipsObj;//新手引导提示

    public GameObject NoviceTipsActiveObj;

	/// <summary>
	/// Scratch holder for the most recently fetched pack texture; each lookup in Awake and the
	/// resource helpers overwrites it before passing it on.
	/// </summary>
	private Texture2D 	  Change;

	/// <summary>
	/// Name of the current mission's resource pack. Awake sets it before any texture lookup, and
	/// every later F_GetTextureInResPack call in this class reads it.
	/// </summary>
	private string packName = string.Empty;

	//  活动的引用
	private SettingDB.ActivityInfo      m_activityTemp;
	private int                         m_ActivityNum;
    /// <summary>
    /// Mission currently examined for background download; DownLoadNextLevel sets it and
    /// IsEnoughFreeSpace reads its FileSize.
    /// </summary>
    private MissionDB.MissionInfo       m_missionInfo;
    private string                      m_MissionResPackPath;

	public UILabel ExpLabX2;
	public UILabel WinLabX2;
	public UILabel RaceLabX2;

	public GameObject Center;
	
	/// <summary>
	/// While true, Update skips the periodic ad-video request; nothing in this class sets it.
	/// </summary>
	private bool m_IfSpeedUpCheck = false;

	private void Awake()
	{
        safeUseDB();

        // Resets the reward collection count to zero each time this view wakes.
        ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum = 0;

        // Timing is reported only when a loading start time was recorded; a value of zero skips
        // the call.
        if(ViewBase.m_ControlMgr.m_PhoneHelper.m_StartTimeLelLoading != 0)
        {
            ViewBase.m_ControlMgr.m_PhoneHelper.GetTimingTrackLelLoading();
        }
        
        ViewBase.m_ControlMgr.m_DBMgr.m_MissionDB.V_WantEnterMission = -1;

        packName = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;

        Change = ViewBase.m_ControlMgr.m_ResHelper.F_GetTextureInResPack(packName, "slots");
		ViewBase.m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture (BackGroundImg, Change);

        // The slotsIcon overlay applies only to the ThreeThreeThree panel layout, and only when
        // the pack returns a texture; null leaves BackGroundIcon as it was.
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.ThreeThreeThree)
		{
            Change = ViewBase.m_ControlMgr.m_ResHelper.F_GetTextureInResPack(packName, "slotsIcon");

            if (Change != null)
            {
                Debuger.Log("slotsIconslotsIconslotsIconslotsIcon");
                ViewBase.m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(BackGroundIcon, Change);
            }
		}

        // An empty V_SlotIcon list leaves both extra frames alone. Otherwise a "1" entry selects
        // slots3 for BackGroundIcon3 and any other content selects slots_2 for BackGroundIcon2, so
        // at most one frame changes.
        if(ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotIcon.Count > 0)
        {
            if(ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotIcon.Contains("1"))
            {
                Change = ViewBase.m_ControlMgr.m_ResHelper.F_GetTextureInResPack(packName, "slots3");
                ViewBase.m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(BackGroundIcon3, Change);
            }
            else
            {
                Change = ViewBase.m_ControlMgr.m_ResHelper.F_GetTextureInResPack(packName, "slots_2");
                ViewBase.m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(BackGroundIcon2, Change);
            }
        }

		// Both helpers reuse ChangeImg. When a mission has both styles, ChangeImg ends on the last
		// atlas that CombBlockIconRes assigned.
		ChangeWildAnimRes ();
		CombBlockIconRes ();

        ChangeSlotsBackMovie();
	}
	void Start ()
	{
		RegisterEventHandle (EM_GAMEEVENT.ActiveOk, this);
		RegisterEventHandle (EM_GAMEEVENT.FacebookBonusEvent, this);

        // The prop panel is shown only when control 8 is on and the player holds at least one of
        // prop 1001 or 1002; this code never hides it.
        if (ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.F_CtrlsInfo (8))
		{
            if (ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.F_GetmPropNum (1001) > 0
				|| ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.F_GetmPropNum (1002) > 0){
                PropObj.SetActive (true);
			}
		}

		if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0) {
			ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.SaveNewNoviceTipsInfo ();
		}
	}

    /// <summary>
    /// 是否有足夠空間
    /// </summary>
    /// <returns></returns>
    private bool IsEnoughFreeSpace()
    {
        // Returns false without side effects when free space is below the pack size, e.g. 50 MB
        // free against an 80 MB pack. On success it also records the size in V_DownFileSize for
        // the download that follows.
        long temp = ViewBase.m_ControlMgr.m_PhoneHelper.F_GetCanUseSpace();

        if (temp < m_missionInfo.FileSize)
        {
            return false;
        }

        ViewBase.m_ControlMgr.m_ResHelper.V_DownFileSize = m_missionInfo.FileSize;
        return true;
    }

    #region 一鍵下載功能
    //一鍵下載功能
    private void DownLoadFinsh_CallBack(string xml)
    {
        // The callback text is parsed as an integer: 0 continues with the next queued mission, 1
        // ends the chain, and other values do nothing. int.Parse throws on non-numeric text.
        int temp = int.Parse(xml);

        switch (temp)
        {
            case 0:

                DownLoadNextLevel();//继续下载
                break;

            case 1:
                break;
        }
        
    }

    /// <summary>
    /// Walks V_NextOpenMission from its head. Missions whose resources or pack file already exist
    /// are removed, and the method recurses to the next one. The first mission still missing starts
    /// a single download whose callback re-enters here. If a download is already running or space
    /// is short, the head stays queued and Update retries it on a later tick.
    /// </summary>
    private void DownLoadNextLevel()
    {
        //如果已经达到自动解锁需求，则自动下载下一关内容
        if (ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_NextOpenMission.Count > 0)
        {
            m_missionInfo = ViewBase.m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoByName(ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_NextOpenMission[0]);

            // Local target path for the pack, e.g. a mission named Alpha is saved to
            // ms/Alpha.assetbundle.
            m_MissionResPackPath = "ms/" + m_missionInfo.name + ".assetbundle";

            if (ViewBase.m_ControlMgr.m_ResHelper.F_IsHasMissionRes(m_missionInfo.name) == false)
            {
				if(ViewBase.m_ControlMgr.m_ResHelper.F_IsExitsResPackFile(m_missionInfo.name) == false )
				{
					if (ViewBase.m_ControlMgr.m_ResHelper.V_IsDownFile == false && IsEnoughFreeSpace())
					{
						// Marks the helper's next download as a next-level fetch before starting
						// it.
						ViewBase.m_ControlMgr.m_ResHelper.m_IfDownLoadNExtLevel = true;

						ViewBase.m_ControlMgr.m_ResHelper.F_StartDownLoadResPack(m_missionInfo.DownUrl, m_MissionResPackPath, 
	                                                                m_missionInfo.name, DownLoadFinsh_CallBack);
					}
				}
				else
				{
					ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_NextOpenMission.RemoveAt(0);
					DownLoadNextLevel();
				}
            }
            else
            {
                ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_NextOpenMission.RemoveAt(0);
                DownLoadNextLevel();
            }
        }
    }
	#endregion

	private void SyncJackPot()
	{
		ViewBase.m_ControlMgr.m_DBMgr.m_MissionDB.F_GetJackPotInfo ();
	}

    private void SyncRaceReward()
    {
        ViewBase.m_ControlMgr.m_DBMgr.m_RaceDB.F_GetRaceReward();
    }
	/// <summary>
	/// Each timer below is an accumulator plus a period, and the accumulators start partway up so
	/// the first action comes early. Activity sync first fires after about 12 seconds (170 to 182),
	/// then every 182 seconds.
	/// </summary>
	private float m_ActivityPassTime = 170;
	private float m_ActivityReUpdate = 182;
	private string m_BackImg = string.Empty;
	private string m_GoToImg = string.Empty;
	private string m_CloseImg = string.Empty;

	/// <summary>
	/// The download accumulator starts at 31, already above the 21-second period, so the first
	/// frame with a queued mission checks at once. Later checks come every 21 seconds (strictly
	/// greater than).
	/// </summary>
	private float m_CheckDownLoadNextLvlTime = 21;
	private float m_CheckDownLoadNextLvlGo = 31;

	//預先下載廣告 看有沒影片跳出
	private float m_ChangeTimeGo = 22;
	/// <summary>
	/// Ad-video request: first after about 10 seconds (22 to 32), then every 32 seconds while ads
	/// are enabled.
	/// </summary>
	private float m_ChangeTime = 32;
	public List<UIAtlas> BigIconAdminList = new List<UIAtlas>();

	/// <summary>
	/// Race reward timer: first after about 11 seconds (35 to 46), then every 46 seconds.
	/// </summary>
	private float m_JackPotPassTime = 35;
	private float m_JackPotReUpdate = 46;
	void Update ()
	{
        //Android back 事件
        if (Application.platform == RuntimePlatform.Android 
            && Input.GetKeyDown (KeyCode.Escape))
		{
			// Escape on Android only logs a back_level event; the view does not close or quit
			// here.
			ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack ("back_level", "QUIT", "QUIT", 1L);
		}

		//防止某些手機的回鍵不是KeyCode.Escape
		if (Application.platform == RuntimePlatform.Android 
			&& Input.GetKeyDown (KeyCode.Home)) 
		{
			// Devices that report the back button as Home log the same event.
			ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack ("back_level", "QUIT", "QUIT", 1L);
		}

		// This accumulator drives SyncRaceReward; SyncJackPot is not called from Update.
		m_JackPotPassTime += Time.deltaTime;
		if(m_JackPotPassTime >= m_JackPotReUpdate)
		{
			m_JackPotPassTime = 0;
			SyncRaceReward();
		}


		// The ad timer advances only while ads are enabled. When ads are disabled, the video
		// object is hidden on every frame instead.
		if(ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_IFAd)
		{
			m_ChangeTimeGo += Time.deltaTime;
			if(m_IfSpeedUpCheck == false && m_ChangeTimeGo >= m_ChangeTime)
			{
				m_ChangeTimeGo = 0;
				ViewBase.m_ControlMgr.m_PhoneHelper.F_MoneyNotEnoughVideoFisrtRequest(false);
			}
		}
		else
			videoObj.SetActive(false);

        // The download timer advances only while missions are queued, so after the queue drains it
        // keeps its value and resumes from there.
        if(ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_NextOpenMission.Count > 0)
        {
            m_CheckDownLoadNextLvlGo += Time.deltaTime;
            if (m_CheckDownLoadNextLvlGo > m_CheckDownLoadNextLvlTime)
            {
                m_CheckDownLoadNextLvlGo = 0;
                DownLoadNextLevel();
            }
        }

		m_ActivityPassTime += Time.deltaTime;
		if(m_ActivityPassTime >= m_ActivityReUpdate)
		{
			m_ActivityPassTime = 0;
			// The activity timer also refreshes video info together with the preferential sync.
			ActivitySyncMissionAndPay();
			ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.F_GetVideo777Info();
		}
	}

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1,string Parameter2)
	{
		if (EventId == EM_GAMEEVENT.ActiveOk) {

            // On ActiveOk the prop-panel check from Start is repeated, and as there it can only
            // show the panel.
            if (ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.F_CtrlsInfo(8))
			{
                if (ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.F_GetmPropNum(1001) > 0
					|| ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.F_GetmPropNum(1002) > 0){
					PropObj.SetActive(true);
				}
			}

            // A result of -1 leaves the label's existing text. Other values are formatted with n0,
            // so 2000 shows as 2,000 under a culture that uses comma group separators.
            var cValue = ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.F_GetActiveEff(1);
			if(cValue != -1)
			{
                ExpLabX2.text = string.Format(ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(10144),cValue.ToString("n0"));
			}

            cValue = ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.F_GetActiveEff(13);
			if(cValue != -1)
			{
                WinLabX2.text = string.Format(ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(10147), cValue.ToString("n0"));
			}

            cValue = ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.F_GetActiveEff(14);
			if(cValue != -1)
			{
				RaceLabX2.text = string.Format(ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(10148),cValue.ToString("n0"));
			}

            m_ActivityNum = ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_ActivityInfoNum;

			if(m_ActivityNum > 0)
			{
				for(int Index = 0; Index < m_ActivityNum; Index++)
				{
                    m_activityTemp = ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.F_GetActiveByIndex(Index);
                    // Each activity image URL maps to a local path of active/ plus the URL's MD5
                    // hash. Only the back image's presence is tested, and if it is missing all
                    // three images are requested with no completion callback.
                    m_BackImg = "active/" + ViewBase.m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(m_activityTemp.ActiveImgAdd);

                    m_GoToImg = "active/" + ViewBase.m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(m_activityTemp.GotoImgAdd);
                    m_CloseImg = "active/" + ViewBase.m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(m_activityTemp.CloseImgAdd);

					if(ViewBase.m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_BackImg) == false)
					{
						ViewBase.m_ControlMgr.m_ResHelper.F_DownLoadFile(m_activityTemp.ActiveImgAdd, m_BackImg, null);
						ViewBase.m_ControlMgr.m_ResHelper.F_DownLoadFile(m_activityTemp.GotoImgAdd, m_GoToImg, null);
						ViewBase.m_ControlMgr.m_ResHelper.F_DownLoadFile(m_activityTemp.CloseImgAdd, m_CloseImg, null);
					}
				}
			}
		}
		else if (EventId == EM_GAMEEVENT.FacebookBonusEvent) 
		{
			// Only a -1 parameter is handled: it clears the bonus flag and shows the bonus alert
			// with argument "1". Any other value is ignored.
			if (Parameter1 == "-1") 
			{
			ViewBase.m_ControlMgr.m_PhoneHelper.IfFacebookBonus = false;
			ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert (EM_AlertStyle.FaceBookBonus, "1", null, string.Empty, true);
			}
		}
	}

	//状态检查
    private void ActivitySyncMissionAndPay()
	{
        ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.F_GetAllPreferential();
	}

	/// <summary>
	/// 变更百搭动画
	/// </summary>
	void ChangeWildAnimRes()
	{
		// For the two named missions WonderlandSpc picks between the standard and 256 atlases, and
		// for all other missions V_New256 does; an empty string selects the standard atlas. The
		// Play texture loads first. When an active texture is named, ChangeImg is then pointed at
		// the matching changing atlas and receives that texture too.
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.F_IsExitsSlotsType (EM_SlotsGameStyle.WildChange)) 
		{
            SlotsMachineDB.ChangeWild temp = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig;

            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name == "WonderlandParty" || ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name == "WonderlandParty2")
            {
                if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.WonderlandSpc == string.Empty)
                {
                    ChangeImg.atlas = SpecChangeAtlas;
                }
                else
                {
                    ChangeImg.atlas = SpecChangeAtlas256;
                }
            }
            else
            {
                if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                {
                    ChangeImg.atlas = SpecChangeAtlas;
                }
                else
                {
                    ChangeImg.atlas = SpecChangeAtlas256;
                }
            }

            // ChangeImg carries the atlas chosen just above into this texture swap, so the atlas
            // assignment must come first.
            Change = ViewBase.m_ControlMgr.m_ResHelper.F_GetTextureInResPack(packName, temp.Play);
            ViewBase.m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(ChangeImg, Change);

            if (temp.active != string.Empty)
            {
                if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name == "WonderlandParty" || ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name == "WonderlandParty2")
                {
                    if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.WonderlandSpc == string.Empty)
                    {
                        ChangeImg.atlas = ChangeingAtlas;
                    }
                    else
                    {
                        ChangeImg.atlas = ChangeingAtlas256;
                    }
                }
                else
                {
                    if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                    {
                        ChangeImg.atlas = ChangeingAtlas;
                    }
                    else
                    {
                        ChangeImg.atlas = ChangeingAtlas256;
                    }
                }

                Change = ViewBase.m_ControlMgr.m_ResHelper.F_GetTextureInResPack(packName, temp.active);
                ViewBase.m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(ChangeImg, Change);
            }
		}
	}


	/// <summary>
	/// 联合方块图标资源赋值
	/// </summary>
	void CombBlockIconRes()
	{
		// For combined-icon slots, a non-empty Same2x2 name loads into the 2x2 atlas and then a
		// non-empty Same3x3 name loads into the 3x3 atlas. Each check is independent, so ChangeImg
		// ends on the 3x3 atlas when both names exist.
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.F_IsExitsSlotsType (EM_SlotsGameStyle.combinedIcon)) 
		{
            string temp = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_CombBlockInfo.Same2x2;
			if (temp != string.Empty) 
			{
				ChangeImg.atlas = Round2x2Atlas;
				Change = ViewBase.m_ControlMgr.m_ResHelper.F_GetTextureInResPack (packName, temp);
				ViewBase.m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture (ChangeImg, Change);
			}

			temp = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_CombBlockInfo.Same3x3;
			if(temp != string.Empty)
			{
				ChangeImg.atlas = Round3x3Atlas;
				Change = ViewBase.m_ControlMgr.m_ResHelper.F_GetTextureInResPack (packName, temp);
				ViewBase.m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture (ChangeImg, Change);
			}
		}
	}


	/// <summary>
	/// 排行榜点击
	/// </summary>
	void OnClickRank()
	{
        ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.Top100, string.Empty, null, string.Empty, true);
        ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("click_rank", "CLICK", "UI", 1L);
    }

    /// <summary>
    /// 龙珠动画资源赋值
    /// </summary>
    void DragonsRes()
    {
        // Applies only when the bar name matches exactly and an animation name is set.
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_DragonsBarName == "DragonsBar")
        {
            string temp = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_DragonsAnimName;
            if (temp != string.Empty)
            {
                ChangeImg.atlas = DragonsAtlas;
                Change = ViewBase.m_ControlMgr.m_ResHelper.F_GetTextureInResPack(packName, temp);
                ViewBase.m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(ChangeImg, Change);
            }
        }
    }

    private void ChangeSlotsBackMovie()
    {
        // Exactly one of the still background and the movie background stays active, chosen by the
        // mission's IsMovieBack flag.
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.IsMovieBack)
        {
            BackGroundImg.gameObject.SetActive(false);
            BackPlayMovieImg.gameObject.SetActive(true);
        }
        else
        {
            BackGroundImg.gameObject.SetActive(true);
            BackPlayMovieImg.gameObject.SetActive(false);
        }
    }
}
