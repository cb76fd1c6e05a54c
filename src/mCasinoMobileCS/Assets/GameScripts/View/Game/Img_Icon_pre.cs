/*
 * Chooses the reel icon atlas and sprite size once at Start, from the slot panel layout and the
 * icon list.
 */
using UnityEngine;

public class Img_Icon_pre : ViewBase {
	
	public UIAtlas IconAtlas;
	public UIAtlas IconAtlas2;
	public UIAtlas IconAtlas3;
	public UIAtlas IconAtlas4;
	
	public UISprite IconSprite;

	void Start () {
		
		safeUseDB ();
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.ThreeThreeThree) {
			IconSprite.atlas = IconAtlas2;
			IconSprite.transform.localScale = new Vector3(184, 184, 1);
		}  else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotIcon.Count > 0) {
		    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotIcon.Contains("1")) {
				IconSprite.atlas = IconAtlas4;	
			} else {
				IconSprite.atlas = IconAtlas3;	
			}
			IconSprite.transform.localScale = new Vector3(220, 220, 1);
		} else {
			IconSprite.atlas = IconAtlas;
			IconSprite.transform.localScale = new Vector3(184, 184, 1);
		}
	}
	
	void Update () {
	
	}
}
