/*
 * Sends messages and exceptions to the Unity console, but only while Config.PRINT is set;
 * otherwise they are dropped.
 */
using mySystem.common;
using System;

namespace mySystem.util
{
    /// <summary>
    /// ログ出力クラス。
    /// </summary>
    public static class Log
    {
        public static void println(object message)
        {
            if (Config.PRINT)
            {
                UnityEngine.Debug.Log(message);
            }
        }

        public static void info(Exception t)
        {
            if (Config.PRINT)
            {
                UnityEngine.Debug.Log(t);
            }
        }
    }
}
