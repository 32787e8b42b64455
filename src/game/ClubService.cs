/*
 * Holds the player's club state on the client and runs every club action against the game server.
 * Requests go through customServerMgr.ClubRequest under an action name. Where the reply is read,
 * an empty string or "[]" counts as no result, and anything else is deserialized from JSON. The
 * current club, the player's role and the internal-id map are shared by most methods. Changes are
 * announced through ClubStateChangeEvent and ClubSttingUpdateEvent, and SetClubRed recomputes the
 * "Home.Social.Club" red point from the sign-in time and the lure-request cooldown. Lure donation
 * data is saved to PlayFab user data, and liked cursor ids are kept in PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using asap.core;
using cfg;
using CW.Common;
using GameCore;
using Newtonsoft.Json;
using UnityEngine;
using Random = UnityEngine.Random;

namespace game
{
    /// <summary>
    /// The social screen's tab that OpenFishingSocialPanel opens first (0 club, 2 leaderboard).
    /// </summary>
    public static class SocialPageType
    {
        public const int Friend = 1;
    }

    /// <summary>
    /// Bundles club membership, sign-in, photo and lure donation, likes and server event reports.
    /// Injected services give it the player id, the server channel and the chat layer.
    /// </summary>
    public class ClubService
    {
        [Inject] public IUserService userService { get; set; }
        [Inject] public ICustomServerMgr customServerMgr { get; set; }
        [Inject] public IChatService chatService { get; set; }

        //创建弹窗 申请按钮状态
        public bool IsOpenClubJoined = false;
        public int socialTipforUnlocked = 0;
        /// <summary>
        /// Starts true and is cleared once, and stored as "1", by SetOpenClubRed. While the player
        /// is in no club it alone decides the club red point.
        /// </summary>
        public bool IsOpenClubRed = true;
        /// <summary>
        /// Falls back to Member when GetSelfClub finds no club, and is set to Member at the start
        /// of ApplyClub.
        /// </summary>
        public EMemberRole memberRole { get; private set; } = EMemberRole.Member;
        /// <summary>
        /// Null means the player is in no club; IsClubJoined tests exactly this.
        /// </summary>
        public ClubInfo myClubInfo { get; private set; } = null;

        /// <summary>
        /// Null when no sign-in is stored; SetClubRed then treats today's sign-in as pending.
        /// </summary>
        public DateTime? signTime { get; private set; } = null;
        /// <summary>
        /// Maps chat internal ids to player ids; its keys are what GetOnlineUsers sends to the chat
        /// service to count online members.
        /// </summary>
        public Dictionary<long, string> internalIdToPlayerId = new Dictionary<long, string>();

        /// <summary>
        /// Replaced as a whole by each GetServiceEvent reply, including read events.
        /// </summary>
        public List<EventPopupData> eventPopupDatas { get; private set; } = new();

        /// <summary>
        /// Stays null until Init or SetLureDonateData runs, so the two properties below need one of
        /// them first.
        /// </summary>
        private LureDonateData lureDonateData;
        public int ClubLureDonateCount
        {
            get { return lureDonateData.ClubLureDonateCount; }
        }
        public DateTime ClubLureRequestCDEnd
        {
            get { return lureDonateData.ClubLureRequestCDEnd; }
        }

        public ClubItemData ClubItemData = null;

        /// <summary>
        /// Non-zero only while OpenFishingSocialPanel awaits the panel, so the panel can read the
        /// requested tab while it opens.
        /// </summary>
        public int OpenPanelType = 0;

        /// <summary>
        /// The type is kept only for the duration of ShowUI and then reset to 0, so later openings
        /// of the panel by other paths get the default tab.
        /// </summary>
        public async void OpenFishingSocialPanel(int type)
        {
            OpenPanelType = type;
            await UIManager.Instance.ShowUI(UITypes.FishingSocialPanel);
            OpenPanelType = 0;
        }


        /// <summary>
        /// Shows the promotion popup and passes it the current role, so memberRole must be set
        /// before this is called.
        /// </summary>
        public async void ShowPromote()
        {
            var com = await UIManager.Instance.ShowUI(UITypes.ClubPromoteNoticePopupPanel);
            com.GetComponent<ClubPromoteNoticePopupPanel>().SetRole(this.memberRole);
        }

        /// <summary>
        /// Holds the pending apply list filled by GetApplyList and trimmed by HandleApply;
        /// GetClubDetails builds its member list separately.
        /// </summary>
        public List<SocialInfoItemData> clubPlayerInfos { get; private set; }
        /// <summary>
        /// True for Owner, Vice and Elder, the roles allowed to handle applications; it also gates
        /// the "ApplyList" red point.
        /// </summary>
        public bool CanAccepted
        {
            get
            {
                return this.memberRole == EMemberRole.Owner || this.memberRole == EMemberRole.Vice || this.memberRole == EMemberRole.Elder;
            }
        }
        /// <summary>
        /// Reset to false at the start of every GetClubDetails and set from the reply only when
        /// that call succeeds.
        /// </summary>
        public bool ApplyState { get; private set; }

        /// <summary>
        /// Only Owner and Vice may change club settings.
        /// </summary>
        public bool CanSetting
        {
            get { return this.memberRole == EMemberRole.Owner || this.memberRole == EMemberRole.Vice; }
        }

        /// <summary>
        /// Keeps the last unread Club-type event seen by GetServiceEvent.
        /// </summary>
        public EventPopupData eventPopupDataClub { get; private set; }

        /// <summary>
        /// If SetLureDonateData has not run, creates defaults with the request cooldown ending now,
        /// so a lure request is available at once and the lure red point is on.
        /// </summary>
        public void Init()
        {
            if (lureDonateData == null)
            {
                lureDonateData = new LureDonateData();
                lureDonateData.DonateCountTime = ZZTimeHelper.UtcNow().UtcNowOffset();
                lureDonateData.ClubLureDonateCount = 0;
                lureDonateData.ClubLureRequestCDEnd = ZZTimeHelper.UtcNow().UtcNowOffset();
            }
            // The red point is only drawn once the club feature is open.
            if (IsOpenClubJoined)
            {
                SetClubRed();
            }
        }

        #region 显示Club红点

        /// <summary>
        /// Outside a club the red point mirrors IsOpenClubRed. Inside one it is on when today's
        /// sign-in is pending or the lure request cooldown has passed.
        /// </summary>
        private void SetClubRed()
        {
            if (myClubInfo == null)
            {
                RedPointManager.Instance.SetRedPointState("Home.Social.Club", IsOpenClubRed);
            }
            else
            {
                var now = ZZTimeHelper.UtcNow().UtcNowOffset();
                // A null signTime compares as unequal, so a player who never signed in gets the
                // red point. Only the day of year is compared.
                var isSign = signTime?.DayOfYear != now.DayOfYear;
                // The null check covers calls made before Init or SetLureDonateData.
                var lureRed = (lureDonateData != null && lureDonateData.ClubLureRequestCDEnd <= now);
                RedPointManager.Instance.SetRedPointState("Home.Social.Club", lureRed || isSign);
            }
        }

        #endregion

        #region LureDonateData

        public void SetLureDonateData(string value)
        {
            // Replaces the whole record with the saved JSON. Calling it before Init keeps Init
            // from writing defaults.
            lureDonateData = JsonConvert.DeserializeObject<LureDonateData>(value);
        }

        void SaveLureDonateData()
        {
            // Writes the whole record back as JSON under "LureDonateData".
            PlayFabMgr.Instance.UpdateUserDataValue("LureDonateData",
                JsonConvert.SerializeObject(lureDonateData), true);
        }

        /// <summary>
        /// Resets the donation count once per calendar day. For example, a stored DonateCountTime
        /// of yesterday and a count of 3 become now and 0, and are saved.
        /// </summary>
        public void RefreshLureDonate()
        {
            if (lureDonateData.DonateCountTime.Date != ZZTimeHelper.UtcNow().UtcNowOffset().Date)
            {
                lureDonateData.DonateCountTime = ZZTimeHelper.UtcNow().UtcNowOffset();
                lureDonateData.ClubLureDonateCount = 0;
                SaveLureDonateData();
            }
        }

        #endregion

        #region 红点表现

        /// <summary>
        /// One-shot: after the first call the flag is false and later calls do nothing. The cleared
        /// state is stored remotely as "1".
        /// </summary>
        public void SetOpenClubRed()
        {
            if (IsOpenClubRed)
            {
                IsOpenClubRed = false;
                SetClubRed();
                PlayFabMgr.Instance.UpdateUserDataValue("IsOpenClubRed", "1", true);
            }
        }

        #endregion

        #region 本地剩余时间

        public bool IsClubJoined()
        {
            return myClubInfo != null;
        }

        /// <summary>
        /// Restores the sign-in time from saved text, which ClubSingin writes as "yyyy-MM-dd
        /// HH:mm:ss"; empty text means no sign-in.
        /// </summary>
        public void SetClubSignin(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                signTime = null;
            }
            else
            {
                var time = DateTime.Parse(value);
                signTime = time;
            }
        }

        #endregion

        #region 获取Club信息

        /// <summary>
        /// Loads the player's own club. It is async void, so callers cannot await it and learn the
        /// result through ClubStateChangeEvent. An empty reply resets the club and role. A reply
        /// without clubInfo clears the club but leaves the role as it was.
        /// </summary>
        public async void GetSelfClub()
        {
            var request = new GetSelfClubRequest()
            {
                playerId = userService.UserId,
            };
            var data = await customServerMgr.ClubRequest("GetSelfClub", request);
            if (!string.IsNullOrEmpty(data) && data != "[]")
            {
                var jsonData = JsonConvert.DeserializeObject<GetSelfClubResp>(data);
                myClubInfo = jsonData.clubInfo;
                if (myClubInfo != null)
                {
                    memberRole = jsonData.role;
                    internalIdToPlayerId = jsonData.playerIDs;
                    SetClubPlayerProfile(jsonData.clubPlayerProfiles);
                    // Opens the club's chat conversations under the club id.
                    chatService.GetConversationList((long)(myClubInfo.id));
                }

            }
            else
            {
                memberRole = EMemberRole.Member;
                myClubInfo = null;
            }

            // Runs on every path, so the red point and listeners follow the new state even when
            // the player has no club.
            SetClubRed();
            MyClubInfoChange(false);
        }

        /// <summary>
        /// The joinClub flag is true only when the player has just created or joined a club.
        /// </summary>
        void MyClubInfoChange(bool joinClub = false)
        {
            GContext.Publish(new ClubStateChangeEvent() { state = 0, joinClub = joinClub });
        }

        /// <summary>
        /// Counts members online in chat, taken from the current internal-id map. A null reply
        /// counts as 0.
        /// </summary>
        public async Task<int> GetOnlineUsers()
        {
            var onlineUsers = await chatService.GetOnlineUsers(internalIdToPlayerId.Keys.ToList());
            return onlineUsers?.Count ?? 0;
        }

        /// <summary>
        /// Searches clubs by name and returns null when the server finds none.
        /// </summary>
        public async Task<List<ClubInfo>> GetClubs(string clubName)
        {
            var request = new GetClubsRequest()
            {
                clubName = clubName,
            };
            var data = await customServerMgr.ClubRequest("GetClubs", request);
            if (!string.IsNullOrEmpty(data) && data != "[]")
            {
                var jsonData = JsonConvert.DeserializeObject<GetClubsResp>(data);
                return jsonData.clubInfo;
            }

            return null;
        }

        /// <summary>
        /// 获取Club详情
        /// </summary>
        /// <param name="clubID"></param>
        public async Task<List<SocialInfoItemData>> GetClubDetails(ulong clubID, bool applyState = false)
        {
            ApplyState = false;
            var request = new GetClubDetailsRequest()
            {
                id = clubID,
                playerId = userService.UserId,
                applyState = applyState
            };
            var data = await customServerMgr.ClubRequest("GetClubDetails", request);
            if (!string.IsNullOrEmpty(data) && data != "[]")
            {
                var clubDetails = JsonConvert.DeserializeObject<GetClubDetailsResp>(data);
                if (clubDetails.playerIDs == null)
                {
                    return null;
                }

                // This local list shadows the clubPlayerInfos property, so the apply list held
                // there is left untouched.
                List<SocialInfoItemData> clubPlayerInfos = new List<SocialInfoItemData>();

                // The internal-id map is replaced only when the details are for the player's own
                // club, so browsing other clubs keeps GetOnlineUsers correct.
                if (myClubInfo != null && clubID == myClubInfo.id)
                {
                    internalIdToPlayerId = clubDetails.playerIDs;
                }
                var playerIds = clubDetails.playerIDs.Keys.ToList();
                var onlineUsers = await chatService.GetOnlineUsers(playerIds);

                var profiles = clubDetails.clubPlayerProfiles;
                // Caches names, avatars and levels first, so the GetPlayerLv lookups below can see
                // them.
                SetClubPlayerProfile(profiles);

                for (int i = 0; i < profiles.Count; ++i)
                {
                    var profile = profiles[i];
                    var socialInfo = new SocialInfoItemData();
                    socialInfo.playFabId = profile.playerId;
                    userService.GetPlayInfo(socialInfo.playFabId);
                    socialInfo.lv = userService.GetPlayerLv(socialInfo.playFabId);
                    // Online status is matched on the internal id, since the chat service reports
                    // internal ids.
                    socialInfo.isOnline = onlineUsers.Contains(profile.internalId);
                    socialInfo.role = profile.role;
                    if (profile.lastLoginTime != null)
                    {
                        socialInfo.lastLoginTime = (DateTime)profile.lastLoginTime;
                    }
                    clubPlayerInfos.Add(socialInfo);
                }

                // Sorts by level, highest first. For example, levels 3, 10 and 7 end up as 10, 7,
                // 3.
                clubPlayerInfos.Sort((x, y) => { return y.lv.CompareTo(x.lv); });

                ApplyState = clubDetails.applyState;

                return clubPlayerInfos;
            }

            return null;
        }

        #endregion

        #region Club对象操作

        /// <summary>
        /// Code 2 leaves the club unchanged and announces no join. Code 0 makes the player Owner
        /// and shows the promotion popup. Any other code still adopts the returned club without
        /// changing the role.
        /// </summary>
        public async Task<ClubInfo> CreateClub(ClubSettingData clubSettingData)
        {
            var request = new CreateClubRequest()
            {
                playerId = userService.UserId,
                clubSettingData = clubSettingData,
            };
            var data = await customServerMgr.ClubRequest("CreateClub", request);
            if (!string.IsNullOrEmpty(data) && data != "[]")
            {
                var jsonData = JsonConvert.DeserializeObject<CreateClubResp>(data);
                if (jsonData.code != 2)
                {
                    if (jsonData.code == 0)
                    {
                        memberRole = EMemberRole.Owner;
                        ShowPromote();
                    }
                    myClubInfo = jsonData.clubInfo;
                    chatService.GetConversationList((long)(myClubInfo.id));
                    // Adds the creator to the internal-id map so the online count includes them.
                    internalIdToPlayerId[(long)userService.InternalId] = userService.UserId;
                    MyClubInfoChange(true);
                    return myClubInfo;
                }
            }
            else
            {
                myClubInfo = null;
            }

            // Reached on code 2 or on an empty reply. It returns the club the service already
            // held, or null for an empty reply.
            MyClubInfoChange(false);
            return myClubInfo;

        }

        /// <summary>
        /// Requires myClubInfo to be set. The new settings are copied locally only when the server
        /// answers code 0.
        /// </summary>
        public async Task<bool> UpdateClub(ClubSettingData clubSettingData)
        {
            var request = new UpdateClubRequest()
            {
                id = myClubInfo.id,
                clubSettingData = clubSettingData,
            };
            var data = await customServerMgr.ClubRequest("UpdateClub", request);
            if (!string.IsNullOrEmpty(data) && data != "[]")
            {
                var jsonData = JsonConvert.DeserializeObject<UpdateClubResp>(data);
                if (jsonData.code == 0)
                {
                    myClubInfo.clubSettingData = clubSettingData;
                    GContext.Publish(new ClubSttingUpdateEvent());
                    return true;
                }
            }
            return false;

        }

        /// <summary>
        /// Only code 0 joins the club. Code 1 and any other code each show a different toast, and
        /// an empty reply shows none.
        /// </summary>
        public async Task<bool> ApplyClub(ulong clubID)
        {
            memberRole = EMemberRole.Member;
            var request = new ApplyClubRequest()
            {
                playerId = userService.UserId,
                id = clubID
            };
            var data = await customServerMgr.ClubRequest("ApplyClub", request);
            if (!string.IsNullOrEmpty(data) && data != "[]")
            {
                var jsonData = JsonConvert.DeserializeObject<ApplyClubResp>(data);
                if (jsonData.code == 0)
                {
                    ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_41"));
                    myClubInfo = jsonData.clubInfo;
                    internalIdToPlayerId = jsonData.playerIDs;
                    SetClubPlayerProfile(jsonData.clubPlayerProfiles);
                    chatService.GetConversationList((long)(myClubInfo.id));

                    MyClubInfoChange(true);
                    return true;
                }
                if (jsonData.code == 1)
                {
                    ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_44"));
                }
                else
                {
                    ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_45"));
                }
            }

            return false;
        }

        /// <summary>
        /// An empty applyId handles every pending application at once. Otherwise only the matching
        /// applicant is handled. Accepting is refused locally when the club is full.
        /// </summary>
        public async void HandleApply(bool isAgree, string applyId)
        {
            if (isAgree && myClubInfo.curMembers >= myClubInfo.maxMembers)
            {
                return;
            }
            var request = new HandleApplyRequest()
            {
                playerId = applyId,
                isAgree = isAgree,
                id = myClubInfo.id
            };
            // The local apply list is updated before the server answers, so the list and red point
            // change even if the request fails.
            if (applyId == "")
            {
                clubPlayerInfos.Clear();
                RedPointManager.Instance.SetRedPointState("ApplyList", false);
            }
            else
            {
                for (var i = 0; i < clubPlayerInfos.Count; i++)
                {
                    if (clubPlayerInfos[i].playFabId == applyId)
                    {
                        clubPlayerInfos.RemoveAt(i);
                        // The red point stays on only while applicants remain and the player may
                        // accept them.
                        RedPointManager.Instance.SetRedPointState("ApplyList", clubPlayerInfos.Count > 0 && CanAccepted);
                        break;
                    }
                }
            }

            var data = await customServerMgr.ClubRequest("HandleApply", request);
            if (!string.IsNullOrEmpty(data) && data != "[]")
            {
                var jsonData = JsonConvert.DeserializeObject<HandleApplyResp>(data);
                if (jsonData.code == 0)
                {
                    // Counts one new member only when a single applicant was accepted.
                    if (isAgree && applyId != "")
                    {
                        myClubInfo.curMembers++;
                    }
                    GContext.Publish(new ClubSttingUpdateEvent());
                }
            }
        }

        /// <summary>
        /// Refills the apply list from scratch. The red point is turned off first and turned back
        /// on only if the reply has applicants and the role may accept them.
        /// </summary>
        public async void GetApplyList()
        {
            clubPlayerInfos = new List<SocialInfoItemData>();
            RedPointManager.Instance.SetRedPointState("ApplyList", false);
            var request = new GetApplyListRequest()
            {
                playerId = userService.UserId,
                id = myClubInfo.id
            };
            var data = await customServerMgr.ClubRequest("GetApplyList", request);
            if (!string.IsNullOrEmpty(data) && data != "[]")
            {
                var jsonData = JsonConvert.DeserializeObject<GetApplyListResp>(data);
                // Profiles are cached before levels are read, so sorting by lv uses the server's
                // levels.
                SetClubPlayerProfile(jsonData.clubPlayerProfiles);

                for (int i = 0; i < jsonData.userIDList.Count; ++i)
                {
                    var userId = jsonData.userIDList[i];
                    var socialInfo = new SocialInfoItemData();
                    socialInfo.playFabId = userId;
                    userService.GetPlayInfo(socialInfo.playFabId);
                    socialInfo.lv = userService.GetPlayerLv(socialInfo.playFabId);
                    clubPlayerInfos.Add(socialInfo);
                }

                clubPlayerInfos.Sort((x, y) => { return y.lv.CompareTo(x.lv); });
                RedPointManager.Instance.SetRedPointState("ApplyList", clubPlayerInfos.Count > 0 && CanAccepted);
            }
        }

        /// <summary>
        /// Copies names, avatars and levels into the user service. A profile with neither a name
        /// nor an avatar is skipped entirely, including its level.
        /// </summary>
        void SetClubPlayerProfile(List<ClubPlayerProfile> clubPlayerProfiles)
        {
            if (clubPlayerProfiles == null)
            {
                return;
            }
            foreach (var profile in clubPlayerProfiles)
            {
                if (!string.IsNullOrEmpty(profile.displayName) || !string.IsNullOrEmpty(profile.avatar))
                {
                    userService.SetPlayInfo(profile.playerId, profile.displayName, profile.avatar);
                    userService.SetPlayerLv(profile.playerId, profile.level);
                }
            }
        }

        /// <summary>
        /// Local club state is cleared whatever the server replies. The chat is left and the saved
        /// likes are removed so they do not carry over to another club.
        /// </summary>
        public async void QuitClub(string appointId = "0") // "0"申请踢出
        {
            var request = new QuitClubRequest()
            {
                playerId = userService.UserId,
                appointId = appointId,
            };
            await customServerMgr.ClubRequest("QuitClub", request);
            chatService.OnQuit();
            myClubInfo = null;
            ClearLikeCursorIds();
            ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_46"));
            MyClubInfoChange(false);
        }

        /// <summary>
        /// Sends the request only; no local role or list is changed.
        /// </summary>
        public async void Demote(string playerId)
        {
            var request = new DemoteClubRequest()
            {
                culbId = myClubInfo.id,
                demoteId = playerId,
                playerId = userService.UserId,
            };
            await customServerMgr.ClubRequest("DemoteClub", request);
        }

        /// <summary>
        /// Sends the request only; the promoted member's role is not updated locally.
        /// </summary>
        public async void Promote(string playerId, EMemberRole role)
        {
            var request = new PromoteClubRequest()
            {
                culbId = myClubInfo.id,
                promoteId = playerId,
                playerId = userService.UserId,
                role = role,
            };
            await customServerMgr.ClubRequest("PromoteClub", request);
        }

        /// <summary>
        /// The member count drops and listeners are told before the server answers, so the UI shows
        /// the kick at once.
        /// </summary>
        public async void Kickout(string playerId)
        {
            var request = new KickoutClubRequest()
            {
                culbId = myClubInfo.id,
                kickoutId = playerId,
                playerId = userService.UserId,
            };
            myClubInfo.curMembers -= 1;
            GContext.Publish(new ClubSttingUpdateEvent());
            await customServerMgr.ClubRequest("KickoutClub", request);
        }

        #endregion



        #region 打卡

        public async void ReadClubEvent()
        {
            var request = new ReadClubEventRequest()
            {
                playerId = userService.UserId,
            };
            await customServerMgr.ClubRequest("ReadClubEvent", request);
        }

        /// <summary>
        /// The sign-in time is set before the request, so the red point clears even without a
        /// reply. A non-empty reply saves the time remotely in the format SetClubSignin parses.
        /// Only code 0 grants the reward, posts the chat system message and logs the event.
        /// </summary>
        public async void ClubSingin()
        {
            signTime = ZZTimeHelper.UtcNow().UtcNowOffset();
            var request = new ClubSinginRequest()
            {
                playerId = userService.UserId,
                id = myClubInfo.id,
            };
            var data = await customServerMgr.ClubRequest("ClubSingin", request);

            if (!string.IsNullOrEmpty(data) && data != "[]")
            {

                var jsonData = JsonConvert.DeserializeObject<ClubSinginResp>(data);
                signTime = ZZTimeHelper.UtcNow().UtcNowOffset();
                PlayFabMgr.Instance.UpdateUserDataValue("ClubSignin",
                    signTime.Value.ToString("yyyy-MM-dd HH:mm:ss"), true);
                if (jsonData.code == 0)
                {
                    chatService.SendSystemMessage($"SI_{userService.UserId}");
                    GContext.container.Resolve<PlayerItemData>().AddItemByDrop(
                        GContext.container.Resolve<Tables>().TbGlobalConfig.ClubSignReward, rewardType: RewardType.Normal);
                    GContext.Publish<ShowData>(new ShowData());
                    using (GEvent _guild_sign = GEvent.GameEvent("guild_sign"))
                    {
                        _guild_sign.AddContent("guild_id", myClubInfo.id)
                            .AddContent("drop_list", GContext.container.Resolve<Tables>().TbGlobalConfig.ClubSignReward);
                    }
                }
            }
            // Runs on every path to refresh the red point from the new sign-in time.
            SetClubRed();
        }

        #endregion

        #region 钓鱼社交请求与接受

        /// <summary>
        /// Allows one photo request per picture per day. The daily count is recorded only after the
        /// chat service returns a positive message id.
        /// </summary>
        public async Task<bool> SendGetPhoto(int pictureID)
        {
            if (GContext.container.Resolve<AlbumData>().GetPhotoRequestCountByDay(pictureID) > 0)
            {
                ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_43"));
                return false;
            }
            var messageID = await chatService.SendGetPhotoMessage(pictureID.ToString());
            if (messageID > 0)
            {
                GContext.container.Resolve<AlbumData>().SetPhotoRequestCountByDay(pictureID);
                return true;
            }
            return false;
        }

        public void SendSystemMessage2(int index)
        {
            chatService.SendSystemMessage2($"{userService.UserId}_{index}");
        }

        /// <summary>
        /// Donates a photo for another player's request. On code 0 it removes one progress unit of
        /// the picture, adds the configured cash reward and shows it. It returns the reply's
        /// donateId for any code, and "" on an empty reply.
        /// </summary>
        public async Task<string> SendDonatePhoto(string playerId, long cursorId, int pictureID)
        {
            var request = new ClubDonateRequest()
            {
                donateId = userService.UserId,
                cursorId = cursorId,
                playerId = playerId,
                pictureID = pictureID,
                id = myClubInfo.id,
            };

            var data = await customServerMgr.ClubRequest("DonatePhoto", request);
            if (!string.IsNullOrEmpty(data) && data != "[]")
            {
                var jsonData = JsonConvert.DeserializeObject<ClubDonateResp>(data);
                if (jsonData.code == 0)
                {
                    GContext.container.Resolve<AlbumData>().RemovePictureProgress(pictureID, 1);
                    var donatePhotoRewardCash = GContext.container.Resolve<Tables>().TbGlobalConfig.ClubDonationCashReward;
                    GContext.container.Resolve<PlayerData>().AddGold((ulong)donatePhotoRewardCash);
                    GContext.Publish(new ShowData(new ItemData
                    {
                        count = donatePhotoRewardCash,
                        id = 1002,
                    }));

                    GContext.Publish(new ShowData());
                    return jsonData.donateId;
                }
                else
                {
                    return jsonData.donateId;
                }
            }
            return "";
        }

        /// <summary>
        /// Asks for a request's donation state by cursor id within the current club; "" means an
        /// empty reply.
        /// </summary>
        public async Task<string> GetPhotoState(string playerId, long cursorId)
        {
            var request = new GetDonateStatusRequest()
            {
                cursorId = cursorId,
                id = myClubInfo.id
            };

            var data = await customServerMgr.ClubRequest("GetDonateStatus", request);
            if (!string.IsNullOrEmpty(data) && data != "[]")
            {
                var jsonData = JsonConvert.DeserializeObject<GetDonateStatusResp>(data);
                return jsonData.donateId;
            }
            return "";
        }

        /// <summary>
        /// Number of unread Energy events applied by the last GetServiceEvent.
        /// </summary>
        private int energyAddCount = 0;

        /// <summary>
        /// Read-once: returns the count and resets it to 0, so a second call returns 0.
        /// </summary>
        public int GetEnergyAddCount()
        {
            var count = energyAddCount;
            energyAddCount = 0;
            return count;
        }

        /// <summary>
        /// Fetches the player's pending server events and applies the unread ones. Energy adds the
        /// configured lure reward, Club is kept, Aquarium and Hunter become reports, and Heist
        /// becomes a report and takes cash.
        /// </summary>
        public async void GetServiceEvent()
        {
            energyAddCount = 0;
            var request = new GetPictureRequest()
            {
                playerId = userService.UserId,
            };
            var data = await customServerMgr.ClubRequest("GetPictureList", request);
            if (!string.IsNullOrEmpty(data) && data != "[]")
            {
                var jsonData = JsonConvert.DeserializeObject<GetPictureResp>(data);
                eventPopupDatas = jsonData.eventPopupDatas;

                if (eventPopupDatas != null && eventPopupDatas.Count > 0)
                {
                    var reportService = GContext.container.Resolve<IReportService>();
                    var playerData = GContext.container.Resolve<PlayerData>();
                    var tableData = GContext.container.Resolve<Tables>();
                    foreach (var eventPopupData in eventPopupDatas)
                    {
                        if (eventPopupData.type == ReportDataType.Heist)
                        {
                            // Turns the raw heist value into cash. For example, content "-12307"
                            // gives 12307, a base of 123 and a scale of 7 × 0.1 = 0.7. With a
                            // limit of at least 123 and no cash benefits, this gives
                            // RoundToInt(123 × 0.7) = 86.
                            var heistValue = long.Parse(eventPopupData.content);
                            if (heistValue < 0)
                            {
                                heistValue = -heistValue;
                            }
                            var basicScalar = heistValue / 100;
                            // The last two digits are clamped to 5..15, so the random scale is
                            // always between 0.5 and 1.5.
                            var randomScalar = Mathf.Clamp(heistValue % 100, 5, 15) * 0.1f;
                            var cashAmount = Mathf.Min(tableData.TbGlobalConfig.BottleCashParamLimit, (int)basicScalar);
                            var tempBenefitScalar =
                                (1 + playerData.benefitsCashMag) * (1 + playerData.benefitsCashMagLimited);
                            cashAmount = Mathf.RoundToInt(cashAmount * tempBenefitScalar * randomScalar);
                            // The raw value is replaced for read events too, so the list always
                            // holds cash amounts. The unread Heist branch below parses this value.
                            eventPopupData.content = cashAmount.ToString();
                        }
                        if (!eventPopupData.IsRead)
                        {
                            if (eventPopupData.type == ReportDataType.Energy)
                            {
                                using (GEvent _guild_request_lures_reward = GEvent.GameEvent("guild_request_lures_reward"))
                                {
                                    _guild_request_lures_reward.AddContent("donate_userid_list", eventPopupData.content)
                                        .AddContent("reward_hook", GContext.container.Resolve<Tables>().TbGlobalConfig.ClubLureDonateReward);
                                    if (myClubInfo != null)
                                    {
                                        _guild_request_lures_reward.AddContent("guild_id", myClubInfo.id);
                                    }
                                }
                                playerData.SetEnergy((int)playerData.Energy
                                                     + GContext.container.Resolve<Tables>().TbGlobalConfig.ClubLureDonateReward);
                                energyAddCount++;
                            }
                            else if (eventPopupData.type == ReportDataType.Club)
                            {
                                eventPopupDataClub = eventPopupData;
                            }
                            else if(eventPopupData.type == ReportDataType.Aquarium)
                            {
                                reportService.AddReport(new ReportData
                                {
                                    type = eventPopupData.type,
                                    id = eventPopupData.redirectID,
                                    playFabId = eventPopupData.playerID,
                                    content = eventPopupData.content,
                                });
                            }
                            else if (eventPopupData.type == ReportDataType.Heist)
                            {
                                // A player with no gold gets neither the report nor the deduction.
                                if (playerData.gold > 0)
                                {
                                    var stealCash = int.Parse(eventPopupData.content);
                                    reportService.AddReport(new ReportData
                                    {
                                        type = eventPopupData.type,
                                        id = eventPopupData.redirectID,
                                        playFabId = eventPopupData.playerID,
                                        content = eventPopupData.content,
                                    });
                                    var tempStealCash = (ulong)stealCash;
                                    // The deduction is capped at the current gold, so gold stops
                                    // at 0 instead of wrapping the unsigned value.
                                    if (tempStealCash >= playerData.gold)
                                    {
                                        playerData.SetGold(0);
                                    }
                                    else
                                    {
                                        playerData.SetGold(playerData.gold - tempStealCash);
                                    }
                                }
                            }
                            else if (eventPopupData.type == ReportDataType.Hunter)
                            {
                                reportService.AddReport(new ReportData
                                {
                                    type = eventPopupData.type,
                                    id = eventPopupData.redirectID,
                                    playFabId = eventPopupData.playerID,
                                    content = eventPopupData.content,
                                });
                                GContext.container.Resolve<CampData>().SetIsFix(true, true);
                            }
                        }
                    }

                    // The event report panel is queued only when energy was actually added.
                    if (energyAddCount > 0)
                    {
                        GContext.container.Resolve<IFaceUIService>().AddFaceCustomUIData(UITypes.EventReportPopupPanel, true);
                    }
                    // Publishes the object and then reads its count back. The home report shows
                    // only when that count and the queued face UI count are both zero or less.
                    CurRewardQCount curRewardQCount = new CurRewardQCount();
                    GContext.Publish(curRewardQCount);
                    var faceCount = GContext.container.Resolve<IFaceUIService>().GetFaceUICount();
                    if (curRewardQCount.count <= 0 && faceCount <= 0)
                    {
                        ShowHomeReport();
                    }
                }
            }
        }

        /// <summary>
        /// Publishes the next stored report, if there is one, as an event.
        /// </summary>
        public void ShowHomeReport()
        {
            var report = GContext.container.Resolve<IReportService>().GetReportData();
            if (report != null)
            {
                GContext.Publish(report);
            }
        }

        #endregion

        #region 点赞

        public bool IsLike { get; private set; }

        /// <summary>
        /// Cursor ids this player has liked, loaded from PlayerPrefs by GetLikeCount;
        /// ClearLikeCursorIds sets it to null.
        /// </summary>
        private List<long> LikeCursorIds;
        private string LikeCursorIdsKey = "LikeCursorIds";

        private void ClearLikeCursorIds()
        {
            LikeCursorIds = null;
            PlayerPrefs.DeleteKey(LikeCursorIdsKey);
        }

        /// <summary>
        /// Adds the cursor to the list loaded by GetLikeCount and saves it, so GetLikeCount must
        /// have run since the last ClearLikeCursorIds.
        /// </summary>
        public async void SendLike(long cursorId)
        {
            var request = new ClubLikeRequest()
            {
                cursorId = cursorId,
                id = myClubInfo.id
            };
            var data = await customServerMgr.ClubRequest("ClubLike", request);
            if (!string.IsNullOrEmpty(data) && data != "[]")
            {
                var jsonData = JsonConvert.DeserializeObject<ClubLikeResp>(data);
                LikeCursorIds.Add(cursorId);
                PlayerPrefs.SetString(LikeCursorIdsKey, JsonConvert.SerializeObject(LikeCursorIds));
            }
        }

        /// <summary>
        /// Reloads the liked ids from PlayerPrefs, with "[]" when none are saved. A local like
        /// counts as 1 until the server's count replaces it, so the count is 1 if the reply is
        /// empty and the cursor was liked.
        /// </summary>
        public async Task<(bool, int)> GetLikeCount(long cursorId)
        {
            var request = new GetLikeCountRequest()
            {
                cursorId = cursorId,
                id = myClubInfo.id
            };

            LikeCursorIds = JsonConvert.DeserializeObject<List<long>>(PlayerPrefs.GetString(LikeCursorIdsKey, "[]"));
            var isLike = LikeCursorIds.Contains(cursorId);
            var count = 0;
            if (isLike)
            {
                count = 1;
            }

            var data = await customServerMgr.ClubRequest("GetLikeCount", request);
            if (!string.IsNullOrEmpty(data) && data != "[]")
            {
                var jsonData = JsonConvert.DeserializeObject<GetLikeCountResp>(data);
                count = jsonData.count;
            }
            return (isLike, count);
        }

        #endregion


        #region 求助捞鱼能量

        /// <summary>
        /// A request succeeds when the chat message id is positive. It then logs the event, starts
        /// the cooldown of ClubLureRequestCd hours from now, saves it and refreshes the red point.
        /// For example, a 4-hour setting at 10:00 gives an end of 14:00.
        /// </summary>
        public async Task<bool> SendHelpEnergy()
        {
            var messageID = await chatService.SendHelpEnergyMessage(1001);

            if (messageID > 0)
            {
                using (GEvent _guild_request_lures = GEvent.GameEvent("guild_request_lures"))
                {
                    _guild_request_lures.AddContent("guild_id", myClubInfo.id);
                }
                lureDonateData.ClubLureRequestCDEnd = ZZTimeHelper.UtcNow().UtcNowOffset().AddHours(GContext.container.Resolve<Tables>().TbGlobalConfig.ClubLureRequestCd);
                SaveLureDonateData();
                SetClubRed();
                return true;
            }
            return false;
        }

        /// <summary>
        /// The donation count is raised before the request and lowered again on an empty reply. It
        /// is saved only on success.
        /// </summary>
        public async Task<string> SendHelpOthersEnergy(string playerId, long cursorId)
        {
            var request = new ClubHelpEnergyRequest()
            {
                donateId = userService.UserId,
                cursorId = cursorId,
                playerId = playerId,
                id = myClubInfo.id,
            };
            lureDonateData.ClubLureDonateCount++;

            var data = await customServerMgr.ClubRequest("ClubHelpEnergy", request);
            if (!string.IsNullOrEmpty(data) && data != "[]")
            {
                using (GEvent _guild_donate_lures = GEvent.GameEvent("guild_donate_lures"))
                {
                    _guild_donate_lures.AddContent("guild_id", myClubInfo.id)
                        .AddContent("to_user_id", playerId);
                }
                var jsonData = JsonConvert.DeserializeObject<ClubHelpEnergyResp>(data);
                SaveLureDonateData();
                return jsonData.idContent;
            }

            lureDonateData.ClubLureDonateCount--;
            return "";
        }

        /// <summary>
        /// Reads a help request's donation state by cursor id within the current club; "" means an
        /// empty reply.
        /// </summary>
        public async Task<string> GetHelpEnergyState(long cursorId)
        {
            var request = new GetHelpEnergyStatusRequest()
            {
                cursorId = cursorId,
                id = myClubInfo.id
            };
            var data = await customServerMgr.ClubRequest("GetHelpEnergyStatus", request);
            if (!string.IsNullOrEmpty(data) && data != "[]")
            {
                var jsonData = JsonConvert.DeserializeObject<GetHelpEnergyStatusResp>(data);
                return jsonData.idContent;
            }
            return "";
        }

        #endregion

    }


}
