/*
 * Moves one jumping effect through a chain of hops listed in PosArr, where each entry has the form
 * index_change. JumpWild_pre clones this object, fills PosArr and calls SetPos. RefurbishPos then
 * aims the DiaPointAnim tween at the next entry and arms a wait. Update waits, turns toward the
 * target and starts the tween. MoveTweenEnd schedules CreatWild, which spawns a clone picked by
 * the change code and calls RefurbishPos again. When the entries run out, JumpOut and MoveEnd fire
 * on timers, and MoveEnd reports back to the parent. jumpWildEnd starts every spawned animation,
 * and StartSpin destroys them along with this object.
 */
using UnityEngine;
using System.Collections.Generic;

public class JumpEffArr_pre : ViewBase, EventHandler
{
	public Animator	animator;	
	public GameObject JumpEff;
	public GameObject[] EffArr;
	public GameObject JumpAminObj;
	public GameObject WildAnim;
	public GameObject MoveWildAnim;

	public GameObject frogPic;

	public string[] PosArr;

	public TweenPosition DiaPointAnim;

	/// <summary>
	/// The spawned clones are parented beside this object rather than under it, so these lists are
	/// the only way CleanIcon and PlayWildAnimList can reach them.
	/// </summary>
	private List<GameObject> WildAnimList=new List<GameObject>();
	private List<GameObject> MoveWildAnimList=new List<GameObject>();
	private bool m_IfStartMove;
	/// <summary>
	/// RefurbishPos sets this flag and Update clears it once the wait has passed.
	/// </summary>
	private bool m_IfDelay;			//是否在冷却中
	
	private Vector3 NextPos;
	private int NextChange;
	private GameObject Eff;
	/// <summary>
	/// Update makes a hop once m_DelayTimeGo exceeds m_DelayTime. Because the timer starts at 1,
	/// the first wait is about 1.5 seconds. Later waits start from 0, which gives 2.5 seconds, or
	/// from 1.5 after CreatWild case 0, which gives 1 second.
	/// </summary>
	private float m_DelayTime = 2.5f;
	private float m_DelayTimeGo = 1f;
	private float rotateSpeed = 123.456f;
	/// <summary>
	/// This is the key of this effect in JumpWildIconPos; MoveEnd removes it.
	/// </summary>
	private int loacalPos;
	/// <summary>
	/// Counts how many PosArr entries RefurbishPos has already consumed.
	/// </summary>
	private int WildNum;
	private int NowIconNum;
	private float moveTime = 0.5f;


	private AudioClip m_JumpEffAudio;	
	private AudioClip m_JumpEffEndAudio;	
	private AudioClip m_JumpEffCreatAudio;	
	private AudioClip m_CreatIconAudio1;	
	private AudioClip m_CreatIconAudio2;	
	private AudioClip m_CreatIconAudio3;	
	private AudioSource m_Source;
	
	/// <summary>
	/// CreatJumpEff calls SetPos right after Instantiate, so the position is already set by the
	/// time Start drops the first WildAnim clone here.
	/// </summary>
	void Start()
	{	
		this.safeUseDB();
		// V_JumpWildNum selects which EffArr element is shown, and JumpOut later scales that same
		// element.
		EffArr[(int)m_ControlMgr.m_DBMgr.m_slotsDB.V_JumpWildNum].SetActive(true);
		RegisterEventHandle(EM_GAMEEVENT.jumpWildEnd, this);//结束
		RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);//转动
		this.PlayJumpEffCreatSound();
		
