/*
 * Drives a daily prize wheel popup. Start fills the slice labels from the level DB and sends
 * ChangeSound "0", which is undone with "1" on close. A spin click disables the button and asks
 * the level DB for a draw. When a DailyTurntable event with "1" arrives, the winning slice's index
 * sets the total turn, and Update eases the wheel there along an arctangent curve over
 * m_dwRotateTime seconds. Collect pays the bonus times the VIP multiplier, and closing restores
 * sound, unregisters the handler and cancels the alert.
 */
using UnityEngine;
using System.Collections.Generic;

public class DailyTurntable_pre : ViewBase, AlertHandler, EventHandler
{
    public TweenPosition StartObj;
    public TweenPosition EndObj;
    public Transform TurntablePre;
    public BoxCollider SpinBox;
    public List<UILabel> TurntableList2;

    public UILabel BonusText;
    public UILabel VipBonusText;
    public UILabel AllBonusText;

    /// <summary>
    /// Curve shape: m_dCurveMid is the second of fastest spin and m_dCurveParam controls how wide
    /// the speed peak is. m_dRotateAngle is the base turn in degrees and m_dwRotateTime is the spin
    /// length in seconds.
    /// </summary>
    public float m_dCurveMid = 7.0f;
    public float m_dCurveParam = 1.0f;
    public float m_dRotateAngle = 3600.0f;
    public float m_dwRotateTime = 15.0f;

    private float m_dCurAngle;
    private float m_dTime;
    private float m_dCurveScale;
    private float m_dCurveOffset;

    public bool m_IfStartRotation;

