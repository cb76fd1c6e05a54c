/*
 * Keeps at most one spin effect child under this object. F_StartPlay creates and places the child
 * only when none exists. F_StopPlay destroys it, so a later start can create it again.
 */
using UnityEngine;

public class WaitSpin_pre : MonoBehaviour {
	
	public GameObject SpinEff;
	private GameObject m_IconEff;
	
	public void F_StopPlay () {
		Destroy (m_IconEff);
	}
	
	public void F_StartPlay () {
		if (m_IconEff == null) {
			m_IconEff =  (GameObject)Instantiate (SpinEff);
			m_IconEff.name = "SpinEff";
			m_IconEff.transform.parent = transform;
			m_IconEff.transform.localPosition = new Vector3(7f, 0f, 0f);
			m_IconEff.transform.localScale = new Vector3(0.65f, 1f, 1f);
		}
	}
}
