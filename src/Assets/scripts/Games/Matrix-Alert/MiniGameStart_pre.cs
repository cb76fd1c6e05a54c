/*
 * Plays a one-off start effect before a mini game and then closes itself. The effect is chosen by
 * a numeric string stored in the slots data. Start parses that index, places the matching prefab
 * under this view, and starts a timer set to the matching duration. Update counts that timer down,
 * and a tap on EndEffBox skips it. When the timer runs out, or the close event arrives,
 * OnClickClose stops the mission sound and reports OK to the alert manager.
 */
using UnityEngine;

public class MiniGameStart_pre :  ViewBase , AlertHandler , EventHandler {

    //Diamond
    public GameObject[] StartEffList;
    public float[]  StartEffTime ;
    public BoxCollider EndEffBox;
    GameObject EffObj;
    /// <summary>
    /// Gates the timer in Update; m_StartEffGo is the elapsed time in seconds, and m_StartEffAll is
    /// the limit, which Start replaces with StartEffTime[Num].
    /// </summary>
    bool  m_IfStartEff = false;
    float m_StartEffGo;
    float m_StartEffAll = 4.0f;

    //音效
    AudioClip m_Audio;
    AudioSource m_Source;
    public AudioClip SoundEff;

    void Start(){
        safeUseDB();

        RegisterEventHandle( EM_GAMEEVENT.EscCloseAlert , this );
        // An empty value means there is no effect, so the view closes at once; a value that is not
        // a number makes int.Parse throw.
        if( m_ControlMgr.m_DBMgr.m_slotsDB.V_MiniGameNameEffOnce != string.Empty ){
            int Num = int.Parse( m_ControlMgr.m_DBMgr.m_slotsDB.V_MiniGameNameEffOnce );
            // Num indexes both StartEffList and StartEffTime, so the two arrays must line up. For
            // example, "2" uses the third prefab and the third duration.
            if( StartEffList[ Num ] != null ){
                //播放Diamond特效
                initSoundEff();
                EffObj = (GameObject)GameObject.Instantiate( StartEffList[ Num ] );
                EffObj.name = "EffObj";
                EffObj.transform.parent = this.transform;
                EffObj.transform.localScale = Vector3.one;
                // Resetting the local scale and position after parenting puts the effect at this
                // view's origin, at unit scale.
                EffObj.transform.localPosition = Vector3.zero ;
                m_StartEffAll = StartEffTime[ Num ];
                m_IfStartEff = true ;
                // The skip box is live only while the effect plays, and Update and OnClickEnd turn
                // it off again.
                EndEffBox.enabled = true ;
                //音效
                PlayDiamondStartEff();
            }else{
                OnClickClose();
            }
        }else{
            OnClickClose();

        }
    }

    void OnClickEnd(){
        //跳过
       m_StartEffGo = m_StartEffAll;
       EndEffBox.enabled = false;
    }
    void Update(){
       //Diamond特效播放
       if( m_IfStartEff ){
           m_StartEffGo += Time.deltaTime;
           if( m_StartEffGo > m_StartEffAll ){
               m_StartEffGo = 0;
               m_IfStartEff = false;
               EndEffBox.enabled = false;
               GameObject.Destroy( EffObj );
               OnClickClose();
           }
       }
    }

    public void HandleEventMsg( EM_GAMEEVENT EventId , string Parameter1 , string Parameter2 ){
        if( EventId == EM_GAMEEVENT.EscCloseAlert ){
            OnClickClose();
        }
    }

    void OnClickClose(){
        // This close path is shared by the timer, the close event and F_ClosedAlert, so the sound
        // stops whichever way the view ends.
        StopDiamondStartEff();
        UnregisterObjEvent( this );
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal( EM_AlertRetVal.OK , string.Empty , string.Empty);
    }

    public void F_ShowAlert( string Parameter ){

    }

    public void F_ClosedAlert(){
       safeUseDB();
       OnClickClose();
    }

    //----------------------------------------------------音效

    void initSoundEff(){
        string _misstionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        // The clip is looked up in the current mission's resource pack. If it is missing, m_Audio
        // stays null and PlayDiamondStartEff falls back to SoundEff.
        if( m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack( _misstionName , "ChangeBgOnceSoundMini" ) != null ){
            m_Audio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack( _misstionName , "ChangeBgOnceSoundMini" );
        }else{
            m_Audio = null;
        }
    }

    void PlayDiamondStartEff(){
       if( m_Audio != null ){
            // Nothing plays when the setting V_Effect is 0. An existing source is replayed instead
            // of asking the sound manager for a new one.
            if( m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 ){
                if( m_Source == null ){
                    m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip( m_Audio , false );
                }else{
                    m_Source.Play();
                }
            }
        }else{
            if( m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 ){
                m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip( this.SoundEff , false );
            }
        }
    }

    void StopDiamondStartEff(){
       // Only the mission clip is stopped here; a source started from SoundEff is not touched.
       if( m_Audio != null ){
          if( m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 ){
               if( m_Source.isPlaying  ){
               m_Source.Stop();
            }
          }
        }
    }
}
