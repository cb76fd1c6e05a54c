/*
 * Shows an enlarged symbol animation for the current mission and reports back after a fixed delay.
 * Init must run before Start: it swaps the sprite for a texture named after the slots DB index,
 * turns on one effect object chosen from the serialized lists, and loads the sound clip. Start
 * then plays that clip and arms a timer that Update advances. After 4 seconds, Update sends the
 * stored callback name to the stored callback object once.
 */
using UnityEngine;
using System.Collections.Generic;

public class BigIconAnim_pre : ViewBase {
	
	public UISprite AnimSprite;
	public List<GameObject> MermaidList = new List<GameObject >();
	public List<GameObject> IcePrincessList = new List<GameObject >();
	public List<GameObject> MermaidList2 = new List<GameObject >();
	public List<GameObject> JungleRaiders = new List<GameObject >();
	public List<GameObject> FirePrincess = new List<GameObject >();
	public List<GameObject> MedusaMoney = new List<GameObject >();
	public List<GameObject> SkullQueen = new List<GameObject >();
	public List<GameObject> LotusDream = new List<GameObject >();
	/// <summary>
	/// Receiver and method name for the single SendMessage call that Update makes after the delay;
	/// with no receiver, nothing is sent.
	/// </summary>
	private GameObject m_BigIconAnimCallBackObj;
	private string m_BigIconAnimCallBackFun = string.Empty;
	private AudioClip m_Audio = null;
	private AudioSource m_Source = null;
	private float m_DelayTime = 4.0f;
	private bool m_IfDelay = false;
	private float m_DelayTimeGo = 0.0f;
	
	public void Init(EM_BigAdminType Type,GameObject backObj,string backFun)
	{
		safeUseDB();
		m_BigIconAnimCallBackObj = backObj;
		m_BigIconAnimCallBackFun = backFun;
		int mAdminIndex = m_ControlMgr.m_DBMgr.m_slotsDB.V_BigIconAdminIndexType;
		// The texture is looked up under the index's decimal text, so index 12 reads "12" from the
		// current mission's pack.
		string icoName = mAdminIndex.ToString();
		string pack = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		Texture2D m_imgIconRes = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(pack, icoName);
		if(m_imgIconRes != null)
		{
			m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(AnimSprite,icoName,m_imgIconRes,"AllPngWH","BigIconAnim");
		}
		AnimSprite.transform.localScale = new Vector3(552.0f,552.0f,1.0f);
		// The first key equal to the index gives a position whose V_BigIconAdminIndexKeys entry
		// picks the object, while the effect type string picks the list. An unhandled type
		// activates nothing.
		for(int i=0;i<m_ControlMgr.m_DBMgr.m_slotsDB.V_BigIconAdminInfoKeys.Count;i++)
		{
			if(m_ControlMgr.m_DBMgr.m_slotsDB.V_BigIconAdminInfoKeys[i] == mAdminIndex)
			{
				if(m_ControlMgr.m_DBMgr.m_slotsDB.V_BigIconAdminEffType == "1")
				{
					MermaidList[m_ControlMgr.m_DBMgr.m_slotsDB.V_BigIconAdminIndexKeys[i]].SetActive(true);
					break;
				}else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_BigIconAdminEffType == "2")
				{
					IcePrincessList[m_ControlMgr.m_DBMgr.m_slotsDB.V_BigIconAdminIndexKeys[i]].SetActive(true);
					break;
				}else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_BigIconAdminEffType == "4")
				{
					FirePrincess[m_ControlMgr.m_DBMgr.m_slotsDB.V_BigIconAdminIndexKeys[i]].SetActive(true);
					break;
				}
				else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_BigIconAdminEffType == "5")
				{
					JungleRaiders[m_ControlMgr.m_DBMgr.m_slotsDB.V_BigIconAdminIndexKeys[i]].SetActive(true);
					break;
				}
				else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_BigIconAdminEffType == "6")
				{
					MedusaMoney[m_ControlMgr.m_DBMgr.m_slotsDB.V_BigIconAdminIndexKeys[i]].SetActive(true);
					break;
				}
				else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_BigIconAdminEffType == "7")
				{
					SkullQueen[m_ControlMgr.m_DBMgr.m_slotsDB.V_BigIconAdminIndexKeys[i]].SetActive(true);
					break;
				}
				else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_BigIconAdminEffType == "8")
				{
					LotusDream[m_ControlMgr.m_DBMgr.m_slotsDB.V_BigIconAdminIndexKeys[i]].SetActive(true);
					break;
				}else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_BigIconAdminEffType == "3")
				{
					// Shifts the pick by -1, 0 or +1 based on the enum's integer value: 4 gives 4
					// % 3 - 1 = 0, 5 gives +1, and 6 gives -1.
					int LeftOffset = ((int)Type) % 3 - 1;
					MermaidList2[m_ControlMgr.m_DBMgr.m_slotsDB.V_BigIconAdminIndexKeys[i] + LeftOffset].SetActive(true);
					break;
				}
			}
		}
		initSoundEff();
	}
	
	void Start ()
	{
		m_IfDelay = true;
		PlayEff();
	}
	void Update ()
	{
		if(m_IfDelay)
		{
			m_DelayTimeGo += Time.deltaTime;
			if(m_DelayTimeGo > m_DelayTime)
			{
				m_DelayTimeGo = 0.0f;
				m_IfDelay = false;
				if(m_BigIconAnimCallBackObj != null)
				{
					m_BigIconAnimCallBackObj.SendMessage(m_BigIconAnimCallBackFun);
				}
			}
		}
	}
	
	private void initSoundEff()
	{
		string pack = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(pack, "BigSymbol"))
		{
			m_Audio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(pack, "BigSymbol");
		}
	}
	
	public void PlayEff()
	{
		// Nothing plays when the effect setting is zero.
		if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
		{
			// If the clip is already playing, the source last started here is stopped first, so
			// the sound restarts rather than overlapping.
			if(!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_Audio))
			{
				m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Audio, false);
			}else
			{
				if(m_Source)
				{
					m_Source.Stop();
				}
				m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Audio, false);
			}
		}
	}
}
