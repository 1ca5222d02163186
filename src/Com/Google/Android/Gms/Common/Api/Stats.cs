/*
 * Declares C# interfaces that mirror Android Games service types: a result callback, the Result
 * status contract, getters for per-player statistics and the loader that returns those statistics
 * as a pending result.
 */
namespace Com.Google.Android.Gms.Common.Api {
    public interface ResultCallback<R> where R : Result {
        void onResult(R arg_Result_1);
    }

}

namespace Com.Google.Android.Gms.Games.Stats {

    public interface PlayerStats {
        float getAverageSessionLength();

        float getChurnProbability();

        int getDaysSinceLastPlayed();

        int getNumberOfPurchases();

        int getNumberOfSessions();

        float getSessionPercentile();

        float getSpendPercentile();

        float getSpendProbability();

        float getHighSpenderProbability();

        float getTotalSpendNext28Days();
    }
    
    public interface Stats {
        /// <summary>
        /// Takes an API client and a bool and returns a PendingResult instead of the stats
        /// themselves.
        /// </summary>
        Common.Api.PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(Common.Api.GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);
    }

    public interface Stats_LoadPlayerStatsResult : Com.Google.Android.Gms.Common.Api.Result {
        PlayerStats getPlayerStats();
    }

}

namespace Com.Google.Android.Gms.Common.Api {
    public interface Result {
        Status getStatus();
    }

    

}

namespace GooglePlayGames.BasicApi {

    /// <summary>
    /// Chooses whether a read may be served from a cache or must go to the network.
    /// </summary>
    public enum DataSource {
        ReadCacheOrNetwork,
        ReadNetworkOnly
    }

}
