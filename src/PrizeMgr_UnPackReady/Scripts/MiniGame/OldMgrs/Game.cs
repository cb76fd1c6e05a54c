/*
 * Scene view that only prepares database access and logs a message on start.
 */
using UnityEngine;

public class Game : ViewBase
{
		void Start ()
		{			
				safeUseDB();
				Debuger.Log("GameGameGameGame");
		}
		
		void Update ()
		{
		
		}
}
