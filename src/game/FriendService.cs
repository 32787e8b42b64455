using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using asap.core;
using cfg;
using GameCore;
using Newtonsoft.Json;
using UnityEngine;

namespace game
{
    /// <summary>
    /// The player's friends, through the game's friend server (CustomServerMgr.FriendRequest; each
    /// call gives the server's JSON reply, or null when it fails): the friend list with levels (for
    /// the friends board), friend requests sent and received, search by invitation code (a player's
    /// PlayFab id, scrambled and written in base 36), and the invite-link rewards.
    /// </summary>
    public class FriendService
    {
        public const string InviteLinkRewardCountKey = "InviteLinkRewardCount";

        /// <summary>Mixed into a PlayFab id to make its invitation code.</summary>
        private const ulong InvitationCodeKey = 0x5A3C96E1F0B4D287UL;
        private const string CodeDigits = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";

        [Inject] public IUserService userService { get; set; }
        [Inject] public ICustomServerMgr customServerMgr { get; set; }
        [Inject] public Tables tables { get; set; }

        private readonly HashSet<string> friendIds = new HashSet<string>();
        private bool released;

        /// <summary>The player and the friends, highest level first (value: lv * LV_MODELING + building level).</summary>
        public List<LeadboardItemData> FriendList { get; private set; } = new List<LeadboardItemData>();

        /// <summary>Players who joined through the player's invite link.</summary>
        public int InviteLinkNumber { get; private set; }

        public bool IsFriend(string playFabId)
        {
            return !string.IsNullOrEmpty(playFabId) && friendIds.Contains(playFabId);
        }

        /// <summary>Stops answering replies that arrive after the session ended.</summary>
        public void Release()
        {
            released = true;
            friendIds.Clear();
            FriendList.Clear();
        }

        #region Server requests

        public Task<string> GetHomePage(string playFabId, int pageNo)
        {
            return customServerMgr.FriendRequest("GetHomePage", new GetHomePageReq { PlayFabId = playFabId, PageNo = pageNo });
        }

        public Task<string> AddFriend(string friendPlayFabId)
        {
            var me = userService;
            var request = new AddFriendReq
            {
                MySelf = new BFriendInfo
                {
                    PlayFabId = me.UserId,
                    DisplayName = me.DisplayName ?? "",
                    AvatarUrl = me.AvatarUrl ?? "",
                    Level = GContext.container.Resolve<PlayerData>()?.lv ?? 0,
                },
                MyFriendCount = friendIds.Count,
                FriendPlayFabId = friendPlayFabId,
            };
            return customServerMgr.FriendRequest("AddFriend", request);
        }

        /// <summary>Answers friendPlayFabId's request (status FriendHelper.Accept_Type_Accept or _Ignore).</summary>
        public async Task<string> AcceptFriend(int status, string playFabId, string friendPlayFabId)
        {
            var response = await customServerMgr.FriendRequest("AcceptFriend",
                new AcceptFriendReq { Status = status, PlayFabId = playFabId, FriendPlayFabId = friendPlayFabId });
            if (!string.IsNullOrEmpty(response) && status == FriendHelper.Accept_Type_Accept)
            {
                var resp = Parse<AcceptFriendResp>(response);
                if (resp != null && resp.Code == FriendHelper.Code_OK && friendIds.Add(friendPlayFabId))
                    GContext.Publish(new SocialFriendListChangedData());
            }
            return response;
        }

        public Task<string> GetInvitedList()
        {
            return customServerMgr.FriendRequest("GetInvitedList", new SearchFriendReq { PlayFabId = userService.UserId });
        }

        public Task<string> IsFriendWaitingForAccept(string playFabId, string friendPlayFabId)
        {
            return customServerMgr.FriendRequest("IsFriendWaitingForAccept",
                new IsFriendWaitingForAcceptReq { PlayFabId = playFabId, FriendPlayFabId = friendPlayFabId });
        }

        public Task<string> SearchFriend(string playFabId)
        {
            return customServerMgr.FriendRequest("SearchFriend", new SearchFriendReq { PlayFabId = playFabId });
        }

        /// <summary>Sends a friend request to playFabId (the reply is shown as a toast).</summary>
        public void StartInvite(string playFabId)
        {
            new FriendAddPanelBackendOperation().StartInvite(playFabId, null);
        }

        /// <summary>
        /// Counts the requests waiting for the player (the add-friend red point) and the players the
        /// invite link brought (the invite red point while a reward tier is reached and unclaimed).
        /// </summary>
        public async void GetInvitedListCount()
        {
            var response = await customServerMgr.FriendRequest("GetInvitedListCount", new SearchFriendReq { PlayFabId = userService.UserId });
            var resp = Parse<GetInvitedListCountResp>(response);
            if (released || resp == null)
                return;
            InviteLinkNumber = resp.DeepLinkInvitedCount;
            RedPointManager.Instance?.SetRedPointState(RedPointName.Home_Friend_Add, resp.FriendInvitedCount > 0);
            RedPointManager.Instance?.SetRedPointState(RedPointName.Home_Invite, ReachedInviteTiers() > ClaimedInviteTiers());
        }

