using UnityEngine;

public class DebugManger : MonoBehaviour
{
	
	public static DebugManger instance;
	public UILabel text;
	public UIGrid grid;
	// Use this for initialization
	void Awake ()
	{
		// Only the first instance is kept. Later ones stay active but cannot be reached through
		// instance.
		if (instance == null)
			instance = this;
	}
	// Update is called once per frame
	void Update ()
	{
		grid.repositionNow = true;
	}

	public	void MyDebug (string info)
	{
		GameObject go = NGUITools.AddChild(this.gameObject, text.gameObject);
		go.GetComponent<UILabel>().text = info;
		grid.repositionNow =true;
	}
}
