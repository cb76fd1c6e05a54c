/*
 * Places, colors and scales LastPicksLab from RedoubleDB layout data in Start, then shows whatever
 * text F_ShowLastPickNum receives.
 */
using UnityEngine;

public class PicksNum_pre : ViewBase {
	
	public UILabel LastPicksLab;
	
	private Vector2 m_labPos = new Vector2();
	
	void Start(){
		safeUseDB();
		// ErrInfo is also the target of MutilBox_pre's red fly.
		m_labPos = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.ErrInfo;
		LastPicksLab.color = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.ErrInfoColor;
		LastPicksLab.transform.localScale = new Vector3(m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.ErrLabSize.x,m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.ErrLabSize.y,1f);
		LastPicksLab.transform.localPosition = new Vector3(m_labPos.x,m_labPos.y,-1f);
	}
	
	public void F_ShowLastPickNum(string num){
		LastPicksLab.text = num;
		
	}
	
}
