/*
 * Displays one text value in two labels and, when the mini game ends, flies the object from the
 * label position to a target point while rotating it. Start or F_InitSpc lays out both labels and
 * the change sprite, and F_ChangeToValue writes the same text into both labels.
 * F_EndGameStartAddMutil starts the move and rotation tweens and stores a callback that MoveEnd
 * runs after stopping them. m_labPos is the shared start point: the layout methods set it and the
 * move tween reads it.
 */
using UnityEngine;

public class AddMutilNum_pre : ViewBase {
	
	public UILabel LastPicksLab ;
	/// <summary>
	/// Start point for both labels and for the move tween, so the layout has to run before
	/// F_EndGameStartAddMutil.
	/// </summary>
	private Vector2 m_labPos ;
	
	public UILabel StayScoreLab ;
	
	public TweenPosition MoveTween ;
	public TweenRotation RotationTween ;
	
	public UISprite ChangeImg ;
	public UISpriteAnimation ChangeAnim ;
	
	private NetManager.RequestCallbackStringTable m_moveEndCallBack = null ;
	/// <summary>
	/// Resource name of the texture loaded into ChangeImg from the current mission's pack.
	/// </summary>
	private string m_ChangeRes = "OpenBox";
	private string m_LastInfo = string.Empty ;
	
	void Start () 
	{	
		// Start runs on the first frame after the object is enabled, so if F_InitSpc was called
		// right after instantiation, the values set here replace the ones it set.
		safeUseDB();
		//重置参数中对积分倍数显示位置
		m_labPos = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.MultipPos ;
		
		//设置颜色
		LastPicksLab.color = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.MultipColor ;
		LastPicksLab.transform.localScale = new Vector3(m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.MultipSize.x , m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.MultipSize.y , 1.0f ) ;
		// A z of -1 keeps the label in front of the object's plane.
		LastPicksLab.transform.localPosition = new Vector3(m_labPos.x , m_labPos.y , -1.0f) ;
		
		
		initPlayAnim() ;
		
		
		StayScoreLab.color = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.MultipColor;
		StayScoreLab.transform.localScale = new Vector3(m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.MultipSize.x , m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.MultipSize.y   , 1.0f ) ;
		StayScoreLab.transform.localPosition = new Vector3(m_labPos.x , m_labPos.y  , -1.0f) ;
	}
	
	public void F_ChangeToValue(string num)
	{
		m_LastInfo = num ;
		ShowInfo();
	}
	
	private void ShowInfo()
	{
		LastPicksLab.text =m_LastInfo;
		StayScoreLab.text = m_LastInfo ;
	}
	
	public void F_EndGameStartAddMutil(Vector2 moveTo , NetManager.RequestCallbackStringTable callback)
	{
		
		MoveTween.from.x = m_labPos.x ;
		MoveTween.from.y = m_labPos.y ;
		// Only x and y change; both ends keep the object's current depth.
		MoveTween.from.z = this.transform.localPosition.z ;
		
		MoveTween.to.x = moveTo.x ;
		MoveTween.to.y = moveTo.y ;
		MoveTween.to.z = this.transform.localPosition.z ;
		
		MoveTween.enabled = true ;

		RotationTween.enabled = true;
		
		StayScoreLab.enabled = true ;
		
		// Kept until MoveEnd, which calls it with an empty string after hiding the first label and
		// starting the change animation.
		m_moveEndCallBack = callback;
	}
	
	private void MoveEnd()
	{
		LastPicksLab.enabled = false ;
		MoveTween.enabled = false ;
		RotationTween.enabled = false ;
		
		playChangeAnim() ;
		
		if(m_moveEndCallBack != null){
			m_moveEndCallBack(string.Empty);	
		}
	}
	
	public void F_InitSpc(Vector2 m_mulPos ,Vector2 m_mulLabSize ,Color m_mulLabColor ,Vector2 m_scorePos )
	{
		m_labPos = m_mulPos;
		LastPicksLab.color = m_mulLabColor ;
		LastPicksLab.transform.localScale = new Vector3(m_mulLabSize.x , m_mulLabSize.y , 1.0f ) ;
		LastPicksLab.transform.localPosition = new Vector3(m_mulPos.x , m_mulPos.y , -1.0f) ;
		
		ChangeImg.transform.localPosition = new Vector3(m_scorePos.x , m_scorePos.y , -3.0f) ;
		
		StayScoreLab.color = m_mulLabColor;
		StayScoreLab.transform.localScale = new Vector3(m_mulLabSize.x , m_mulLabSize.y   , 1.0f ) ;
		StayScoreLab.transform.localPosition = new Vector3(m_mulPos.x , m_mulPos.y  , -1.0f) ;
		
	}
	
	private void initPlayAnim()
	{
		Vector2 scor = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.scor;
		
		var strMissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		Texture2D MultipleImgTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(strMissionName,m_ChangeRes);
		m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(ChangeImg,MultipleImgTexture);
		ChangeImg.transform.localPosition = new Vector3(scor.x , scor.y , -1.0f) ;
	}
	
	private void playChangeAnim()
	{
		ChangeImg.enabled = true ;
		ChangeAnim.enabled = true ;
	}
}
