/*
 * Two-stage respin announcement popup that closes itself after a delay. Start fills the first
 * stage with the respin count, the current mission's icon and an optional sound, then arms a
 * 2.5-second timer. F_ShowAlert with "1" switches to the second stage with a mission-specific
 * background or icon and a progress line, and arms a 3-second timer. Update counts each timer up
 * and calls OnClickStart, which Esc and the alert manager also reach; it stops the sound, reports
 * OK and frees the "icon" resources.
 */
using UnityEngine;

public class ReSpinStart_pre : ViewBase, AlertHandler,EventHandler {

    public GameObject FirstObj;
    public GameObject SecondObj;

    public UILabel FreeSpinNumTitle;
    public UILabel FreeSpinNum;
    /// <summary>
    /// Prebuilt atlases, searched in array order for a sprite named after the current mission.
    /// </summary>
    public UIAtlas[] PrefabIconAtlas;
    public UISprite MissionIcon;

    public UILabel FreeSpinNumTitle2;
    public UILabel FreeSpinNum2;
    public UISprite MissionIcon2;

    public AudioClip SoundEff;
    private AudioSource m_EffSource;

    public UISprite BGUp;

    /// <summary>
    /// Each flag arms one auto-close timer: m_TimeGo against m_Time for the first stage, and
    /// m_TimeGo2 against m_Time2 for the second.
    /// </summary>
    private bool m_Ifdelay;
    private float m_TimeGo;
    private float m_Time = 2.5f;

    private bool m_Ifdelay2;
    private float m_TimeGo2;
    private float m_Time2 = 3f;


    // Use this for initialization
    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);

        // The first stage is only built when F_ShowAlert("1") has not already armed the
        // second-stage timer before Start runs.
        if (!m_Ifdelay2)
        {
            // V_RespinAll - 1 is shown, so a total of 4 reads as 3.
            FreeSpinNum.text = (m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinAll - 1).ToString();

            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
            {
                m_EffSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(SoundEff, false);
            }

            bool If_HaveAtlas = false;
            // The first pass only checks whether any atlas has the sprite; the second pass takes
            // the first matching atlas.
            for (int i = 0; i < PrefabIconAtlas.Length; i++)
            {
                if (PrefabIconAtlas[i].GetListOfSprites().Contains(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name))
                {
                    If_HaveAtlas = true;
                }
            }

            if (If_HaveAtlas)
            {
                for (int i = 0; i < PrefabIconAtlas.Length; i++)
                {
                    if (PrefabIconAtlas[i].GetListOfSprites().Contains(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name))
                    {
                        MissionIcon.atlas = PrefabIconAtlas[i];
                        break;
                    }
                }
                MissionIcon.spriteName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
            }
            else
            {
                // Without a prebuilt sprite, the icon is loaded from the cached file
                // "icon/<mission name>.png". If that file is absent, the icon is left unchanged.
                string iconAdd = "icon/" + m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name + ".png";
                if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(iconAdd))
                {
                    Texture2D m_tex = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(iconAdd);
                    m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIcon, iconAdd, m_tex, "AllPngWH", "icon");
                }
            }
            MissionIcon.transform.localScale = new Vector3(250f, 250f, 1);
            m_Ifdelay = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (m_Ifdelay)
        {
            m_TimeGo += Time.deltaTime;

            // The flag is cleared before closing, so this timer calls OnClickStart only once.
            if (m_TimeGo > m_Time)
            {
                m_Ifdelay = false;
                m_TimeGo = 0;
                OnClickStart();
            }
        }

        if (m_Ifdelay2)
        {
            m_TimeGo2 += Time.deltaTime;

            if (m_TimeGo2 > m_Time2)
            {
                m_Ifdelay2 = false;
                m_TimeGo2 = 0;
                OnClickStart();
            }
        }
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickStart();
        }        
    }

    /// <summary>
    /// Closes with OK. The sound is stopped only if one was started, which needs V_Effect to be
    /// non-zero.
    /// </summary>
    private void OnClickStart()
    {
        if (m_EffSource != null)
        {
            m_EffSource.Stop();
        }
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.OK, string.Empty, string.Empty);
        m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("icon", false);
    }

    public void F_ShowAlert(string Parameter)
    {
        // Only the parameter "1" has an effect; any other value leaves the popup as Start built
        // it.
        if (Parameter == "1")
        {
            string BGStr = string.Empty;
            // A non-empty V_RespinLab selects ReSpinBG2. With V_RespinAll 4 and V_RespinNum 3
            // (equal to 4 - 1), the 10300 title is filled with 3 and shown. Any other V_RespinNum
            // moves FreeSpinNum2 to its parent's origin instead.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinLab != string.Empty)
            {
                BGStr = "ReSpinBG2";
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum != m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinAll - 1)
                {
                    FreeSpinNum2.transform.localPosition = Vector3.zero;
                }
                else
                {

                    FreeSpinNumTitle2.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10300), (m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinAll - 1).ToString());

                    FreeSpinNumTitle2.enabled = true;
                } 
            }
            else
            {
                BGStr = "ReSpinBG";
            }

            //图标
            string spritename = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;

            // The background texture is looked up in the resource pack by mission name and
            // background key. When found, it replaces BGUp at native pixel size; otherwise the
            // title label and mission icon are shown instead.
            Texture2D m_tex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(spritename, BGStr);

            if (m_tex != null)
            {
                m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(BGUp, BGStr, m_tex, "AllPngWH", "icon");
                BGUp.MakePixelPerfect(); 

            }
            else
            {
                FreeSpinNumTitle.enabled = true;
                bool If_HaveAtlas = false;
                for (int i = 0; i < PrefabIconAtlas.Length; i++)
                {
                    if (PrefabIconAtlas[i].GetListOfSprites().Contains(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name))
                    {
                        If_HaveAtlas = true;
                    }
                }

                if (If_HaveAtlas)
                {
                    for (int i = 0; i < PrefabIconAtlas.Length; i++)
                    {
                        if (PrefabIconAtlas[i].GetListOfSprites().Contains(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name))
                        {
                            MissionIcon2.atlas = PrefabIconAtlas[i];
                            break;
                        }
                    }
                    MissionIcon2.spriteName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
                }
                else
                {
                    string iconAdd = "icon/" + m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name + ".png";
                    if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(iconAdd))
                    {
                        Texture2D m_tex2 = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(iconAdd);
                        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIcon2, iconAdd, m_tex2, "AllPngWH", "icon");
                    }
                }
                MissionIcon.transform.localScale = new Vector3(250f, 250f, 1);
            }

			
            FirstObj.SetActive(false);
            SecondObj.SetActive(true);
            // Progress line from string 10283: with V_RespinAll 4 and V_RespinNum 2, the arguments
            // are 2 and 3.
            FreeSpinNum2.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10283), (m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinAll - m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum).ToString(), (m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinAll - 1).ToString());

            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
            {
                m_EffSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(SoundEff, false);
            }

            m_Ifdelay2 = true;
        }
    }

    public void F_ClosedAlert()
    {
        safeUseDB();
        OnClickStart();
    }
}
