// Stand-in for the video ad plugin: Initialize, isReady (true once initialised) and Show, each printed.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        private static bool _initialized;

        public static void Initialize(string gameId, bool testMode)
        {
            _initialized = true;
            Console.WriteLine("[video ads] initialised: " + gameId + (testMode ? " (test mode)" : string.Empty));
        }

        public static bool isReady(string zoneId)
        {
            Console.WriteLine("[video ads] ready for " + zoneId + ": " + _initialized);
            return _initialized;
        }

        public static void Show(string zoneId)
        {
            Console.WriteLine("[video ads] video shown: " + zoneId);
        }
    }
}
