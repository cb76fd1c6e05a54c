/*
 * Runs the free-spin choice alert in one of three modes set by V_FreeSpinSelectType: 0 picks one
 * of three spin counts, 1 picks a coin bonus plus spins, and 2 offers a single choice. Start turns
 * on an intro effect from EffFreeSpinWild and arms a timer. Update waits m_DelayEffTime seconds,
 * or less if OnClickEnd skips ahead, then removes the intro and reveals the mode's panel, filled
 * from the mission's m_SellectFreeSpinNumOne and m_SellectFreeSpinBonusOne lists. The button
 * handlers store an index from 0 to 2 and finish only when their mode matches. Modes 0 and 2
 * commit at once through SetSellectFreeSpin. Mode 1 pays its coin bonus immediately and commits
 * after a second 1.5-second timer. Both commit paths close the alert with OK and send EndFreeSpin
 * "0".
 */
using UnityEngine;
using System.Collections.Generic;

public class FreeSpinSelect_pre : ViewBase, AlertHandler ,EventHandler  
{

	public GameObject oldFreeSpinWild;
	public UISprite FreeSpinWildBg;
	public UISprite FreeSpinPandasBg;
	public UISprite FreeSpinWildOnceBg;
	
	public GameObject FreeSpinWildObj;
	public GameObject FreeSpinWildObjClose;
	public GameObject FreeSpinPandasObj;
	public GameObject EffPandaFreeSpin;
	public GameObject FreeSpinWildOnceObj;
	
	public UILabel FreeSpinWildLab1;
	public UILabel FreeSpinWildLab2;
	public UILabel FreeSpinWildLab3;
	public UILabel FreeSpinWildOnceLab3;
	
	public UILabel PandaLab_backgrpund1;
	public UILabel PandaLab_backgrpund2;
	public UILabel PandaLab_backgrpund3;
	
	public BoxCollider FreeSpinWildBox1;
	public BoxCollider FreeSpinWildBox2;
	public BoxCollider FreeSpinWildBox3;
	public BoxCollider FreeSpinWildOnceBox3;
	
	public BoxCollider FreeSpinCoinsBox1;
	public BoxCollider FreeSpinCoinsBox2;
	public BoxCollider FreeSpinCoinsBox3;
	
	public GameObject[] EffFreeSpinWild;
	
	private UILabel EffObjLable1;
	private UILabel EffObjLable2;
	private UILabel EffObjLable3;
	/// <summary>
	/// Replaced by references to the mission's lists. Entries 0 to 2 are read, so each list needs
	/// at least three values.
	/// </summary>
	private List<int> m_FreeSpinTimes = new List<int>();
	private List<long> m_BonusAndFreeSpin = new List<long>();
	
	private int m_SelectedFreeSpin;
	/// <summary>
	/// Nothing in this class assigns it, so it keeps its default 0 when passed to
	/// SetSellectBonusAndSpin.
	/// </summary>
	private int m_SelectedBonusAndSpin;
	
	private GameConsole_pre gameConsoleScript;
	
	
	/// <summary>
	/// Intro timer. The default of 4 seconds is overridden per effect type by the Init methods.
	/// </summary>
	private bool m_ifDelayEff;
	private float m_DelayEffTimeGo;
	private float m_DelayEffTime = 4f;
	
