/*
 * Shows the alert announcing the mission named by the level data's V_LvUpOpenMission. F_ShowAlert
 * records whether that mission's resource pack already exists. Start plays a sound and sets the
 * icon from a prefab atlas or from a loose png. When play is clicked, a mission that needs a newer
 * game version raises the update alert. If the pack exists, the pack fields are set and
 * m_IsCanEnterGame is raised, after which Update saves the mission's resource time and loads
 * "Game". Otherwise, and also when the mission is unknown, the alert closes and "Scence" loads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UnLockNewMission_pre : ViewBase, AlertHandler, EventHandler
{
    public UIAtlas[] PrefabIconAtlas;
    public UISprite MissionIcon;

    public AudioClip NewLevelSoundEff;
    private AudioSource m_EffSource;

    /// <summary>
    /// Set by F_ShowAlert or LoadResPackFinsh_CallBack; OnClickToPlay reads it to choose between
    /// entering the game and returning to "Scence".
    /// </summary>
    private bool m_IsHaveResPack = false;
    /// <summary>
    /// Raised by LoadFinsh_CallBack("1") and consumed once by the next Update.
    /// </summary>
    private bool m_IsCanEnterGame = false;

    private string MissionResPackPath = String.Empty;

    private MissionDB.MissionInfo wantMission;

    /// <summary>
    /// Delay-close timer. After MoveEnd sets this flag, Update adds up frame time and closes once
    /// the total passes m_DelayCloseTime0.
    /// </summary>
    private bool m_IfDelayClose0 = false;
    private float m_DelayCloseGo0 = 0;
    private float m_DelayCloseTime0 = 3f;

    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();
        // Built from the mission name, e.g. mission "m1" gives "ms/m1.assetbundle". It is stored
        // in PackPath when play is clicked.
        MissionResPackPath = "ms/" + m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpOpenMission + ".assetbundle";
        // Either check is enough to count the pack as present.
        if (m_ControlMgr.m_ResHelper.F_IsHasMissionRes(m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpOpenMission) || m_ControlMgr.m_ResHelper.F_IsExitsResPackFile(m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpOpenMission))
        {
            UnityEngine.Debug.Log("资源包预先存在");
            m_IsHaveResPack = true;
        }
        else
        {
        }
        // Makes the alert backdrop fully transparent.
        m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0f);
    }
    private void MoveEnd()
    {
        m_IfDelayClose0 = true;
    }
    public void F_ClosedAlert()
    {
        safeUseDB();
    }

    private void LoadResPackFinsh_CallBack(string xml)
    {
        // Only the exact string "1" counts as a found pack.
        if (xml == "1")
        {
            UnityEngine.Debug.Log("资源包存在");
            m_IsHaveResPack = true;
        }
        else
        {
            UnityEngine.Debug.Log("没找到资源包：" + m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpOpenMission);
            m_IsHaveResPack = false;
        }
    }

    void OnClickClose()
    {
        if (m_EffSource != null)
        {
            m_EffSource.Stop();
        }
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
        // Releases atlas resources tagged "icon", the tag ShowMissionIcon gives to icons loaded
        // from a png file.
        m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("icon", false);
    }

    void OnClickToPlay()
    {
        wantMission = m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoByName(m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpOpenMission);
        if (wantMission != null)
        {
            // The version check comes first: a too-old game closes this alert before the update
            // alert opens.
            if (wantMission.NeedVer > m_ControlMgr.m_PhoneHelper.V_GameVer)
            {
                OnClickClose();
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.NeedUpdateVer, "1");
            }
            else if (m_IsHaveResPack == true)
            {
                m_ControlMgr.m_DBMgr.PackName = m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpOpenMission;
                m_ControlMgr.m_DBMgr.PackNameRes = m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpOpenMission;
                m_ControlMgr.m_DBMgr.PackPath = MissionResPackPath;
                // Calls the finish callback directly with success, so the actual entry happens in
                // the next Update.
                LoadFinsh_CallBack("1");
            }
            else
            {
                OnClickClose();
                // Integer division groups missions by six, so index 13 gives group 2 for both
                // values.
                int x = wantMission.Index;
                m_ControlMgr.m_DBMgr.m_MissionDB.V_GroupScoreIndex = x / 6;
                m_ControlMgr.m_DBMgr.m_MissionDB.V_NeedIndexVal = x / 6;
                m_ControlMgr.m_ResHelper.F_CleanAllLoadResPack();
                m_ControlMgr.m_DBMgr.F_ChangeScence("Scence", false, true, false, false);

            }
        }
        else
        {
            UnityEngine.Debug.LogError("没有找到对应关卡信息");
            OnClickClose();
            m_ControlMgr.m_ResHelper.F_CleanAllLoadResPack();
            m_ControlMgr.m_DBMgr.F_ChangeScence("Scence", false, true, false, false);
        }
    }

    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_EffSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(NewLevelSoundEff, false);
        }

        ShowMissionIcon();
    }

    void Update()
    {
        if (m_IfDelayClose0)
        {
            m_DelayCloseGo0 = m_DelayCloseGo0 + UnityEngine.Time.deltaTime;
            // Uses a strictly-greater test, so the close happens on the first frame after 3
            // seconds have passed.
            if (m_DelayCloseGo0 > m_DelayCloseTime0)
            {
                m_IfDelayClose0 = false;
                m_DelayCloseGo0 = 0;
                OnClickClose();
            }
        }
        if (m_IsCanEnterGame)
        {
            // Cleared before anything else so the scene change and save run only once, even though
            // Update runs every frame.
            m_IsCanEnterGame = false;
            if (wantMission != null)
            {
                List<int> DateTime = new List<int>();
                DateTime = m_ControlMgr.m_ResHelper.F_GetDateTime();
                // The current date-time list is saved against the mission id before the packs are
                // cleared and the scene changes.
                m_ControlMgr.m_DBMgr.m_SettingDB.F_SaveMissionRes(wantMission.Id, DateTime);
                m_ControlMgr.m_ResHelper.F_CleanAllLoadResPack();
                m_ControlMgr.m_DBMgr.F_ChangeScence("Game", false, false, false, false);

                // Tracks this tutorial step only when both tutorial flags are 0, then sets the
                // flag to 1 so it is not tracked again.
                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0 && m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_7 == 0)
                {
                    m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_7 = 1;

                    m_ControlMgr.m_PhoneHelper.GetEventTrack("7_BackHome", "TutorialStepNew", "TutorialNew", 1);
                }

                OnClickClose();
            }
        }
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
        }
    }

    void ShowMissionIcon()
    {
        bool isInPrefab = false;
        // The first pass only checks whether any prefab atlas has a sprite named after the
        // mission; the second pass assigns the first matching atlas.
        for (int i = 0; i < PrefabIconAtlas.Length; i++)
        {
            if (PrefabIconAtlas[i].GetListOfSprites().Contains(m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpOpenMission))
            {
                isInPrefab = true;
            }
        }
        if (isInPrefab)
        {
            for (int i = 0; i < PrefabIconAtlas.Length; i++)
            {
                if (PrefabIconAtlas[i].GetListOfSprites().Contains(m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpOpenMission))
                {
                    MissionIcon.atlas = PrefabIconAtlas[i];
                    break;
                }
            }
            MissionIcon.spriteName = m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpOpenMission;
        }
        else
        {
            // Fallback loads "icon/<mission>.png" from the resource files and builds an atlas
            // tagged "icon". If the file is missing, MissionIcon keeps whatever sprite it already
            // had.
            string filePath = "icon/" + m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpOpenMission + ".png";
            if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(filePath))
            {
                UnityEngine.Texture2D texture = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(filePath);
                m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIcon, filePath, texture, "AllPngWH", "icon");
            }
        }
        // The scale is fixed at 124 by 124, whichever source supplied the icon.
        MissionIcon.transform.localScale = new UnityEngine.Vector3(124f, 124f, 1f);
    }

    private void LoadFinsh_CallBack(string xml)
    {
        if (xml == "1")
        {
            m_IsCanEnterGame = true;
        }
        else
        {
            OnClickClose();
            m_ControlMgr.m_ResHelper.F_CleanAllLoadResPack();
            m_ControlMgr.m_DBMgr.F_ChangeScence("Scence", false, true, false, false);
        }
    }
}
