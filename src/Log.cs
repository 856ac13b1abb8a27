/*
 * Thin wrappers: D writes to the info log, E to the error log.
 */
using UnityEngine;

public static class Log
{
    public static void D(string msg)
    {
        Debug.Log(msg);
    }

    public static void E(string msg)
    {
        Debug.LogError(msg);
    }
}
