using UnityEngine;

public class DestroyTime_pre : MonoBehaviour {

    public float DesTime = 2.0f;

	// Use this for initialization
	void Start () {
        // The object is removed DesTime seconds after Start, 2 seconds by default.
        GameObject.Destroy(gameObject, DesTime);
	}
	
	// Update is called once per frame
	void Update () {

	}
}
