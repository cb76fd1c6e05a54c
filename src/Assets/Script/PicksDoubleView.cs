/*
 * Drives the scene around a pick-style mini-game. Awake sets the background texture. Start adapts
 * the scale, registers for miniGameOk and miniGameEnd, plays music when effects are on and shows
 * the start box. A failed miniGameOk hides the start box and raises an alert whose OnClickEnd
 * callback returns to the Game scene. miniGameEnd starts a three-second wait, after which Update
 * shows the end box. CloseStartBox swaps the start box for the game box.
 */
using UnityEngine;
/// <summary>
/// 挑选类型小游戏的具体表现
/// </summary>
public class PicksDoubleView : ViewBase,EventHandler {

    public GameObject startBox;
    public GameObject endBox;
    public GameObject GameBox;
    public UIAtlas OpenAnimAtlas;
    public UIAtlas MiniGameAtlas;
    public UISprite BackGroundImg; 

    private bool m_IfEndWait = false;

    private float m_IfEndWaitTime=3F;

    private float m_IfEndWaitGo = 0;

    private bool m_canShowEndWindow = false;

    private AudioClip m_MiniGameBGAudio = null;

    private float m_ScenceWidth;
    private float m_ScenceHigh;


    void Awake() {


        safeUseDB();

        m_ScenceWidth = m_ControlMgr.m_DBMgr.V_ScreenW;
        m_ScenceHigh = m_ControlMgr.m_DBMgr.V_ScreenH;

        Texture2D BgTex=null;
        string slotname = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;

        // When OpenAnim is non-empty, its texture is first applied with OpenAnimAtlas. The lines
        // below then overwrite the image with the MiniGame texture on MiniGameAtlas, so that
        // texture is what remains after Awake.
        if (m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.OpenAnim != string.Empty)
        {
            BgTex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(slotname, m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.OpenAnim);
            BackGroundImg.atlas = OpenAnimAtlas;
            m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(BackGroundImg, BgTex);
        }
            //选箱子界面背景不变,先查背景图
            //判断开箱动画是否播放

        BgTex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(slotname, "MiniGame");
        BackGroundImg.atlas = MiniGameAtlas;
       


        m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(BackGroundImg, BgTex);


        
    }

	// Use this for initialization
	void Start () {
        //适配
        if (m_ScenceWidth / m_ScenceHigh > 1.65f)
        {
            // Screens wider than 1.65 width/height, such as 1280x720 at 1.78, get this fixed
            // scale; narrower screens keep the scale set in the scene.
            BackGroundImg.transform.localScale = new Vector3(1280, 720, 1);
        }


        RegisterEventHandle(EM_GAMEEVENT.miniGameOk, this);

        RegisterEventHandle(EM_GAMEEVENT.miniGameEnd, this);


        

        initScence();

        ShowStartBox();
       
	}
	
	// Update is called once per frame
	void Update () {
	    if (m_IfEndWait) {
			m_IfEndWaitGo += Time.deltaTime;
			// Strict greater-than: the end box appears on the first frame after more than three
			// seconds.
			if(m_IfEndWaitGo > m_IfEndWaitTime){
				m_IfEndWaitGo = 0;
				m_IfEndWait = false;
				m_canShowEndWindow = true;
			}
		}

        if (m_canShowEndWindow) { 
        //客户端bug-50783
            m_canShowEndWindow = false;
            ShowEndBox();
        }
	}

    public void  HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        // Only the failure status is handled here; any other status leaves the start box as it is.
        if (EventId == EM_GAMEEVENT.miniGameOk){
            int iStatus = int.Parse(Parameter1);
            if (iStatus == -1){   //开启失败
                startBox.SetActive(false);
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GameSysErr,99999.ToString(), gameObject, "OnClickEnd", true);
            }
        }else if (EventId == EM_GAMEEVENT.miniGameEnd)
        {   //小游戏结束
            GameEnd();
        }
    }

    void initScence() {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0) {
            string slotName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;

            m_MiniGameBGAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(slotName, "MiniGameBGSound");
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_MiniGameBGAudio,true);
        }
    }



    void OnClickEnd() {
        
        m_ControlMgr.m_DBMgr.F_ChangeScence("Game", false, false, true, false);
    }


    void ShowStartBox()
    {
        startBox.SetActive(true);
    }

    void CloseStartBox()
    {
        startBox.SetActive(false);
        GameBox.SetActive(true);
    }

    void ShowEndBox()
    {
        endBox.SetActive(true);
    }

    void GameEnd()
    {
        m_IfEndWait = true;
    }
}
