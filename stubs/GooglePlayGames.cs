// Stand-in for the Play Games service and its Unity plug-in (not the real ones): sign-in,
// leaderboards and achievements kept in memory for one local player; callbacks run at once.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi {
    public enum LeaderboardStart { TopScores, PlayerCentered }
    public enum LeaderboardCollection { Public, Social }
    public enum LeaderboardTimeSpan { AllTime }

    public class PlayGamesClientConfiguration {
        private PlayGamesClientConfiguration() { }

        public class Builder {
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
        }
    }

    public class LeaderboardScoreData {
        internal LeaderboardScoreData(bool valid, IScore playerScore, IScore[] scores) {
            Valid = valid;
            PlayerScore = playerScore;
            Scores = scores;
        }

        public bool Valid { get; private set; }
        public IScore PlayerScore { get; private set; }
        public IScore[] Scores { get; private set; }
    }
}

namespace GooglePlayGames {
    public class PlayGamesPlatform : ISocialPlatform {
        private class Profile : IUserProfile {
            public string id { get; set; }
            public string userName { get; set; }
            public bool friend;
        }

        // The one local player; id and name are known only while signed in.
        private class LocalUser : ILocalUser {
            public bool authenticated { get; set; }
            public string id { get { return authenticated ? LocalPlayerId : ""; } }
            public string userName { get { return authenticated ? LocalPlayerName : ""; } }

            public void Authenticate(Action<bool> callback) {
                if (!Offline) authenticated = true;
                callback?.Invoke(!Offline);
            }
        }

        private class Score : IScore {
            public Score(string userID, long value, int rank, string formattedValue) {
                this.userID = userID;
                this.value = value;
                this.rank = rank;
                this.formattedValue = formattedValue;
            }

            public string userID { get; private set; }
            public long value { get; private set; }
            public int rank { get; private set; }
            public string formattedValue { get; private set; }
        }

        private const string DefaultId = "local-player", DefaultName = "Player";
        private static PlayGamesPlatform instance;
        private static readonly LocalUser user = new LocalUser();
        private static readonly Dictionary<string, Profile> others = new Dictionary<string, Profile>();
        private static readonly Dictionary<string, Dictionary<string, long>> boards = new Dictionary<string, Dictionary<string, long>>();
        private static readonly Dictionary<string, double> progress = new Dictionary<string, double>();
        private static readonly Dictionary<string, int> steps = new Dictionary<string, int>();

        // (stand-in) No connection: sign-in and every request fail, loaded boards are not Valid.
        public static bool Offline { get; set; }
        // (stand-in) The local player's account.
        public static string LocalPlayerId { get; set; } = DefaultId;
        public static string LocalPlayerName { get; set; } = DefaultName;

        private PlayGamesPlatform() { }

        public static PlayGamesPlatform Instance {
            get {
                if (instance == null) instance = new PlayGamesPlatform();
                return instance;
            }
        }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration) {
            if (instance == null) instance = new PlayGamesPlatform();
        }

        public static PlayGamesPlatform Activate() {
            Social.Active = Instance;
            return Instance;
        }

        private static bool Connected { get { return !Offline && user.authenticated; } }

        public ILocalUser localUser { get { return user; } }

        public void SignOut() { user.authenticated = false; }

        // A board keeps each player's best (highest) score.
        public void ReportScore(long score, string board, Action<bool> callback) {
            if (Connected) Keep(board, LocalPlayerId, score);
            callback?.Invoke(Connected);
        }

        public void ReportProgress(string achievementID, double value, Action<bool> callback) {
            if (Connected) progress[achievementID] = Math.Max(value, AchievementProgress(achievementID));
            callback?.Invoke(Connected);
        }

        public void IncrementAchievement(string achievementID, int stepsToIncrement, Action<bool> callback) {
            if (Connected) steps[achievementID] = AchievementSteps(achievementID) + stepsToIncrement;
            callback?.Invoke(Connected);
        }

