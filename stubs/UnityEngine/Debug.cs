// Stand-in for Unity: Debug, writing the log to the console ("[Warning]" and "[Error]" prefixes) and raising Application.logMessageReceived.
using System;

namespace UnityEngine
{
    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    public static class Debug
    {

        public static void Log(object message) => Write(LogType.Log, message);
        /// <summary>
        /// Every context argument is ignored here; Unity uses it to link the console entry to that
        /// object.
        /// </summary>
        public static void Log(object message, Object context) => Write(LogType.Log, message);
        public static void LogWarning(object message) => Write(LogType.Warning, message);
        public static void LogWarning(object message, Object context) => Write(LogType.Warning, message);
        public static void LogError(object message) => Write(LogType.Error, message);
        public static void LogError(object message, Object context) => Write(LogType.Error, message);
        public static void LogFormat(string format, params object[] args) => Write(LogType.Log, string.Format(format, args));
        public static void LogFormat(Object context, string format, params object[] args) => Write(LogType.Log, string.Format(format, args));

        public static void LogException(Exception exception) => LogException(exception, null);

        public static void LogException(Exception exception, Object context)
        {
            string text = exception == null ? "null" : $"{exception.GetType().FullName}: {exception.Message}";
            Write(LogType.Exception, text, exception?.StackTrace ?? "");
        }

        public static void Assert(bool condition)
        {
            if (!condition)
                Write(LogType.Assert, "Assertion failed");
        }

        public static void Assert(bool condition, object message)
        {
            if (!condition)
                Write(LogType.Assert, message);
        }

        /// <summary>
        /// Draws nothing, unlike Unity, which shows the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end)
        {
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f, bool depthTest = true)
        {
        }

        private static void Write(LogType type, object message, string stackTrace = "")
        {
            string text = message == null ? "Null" : message.ToString();
            // Error, Assert and Exception all print with the "[Error]" prefix.
            string line = type switch
            {
                LogType.Warning => "[Warning] " + text,
                LogType.Log => text,
                _ => "[Error] " + text
            };
            Console.WriteLine(type == LogType.Exception && stackTrace.Length > 0 ? line + Environment.NewLine + stackTrace : line);
            Application.RaiseLog(text, stackTrace, type);
        }
    }
}
