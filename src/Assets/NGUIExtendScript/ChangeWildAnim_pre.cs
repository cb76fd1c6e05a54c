/*
 * Shows exactly one of two wild animation objects, Anim184 or Anim256, and can destroy its own
 * object when PlayMoveEnd runs. For the two WonderlandParty missions the choice follows
 * V_ChangeWildConfig.WonderlandSpc; otherwise it follows V_New256. An empty string selects
 * Anim184.
 */
using UnityEngine;

public class ChangeWildAnim_pre : ViewBase {
	
	public GameObject Anim184;
	public GameObject Anim256;
	public bool IfDestroy = false;
	
	void Start () {
		safeUseDB();
		if((m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name == "WonderlandParty")||(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name == "WonderlandParty2"))
		{
			if(m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.WonderlandSpc == string.Empty)
			{
				Anim184.SetActive(true);
				Anim256.SetActive(false);
			}else
			{
				Anim184.SetActive(false);
				Anim256.SetActive(true);
			}
		}
		else
		{
			if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
			{
				Anim184.SetActive(true);
				Anim256.SetActive(false);
			}else
			{
				Anim184.SetActive(false);
				Anim256.SetActive(true);
			}
		}
	}
	
	private void PlayAnimEnd()
	{
	}
	
	
	private void PlayMoveEnd()
	{
		if(IfDestroy)
		{
			Destroy(gameObject);
		}
	}
}
