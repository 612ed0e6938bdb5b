// Stand-in for the Unity engine (UnityEngine.Debug): the engine can't be had here; logs go to the console and to Application's log callbacks.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        static readonly object s_lock = new object();

        /// <summary>
        /// Fixed to true in this stub, while Unity gives true only in the Editor and in development
        /// builds.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }
        public static bool developerConsoleVisible { get; set; }

        static void Emit(LogType type, string message, string stack)
        {
            lock (s_lock)
            {
                switch (type)
                {
                    case LogType.Log: Console.WriteLine(message); break;
                    case LogType.Warning: Console.WriteLine("Warning: " + message); break;
                    case LogType.Error: Console.Error.WriteLine("Error: " + message); break;
                    case LogType.Assert: Console.Error.WriteLine("Assert: " + message); break;
                    default: Console.Error.WriteLine("Exception: " + message + (stack != null ? Environment.NewLine + stack : "")); break;
                }
            }
            try { Application.RaiseLog(message, stack ?? "", type); }
            catch (Exception e) { lock (s_lock) Console.Error.WriteLine("Exception in a log callback: " + e); }
        }

        static string Str(object message) { return message == null ? "Null" : message.ToString(); }

        public static void Log(object message) { Emit(LogType.Log, Str(message), null); }
        /// <summary>
        /// The context object is dropped in this and every other context overload here, while Unity
        /// uses it to pick the object the Editor console highlights.
        /// </summary>
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Emit(LogType.Warning, Str(message), null); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Emit(LogType.Error, Str(message), null); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception exception)
        {
            if (exception == null) { Emit(LogType.Exception, "Null", null); return; }
            Emit(LogType.Exception, exception.GetType().FullName + ": " + exception.Message, exception.StackTrace);
        }
        public static void LogException(Exception exception, Object context) { LogException(exception); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogFormat(Object context, string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
        public static void LogWarningFormat(Object context, string format, params object[] args) { LogWarning(string.Format(format, args)); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
        public static void LogErrorFormat(Object context, string format, params object[] args) { LogError(string.Format(format, args)); }

        public static void Assert(bool condition) { if (!condition) Emit(LogType.Assert, "Assertion failed", null); }
        public static void Assert(bool condition, object message) { if (!condition) Emit(LogType.Assert, Str(message), null); }
        public static void Assert(bool condition, string message) { if (!condition) Emit(LogType.Assert, message, null); }
        public static void Assert(bool condition, object message, Object context) { Assert(condition, message); }
        public static void AssertFormat(bool condition, string format, params object[] args) { if (!condition) Emit(LogType.Assert, string.Format(format, args), null); }

        /// <summary>
        /// Does nothing here, while Unity pauses the Editor.
        /// </summary>
        public static void Break() { }
        public static void ClearDeveloperConsole() { }

        /// <summary>
        /// These draw nothing here, while Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest) { }
    }
}
