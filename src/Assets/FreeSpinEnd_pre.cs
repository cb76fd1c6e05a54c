/*
 * Shows the end-of-free-spins alert with the spin count and total win read from the slots DB,
 * optionally switching to a theme background with configured label positions and optionally adding
 * an effect prefab picked by index. Start sets everything up in one pass: it names and hides the
 * view, registers for the Esc event, loads the sound, fills the labels, and then picks the alert
 * backdrop alpha depending on whether an effect was shown. The Esc event, F_ClosedAlert and
 * OnClickBack all end in OnClickClose. OnClickClose pays out V_FreeSpinBonusAll as coins, zeroes
 * it, ends free spin mode, stops the sound, and releases the alert and its "FreeSpinEnd"
 * resources.
 */
using UnityEngine;

public class FreeSpinEnd_pre : ViewBase, AlertHandler ,EventHandler  
{
	public GameObject[] StartEffList;
	public TweenAlpha AutoEnd;
	
	public GameObject FirstObj;
	public GameObject SecondObj;
	public UISprite StartBG;
	public UILabel FreeTime2;
	public UILabel WinGold2;
	public GameObject StartBox;
	
	public UILabel FreeTime;
	public UILabel WinGold;
	private int index;
	private GameObject EffObj;
	private UILabel EffObjLable;
	public AudioClip SoundEff;
	private AudioClip m_Audio;
	private AudioSource m_Source;
	
	
	
	void  Start ()
	{
		// Same string as the resource tag released in OnClickClose and passed when the background
		// atlas is changed in ShowInfo.
		name = "FreeSpinEnd";
		transform.localScale = Vector3.zero;
		safeUseDB();
		RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert,this);
		initSoundEff();
		// ShowInfo runs before the effect check because it may turn on StartBG, FreeTime2 and
		// WinGold2, and the effect branch below turns those off again.
		ShowInfo();
		
