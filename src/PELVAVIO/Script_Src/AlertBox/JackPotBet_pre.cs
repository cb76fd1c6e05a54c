/*
 * Jackpot bet picker for the current mission. Start shows the mission icon and one label per
 * JackpotBet entry, scaled by OpenRule. OnClick0 to OnClick3 set the player's bet to the matching
 * unscaled entry and close. Closing unregisters events, reports forgo and frees resources tagged
 * "icon".
 */
using UnityEngine;

public class JackPotBet_pre : ViewBase, AlertHandler, EventHandler
{
    public UILabel[] JackpotLab;
    public UIAtlas[] PrefabIconAtlas;
    public UISprite MissionIcon;

    public void F_ShowAlert(string Parameter)
    {
    }

    public void F_ClosedAlert()
    {
    }

    private void OnClickClose()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo);
        m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("icon");
    }

    private void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        ShowMissionIcon();
        // Labels and JackpotBet entries line up by index, so JackpotBet needs at least
        // JackpotLab.Length entries. An entry of 200 with OpenRule 10 shows 2,000.
        for (int i = 0; i < JackpotLab.Length; i++)
            JackpotLab[i].text = (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.JackpotBet[i] * m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.OpenRule).ToString("n0");
    }

    private void Update()
    {
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickClose();
        }
    }

    private void ShowMissionIcon()
    {
        // The mission name is also the sprite name. The first pass only checks whether any atlas
        // holds it; the second assigns the first atlas that does.
        string ShowName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        bool IsSearchAltas = false;
        for (int i = 0; i < PrefabIconAtlas.Length; i++)
        {
            if (PrefabIconAtlas[i].GetListOfSprites().Contains(ShowName))
            {
                IsSearchAltas = true;
            }
        }

        if (IsSearchAltas)
        {
            for (int i = 0; i < PrefabIconAtlas.Length; i++)
            {
                if (PrefabIconAtlas[i].GetListOfSprites().Contains(ShowName))
                {
                    MissionIcon.atlas = PrefabIconAtlas[i];
                    break;
                }
            }

            MissionIcon.spriteName = ShowName;
        }
        else
        {
            // Fallback that loads icon/<name>.png from the resource pack under the "icon" tag that
            // OnClickClose frees. If the file is missing, MissionIcon keeps its current sprite.
            string resStr = "icon/" + ShowName + ".png";
            if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(resStr))
            {
                Texture2D TieTex = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(resStr);
                m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIcon, resStr, TieTex, "AllPngWH", "icon");
            }
        }
    }

    private void OnClick0()
    {
        // F_SetPlayerBet receives the raw entry, not the OpenRule-scaled figure shown on the
        // label.
        m_ControlMgr.m_DBMgr.m_slotsDB.F_SetPlayerBet(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.JackpotBet[0]);
        OnClickClose();
    }

    private void OnClick1()
    {
        m_ControlMgr.m_DBMgr.m_slotsDB.F_SetPlayerBet(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.JackpotBet[1]);
        OnClickClose();
    }

    private void OnClick2()
    {
        m_ControlMgr.m_DBMgr.m_slotsDB.F_SetPlayerBet(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.JackpotBet[2]);
        OnClickClose();
    }

    private void OnClick3()
    {
        m_ControlMgr.m_DBMgr.m_slotsDB.F_SetPlayerBet(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.JackpotBet[3]);
        OnClickClose();
    }
}
