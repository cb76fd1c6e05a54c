/*
 * Shows four dragon counters as "Go" over "All" label pairs, lighting each slot's Around object
 * once Go reaches All. InitDragons fills the labels from slotsDB entries 8, 9, 10 and 20 and loads
 * the finish sound. A DargonsEnd event starts the forward tween for one slot ("0" to "3") or for
 * all of them ("999"). When MoveEndDragonsN runs after the forward move, it plays the tween back
 * and calls ChangeStatus, which adds the slot's gain to its Go label or, for "999", rewrites all
 * labels from the stored data. slotsResultOk only refreshes that stored data.
 */
using UnityEngine;

public class DragonsBar_pre : ViewBase , EventHandler
{
    public GameObject Dragons1Around;
    public GameObject Dragons2Around;
    public GameObject Dragons3Around;
    public GameObject Dragons4Around;

    public UILabel Dragons1Go;
    public UILabel Dragons1All;
    public GameObject Dragons1Eff;

    public UILabel Dragons2Go;
    public UILabel Dragons2All;
    public GameObject Dragons2Eff;

    public UILabel Dragons3Go;
    public UILabel Dragons3All;
    public GameObject Dragons3Eff;

    public UILabel Dragons4Go;
    public UILabel Dragons4All;
    public GameObject Dragons4Eff;

    /// <summary>
    /// m_DragonsData1-4 hold the four entries; labels are rebuilt from them only in InitDragons and
    /// in the "999" path of ChangeStatus.
    /// </summary>
    MissionDB.MissionInfo m_myMission;
    SlotsMachineDB.DragonsData m_DragonsData1;
    SlotsMachineDB.DragonsData m_DragonsData2;
    SlotsMachineDB.DragonsData m_DragonsData3;
    SlotsMachineDB.DragonsData m_DragonsData4;

    public TweenPosition TweenDragons1;
    public TweenPosition TweenDragons2;
    public TweenPosition TweenDragons3;
    public TweenPosition TweenDragons4;

    public BoxCollider BoxDragons1;
    public BoxCollider BoxDragons2;
    public BoxCollider BoxDragons3;
    public BoxCollider BoxDragons4;

    /// <summary>
    /// Set while a slot's tween cycle is running so a repeat trigger is ignored; cleared only in
    /// the else branch of MoveEndDragonsN.
    /// </summary>
    private bool m_IfClickDragons1 = false;
    private bool m_IfClickDragons2 = false;
    private bool m_IfClickDragons3 = false;
    private bool m_IfClickDragons4 = false;

    /// <summary>
    /// True from the start of the forward tween until its end is handled, letting MoveEndDragonsN
    /// tell the forward end from the reverse one.
    /// </summary>
    private bool m_MoveDragons1 = false;
    private bool m_MoveDragons2 = false;
    private bool m_MoveDragons3 = false;
    private bool m_MoveDragons4 = false;

    /// <summary>
    /// Single-use: set by a one-slot event and cleared by the first ChangeStatus whose index
    /// matches.
    /// </summary>
    private bool m_IfAddPoint = false;
    /// <summary>
    /// Cleared by the first ChangeStatus call of any index, which updates all four slots. Later
    /// calls fall to the per-slot branch, which changes nothing unless m_IfAddPoint is set.
    /// </summary>
    private bool m_IfAddPointEndAll = false;

    /// <summary>
    /// Null when the mission pack has no "DragonsFinish" clip.
    /// </summary>
    private AudioClip m_NtoNAudioF;
    