	/// <summary>
	/// Delay between a mode-1 pick and the commit in OnClickCloseBonusAndSpin.
	/// </summary>
	private bool m_ifDelayEff2;
	private float m_DelayEffTimeGo2;
	private float m_DelayEffTime2 = 1.5f;

	
	private AudioClip m_Audio;
	private AudioSource m_Source;
	
	
	void  Start ()
	{
		safeUseDB();
		RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert,this);
		
		
		// Any other type arms no timer, so no panel is ever revealed.
		if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 0)
		{
		   InitFreeSpinWild();
		}
		else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 1) {
		   InitBonusAndSpinWild();
		}
		else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 2) {
		   InitFreeSpinWildOnce();		
		}
		initSoundEff();
		PlayDiamondStartEff();
		
		
		// The intro effect may contain labels named EffObjLable1 to EffObjLable3. Each one found
		// is filled with the format string from id 10210 and the matching spin count.
		if( GameObject.Find("EffObjLable1") != null)
		{
	    EffObjLable1 = GameObject.Find("EffObjLable1").GetComponent<UILabel>();
		m_FreeSpinTimes = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_SellectFreeSpinNumOne;
		EffObjLable1.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10210),m_FreeSpinTimes[0].ToString());
		}
		
		if(GameObject.Find("EffObjLable2") != null)
		{
	    EffObjLable2 = GameObject.Find("EffObjLable2").GetComponent<UILabel>();
		EffObjLable2.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10210),m_FreeSpinTimes[1].ToString());
		}
		
		if(GameObject.Find("EffObjLable3") != null)
		{
		EffObjLable3 = GameObject.Find("EffObjLable3").GetComponent<UILabel>();
		EffObjLable3.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10210),m_FreeSpinTimes[2].ToString());		
		}

	}
	
	void Update()
	{
		
			if (m_ifDelayEff)
			{
				// The elapsed time uses >=; at 60 fps, the default 4 seconds fires after about 240
				// frames.
				m_DelayEffTimeGo += Time.deltaTime;
				
				if (m_DelayEffTimeGo >= m_DelayEffTime)
				{
			          m_DelayEffTimeGo = 0F;
					 m_ifDelayEff = false;
					
					// If the intro has labels, it stays up and the plain panel's labels are
					// hidden. Otherwise the intro effect object is destroyed.
					if(EffObjLable1 != null)
					{
					   oldFreeSpinWild.SetActive(false);
					   FreeSpinWildLab1.gameObject.SetActive(false);
					   FreeSpinWildLab2.gameObject.SetActive(false);
					   FreeSpinWildLab3.gameObject.SetActive(false);
					}
					else
					{
			           Destroy(EffFreeSpinWild[m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectEffType].gameObject);
					}
					   FreeSpinWildObjClose.SetActive(false);	  
						
						// The background texture named "FreeSpinSelect" comes from the theme's
						// pack. The same tag is released when the alert closes.
						string FreeSpinSelect = ("FreeSpinSelect");
						string ThemeName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
						Texture2D tmpTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(ThemeName, FreeSpinSelect);
						
					 if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 0)
					 {
						FreeSpinWildObj.SetActive(true); 
						m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(FreeSpinWildBg,FreeSpinSelect,tmpTexture, "AllPngWH", "FreeSpinSelect");
						FreeSpinWildBg.MakePixelPerfect();
							
						m_FreeSpinTimes = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_SellectFreeSpinNumOne;
						FreeSpinWildLab1.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10210),m_FreeSpinTimes[0].ToString());
					    FreeSpinWildLab2.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10210),m_FreeSpinTimes[1].ToString());
					    FreeSpinWildLab3.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10210),m_FreeSpinTimes[2].ToString());					
					 }
					 else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType  == 1) {
						
					    FreeSpinPandasObj.SetActive(true);
						// The extra panda effect appears only when V_LineMultipe is non-empty.
						if(m_ControlMgr.m_DBMgr.m_slotsDB.V_LineMultipe != string.Empty)
						{
						   EffPandaFreeSpin.SetActive(true);  
						}
						
						m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(FreeSpinPandasBg,FreeSpinSelect,tmpTexture, "AllPngWH", "FreeSpinSelect");
						FreeSpinPandasBg.MakePixelPerfect();
						
						m_FreeSpinTimes = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_SellectFreeSpinNumOne;
						m_BonusAndFreeSpin = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_SellectFreeSpinBonusOne;
						// For example, a bonus of 50000 and 10 spins builds "50,000 coins\n+\n10
						// Free Spins", which fills string 10210. The separator follows the current
						// culture.
						PandaLab_backgrpund1.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10210),m_BonusAndFreeSpin[0].ToString("n0") + " coins\n+\n" + m_FreeSpinTimes[0].ToString() + " Free Spins");
					    PandaLab_backgrpund2.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10210),m_BonusAndFreeSpin[1].ToString("n0") + " coins\n+\n" + m_FreeSpinTimes[1].ToString() + " Free Spins");
					    PandaLab_backgrpund3.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10210),m_BonusAndFreeSpin[2].ToString("n0") + " coins\n+\n" + m_FreeSpinTimes[2].ToString() + " Free Spins");							
					} 
					else  if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType  == 2){
						
						FreeSpinWildOnceObj.SetActive(true); 
						m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(FreeSpinWildOnceBg,FreeSpinSelect,tmpTexture, "AllPngWH", "FreeSpinSelect");
						FreeSpinWildOnceBg.MakePixelPerfect();
							
						m_FreeSpinTimes = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_SellectFreeSpinNumOne;
						// Mode 2 shows only the third spin count, using string 10330.
						FreeSpinWildOnceLab3.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10330),m_FreeSpinTimes[2].ToString());
					}
					
				}
				
			}
			
			if (m_ifDelayEff2)
			{
				m_DelayEffTimeGo2 += Time.deltaTime;
				
				// Uses > rather than >=, so it fires on the first frame after 1.5 seconds have
				// passed.
				if (m_DelayEffTimeGo2 > m_DelayEffTime2)
				{
			          m_DelayEffTimeGo2 = 0F;
					 m_ifDelayEff2 = false;
					OnClickCloseBonusAndSpin();
				}
				
			}
		
	}

    #region AlertHandler,EventHandler implement
    public void HandleEventMsg(EM_GAMEEVENT EventId,string Parameter1,string Parameter2)
    {
        // EscCloseAlert is received but ignored, so Escape does not close this choice.
        if (EM_GAMEEVENT.EscCloseAlert == EventId)
        {
			
        }
    }

	void OnClickEnd()
	{
		
			// Skipping is ignored while a labelled intro is shown. Otherwise, setting elapsed time
			// to the full duration makes the next Update reveal the panel, as long as the first
			// timer is still armed.
			if(EffObjLable1 != null)
			{
			   return;
			}
			
			m_DelayEffTimeGo = m_DelayEffTime;
			StopDiamondStartEff();
		
	}


	private void InitFreeSpinWild()
	{
		// V_FreeSpinSelectEffType must be a valid index into EffFreeSpinWild. Type 1 waits 8
		// seconds, type 9 waits 7, and any other type keeps 4.
		m_ifDelayEff = true;
		EffFreeSpinWild[m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectEffType].SetActive(true);
		
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectEffType == 1) {
			
			m_DelayEffTime = 8f;
			
		} else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectEffType == 9) {
			m_DelayEffTime = 7f;
		}

	}
	
	
	private void InitFreeSpinWildOnce()
	{
		m_ifDelayEff = true;
	    // Single-choice mode keeps the default 4-second intro.
	    EffFreeSpinWild[m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectEffType].SetActive(true);
	}
	
	private void InitBonusAndSpinWild()
	{
		m_ifDelayEff = true;
		EffFreeSpinWild[m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectEffType].SetActive(true);
		
		// Effect type 2 waits 6 seconds; other types keep 4.
		if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectEffType == 2)
		{
	      m_DelayEffTime = 6f;
		}
		
	}
	
	/// <summary>
	/// Each OnClickStart handler stores its index in any mode but commits only in mode 0.
	/// OnClickStartOnce3 commits only in mode 2.
	/// </summary>
	void OnClickStart1()
	{
	    m_SelectedFreeSpin = 0;		
		
			if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 0) 		
			EndSellectFreeSpin();
	}
	
	
	void OnClickStart2()
	{
		 m_SelectedFreeSpin = 1;
	
				if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 0) 
				EndSellectFreeSpin();
	}
	
	void OnClickStart3()
	{
		m_SelectedFreeSpin = 2;
		
			if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 0) 
			EndSellectFreeSpin();
	}
	
	void OnClickStartOnce3()
	{
		m_SelectedFreeSpin = 2;
		
			if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 2) 
			EndSellectFreeSpin();
	}
	
	/// <summary>
	/// The panda handlers commit only in mode 1.
	/// </summary>
	void PandaOnClickStart1()
	{
		m_SelectedFreeSpin = 0;
	
			if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 1) 
			EndSellectBonusAndSpin();
	}
	
	void PandaOnClickStart2()
	{
		m_SelectedFreeSpin = 1;
		
			if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 1) 
			EndSellectBonusAndSpin();
	}
	
	void PandaOnClickStart3()
	{
		m_SelectedFreeSpin = 2;
		
			if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 1) 
			EndSellectBonusAndSpin();
	}

	private void EndSellectFreeSpin()
	{
		// Because OnClickStart 1,2,3 conflict with this function
		    
		FreeSpinWildBox1.enabled = false;
		FreeSpinWildBox2.enabled = false;
		FreeSpinWildBox3.enabled = false;
		
		FreeSpinWildOnceBox3.enabled = false;
		
		
		// Receives the chosen index (0 to 2), not the spin count.
		m_ControlMgr.m_DBMgr.m_slotsDB.SetSellectFreeSpin(m_SelectedFreeSpin);
		
		StopDiamondStartEff();
		UnregisterObjEvent(this);
		// EndFreeSpin is sent with "0"; the end screen sends "1".
		m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.OK,string.Empty,string.Empty);
		m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("FreeSpinSelect",false);
	
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.EndFreeSpin,"0",null);
		
		// The flag is cleared before AddRank is sent, so the rank event fires at most once per top
		// free spin.
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTopFreeSpin) {
			m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTopFreeSpin = false;
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.AddRank,"3",null);
		}
	}
	
	
	void OnClickCloseBonusAndSpin()
	{
		// Called from Update once the 1.5-second delay after a panda pick has passed.
		m_ControlMgr.m_DBMgr.m_slotsDB.SetSellectBonusAndSpin(m_SelectedBonusAndSpin,m_SelectedFreeSpin);
		
		StopDiamondStartEff();
		UnregisterObjEvent(this);
		m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.OK,string.Empty,string.Empty);
		m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("FreeSpinSelect",false);
		
		
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.EndFreeSpin,"0",null);
		
		
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTopFreeSpin) {
			m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTopFreeSpin = false;
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.AddRank,"3",null);
		}
       
	}
						
	private void EndSellectBonusAndSpin()
	{
		// Because PandaOnClickStart 1,2,3 conflict with this function
					
		FreeSpinCoinsBox1.enabled = false;
		FreeSpinCoinsBox2.enabled = false;
		FreeSpinCoinsBox3.enabled = false;
		
		
		// The bonus is paid at click time, before the delay, and only when it is positive: the
		// player points change and OnlyAddCoinAdmin is sent with "false".
		if(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_SellectFreeSpinBonusOne[m_SelectedFreeSpin] > 0)
		{
		m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPoint(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_SellectFreeSpinBonusOne[m_SelectedFreeSpin]);
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin,m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_SellectFreeSpinBonusOne[m_SelectedFreeSpin].ToString(),"false");	
		}
		
		// Arms the second timer; Update commits the choice when it runs out.
		m_ifDelayEff2 = true;
		
	}
	#endregion
	
	#region
	
	/// <summary>
	/// Both alert callbacks are empty, so an alert-manager close does nothing here.
	/// </summary>
	public void F_ShowAlert(string Parameter = "")
	{

	}
	public void F_ClosedAlert()
	{
		
	}

    #endregion
	
	#region sound
	private void initSoundEff()
	{
		string tmpTagetStr = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		// This class has no fallback clip, so m_Audio may stay null and is still passed to
		// F_PlayNewAudioClip.
		if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(tmpTagetStr,"FreeSpinSelSound") != null) {
			m_Audio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(tmpTagetStr,"FreeSpinSelSound");
		} else {
			m_Audio = null;
		}
	}
	
	private void PlayDiamondStartEff()
	{
		if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0) {
			// Each call creates a new source when effects are on.
			m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Audio, false);
		}
	}

	private void StopDiamondStartEff()
	{

		// Stops only when effects are on and the source is playing.
		if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 && m_Source.isPlaying) {
			m_Source.Stop();
		}
	}
	#endregion
	

}
