/*
 * Adjusts a view's background and layout for near-16:10 screens at startup. Awake reads the screen
 * size from the data manager. Start runs the CheckStart adjustments only when width divided by
 * height is 1.65 or less, applies the slot background in game views regardless, and swaps the
 * alert atlas when the slot icon string contains "1". Inspector flags switch each adjustment on,
 * and each flag is cleared once used so its step runs only once within Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class BackGround_16_10 : ViewBase 
{

    public bool IfCheck525;

    public bool IfGameView;

    public bool IfChangeBackgroundSize;
    public Transform BackgroundTrans;

    public bool IfChangeBackgroundAlert;
    public UISprite BackgroundAlertSprite;
    public UIAtlas BackgroundAlert;

    public bool IfChangeOtherPos;
    public List<Transform> ChangeOtherTransList;
    public List<Vector3> ChangeOtherTransPosList;

    private float m_ScenceWidth;
    private float m_ScenceHigh;

    public bool IfChangeAlertsPic;
    public UISprite BackGroundImg;

    public bool IfChangeAlertSpriteAndPic;
    public List<UISprite> SpriteAndPicSpriteList;
    public UIAtlas SpriteAndPicAlert;
    public List<Vector3> SpriteAndPicAlertScale;

    public bool IfChangeAlertSpriteAndPic2;
    public UISprite SpriteAndPicSprite2;
    private void Awake()
    {
        safeUseDB();
        m_ScenceWidth = m_ControlMgr.m_DBMgr.V_ScreenW;
        m_ScenceHigh = m_ControlMgr.m_DBMgr.V_ScreenH;
    }

    void Start()
    {
        // For example, 1280x800 gives 1.6 and qualifies, while 1920x1080 gives about 1.78 and
        // skips.
        if ((m_ScenceWidth / m_ScenceHigh) <= 1.65f)
        {
            CheckStart();
        }

        if (IfGameView)
        {
            if (IfChangeAlertsPic)
            {
                // The flag is cleared before the call so this runs once; CheckStart may already
                // have done it and cleared the flag.
                IfChangeAlertsPic = false;
                ChangeAlertsSprite();
            }
        }
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotIcon.Contains("1"))
        {
            if (IfChangeBackgroundAlert)
            {
                ChangeBackgroundAlert();
            }
        }

    }

    void CheckStart()
    {
        if (IfChangeOtherPos)
        {
            IfChangeOtherPos = false;
            ChangeOtherPos();
        }

        if (IfChangeAlertsPic)
        {
            IfChangeAlertsPic = false;
            ChangeAlertsSprite();
        }
        if (IfChangeAlertSpriteAndPic)
        {
            IfChangeAlertSpriteAndPic = false;
            ChangeAlertSpriteAndPic();
        }
    }
    void ChangeAlertSpriteAndPic()
    {
        string missionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        Texture2D tt2 = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(missionName, "MiniGame");
        for (int i = 0; i < SpriteAndPicSpriteList.Count; i++)
        {
            // Every sprite gets the shared atlas before the first one receives the mission's
            // "MiniGame" texture, so the list must not be empty.
            SpriteAndPicSpriteList[i].atlas = SpriteAndPicAlert;
        }

        m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(SpriteAndPicSpriteList[0], tt2);
        SpriteAndPicSpriteList[0].transform.localScale = new Vector3(1280, 800, 0);
        
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name=="FairyMagic"
            || m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name == "JollyCandy2")
        {
            // The sprite and its parent get opposite vertical offsets chosen by mission name, and
            // the parent is also pushed to z 50.
            SpriteAndPicSpriteList[0].transform.localPosition = new Vector3(0, 25, 0); SpriteAndPicSpriteList[0].transform.parent.localPosition = new Vector3(0, -25, 50);   
            
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name == "ArabMagic2"
            || m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name == "GeniesWish3"
            || m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name == "HattersTrick2")
        {
            SpriteAndPicSpriteList[0].transform.localPosition = new Vector3(0, 0, 0);SpriteAndPicSpriteList[0].transform.parent.localPosition = new Vector3(0, 0, 50);
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name == "FortuneWave")
        {
            SpriteAndPicSpriteList[0].transform.localPosition = new Vector3(0, 40, 0); SpriteAndPicSpriteList[0].transform.parent.localPosition = new Vector3(0, -40, 50);
        }
        else
        {
            SpriteAndPicSpriteList[0].transform.localPosition = new Vector3(0, -25, 0); SpriteAndPicSpriteList[0].transform.parent.localPosition = new Vector3(0, 25, 50);      
        }
        for (int i = 0; i < SpriteAndPicSpriteList.Count; i++)
        {
            // Scales are matched by index, so SpriteAndPicAlertScale needs an entry for every
            // sprite; this replaces the scale set on the first sprite above.
            SpriteAndPicSpriteList[i].transform.localScale = SpriteAndPicAlertScale[i];
        }

       


    }

    void ChangeAlertsSprite()
    {
        string missionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;

        // Tries "slots3", then "slots2", then "slots" from the mission's resource pack.
        Texture2D tt2 = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(missionName, "slots3");
        if (tt2 == null)
        {

            tt2 = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(missionName, "slots2");
            if (tt2 == null)
            {

                tt2 = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(missionName, "slots");
                // Only the last fallback on a screen of 1.65 or less gets height 900; every other
                // path, including "slots" on wider screens, ends at 800.
                if ((m_ScenceWidth / m_ScenceHigh) <= 1.65f)
                {
                    m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(BackGroundImg, tt2);
                    BackgroundTrans.localScale = new Vector3(1280, 900, 0);
                    Debuger.Log("变成900宽度");
                    return;

                }
            }
        }

        m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(BackGroundImg, tt2);
        BackgroundTrans.localScale = new Vector3(1280, 800, 0);
        Debuger.Log("变成800宽度");
    }

    void ChangeBackgroundAlert()
    {
        BackgroundAlertSprite.atlas = BackgroundAlert;
    }

    void ChangeOtherPos()
    {
        for (int i = 0; i < ChangeOtherTransList.Count; i++)
        {
            // These named panels keep their positions. The others take the entry at the same index
            // in ChangeOtherTransPosList, which must be at least as long.
            if (ChangeOtherTransList[i].name == "ControlPanel"
                || ChangeOtherTransList[i].name == "TitleControlPanel"
                || ChangeOtherTransList[i].name == "RaceingPanel"
                || ChangeOtherTransList[i].name == "LvExpShowInScence"
                || ChangeOtherTransList[i].name == "GameConsole")
            {
                continue;
            }
            ChangeOtherTransList[i].localPosition = ChangeOtherTransPosList[i];
        }
    }
}
