// Stand-in declarations for the Play Games plug-in (not the real plug-in): bodiless types that
// exist only so the plug-in's declaration files in src/ (src/GooglePlayGames/*.cs and
// src/Com/.../Stats.cs) compile. Nothing calls them.
namespace GooglePlayGames.BasicApi {
    public class PlatformConfiguration { }
    public enum CommonStatusCodes { }
    public class PlayerStats { }
}

namespace GooglePlayGames.Native {
    // Exists only so the plug-in files' `using GooglePlayGames.Native;` compiles.
    public static class NativeNamespace { }
}

namespace GooglePlayGames.Native.PInvoke {
    // Exists only so the plug-in files' `using GooglePlayGames.Native.PInvoke;` compiles.
    public static class PInvokeNamespace { }
}

namespace GooglePlayGames.BasicApi.Multiplayer {
    // Exists only so the plug-in files' `using GooglePlayGames.BasicApi.Multiplayer;` compiles.
    public static class MultiplayerNamespace { }
}

namespace Com.Google.Android.Gms.Common.Api {
    public interface PendingResult<R> { }
    public class GoogleApiClient { }
    public class Status { }
}

namespace Com.Google.Android.Gms.Games.Stats {
    public class Stats_LoadPlayerStatsResultObject { }
}
