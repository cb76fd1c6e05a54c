/*
 * Drives one selectable box of a pick mini-game. F_InitSelBox configures it, and Start builds its
 * cover sprite. Opening stores the box value from RedoubleDB, and Update waits out m_openWait
 * before PlayOpenSelectItem reveals a score, a multiplier image or a picks image. A click while
 * closed only forwards the box index to the parent through askOpenOther. When miniGameEnd arrives,
 * boxes not yet opened reveal themselves dimmed and silent, and an opened box whose value is 0
 * flashes its content.
 */
using UnityEngine;

public class MutilBox_pre : ViewBase,EventHandler {
	public BoxCollider SelectClickBox;
	
	public UISprite covertImg;
	public TweenAlpha m_covertTweenShow;
	public UISprite ContentImg;
	public TweenAlpha ContentTween;
	public UILabel ScoreNum;
	public TweenAlpha ScoreTween;

    public GameObject RedFly;
	
	/// <summary>
	/// Sprite name chosen for the revealed content. It stays empty when the box value is 0, so
	/// ContentImg keeps the sprite it already had.
	/// </summary>
	private string m_showImgName = string.Empty;
	private string m_coverImgName = string.Empty;
	private string m_scoreImgName = string.Empty;
	private string m_AddMutli = string.Empty;
	private string m_AddPicks = string.Empty;
	
	/// <summary>
	/// m_IsOpen marks any opening. m_IsEndOpen marks an opening forced by the game end, which dims
	/// the result and skips the sound and the fly effect.
	/// </summary>
	private bool m_IsOpen = false;
	private bool m_IsEndOpen = false;
	/// <summary>
	/// Box value from RedoubleDB: above 0 is a score, -1 selects the multiplier image and -2 the
	/// picks image. 0 selects neither.
	/// </summary>
	private int m_boxScore = 0;
	
	private float m_TouchX = 0f;
	private float m_TouchY = 0f;	
	
	private float m_waitCount = 0f;
	private float m_openWait = 0.5f;
	/// <summary>
	/// Set by F_OpenItem to start the countdown in Update. The reveal runs once m_waitCount exceeds
	/// m_openWait (0.5 s).
	/// </summary>
	private bool m_IsClickOpen = false;
	
	private AudioClip m_SelScore;
	
	/// <summary>
	/// Flash cycle: the content is visible for 0.7 s, then hidden for 0.3 s, and each return to
	/// visible counts one cycle. With two cycles it hides at 0.7 s, shows at 1.0 s, hides at 1.7 s
	/// and stops, shown, at 2.0 s.
	/// </summary>
	private bool m_IsNeedFlash = false;
	private bool m_IsFlashShow = true;
	private int m_FlashMaxCount = 2;
	private int m_FlashCount = 0;
	private float m_FlashTimeCount = 0f;
	private float m_FlashShowTime = 0.7f;
	private float m_FlashHideTime = 0.3f;
    private int m_Index;
    /// <summary>
    /// Captured in Start so that fly objects are placed under the same parent as this box.
    /// </summary>
    private Transform m_ParentTrans;

    void Start()
    {
        RegisterEventHandle(EM_GAMEEVENT.miniGameEnd, this);
        m_ParentTrans = gameObject.transform.parent;
        // SetImg reads the names, touch size and index stored by F_InitSelBox, so that call must
        // come before Start.
        SetImg();
        InitAudioRes();
    }

    void Update()
    {
        if (m_IsClickOpen)
        {
            m_waitCount += Time.deltaTime;
            if (m_waitCount > m_openWait)
            {
                // The flag is cleared before the reveal so it runs once per opening.
                m_IsClickOpen = false;
                m_waitCount = 0f;
                PlayOpenSelectItem();
            }

        }
        if (m_IsNeedFlash)
        {
            m_FlashTimeCount += Time.deltaTime;
            if (m_IsFlashShow)
            {
                if (m_FlashTimeCount >= m_FlashShowTime)
                {
                    m_FlashTimeCount = 0f;
                    m_IsFlashShow = false;
                    ContentImg.enabled = false;
                }
            }
            else
            {
                if (m_FlashTimeCount >= m_FlashHideTime)
                {
                    m_FlashTimeCount = 0f;
                    m_IsFlashShow = true;
                    ContentImg.enabled = true;

                    // A cycle counts only when the image is shown again, so the flash always ends
                    // with ContentImg enabled.
                    m_FlashCount++;
                    if (m_FlashCount >= m_FlashMaxCount)
                    {
                        m_IsNeedFlash = false;
                        m_FlashCount = 0;
                    }
                }

            }
        }

    }
    /// <summary>
    /// Start registers only miniGameEnd, so EventId is not checked.
    /// </summary>
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {

        // A box not yet picked opens as an end reveal. A picked box with value 0 is flashed
        // instead.
        if (m_IsOpen == false)
        {
            F_GameEnd();
        }
        else
        {
            if (m_boxScore == 0)
            {
                m_IsNeedFlash = true;
            }
        }
    }
	

