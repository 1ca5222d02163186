// Stand-in for Unity's Social API (not the real engine): the interfaces the game codes against,
// and Social, which forwards every call to the active platform (Play Games' stand-in here).
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms {
    public interface IUserProfile {
        string id { get; }
        string userName { get; }
    }

    public interface ILocalUser : IUserProfile {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IScore {
        string userID { get; }
        long value { get; }
        int rank { get; }
        string formattedValue { get; }
    }

    public interface ISocialPlatform {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback);
        void ShowAchievementsUI();
    }
}

namespace UnityEngine {
    public static class Social {
        // Null until a platform activates itself (PlayGamesPlatform.Activate).
        public static ISocialPlatform Active { get; set; }

        /// <summary>
        /// With no active platform this stub throws, unlike Unity, whose Social.Active falls back
        /// to a default local platform.
        /// </summary>
        private static ISocialPlatform Platform {
            get {
                if (Active == null) throw new InvalidOperationException("Social: no platform is active");
                return Active;
            }
        }

        public static ILocalUser localUser { get { return Platform.localUser; } }

        public static void ReportScore(long score, string board, Action<bool> callback) {
            Platform.ReportScore(score, board, callback);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) {
            Platform.ReportProgress(achievementID, progress, callback);
        }

        public static void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback) {
            Platform.LoadUsers(userIDs, callback);
        }

        public static void ShowAchievementsUI() { Platform.ShowAchievementsUI(); }

        internal static void ResetStandIn() { Active = null; }
    }
}