	// Use this for initialization
	void Start ()
	{
	    RegisterEventHandle(EM_GAMEEVENT.DargonsEnd,this);
	    RegisterEventHandle(EM_GAMEEVENT.slotsResultOk, this);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.DargonsEnd)
        {
            // Triggers all four slots; a slot already mid-cycle ignores the call.
            if (Parameter1 == "999")
            {
                m_IfAddPointEndAll = true;
                OnClickDragons1();
                OnClickDragons2();
                OnClickDragons3();
                OnClickDragons4();
            }
            else
            {
                // Set before matching, so a value outside "0"-"3" starts no tween and leaves the
                // flag raised until a later ChangeStatus for a matching index consumes it.
                m_IfAddPoint = true;
                if (Parameter1 == "0")
                {
                    OnClickDragons1();
                }
                else if (Parameter1 == "1")
                {
                    OnClickDragons2();
                }
                else if (Parameter1 == "2")
                {
                    OnClickDragons3();
                }
                else if (Parameter1 == "3")
                {
                    OnClickDragons4();
                }
            }
        }
        else if (EventId == EM_GAMEEVENT.slotsResultOk)
        {
            // Updates the stored data only; the labels change when the next "999" round passes
            // through ChangeStatus.
            m_DragonsData1 = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetDragonsDataByIndex(8);
            m_DragonsData2 = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetDragonsDataByIndex(9);
            m_DragonsData3 = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetDragonsDataByIndex(10);
            m_DragonsData4 = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetDragonsDataByIndex(20);
        }
    }

    /// <summary>
    /// index is the slot 0-3; the all-slots flag is checked first and takes precedence over it.
    /// </summary>
    private void ChangeStatus(int index)
    {
        if (m_IfAddPointEndAll)
        {
            // One sound for the whole batch rather than one per slot.
            PlayDragonsCollectFEff();
            m_IfAddPointEndAll = false;
            Dragons1Go.text = m_DragonsData1.DragonsGo.ToString();
            Dragons1All.text = m_DragonsData1.DragonsAll.ToString();
            // Turning the effect off then on restarts it even if it was already active.
            Dragons1Eff.SetActive(false);
            Dragons1Eff.SetActive(true);

            Dragons2Go.text = m_DragonsData2.DragonsGo.ToString();
            Dragons2All.text = m_DragonsData2.DragonsAll.ToString();
            Dragons2Eff.SetActive(false);
            Dragons2Eff.SetActive(true);

            Dragons3Go.text = m_DragonsData3.DragonsGo.ToString();
            Dragons3All.text = m_DragonsData3.DragonsAll.ToString();
            Dragons3Eff.SetActive(false);
            Dragons3Eff.SetActive(true);

            Dragons4Go.text = m_DragonsData4.DragonsGo.ToString();
            Dragons4All.text = m_DragonsData4.DragonsAll.ToString();
            Dragons4Eff.SetActive(false);
            Dragons4Eff.SetActive(true);
        }
        else
        {
            if (index == 0 && m_IfAddPoint)
            {
                PlayDragonsCollectFEff();
                m_IfAddPoint = false;
                // The Go label must hold integer text or int.Parse throws. Example: "3" plus a
                // V_Dragon1Num of 2 gives "5"; with an All label of "5" the refresh below lights
                // Dragons1Around.
                Dragons1Go.text = (int.Parse(Dragons1Go.text) + m_ControlMgr.m_DBMgr.m_slotsDB.V_Dragon1Num).ToString();
                Dragons1Eff.SetActive(false);
                Dragons1Eff.SetActive(true);
            }
            if (index == 1 && m_IfAddPoint)
            {
                PlayDragonsCollectFEff();
                m_IfAddPoint = false;
                Dragons2Go.text = (int.Parse(Dragons2Go.text) + m_ControlMgr.m_DBMgr.m_slotsDB.V_Dragon2Num).ToString();
                Dragons2Eff.SetActive(false);
                Dragons2Eff.SetActive(true);
            }
            if (index == 2 && m_IfAddPoint)
            {
                PlayDragonsCollectFEff();
                m_IfAddPoint = false;
                Dragons3Go.text = (int.Parse(Dragons3Go.text) + m_ControlMgr.m_DBMgr.m_slotsDB.V_Dragon3Num).ToString();
                Dragons3Eff.SetActive(false);
                Dragons3Eff.SetActive(true);
            }
            if (index == 3 && m_IfAddPoint)
            {
                PlayDragonsCollectFEff();
                m_IfAddPoint = false;
                Dragons4Go.text = (int.Parse(Dragons4Go.text) + m_ControlMgr.m_DBMgr.m_slotsDB.V_Dragon4Num).ToString();
                Dragons4Eff.SetActive(false);
                Dragons4Eff.SetActive(true);
            }
        }
        // Runs on every call, including calls that changed no label.
        ReflushAroundEff();
    }

    /// <summary>
    /// Labels are filled only when a mission is set, the bar name is "DragonsBar" and exactly four
    /// dragons exist; otherwise they keep their previous text. The sound is loaded in every case.
    /// </summary>
    public void InitDragons()
    {
        safeUseDB();
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        if (m_myMission != null)
        {
            m_ControlMgr.m_DBMgr.m_slotsDB.F_SetDragonsMission(m_myMission.Dragons);
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DragonsBarName == "DragonsBar")
            {
                if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetDragonsCount() == 4)
                {
                    m_DragonsData1 = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetDragonsDataByIndex(8);
                    Dragons1Go.text = m_DragonsData1.DragonsGo.ToString();
                    Dragons1All.text = m_DragonsData1.DragonsAll.ToString();

                    m_DragonsData2 = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetDragonsDataByIndex(9);
                    Dragons2Go.text = m_DragonsData2.DragonsGo.ToString();
                    Dragons2All.text = m_DragonsData2.DragonsAll.ToString();

                    m_DragonsData3 = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetDragonsDataByIndex(10);
                    Dragons3Go.text = m_DragonsData3.DragonsGo.ToString();
                    Dragons3All.text = m_DragonsData3.DragonsAll.ToString();

                    m_DragonsData4 = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetDragonsDataByIndex(20);
                    Dragons4Go.text = m_DragonsData4.DragonsGo.ToString();
                    Dragons4All.text = m_DragonsData4.DragonsAll.ToString();

                    ReflushAroundEff();
                }
            }
        }
        initSoundEff();
    }

    /// <summary>
    /// Hides all four, then re-shows each whose Go is at least All: Go "10" with All "10" shows, Go
    /// "9" stays hidden. Both labels must parse as integers.
    /// </summary>
    private void ReflushAroundEff()
    {
        Dragons1Around.SetActive(false);
        Dragons2Around.SetActive(false);
        Dragons3Around.SetActive(false);
        Dragons4Around.SetActive(false);

        if (int.Parse(Dragons1Go.text) >= int.Parse(Dragons1All.text))
        {
            Dragons1Around.SetActive(true);
        }
        if (int.Parse(Dragons2Go.text) >= int.Parse(Dragons2All.text))
        {
            Dragons2Around.SetActive(true);
        }
        if (int.Parse(Dragons3Go.text) >= int.Parse(Dragons3All.text))
        {
            Dragons3Around.SetActive(true);
        }
        if (int.Parse(Dragons4Go.text) >= int.Parse(Dragons4All.text))
        {
            Dragons4Around.SetActive(true);
        }
    }

    private void OnClickDragons1()
    {
        // Skips a slot whose cycle has not finished; disabling the collider stops clicks on it
        // mid-cycle.
        if (!m_IfClickDragons1)
        {
            BoxDragons1.enabled = false;
            m_IfClickDragons1 = true;
            // Plays forward; m_MoveDragons1 marks that the next end is the forward one.
            TweenDragons1.Play(true);
            m_MoveDragons1 = true;
        }
    }

    private void OnClickDragons2()
    {
        if (!m_IfClickDragons2)
        {
            BoxDragons2.enabled = false;
            m_IfClickDragons2 = true;
            TweenDragons2.Play(true);
            m_MoveDragons2 = true;
        }
    }

    private void OnClickDragons3()
    {
        if (!m_IfClickDragons3)
        {
            BoxDragons3.enabled = false;
            m_IfClickDragons3 = true;
            TweenDragons3.Play(true);
            m_MoveDragons3 = true;
        }
    }

    private void OnClickDragons4()
    {
        if (!m_IfClickDragons4)
        {
            BoxDragons4.enabled = false;
            m_IfClickDragons4 = true;
            TweenDragons4.Play(true);
            m_MoveDragons4 = true;
        }
    }

    private void MoveEndDragons1()
    {
        // On the forward end the flag is cleared before the reverse play, so the reverse end takes
        // the else branch; slot 0's status is then applied. The reverse end re-enables clicking.
        if (m_MoveDragons1)
        {
            m_MoveDragons1 = false;
            TweenDragons1.Play(false);
            ChangeStatus(0);
        }
        else
        {
            m_IfClickDragons1 = false;
            BoxDragons1.enabled = true;
        }
    }

    private void MoveEndDragons2()
    {
        if (m_MoveDragons2)
        {
            m_MoveDragons2 = false;
            TweenDragons2.Play(false);
            ChangeStatus(1);
        }
        else
        {
            m_IfClickDragons2 = false;
            BoxDragons2.enabled = true;
        }
    }

    private void MoveEndDragons3()
    {
        if (m_MoveDragons3)
        {
            m_MoveDragons3 = false;
            TweenDragons3.Play(false);
            ChangeStatus(2);
        }
        else
        {
            m_IfClickDragons3 = false;
            BoxDragons3.enabled = true;
        }
    }

    private void MoveEndDragons4()
    {
        // Same two-phase cycle, applying index 3.
        if (m_MoveDragons4)
        {
            m_MoveDragons4 = false;
            TweenDragons4.Play(false);
            ChangeStatus(3);
        }
        else
        {
            m_IfClickDragons4 = false;
            BoxDragons4.enabled = true;
        }
    }

    private void initSoundEff()
    {
        string m_currMissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        // Looks the clip up twice; a missing clip leaves the field null.
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_currMissionName, "DragonsFinish") != null)
        {
            m_NtoNAudioF = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_currMissionName, "DragonsFinish");
        }
        else
        {
            m_NtoNAudioF = null;
        }
    }

    private void PlayDragonsCollectFEff()
    {
        // Skipped entirely when the effect setting is 0.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_NtoNAudioF, false);
        }
    }
}
