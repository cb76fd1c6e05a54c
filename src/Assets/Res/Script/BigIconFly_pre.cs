/*
 * Plays the big-icon fly animation of a slot round in response to game events. InitScr registers
 * the events, builds the hidden fly effect chosen by V_BigIconFlyEffNum and sets its delay. A
 * hasBigIconFly event runs HasFly, which creates a container, shows the effect and, after that
 * delay, calls InitFlyObj. InitFlyObj parses BigIconFlyPos, and for each position CreatFlyObj
 * spawns one tweened icon into the container and BigIconList. SpinEnd fades the tracked icons,
 * BigIconFlyEnd hides the effect, and StartSpin destroys the container.
 */
using UnityEngine;
using System.Collections.Generic;

public class BigIconFly_pre : ViewBase,EventHandler
{
    public GameObject[] BigIconXArr;
    public GameObject BigIconFather;
    public GameObject[] FlyEff;
    private GameObject FlyObj;
    private int iconType;
    private int iconPosNum;
    private float x;
    private float y;
    private string resName;
    private List<GameObject> BigIconList = new List<GameObject>();
    private GameObject IconFather;
    private AudioClip m_AlightFlyAudio;
    private AudioClip m_AlightFlyEndAudio;
    private AudioClip m_AlightEffAudio;
    private AudioClip m_AlightChangeEffAudio;
    private AudioSource m_Source;
    private string MissionName;

