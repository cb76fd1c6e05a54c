/*
 * Runs a double-up gamble round on the stake held in the slots data. A choice button passes its
 * index to the server call, and the DoubleGame event starts a three-second card flip. Update then
 * drives three timers in turn. On a win, the flip timer multiplies the stake and counts the label
 * up before re-enabling the buttons. On a loss, it zeros the stake and starts a three-second close
 * timer. Closing reports forgo if no round has resolved, otherwise OK.
 */
using UnityEngine;

public class DoubleGame_pre : ViewBase,AlertHandler,EventHandler 
{
		//开启音频
		public AudioClip DoubleGameStartEff;
		//赢了音频
		public AudioClip DoubleGameWinEff;
		//输了音频
		public AudioClip DoubleGameLoseEff;
		//弹出开始音频源
		private AudioSource m_EffSource;		

		//Sprite统计面板本局赢的走势
		public UISprite Old1;
		public UISprite Old2;		
		//界面说明
		public GameObject InfoObj;
		//识别牌
		public GameObject PaiObj;
		//识别牌父物体
		public GameObject PaiObjFather;
		//Bonus值文本
		public UILabel WinBouns_Lab;
		//玩家进行操作的按钮
		public BoxCollider[] BtnGame;
		//获取金币按钮
		public GameObject TakeObj;
		//疯狂加倍特效
		public GameObject StartEff;
	    //翻牌特效
    	public GameObject FanPaiEff;
		//胜利特效
		public GameObject WinEff;
		//失败特效
		public GameObject LoseEff;
	
		//玩家进行操作的索引
		private int m_DoubleIndex;
		//判断倒计时
		private bool m_IfDelayTop;
		//倒计时开始时刻
		private float m_DelayGoTop;
		//翻牌倒计时判断
		private bool m_IfDelayFanPai;
		//翻牌倒计时开始时刻
		private float m_DelayGoFanPai;
		//点击得到的结果
		private double m_OnClickBonus;
		//半调时用到的倍率
		private double m_HalfWinBouns;
		//等待时间判断
		private bool m_WaitTime_f;
		//等待时间开始时刻
		private double m_WaitGo;
		//数字滚动时的速度
		private double ChangNumSpeed;
	
		//识别牌计数器
		private int m_PaiAdd;
		//玩家是胜是负(用于玩家退出)
		private int m_IfWin;
		//3秒倒计时
		private float m_DelayTimeTop=3f;
		//3秒翻牌延迟
		private float m_DelayTimeFanPai=3f;
		//一次操作的时间
		private double NumSpeed=2;
	
