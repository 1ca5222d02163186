// Stand-in for Unity Ads (not the real service): no video plays; Show reports a settable
// outcome at once and counts the shows.
using System;

namespace UnityEngine.Advertisements {
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement {
        // (stand-in) Whether IsReady answers true; (stand-in) the outcome every Show reports;
        // (stand-in) how many times Show was called.
        public static bool Ready { get; set; } = true;
        public static ShowResult Outcome { get; set; } = ShowResult.Finished;
        public static int ShowCount { get; private set; }

        public static bool IsReady(string placementId) { return Ready; }

        public static void Show() { Show(null, null); }

        public static void Show(string placementId, ShowOptions options) {
            ShowCount++;
            if (options != null && options.resultCallback != null) options.resultCallback(Outcome);
        }

        internal static void ResetStandIn() {
            Ready = true;
            Outcome = ShowResult.Finished;
            ShowCount = 0;
        }
    }
}
