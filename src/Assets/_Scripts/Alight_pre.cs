/*
 * Drives the collected-icon flight for the current mission. InitScr registers for spin events and
 * creates the fly effect chosen by V_AlightEffNum, along with that variant's timings. On
 * hasAlightFly, HasFly extends the stop-spin time and, after a delay, creates one icon per
 * AlightIconPos entry. Update then launches them one at a time every FlyTime seconds toward their
 * targets. Starting a new spin destroys the previous icons, and AlightFlyEnd hides the effect.
 */
using UnityEngine;
using System.Collections.Generic;
public class Alight_pre : ViewBase , EventHandler{

	private float InitSlumpPointTime = 0.5f;
	private float KeepSpinTime = 0.8f;
	public GameObject[] FlyEff;
	private GameObject FlyObj;
	public GameObject SlumpObj;
	public GameObject MiniGame;
	public GameObject Father;
	public GameObject UpFather;
	public UILabel DengLongLab;
	public int FreeSpinNum = 0;
	/// <summary>
	/// Parallel to AlightSpritePosList: entry k of each list is the same icon and its flight
	/// target.
	/// </summary>
	private List<AlightSpriteIcon_pre> AlightSpriteIconList=new List<AlightSpriteIcon_pre>();
	private List<Vector3> AlightSpritePosList = new List<Vector3>();
	/// <summary>
	/// Running offset for icon spawn positions; InitSlumpPoint resets it before each batch.
	/// </summary>
	float x = 0;
	float y = 0;
	float z = -5;

	private MissionDB.MissionInfo m_myMission; 
	
	private float duration = 0.6f;
	private float x2 = 0;
	private float FlyTime = 0.8f;
	private float FlyTimeGo = 0;
	private bool canFly = false;

	public GameObject MainEff1;
	public GameObject MainEff2;

	//砖石飞行音乐
	private AudioClip m_AlightEffAudio;
	
	private AudioSource m_Source;

	// Use this for initialization
	public void InitScr (GameObject father) {
		safeUseDB();
		RegisterEventHandle (EM_GAMEEVENT.StartSpin, this);
		RegisterEventHandle (EM_GAMEEVENT.hasAlightFly, this);
		RegisterEventHandle (EM_GAMEEVENT.AlightFlyEnd, this);
		m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;

		InitBG ();
		SetAddFreeSpinNum ();
		// V_AlightEffNum is parsed as an index into FlyEff, and the switch below selects the
		// matching timings.
		FlyObj = Instantiate (FlyEff [int.Parse (m_ControlMgr.m_DBMgr.m_slotsDB.V_AlightEffNum)]) as GameObject;
		FlyObj.transform.SetParent (this.transform);
		FlyObj.transform.localPosition = new Vector3 (0f, 0f, -520f);
		FlyObj.transform.localScale = new Vector3 (1f, 1f, 1f);
		FlyObj.SetActive (false);

		switch (m_ControlMgr.m_DBMgr.m_slotsDB.V_AlightEffNum) {
		case "0":
			x2 = 0;
			duration = 0.6f;
			KeepSpinTime = 0.8f;
			FlyTime = 0.8f;
			InitSlumpPointTime = 0.5f;
			MainEff1.SetActive(true);
			MainEff2.SetActive(true);
			break;
		case "1":
			x2 = -750;
			duration = 2f;
			KeepSpinTime = 0.5f;
			FlyTime = 0.2f;
			InitSlumpPointTime = 2f;
			MainEff1.SetActive(false);
			MainEff2.SetActive(false);
			break;
		case "2":
			x2 = 0;
			duration = 0.6f;
			KeepSpinTime = 0.8f;
			FlyTime = 1f;
			InitSlumpPointTime = 3f;
			MainEff1.SetActive(false);
			MainEff2.SetActive(false);
			break;
		default:
			break;
		}


	}

