/*
 * Declares the contract for the player's account service and the result of its login: Login
 * reports progress through a callback and answers with an ELoginStep naming where it stopped.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using tysdk;

namespace game
{
    /// <summary>How far a login got: Done, or the step that failed.</summary>
    public enum ELoginStep
    {
        /// <summary>
        /// Done is the enum's zero value, so a default ELoginStep reads as a finished login.
        /// </summary>
        Done,
        Sdk,
        PlayFab,
        Api,
    }

    /// <summary>The logged-in player's account: login, linked accounts, profile and the cache of other players' names and avatars.</summary>
    public interface IUserService
    {
        bool IsLogin { get; }
        DateTime LoginTime { get; }
        DateTime CreateTime { get; }
        string DisplayName { get; }
        string AvatarUrl { get; }
        Dictionary<string, string> EAccoutUrl { get; }
        string Language { get; }
        string UserId { get; }
        string CustomId { get; set; }
        uint InternalId { get; }
        string ContinentCode { get; }

        string GetDefaultName(string id);
        Task<ELoginStep> Login(Action<int> progress);
        Task<bool> LinkAccount(EAccoutType accoutType);
        void Logout();
        Task<string> ChangeDisplayName(string newName);
        Task<string> UpdateAvatarUrl(string url);
        Task<string> UpdateLanguage(string code);
        double CreateTotalSeconds();
        /// <summary>
        /// The asynchronous lookup answers the id together with the level, so a caller running
        /// several lookups can match each result to its player.
        /// </summary>
        Task<(string playFabId, int lv)> GetPlayLv(string playFabId);
        int GetPlayerLv(string playFabId);
        void SetPlayerLv(string playFabId, int lv);
        void UpdateProfileLv();
        PlayInfo GetPlayInfo(string id);
        void SetPlayInfo(string playFabId, string name, string avatarUrl);
    }
}
