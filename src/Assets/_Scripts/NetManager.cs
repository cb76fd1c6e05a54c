/*
 * Declares network-host and version enums and a callback delegate that receives a string.
 */
using UnityEngine;





public enum EM_GameNetType
{
	LocalHost = 0,
	WebHost91 =1
}
	
public enum EM_GameVerType
{
	testLocal = 1,
	Web91 = 2,
	apple = 3,
}

namespace NetManager
{
	public delegate void RequestCallbackStringTable(string xml);
}