	private void InitBG(){

	}

	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2){
		if (EventId == EM_GAMEEVENT.StartSpin) {
			CleanIcon();
		}
		if (EventId == EM_GAMEEVENT.hasAlightFly) {
			HasFly();
		}
		if (EventId == EM_GAMEEVENT.AlightFlyEnd) {
			FlyEnd();
		}
	}

	//播放砖石飞行音效
	public void PlayAlightEffAudioSound()
	{
		if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AlightEffSource") != null)
		{
			m_AlightEffAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AlightEffSource");
		}
		if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect!=0)
		{
			m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AlightEffAudio,false);
		}
	}

	public void HasFly(){
		// Holds the reels for 3 seconds plus KeepSpinTime per icon; with variant "0" and 4 icons,
		// that is 4 × 0.8 + 3 = 6.2 s.
		m_ControlMgr.m_DBMgr.m_slotsDB.StopSpinTime = (m_ControlMgr.m_DBMgr.m_slotsDB.AlightIconPos.Count * KeepSpinTime) + 3f;
		FlyObj.SetActive (true);
		//播放砖石飞行音乐
		PlayAlightEffAudioSound();
		Invoke ("InitSlumpPoint", InitSlumpPointTime);
	}

	public void FlyEnd(){
		m_ControlMgr.m_DBMgr.m_slotsDB.StopSpinTime = 0f;
		FlyObj.SetActive (false);
	}

	public void HasMiniGame(){
		GameObject obj = Instantiate (MiniGame) as GameObject;
		obj.name = "AlightBonus";
		obj.transform.SetParent (this.transform);
		obj.transform.localPosition = new Vector3 (0f, 0f, -200f);
		obj.transform.localScale = new Vector3 (1f, 1f, 1f);
	}

	private void CleanIcon(){
		if (AlightSpriteIconList.Count == 0) {
			return ;
		}
		foreach(AlightSpriteIcon_pre obj in AlightSpriteIconList){
			Destroy(obj.gameObject);
		}
		AlightSpriteIconList.Clear();
		AlightSpritePosList.Clear();
	}

	private void InitSlumpPoint()
	{
		x = 0;
		y = 0;
		z = -5;
		
		// Each key is parsed as an icon position for the reward config, and each value is the
		// icon's kind; kind 1 targets a fixed point instead.
		foreach (string key in m_ControlMgr.m_DBMgr.m_slotsDB.AlightIconPos.Keys)
		{
			int index = m_ControlMgr.m_DBMgr.m_slotsDB.AlightIconPos[key];
			Vector3 pos;
			if(index!=1)
			{
				pos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex (int.Parse (key));
			}
			else
			{
				pos = new Vector3(-90,320,-10) ;
			}
			CreatSlumpObj(pos,index);
		}
		canFly = true;
	}
	
	public void CreatSlumpObj(Vector3 pos,int index)
	{
		// Each icon steps -30 to 29 from the previous one in x and y. z drops by 0.1 each time, so
		// later icons sit in front.
		x = x + Random.Range (-30, 30);
		y = y + Random.Range (-30, 30);
		z = z - 0.1f;
		
		GameObject obj = (GameObject)Instantiate (SlumpObj);
		obj.name = "CollectMoveIcon";
		obj.transform.parent = Father.transform;
		obj.transform.localPosition =  new Vector3(x, y, z);
		// Variant "1" moves icons 750 to the left and scatters them from -200 to 299 vertically.
		if(m_ControlMgr.m_DBMgr.m_slotsDB.V_AlightEffNum=="1"){
			obj.transform.localPosition = new Vector3(x + x2,y + Random.Range(-200,300),z) ;
		}
		if (index == 1) {
			obj.transform.localScale = new Vector3 (1.5f, 1.5f, 1.5f);
		} else {
			obj.transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
		}

		AlightSpriteIcon_pre script = obj.GetComponent<AlightSpriteIcon_pre>();
		// Only objects carrying AlightSpriteIcon_pre are added, and the script and target are
		// appended together so the two lists stay aligned.
		if(script != null) {
			AlightSpriteIconList.Add (script);
			AlightSpritePosList.Add(pos);
			script.F_InitIcon(index);
		}
	}

	void Update () {
		if (canFly) {
			FlyTimeGo += Time.deltaTime;
			if (FlyTimeGo >= FlyTime) {
				FlyTimeGo = 0;
				// Reparenting keeps the world position, so the localPosition read next is already
				// in UpFather's space.
				AlightSpriteIconList[i].transform.parent = UpFather.transform;
				AlightSpriteIconList[i].F_InitPos (AlightSpriteIconList[i].transform.localPosition.x, AlightSpriteIconList[i].transform.localPosition.y,
				                          AlightSpritePosList[i].x, AlightSpritePosList[i].y, duration);
				i = i + 1;
				if (i == AlightSpriteIconList.Count) {
					i = 0;
					canFly = false;
				}
			}
		}
	}
	/// <summary>
	/// Index of the next icon to launch; it returns to 0 after the last icon in the list.
	/// </summary>
	int i;
	
	public void SetAddFreeSpinNum() {
		DengLongLab.text = FreeSpinNum.ToString ();
	}

	void OnDestroy(){		
		// Empties the shared icon-position table so that later spins do not reuse these entries.
		m_ControlMgr.m_DBMgr.m_slotsDB.AlightIconPos.Clear ();
		UnregisterObjEvent (this);
	}

}
