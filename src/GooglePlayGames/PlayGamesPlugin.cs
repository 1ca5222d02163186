/*
 * Declares the internal contracts that a platform-specific Play Games client implements; nothing
 * here has a body. IClientImpl builds the platform configuration from a client configuration,
 * creates a TokenClient, loads player stats through a native API client pointer and places popups
 * by Gravity.
 */
using System;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames.Native;
using GooglePlayGames.Native.PInvoke;
using UnityEngine;
using UnityEngine.SocialPlatforms;


namespace GooglePlayGames {

    /// <summary>
    /// Takes the same parameters as Social.ReportProgress: an id, a progress value and a bool
    /// callback.
    /// </summary>
    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
    internal interface IClientImpl {

    PlatformConfiguration CreatePlatformConfiguration(
            PlayGamesClientConfiguration clientConfig);

        TokenClient CreateTokenClient(bool reset);

        void GetPlayerStats(IntPtr apiClientPtr,
            Action<CommonStatusCodes, PlayerStats> callback);

        void SetGravityForPopups(IntPtr apiClient, Gravity gravity);
    }

    internal interface TokenClient {
        string GetEmail();

        string GetAuthCode();

        string GetIdToken();

        void Signout();

        void SetRequestAuthCode(bool flag, bool forceRefresh);

        void SetRequestEmail(bool flag);

        void SetRequestIdToken(bool flag);

        void SetWebClientId(string webClientId);

        void SetAccountName(string accountName);

        void AddOauthScopes(string[] scopes);

        void SetHidePopups(bool flag);

        bool NeedsToRun();

        /// <summary>
        /// Unlike the bool callbacks elsewhere, FetchTokens reports an int to its callback.
        /// </summary>
        void FetchTokens(System.Action<int> callback);
    }
}