		/// <summary>
		/// Reads the stake and history once; after this, only Update writes the stake to the label.
		/// </summary>
		void Start()
		{
			safeUseDB ();
			
			// Both registrations are dropped by UnregisterObjEvent in OnClickClose.
			RegisterEventHandle (EM_GAMEEVENT.EscCloseAlert, this);
			RegisterEventHandle (EM_GAMEEVENT.DoubleGame, this);

			WinBouns_Lab.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_DoubleGameValue.ToString ("n0");

			// Needs at least two history entries; with fewer, each sprite gets a random name of 1,
			// 2 or 3, since the int Random.Range excludes its upper bound of 4.
			if(m_ControlMgr.m_DBMgr.m_slotsDB.V_DoubleGameOld.Count>1)
            {
				Old1.spriteName = m_ControlMgr.m_DBMgr.m_slotsDB.V_DoubleGameOld[0].ToString();
				Old2.spriteName = m_ControlMgr.m_DBMgr.m_slotsDB.V_DoubleGameOld[1].ToString();
			}
            else
            {
				Old1.spriteName = Random.Range(1,4).ToString();
				Old2.spriteName = Random.Range(1,4).ToString();
			}
				
		}
		/// <summary>
		/// The three flags are independent timers polled each frame; the flip timer hands over to
		/// either the count-up timer on a win or the close timer on a loss.
		/// </summary>
		void Update()
		{
			if(m_WaitTime_f)
			{
				m_WaitGo+=Time.deltaTime;
				// Moves the shown value linearly toward m_OnClickBonus at the rate set when the
				// win was read.
				m_HalfWinBouns+=Time.deltaTime*ChangNumSpeed;
				
				// After NumSpeed (2 s) the value snaps to the exact result, dropping any
				// frame-step overshoot or shortfall, and the Take and choice buttons come back for
				// another round.
				if(m_WaitGo>NumSpeed)
				{
					m_WaitTime_f = false;
					m_WaitGo = 0;
					
					m_HalfWinBouns = m_OnClickBonus;
					
					TakeObj.SetActive(true);
					for(int i = 0;i<BtnGame.Length;i++)
					{
						BtnGame[i].enabled = true;
					}
					StartEff.SetActive(true);			
				}
				
				// The cast to long drops the fraction while counting.
				WinBouns_Lab.text = ((long)m_HalfWinBouns).ToString("n0");
			}
			
			//倒计时大于3秒退出
			if(m_IfDelayTop)
			{
				m_DelayGoTop+=Time.deltaTime;
				if(m_DelayGoTop>m_DelayTimeTop)
				{
					m_IfDelayTop = false;
					m_DelayGoTop = 0;
					
					OnClickClose();
				}
			}
			
			//翻牌倒计时大于3秒翻牌
			if(m_IfDelayFanPai)
			{
				m_DelayGoFanPai+=Time.deltaTime;
				if(m_DelayGoFanPai>m_DelayTimeFanPai)
				{
					m_IfDelayFanPai = false;
					m_DelayGoFanPai = 0;
					
					FanPaiEff.SetActive(false);
					if(m_EffSource!=null)m_EffSource.Stop();
					
					// The result is read only when the 3 s flip delay ends.
					if(m_ControlMgr.m_DBMgr.m_slotsDB.V_DoubleGameResult)
					{
						WinEff.SetActive(true);
					
						m_WaitTime_f = true;
						// The old stake is captured before the multiply so the count-up starts
						// from it. Indices 1 and 2 double the stake, 3 to 6 quadruple it. A stake
						// of 1000 with index 4 becomes 4000, and ChangNumSpeed is (4000-1000)/2 =
						// 1500 per second over the 2 s count.
						m_HalfWinBouns = m_ControlMgr.m_DBMgr.m_slotsDB.V_DoubleGameValue;
						if(m_DoubleIndex>2)
						{
							m_ControlMgr.m_DBMgr.m_slotsDB.V_DoubleGameValue*=4;
						}
						else
						{
							m_ControlMgr.m_DBMgr.m_slotsDB.V_DoubleGameValue*=2;
						}
						
						m_OnClickBonus = m_ControlMgr.m_DBMgr.m_slotsDB.V_DoubleGameValue;
						ChangNumSpeed = (m_OnClickBonus - m_HalfWinBouns)/NumSpeed;	
						
						CreatePai(true);		

                        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(DoubleGameWinEff, false);

            			// Any resolved round makes m_IfWin nonzero, which switches the close
            			// result from forgo to OK.
            			m_IfWin = 2;
					}
					else
					{
						// A loss zeros the stake and starts the 3 s timer that closes the view
						// through OnClickClose.
						m_ControlMgr.m_DBMgr.m_slotsDB.V_DoubleGameValue = 0;
						
						LoseEff.SetActive(true);
						m_IfDelayTop = true;
						
						CreatePai(false);

                        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(DoubleGameLoseEff, false);

                        m_IfWin = 1;
					}
				}
				
			}			
		}
		//生成识别牌
		private void CreatePai(bool Result)
		{
			// Each card gets a unique name and sits 0.1 further along negative z than the one
			// before (first at -0.3, second at -0.4), so cards stack in creation order. m_PaiAdd
			// is passed as the card's sequence number and then increased.
			GameObject temp = (GameObject)Instantiate(PaiObj);
			temp.name = "tempPai" + m_PaiAdd;
			temp.transform.parent = PaiObjFather.transform;
			temp.transform.localPosition = new Vector3(0,0,-0.3f-0.1f*m_PaiAdd);
			temp.transform.localScale = Vector3.one;
			pai_pre pa = temp.GetComponent<pai_pre>();
			if(pa!=null)
			{
				pa.InitPai(Result,m_DoubleIndex,m_PaiAdd);
			}
			m_PaiAdd++;
		}
		//HandleEventMsg事件的处理函数
		public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
		{
			if(EventId == EM_GAMEEVENT.EscCloseAlert)
			{
							
			}
			else if(EventId == EM_GAMEEVENT.DoubleGame)
			{
				// Starts the 3 s flip timer and keeps the start sound's source so the flip can
				// stop it.
				m_IfDelayFanPai = true;
				FanPaiEff.SetActive(true);
				
				m_EffSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(DoubleGameStartEff,false);	
			}
		}
        /// <summary>
        ///接收弹出框显示信息
        /// </summary>
        /// <param name="Parameter">Parameter.</param>
        public void F_ShowAlert (string Parameter)
        {
            			
        }
        /// <summary>
        /// 弹出框关闭时执行	
        /// </summary>
        public void F_ClosedAlert ()
        {	
			// An outside close takes the same path as the timer close, so the return value still
			// follows m_IfWin.
			safeUseDB();
			
			OnClickClose();
        }
		private void OnClickClose()
		{
			UnregisterObjEvent(this);
			// 0 means no round has resolved since this view started.
			if(m_IfWin==0)
			{
				m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
			}
			else
			{
				m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.OK, string.Empty, string.Empty);
			}

		}
	
		private void OnClick1(){
			// The six choice handlers differ only in the index they store. Each hides the effects
			// and disables every choice button and Take, so no second request starts before the
			// result. It then passes the index to the server call. The stored index later picks
			// the x2 or x4 multiplier and is handed to the created card.
			WinEff.SetActive(false);
			StartEff.SetActive(false);
			for(int i = 0;i<BtnGame.Length;i++)
			{
				BtnGame[i].enabled = false;
			}
			
			TakeObj.SetActive(false);
			
			m_DoubleIndex = 1;
			m_ControlMgr.m_DBMgr.m_slotsDB.F_DoubleGameServer(m_DoubleIndex);
		}
		private void OnClick2(){
			WinEff.SetActive(false);
			StartEff.SetActive(false);
			for(int i = 0;i<BtnGame.Length;i++)
			{
				BtnGame[i].enabled = false;
			}
			
			TakeObj.SetActive(false);
			
			m_DoubleIndex = 2;
			m_ControlMgr.m_DBMgr.m_slotsDB.F_DoubleGameServer(m_DoubleIndex);
		}
		private void OnClick3(){
			WinEff.SetActive(false);
			StartEff.SetActive(false);
			for(int i = 0;i<BtnGame.Length;i++)
			{
				BtnGame[i].enabled = false;
			}
			
			TakeObj.SetActive(false);
			
			m_DoubleIndex = 3;
			m_ControlMgr.m_DBMgr.m_slotsDB.F_DoubleGameServer(m_DoubleIndex);
		}
		private void OnClick4(){
			WinEff.SetActive(false);
			StartEff.SetActive(false);
			for(int i = 0;i<BtnGame.Length;i++)
			{
				BtnGame[i].enabled = false;
			}
			
			TakeObj.SetActive(false);
			
			m_DoubleIndex = 4;
			m_ControlMgr.m_DBMgr.m_slotsDB.F_DoubleGameServer(m_DoubleIndex);
		}
		private void OnClick5(){
			WinEff.SetActive(false);
			StartEff.SetActive(false);
			for(int i = 0;i<BtnGame.Length;i++)
			{
				BtnGame[i].enabled = false;
			}
			
			TakeObj.SetActive(false);
			
			m_DoubleIndex = 5;
			m_ControlMgr.m_DBMgr.m_slotsDB.F_DoubleGameServer(m_DoubleIndex);
		}
		private void OnClick6(){
			WinEff.SetActive(false);
			StartEff.SetActive(false);
			for(int i = 0;i<BtnGame.Length;i++)
			{
				BtnGame[i].enabled = false;
			}
			
			TakeObj.SetActive(false);
			
			m_DoubleIndex = 6;
			m_ControlMgr.m_DBMgr.m_slotsDB.F_DoubleGameServer(m_DoubleIndex);		
		}
		//界面说明按钮
		private void OnClickInfo()
		{
			// Only shows or hides the rules panel; game state is untouched.
			InfoObj.SetActive(true);
		}	
		//界面说明关闭按钮	
		private void OnClickBack()
		{
			InfoObj.SetActive(false);
		}
}
