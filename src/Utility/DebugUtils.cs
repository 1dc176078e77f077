using UnityEngine;
using System;

namespace Utility
{
    /// <summary>
    /// Log and LogWarning discard their messages, so only LogAlways, LogError and LogException
    /// reach Unity's console.
    /// </summary>
    internal static class DebugUtils
    {
        public static void Log(string s)
        {
        }

        public static void LogAlways(string s)
        {
            Debug.Log(s);
        }
        public static void LogWarning(string s)
        {
        }

        public static void LogError(string s)
        {
            Debug.LogError(s);
        }

        public static void LogException(Exception e)
        {
            Debug.LogException(e);
        }
    }
}
