// Plain stand-in for Unity Ads (UnityEngine.Advertisements): no ad server; ready once initialised,
// and a video that is shown is printed and finishes.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        /// <summary>
        /// Only tests set this: no video is then ever ready.
        /// </summary>
        internal static bool nothing_ready;
        static bool initialized;

        public static bool isInitialized { get { return initialized; } }

        public static void Initialize(string gameId)
        {
            initialized = true;
        }

        public static bool IsReady()
        {
            return initialized && !nothing_ready;
        }

        public static void Show()
        {
            if (IsReady())
                Console.WriteLine("Unity Ads video shown");
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            if (!IsReady())
            {
                showOptions.resultCallback?.Invoke(ShowResult.Failed);
                return;
            }
            Console.WriteLine("Unity Ads video shown: " + placementId);
            showOptions.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
