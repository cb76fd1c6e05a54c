/*
 * Shows a rule image for the current mission over a background whose alpha comes from the slots
 * data, then fades it out after a few seconds. Start loads the image once and Update starts the
 * hide tween. F_ClosedAlert unregisters events, reports OK and frees everything tagged "Rule".
 */
using UnityEngine;

public class ShowSpecRule_pre : ViewBase,
	AlertHandler, EventHandler
{
	public UISprite SpecImg ;
	public TweenAlpha HideAnim;
	
    public UISprite TransparentBG;
    private float m_TimeCount = 0f;
    /// <summary>
    /// Seconds before the hide tween starts; with 3, the fade begins on the first frame where the
    /// summed deltaTime reaches 3.
    /// </summary>
    private float m_MaxShowTime = 3f;
    private bool m_IsHideInfo = true;
	
	void Start () 
	{
		TransparentBG.alpha = m_ControlMgr.m_DBMgr.m_slotsDB.V_SpecShowTransparent;
		
		m_ControlMgr.m_DBMgr.m_slotsDB.jackPotCollectFlag = false;
		m_ControlMgr.m_DBMgr.m_slotsDB.allJackPotPlaying = false;
		
		safeUseDB();
		
		RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
		
		string temImageName = m_ControlMgr.m_DBMgr.m_slotsDB.V_SpecShowImg ;
		string temFileName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name ;
		Texture2D mtemp = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(temFileName,temImageName);
		// The texture is tagged "Rule" so AllHide can delete it, and the stored image name is
		// cleared right after, so each name is shown once.
		m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(SpecImg,temImageName, mtemp, "AllPngWH", "Rule");
		//修改
		m_ControlMgr.m_DBMgr.m_slotsDB.V_SpecShowImg = string.Empty;
	}
	
    
    void Update()
    {
        if(m_IsHideInfo)
        {
             m_TimeCount += Time.deltaTime;
             if(m_TimeCount >= m_MaxShowTime)
             {
                 // Clearing the flag stops the timer, so the tween and the diamond notice event
                 // fire only once.
                 m_IsHideInfo = false;
                 HideAnim.enabled = true;
                 //隱藏轉盤上邊的一些東西，放這裡更自然
	             if(m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName != string.Empty)
                 {
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.EndDiaMondNOtice, "0", null);  
                 }
             }
        }
    }
	
	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1,string Parameter2)
	{
		if(EventId == EM_GAMEEVENT.EscCloseAlert)
		{
		}
	}
	
    void AllHide()
	{
		UnregisterObjEvent(this);
		m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.OK,string.Empty,string.Empty);
		
		//删除指定资源
		m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("Rule", false);
	}
	
	public void F_ShowAlert(string Parameter) { }
    
    public void F_ClosedAlert()
	{
		safeUseDB();
		AllHide();
    }
  
}