		// V_FreeSpinResNameEffOnce holds a numeric index as text. An empty value means no effect
		// and a darker 0.8 backdrop. int.Parse throws if the text is not a number.
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinResNameEffOnce != string.Empty) {
			
			index = int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinResNameEffOnce);
			
			// For example, index 3 loads
			// "FreeSpinResources/FreeSpinEndPrefab/3_FreeSpinEndPrefab".
			string StartEffListIndex = index + "_FreeSpinEndPrefab";
			
			// If the index is in range, the array slot is overwritten with the loaded prefab, or
			// set to null when nothing loads. An index past the array's end leaves the array alone
			// and falls through to the 0.8 alpha branch.
			if (StartEffList.Length > index && Resources.Load("FreeSpinResources/FreeSpinEndPrefab/" + StartEffListIndex)) {
				StartEffList[index] = Resources.Load("FreeSpinResources/FreeSpinEndPrefab/" + StartEffListIndex) as GameObject;
			} else if (StartEffList.Length > index) {
				StartEffList[index] = null;
			}
			
			
			if (StartEffList.Length > index && StartEffList[index] != null) {
				
				if (StartEffList.Length > index) {
					// A lighter 0.3 backdrop is used while an effect prefab is on screen.
					m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0.3f);
					EffObj = (GameObject)Instantiate(StartEffList[index]);
					EffObj.name = "EffObj";
					EffObj.transform.parent = transform;
					EffObj.transform.localScale = Vector3.one;
					EffObj.transform.localPosition =  Vector3.zero;
					// If the prefab has a label, it shows the total win and the static background
					// and labels are hidden, so the effect replaces the ShowInfo layout. Without a
					// label, the effect plays on top of it.
					EffObjLable = EffObj.GetComponentInChildren<UILabel>();
					if (EffObj.GetComponentInChildren<UILabel>() != null) {
						EffObjLable.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinBonusAll.ToString("n0");
						EffObjLable.depth = 2;
						StartBG.gameObject.SetActive(false);
						FreeTime2.gameObject.SetActive(false);
						WinGold2.gameObject.SetActive(false);
					}
				}
			} else {
				m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0.8f);
			}			
		} else {
			m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0.8f);
		}

	}
	
	/// <summary>
	/// Plays the end sound. Start itself never plays it.
	/// </summary>
	void StartFreeSpinEnd()
	{		
		PlayDiamondStartEff();
	}

    #region AlertHandler,EventHandler implement
    public void HandleEventMsg(EM_GAMEEVENT EventId,string Parameter1,string Parameter2)
    {
        // Close alert, forgo
        if (EM_GAMEEVENT.EscCloseAlert == EventId)
        {
            OnClickClose();
        }
    }

	public void F_ShowAlert(string Parameter = "")
	{
		
	}
	public void F_ClosedAlert()
	{
		safeUseDB();
		OnClickClose();
	}

    
    #endregion
    
    void OnClickBack()
	{
		OnClickClose();
	}
	
	void OnClickClose()
	{
		// AddCoin is sent with the total before the total is zeroed, so the event carries the
		// amount. EndFreeSpin gets "1" here, while the select screen sends "0".
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.AddCoin,m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinBonusAll.ToString(),null);
		m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinBonusAll = 0;
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.EndFreeSpin,"1",null);
		
		StopDiamondStartEff();
		UnregisterObjEvent(this);
		m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo,string.Empty,string.Empty);
		m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("FreeSpinEnd",false);
	}
	
			private void ShowInfo()
			{
				// A non-empty V_FreeSpinEndBg switches to the SecondObj layout. Each position
				// string must hold at least two comma-separated numbers; for example, "120,-45"
				// places a label at (120, -45, -1).
				if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinEndBg != string.Empty) {
					FirstObj.SetActive(false);
					SecondObj.SetActive(true);
					
					string FreeSpinEndBg = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinEndBg;
					string ThemeName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
					
					Texture2D tmpTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(ThemeName, FreeSpinEndBg);
					m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(StartBG,FreeSpinEndBg,tmpTexture, "AllPngWH", "FreeSpinEnd");
					
					StartBG.MakePixelPerfect();
					
					string[] FreeSpinEndPosNum = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinEndPosNum.Split(new char[] {
					','
					});
					FreeTime2.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAll.ToString();
					FreeTime2.gameObject.transform.localPosition = new Vector3(float.Parse(FreeSpinEndPosNum[0]),float.Parse(FreeSpinEndPosNum[1]), -1f);
					
					string[] FreeSpinEndPosCoin = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinEndPosCoin.Split(new char[] {
					','
					});
					WinGold2.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinBonusAll.ToString("n0");
					WinGold2.gameObject.transform.localPosition = new Vector3(float.Parse(FreeSpinEndPosCoin[0]),float.Parse(FreeSpinEndPosCoin[1]), -1f);
					
					string[] FreeSpinEndPosButton = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinEndPosButton.Split(new char[] {
					','
					});
					StartBox.gameObject.transform.localPosition = new Vector3(float.Parse(FreeSpinEndPosButton[0]),float.Parse(FreeSpinEndPosButton[1]), -1f);
				} 
			// FreeTime and WinGold are filled on every path. V_FreeSpinAll is zeroed only after
			// both labels have read it.
			FreeTime.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(60055),m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAll.ToString());
			WinGold.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinBonusAll.ToString("n0");
				m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAll = 0;
			}
	#region sound
	private void initSoundEff()
	{
		string tmpTagetStr    = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		// The clip is looked up in the current mission's resource pack. When it is missing,
		// PlayDiamondStartEff falls back to the inspector clip SoundEff.
		if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(tmpTagetStr,"FreeSpinEndSound") != null) {
			m_Audio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(tmpTagetStr,"FreeSpinEndSound");
		} else {
			m_Audio = null;
		}
	}
	
	private void PlayDiamondStartEff()
	{
		
		// Plays only when V_Effect is nonzero. The theme clip reuses its AudioSource on later
		// calls, but the SoundEff fallback creates a new source on every call.
		if (m_Audio != null) {
			if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0) {
				if (m_Source == null) {
					m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Audio, false);
				} else {
					m_Source.Play();
				}
			}
		} else {
			if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0) {
				m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(SoundEff, false);
			}
		}
	}

	private void StopDiamondStartEff()
	{
		
		// Stops only when effects are on and the source is still playing.
		if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 && m_Source != null && m_Source.isPlaying) {
			m_Source.Stop();
		}
	}
	#endregion
	
		
}
