/*
 * Shows the Mini, Major and Grand jackpot amounts with their go and all counters, and rolls the
 * amounts to new values after a spin. InitJackPot fills the labels from the slots database for the
 * current mission. After that, three game events drive the bar: a spin result starts the roll, a
 * jackpot end refreshes the counters, and a slot info change toggles the Grand minimum-bet notice.
 * The roll uses three TweenPosition components to carry numbers: each tween's x coordinate runs
 * from the shown amount to the new one, and Update copies it into the labels. Data index 1 feeds
 * the Mini fields, 2 the Major fields and 4 the Grand fields.
 */
using UnityEngine;
public class JackPotBar_pre : ViewBase ,EventHandler{
    /// <summary>
    /// 初始化界面数值
    /// </summary>
    public UILabel MiniValue;
    public UILabel MiniGo;
    public UILabel MiniAll;
    public TweenPosition MiniMove;

    public UILabel MajorValue;
    public UILabel MajorGo;
    public UILabel MajorAll;
    public TweenPosition MajorMove;

    public UILabel GrandValue;
    public UILabel GrandGo;
    public UILabel GrandAll;
    public TweenPosition GrandMove;

    public UILabel GrandMinBetLab;

    public GameObject GrandMinBet;

    private MissionDB.MissionInfo m_myMission;
    private SlotsMachineDB.JackPotData m_JackPotDataMini;
    private SlotsMachineDB.JackPotData m_JackPotDataMajor;
    private SlotsMachineDB.JackPotData m_JackPotDataGrand;
    /// <summary>
    /// True only between StartMove and OnEndMove; while it is set, Update overwrites the value
    /// labels every frame.
    /// </summary>
    private bool m_IfStartMove = false;


	// Use this for initialization
	void Start () {
        //注册事件
        RegisterEventHandle(EM_GAMEEVENT.slotsResultOk, this);
        RegisterEventHandle(EM_GAMEEVENT.JackPotEnd, this);
        RegisterEventHandle(EM_GAMEEVENT.slotsInfoChange, this);       
	}
	
