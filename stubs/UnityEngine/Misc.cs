// Stand-in for the Unity engine (UnityEngine): Time, Input, Debug, Application and Screen. Only the members the game calls.
using System;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Always one fixed 1/60 s frame of game time, unlike Unity, which measures each frame.
        /// </summary>
        public static float deltaTime => Player.FrameTime;
    }

    public enum KeyCode
    {
        None,
        Escape,
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Player.KeyDown(key);
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static bool runInBackground;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }
}