        // Answers the ids it knows (the signed-in player and players added to boards).
        public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback) {
            List<IUserProfile> found = new List<IUserProfile>();
            foreach (string id in Connected ? userIDs : new string[0]) {
                Profile other;
                if (id == LocalPlayerId) found.Add(new Profile { id = id, userName = LocalPlayerName });
                else if (others.TryGetValue(id, out other)) found.Add(other);
            }
            callback?.Invoke(found.ToArray());
        }

        public void ShowAchievementsUI() {
            Debug.Log("Play Games (stand-in): achievements UI shown");
        }

        // Ranks the board by value, highest first (equal values share a rank), within the
        // collection: Public is everyone, Social the local player and friends. The time span is
        // not used: the stand-in keeps all-time bests only.
        public void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount,
                LeaderboardCollection collection, LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback) {
            string me = LocalPlayerId;
            List<Score> ranked = new List<Score>();
            Dictionary<string, long> rows;
            if (Connected && boards.TryGetValue(leaderboardId, out rows)) {
                foreach (KeyValuePair<string, long> row in rows.OrderByDescending(r => r.Value).ThenBy(r => r.Key, StringComparer.Ordinal)) {
                    Profile other;
                    if (collection == LeaderboardCollection.Social && row.Key != me
                            && !(others.TryGetValue(row.Key, out other) && other.friend)) continue;
                    Score last = ranked.Count > 0 ? ranked[ranked.Count - 1] : null;
                    int rank = last != null && last.value == row.Value ? last.rank : ranked.Count + 1;
                    ranked.Add(new Score(row.Key, row.Value, rank, row.Value.ToString(CultureInfo.InvariantCulture)));
                }
            }
            int mine = ranked.FindIndex(s => s.userID == me);
            int count = Math.Max(0, Math.Min(rowCount, ranked.Count));
            int first = 0;
            if (start == LeaderboardStart.PlayerCentered && mine >= 0) {
                first = Math.Min(Math.Max(0, mine - (count - 1) / 2), ranked.Count - count);
            }
            IScore player = mine >= 0 ? ranked[mine] : new Score(me, 0, 0, "");
            callback?.Invoke(new LeaderboardScoreData(Connected, player, ranked.GetRange(first, count).ToArray()));
        }

        private static void Keep(string board, string playerId, long value) {
            Dictionary<string, long> rows;
            if (!boards.TryGetValue(board, out rows)) boards[board] = rows = new Dictionary<string, long>();
            long old;
            if (!rows.TryGetValue(playerId, out old) || value > old) rows[playerId] = value;
        }

        // (stand-in) Another player's score on a board (kept only if it is their best), with
        // their name and whether they are the local player's friend.
        public static void AddScore(string board, string playerId, string userName, long value, bool friend = false) {
            others[playerId] = new Profile { id = playerId, userName = userName, friend = friend };
            Keep(board, playerId, value);
        }

        // (stand-in) The player's scores stay on the boards, but LoadUsers no longer knows them.
        public static void ForgetUser(string playerId) { others.Remove(playerId); }

        // (stand-in) Readers for tests: a player's best on a board (null when none), an
        // achievement's reported progress and incremented steps (0 when none).
        public static long? BestScore(string board, string playerId) {
            Dictionary<string, long> rows;
            long value;
            if (boards.TryGetValue(board, out rows) && rows.TryGetValue(playerId, out value)) return value;
            return null;
        }

        public static double AchievementProgress(string achievementID) {
            double value;
            return progress.TryGetValue(achievementID, out value) ? value : 0;
        }

        public static int AchievementSteps(string achievementID) {
            int value;
            return steps.TryGetValue(achievementID, out value) ? value : 0;
        }

        internal static void ResetStandIn() {
            instance = null;
            user.authenticated = false;
            Offline = false;
            LocalPlayerId = DefaultId;
            LocalPlayerName = DefaultName;
            others.Clear();
            boards.Clear();
            progress.Clear();
            steps.Clear();
        }
    }
}
