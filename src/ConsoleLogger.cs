/*
 * Passes every game log message unchanged to Unity's Debug.Log.
 */
using UnityEngine;

public class ConsoleLogger
{
	public static void Log(string message)
	{
		Debug.Log(message);
	}
}
