/*
 * Runs a pick-one-of-three jackpot minigame and counts up the won amount. Start skins the header
 * and three boxes from the mission pack under the "JackPot" tag, then reads the won tier and
 * amount from slotsDB. Clicking a box locks all three, dims the others and labels the picked one
 * with the won tier. Repeated LabEnd calls reveal the other labels and then start the second page,
 * where Update counts the bonus up over 8 seconds. OnClickClose pays once, and 3 seconds later
 * Update releases the alert, frees the "JackPot" resources and sends OneJackPot "1".
 */
using UnityEngine;
public class OneJackPotBonus_pre : ViewBase,AlertHandler,EventHandler 
{


    public UILabel MainLab;
    public GameObject MainEff;
    public GameObject FristObj;
    public GameObject SecondObj;
    public GameObject YanHuaObj;
    public UISprite BGUp;

    public BoxCollider[] ClickBox;
    public TweenScale[] ClickScale;
    public UISprite[] ClickSprite;
    public UILabel[] ClickLab;
    public GameObject[] ClickEff;

    /// <summary>
    /// m_OnClickType is the won tier read from slotsDB (1 shows MINOR, 2 MAJOR, anything else
    /// GRAND); m_OnClickType2 is the box the player picked, 1 to 3.
    /// </summary>
    int m_OnClickType = 0;
    int m_OnClickType2 = 0;
    /// <summary>
    /// m_OnClickBonus is the final payout; m_HalfWinBouns is the running value shown during the
    /// count-up.
    /// </summary>
    long m_OnClickBonus = 0;
    long m_HalfWinBouns = 0;

    /// <summary>
    /// Counts LabEnd calls; the third call moves on to StartSecond.
    /// </summary>
    int m_AlphaEnd = 0;

    public GameObject WinCollectGo;

    public UILabel WinBouns_Lab;

    public GameObject[] WinAni_RewardObj;
    

    /// <summary>
    /// While set, Update advances the count-up and m_WaitGo tracks its elapsed seconds.
    /// </summary>
    bool m_WaitTime_f = false;
    double m_WaitGo = 0f;

    /// <summary>
    /// Set by OnClickClose; Update releases the alert once m_DelayGo passes 3 seconds.
    /// </summary>
    bool m_IfDelay = false;
    float m_DelayTime = 3f;
    float m_DelayGo = 0f;

    /// <summary>
    /// NumSpeed is the count-up length in seconds; ChangNumSpeed is coins per second, set in
    /// StartSecond.
    /// </summary>
    double NumSpeed = 8;
    double ChangNumSpeed = 0;

