/*
 * Runs the wild-prop reel sequence. Init registers for PropWildAnim, takes the wild count from
 * V_UseWildResult, and plays the matching burst effect and sound for WildTime[count-1] seconds.
 * When that time is up, Update hides the burst and StartAnim begins 15 to 19 rounds. Each round
 * sends one PropWildAnim event per chosen reel position, then waits for as many "0" replies before
 * starting the next round. Every round but the last uses random distinct positions; the last uses
 * the real wild positions. After the final round, a 0.5 second delay stops the wait sound,
 * broadcasts PropWildEndAnim, notifies the parent with EndWildProp and unregisters.
 */
using UnityEngine;
using System.Collections.Generic;

public class WildPropMain_pre : ViewBase,EventHandler
{
	public GameObject WildBg;
	public GameObject IconAdnim;
	public GameObject[] WildEff;
	public float[] WildTime;

	private GameObject m_Father;
	private bool m_IfWildEff = false;
	private float m_WIldEffGo = 0;
	private float m_WildEffTime = 0;
	private int m_WildPropScpListCount=0;

	private List<WildPropSon_pre> m_WildPropScpList=new List<WildPropSon_pre>();
	private List<int> m_WildPosList=new List<int>();
	private int m_WildIndex = 0;
	private int m_AnimTimes=0;
	int RandomNumWild = 0;
	int m_ReceiveNum = 0;
	//wild爆发后的延迟
	private bool m_IfWildDelay=false;
	private float m_WIldDelayGo=0;
	private float m_WildDelayTime=0.5f;
	
	public AudioClip[] m_Audios;
	private AudioSource m_Source;
	
	public AudioClip m_AudioWait;
	private AudioSource m_SourceWait;

	void Start () 
	{
		
	}
	
