/*
 * Runs a free-spin prize wheel and the pick screen that follows it. InitTurntable, called from
 * Start, skins the wheel from the current mission's resource pack and writes the first five values
 * of V_FreeSpinTurnTimes onto two sets of five labels. Setting m_IfStart lets Update call
 * OnClickSpin, which plans a rotation that ends on the segment given by V_FreeSpinTurnTime; Update
 * then animates that rotation along an arctangent curve. Two seconds after the wheel stops, the
 * result screen appears. Picking one of five cards reveals the prizes, and seven seconds later the
 * alert closes with a forgo return value.
 */
using UnityEngine;
using System.Collections.Generic;

public class FreeSpinTurn_pre : ViewBase ,AlertHandler,EventHandler
{
    public BoxCollider[] TurnTableResultBox;
    public UISprite[] TurnTableResultAll;
    public UISprite[] TurnTableResultAll2;
    public GameObject[] TurnTableResultAllEff;
    public GameObject[] TurnTableResultAllBao;
    public TweenAlpha[] TurnTableResultAllAlpha;

    public GameObject TurntableObjReSult;

    public UISprite TurnTableMain;
    public UISprite TurnTableMain2;
    public UISprite TurnTableMainSpin;
    public GameObject TurntableObj;
    public GameObject TurntableEff;
	public List< UILabel > TurntableList;
	public Transform TurntablePre;
    /// <summary>
    /// Holds the list taken from V_FreeSpinTurnTimes in InitTurntable, which reads its first five
    /// entries.
    /// </summary>
    private List<int> m_TurntableList = new List<int>();
	public BoxCollider StartObj;
	
	
	/// <summary>
	/// Delay between the wheel stopping and the result screen: while the flag is set,
	/// m_EffTimeSoundGo1 counts up to m_EffTimeSound1 seconds.
	/// </summary>
	private bool m_IfEffSound1;
    private float m_EffTimeSoundGo1;
    private float m_EffTimeSound1 = 2.0f;

    /// <summary>
    /// Delay between a card being picked and the alert closing through OnClickClose2.
    /// </summary>
    private bool m_IfEffSound2;
    private float m_EffTimeSoundGo2;
	private float m_EffTimeSound2 = 7.0f;
	
	/// <summary>
	/// m_dTime is seconds since the spin began and m_dCurAngle the angle derived from it;
	/// m_dCurveScale and m_dCurveOffset are fitted in OnClickSpin.
	/// </summary>
	private float m_dCurAngle;
	private float m_dTime;
	/// <summary>
	/// Speed peaks at m_dCurveMid seconds, m_dCurveParam sets how sharp that peak is,
	/// m_dRotateAngle is the total turn in degrees and m_dwRotateTime the spin length in seconds.
	/// </summary>
	public float m_dCurveMid = 7.0f;
	public float m_dCurveParam = 1.0f;
	public float m_dRotateAngle = 3600.0f;
	public float m_dwRotateTime = 15.0f;
	private float m_dCurveScale;
	private float m_dCurveOffset;

