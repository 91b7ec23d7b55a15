// Stand-in for the video ad plugin: Initialize, isReady (true once initialised) and Show, each printed;
// a shown video ends as Result says (watched to the end unless a test sets it).
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        private static bool _initialized;
        public static ShowResult Result = ShowResult.Finished;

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

        public static void Show(string zoneId, ShowOptions options)
        {
            Console.WriteLine("[video ads] video shown: " + zoneId + ", " + Result);
            options.resultCallback(Result);
        }
    }

    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }
}