	void Update ()
	{
		if(m_IfWildEff)
		{
			m_WIldEffGo+=Time.deltaTime;
			if(m_WIldEffGo>=m_WildEffTime)
			{
				m_IfWildEff=false;
				m_WIldEffGo=0;
				
				WildBg.SetActive(false);

				// Uses the same index Init used, so Init must have run with at least one wild.
				WildEff[m_WildIndex-1].SetActive(false);
				StartAnim();
				StopDiamondStartEff();
				PlayDiamondStartEffWait();
			}
		}
		if(m_IfWildDelay)
		{
			m_WIldDelayGo+=Time.deltaTime;
			if(m_WIldDelayGo>=m_WildDelayTime)
			{
				m_WIldDelayGo=0;
				m_IfWildDelay=false;
				StopDiamondStartEffWait();
				//通知滚动条wild动画结束
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PropWildEndAnim, null, null);
				m_Father.SendMessage("EndWildProp");
				UnregisterObjEvent(this);
			}
		}
	}
	//退出框架管理，必须实现这个处理事件函数	
	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		if(EventId == EM_GAMEEVENT.PropWildAnim)
		{
			if(Parameter1=="0")
			{
				m_ReceiveNum++;
				// Only replies with Parameter1 "0" are counted. A round ends when the reply count
				// reaches the number of positions sent in it.
				if(m_ReceiveNum>=m_WildPosList.Count)
				{
					m_AnimTimes--;
					
					if (m_AnimTimes<=0)
					{
						m_ReceiveNum=0;
						m_IfWildDelay=true;
					}
					else
					{
						m_WildPosList.Clear();
						// m_AnimTimes counts down, so 1 marks the final round, which lands on the
						// positions stored in V_UseWildResult.
						if(m_AnimTimes==1)
						{
							m_WildPosList=m_ControlMgr.m_DBMgr.m_slotsDB.V_UseWildResult;
						}
						else
						{
							// Draws distinct random positions from 0 to V_AllIconCount-2 until
							// there is one per wild. There must be at least that many distinct
							// values, or the loop cannot finish.
							while(m_WildPosList.Count<m_WildIndex)
							{
								RandomNumWild=Random.Range(0,m_ControlMgr.m_DBMgr.m_slotsDB.V_AllIconCount-1);
								if(!m_WildPosList.Contains(RandomNumWild))
								{
									m_WildPosList.Add(RandomNumWild);
								}
							}
						}
						m_ReceiveNum=0;
						for(int i = 0;  i < m_WildPosList.Count;i++)
						{
							m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PropWildAnim, m_AnimTimes.ToString(), m_WildPosList[i].ToString());
						}
					}
				}
			}
		}
	}
	
	private void StartAnim()
	{
		// The integer overload excludes the upper bound, so this gives 15 to 19 rounds.
		m_AnimTimes = Random.Range(15, 20);
		m_WildPosList.Clear();
		while(m_WildPosList.Count<m_WildIndex)
		{
			RandomNumWild=Random.Range(0,m_ControlMgr.m_DBMgr.m_slotsDB.V_AllIconCount-1);
			if(!m_WildPosList.Contains(RandomNumWild))
			{
				m_WildPosList.Add(RandomNumWild);
			}
		}
		// The reply counter is cleared before any event is sent, so replies to this round start
		// from zero.
		m_ReceiveNum = 0;
		for(int i = 0;  i < m_WildPosList.Count;i++)
		{
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PropWildAnim, m_AnimTimes.ToString(), m_WildPosList[i].ToString());
		}
	}
	
	public void Init(GameObject father)
	{
		safeUseDB();
		//framework 注册处理事件
		RegisterEventHandle(EM_GAMEEVENT.PropWildAnim,this);
		
		//获取滚动条通过UseWildResult保存的wild数量
		m_WildIndex = m_ControlMgr.m_DBMgr.m_slotsDB.V_UseWildResult.Count;
		//开启对应wild爆炸特效
		m_WildEffTime = WildTime[m_WildIndex - 1];
		m_WIldEffGo = 0;
		WildEff[m_WildIndex-1].SetActive(true);
		m_IfWildEff = true;
		//记录父物体，后续回调调用 
		m_Father = father;
		
		PlayDiamondStartEff(m_WildIndex-1);
	}
	
	/// <summary>
	/// Spawns a copy of IconAdnim at a random icon position with z -1 and has its WildPropSon_pre
	/// fly to pos. List order pairs child i with wild position i in EndWildProp.
	/// </summary>
	private void CreateWildPropSon(Vector3 pos,int InconIndex)
	{
		GameObject iconlist = (GameObject)Instantiate(IconAdnim);
		iconlist.name = "WildPropSon";
		iconlist.transform.parent = transform;
		Vector3 speedPos=Vector3.zero;
		speedPos=m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(Random.Range(0,m_ControlMgr.m_DBMgr.m_slotsDB.V_AllIconCount-1));		
		iconlist.transform.localPosition = new Vector3(speedPos.x,speedPos.y,-1);
		iconlist.transform.localScale = new Vector3(1, 1, 1);
		
		WildPropSon_pre iconlistscp = (WildPropSon_pre)(iconlist.GetComponent("WildPropSon_pre"));
		if(iconlistscp != null)
		{
			iconlistscp.Init(pos,InconIndex,this.gameObject);
			m_WildPropScpList.Add(iconlistscp);
		}
		else
		{
			Debug.LogError("没有找到standWild动画");
		}
		
	}
	
	private void EndWildEff()
	{
		if(m_IfWildEff)
		{
			// Jumping the timer to its end makes the next Update finish the burst early.
			m_WIldEffGo=m_WildEffTime;
		}
	}
	
	
	private void EndWildProp()
	{
		m_WildPropScpListCount++;
		// Counts EndWildProp calls from children. Once it reaches the wild count, each wild
		// position is switched to icon 11 both on screen and in the slots database.
		if(m_WildPropScpListCount>=m_ControlMgr.m_DBMgr.m_slotsDB.V_UseWildResult.Count)
		{
			int iconInt=11;
			List<int> playIconList=m_ControlMgr.m_DBMgr.m_slotsDB.V_UseWildResult;
			for(int i=0;i<playIconList.Count;i++)
			{
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ChangeIconPic,playIconList[i].ToString(),iconInt.ToString());
				
				m_ControlMgr.m_DBMgr.m_slotsDB.F_SetIconIntByIndex(playIconList[i],iconInt);
				
				GameObject.Destroy(m_WildPropScpList[i].gameObject);
			}
			m_WildPropScpList.Clear();
			// Frees the atlas resources tagged "WildProp", the tag the children build their
			// animation atlas under.
			m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("WildProp", false);
			m_Father.SendMessage("EndWildProp");
		}
	}
	
	private void initSoundEff()
	{
	}
	
	private void PlayDiamondStartEff(int index)
	{
		if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
		{
			// Sound plays only when effects are enabled; index picks the clip for this wild count.
			m_Source=m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Audios[index],false);
		}
	}
	private void StopDiamondStartEff()
	{
		if(m_Source != null && m_Source.isPlaying) 
		{
			m_Source.Stop();
		}
	}
	private void PlayDiamondStartEffWait()
	{
		if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
		{
			m_SourceWait=m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioWait,false);
		}
	}
	private void StopDiamondStartEffWait()
	{
		if(m_SourceWait != null && m_SourceWait.isPlaying) 
		{
			m_SourceWait.Stop();
		}
	}
}
