/*
 * Animates one collected icon flying from its spawn point to a target. Alight_pre calls F_InitIcon
 * to pick the effect variant, then F_InitPos to set the path. After a 0.5 s delay, Update starts
 * the position and scale tweens. When the tween finishes, TweenFinished moves the icon under
 * "AlightBar", and for the free-spin variant it adds one to the free spin count.
 */
using UnityEngine;

public class AlightSpriteIcon_pre : ViewBase, EventHandler {

	private float m_DelayTime = 0.5f;
	private bool m_IfStartMove = false;
	/// <summary>
	/// Set by F_InitPos; while true, Update counts toward m_DelayTime before the tweens start.
	/// </summary>
	private bool m_IfDelay = false;
	private float m_DelayTimeGo = 0;

	public GameObject[] EffLists;

	public GameObject EffObj;

	public TweenPosition DiaPointAnim;
	public TweenScale DiaPoingScale;
	private AudioClip m_AlightFlyAudio;
	private AudioClip m_AlightFlyEndAudio;
	private AudioSource m_Source;
	
	// Use this for initialization
	void Start () {
		safeUseDB();
		RegisterEventHandle (EM_GAMEEVENT.SpinEnd, this);
	}
	
	// Update is called once per frame
	void Update () {
		if(m_IfDelay)
		{
			m_DelayTimeGo += Time.deltaTime;
			if(m_DelayTimeGo>m_DelayTime)
			{
				m_DelayTimeGo = 0;
				m_IfDelay = false;
				m_IfStartMove = true;
			}
		}

		// Runs once per flight: the flag is cleared immediately, so the tweens are enabled and the
		// sound plays only once.
		if(m_IfStartMove){
			EffObj.SetActive(false);
			m_IfStartMove = false;
			DiaPointAnim.enabled = true;
			DiaPoingScale.enabled = true;
			PlayAlightFlyAudioSound();
		}
	}

	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		// At spin end, the first effect's sprite animation starts and the free-spin label effect
		// switched on in F_InitPos is turned off.
		if(EventId == EM_GAMEEVENT.SpinEnd){
			EffLists[0].GetComponent<UISpriteAnimation>().enabled = true;
			GameObject.Find("FreeSpinNumLable").GetComponent<FreeSpinNumLable_pre>().SetFreeSpinNumLableEff(false);
		}
	}

	/// <summary>
	/// Index 1 is the free-spin variant: it shrinks from 1.5 to 0 after a 0.2 s delay instead of
	/// using the prefab's scale tween settings.
	/// </summary>
	public void F_InitIcon(int index){
		safeUseDB();
		EffLists[index].SetActive(true);
		if(index == 1){
			DiaPoingScale.delay = 0.2f;
			DiaPoingScale.from = new Vector3(1.5f,1.5f,1.5f);
			DiaPoingScale.to = new Vector3(0f,0f,0f);
		}
	}

	public void F_InitPos(float fromX,float fromY,float toX,float toY,float duration)
	{
		// Both ends sit at z -50, and the scale tween shares the same duration so the size change
		// ends with the flight.
		DiaPointAnim.from = new Vector3 (fromX, fromY, -50);
		DiaPointAnim.to = new Vector3 (toX, toY, -50);
		DiaPointAnim.duration = duration;
		DiaPoingScale.duration = duration;
		m_IfDelay = true;

		// The free-spin label effect is turned on only for icons whose index-1 effect is active.
		if(EffLists[1].activeSelf){
			GameObject.Find("FreeSpinNumLable").GetComponent<FreeSpinNumLable_pre>().SetFreeSpinNumLableEff(true);
		}
	}


	
	void TweenFinished()
	{
		transform.parent = GameObject.Find("AlightBar").transform;
		PlayAlightFlyEndSound();
		if(EffLists[1].activeSelf){
			setFreeSpinNum();
		}
	}
	
	
	
	private void setFreeSpinNum()
	{
		// Reads the label as an integer and writes it back plus one, so "3" becomes "4".
		GameObject.Find("FreeSpinNum").GetComponent<ShowFreeSpin_pre>().FreeNumAllLab.text =(int.Parse(GameObject.Find("FreeSpinNum").GetComponent<ShowFreeSpin_pre>().FreeNumAllLab.text)+1).ToString();
	}

	//播放黄砖石飞行音效
	public void PlayAlightFlyAudioSound()
	{
		string resName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		
		if (m_Source != null && m_Source.isPlaying) {
			m_Source.Stop ();
		}
		if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(resName, "AlightFly") != null)
		{
			m_AlightFlyAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(resName, "AlightFly");
		}
		if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect!=0)
		{
			m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AlightFlyAudio,false);
		}
	}

	//播放黄砖石飞行到终点音效
	public void PlayAlightFlyEndSound()
	{
		string resName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		
		if (m_Source != null && m_Source.isPlaying) {
			m_Source.Stop ();
		}
		if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(resName, "AlightFlyEnd") != null)
		{
			m_AlightFlyEndAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(resName, "AlightFlyEnd");
		}
		if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect!=0)
		{
			m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AlightFlyEndAudio,false);
		}
	}

	private void OnDestroy()
	{
		//删除掉注册游戏的逻辑事件
		UnregisterObjEvent(this);
	}
}
