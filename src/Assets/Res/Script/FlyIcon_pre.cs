/*
 * Runs an egg icon in a pick bonus that drifts down each frame and is destroyed once its local y
 * reaches -400. ClickIcon asks the AlightBonus object for the pick result. For a positive amount,
 * a multiplier (-1) or extra picks (-2), it stops the drift, shows the reward text and effect, and
 * starts tween TP toward a fixed target. TPend sends CheckAlightIconBoom and removes the icon. An
 * AllAlightIconBoom event hides the icon and destroys it after 0.5 s.
 */
using UnityEngine;

public class FlyIcon_pre : ViewBase,EventHandler
{
    public UILabel lable;
    public GameObject Eff;
    public GameObject sprite;
    public GameObject button;
    public TweenPosition TP;
    private bool Stop;
    private int index;
    private AudioClip m_MoneyAudio;
    private AudioClip m_MutilAudio;
    private AudioClip m_PicksAudio;
    private AudioSource m_Source;

    /// <summary>
    /// Negative speed along Vector3.up moves the icon down 0.7 units per second; Translate uses the
    /// icon's own axes.
    /// </summary>
    private float MoveSpeed = -0.7f;
    void Start()
    {
        RegisterEventHandle(EM_GAMEEVENT.AllAlightIconBoom, this);
        UISprite tmpUISprite = sprite.GetComponent<UISprite>();
        string resName = "egg";
        string MissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;

        Texture2D tmpTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(MissionName, resName);

        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(tmpUISprite, resName, tmpTexture, "AllPngWH", string.Empty);
        tmpUISprite.MakePixelPerfect();
    }
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EM_GAMEEVENT.AllAlightIconBoom == EventId)
        {
            button.SetActive(false);
            sprite.SetActive(false);
            Eff.SetActive(true);
            Destroy(gameObject, 0.5f);
        }
    }
    void Update()
    {
        // Stop is set on a successful click so the drift stops fighting TP and the -400 removal no
        // longer applies.
        if (!Stop)
        {
            transform.Translate(Vector3.up * MoveSpeed * Time.deltaTime);
            if (transform.localPosition.y <= -400)
            {
                Destroy(gameObject);
            }
        }
    }

    void ClickIcon()
    {
        // Needs a scene object named AlightBonus with AlightBonus_pre attached.
        AlightBonus_pre BonusScr = GameObject.Find("AlightBonus").GetComponent<AlightBonus_pre>();
        index = BonusScr.F_GetGameSelNum();
        string mutil = BonusScr.AddMutil;
        string picks = BonusScr.AddPicks;
        // The result code picks the reward: positive values are amounts, shown with thousands
        // separators by "n0" (e.g. 12500 as +12,500 in an English culture); -1 and -2 use the
        // bonus's multiplier and pick strings.
        if (index > 0)
        {
            Stop = true;
            lable.text = "+" + index.ToString("n0");
            button.SetActive(false);
            sprite.SetActive(false);
            Eff.SetActive(true);
            TP.from = transform.localPosition;
            // Each reward kind flies to its own point on y -265: amounts to x 0, multipliers to x
            // 238, picks to x -235.
            TP.to = new Vector3(0, -265f, -20);
            TP.enabled = true;
        }
        else if (index == -1)
        {
            Stop = true;
            lable.text = "Win x" + mutil;
            button.SetActive(false);
            sprite.SetActive(false);
            Eff.SetActive(true);
            TP.from = transform.localPosition;
            TP.to = new Vector3(238f, -265f, -20);
            TP.enabled = true;
        }
        else if (index == -2)
        {
            Stop = true;
            lable.text = "+" + picks + " Picks";
            button.SetActive(false);
            sprite.SetActive(false);
            Eff.SetActive(true);
            TP.from = transform.localPosition;
            TP.to = new Vector3(-235f, -265f, -20);
            TP.enabled = true;
        }
        else
        {
            Debuger.LogError("不能点了");
        }
        // Any code other than -1 and -2, including 0 and values that reach the error branch, plays
        // the money sound.
        switch (index)
        {
            case -1:
                PlayMutilAudioSound();
                break;
            case -2:
                PlayPicksAudioSound();
                break;
            default:
                PlayMoneyAudioSound();
                break;
        }
    }
    void TPend()
    {
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckAlightIconBoom, null, null);
        Destroy(gameObject, 0.1f);
    }
    //播放飞钱币音效
    public void PlayMoneyAudioSound()
    {
        string MissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        // Falls back to the last cached clip when the pack lacks one; playback happens only while
        // V_Effect is nonzero.
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName, "AlightMoney") != null)
        {
            m_MoneyAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName, "AlightMoney");
        }
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_MoneyAudio, false);
        }
    }
    public void PlayMutilAudioSound()
    {
        string MissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName, "AlightMutil") != null)
        {
            m_MutilAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName, "AlightMutil");
        }
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_MutilAudio, false);
        }
    }
    public void PlayPicksAudioSound()
    {
        string MissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName, "AlightPicks") != null)
        {
            m_PicksAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName, "AlightPicks");
        }
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_PicksAudio, false);
        }
    }
    void OnDestroy()
    {
        // Unregisters so AllAlightIconBoom no longer reaches a destroyed icon.
        UnregisterObjEvent(this);
    }
}
