using UnityEngine;

/// <summary>
/// The game's log line, written through Debug.Log.
/// </summary>
public static class CLog
{
    public static void Log(string message)
    {
        Debug.Log(message);
    }
}
