/*
 * Runs a pick-style bonus round in which icons fall in waves and the player's picks reveal prizes.
 * A web request fetches the whole outcome in advance: a comma-separated list of pick results, the
 * number of picks, the total win and an optional new gold balance. Each call to F_GetGameSelNum
 * consumes the next entry of that list. When picks run out, a CheckAlightIconBoom event leads to
 * BonusEnd, then DoubleAnim, then MoveEnd. After that, Update counts the shown win up to the
 * server total, and CloseBonus pays it out and destroys the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

public class AlightBonus_pre : ViewBase , EventHandler {

	public GameObject PlayMain;
	public GameObject EndMain;
	public UILabel NumberLabel;
	public UILabel DoubleLabel;
	public GameObject DoubleObj;

	public TweenPosition DoubleMoveTween;
	public TweenRotation DoubleRotationTween;
	public TweenScale DoubleScaleTween;
	public GameObject DoubleTweenEff;

	public UILabel WinLabel;
	public GameObject WinObj;

	public GameObject FlyIcon;
	public List<GameObject> FlyIconList = new List<GameObject>();
	public Transform IconFatherTf;

	public UILabel EndLable;

	public GameObject LockUI;

	public GameObject StartObject;
	public GameObject StartButton;
	public GameObject StartLable;

	public GameObject StartEgg;
	public GameObject StartEggEff;
	public GameObject StartEnterEff;

	/// <summary>
	/// Holds the last server response; MiniInfo_CallBack selects the "result" node from it.
	/// </summary>
	private XmlDocument m_xmlDoc = new XmlDocument();  
	/// <summary>
	/// Pick outcomes in server order; m_selectScore is the read cursor into this list.
	/// </summary>
	private List<string> m_PointSort=new List<string>();
	private int m_SelectTime = 0;
	private int m_SelectMax = 0;
	private int m_GetScoreNum = 0;
	private bool m_isPlayEnd = false;
	private int m_selectScore = 0;
	private string m_LeftPicks = "0";
	private string m_LeftMutil = "x1";
	public string AddPicks = "0";
	public string AddMutil = "1";

	private float CreatTimeGo = 0f;
	public float CreatTime = 1.5f;
	private bool canCreat = false;

	private float m_PlayerScore = 0f;
	private float nowScore = 0f;
	private bool CanAddMoneyEnd = false;
	private bool HasEnter = false;
	List<float> IconPosXList = new List<float>();
	private float AddMoneySpeed=0f;

	private int number = 15;
	private int doubleint = 1;

	//游戏背景音乐
	private AudioClip m_AlightBonusAudio;
	//游戏背景音乐2(结束)
	private AudioClip m_AlightBonusEndAudio;
	//小游戏开始音乐
	private AudioClip m_AlightStartBonusAudio;
	private AudioSource m_Source;

	void Start () {
		safeUseDB ();
		
		RegisterEventHandle(EM_GAMEEVENT.CheckAlightIconBoom,this);
		
		F_GetMiniGameInfo();
		//播放小游戏开始音乐
		PlayAlightStartBonusSound();
	}

	public void F_GetMiniGameInfo()
	{
		ResetGameInfo();
		// The reply arrives later in MiniInfo_CallBack, so the pick data is empty until then.
		NetManager.RequestCallbackStringTable backfun = MiniInfo_CallBack;
		Hashtable MiniInfo = new Hashtable ();
		MiniInfo.Add ("sid", m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.Id);			
		//获取aid
		MiniInfo.Add ("aid", m_ControlMgr.m_DBMgr.m_LvDB.V_FBAccount);
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult ("speacial", MiniInfo, backfun, true);
	}

	private void MiniInfo_CallBack(string xml)
	{
		// With no resolver set, external references in the response are not resolved while
		// parsing.
		m_xmlDoc.XmlResolver = null;
		m_xmlDoc.LoadXml(xml);
		
		Debug.Log ("小游戏：" + xml);  
		XmlNode xmwin = m_xmlDoc.SelectSingleNode ("result");
		if(xmwin != null)
		{
			// Entries are either a plain number (a prize) or "M_n" / "P_n" tokens that
			// F_GetGameSelNum interprets.
			string[] m_NumStr=xmwin.Attributes["num"].Value.Split(',');
			m_PointSort=new List<string>(m_NumStr);
			m_SelectMax=int.Parse(xmwin.Attributes["numFlag"].Value);

			NumberLabel.text = xmwin.Attributes["numFlag"].Value;
			m_LeftPicks = m_SelectMax.ToString();
			m_LeftMutil = "x1";
			m_GetScoreNum=int.Parse(xmwin.Attributes["win"].Value);
			if(xmwin.Attributes["gold"]!=null)
			{
				long playergold=long.Parse(xmwin.Attributes["gold"].Value);
				m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayerPoint(playergold);
			}

			// The play area appears 3 seconds after the data arrives, not as soon as it arrives.
			Invoke("PlayMainActive",3f);
		}
	}

	private void PlayMainActive()
	{
		PlayMain.SetActive(true);
	}


	private void ResetGameInfo()
	{
	}

	/// <summary>
	/// Consumes the next outcome and returns a positive prize, -1 for a multiplier ("M_2" sets the
	/// shown multiplier to "x2") or -2 for extra picks ("P_3" adds 3 to m_SelectMax). Only positive
	/// prizes add to m_PlayerScore, and only before the round has ended. For example, with numFlag
	/// 5 the first call shows 5, then sets m_SelectTime to 1 and the pending label to "4". The
	/// labels refresh one second later through SetLable. When the count reaches the maximum, input
	/// is locked and spawning stops.
	/// </summary>
	public int F_GetGameSelNum()
	{
		NumberLabel.text = (m_SelectMax - m_SelectTime).ToString();
		
		int ret = 0;
		if(m_selectScore<m_PointSort.Count)
		{
			string reInfo = m_PointSort[m_selectScore];
			string[] ar = reInfo.Split ('_');
			if(ar.Length==2)
			{
				if(ar[0]=="M")
				{
					m_LeftMutil="x"+ar[1];
					AddMutil=ar[1];
					ret=-1;
				}
				else if(ar[0]=="P")
				{
					m_SelectMax=m_SelectMax+int.Parse(ar[1]);
					AddPicks=ar[1];
					ret=-2;
				}
			}
			else
			{
				ret=int.Parse(reInfo);
			}
			m_selectScore++;
		}
		else
		{
			Debug.LogError("当前选择次数大于可选次数");
		}
		
		if(!m_isPlayEnd)
		{
			if(ret>0)
			{
				m_PlayerScore+=ret;
			}
		}
		
		// This check runs before the increment, so m_isPlayEnd becomes true only on a call made
		// after the count has already reached the maximum.
		if(m_SelectTime>=m_SelectMax)
		{
			m_isPlayEnd=true;
		}
		
		m_SelectTime++;

		m_LeftPicks = (m_SelectMax - m_SelectTime).ToString();
		Invoke("SetLable",1f);

		if(m_SelectMax==m_SelectTime){
			LockUI.SetActive(true);
			canCreat = false;
		}

		return ret;
	}

	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		if(EventId == EM_GAMEEVENT.CheckAlightIconBoom)
		{
			// Fires only once every pick is used; the 0.5 s delay lets the current icon finish
			// before the round ends.
			if(m_SelectTime>=m_SelectMax)
			{
				LockUI.SetActive(true);
				canCreat = false;
				Invoke("BonusEnd",0.5f);
			}
		}
	}

	/// <summary>
	/// Swaps the start egg for the entry effect and enables spawning; the start object is removed
	/// half a second later.
	/// </summary>
	private void StartMiniGame()
	{
		//播放小游戏背景音乐
		PlayAlightBonusSound();

		StartEgg.SetActive(false);
		StartEggEff.SetActive(false);
		StartEnterEff.SetActive(true);
		canCreat = true;
		StartButton.SetActive(false);
		StartLable.SetActive(false);
		
		Destroy(StartObject,0.5f);
		IconFatherTf.gameObject.SetActive(true);
	}

	void Update () {
		// Every CreatTime seconds (1.5 by default) a new wave of icons is spawned.
		if(canCreat){
			CreatTimeGo += Time.deltaTime;
			if(CreatTimeGo >= CreatTime){
				CreatTimeGo = 0;
				CreatIcon();
			}
		}

		if(CanAddMoneyEnd)
		{
			// Counts up at AddMoneySpeed per second until within 10 of the total, then snaps to
			// the exact total and schedules CloseBonus 3 seconds later.
			if(m_GetScoreNum > m_PlayerScore + 10)
			{
				m_PlayerScore = m_PlayerScore + AddMoneySpeed * Time.deltaTime;
				EndLable.text = m_PlayerScore.ToString ("n0");
			}
			else
			{
				EndLable.text = m_GetScoreNum.ToString ("n0");
				CanAddMoneyEnd = false;
				Invoke("CloseBonus",3);
			}
		}
	}

	private void SetLable()
	{
		NumberLabel.text = m_LeftPicks;
		DoubleLabel.text = m_LeftMutil;
		WinLabel.text = m_PlayerScore.ToString ("n0");
	}

	private void CreatIcon()
	{
		// Integer Random.Range excludes its maximum, so each wave has 2 to 4 icons.
		int theNeedNum = Random.Range(2,5);
		while(FlyIconList.Count < theNeedNum)
		{
			// Gives seven columns from -330 to 330 in steps of 110; y is 0 to 100 in steps of 20,
			// raised by 400.
			float x = Random.Range(-3,4) * 110;
			float y = Random.Range(0,6) * 20;
			// Column reuse is skipped, so icons in one wave never share an x position.
			if(!IconPosXList.Contains(x)){
				GameObject g = Instantiate (FlyIcon) as GameObject;
				g.transform.parent = IconFatherTf;
				g.transform.localPosition = new Vector3(x,y + 400,1);
				
				float sca = Random.Range(1,1.3f);
				g.transform.localScale = new Vector3(sca,sca,1);
				FlyIconList.Add(g);
				IconPosXList.Add(x);
			}
		}
		
		// Both lists only track the current wave, so they are emptied for the next call.
		FlyIconList.Clear();
		IconPosXList.Clear();
	}

	public void BonusEnd()
	{
		// BonusEnd can be reached more than once; this flag makes only the first call act.
		if(HasEnter){
			return ;
		}
		HasEnter = true;
		// The speed equals the remaining gap, so the count-up in Update takes about one second.
		// For example, a total of 1000 and a shown 400 give 600 per second.
		AddMoneySpeed = m_GetScoreNum - m_PlayerScore;
		EndLable.text = WinLabel.text;
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.AllAlightIconBoom, null, null);//让砖石飞
		WinLabel.gameObject.SetActive(false);
		WinObj.SetActive(false);

		EndMain.SetActive(true);

		Invoke("DoubleAnim",2f);

		//播放小游戏结束音乐
		PlayAlightBonusEndSound();
	}

	public void DoubleAnim(){
		DoubleMoveTween.enabled = true;
		DoubleRotationTween.enabled = true;
		DoubleScaleTween.enabled = true;
		DoubleTweenEff.SetActive(true);
	}

	/// <summary>
	/// Hides the multiplier object and starts the count-up in Update.
	/// </summary>
	public void MoveEnd(){
		DoubleObj.SetActive(false);
		CanAddMoneyEnd = true;
	}

	public void CloseBonus(){
		// Hands the server total to the main game, then allows spinning again before this object
		// is destroyed.
		m_ControlMgr.m_EventMgr.SendEvent (EM_GAMEEVENT.OnlyAddCoinAdmin, 
		                                   m_GetScoreNum.ToString(),
		                                   "false");//"false"表示小游戏加钱不走爆炸砖石
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CanSpin,null,null);
		GameObject.Destroy (this.gameObject);
	}

	//播放小游戏开始背景音乐(开始)
	public void PlayAlightStartBonusSound()
	{
		string resName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		
		// Each of the three sound methods stops the previous clip first, so only one bonus track
		// plays at a time.
		if (m_Source != null && m_Source.isPlaying) {
			m_Source.Stop ();
		}
		// If the pack lacks the clip, the field keeps its previous value.
		if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(resName, "AlightBonusStartBG") != null)
		{
			m_AlightStartBonusAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(resName, "AlightBonusStartBG");
		}
		// The clip plays only when the effect setting is nonzero.
		if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect!=0)
		{
			m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AlightStartBonusAudio,false);
		}
	}

	//播放小游戏背景音乐(开始)
	public void PlayAlightBonusSound()
	{
		string resName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		
		if (m_Source != null && m_Source.isPlaying) {
			m_Source.Stop ();
		}
		if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(resName, "AlightBonusBG") != null)
		{
			m_AlightBonusAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(resName, "AlightBonusBG");
		}
		if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect!=0)
		{
			// Unlike the start and end clips, this track passes true to F_PlayNewAudioClip.
			m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AlightBonusAudio,true);
		}
	}

	//播放小游戏背景音乐（结束）
	public void PlayAlightBonusEndSound()
	{
		string resName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		
		if (m_Source != null && m_Source.isPlaying) {
			m_Source.Stop ();
		}
		if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(resName, "AlightBonusEndBG") != null)
		{
			m_AlightBonusEndAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(resName, "AlightBonusEndBG");
		}
		if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect!=0)
		{
			m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AlightBonusEndAudio,false);
		}
	}


	private void OnDestroy()
	{
		//删除掉注册游戏的逻辑事件
		UnregisterObjEvent(this);
	}
}
