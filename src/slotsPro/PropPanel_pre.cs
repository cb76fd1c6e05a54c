/*
 * Shows the counts of props 1001 (WildLab) and 1002 (DoubleLab) from LvDB and lets the player arm
 * one for the next spin, which sets V_IfUseWild or V_IfUseCoin in slotsDB. Each prop has a
 * BoxCollider for clicks and a cover sprite that is shown while clicks are off or while
 * F_CtrlsInfo(8) is false. Arming one prop disables the other prop's box and the title, and
 * SpinEnd clears the armed state and effects. The title slides the panel with PropMove, and
 * OnMoveEnd keeps m_MoveUp in step. The panel deactivates itself when both counts are below 1.
 */
using UnityEngine;

public class PropPanel_pre : ViewBase ,EventHandler{

    public GameObject HandNovice;
    public GameObject HandNovice1;
    public GameObject HandNovice2;


	public UILabel WildLab;
	public UILabel DoubleLab;
	public TweenPosition PropMove;
	public BoxCollider PropTitleBox;
	public BoxCollider PropWildBox;
	public BoxCollider PropDoubleBox;
	
	public UISprite PropTitleZhe;
	public UISprite PropWildZhe;
	public UISprite PropDoubleZhe;
	
	public GameObject PropWildEff;
	public GameObject PropDoubleEff;
	
	/// <summary>
	/// Counts as last read from LvDB. A label shows one less while its prop is armed.
	/// </summary>
	private int m_WildNum = 0;
	private int m_DoubleNum = 0;
	private bool m_StartSpin = false;
	/// <summary>
	/// True in the up position; prop boxes are made clickable only in that state.
	/// </summary>
	private bool m_MoveUp = true;
	/// <summary>
	/// True means not armed. False means this prop is armed and one unit is shown as used.
	/// </summary>
	private bool m_IfWildActive = true;
	private bool m_IfDoubleActive = true;
    /// <summary>
    /// Set while a novice hand hint from InitBox is visible; the next prop click hides it.
    /// </summary>
    private bool StartPropNovice;
    /// <summary>
    /// Set when the props start locked. It is cleared once PlayerInfoChange finds F_CtrlsInfo(8)
    /// true.
    /// </summary>
    private bool m_IfLock = false;

	void Start(){
		
		safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);
		RegisterEventHandle(EM_GAMEEVENT.slotsResultOk,this);
		RegisterEventHandle(EM_GAMEEVENT.SpinEnd, this);
		RegisterEventHandle(EM_GAMEEVENT.GetBuyPropResult,this);
        RegisterEventHandle(EM_GAMEEVENT.PlayerInfoChange, this);
		
		InitPropValue();
		
