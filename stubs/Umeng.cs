// Stand-in for the Umeng analytics SDK: the calls print. Only the members the game calls.
using System;

namespace Umeng
{
    public static class Analytics
    {
        public static void onPause() { Console.WriteLine("[Umeng] onPause"); }
        public static void onResume() { Console.WriteLine("[Umeng] onResume"); }
        public static void onKillProcess() { Console.WriteLine("[Umeng] onKillProcess"); }
    }
}
