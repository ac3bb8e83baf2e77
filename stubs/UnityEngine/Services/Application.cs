// Stand-in for Unity's Application, Screen and Debug (see README): a Linux player (or the platform that the environment
// setting UNITY_PLATFORM names, e.g. Android) with a 1280x720 screen, logging to standard error.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;

        public static RuntimePlatform platform =>
            Enum.TryParse(Environment.GetEnvironmentVariable("UNITY_PLATFORM"), out RuntimePlatform p) ? p : RuntimePlatform.LinuxPlayer;
        public static bool isPlaying => true;
        public static string productName { get; set; } = "Program";
        public static string version { get; set; } = "1.0";
        public static int targetFrameRate { get; set; } = -1;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        // 程序所在目录下的 <productName>_Data（与 Unity 的 Linux 版相同）
        public static string dataPath => Path.Combine(AppContext.BaseDirectory, productName + "_Data");
        public static string streamingAssetsPath => dataPath + "/StreamingAssets";

        static string persistent;
        // 可由测试设置，或由环境变量 UNITY_PERSISTENT_DATA_PATH 指定；默认 ~/.local/share/<productName>
        public static string persistentDataPath
        {
            get
            {
                string p = persistent ?? Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(p))
                    p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", productName);
                Directory.CreateDirectory(p);
                return p;
            }
            set => persistent = value;
        }

        /// <summary>Quit 之后为 true；交互循环据此结束。</summary>
        public static bool isQuitting { get; set; }
        /// <summary>
        /// This only raises isQuitting, while Unity's Quit ends the player.
        /// </summary>
        public static void Quit() => isQuitting = true;
        /// <summary>
        /// This only prints the URL to standard output, while Unity opens it with the system's
        /// default handler.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);

        internal static int mainThread; // 运行帧的线程（Input.EndFrame 时记下）
        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            var handlers = logMessageReceived;
            if (handlers == null) return;
            if (mainThread == 0 || mainThread == Environment.CurrentManagedThreadId) handlers(condition, stackTrace, type);
            else PlayerLoop.Post(() => logMessageReceived?.Invoke(condition, stackTrace, type));
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static int sleepTimeout { get; set; } = -2;
        /// <summary>
        /// The fullscreen argument is ignored, and otherwise the sizes stay at 1280 by 720. Unity
        /// also switches full-screen mode and reports the real window size.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
    }

    public static class Debug
    {
        public static void Log(object message) => Write(message, LogType.Log);
        public static void LogError(object message) => Write(message, LogType.Error);
        public static void LogException(Exception exception) => Write(exception, LogType.Exception);

        static void Write(object message, LogType type)
        {
            string text = message is Exception e ? e.GetType().Name + ": " + e.Message : message?.ToString() ?? "Null";
            string prefix = type == LogType.Log ? "" : type + ": ";
            Console.Error.WriteLine(prefix + text.Replace("\r", "").Replace("\n", " | "));
            string stack = type == LogType.Log ? ""
                : message is Exception ex && ex.StackTrace != null ? ex.StackTrace : new System.Diagnostics.StackTrace(2, true).ToString();
            Application.RaiseLog(text, stack, type);
        }
    }
}
