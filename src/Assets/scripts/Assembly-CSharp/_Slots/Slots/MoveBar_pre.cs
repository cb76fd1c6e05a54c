/*
 * Runs the top collect bar. A CollectMoveIcon event spawns a flying icon for each entry in
 * TopCollectIconPos, and each icon calls EndWalletPoint when it lands. Update then chains two
 * half-second timers. The first plays the finish sound and arms the second. The second redraws
 * progress from NowTopCollectNum and AllTopCollectNum, shows the alert chosen by
 * StartRewardTopCollectNum and sends DiamondPointEnd. With no positions only the second timer
 * runs. InitScr must run first: it loads data, picks sounds, registers the event and draws the
 * saved progress.
 */
using UnityEngine;

//顶部移动收集条(玩法57 ALLTopCollect)：收集图标飞到条上，走满后弹出奖励(金币/免费次数/小游戏)
public class MoveBar_pre : ViewBase, EventHandler
{
    public GameObject[] SpriteCollects;
    public GameObject CollectSpriteIcon;
    public UISlider MoveSlider;

    private bool m_IfPointFinish = false;
    private float m_DiamondFinishTime = 0.5f;
    private float m_DiamondFinishTimeGo = 0f;
    private bool m_IfDelayCollect = false;
    private float m_DelayCollectTime = 0.5f;
    private float m_DelayCollectTimeGo = 0f;
    private bool m_IsPlayedDiamondStartEff = false;
    private bool m_IsPlayedDiamondFinishEff = false;
    public AudioClip DiamondFinishAudioDef;
    public AudioClip DiamondStartAudioDef;
    private AudioClip m_DiamondFinishAudio;
    private AudioClip m_DiamondStartAudio;

