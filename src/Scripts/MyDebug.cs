/*
 * Mirrors log messages into an on-screen NGUI grid. Each call writes to the Unity console, then,
 * if logging is enabled and a "DebugText" template exists, clones the template under the "Debug"
 * grid.
 */
using UnityEngine;

public class MyDebug{
	public static UIGrid debug;
	public static GameObject text;

	public static bool isDebug = true;
	
	public static void Log(object info ){

		Debug.Log (info);

		if(!isDebug){
			return;
		}

		if(GameObject.Find("DebugText") == null){
			return ;
		}

		if(text ==null){
			text =	GameObject.Find ("DebugText");
		}

		if(debug == null){
			debug =GameObject.Find ("Debug").GetComponent<UIGrid> ();
		}


		GameObject go = NGUITools.AddChild(debug.gameObject, text.gameObject);
		go.GetComponent<UILabel>().text = info.ToString();

		// Clicking an entry destroys it and lays out the grid again.
		UIEventListener.Get(go.gameObject).onClick += DestroyText;
		debug.repositionNow = true;
	}

	public static void DestroyText(GameObject go){
		Object.Destroy(go);
		debug.repositionNow = true;
	}


}
