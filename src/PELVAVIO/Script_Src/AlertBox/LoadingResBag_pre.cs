/*
 * Loading alert that Start pins to local x,y 0 at z -301; it has no close logic of its own.
 */
using UnityEngine;

public class LoadingResBag_pre : ViewBase,AlertHandler
{
	private void Start ()
	{
		transform.localPosition = new Vector3(0,0,-301);
	}
	
	private void Update ()
	{
		
	}
	
	#region AlertHandler接口实现

	public void F_ShowAlert (string Parameter)
	{
		safeUseDB();
	}
	
	public void F_ClosedAlert ()
	{
		
	}

	#endregion 
}
