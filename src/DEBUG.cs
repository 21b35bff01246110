/*
 * Passes any message straight to Unity's Debug.Log.
 */
using UnityEngine;

public static class DEBUG
{
    public static void Log(object _msg)
    {
        Debug.Log(_msg);
    }
}