		// During free spins or respins the panel is left as it is. Otherwise a mission without
		// respin opens the boxes, and one with respin starts in the disabled spin state.
		if(m_ControlMgr.m_DBMgr.m_slotsDB.V_IsStartFreeSpin == true||
			m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0||
			m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum > 0){
			
		}else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.IfRespin == false){
			
			InitBox();
			
		}else{
			StartSpin();
		}
        
        // Runs after the branch above, so locked props end up covered whichever branch ran.
        if(m_ControlMgr.m_DBMgr.m_LvDB.F_CtrlsInfo(8) == false)
        {
            PropWildZhe.enabled = true;
            PropDoubleZhe.enabled = true;
            m_IfLock = true;
        }
		
	}
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.slotsResultOk)
        {
            InitPropValue();
        }
        else if (EventId == EM_GAMEEVENT.StartSpin)
        {
            m_StartSpin = true;
        }
        else if (EventId == EM_GAMEEVENT.PlayerInfoChange)
        {
            // Lifts the covers once, when locked props become unlocked. The boxes are not
            // re-enabled here.
            if (m_IfLock && m_ControlMgr.m_DBMgr.m_LvDB.F_CtrlsInfo(8) && PropWildZhe.enabled)
            {
                m_IfLock = false;
                PropWildZhe.enabled = false;
                PropDoubleZhe.enabled = false;
            }
        }
        else if (EventId == EM_GAMEEVENT.SpinEnd)
        {
            // Clears the armed state after a spin. The colliders stay as they were until InitBox
            // or OnMoveEnd enables them.
            m_StartSpin = false;
            m_IfWildActive = true;
            m_IfDoubleActive = true;
            PropWildEff.SetActive(false);
            PropDoubleEff.SetActive(false);
        }
        else if (EventId == EM_GAMEEVENT.GetBuyPropResult)
        {
            // A Parameter1 of 0 refreshes the counts; 1 does nothing here.
            if (Parameter1 == "0")
            {
                m_WildNum = m_ControlMgr.m_DBMgr.m_LvDB.F_GetmPropNum(1001);
                m_DoubleNum = m_ControlMgr.m_DBMgr.m_LvDB.F_GetmPropNum(1002);
                // An armed prop keeps one unit reserved on its label. For example, buying up to 3
                // while wild is armed shows 2.
                if (m_IfWildActive)
                {
                    WildLab.text = m_WildNum.ToString();
                }
                else
                {
                    WildLab.text = (m_WildNum - 1).ToString();
                }
                if (m_IfDoubleActive)
                {
                    DoubleLab.text = m_DoubleNum.ToString();
                }
                else
                {
                    DoubleLab.text = (m_DoubleNum - 1).ToString();
                }
                if (m_WildNum < 1 && m_DoubleNum < 1)
                {
                    gameObject.SetActive(false);
                }
            }
            else if (Parameter1 == "1")
            {
            }
        }
    }
	
	void Update(){
		
	}
	
	/// <summary>
	/// Blocks every click and shows all covers.
	/// </summary>
	public void StartSpin(){
		PropTitleBox.enabled = false;
		PropTitleZhe.enabled = true;
		PropDoubleBox.enabled = false;
		PropWildBox.enabled = false;
		PropDoubleZhe.enabled = true;
		PropWildZhe.enabled = true;
	}
	
	private void InitPropValue(){
		m_WildNum = m_ControlMgr.m_DBMgr.m_LvDB.F_GetmPropNum(1001);
		m_DoubleNum = m_ControlMgr.m_DBMgr.m_LvDB.F_GetmPropNum(1002);
				
		WildLab.text = m_WildNum.ToString();
		DoubleLab.text = m_DoubleNum.ToString();
		
		if(m_WildNum < 1 && m_DoubleNum < 1){
			gameObject.SetActive(false);
		}
		
	}
	public void InitBox(){

        // The fifth hint shows first and the sixth on a later call. Each setting is set to 1, so
        // each hint appears only once.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_IfNoviceTipsFifthth == 0)
        {
            m_ControlMgr.m_DBMgr.m_SettingDB.V_IfNoviceTipsFifthth = 1;
            StartPropNovice = true;
            HandNovice.SetActive(true);
            HandNovice1.SetActive(true);
        }
        else if (m_ControlMgr.m_DBMgr.m_SettingDB.V_IfNoviceTipsSixth == 0)
        {
            m_ControlMgr.m_DBMgr.m_SettingDB.V_IfNoviceTipsSixth = 1;
            StartPropNovice = true;
            HandNovice.SetActive(true);
            HandNovice2.SetActive(true);
        }
        
        

		m_IfWildActive = true;
		m_IfDoubleActive = true;
		
		PropTitleBox.enabled = true;
		PropTitleZhe.enabled = false;
		// Prop boxes reopen only in the up position, and their covers lift only when the props are
		// unlocked.
		if(m_MoveUp == true){
			PropDoubleBox.enabled = true;
			PropWildBox.enabled = true;
            if (m_ControlMgr.m_DBMgr.m_LvDB.F_CtrlsInfo(8))
            {
                PropWildZhe.enabled = false;
                PropDoubleZhe.enabled = false;
            }
		}
	}
	
	private void OnClickWild(){
        if (StartPropNovice)
        {
            StartPropNovice = false;
            HandNovice.SetActive(false);
            HandNovice1.SetActive(false);
        }
        // While locked, a click shows the LockProp alert instead of toggling.
        if (m_ControlMgr.m_DBMgr.m_LvDB.F_CtrlsInfo(8) == false)
        {
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.LockProp, string.Empty, null, string.Empty, true);
            return;
        }
		// With no units left the click is ignored.
		if(m_WildNum <= 0){
			return;
		}
		
		if(m_IfWildActive == true){
            // Shows the PropTips alert with parameter 0 while V_WildTips is 0.
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_WildTips == 0)
            {
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.PropTips, "0", null, string.Empty, true);
            }
            
			
			// Arming blocks and covers the title and the double prop, shows the effect, drops the
			// label by one and tells slotsDB to use wild.
			m_IfWildActive = false;
			PropTitleBox.enabled = false;
			PropTitleZhe.enabled = true;
			PropDoubleBox.enabled = false;
			PropDoubleZhe.enabled = true;
			PropWildEff.SetActive(true);
			WildLab.text = (m_WildNum - 1).ToString();
			
			m_ControlMgr.m_DBMgr.m_slotsDB.V_IfUseWild = true;
		}else{
			// Disarming restores the title and double box. The double cover lifts only when the
			// props are unlocked.
			m_IfWildActive = true;
			PropTitleBox.enabled = true;
			PropTitleZhe.enabled = false;
			PropDoubleBox.enabled = true;
            if (m_ControlMgr.m_DBMgr.m_LvDB.F_CtrlsInfo(8))
            {
                PropDoubleZhe.enabled = false;
            }
			
			WildLab.text = m_WildNum.ToString();
			
			PropWildEff.SetActive(false);
			
			m_ControlMgr.m_DBMgr.m_slotsDB.V_IfUseWild = false;	
		}
		
	}
	
	private void OnClickDouble(){
        if (StartPropNovice)
        {
            StartPropNovice = false;
            HandNovice.SetActive(false);
            HandNovice2.SetActive(false);
        }
        if (m_ControlMgr.m_DBMgr.m_LvDB.F_CtrlsInfo(8) == false)
        {
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.LockProp, string.Empty, null, string.Empty, true);
            return;
        }
		if(m_DoubleNum <= 0){
			return;
		}
		
		// Mirrors OnClickWild with tips parameter 1: arming blocks the wild box and sets
		// V_IfUseCoin.
		if(m_IfDoubleActive == true){
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_DoubleTips == 0)
            {
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.PropTips, "1", null, string.Empty, true);
            }
            
			m_IfDoubleActive = false;
			PropTitleBox.enabled = false;
			PropTitleZhe.enabled = true;
			PropWildBox.enabled = false;
			PropWildZhe.enabled = true;
			PropDoubleEff.SetActive(true);
			DoubleLab.text = (m_DoubleNum - 1).ToString();
			
			m_ControlMgr.m_DBMgr.m_slotsDB.V_IfUseCoin = true;
		}else{
			m_IfDoubleActive = true;
			PropTitleBox.enabled = true;
			PropTitleZhe.enabled = false;
			PropWildBox.enabled = true;
            if (m_ControlMgr.m_DBMgr.m_LvDB.F_CtrlsInfo(8))
            {
                PropWildZhe.enabled = false;
            }
			
			DoubleLab.text = m_DoubleNum.ToString();
			
			PropDoubleEff.SetActive(false);
			
			m_ControlMgr.m_DBMgr.m_slotsDB.V_IfUseCoin = false;	
		}
		
	}
	
	private void OnClickTitle(){
		// Leaving the up position disables and covers everything so nothing can be clicked during
		// the slide. Returning only blocks the title.
		if(m_MoveUp == true){
			PropTitleBox.enabled = false;
			PropTitleZhe.enabled = true;
			PropDoubleBox.enabled = false;
			PropWildBox.enabled = false;
			PropDoubleZhe.enabled = true;
			PropWildZhe.enabled = true;
			
			// PropMove plays forward when leaving up and backward when returning.
			PropMove.Play(true);
		}else{
			PropTitleBox.enabled = false;
			PropTitleZhe.enabled = true;
			PropMove.Play(false);
		}
	}
	
	/// <summary>
	/// m_MoveUp flips here, after a move. While a spin is under way the controls stay disabled.
	/// </summary>
	private void OnMoveEnd(){
		if(m_MoveUp == true){
			m_MoveUp = false;
			if(m_StartSpin == false){
				PropTitleBox.enabled = true;
				PropTitleZhe.enabled = false;
			}
			
		}else{
			// Back in the up position the prop boxes reopen as well.
			m_MoveUp = true;
			if(m_StartSpin == false){
				PropTitleBox.enabled = true;
				PropTitleZhe.enabled = false;
				PropWildBox.enabled = true;
				PropDoubleBox.enabled = true;
                if (m_ControlMgr.m_DBMgr.m_LvDB.F_CtrlsInfo(8))
                {
                    PropWildZhe.enabled = false;
                    PropDoubleZhe.enabled = false;
                }
			}
		}
	}
	
	
}
