// Stand-in for Unity's small statics (Debug, Time, Application, Screen, Input), their enums and the inspector attributes.
using System;
using System.Globalization;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.Out.WriteLine(message == null ? "Null" : message.ToString()); }
        public static void LogError(object message) { Log("Error: " + message); }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float time { get { return (float)Engine.time; } }
        public static float deltaTime { get { return Engine.deltaTime; } }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
    }

    public enum SystemLanguage
    {
        ChineseSimplified, ChineseTraditional, English, Japanese
    }

    public static class Application
    {
        public static RuntimePlatform platform
        {
            get { return OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer; }
        }
        /// <summary>
        /// Both paths give the same folder here, while Unity gives separate persistent-data and
        /// streaming-assets folders.
        /// </summary>
        public static string persistentDataPath { get { return Engine.DataPath; } }
        public static string streamingAssetsPath { get { return Engine.DataPath; } }
        public static SystemLanguage systemLanguage
        {
            get
            {
                string c = CultureInfo.CurrentUICulture.Name;
                // Any culture that is not Japanese or Chinese maps to English here.
                if (c.StartsWith("ja")) return SystemLanguage.Japanese;
                if (c == "zh-TW" || c == "zh-HK" || c.StartsWith("zh-Hant")) return SystemLanguage.ChineseTraditional;
                if (c.StartsWith("zh")) return SystemLanguage.ChineseSimplified;
                return SystemLanguage.English;
            }
        }
        /// <summary>
        /// Only prints the URL; Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Console.Out.WriteLine("OpenURL: " + url); }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed, writable sizes stand in for Unity's read-only current screen size.
        /// </summary>
        public static int width = 750;
        public static int height = 1334;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class ContextMenu : Attribute
    {
        public readonly string menuItem;
        public ContextMenu(string itemName) { menuItem = itemName; }
    }
}