    /// <summary>
    /// Delay in seconds between showing the fly effect and spawning icons; InitScr overwrites this
    /// default.
    /// </summary>
    private float canFlyTime = 0.2f;
    /// <summary>
    /// Depth of the next icon; CreatFlyObj lowers it by 0.1 per icon (-5.1, -5.2, ...) and nothing
    /// resets it between rounds.
    /// </summary>
    private float z = -5f;
    public void InitScr(GameObject father)
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.CanSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.SpinEnd, this);
        RegisterEventHandle(EM_GAMEEVENT.hasBigIconFly, this);
        RegisterEventHandle(EM_GAMEEVENT.BigIconFlyEnd, this);
        MissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        // The effect number is a string used both as an index into FlyEff here and as the switch
        // key below, so it must parse as an int within the array's bounds.
        FlyObj = Instantiate(FlyEff[int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_BigIconFlyEffNum)]) as GameObject;
        FlyObj.transform.SetParent(transform);

        FlyObj.transform.localPosition = new Vector3(0, 0, -200);
        FlyObj.transform.localScale = new Vector3(1, 1, 1);
        FlyObj.SetActive(false);
        // Effect "1" waits 3.5 s before icons spawn; "0" and any other value wait 2 s.
        switch (m_ControlMgr.m_DBMgr.m_slotsDB.V_BigIconFlyEffNum)
        {
            case "0":
                canFlyTime = 2;
                break;
            case "1":
                canFlyTime = 3.5f;
                break;
            default:
                canFlyTime = 2;
                break;
        }
        InitBG();
    }

    void InitBG()
    {

    }
    public void InitFlyObj()
    {
        // Each entry holds '|'-separated items of the form size-position; for example
        // "2*2-7,8|1*3-3" spawns a 2*2 icon (type 2) aimed at index 7 and a 1*3 icon (type 1)
        // aimed at index 3.
        foreach (string Pos in m_ControlMgr.m_DBMgr.m_slotsDB.BigIconFlyPos)
        {
            string[] PosArr = Pos.Split('|');
            for (int i = 0; i < PosArr.Length; i++)
            {
                string[] IconPos = PosArr[i].Split('-');
                // A size not listed here leaves iconType at its previous value.
                switch (IconPos[0])
                {
                    case "1*1":
                        iconType = 0;
                        break;
                    case "1*3":
                        iconType = 1;
                        break;
                    case "2*2":
                        iconType = 2;
                        break;
                    case "3*3":
                        iconType = 3;
                        break;
                }
                // Only the number before the first comma is used as the target icon index.
                iconPosNum = int.Parse(IconPos[1].Split(',')[0]);
                CreatFlyObj();
            }
        }
        // These times count from icon spawning, which HasFly already delayed by canFlyTime.
        Invoke("PlayAlightFlyAudioSound", 0.5f);
        Invoke("PlayAlightFlyEndSound", 2);
    }
    void CreatFlyObj()
    {
        // Integer Random.Range gives a start x from -1000 to 999; every icon starts at y 850 and
        // tweens to the position F_GetPosByIconIndex returns for iconPosNum.
        x = Random.Range(-1000, 1000);
        y = 850;
        z = z - 0.1f;

        GameObject tmpIcon = (GameObject)Instantiate(BigIconXArr[iconType]);
        tmpIcon.name = "BigIconX";
        // IconFather is created in HasFly, so this must run only after HasFly.
        tmpIcon.transform.parent = IconFather.transform;
        tmpIcon.transform.localScale = new Vector3(1,1,1);
        tmpIcon.transform.localPosition = new Vector3(x, y, z);

        tmpIcon.GetComponent<TweenPosition>().from = tmpIcon.transform.localPosition;
        tmpIcon.GetComponent<TweenPosition>().to = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(iconPosNum);

        // Only the 1*3 type uses the "1x3" texture; all other types share "3x3" and are sized by
        // the scale switch below.
        if (iconType == 1)
        {
           resName = "1x3";
        }
        else
        {
            resName = "3x3";
        }
        UISprite tmpSprite = tmpIcon.GetComponentInChildren<UISprite>();
        Texture2D tmpTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(MissionName, resName);

        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(tmpSprite, resName, tmpTexture, "AllPngWH", string.Empty);
        switch (iconType)
        {
            case 0:
                tmpSprite.gameObject.transform.localScale = new Vector3(183.5f, 183.5f, 1);
                break;
            case 1:
                tmpSprite.gameObject.transform.localScale = new Vector3(278, 550, 1);
                break;
            case 2:
                tmpSprite.gameObject.transform.localScale = new Vector3(365, 365, 1);
                break;
            case 3:
                tmpSprite.gameObject.transform.localScale = new Vector3(550, 550, 1);
                break;
        }
        
        tmpIcon.GetComponent<TweenPosition>().Play(true);
        BigIconList.Add(tmpIcon);
    }
    public void HasFly()
    {
        // A fresh container per fly lets StartSpin remove all icons with a single Destroy.
        IconFather = (GameObject)Instantiate(BigIconFather);
        IconFather.name = "BigIconFather";
        IconFather.transform.parent = transform;
        IconFather.transform.localScale = new Vector3(1,1,1);
        IconFather.transform.localPosition = new Vector3(1,1,1);

        // Sets StopSpinTime to the effect delay plus 2.5 s, e.g. 2.5 + 3.5 = 6 with effect "1";
        // FlyEnd resets it to 0.
        m_ControlMgr.m_DBMgr.m_slotsDB.StopSpinTime = 2.5f + canFlyTime;
        FlyObj.SetActive(true);
        PlayAlightEffAudioSound();
        Invoke("InitFlyObj", canFlyTime);
    }
    public void FlyEnd()
    {
        m_ControlMgr.m_DBMgr.m_slotsDB.StopSpinTime = 0f;
        FlyObj.SetActive(false);
    }
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EM_GAMEEVENT.StartSpin == EventId)
        {
            // Destroying the container removes its child icons, so the list is cleared to drop the
            // destroyed references.
            if (IconFather != null)
            {
                Destroy(IconFather);
                IconFather = null;
                BigIconList.Clear();
            }
        }
        if (EM_GAMEEVENT.SpinEnd == EventId)
        {
            // The change sound is started inside the loop, so it plays once per tracked icon.
            foreach (GameObject BigIcon in BigIconList)
            {
                BigIcon.GetComponentInChildren<TweenAlpha>().Play(true);
                PlayAlightChangeEffAudioSound();
            }
        }
        if (EM_GAMEEVENT.hasBigIconFly == EventId)
        {
            HasFly();
        }
        if (EM_GAMEEVENT.BigIconFlyEnd == EventId)
        {
            FlyEnd();
        }
    }
    //播放飞图标音效
    public void PlayAlightEffAudioSound()
    {
        // When the pack has no clip, the previously cached clip is played instead; the four sound
        // methods share this pattern.
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName, "AlightEffSource") != null)
        {
            m_AlightEffAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName, "AlightEffSource");
        }
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AlightEffAudio, false);
        }
    }
    public void PlayAlightFlyAudioSound()
    {
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName, "AlightFly") != null)
        {
            m_AlightFlyAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName, "AlightFly");
        }
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AlightFlyAudio, false);
        }
    }
    public void PlayAlightFlyEndSound()
    {
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName, "AlightFlyEnd") != null)
        {
            m_AlightFlyEndAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName, "AlightFlyEnd");
        }
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AlightFlyEndAudio, false);
        }
    }
    public void PlayAlightChangeEffAudioSound()
    {
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName, "AlightChangeEffSource") != null)
        {
            m_AlightChangeEffAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName, "AlightChangeEffSource");
        }
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AlightChangeEffAudio, false);
        }
    }
    void OnDestroy()
    {
        // BigIconFlyPos is shared state; clearing it here keeps its positions from outliving this
        // view.
        m_ControlMgr.m_DBMgr.m_slotsDB.BigIconFlyPos.Clear();
        UnregisterObjEvent(this);
    }
}
