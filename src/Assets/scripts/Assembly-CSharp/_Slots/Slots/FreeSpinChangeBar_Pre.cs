/*
 * Shows the copy-column effect at most once per spin. HasFreeSpinChange reports whether the
 * current result has a copy source and targets. The first true result in a spin also sets the
 * icon, shows ChangeEff and plays the sound. Update hides the effect after m_ChangeTime seconds.
 * Each StartSpin event clears the once-flag and hides the effect. InitScr must run first, because
 * it loads the data handle, picks the sound and registers for StartSpin.
 */
using UnityEngine;

//复制列条(FreeSpinChange@FreeSpinChangeNum，spin结果@copyLines "pos_icon_to1,to2")：FreeSpinCopyPos列的图标复制到FreeSpinCopyTo各列
public class FreeSpinChangeBar_Pre : ViewBase, EventHandler
{
    public UISprite CopyIcon;
    public GameObject ChangeEff;
    public AudioClip ChangeAudioDef;

    private bool m_IfPlayChange = false;
    private float m_ChangeTime = 2.3f;
    private float m_ChangeTimeGo = 0f;
    private AudioClip m_ChangeAudio;

    public void InitScr(GameObject father)
    {
        safeUseDB();
        initSoundEff();
        RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);
        ChangeEff.SetActive(false);
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.StartSpin)
        {
            m_IfPlayChange = false;
            m_ChangeTimeGo = 0f;
            ChangeEff.SetActive(false);
        }
    }

    //本局是否有复制列，有则播放复制效果(每列停止时都会问一次，只播一次)
    public bool HasFreeSpinChange()
    {
        // A null copy source or an empty FreeSpinCopyTo list returns false without touching the
        // effect or the once-flag.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.FreeSpinCopyPos == null || m_ControlMgr.m_DBMgr.m_slotsDB.FreeSpinCopyTo.Count == 0)
        {
            return false;
        }
        if (!m_IfPlayChange)
        {
            m_IfPlayChange = true;
            m_ChangeTimeGo = 0f;
            CopyIcon.spriteName = m_ControlMgr.m_DBMgr.m_slotsDB.FreeSpinCopyIcon;
            ChangeEff.SetActive(true);
            PlayChangeSound();
        }
        return true;
    }

    void Update()
    {
        if (m_IfPlayChange && ChangeEff.activeSelf)
        {
            m_ChangeTimeGo += Time.deltaTime;
            // At 60 frames a second each frame adds about 0.017, so the effect hides about 138
            // frames after it appears, once the total passes 2.3.
            if (m_ChangeTimeGo > m_ChangeTime)
            {
                m_ChangeTimeGo = 0f;
                ChangeEff.SetActive(false);
            }
        }
    }

    private void initSoundEff()
    {
        string MY_THEME_ID = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        // A WildChanger clip in the current mission's resource pack takes precedence over the
        // inspector default.
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MY_THEME_ID, "WildChanger") != null)
        {
            m_ChangeAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MY_THEME_ID, "WildChanger");
        }
        else
        {
            m_ChangeAudio = ChangeAudioDef;
        }
    }

    private void PlayChangeSound()
    {
        // An effect setting of 0 means sound effects are off, so no clip plays.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_ChangeAudio, false);
        }
    }

    void OnDestroy()
    {
        UnregisterObjEvent(this);
    }
}