		GameObject aa=Instantiate(WildAnim) as GameObject;
		aa.transform.parent=this.transform.parent;
		aa.transform.localScale=new Vector3(1f,1f,1f);
		aa.transform.localPosition=new Vector3(this.transform.localPosition.x,this.transform.localPosition.y,this.transform.localPosition.z+0.1f);
		WildAnimList.Add(aa);
	}

	//消息处理函数
	public void HandleEventMsg(EM_GAMEEVENT EventId,string Parameter1,string Parameter2)
	{	
		// JumpWild_pre.CheckMoveEnd sends jumpWildEnd once every effect has removed its key.
		if(EventId == EM_GAMEEVENT.jumpWildEnd)
		{
			this.PlayWildAnimList();
		}
		if(EventId == EM_GAMEEVENT.StartSpin)
		{
			this.CleanIcon();
		}
		
	}

	private void PlayWildAnimList()
	{
		if(WildAnimList.Count!=0)
		{
			foreach(GameObject GG in WildAnimList)
			{
				GG.GetComponentInChildren<UISpriteAnimation>().enabled=true;
			}
		}
		if(MoveWildAnimList.Count!=0)
		{
			foreach(GameObject GG in MoveWildAnimList)
			{
				
					// A move clone can have several animated children, or fewer if CreatWild
					// destroyed some, so each remaining one is enabled.
					for(int i=0;i<GG.GetComponentsInChildren<UISpriteAnimation>().Length;i++)
					{
						GG.GetComponentsInChildren<UISpriteAnimation>()[i].enabled=true;
					}
				
			}
		}
	}


	public void SetPos(int indexPos)
	{
		loacalPos=indexPos;
		this.transform.localPosition=m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(loacalPos);
		RefurbishPos();
	}

	void RefurbishPos()
	{
		if(WildNum<PosArr.Length)
		{
			// For example, the entry "7_2" gives NowIconNum 7 and NextChange 2. An entry without
			// an underscore or with non-numeric parts throws.
			string[] aa=PosArr[WildNum].Split('_');
			NowIconNum=int.Parse(aa[0]);
			NextPos=m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(NowIconNum);
			NextChange=int.Parse(aa[1]);
		
			DiaPointAnim.from=this.transform.localPosition;
			// The tween always ends at z -20, whatever z the grid position has.
			DiaPointAnim.to=new Vector3(NextPos.x,NextPos.y,-20);
			DiaPointAnim.duration=this.moveTime;
			// This only arms the wait; Update starts the tween once the wait is over.
			this.m_IfDelay = true;
			WildNum++;
		}else {
			// With no entries left, the tween is not armed again. JumpOut runs after 1.5 seconds
			// and MoveEnd one second after that.
			Invoke("JumpOut",1.5f);
			Invoke("MoveEnd",2.5f);
		}
	}

	void JumpOut()
	{
		this.EffArr[(int)m_ControlMgr.m_DBMgr.m_slotsDB.V_JumpWildNum].GetComponent<TweenScale>().enabled=true;
		this.PlayJumpEffAudioSound();
	}

	
	void Update()
	{
		if(this.m_IfDelay)									//冷却
		{
			this.m_DelayTimeGo += Time.deltaTime;	
			
			if(m_DelayTimeGo>m_DelayTime)
			{
				//计算转包2d2点夹角
				Vector3 v = new Vector3(NextPos.x-this.transform.localPosition .x,NextPos.y-this.transform.localPosition .y,0);
				float angle = Vector3.Angle(transform.up, v);
				Vector3 cross=Vector3.Cross(transform.up ,v);
				float sign=Mathf.Sign (Vector3.Dot(cross,transform.forward));
				angle*=sign;
				// Rotate adds to the current rotation, which is why MoveTweenEnd zeroes
				// JumpAminObj's angles before the next hop.
				JumpAminObj.transform.Rotate (JumpAminObj.transform.forward,angle);
				// Both branches keep the same 55 degree tilt; the positive side also turns the
				// picture 180 degrees about y.
				if(sign==-1)
				{
					this.frogPic.transform.localEulerAngles=new Vector3(0,0,55);
				}
				else
				{
					this.frogPic.transform.localEulerAngles=new Vector3(0,-180,55);
				}
				m_DelayTimeGo = 0f;
				this.m_IfDelay = false;
				this.m_IfStartMove = true;
				// MoveTweenEnd undoes both of these changes.
				JumpEff.SetActive(false);
				animator.SetBool("canJump",true);
			}
		}
	
		//开始移动
		if(this.m_IfStartMove)
		{
			// The flag is consumed in the same frame it is set, so the tween starts once per hop.
			// Reset and then Play(true) replay it forward from the from position set in
			// RefurbishPos.
			this.m_IfStartMove = false;
			this.PlayJumpEffAudioSound();
			this.DiaPointAnim.Reset();
			this.DiaPointAnim.Play(true);
		}
	}

	/// <summary>
	/// Clears the hop state and disables the tween until the next Reset, then hands off to
	/// CreatWild one second later.
	/// </summary>
	void MoveTweenEnd()
	{
		

		
		JumpAminObj.transform.localEulerAngles=new Vector3(0,0,0);
		JumpEff.SetActive(true);
		animator.SetBool("canJump",false);
		DiaPointAnim.enabled = false;
		Invoke("CreatWild",1);
		this.PlayJumpEffEndSound();
	}

	void CreatWild()
	{
		// Case 0 spawns nothing and shortens the next wait, 1 spawns a WildAnim clone and 2 a
		// MoveWildAnim clone. Any other value spawns nothing, but the chain still continues
		// through RefurbishPos.
		switch(NextChange)
		{
		case 0:
			m_DelayTimeGo=1.5f;
            this.PlayCreatIconSound1();
			break;
		case 1:
			GameObject aa=Instantiate(WildAnim) as GameObject;
			aa.transform.parent=this.transform.parent;
			aa.transform.localScale=new Vector3(1f,1f,1f);
			aa.transform.localPosition=new Vector3(this.transform.localPosition.x,this.transform.localPosition.y,this.transform.localPosition.z+0.1f);
			WildAnimList.Add(aa);
			    this.PlayCreatIconSound2();

			break;
		case 2:
			GameObject bb=Instantiate(MoveWildAnim) as GameObject;
			bb.transform.parent=this.transform.parent;
			bb.transform.localScale=new Vector3(1f,1f,1f);
			bb.transform.localPosition=new Vector3(this.transform.localPosition.x,this.transform.localPosition.y,this.transform.localPosition.z+0.1f);
			
			// Named children are removed according to the landing index; an index not listed keeps
			// every child.
			switch(NowIconNum)
			{
			case 0:
				Destroy(bb.transform.FindChild("JumpMoveWildAnim2").gameObject);
				Destroy(bb.transform.FindChild("JumpMoveWildAnim3").gameObject);

				break;
			case 1:
				Destroy(bb.transform.FindChild("JumpMoveWildAnim3").gameObject);
				
				break;
			case 2:
				Destroy(bb.transform.FindChild("JumpMoveWildAnim3").gameObject);
				
				break;
			case 3:
				Destroy(bb.transform.FindChild("JumpMoveWildAnim1").gameObject);
				Destroy(bb.transform.FindChild("JumpMoveWildAnim3").gameObject);
				break;
			case 4:
				Destroy(bb.transform.FindChild("JumpMoveWildAnim2").gameObject);
				break;
			case 7:
				Destroy(bb.transform.FindChild("JumpMoveWildAnim1").gameObject);
				
				break;
			case 8:
				Destroy(bb.transform.FindChild("JumpMoveWildAnim2").gameObject);
				
				break;
			case 11:
				Destroy(bb.transform.FindChild("JumpMoveWildAnim1").gameObject);
				break;
			case 12:
				Destroy(bb.transform.FindChild("JumpMoveWildAnim2").gameObject);
				break;
			case 15:
				Destroy(bb.transform.FindChild("JumpMoveWildAnim1").gameObject);
				break;
			case 16:
				Destroy(bb.transform.FindChild("JumpMoveWildAnim2").gameObject);
				Destroy(bb.transform.FindChild("JumpMoveWildAnim4").gameObject);
				break;
			case 17:
				Destroy(bb.transform.FindChild("JumpMoveWildAnim4").gameObject);
				break;
			case 18:
				Destroy(bb.transform.FindChild("JumpMoveWildAnim4").gameObject);
				break;
			case 19:
				Destroy(bb.transform.FindChild("JumpMoveWildAnim1").gameObject);
				Destroy(bb.transform.FindChild("JumpMoveWildAnim4").gameObject);
				break;

			}
			
			MoveWildAnimList.Add(bb);
			    this.PlayCreatIconSound3();

			break;
		}
		// Reads the next entry, or schedules the exit timers if none is left.
		RefurbishPos();


	}


	void MoveEnd()
	{
		// CheckMoveEnd counts the remaining keys, so the removal has to come before the call. The
		// parent is the JumpWild_pre that created this object.
		m_ControlMgr.m_DBMgr.m_slotsDB.JumpWildIconPos.Remove(loacalPos);
		this.transform.parent.gameObject.GetComponent < JumpWild_pre>().CheckMoveEnd();
	}

	/// <summary>
	/// The clones live under this object's parent, so they must be destroyed explicitly before this
	/// object is.
	/// </summary>
	void CleanIcon()
	{

		if(WildAnimList.Count!=0)
		{
			foreach(GameObject GG in WildAnimList)
			{
				Destroy(GG.gameObject);
			}
		}
		if(MoveWildAnimList.Count!=0)
		{
			foreach(GameObject GG in MoveWildAnimList)
			{
				Destroy(GG.gameObject);
			}
		}
		MoveWildAnimList.Clear();
		WildAnimList.Clear();
		Destroy(this.gameObject);
				
	

	}

	
	/// <summary>
	/// 播放青蛙跳动声音
	/// </summary>
	void PlayJumpEffAudioSound()
	{
		// The clip comes from the current mission's resource pack. If the pack has none, the field
		// keeps whatever it held before, which may be nothing on the first call.
		string nowMissionKey = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;

		// Only the jump and jump-end sounds are kept in m_Source, so each cuts off the other;
		// creation and icon sounds are never stopped.
		if (m_Source != null && m_Source.isPlaying == true)
		{
			m_Source.Stop();
		}

		if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(nowMissionKey, "JumpEffAudio") != null)
			m_JumpEffAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(nowMissionKey, "JumpEffAudio");

		// When V_Effect is 0 nothing plays, though the clip is still looked up.
		if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
		{
			m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_JumpEffAudio, false);
		}

	}

	void PlayJumpEffEndSound()
	{
		string nowMissionKey = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		
		if (m_Source != null && m_Source.isPlaying == true)
		{
			m_Source.Stop();
		}
		
		if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(nowMissionKey, "JumpEffEndAudio") != null)
			m_JumpEffEndAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(nowMissionKey, "JumpEffEndAudio");
		
		if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
		{
			m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_JumpEffEndAudio, false);
		}
		
	}

	void PlayJumpEffCreatSound()
	{
		string nowMissionKey = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
				
		if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(nowMissionKey, "JumpEffCreatAudio") != null)
			m_JumpEffCreatAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(nowMissionKey, "JumpEffCreatAudio");
		
		if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
		{
			m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_JumpEffCreatAudio, false);
		}
		
	}

	/// <summary>
	/// Follows the same pattern as the jump sounds but leaves m_Source alone; each icon sound
	/// belongs to one CreatWild case.
	/// </summary>
	void PlayCreatIconSound1()
	{
		string nowMissionKey = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		
		if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(nowMissionKey, "CreatIconAudio1") != null)
			m_CreatIconAudio1 = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(nowMissionKey, "CreatIconAudio1");
		
		if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
		{
			m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_CreatIconAudio1, false);
		}
		
	}

	void PlayCreatIconSound2()
	{
		string nowMissionKey = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		
		if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(nowMissionKey, "CreatIconAudio2") != null)
			m_CreatIconAudio2 = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(nowMissionKey, "CreatIconAudio2");
		
		if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
		{
			m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_CreatIconAudio2, false);
		}
		
	}

	void PlayCreatIconSound3()
	{
		string nowMissionKey = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		
		if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(nowMissionKey, "CreatIconAudio3") != null)
			m_CreatIconAudio3 = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(nowMissionKey, "CreatIconAudio3");
		
		if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
		{
			m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_CreatIconAudio3, false);
		}
		
	}

	/// <summary>
	/// Unregistering keeps a destroyed effect from receiving any later jumpWildEnd or StartSpin.
	/// </summary>
	void OnDestroy()
	{
		this.UnregisterObjEvent(this);
	}

}
