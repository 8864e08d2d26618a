// A plain stand-in for the Unity engine: only the members that Debu calls, so it builds and runs outside Unity.
using System;
using System.IO;
namespace UnityEngine
{
    public static class Application
    {
        /// <summary>
        /// The current folder, in place of Unity's per-application data folder
        /// </summary>
        public static string persistentDataPath
        {
            get { return Directory.GetCurrentDirectory(); }
        }
    }
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
        public static void LogWarning(object message)
        {
            Console.WriteLine(message);
        }
        public static void LogError(object message)
        {
            Console.WriteLine(message);
        }
    }
}
