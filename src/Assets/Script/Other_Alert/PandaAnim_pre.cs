/*
 * Plays a staged reveal of the special winning icons. Start parses an underscore-separated list of
 * icon indices from the slots data, gives each PandaIcon its sprite and each PandaTween its start
 * position. Update then activates tweens 0 to 4 one at a time as elapsed time passes each
 * configured delay, and reports OK once the sixth delay passes. Each reveal replays the collect
 * sound when effects are enabled. F_ShowAlert with "1" selects the race layout; Start reads that
 * flag, so it must arrive before Start runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class PandaAnim_pre : ViewBase, AlertHandler
{
    public TweenPosition[] PandaTween;
    public UISprite[] PandaIcon;
    private float m_DelayEffTimeGo=0f;
    public float m_DelayEffTime1;
    public float m_DelayEffTime2;
    public float m_DelayEffTime3;
    public float m_DelayEffTime4;
    public float m_DelayEffTime5;
    public float m_DelayEffTime6;
    private bool m_IfRace;
    public AudioClip m_Collect;
    private AudioSource m_CollecuSource;
    private List<int> m_PandaList=new List<int>();
    private bool m_IfDelayEff1=true;
    private bool m_IfDelayEff2=true;
    private bool m_IfDelayEff3=true;
    private bool m_IfDelayEff4=true;
    private bool m_IfDelayEff5=true;
    private bool m_IfDelayEff6=true;

    void Start()
    {
        safeUseDB();
        m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0.2f);
        // For example "3_7_11" gives indices 3, 7 and 11; a piece that is not a number makes
        // int.Parse throw, and PandaIcon and PandaTween must hold at least as many entries as
        // there are indices.
        string[] m_tmpSta=m_ControlMgr.m_DBMgr.m_slotsDB.F_GetSpeWinIconPosByIndex(0).Split('_');

        for (int i=0;i<m_tmpSta.Length;i++)
        {
            m_PandaList.Add(int.Parse(m_tmpSta[i]));
        }

        for (int i=0;i<m_PandaList.Count;i++)
        {
            Vector3 m_PosTmp=m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(m_PandaList[i]);
            PandaIcon[i].spriteName=m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconByIndex(m_PandaList[i]);
            if (m_IfRace)
            {
                // The race layout shifts every coordinate by 67, e.g. (100, 50, 0) becomes (167,
                // 117, 67); the tween's from value and the current position are set to the same
                // point.
                PandaTween[i].from=new Vector3(m_PosTmp.x+67,m_PosTmp.y+67,m_PosTmp.z+67);
                PandaTween[i].transform.localPosition=new Vector3(m_PosTmp.x+67,m_PosTmp.y+67,m_PosTmp.z+67);
            }
            else
            {
                PandaTween[i].from = m_PosTmp;
                PandaTween[i].transform.localPosition = new Vector3(m_PosTmp.x, m_PosTmp.y, m_PosTmp.z);
            }
        }
        
        m_IfDelayEff1=true;
    }

    void Update()
    {
        // One clock drives every stage, so each delay is measured from the alert's first frame;
        // each flag lets its stage fire once, and several stages can fire in the same frame when
        // their delays have already passed.
        m_DelayEffTimeGo+=Time.deltaTime;
        if (m_IfDelayEff1 && m_DelayEffTimeGo>m_DelayEffTime1)
        {
            m_IfDelayEff1=false;
            PandaTween[0].gameObject.SetActive(true);
            PlayMusic();
        }
        if (m_IfDelayEff2 && m_DelayEffTimeGo > m_DelayEffTime2)
        {
            m_IfDelayEff2 = false;
            PandaTween[1].gameObject.SetActive(true);
            PlayMusic();
        }
        if (m_IfDelayEff3 && m_DelayEffTimeGo > m_DelayEffTime3)
        {
            m_IfDelayEff3 = false;
            PandaTween[2].gameObject.SetActive(true);
            PlayMusic();
        }
        if (m_IfDelayEff4 && m_DelayEffTimeGo > m_DelayEffTime4)
        {
            m_IfDelayEff4 = false;
            PandaTween[3].gameObject.SetActive(true);
            PlayMusic();
        }
        if (m_IfDelayEff5 && m_DelayEffTimeGo > m_DelayEffTime5)
        {
            m_IfDelayEff5 = false;
            PandaTween[4].gameObject.SetActive(true);
            PlayMusic();
        }

        if (m_IfDelayEff6 && m_DelayEffTimeGo > m_DelayEffTime6)
        {
            m_IfDelayEff6 = false;
            OnClickClose();
        }
    }


    void OnClickClose()
    {
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.OK, "", "");
    }
    public void F_ShowAlert(string Parameter)
    {
        if (Parameter=="1")
        {
            m_IfRace=true;
        }
    }
    public void F_ClosedAlert()
    {
    }
    void PlayMusic()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            // When the clip is already playing, the stored source is stopped and a new one
            // started, so repeated reveals restart the sound.
            if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_Collect))
            {
                m_CollecuSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Collect, false);
            }
            else
            {
                m_CollecuSource.Stop();
                m_CollecuSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Collect, false);
            }
        }
    }
}