        /// <summary>
        /// Reads the friend list (GetHomePage) and builds the friends board from the players'
        /// levels; tells the social screen when it changes.
        /// </summary>
        public async void GetFriendData()
        {
            var response = await GetHomePage(userService.UserId, 0);
            var resp = Parse<GetHomePageResp>(response);
            if (released || resp == null || resp.Code != FriendHelper.Code_OK)
                return;
            friendIds.Clear();
            if (resp.Friends != null)
                friendIds.UnionWith(resp.Friends.Where(id => !string.IsNullOrEmpty(id)));

            var list = new List<LeadboardItemData>();
            var playerData = GContext.container.Resolve<PlayerData>();
            foreach (var id in friendIds.Append(userService.UserId).Distinct())
            {
                var info = userService.GetPlayInfo(id);
                int value = userService.GetPlayerLv(id) * LeadboardData.LV_MODELING;
                if (id == userService.UserId && playerData != null && int.TryParse(playerData.InfiniteBuildingLevel, out var building))
                    value += building;
                list.Add(new LeadboardItemData
                {
                    playFabId = id,
                    displayName = info?.name,
                    avatarUrl = info?.avatarUrl,
                    value = value,
                });
            }
            list.Sort((a, b) => b.value.CompareTo(a.value));
            for (int i = 0; i < list.Count; i++)
            {
                list[i].position = i;
                list[i].rank = i + 1;
            }
            FriendList = list;
            GContext.Publish(new SocialFriendListChangedData());
        }

        #endregion

        #region Invite link rewards

        private List<Invite> InviteTiers => tables.TbInvite.DataList;

        private int ClaimedInviteTiers()
        {
            var value = PlayFabMgr.Instance?.GetLocalData(InviteLinkRewardCountKey);
            return int.TryParse(value, out var claimed) ? claimed : 0;
        }

        private int ReachedInviteTiers()
        {
            return InviteTiers.Count(t => InviteLinkNumber >= t.NumInvite);
        }

        /// <summary>
        /// Gives the rewards of the tiers the link invites have reached and not yet given, shown by the
        /// reward pop-up; returns how many tiers have been given.
        /// </summary>
        public int OnReceiveLinkAward()
        {
            int claimed = ClaimedInviteTiers();
            int reached = ReachedInviteTiers();
            if (reached <= claimed)
                return claimed;
            var items = GContext.container.Resolve<PlayerItemData>();
            for (int i = claimed; i < reached; i++)
                items?.AddItemByDrop(InviteTiers[i].DropID);
            // The reward pop-up shows what was given, as other claims open it.
            GContext.Publish(new ShowData());
            PlayFabMgr.Instance?.UpdateUserDataValue(InviteLinkRewardCountKey, reached.ToString());
            RedPointManager.Instance?.SetRedPointState(RedPointName.Home_Invite, false);
            return reached;
        }

        #endregion

        #region Invitation codes

        /// <summary>The invitation code of a PlayFab id (a hexadecimal number).</summary>
        public string GetInvitationCodeByPlayFabID(string playFabId)
        {
            if (string.IsNullOrEmpty(playFabId) || !ulong.TryParse(playFabId, System.Globalization.NumberStyles.HexNumber, null, out var id))
                return "";
            ulong value = id ^ InvitationCodeKey;
            var sb = new StringBuilder();
            do
            {
                sb.Insert(0, CodeDigits[(int)(value % 36)]);
                value /= 36;
            } while (value > 0);
            return sb.ToString();
        }

        /// <summary>The number behind an invitation code (its hexadecimal form is the PlayFab id); 0 when it is no code.</summary>
        public ulong DecryptInvitationCodeToUlong(string invitationCode)
        {
            ulong value = 0;
            foreach (var c in (invitationCode ?? "").ToUpperInvariant())
            {
                int digit = CodeDigits.IndexOf(c);
                if (digit < 0)
                    return 0;
                value = unchecked(value * 36 + (ulong)digit);
            }
            return value ^ InvitationCodeKey;
        }

        #endregion

        private static T Parse<T>(string json) where T : class
        {
            if (string.IsNullOrEmpty(json))
                return null;
            try
            {
                return JsonConvert.DeserializeObject<T>(json);
            }
            catch (Exception e)
            {
                Debug.LogWarning($"[FriendService] {typeof(T).Name}: {e.Message}");
                return null;
            }
        }
    }
}
