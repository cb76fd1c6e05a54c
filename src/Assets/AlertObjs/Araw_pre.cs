using UnityEngine;

public class Araw_pre : MonoBehaviour {

	public Rigidbody arrow;
	private bool m_IfStartWork;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (m_IfStartWork) {
			// This checks the quaternion's z component, not an angle in degrees.
			if(this.transform.localRotation.z <= 0){
				arrow.freezeRotation = true;
				this.transform.localRotation = Quaternion.identity;
			}
		}
	}
	void OnTriggerEnter(Collider e)
	{
		if (!m_IfStartWork) {
			m_IfStartWork = true;
		}
		// Every trigger entry adds another push, not just the first.
		arrow.AddTorque (new Vector3 (0, 0, -0.3f));
	}
}
