/*
 * Plays LoadingSound once at Start when IfPlaySound is set and effects are enabled; playAction
 * switches to the scene named in ChangeScence.
 */
using UnityEngine;

public class NextScence : ViewBase {

    public float m_delayPlayTime;

    public string ChangeScence;

    public bool IfPlaySound;
    public AudioClip LoadingSound;


    void Start()
    {
        safeUseDB ();
        if (IfPlaySound) {
			PlaySound ();
		}
        
    }

    void playAction() {
        m_ControlMgr.m_DBMgr.F_ChangeScence(ChangeScence, false, true, false, false);
    }

	void PlaySound() {
		if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0) {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(LoadingSound, false);
        }
	}
}