	// Update is called once per frame
	void Update () {
        if (m_IfStartMove)
        {
            // The tween's x position is the rolling amount, so when it reads 125.25 the label
            // shows 125.25 with two decimals.
            MiniValue.text = MiniMove.transform.localPosition.x.ToString("n2");
            MajorValue.text = MajorMove.transform.localPosition.x.ToString("n2");
            GrandValue.text = GrandMove.transform.localPosition.x.ToString("n2");
        }
	}
    /// <summary>
    /// 处理事件
    /// </summary>
    /// <param name="EventId"></param>
    /// <param name="Parameter1"></param>
    /// <param name="Parameter2"></param>
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
       if (EventId == EM_GAMEEVENT.slotsResultOk)
       {
           StartMove();
       }
       else if (EventId == EM_GAMEEVENT.JackPotEnd) 
       {
           ChangeStatus();
       }
       else if (EventId == EM_GAMEEVENT.slotsInfoChange)
       {
           ChangeBetStatus();
       }
     
    }

    /// <summary>
    /// 改变grand的文字提示显示
    /// </summary>
    private void ChangeBetStatus()
    {
        // The flag written here is shared, and JackPotSon_pre.StartEff reads it to decide whether
        // the Grand tween is shown. For example, a bet of 1 against a minimum of 5 shows the
        // notice and sets the flag, while a bet of 5 or more hides it and clears the flag.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost < m_ControlMgr.m_DBMgr.m_slotsDB.V_JackPotMinBet)
        {
            GrandMinBet.SetActive(true);
            m_ControlMgr.m_DBMgr.m_slotsDB.V_IfJackPotMinBetStart = true;
        }
        else
        {
            GrandMinBet.SetActive(false);
            m_ControlMgr.m_DBMgr.m_slotsDB.V_IfJackPotMinBetStart = false;
        }
    }

    /// <summary>
    /// 改变go和all的状态
    /// </summary>
    private void ChangeStatus()
    {
        // Reads the data objects cached by InitJackPot or StartMove instead of querying the
        // database again.
        MiniGo.text = m_JackPotDataMini.JackPotGo.ToString();
        MiniAll.text = m_JackPotDataMini.JackPotAll.ToString();
        MajorGo.text = m_JackPotDataMajor.JackPotGo.ToString();
        MajorAll.text = m_JackPotDataMajor.JackPotAll.ToString();
        GrandGo.text = m_JackPotDataGrand.JackPotGo.ToString();
        GrandAll.text = m_JackPotDataGrand.JackPotAll.ToString(); 
    }

    /// <summary>
    /// 数字滚动的回调方法
    /// </summary>
    private void OnEndMove()
    {
       
        // Stops the per-frame mirroring first, so Update cannot overwrite the exact final values
        // written next.
        m_IfStartMove = false;
        MiniValue.text = m_JackPotDataMini.JackPotValue.ToString("n2");
        MajorValue.text = m_JackPotDataMajor.JackPotValue.ToString("n2");
        GrandValue.text = m_JackPotDataGrand.JackPotValue.ToString("n2");

    }

    /// <summary>
    /// 滚动方法
    /// </summary>
    private void StartMove()
    {
        // Skips the roll unless exactly three jackpots are configured, the only layout the three
        // label sets cover.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetJackPotCount() != 3)
        {
            return;
        }
        m_IfStartMove = true;
        m_JackPotDataMini = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetJackPotDataByIndex(1);
        m_JackPotDataMajor=m_ControlMgr.m_DBMgr.m_slotsDB.F_GetJackPotDataByIndex(2);
        m_JackPotDataGrand = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetJackPotDataByIndex(4);

        // Reset puts each tween back to its start before from and to change, so the roll begins
        // again from the start.
        MiniMove.Reset();
        MajorMove.Reset();
        GrandMove.Reset();

        // The start is parsed back from the label text, so the roll begins at the amount on
        // screen. For example, a label of 120.50 and a new value of 130 run x from 120.5 to 130.
        MiniMove.from.x = float.Parse(MiniValue.text);
        MiniMove.to.x = m_JackPotDataMini.JackPotValue;

        MajorMove.from.x = float.Parse(MajorValue.text);
        MajorMove.to.x = m_JackPotDataMajor.JackPotValue;

        GrandMove.from.x = float.Parse(GrandValue.text);
        GrandMove.to.x = m_JackPotDataGrand.JackPotValue;

        MiniMove.enabled = true;
        MajorMove.enabled = true;
        GrandMove.enabled = true;
    }

    /// <summary>
    /// 初始化奖池
    /// </summary>
    public void InitJackPot()
    {
        safeUseDB();

        //获取当前关卡的奖池是那种类型
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        // Without a current mission nothing is set up, and the labels keep their previous text.
        if (m_myMission != null)
        {
       //设置奖池状态
        m_ControlMgr.m_DBMgr.m_slotsDB.F_SetJackPotMission(m_myMission.JackPot);

        // Only the bar layout named JackPotBar is filled in; for any other name the labels stay
        // untouched.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_JackPotBarName == "JackPotBar")
        {
           
            //更新界面数据
            if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetJackPotCount() == 3)
            {
                m_JackPotDataMini = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetJackPotDataByIndex(1);
                MiniValue.text = m_JackPotDataMini.JackPotValue.ToString("n2");
                MiniGo.text = m_JackPotDataMini.JackPotGo.ToString();
                MiniAll.text = m_JackPotDataMini.JackPotAll.ToString();


                m_JackPotDataMajor = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetJackPotDataByIndex(2);
                MajorValue.text = m_JackPotDataMajor.JackPotValue.ToString("n2");
                MajorGo.text = m_JackPotDataMajor.JackPotGo.ToString();
                MajorAll.text = m_JackPotDataMajor.JackPotAll.ToString();

                m_JackPotDataGrand = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetJackPotDataByIndex(4);
                GrandValue.text = m_JackPotDataGrand.JackPotValue.ToString("n2");
                GrandGo.text = m_JackPotDataGrand.JackPotGo.ToString();
                GrandAll.text = m_JackPotDataGrand.JackPotAll.ToString();
            }

            ////更新Grand的开启信息

            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost < m_ControlMgr.m_DBMgr.m_slotsDB.V_JackPotMinBet)
            {
                // This path only turns the notice on and sets its amount label; hiding it when the
                // bet rises is left to ChangeBetStatus on the next slotsInfoChange.
                GrandMinBet.SetActive(true);
                m_ControlMgr.m_DBMgr.m_slotsDB.V_IfJackPotMinBetStart = true;
                GrandMinBetLab.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_JackPotMinBet.ToString("n2");

            }
                
          
            

        }
        }


    }
}
