using UnityEngine;

/// <summary>
/// Log helpers that take a format string; data must match the placeholders or string.Format throws.
/// </summary>
public static class DebugExt {
	
	/// <summary>
	///  Provides a wrapper to debug.log allowing string formating of messages.
	/// </summary>
	/// <param name="message">
	///  Format string.
	/// </param> 
	/// <param name="data">
	///  data to be inserted into formatted string.
	/// </param>
	
	public static void Log (string message, params System.Object[] data) {
		Debug.Log (string.Format (message, data));
	}

	public static void LogWarning (string message, params System.Object[] data) {
		Debug.LogWarning (string.Format (message, data));
	}
	
	public static void LogError (string message, params System.Object[] data)
	{
		Debug.LogError (string.Format (message, data));
	}
	
	/// <summary>
	///  Provides a wrapper to debug.log allowing string formating of messages.
	/// </summary>
	/// <param name="message">
	///  Format string.
	/// </param> 
	/// <param name="data">
	///  data to be inserted into formatted string.
	/// </param>
	public static void print (string message, params System.Object[] data)
	{
		MonoBehaviour.print (string.Format (message, data));
	}
}
