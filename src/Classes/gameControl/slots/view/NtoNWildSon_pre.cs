/*
 * Plays the N-to-N wild effect and tells its parent object when the effect is over. Init must run
 * before Start, because Start uses the parent reference and the database access that Init sets up.
 * Start turns on one of three effect objects, chosen by the slots database, and asks the parent to
 * play its sound. Update then waits three seconds before sending EndNtoNWild to the parent. While
 * m_PlayAnim is set, Update also advances a list of animation handles, and F_PlayAnimEnd counts
 * completed passes until it stops them and ends the effect.
 */
using UnityEngine;
using System.Collections.Generic;

public class NtoNWildSon_pre : ViewBase
{
	public UIAtlas m_speedUpAtlas;
	
	public GameObject SpecAnimImgPre;
	private UISprite m_SpecAnimImg;
	private bool m_PlayAnim = false;
	private int m_AnimCount = 0;
	/// <summary>
	/// Number of last-frame callbacks from the first handle that make up one pass, as counted by
	/// PlayAnimLastFrame.
	/// </summary>
	private int m_AnimMaxCount = 15;
	private int m_AnimGo = 0;
	/// <summary>
	/// Number of passes before F_PlayAnimEnd stops every handle; m_AnimGo counts the passes
	/// completed so far.
	/// </summary>
	private int m_AnimAll = 2;
	private GameObject m_Father;
	
	private bool m_IfDelay = false;
	private float m_DelayGo = 0;
	/// <summary>
	/// Seconds Update waits after Start before it sends EndNtoNWild to the parent.
	/// </summary>
	private float m_DelayTime = 3;
	
	public GameObject Eff;
	public GameObject Eff2;
	public GameObject Eff3;
	
	
	private List<AnimHandle> m_SpeedUpAnims = new List<AnimHandle>();
	#region Init
	
	/// <summary>
	/// Call before the object's first frame: Start and Update send messages through m_Father, and
	/// StartNtoNAnim reads the database prepared by safeUseDB.
	/// </summary>
	public void Init(GameObject father) {
		
		safeUseDB();
		m_Father = father;
	}
	
	
	
	#endregion
	
	
	// Use this for initialization
	void Start () {
		StartNtoNAnim();
		m_Father.SendMessage("PlayNtoNSound");
		m_IfDelay = true;
	}
	
	// Update is called once per frame
	void Update () {
		
		if (m_PlayAnim)
		{
			for (int i = 0; i < m_SpeedUpAnims.Count; i++) {
				
				m_SpeedUpAnims[i].F_Update();
				
			}
		}
		
		if (m_IfDelay) {
			
			m_DelayGo += Time.deltaTime;
			if (m_DelayGo > m_DelayTime) {
				m_IfDelay = false;
				m_DelayGo = 0;
				m_Father.SendMessage("EndNtoNWild");
			}
		}
	
	}
	
	private void StartNtoNAnim() {
		
		// The string "0" selects Eff2 and "1" selects Eff3; any other value, including null, falls
		// through to Eff.
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NtoNWild == "0")
		{
			Eff2.SetActive(true);
		}
		else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NtoNWild == "1")
		{
			Eff3.SetActive(true);
		}
		else
		{
			Eff.SetActive(true);
		}
	}
	
	/// <summary>
	/// Returns the atlas already registered under resName. Otherwise it builds one from the current
	/// mission's resource-pack texture, using modelAtlas as the template, and returns null when the
	/// pack has no such texture.
	/// </summary>
	private UIAtlas InitWildAnimRes(string resName, UIAtlas modelAtlas) {
		
		var first_SpeedUpAtlas = m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);
		
		if (first_SpeedUpAtlas == null) {
			
			var missionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
			var texture_7 = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(missionName, resName);
			
			if (texture_7 == null) {
				
				return null;
			}
			
			first_SpeedUpAtlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(
				texture_7, resName, modelAtlas, "NtoNWild"
			);
			
		}
		
		return first_SpeedUpAtlas;
		
	}
	
	
	/// <summary>
	/// Callback from the first animation handle; after 15 calls, F_PlayAnimEnd finishes the pass.
	/// </summary>
	private void PlayAnimLastFrame() {
		m_AnimCount ++;
		if (m_AnimCount >= m_AnimMaxCount) {
			
			F_PlayAnimEnd();
				
		}
	}
	
	public void F_PlayAnimEnd() {
		
		m_AnimCount = 0;
		m_AnimGo ++;
		
		// With m_AnimAll at 2, the first call restarts every handle and the second stops them all
		// and notifies the parent.
		if (m_AnimGo >= m_AnimAll) {
			
			for (int i=0; i<m_SpeedUpAnims.Count; i++) {
				
				m_SpeedUpAnims[i].F_StopPlayAnim();
				
			}
			
			m_PlayAnim = false;
			m_Father.SendMessage("EndNtoNWild");
			
		}
		else {
			
			// Only the handle at index 0 gets this object as its callback target, so the pass
			// counter advances once per cycle, however many handles there are. The list must not
			// be empty here.
			m_SpeedUpAnims[0].F_StopPlayAnim();
			
			m_SpeedUpAnims[0].F_StartPlayAnim(
				true, true, gameObject, "PlayAnimLastFrame"
			);
			
			if (m_SpeedUpAnims.Count > 1) {
				
				for (int i=1; i<m_SpeedUpAnims.Count; i++) {
					
					m_SpeedUpAnims[i].F_StopPlayAnim();
					
					m_SpeedUpAnims[i].F_StartPlayAnim(
						true, true, null, string.Empty
					);
					
				}
				
			}
			
		}
		
	}
	
}
