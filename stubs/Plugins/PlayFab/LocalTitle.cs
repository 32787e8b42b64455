// Stand-in for the PlayFab SDK (the fishing game's backend service): the title's players, kept in memory on this machine.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using PlayFab.ClientModels;

namespace PlayFab
{
    /// <summary>
    /// What the PlayFab title holds for each player: account, profile, user data and statistics.
    /// Everything lives in this process; nothing is sent anywhere.
    /// </summary>
    internal static class LocalTitle
    {
        internal sealed class Player
        {
            public string PlayFabId;
            public string EntityId;
            public DateTime Created;
            public DateTime? LastLogin;
            public string DisplayName;
            public string AvatarUrl;
            public string Language;
            public readonly Dictionary<string, UserDataRecord> UserData = new Dictionary<string, UserDataRecord>();
            public uint DataVersion;
            public readonly Dictionary<string, int> Statistics = new Dictionary<string, int>();
        }

        private static readonly object s_Lock = new object();
        private static readonly Dictionary<string, Player> s_Players = new Dictionary<string, Player>();
        private static readonly Dictionary<string, string> s_LinkedIds = new Dictionary<string, string>();

        /// <summary>The player whose session this client holds, or null before login.</summary>
        internal static Player LoggedIn { get; private set; }

        internal static object Lock { get { return s_Lock; } }

        internal static Player Find(string playFabId)
        {
            Player p;
            return playFabId != null && s_Players.TryGetValue(playFabId, out p) ? p : null;
        }

        internal static Player FindLinked(string kind, string linkedId)
        {
            string playFabId;
            return s_LinkedIds.TryGetValue(kind + ":" + linkedId, out playFabId) ? s_Players[playFabId] : null;
        }

        internal static IEnumerable<Player> Players { get { return s_Players.Values; } }

        /// <summary>
        /// Logs in the account linked to the id (kind "custom" or "android"), creating it when
        /// allowed. A linked id always leads to the same PlayFab id, as on the real service.
        /// </summary>
        internal static Player Login(string kind, string linkedId, bool createAccount, out bool newlyCreated)
        {
            newlyCreated = false;
            string key = kind + ":" + linkedId;
            string playFabId;
            Player player;
            if (!s_LinkedIds.TryGetValue(key, out playFabId))
            {
                if (!createAccount)
                    return null;
                playFabId = HexId("player", key);
                player = new Player
                {
                    PlayFabId = playFabId,
                    EntityId = HexId("entity", key),
                    Created = DateTime.UtcNow,
                };
                s_Players[playFabId] = player;
                s_LinkedIds[key] = playFabId;
                newlyCreated = true;
            }
            player = s_Players[playFabId];
            player.LastLogin = DateTime.UtcNow;
            LoggedIn = player;
            return player;
        }

        internal static void Logout()
        {
            LoggedIn = null;
        }

        private static string HexId(string purpose, string key)
        {
            using (var sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes((PlayFabSettings.TitleId ?? "") + "/" + purpose + "/" + key));
                var sb = new StringBuilder();
                for (int i = 0; i < 8; i++)
                    sb.Append(hash[i].ToString("X2"));
                return sb.ToString();
            }
        }

        /// <summary>The player's profile with the fields the constraints ask for.</summary>
        internal static PlayerProfileModel Profile(Player p, PlayerProfileViewConstraints c)
        {
            var profile = new PlayerProfileModel { PlayerId = p.PlayFabId };
            if (c == null)
                return profile;
            if (c.ShowDisplayName)
                profile.DisplayName = p.DisplayName;
            if (c.ShowAvatarUrl)
                profile.AvatarUrl = p.AvatarUrl;
            if (c.ShowLocations)
                profile.Locations = new List<LocationModel> { new LocationModel() };
            return profile;
        }

        internal static UserDataRecord Copy(UserDataRecord r)
        {
            return new UserDataRecord { Value = r.Value, LastUpdated = r.LastUpdated };
        }

        /// <summary>
        /// Answers a call through its callbacks: on the engine's loop when the caller runs on it
        /// (as the SDK answers from its update), otherwise at once.
        /// </summary>
        internal static void Answer<TResult>(Func<PlayFabError> call, Func<TResult> result, Action<TResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            PlayFabError error;
            TResult value = default(TResult);
            lock (s_Lock)
            {
                error = call();
                if (error == null)
                    value = result();
            }
            Action answer = () =>
            {
                if (error != null)
                    errorCallback?.Invoke(error);
                else
                    resultCallback?.Invoke(value);
            };
            SynchronizationContext context = SynchronizationContext.Current;
            if (context != null)
                context.Post(_ => answer(), null);
            else
                answer();
        }

        internal static PlayFabError NotLoggedIn()
        {
            return new PlayFabError(PlayFabErrorCode.NotAuthenticated, "Must be logged in to call this method");
        }
    }
}
