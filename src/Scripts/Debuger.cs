/*
 * Static wrappers over Unity's Debug calls, all gated by one shared switch.
 */
using UnityEngine;

//调试日志，EnableLog关闭时不输出普通日志和警告
public class Debuger
{
	public static bool EnableLog = true;

	public static void Log(object message)
	{
		if (EnableLog)
		{
			Debug.Log(message);
		}
	}

	public static void LogWarning(object message)
	{
		if (EnableLog)
		{
			Debug.LogWarning(message);
		}
	}

	/// <summary>
	/// Errors skip the EnableLog check, so they still appear when logging is off.
	/// </summary>
	public static void LogError(object message)
	{
		Debug.LogError(message);
	}
}