	/// <summary>
	/// m_IfStart is a one-shot request consumed by the next Update; m_IfStartRotation stays true
	/// while the wheel turns.
	/// </summary>
	public bool m_IfStartRotation;
	public bool m_IfStart;
    public AudioClip WheelSound;
    private AudioSource m_wheelSound;
    
    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
		InitTurntable();
    }

    /// <summary>
    /// Only calls safeUseDB; the parameter is not used.
    /// </summary>
    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();
    }

    public void F_ClosedAlert()
    {

    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
        }
    }

    /// <summary>
    /// Called by Update two seconds after the wheel stops; it swaps the wheel for the result screen
    /// and skins that screen before showing it.
    /// </summary>
    void OnClickClose()
    {
		TurntableObj.SetActive(false);
        InitTurntableObjReSult();
        TurntableObjReSult.SetActive(true);
    }

    /// <summary>
    /// Called by Update seven seconds after a card is picked; it stops event handling and ends the
    /// alert with forgo.
    /// </summary>
    void OnClickClose2()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo,string.Empty,string.Empty);
    }

    /// <summary>
    /// Puts TurnBg on the background and TurnTitle1 to TurnTitle10 on TurnTableResultAll[0..9]; a
    /// missing texture leaves that sprite as it is.
    /// </summary>
    void InitTurntableObjReSult()
    {
        Texture2D tempTex = null;
        string tempLevelName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        string tempName = string.Empty;

        tempName = "TurnBg";
        tempTex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(tempLevelName, tempName);
        if (tempTex != null)
        {
            m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(TurnTableMain2, tempName, tempTex, "AllPngWH", "TurnTable");
            TurnTableMain2.MakePixelPerfect();
        }

        for (int i = 1; i <= 10; i++)
        {
            tempName = "TurnTitle" + i.ToString();
            tempTex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(tempLevelName, tempName);
            if (tempTex != null)
            {
                m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(TurnTableResultAll[i - 1], tempName, tempTex, "AllPngWH", "TurnTable");
                TurnTableResultAll[i - 1].MakePixelPerfect();
            }
        }
    }

    void Update()
    {
		// The flag is cleared before spinning so that later frames do not start the spin again.
		if( m_IfStart )
		{
			m_IfStart = false;
			OnClickSpin();
		}

        if (m_IfEffSound1)
        {
            m_EffTimeSoundGo1 += Time.deltaTime;

            if (m_EffTimeSoundGo1 > m_EffTimeSound1)
            {
                m_EffTimeSoundGo1 = 0.0f;

                m_IfEffSound1 = false;
                OnClickClose();
            }
        }

        if (m_IfEffSound2)
        {
            m_EffTimeSoundGo2 += Time.deltaTime;

            if (m_EffTimeSoundGo2 > m_EffTimeSound2)
            {
                m_EffTimeSoundGo2 = 0.0f;

                m_IfEffSound2 = false;
                OnClickClose2();
            }
        }

		if( m_IfStartRotation )
		{
			m_dTime += Time.deltaTime;
			if( m_dTime <= m_dwRotateTime)
			{
				// The offset makes the angle 0 at time 0, and the scale makes it reach
				// m_dRotateAngle at m_dwRotateTime, so the wheel speeds up toward m_dCurveMid and
				// slows after it. With the defaults and a total of 3708, t=7 gives about
				// 1289.6*(0+1.4289), roughly 1843 degrees, near half the turn.
				m_dCurAngle = m_dCurveScale * ( Mathf.Atan( ( m_dTime - m_dCurveMid ) / m_dCurveParam ) - m_dCurveOffset );
				// The angle is negated, so a positive total turns the wheel in the negative z
				// direction.
				m_dCurAngle = - m_dCurAngle;
				TurntablePre.localEulerAngles = new Vector3( 0.0f , 0.0f , m_dCurAngle );
			} else
			{
				// Past m_dwRotateTime the spin ends: state is reset, the stop effect is shown, the
				// result timer starts and a still-playing wheel sound is stopped. The last angle
				// applied is the one from the final frame within the time.
				m_IfStartRotation = false;
				m_dTime = 0.0f;
				m_dCurAngle = 0.0f;
                m_IfEffSound1 = true;
                TurntableEff.SetActive(true);


                if (m_wheelSound != null)
                {
                    if (m_wheelSound.isPlaying)
                    {
                        m_wheelSound.Stop();                        
                    }
                }
			}
			
			
		}    
    }

    /// <summary>
    /// A missing texture leaves its sprite unchanged. The label loops need at least ten labels and
    /// five values, and labels i and i+5 show the same value, so value 0 appears on labels 0 and 5.
    /// </summary>
    void InitTurntable()
    {
        string tempInBgName = "TurntableBg";
        string tempSpinName = "TurntableSpin";
		string tempLvName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;


		Texture2D tempTex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack( tempLvName , tempInBgName );
        if (tempTex != null)
        {
            m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(TurnTableMain, tempInBgName, tempTex, "AllPngWH", "TurnTable");
            // This sprite gets a fixed scale, not a size taken from its texture like the others.
            TurnTableMain.transform.localScale = new Vector3(1104, 1093, 1);
        }

        tempTex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(tempLvName, tempSpinName);
        if (tempTex != null)
        {
            m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(TurnTableMainSpin, tempSpinName, tempTex, "AllPngWH", "TurnTable");
            TurnTableMainSpin.MakePixelPerfect();
        }

        m_TurntableList = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinTurnTimes;
		for( int i = 0 ; i < 5 ; i ++ )
		{
			// The n0 format adds group separators and no decimals, so 12000 shows as 12,000 under
			// an English culture.
			TurntableList[i].text = m_TurntableList[i].ToString("n0");
		}

		for( int i = 0 ; i < 5 ; i ++ )
		{
            TurntableList[i + 5].text = m_TurntableList[i].ToString("n0");
		}
    }

	void OnClickSpin()
	{
		StartObj.enabled = false;
        int tempTurnTableTime = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinTurnTime;

		// Each segment spans 36 degrees, giving ten around the wheel. With the default 3600 and
		// V_FreeSpinTurnTime 2, the total becomes 3600+180-72 = 3708; the adjustment is added to
		// whatever the field currently holds.
		m_dRotateAngle += 180 - tempTurnTableTime * 36;
		m_IfStartRotation = true;
		
		// With the defaults, atan(-7) is about -1.4289 and atan(8) about 1.4464, so the scale is
		// 3708/2.8753, about 1289.6.
		m_dCurveOffset = Mathf.Atan( - m_dCurveMid / m_dCurveParam );
		m_dCurveScale = m_dRotateAngle / ( Mathf.Atan( ( m_dwRotateTime - m_dCurveMid ) / m_dCurveParam ) - m_dCurveOffset );

        // The wheel sound plays only when the effect setting is nonzero; otherwise Update's null
        // check skips stopping it.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_wheelSound = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(WheelSound, false);
        }
	}

	/// <summary>
	/// The five pick handlers differ only in which slot gets prize entry 0; the other slots take
	/// entries 1 to 4 in slot order, so picking index 2 gives slots 0,1,3,4 entries 1,2,3,4. All
	/// boxes are disabled first so that only one pick counts.
	/// </summary>
	void OnClick1()
	{
        m_IfEffSound2 = true;

        for (int i = 0; i < TurnTableResultBox.Length; i++)
        {
            TurnTableResultBox[i].enabled = false;
            TurnTableResultAllEff[i].SetActive(false);
        }

        TurnOnEff(0, true,0);
        TurnOnEff(1, false,1);
		TurnOnEff( 2, false,2 );
		TurnOnEff( 3, false,3 );
		TurnOnEff( 4, false,4 );
	}
	
	void OnClick2()
	{
        m_IfEffSound2 = true;

        for (int i = 0; i < TurnTableResultBox.Length; i++)
        {
            TurnTableResultBox[i].enabled = false;
            TurnTableResultAllEff[i].SetActive(false);
        }

        TurnOnEff(0, false,1);
        TurnOnEff(1, true,0);
        TurnOnEff( 2 , false,2 );
        TurnOnEff( 3 , false ,3);
        TurnOnEff( 4 , false ,4);
	}
	
	void OnClick3()
	{
        m_IfEffSound2 = true;

        for (int i = 0; i < TurnTableResultBox.Length; i++)
        {
            TurnTableResultBox[i].enabled = false;
            TurnTableResultAllEff[i].SetActive(false);
        }

        TurnOnEff( 0 , false ,1);
        TurnOnEff( 1 , false ,2);
        TurnOnEff(2, true,0);
        TurnOnEff( 3 , false ,3);
        TurnOnEff( 4 , false ,4);
	}
	
	void OnClick4()
	{
        m_IfEffSound2 = true;
       
        for (int i = 0; i < TurnTableResultBox.Length; i++)
        {
            TurnTableResultBox[i].enabled = false;
            TurnTableResultAllEff[i].SetActive(false);
        }
        TurnOnEff( 0 , false ,1);
        TurnOnEff( 1 , false ,2);
        TurnOnEff(2, false,3);
        TurnOnEff(3, true,0);
        TurnOnEff( 4 , false ,4);
    }
	
	void OnClick5()
	{
        m_IfEffSound2 = true;
        
        for (int i = 0; i < TurnTableResultBox.Length; i++)
        {
            TurnTableResultBox[i].enabled = false;
            TurnTableResultAllEff[i].SetActive(false);
        }
            
        TurnOnEff( 0 ,false,1);
		TurnOnEff( 1 ,false,2);
        TurnOnEff(2, false,3);
        TurnOnEff(3, false,4);
        TurnOnEff(4, true,0);
    }

    /// <summary>
    /// Builds a texture name from the prize entry at tempAdd, with the prefix TurnA for the picked
    /// slot and TurnB for the others. The picked slot shows its TurnTableResultAllBao object and
    /// fades in after 1 second; the others swap sprite index for index+5 and fade after 3. A
    /// missing texture leaves the slot unchanged.
    /// </summary>
    void TurnOnEff(int index, bool Result,int tempAdd)
    {
        Texture2D tempTex = null;
        string tempLevelName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        string tempName = string.Empty;
        if (Result)
        {
            tempName = "TurnA" + m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinTurnReSult[tempAdd].ToString();
            tempTex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(tempLevelName, tempName);
            if (tempTex != null)
            {
                m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(TurnTableResultAll2[index], tempName, tempTex, "AllPngWH", "TurnTable");
                TurnTableResultAll2[index].MakePixelPerfect();
                TurnTableResultAllBao[index].SetActive(true);
                TurnTableResultAllAlpha[index].delay = 1;
                TurnTableResultAllAlpha[index].enabled = true;
            }
        }
        else
        {
            tempName = "TurnB" + m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinTurnReSult[tempAdd].ToString();
            tempTex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(tempLevelName, tempName);
            if (tempTex != null)
            {
                m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(TurnTableResultAll2[index], tempName, tempTex, "AllPngWH", "TurnTable");
                TurnTableResultAll2[index].MakePixelPerfect();
                TurnTableResultAll[index].enabled = false;
                TurnTableResultAll[5+index].enabled = true;
                TurnTableResultAllAlpha[index].delay = 3;
                TurnTableResultAllAlpha[index].enabled = true;
            }
        }
    }

}