    public void InitScr(GameObject father)
    {
        safeUseDB();
        initSoundEff();
        RegisterEventHandle(EM_GAMEEVENT.CollectMoveIcon, this);
        MissionDB.MissionInfo myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        ShowCollect(myMission.NowTopCollectNum, myMission.AllTopCollectNum);
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.CollectMoveIcon)
        {
            InitCollectSpritePoint();
        }
    }

    //显示收集进度
    private void ShowCollect(float NowNum, float AllNum)
    {
        for (int i = 0; i < SpriteCollects.Length; i++)
        {
            // Markers light for indices below NowNum: 3 lights markers 0, 1 and 2, and because the
            // comparison is on floats 2.5 lights the same three.
            SpriteCollects[i].SetActive(i < NowNum);
        }
        // A zero total leaves the slider unchanged instead of dividing by zero; 3 of 12 collected
        // sets it to 0.25.
        if (AllNum > 0)
        {
            MoveSlider.sliderValue = NowNum / AllNum;
        }
    }

    private void InitCollectSpritePoint()
    {
        // Clearing the guard first lets the start sound play once for each collect event.
        m_IsPlayedDiamondStartEff = false;
        PlayDiamondStartEff();
        if (m_ControlMgr.m_DBMgr.m_slotsDB.TopCollectIconPos == null || m_ControlMgr.m_DBMgr.m_slotsDB.TopCollectIconPos.Length == 0)
        {
            // Nothing will fly, so the delayed redraw is armed directly and DiamondPointEnd is
            // still sent after half a second.
            m_IfDelayCollect = true;
            return;
        }
        foreach (string PosIndex in m_ControlMgr.m_DBMgr.m_slotsDB.TopCollectIconPos)
        {
            Vector3 CreatePos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(int.Parse(PosIndex));
            CreateCollectPoint(CreatePos);
        }
    }

    private void CreateCollectPoint(Vector3 Pos)
    {
        GameObject CreateObj = (GameObject)GameObject.Instantiate(CollectSpriteIcon);
        CreateObj.name = "CollectSpriteIcon";
        CreateObj.transform.parent = this.transform;
        // The reel position is scaled by 0.9 and offset by this bar's world position to give a
        // local position, with z set to -1.
        CreateObj.transform.localPosition = new Vector3(Pos.x * 0.9f - transform.position.x, Pos.y * 0.9f - transform.position.y, -1);
        CreateObj.transform.localScale = new Vector3(1f, 1f, 1f);
        CollectSpriteIcon_pre slotAnim = CreateObj.GetComponent<CollectSpriteIcon_pre>();
        if (slotAnim != null)
        {
            slotAnim.F_Init(CreateObj.transform.localPosition.x, CreateObj.transform.localPosition.y, 0f, 310f);
        }
    }

    //收集物飞到后刷新进度，有奖励时弹出奖励窗口(奖励窗口关闭时自己清StartRewardTopCollectNum并CanSpin，spin结束流程不等它)
    private void CreatCollect()
    {
        ShowCollect(m_ControlMgr.m_DBMgr.m_slotsDB.NowTopCollectNum, m_ControlMgr.m_DBMgr.m_slotsDB.AllTopCollectNum);

        int RewardType = m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum;
        // Reward type 5 opens the mini game alert; any other positive type opens MoveBarWinStep
        // with the type as its parameter, and 0 or less shows nothing.
        if (RewardType == 5)
        {
            //翻倍小游戏，结束后小游戏自己弹出MoveBarWinStep "5"
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.MoveBarMiniGame);
        }
        else if (RewardType > 0)
        {
            //1、3金币 2、4免费次数
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.MoveBarWinStep, RewardType.ToString());
        }
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DiamondPointEnd, null, null);
    }

    void Update()
    {
        if (m_IfDelayCollect)
        {
            m_DelayCollectTimeGo += Time.deltaTime;
            if (m_DelayCollectTimeGo > m_DelayCollectTime)
            {
                m_IfDelayCollect = false;
                m_DelayCollectTimeGo = 0f;
                CreatCollect();
            }
        }

        // Icons that land before this timer fires share one finish sound and one redraw; a later
        // landing starts a new cycle.
        if (m_IfPointFinish)
        {
            m_DiamondFinishTimeGo += Time.deltaTime;
            if (m_DiamondFinishTimeGo > m_DiamondFinishTime)
            {
                m_DiamondFinishTimeGo = 0f;
                m_IfPointFinish = false;
                // Resetting the guard here lets every finish cycle play its sound.
                m_IsPlayedDiamondFinishEff = false;
                PlayDiamondFinishEff();
                m_IfDelayCollect = true;
            }
        }
    }

    //收集物飞到(CollectSpriteIcon_pre.TweenFinished)
    public void EndWalletPoint()
    {
        m_IfPointFinish = true;
    }

    private void initSoundEff()
    {
        // A CollectStart or CollectFinish clip in the current theme's pack overrides the matching
        // inspector default, each chosen separately.
        string MY_THEME_ID = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MY_THEME_ID, "CollectStart") != null)
        {
            m_DiamondStartAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MY_THEME_ID, "CollectStart");
        }
        else
        {
            m_DiamondStartAudio = DiamondStartAudioDef;
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MY_THEME_ID, "CollectFinish") != null)
        {
            m_DiamondFinishAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MY_THEME_ID, "CollectFinish");
        }
        else
        {
            m_DiamondFinishAudio = DiamondFinishAudioDef;
        }
    }

    private void PlayDiamondFinishEff()
    {
        // Plays only when effects are on and this cycle has not played it yet.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 && !m_IsPlayedDiamondFinishEff)
        {
            m_IsPlayedDiamondFinishEff = true;
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_DiamondFinishAudio, false);
        }
    }

    private void PlayDiamondStartEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 && !m_IsPlayedDiamondStartEff)
        {
            m_IsPlayedDiamondStartEff = true;
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_DiamondStartAudio, false);
        }
    }

    void OnDestroy()
    {
        UnregisterObjEvent(this);
    }
}