    public AudioClip WheelSound;
    private AudioSource m_wheelSound;
    public AudioClip EndWheelSound;
    private AudioSource m_EndWheelSound;
    public AudioClip BGSound;
    private AudioSource m_BGSound;
    private long m_BonusTurnTable;
    private bool m_IfStart = true;
    private bool m_IfCanClose = true;
    // Use this for initialization
    void Start()
    {
        safeUseDB();

        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        RegisterEventHandle(EM_GAMEEVENT.DailyTurntable, this);

        //初始化数据
        for (int i = 0; i < TurntableList2.Count; i++)
        {
            // Each label shows its prize with thousands separators, so "12345" becomes "12,345"
            // under en-US. V_DailyTurntable needs at least as many numeric entries as there are
            // labels, or this throws.
            TurntableList2[i].text = int.Parse(m_ControlMgr.m_DBMgr.m_LvDB.V_DailyTurntable[i]).ToString("n0");
        }

        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ChangeSound, "0", null);
        PlayBGSound();
    }

    private void PlayBGSound()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            if (m_BGSound != null && m_BGSound.isPlaying)
            {
                m_BGSound.Stop();
            }
            // Stops any background clip still playing before starting a new looping one, so two
            // loops do not stack.
            m_BGSound = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(BGSound, true);
        }
    }
    private void StopBGSound()
    {
        if (m_BGSound != null && m_BGSound.isPlaying)
        {
            m_BGSound.Stop();
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (m_IfStartRotation)
        {
            m_dTime += Time.deltaTime;
            if (m_dTime <= m_dwRotateTime)
            {
                // The formula angle(t) = scale * (atan((t - mid) / param) - offset) is 0 at t = 0
                // and reaches m_dRotateAngle at t = m_dwRotateTime. The wheel speeds up until t =
                // mid and slows afterwards, and the result is negated so it turns in the negative
                // z direction.
                m_dCurAngle = m_dCurveScale * (Mathf.Atan((m_dTime - m_dCurveMid) / m_dCurveParam) - m_dCurveOffset);
                m_dCurAngle = -m_dCurAngle;
                TurntablePre.localEulerAngles = new Vector3(0, 0, m_dCurAngle);
            }
            else
            {
                // At the end of the spin the transform keeps its last angle while the counters
                // reset, and then the end tween and end sound start.
                m_IfStartRotation = false;
                m_dTime = 0;
                m_dCurAngle = 0;
                EndObj.enabled = true;
                if (m_wheelSound != null && m_wheelSound.isPlaying)
                {
                    m_wheelSound.Stop();
                }
                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
                {
                    m_EndWheelSound = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(EndWheelSound, false);
                }
            }
        }
    }

    private void StartDailyTurnTable()
    {
 
    }

    private void OnClickSpin()
    {
        StartObj.enabled = true;
        // Disabled so the spin cannot be clicked again until a DailyTurntable "0" event re-enables
        // it.
        SpinBox.enabled = false;
        m_ControlMgr.m_DBMgr.m_LvDB.F_GetDailyTruetable();

    }
    public void F_ShowAlert(string Parameter)
    {

    }

    void InitFirst()
    {
        
    }


    public void F_ClosedAlert()
    {

    }
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            if (m_IfCanClose)
            {
                OnClickClose();
            }
        }
        else if (EventId == EM_GAMEEVENT.DailyTurntable)
        {
            if (Parameter1 == "0")
            {
                // Parameter "0" only re-enables the spin button.
                SpinBox.enabled = true;
                
            }
            else if (Parameter1 == "1")
            {
                // Once a result arrives, the Esc key no longer closes the popup.
                m_IfCanClose = false;
                int tLvPoint = 0;
                m_BonusTurnTable = m_ControlMgr.m_DBMgr.m_LvDB.V_DailyTurntableBonus;
                if (m_IfStart)
                {
                    for (int i = 0; i < m_ControlMgr.m_DBMgr.m_LvDB.V_DailyTurntable.Count; i++)
                    {
                        if (m_ControlMgr.m_DBMgr.m_LvDB.V_DailyTurntable[i] == m_BonusTurnTable.ToString())
                        {
                            // Index of the slice whose prize text equals the bonus. If no slice
                            // matches, it stays 0.
                            tLvPoint = i;
                            break;
                        }
                    }
                    // Each slice index is worth 18 degrees; for example, index 3 gives 3600 + 360
                    // - 54 = 3906. The sum is kept in the field, so each new result adds to the
                    // previous total.
                    m_dRotateAngle = m_dRotateAngle + 360 - (tLvPoint * 18);
                    m_IfStartRotation = true;
                    m_dCurveOffset = Mathf.Atan(-m_dCurveMid / m_dCurveParam);
                    // The scale is chosen so the curve ends exactly at m_dRotateAngle. With mid 7,
                    // param 1 and time 15, the atan span is about 1.4464 + 1.4289 = 2.8753, so a
                    // 3906-degree turn gives a scale of about 1358.5.
                    m_dCurveScale = m_dRotateAngle / (Mathf.Atan((m_dwRotateTime - m_dCurveMid) / m_dCurveParam) - m_dCurveOffset);
                    BonusText.text = m_BonusTurnTable.ToString("n0");
                    // A fractional multiplier shows two decimals (1.5 as "1.50"), and a whole one
                    // shows none (2.0 as "2").
                    if (m_ControlMgr.m_DBMgr.m_LvDB.V_DailyTurntableVip - (int)m_ControlMgr.m_DBMgr.m_LvDB.V_DailyTurntableVip > 0)
                    {
                        VipBonusText.text = m_ControlMgr.m_DBMgr.m_LvDB.V_DailyTurntableVip.ToString("n2");
                    }
                    else
                    {
                        VipBonusText.text = ((int)m_ControlMgr.m_DBMgr.m_LvDB.V_DailyTurntableVip).ToString("n0");
                    }
                    // The multiplier is truncated to hundredths before multiplying. A bonus of
                    // 1000 with a multiplier of 1.255 gives (long)125.5 = 125, then 1000 * 125 /
                    // 100 = 1250.
                    AllBonusText.text = (m_BonusTurnTable * (long)(m_ControlMgr.m_DBMgr.m_LvDB.V_DailyTurntableVip * 100) / 100).ToString("n0");
                    if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
                    {
                        m_wheelSound = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(WheelSound, false);
                    }
                }
                // The list is cleared after the lookup, so a later search in this handler finds no
                // match and falls back to index 0.
                m_ControlMgr.m_DBMgr.m_LvDB.V_DailyTurntable.Clear();
            }
        }
    }

    private void OnClickCollect()
    {
        // Uses the same truncated total as AllBonusText. It is sent as coin text and also applied
        // to the player's points.
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, (m_BonusTurnTable * (long)(m_ControlMgr.m_DBMgr.m_LvDB.V_DailyTurntableVip * 100) / 100).ToString(), "true");
        m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(m_BonusTurnTable * (long)(m_ControlMgr.m_DBMgr.m_LvDB.V_DailyTurntableVip * 100) / 100);
        OnClickClose();
    }

    private void OnClickClose()
    {
        if (m_EndWheelSound != null && m_EndWheelSound.isPlaying)
        {
            m_EndWheelSound.Stop();
        }
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ChangeSound, "1", null);
        StopBGSound();
        // Unregisters this handler from its events, then returns Cancel to the alert manager to
        // close the popup.
        base.UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty, string.Empty);
    }
}
