/*
 * Plays a five-of-a-kind celebration. Start dims the alert background to 0.2, plays the sound when
 * effects are on, and shifts the view right while a race is open. F_StartPlay runs a frame
 * animation whose callback counts full passes and closes the view after m_AllMaxPic of them.
 * Closing stops the sound. If the top-five flag is set, closing also hides Main, clears the
 * background, sends AddRank with "4" and lets Update report forgo after a 0.6 second delay;
 * otherwise forgo is reported at once.
 */
using UnityEngine;

public class FiveInARow_pre : ViewBase, AlertHandler
{
    public GameObject Main;
    private bool m_IsStartPlay;
    public AudioClip FiveSoundEff;
    private AudioSource m_EffSource;
    private int m_countMax;
    private int m_PlayMaxPic = 19;
    private int m_AllMaxPic = 1;
    private AnimHandle m_AddAnim = new AnimHandle();
    private bool m_startAnim;
    private float m_startAnimTime = 0.5f;
    private float m_startAnimTimeGo;

    private bool m_IfDelayTop;
    private float m_DelayTimeTop = 0.6f;
    private float m_DelayGoTop;
    public void F_ShowAlert(string Parameter)
    {

    }

    public void F_ClosedAlert()
    {

    }

    private void OnClickClose()
    {
        if (m_EffSource != null)
        {
            m_EffSource.Stop();
        }
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTopFiveOfAKind)
        {
            // The flag is cleared before the delay starts, so a second close call takes the
            // immediate path.
            ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTopFiveOfAKind = false;
            Main.SetActive(false);
            m_IfDelayTop = true;
            ViewBase.m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0f);
            ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.AddRank, "4", null);
        }
        else
        {
            OnClickClose2();
        }
        
    }
    private void OnClickClose2()
    {
        ViewBase.m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
    }
	private void Start ()
    {
        safeUseDB();
        ViewBase.m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0.2f);
        if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_EffSource = ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(FiveSoundEff,false);
        }
        if (ViewBase.m_ControlMgr.m_DBMgr.m_RaceDB.V_IsOpenRace)
        {
            this.transform.localPosition = new Vector3(this.transform.localPosition.x + 67f, this.transform.localPosition.y, this.transform.localPosition.z);
        }
    }
	
	private void Update ()
    {
        if (m_IsStartPlay)
        {
            m_AddAnim.F_Update();
        }

        if (m_startAnim)
        {
            m_startAnimTimeGo += Time.deltaTime;
            if (m_startAnimTimeGo >= m_startAnimTime)
            {
                m_startAnim = false;
            }
        }

        if (m_IfDelayTop)
        {
            m_DelayGoTop += Time.deltaTime;
            // The test is strict, so forgo waits until the accumulated frame time passes 0.6
            // seconds. m_IfDelayTop is then cleared so the report fires once.
            if (m_DelayGoTop > m_DelayTimeTop)
            {
                m_IfDelayTop = false;
                OnClickClose2();
            }
        }
	}


    private void StopPlay()
    {
        m_IsStartPlay = false;
        m_countMax = 0;
        m_AddAnim.F_StopPlayAnim();
        this.OnClickClose();
    }

    public void F_StartPlay()
    {
        if (!(m_AddAnim.IsPlayingAnim))
        {
            m_AddAnim.F_StartPlayAnim(true, true, this.gameObject, "PlayingCallBack");
            m_IsStartPlay = true;
        }
    }

    private void PlayingCallBack()
    {
        // With m_PlayMaxPic 19 and m_AllMaxPic 1, the first time the index reaches 19 it resets,
        // m_countMax becomes 1 and StopPlay closes the view.
        if (m_AddAnim.AnimPlayIndex >= m_PlayMaxPic)
        {
            m_AddAnim.AnimPlayIndex = 0;
            m_countMax++;
            if (m_countMax >= m_AllMaxPic)
            {
                this.StopPlay();
            }
        }
    }
}
