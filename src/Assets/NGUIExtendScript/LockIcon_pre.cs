/*
 * Shows a lock icon whose sprite name InitLockIcon sets directly.
 */
using UnityEngine;

public class LockIcon_pre : ViewBase {
	
	public UISprite MySprite;
	
	public void InitLockIcon(string result)
	{
		MySprite.spriteName = result;
	}
	void Start () {
	
	}
	
	
	void Update () {
	
	}
}
