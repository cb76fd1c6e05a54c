/*
 * Shows one number button on the start pick screen in one of three states: waiting to be picked,
 * picked, or not picked. F_InitBox stores the index, image names and label layout, and it must run
 * before Start, which draws the waiting state from them. A click marks this button as picked and
 * reports its index to the parent through SendMessage. A later F_SetPicksNum call supplies the
 * number, moves a button that was not clicked into the not-picked state, and redraws it.
 */
using UnityEngine;

public class SelectPicksBtn_pre : ViewBase {
	public UISprite CovertImg ;	
	public BoxCollider ClickBox ;
	
	public UISprite ScoreImg ;
	public TweenAlpha ScoreTween ;
	
	public UILabel ScoreLab ;
	public TweenAlpha LabTween ;
	
	public enum PicksGameStartType {
		CanSelectPicks = 0 ,
		PicksNum ,
		NotPicksNum
	}
	
	
	/// <summary>
	/// Stays -1 until F_InitBox sets it; this is the value sent to the parent on click.
	/// </summary>
	private int m_Index = -1 ;
	private string m_PicksNum = string.Empty ;
	private string m_Img = string.Empty ;
	private string m_Pick = string.Empty ;
	private string m_NotPick = string.Empty ;
	private float m_FontX = 0.0f ;
	private float m_FontY = 0.0f ;
	
	private float m_FontSizeX = 0.0f ;
	private float m_FontSizeY = 0.0f ;
	
	private float m_ConX = 0.0f ;
	private float m_ConY = 0.0f ;
	
	/// <summary>
	/// Public so the parent can tell the picked button from the others when it hands out the
	/// remaining numbers.
	/// </summary>
	public PicksGameStartType m_BtnStyle = PicksGameStartType.CanSelectPicks ;
	private string m_MissionName = string.Empty ;
	
	void Start()
	{
		ShowState();
	}
	
	public void F_InitBox(int index , string img ,string PicksImg , string NotPick ,float fontX , float fontY , float fontSizeX , float FontSizeY,float conX ,float conY){
		safeUseDB();
		m_Index = index ;
		m_MissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		m_Img = img;
		m_Pick = PicksImg ;
		m_NotPick = NotPick ;
		m_FontX = fontX ;
		m_FontY = fontY ;
		m_FontSizeX = fontSizeX ;
		m_FontSizeY = FontSizeY ;
		
		m_ConX = conX ;
		m_ConY = conY ;
	}
	
	void OnClick()
	{
		// The look does not change here; it changes only when F_SetPicksNum calls ShowState.
		m_BtnStyle = PicksGameStartType.PicksNum;	
		transform.parent.SendMessage("ClickPicksBtn" , m_Index);
		
	}
	
	public void F_SetPicksNum(string num)
	{
		// A clicked button keeps PicksNum and any other becomes NotPicksNum, so the final state
		// depends on whether OnClick ran before the number arrived.
		if(m_BtnStyle != PicksGameStartType.PicksNum){
			m_BtnStyle = PicksGameStartType.NotPicksNum ;	
		}
		
		m_PicksNum = num ;
		ShowState() ;
	}
	
	private void ShowState()
	{
		// Until F_SetPicksNum runs, m_PicksNum is empty, so the label starts out blank.
		ScoreLab.text = m_PicksNum ;
		
		//对可以选择，已经被点选和未被选中分别进行显示状态调整
		switch(m_BtnStyle){
			case PicksGameStartType.CanSelectPicks :
				ScoreLab.transform.localPosition = new Vector3(m_FontX , m_FontY , -3 ) ;
				ScoreLab.transform.localScale = new Vector3(m_FontSizeX , m_FontSizeY , -3) ;
			
				//show cover image
				Texture2D CoverImgTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(m_MissionName,m_Img);
				m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(CovertImg,m_Img,CoverImgTexture,"AllPngWH",string.Empty);
			
				// The collider takes the cover sprite's local scale as its size.
				ClickBox.size = CovertImg.transform.localScale ;
				ScoreImg.transform.localPosition = new Vector3(m_ConX , m_ConY , -2 ) ;
			break ;
			
			case PicksGameStartType.PicksNum :
				//show pick result
				Texture2D PickImgTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(m_MissionName,m_Pick);
				m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(ScoreImg,m_Pick,PickImgTexture,"AllPngWH",string.Empty);
			
				ScoreTween.Play(true);
				LabTween.Play(true);
			
				// Disabling the collider stops further clicks once a number is shown.
				ClickBox.enabled = false ;
			
				CovertImg.color = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.SelectImgColor ;
				ScoreLab.color = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.SelectFontColor ;
				break ;
				
			case PicksGameStartType.NotPicksNum :
				//show unpick result
				Texture2D NotPickImgTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(m_MissionName,m_NotPick);
				m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(ScoreImg,m_NotPick,NotPickImgTexture,"AllPngWH",string.Empty);
				ScoreTween.Play(true);
				LabTween.Play(true);
			
				ClickBox.enabled = false ;
			
				CovertImg.color = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.NotPicksImgColor ;
				ScoreLab.color = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.NotPicksFontColor ;
				break ;
		}
	}
}
