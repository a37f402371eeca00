/*
 * Static wrappers that pass messages straight to Unity's Debug.Log and Debug.LogError.
 */
using UnityEngine;

public static class MyDebug
{
    public static void Log(string _msg)
    {
        Debug.Log(_msg);
    }

    public static void LogError(string _msg)
    {
        Debug.LogError(_msg);
    }
}