    public AudioClip[] WinSoundEff;
    public AudioClip SoundEff;
    AudioClip m_Audio;
    AudioSource m_Source;
    // Use this for initialization
    void Start()
    {
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        string ResName = "OneJackPotSelect";
        string MissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;        
        Texture2D t1 = (Texture2D)m_ControlMgr.m_ResHelper.F_GetTextureInResPack(MissionName, ResName);
        // Textures are loaded under the "JackPot" tag so the delayed close in Update can free them
        // together.
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(BGUp, ResName, t1, "AllPngWH", "JackPot");
        BGUp.MakePixelPerfect();

        ResName = "OneJackPotBox1";
        t1 = (Texture2D)m_ControlMgr.m_ResHelper.F_GetTextureInResPack(MissionName, ResName);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(ClickSprite[0], ResName, t1, "AllPngWH", "JackPot");
        ClickSprite[0].MakePixelPerfect();

        ResName = "OneJackPotBox2";
        t1 = (Texture2D)m_ControlMgr.m_ResHelper.F_GetTextureInResPack(MissionName, ResName);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(ClickSprite[1], ResName, t1, "AllPngWH", "JackPot");
        ClickSprite[1].MakePixelPerfect();

        ResName = "OneJackPotBox3";
        t1 = (Texture2D)m_ControlMgr.m_ResHelper.F_GetTextureInResPack(MissionName, ResName);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(ClickSprite[2], ResName, t1, "AllPngWH", "JackPot");
        ClickSprite[2].MakePixelPerfect();

        m_OnClickType = m_ControlMgr.m_DBMgr.m_slotsDB.V_OneJackPotBonusType;
        m_OnClickBonus = m_ControlMgr.m_DBMgr.m_slotsDB.V_OneJackPotBonusValue;
        initSoundEff();
        PlayDiamondStartEff();
        // Type 1 uses a different title string and moves the main effect down to y -230.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_OneJackPotType == 1)
        {
            MainLab.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10293));
            MainEff.transform.localPosition = new Vector3(0, -230, 8.5f);
        }
        else
        {
            MainLab.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10274));
        }
    }

    void Update()
    {
        // Worked example: a bonus of 80000 gives 10000 coins per second, so a 1/60 s frame adds
        // about 166 after truncation to long.
        if (m_WaitTime_f)
        {
            m_WaitGo += Time.deltaTime;
            double step = Time.deltaTime * ChangNumSpeed;
            // A step between 0 and 1 is raised to 1 so a small per-frame amount still moves the
            // counter.
            if (step < 1 && step > 0)
                step = 1;
            m_HalfWinBouns += (long)step;
            // After more than 8 seconds the counter snaps to the exact bonus and the collect
            // button appears.
            if (m_WaitGo > NumSpeed)
            {
                m_WaitTime_f = false;

                WinCollectGo.SetActive(true);
                m_HalfWinBouns = m_OnClickBonus;
            }
            WinBouns_Lab.text = ((int)m_HalfWinBouns).ToString("n0");

        }
        if (m_IfDelay)
        {
            // The close delay runs only after OnClickClose, giving the final number time to show.
            m_DelayGo += Time.deltaTime;
            if (m_DelayGo > m_DelayTime)
            {
                m_IfDelay = false;
                UnregisterObjEvent(this);
                m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
                m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("JackPot", false);
                StopDiamondStartEff();

                // Sent after the alert is released and the JackPot resources are freed.
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OneJackPot, "1", null);
            }
        }

    }

    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();
    }
    public void F_ClosedAlert()
    {

    }
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickClose();
        }
    }

    /// <summary>
    /// Labels are placed so the picked box always shows the won tier; for example tier 2 picked at
    /// box 0 shows MAJOR there, with MINOR on box 1 and GRAND on box 2. Only the picked label is
    /// shown now; LabEnd reveals the others.
    /// </summary>
    void OnClick0()
    {
        m_OnClickType2 = 1;
        NotTouch();
        // Dims the unpicked boxes to half brightness while keeping full alpha.
        ClickSprite[1].color = new Color(0.5f, 0.5f, 0.5f, 1);
        ClickSprite[2].color = new Color(0.5f, 0.5f, 0.5f, 1);
        if (m_OnClickType == 1)
        {
            ClickLab[0].text = "MINOR";
            ClickLab[1].text = "MAJOR";
            ClickLab[2].text = "GRAND";
        }
        else if (m_OnClickType == 2)
        {
            ClickLab[1].text = "MINOR";
            ClickLab[0].text = "MAJOR";
            ClickLab[2].text = "GRAND";
        }
        else
        {
            ClickLab[1].text = "MINOR";
            ClickLab[2].text = "MAJOR";
            ClickLab[0].text = "GRAND";
        }
        ClickLab[0].gameObject.SetActive(true);
    }
    void OnClick1()
    {
        m_OnClickType2 = 2;
        NotTouch();
        ClickSprite[0].color = new Color(0.5f, 0.5f, 0.5f, 1);
        ClickSprite[2].color = new Color(0.5f, 0.5f, 0.5f, 1);
        if (m_OnClickType == 1)
        {
            ClickLab[1].text = "MINOR";
            ClickLab[0].text = "MAJOR";
            ClickLab[2].text = "GRAND";
        }
        else if (m_OnClickType == 2)
        {
            ClickLab[0].text = "MINOR";
            ClickLab[1].text = "MAJOR";
            ClickLab[2].text = "GRAND";
        }
        else
        {
            ClickLab[0].text = "MINOR";
            ClickLab[2].text = "MAJOR";
            ClickLab[1].text = "GRAND";
        }
        ClickLab[1].gameObject.SetActive(true);
    }
    void OnClick2()
    {
        m_OnClickType2 = 3;
        NotTouch();
        ClickSprite[0].color = new Color(0.5f, 0.5f, 0.5f, 1);
        ClickSprite[1].color = new Color(0.5f, 0.5f, 0.5f, 1);
        if (m_OnClickType == 1)
        {
            ClickLab[2].text = "MINOR";
            ClickLab[0].text = "MAJOR";
            ClickLab[1].text = "GRAND";
        }
        else if (m_OnClickType == 2)
        {
            ClickLab[0].text = "MINOR";
            ClickLab[2].text = "MAJOR";
            ClickLab[1].text = "GRAND";
        }
        else
        {
            ClickLab[0].text = "MINOR";
            ClickLab[1].text = "MAJOR";
            ClickLab[2].text = "GRAND";
        }
        ClickLab[2].gameObject.SetActive(true);
    }

    /// <summary>
    /// Disables all three colliders so only the first pick counts. It also stops the scale tweens
    /// and resets scale to 1 so no box freezes mid-pulse.
    /// </summary>
    void NotTouch()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(SoundEff, false);

        }
        
        ClickBox[0].enabled = false;
        ClickBox[1].enabled = false;
        ClickBox[2].enabled = false;
        ClickScale[0].enabled = false;
        ClickScale[1].enabled = false;
        ClickScale[2].enabled = false;
        ClickEff[0].SetActive(false);
        ClickEff[1].SetActive(false);
        ClickEff[2].SetActive(false);
        ClickBox[0].transform.localScale = Vector3.one;
        ClickBox[1].transform.localScale = Vector3.one;
        ClickBox[2].transform.localScale = Vector3.one;
    }
    void LabEnd()
    {
        // The first call plays the sound and reveals the two labels the player did not pick; later
        // calls only count, and the count reaching 3 starts the second page.
        if (m_AlphaEnd == 0)
        {
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
            {
                m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(SoundEff, false);

            }
            if (m_OnClickType2 == 1)
            {
                ClickLab[1].gameObject.SetActive(true);
                ClickLab[2].gameObject.SetActive(true);
            }
            else if (m_OnClickType2 == 2)
            {
                ClickLab[0].gameObject.SetActive(true);
                ClickLab[2].gameObject.SetActive(true);
            }
            else
            {
                ClickLab[0].gameObject.SetActive(true);
                ClickLab[1].gameObject.SetActive(true);
            }
            m_AlphaEnd++;
        }
        else
        {
            m_AlphaEnd++;
            if (m_AlphaEnd >= 3)
            {
                StartSecond();
            }
        }
    }

    void StartSecond()
    {
        // Hides the pick page and shows the reward art for tiers 1 to 3; any other tier shows
        // none.
        FristObj.SetActive(false);
        switch (m_OnClickType)
        {
            case 1:
                WinAni_RewardObj[0].SetActive(true);
                break;
            case 2:
                WinAni_RewardObj[1].SetActive(true);
                break;
            case 3:
                WinAni_RewardObj[2].SetActive(true);
                break;
            default:
                break;
        }
        m_WaitTime_f = true;

        WinBouns_Lab.text = "0";
        m_HalfWinBouns = 0;
        // long divided by double gives a double rate, e.g. 80000 / 8 = 10000 per second.
        ChangNumSpeed = (double)(m_OnClickBonus / NumSpeed);

        YanHuaObj.SetActive(true);
        SecondObj.SetActive(true);

        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            // Each tier case currently plays the same first win clip.
            switch (m_OnClickType)
            {
                case 1:
                    m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(WinSoundEff[0], false);
                    break;
                case 2:
                    m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(WinSoundEff[0], false);
                    break;
                case 3:
                    m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(WinSoundEff[0], false);
                    break;
                default:
                    break;
            }

        }
    }

    void OnClickClose()
    {
        // Re-entry is blocked once the delay has started, so Escape and the collect button
        // together cannot pay twice.
        if (m_IfDelay)
            return;
        m_IfDelay = true;
        WinCollectGo.GetComponent<BoxCollider>().enabled = false;
        // A zero or negative bonus sends no coin event, but the close still proceeds.
        if (m_OnClickBonus > 0)
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, m_OnClickBonus.ToString(), "false");
        }
        // Closing mid count-up stops it and shows the exact final amount at once.
        if (m_WaitTime_f)
        {
            m_WaitTime_f = false;
            WinBouns_Lab.text = m_OnClickBonus.ToString("n0");
        }
        m_ControlMgr.m_DBMgr.m_slotsDB.allJackPotPlaying = false;
    }
    void initSoundEff()
    {
        string MissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;       
        // The clip is fetched twice; m_Audio stays null when the mission pack lacks
        // "JackPotSelect".
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName, "JackPotSelect") != null)
        {
            m_Audio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName, "JackPotSelect");

        }
        else
        {
            m_Audio = null;
        }
    }
    void PlayDiamondStartEff()
    {
        // With effects off (V_Effect 0) no clip plays and m_Source is not assigned.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Audio, false);

        }

    }
    void StopDiamondStartEff()
    {
        // Gated on the same setting as the play call, so a source is only stopped when one was
        // started.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            if (m_Source.isPlaying)
                m_Source.Stop();

        }

    }
}
