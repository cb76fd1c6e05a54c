using UnityEngine;

public class Belravex_pre : MonoBehaviour {

    public GameObject Loig;

    public float NextTime = 4.0f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    NextTime -= Time.deltaTime;
        if (NextTime <= 0)
        {
            // Destroy takes effect at frame end, so Loig is still activated on this frame.
            Destroy(this.gameObject);
            Loig.SetActive(true);
        }
	}
}
