/*
 * Places the start window, its start button and its info image at positions from the redouble DB
 * game layout. The button sprite is made pixel perfect and its resulting scale becomes the
 * collider size, so SetImgSizeAndPos must run before SetBtnSize.
 */
using UnityEngine;

public class StartWin_pre : ViewBase {
	
	public BoxCollider StartBtn;
	public UISprite ImgStartBtn;
	public UISprite ImgStartWin;
	
	private Vector2 m_winPos;
	private Vector2 m_endBtn;
	private Vector2 m_ImgEndWin;
	private Vector3 m_BtnImgSize;
	
	void Start () {
		safeUseDB();
		SetImgSizeAndPos();
		SetBtnSize();
	}
	
	private void SetBtnSize()
	{
		 StartBtn.size = m_BtnImgSize;
	}
	
	private void SetImgSizeAndPos()
	{
		m_winPos = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.startWinPos;
		m_endBtn = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.startBtnPos;
		m_ImgEndWin = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.startInfoPos;
		// Only x and y come from the layout; each z is kept.
		StartBtn.transform.localPosition = new Vector3(m_endBtn.x,m_endBtn.y,StartBtn.transform.localPosition.z);
		ImgStartBtn.spriteName = "starBtn";
		ImgStartBtn.MakePixelPerfect();
		m_BtnImgSize = ImgStartBtn.transform.localScale;
		ImgStartWin.spriteName = "starWin";
		ImgStartWin.transform.localPosition = new Vector3(m_ImgEndWin.x,m_ImgEndWin.y,ImgStartWin.transform.localPosition.z);
		transform.localPosition = new Vector3(m_winPos.x,m_winPos.y,transform.localPosition.z);
	}
}
