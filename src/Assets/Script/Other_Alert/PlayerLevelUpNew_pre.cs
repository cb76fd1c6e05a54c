/*
 * Shows the level-up alert. F_ShowAlert fills the second set of labels with level, bonus and bet
 * text. Start fills the main set, plays the level sound, sets the share caption, refreshes
 * preferential data, announces PlayerInfoChange and places the collect button. Closing sends a
 * coin-animation event whose variant depends on the last win, then either closes at once or, for a
 * top-level result, hides the main panel and closes one second later. Update also runs a 30-second
 * countdown, started by MoveEnd or OnClickclose, that re-enters the close path.
 */
using System;
using UnityEngine;
public class PlayerLevelUpNew_pre : ViewBase, AlertHandler, EventHandler {
    public GameObject LevelUpNew;
    public GameObject Collect;
    public UILabel LvNum2;
    public UILabel BonusNum2;
    public UILabel BetNUm2;
    public GameObject Main;
    public UILabel LvNum;
    public UILabel BonusNum;
    public UILabel BetNUm;
    public UILabel ShareLab;
    public AudioClip LevelSoundEff;
    private AudioSource m_EffSource;
    private bool m_IfDelayClose0;
    private float m_DelayCloseGo0;
    private float m_DelayCloseTime0 = 30f;
    private bool m_IfDelayTop;
    private float m_DelayGoTop;
    private float m_DelayTimeTop=1.0f;
    public void F_ShowAlert(string Parameter) {
        this.LvNum2.text = m_ControlMgr.m_DBMgr.m_LvDB.V_Level.ToString();
        //bonus
        this.BonusNum2.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10285), new object[] {
            m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpGetBonus.ToString("n0")
        });
        // A positive V_NewBet is shown; zero or below falls back to V_MaxBet, so a new bet of 0
        // shows the maximum bet.
        float m_NewBet = m_ControlMgr.m_DBMgr.m_LvDB.V_NewBet;
        if (m_NewBet > 0) {
            this.BetNUm2.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10050), new object[] {
                m_NewBet.ToString("n0")
            });
        }
        else {
            this.BetNUm2.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10050), new object[] {
                m_ControlMgr.m_DBMgr.m_LvDB.V_MaxBet.ToString("n0")
            });
        }
    }
    public void F_ClosedAlert() { base.safeUseDB(); }
    void MoveEnd()
    {
        // Starts the 30-second countdown in Update and requests coin-animation variant "1".
        this.m_IfDelayClose0 = true;
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.LevelUpAddCoinAinm, "1", null);
        Debug.LogError("动画播放完毕");
    }
    public void OnClickclose() {
        this.m_IfDelayClose0 = true;


        // Variant "2" is chosen when the last win is nonzero and at least ten times the play cost:
        // with a cost of 1000, a win of 10000 gives "2" and 9999 gives "1".
        if ((m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin != 0L) && (((m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 10f) <= m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin))) {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.LevelUpAddCoinAinm, "2", null);
        }
        else {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.LevelUpAddCoinAinm, "1", null);
        }

        if (this.m_EffSource != null) { this.m_EffSource.Stop(); }
        // The top-level flag is cleared here, so this branch runs once. The main panel hides,
        // AddRank "2" is sent, and Update closes the alert after m_DelayTimeTop seconds instead of
        // now.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTopLevel) {
            m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTopLevel = false;
            this.Main.SetActive(false);
            this.m_IfDelayTop = true;
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.AddRank, "2", null);
        }
        else {
            this.OnClickClose2();
        }
    }
    private void OnClickClose2() {
        base.UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, "", "");
    }
    private void OnClickShare()
    {
        if (m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin) {
            // A share value other than "0" is passed as true to the feed call; players who are not
            // logged in get the login flow instead of a share.
            if (m_ControlMgr.m_DBMgr.m_LvDB.V_FbShare != "0") {
                m_ControlMgr.m_FbHelper.F_SendFeed(EM_ShareStyle.LevelUp, false, true);
            }
            else {
                m_ControlMgr.m_FbHelper.F_SendFeed(EM_ShareStyle.LevelUp, false, false);
            }
            
            m_ControlMgr.m_PhoneHelper.GetSocialTrack("fb", "share", "socil_share_lvlup");
        }
        else {
            m_ControlMgr.m_FbHelper.FB_CallFBLogin(null);
        }
    }
    void Start() {
        this.safeUseDB();
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0) {
            this.m_EffSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(this.LevelSoundEff, false);
        }
        this.RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        this.ShowBonusNum();
        this.showNewBetInfo();
        if (m_ControlMgr.m_DBMgr.m_LvDB.V_FbShare != "0")
        {
            // V_FbShare is parsed as an integer for the reward caption, e.g. "5000" shows "5,000";
            // any text that is not a number and is not "0" makes int.Parse throw.
            this.ShareLab.text =  string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10321), new object[] { (int.Parse(m_ControlMgr.m_DBMgr.m_LvDB.V_FbShare)).ToString("n0")});
        }
        else
        {
            this.ShareLab.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10322), new object[] { });
        }
        m_ControlMgr.m_DBMgr.m_SettingDB.F_GetAllPreferential();
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PlayerInfoChange, null, null);
        // Collect sits at x 160 when an active object named SpeedUp is found, otherwise at x 30.
        if (GameObject.Find("SpeedUp") && GameObject.Find("SpeedUp").activeSelf)
        {
            this.Collect.transform.localPosition = new Vector3(160, -290, 0);
        }
        else
        {
            this.Collect.transform.localPosition = new Vector3(30, -290, 0);
        }
    }

    void Update() {
        if (this.m_IfDelayClose0)
        {
            this.m_DelayCloseGo0 += Time.deltaTime;
            if (this.m_DelayCloseGo0 > this.m_DelayCloseTime0)
            {
                this.m_IfDelayClose0 = false;
                this.m_DelayCloseGo0 = 0;
                // When the countdown expires, the close path runs as though the player had tapped
                // close.
                OnClickclose();
            }
        }
        if (this.m_IfDelayTop)
        {
            this.m_DelayGoTop+=Time.deltaTime;
            if (this.m_DelayGoTop>this.m_DelayTimeTop)
            {
                this.m_IfDelayTop = false;
                OnClickClose2();
            }
        }
    }
    private void ShowBonusNum() {

        this.LvNum.text = m_ControlMgr.m_DBMgr.m_LvDB.V_Level.ToString();
        this.BonusNum.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10285), new object[] {
            m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpGetBonus.ToString("n0")
        });
    }
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2) {
        // Esc is received but has no effect here, so the alert closes only through its buttons and
        // timers.
        if (EventId == EM_GAMEEVENT.EscCloseAlert) { }
    }
    private void showNewBetInfo() {
        float m_NewBet = m_ControlMgr.m_DBMgr.m_LvDB.V_NewBet;
        if (m_NewBet > 0) {
            this.BetNUm.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10050), new object[] {
                m_NewBet.ToString("n0")
            });
        }
        else {
            this.BetNUm.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10050), new object[] {
                m_ControlMgr.m_DBMgr.m_LvDB.V_MaxBet.ToString("n0")
            });
        }
    }
}
