/*
 * On start, prepares database access and then asks the application to quit.
 */
using UnityEngine;

public class QuitView : ViewBase
{
		void Start ()
		{
				safeUseDB();
				Application.Quit();
		}
}
