/*
 * A pop-up that announces a won jackpot amount and, on collect, hands the coins to the coin
 * animation before reporting back to the object that created it. Init must run first: it sets the
 * tier label, the amount text and the parent, and starts the jackpot sound.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class JackPotBonus_pre : ViewBase {
    public UILabel m_BonusLab;
    public GameObject StartObj;

    private GameObject m_father;
    public UILabel m_BonusValue;

    /// <summary>
    /// The whole-coin amount sent with the coin event; Init truncates the float, so 1500.75 becomes
    /// 1500.
    /// </summary>
    private long m_bonus;

    private AudioClip m_Audio;
    private AudioSource m_Source;

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}

    public void Init(int type,float bonus,GameObject father)
    {
safeUseDB();
initSoundEff();

        switch ((EM_JackPotType)type)
        { 
            case EM_JackPotType.Mini:
                m_BonusLab.text = "Mini";
                break;
            case EM_JackPotType.Major:
                m_BonusLab.text = "Major";
                break;
            case EM_JackPotType.Grand:
                m_BonusLab.text = "Grand";
                break;
            case EM_JackPotType.Mega:
                m_BonusLab.text = "Mega";
                break;
        
        }

        m_father=father;

        // A fractional part picks two decimals, otherwise none: 1500.25 shows two decimals and
        // 1500.0 shows none.
        if(bonus-(int)bonus>0)
        {
        m_BonusValue.text=bonus.ToString("n2");
        }
        else
        {
        m_BonusValue.text=bonus.ToString("n0");
        }
        m_bonus = (long)bonus;

        //播放音乐特效
        PlayDiamondStartEff();


        

    }

    /// <summary>
    /// 点击收取
    /// </summary>
    private void OnClickCollect()
    { 
     //停止
    StopDiamondStartEff();
    StartObj.SetActive(false);
     

    StartCoroutine(FlyCoins());

    }

    private IEnumerator FlyCoins()
    {

        Debuger.Log("OnlyAddCoinAdmin3");
        m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0.2f); 
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, m_bonus.ToString(), "false");
      
        // The three-second wait lets the coin animation play before the parent is told; the
        // parent's EndJackPotBonus then looks for the next tier with a bonus.
        yield return new WaitForSeconds(3);
        m_father.SendMessage("EndJackPotBonus");
    }

    /// <summary>
    /// 初始化音效
    /// </summary>
    private void initSoundEff()
    {


        string TemMissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        // A missing JackPotFull clip leaves m_Audio null.
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(TemMissionName, "JackPotFull") != null)
        {
            m_Audio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(TemMissionName, "JackPotFull");
        }
        else
        {
            m_Audio = null;
        }
    
    }

    private void PlayDiamondStartEff()
    {
        // With effects turned off no source is created, so m_Source stays null and
        // StopDiamondStartEff does nothing.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect!=0)
        {
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Audio, false);
        }
    }

    private void StopDiamondStartEff()
    {

        if (m_Source != null && m_Source.isPlaying)
        {
            m_Source.Stop();
        }
        
    }
}
