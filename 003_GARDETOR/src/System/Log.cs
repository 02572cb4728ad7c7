/*
 * Routes plain, formatted and exception log calls to Unity's Debug console from inside the System
 * namespace; the params overloads build the message with string.Format before forwarding it.
 */
using UnityEngine;

namespace System{

    public static class Log{
        public static void Info(string message, params object[] vars){
            // string.Format throws a FormatException when a placeholder index exceeds the supplied
            // vars.
            Info(string.Format(message, vars));
        }

        public static void Info(string message){
            UnityEngine.Debug.Log(message);
        }

        public static void Error(string message, params object[] vars){
            Error(string.Format(message, vars));
        }

        public static void Error(string message){
            Debug.LogError(message);
        }

        public static void Warning(string message, params object[] vars){
            Warning(string.Format(message, vars));
        }

        public static void Warning(string message){
            Debug.LogWarning(message);
        }

        public static void Exception(Exception ex){
            Debug.LogException(ex);
        }
    }
}