	private void SetImg(){

        string misName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        // The cover sprite comes from the current mission's resource pack, under the name given to
        // F_InitSelBox.
        Texture2D ImgTemp = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(misName, m_coverImgName);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(covertImg, m_coverImgName, ImgTemp, "AllPngWH", string.Empty);
        SelectClickBox.size = new Vector3(m_TouchX, m_TouchY, 1f);
        ScoreNum.transform.localPosition = new Vector3(m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.UpLabPos.x, m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.UpLabPos.y, -1f);
        ScoreNum.transform.localScale = new Vector3(m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.UpLabSize.x, m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.UpLabSize.y, 1f);

        // The zoom multiplies the current scale rather than setting it. For example, a scale of
        // 100 with a zoom of 0.8 for this index becomes 80.
        float imgTempx = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.CovertImgZoom[m_Index] * covertImg.transform.localScale.x;
        float imgTempy = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.CovertImgZoom[m_Index] * covertImg.transform.localScale.y;
        covertImg.transform.localScale = new Vector3(imgTempx, imgTempy, 1f);

    }
	public void F_InitSelBox(string CovImgName,string scoreName,string MutliName,string PickName,float touchX,float touchY,int Index){
		m_scoreImgName = scoreName;
		m_AddMutli = MutliName;
		m_AddPicks = PickName;
		m_coverImgName = CovImgName;
		m_TouchX = touchX;
		m_TouchY = touchY;
        m_Index = Index;
	}

	private void InitAudioRes(){
        string misName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        m_SelScore = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(misName, "MiniGameHitScore");
	}
	
	private void OnClick(){
		if(m_IsOpen == false){
            // The box does not open itself; it passes its index to the parent object's
            // askOpenOther handler.
            transform.parent.gameObject.SendMessage("askOpenOther", m_Index);
		}
	}
	
	public void F_GameEnd(){
		m_IsEndOpen = true;
		F_OpenItem();
	}
	
	public bool V_IsOpen{
		get{
			return m_IsOpen;
		}
	}
	
	public void F_OpenItem(){
		m_IsOpen = true;
		m_IsClickOpen = true;
        // The value shown at reveal time is the one read here when the box opens.
        m_boxScore = m_ControlMgr.m_DBMgr.m_RedoubleDB.F_GetGameSelNum();
	}
	
	private void SetScoreLab(){

        ScoreNum.color = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.ScoreColor;
	}
	
	private void PlayAudio(){
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_SelScore, false);
        }
	}
	
	private void PlayOpenSelectItem(){
		if(m_boxScore > 0){
			SetScoreLab();
			// n0 gives group separators and no decimals, so 12500 shows as 12,500 under an English
			// culture.
			ScoreNum.text = m_boxScore.ToString("n0");
			m_showImgName = m_scoreImgName;
		}
        else
        {
            if (m_boxScore == -1)
            {
                m_showImgName = m_AddMutli;
            }
            else if (m_boxScore == -2)
            {
                m_showImgName = m_AddPicks;
            }

            // Results that are not scores hide the number label.
            ScoreNum.enabled = false;

            // The fly effect is only for a box picked during play, not for the end reveal.
            if (!m_IsEndOpen)
            {
                CreatFlyAnim();
            }
        }
        string misName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        // With a value of 0 the name is empty, so the content sprite is not replaced.
        if (m_showImgName != string.Empty)
        {
            Texture2D ImgTemp = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(misName, m_showImgName);
            m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(ContentImg, m_showImgName, ImgTemp, "AllPngWH", string.Empty);
        }
        // Applies the same per-index zoom as the cover, multiplied into ContentImg's current
        // scale.
        float imgTempx = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.CovertImgZoom[m_Index] * ContentImg.transform.localScale.x;
        float imgTempy = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.CovertImgZoom[m_Index] * ContentImg.transform.localScale.y;
        ContentImg.transform.localScale = new Vector3(imgTempx, imgTempy, 1f);

		ScoreTween.enabled = true;
		ContentTween.enabled = true;
		
		// Opened covers take NotSelColor. On an end reveal the content and number are tinted the
		// same way; only a box picked during play plays the hit sound.
		covertImg.color = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.NotSelColor;
		
		if(m_IsEndOpen == true){
			ContentImg.color = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.NotSelColor;
			ScoreNum.color = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.NotSelColor;
		}else{
			PlayAudio();
		}
	}

    /// <summary>
    /// -1 sends the green fly toward MultipPos and -2 sends the red fly toward ErrInfo, the same
    /// position PicksNum_pre gives its label.
    /// </summary>
    private void CreatFlyAnim()
    {
        if (m_boxScore == -1)
        {
            CreatFlyObj(GreenFly, m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.MultipPos);
        }
        else if (m_boxScore == -2)
        { 
            CreatFlyObj(RedFly, m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.ErrInfo);       
        }
    }

    public GameObject GreenFly;

    private void CreatFlyObj(GameObject obj,Vector2 GoPos)
    {
        // x and y copy this box's local position, which is valid because the fly shares the box's
        // parent. z is set to -25.
        Vector3 TempPos = new Vector3(transform.localPosition.x, transform.localPosition.y, -25f);
        GameObject m_tempObj = (GameObject)GameObject.Instantiate(obj);
        m_tempObj.name = "Fly";
        m_tempObj.transform.parent = m_ParentTrans;
        m_tempObj.transform.localPosition = TempPos;
        m_tempObj.transform.localScale = new Vector3(1, 1, 1);
        // The target is passed to RedFly_pre.Init only when the prefab has that component;
        // otherwise the object stays where it was placed.
        RedFly_pre tempTarge = m_tempObj.GetComponent<RedFly_pre>();
        if (tempTarge != null)
        {
            tempTarge.Init(GoPos.x, GoPos.y);
        }

    }
	
	
}
