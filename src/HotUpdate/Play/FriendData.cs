/*
 * Holds the client's friend state: the friend list and blacklist, capped by sizes read from
 * SundryDb, incoming friend requests, one-shot search and recommend results, and per-hero
 * cooldowns for requests this player has sent. FriendResponser feeds decoded server replies into
 * the mutators here, and UI code reads the lists back. The getters hand out the live lists, not
 * copies. Initialize must run before any other member because it creates the lists, and Clean sets
 * them to null again. The pending-request list also switches an HD node on and off through
 * HDManager.
 */
using System.Collections.Generic;
using AOT;

namespace HotUpdate.Play
{
    public class FriendData : DataSingleton<FriendData>
    {
        /// <summary>
        /// Added to ServerTime.Ins.Time to get the end of the cooldown for a request this player
        /// has sent; see UpdateMyFriendRequest and InMyFriendRequest.
        /// </summary>
        private const int MY_REQUEST_INTERVAL_TIME = 1000;


        public int FriendMaxSize { get; private set; }
        private List<FriendInfo> friends;
        public int BlackListMaxSize { get; private set; }
        private List<FriendInfo> blackLists;

        private List<FriendInfo> friendRequests;
        private List<FriendInfo> friendSearchs;
        private List<FriendInfo> friendRecommends;
        private List<MyFriendRequest> myFriendRequests;


        /// <summary>
        /// Kept equal to FriendMaxSize minus the friend count by each method here that adds or
        /// removes a friend; Initialize starts it at FriendMaxSize.
        /// </summary>
        public int FriendRemainSize { get; private set; }
        /// <summary>
        /// Set true when an add leaves no room and cleared when an entry leaves the friend list;
        /// BlackListFulled follows the same pattern for the blacklist.
        /// </summary>
        public bool FriendFulled { get; private set; }
        public bool BlackListFulled { get; private set; }
        /// <summary>
        /// Name of the search in flight; FriendResponser drops Search_Ok replies whose echoed name
        /// differs, and OnTimerSearch resets it to empty.
        /// </summary>
        public string SearchName { get; set; }
        public bool HasSearchList { get { return friendSearchs.Count > 0; } }
        public bool HasRecommendList { get { return friendRecommends.Count > 0; } }
        public long RecommendRefreshEndTime { get; set; }
        public long HDNodeKey { get; private set; }
        /// <summary>
        /// Set by FriendModule.OnTimerSearch when a search times out; while it is true,
        /// FriendResponser ignores Search_Ok and does not cancel the timer on Search_Err.
        /// </summary>
        public bool SearchFailed { get; set; }

        /// <summary>
        /// Read from settings in Initialize; when false, FriendResponser discards incoming Add_Req
        /// messages.
        /// </summary>
        public bool CanAddFriend { get; set; } = true;

        /// <summary>
        /// Sizes the friend list and blacklist from the SundryDb caps so they can reach their
        /// limits without reallocating, resets both full flags, and then registers the HD node,
        /// which starts switched off.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            SundryDB sundryDb = RoleUtils.SundryDb;
            FriendRemainSize = FriendMaxSize = sundryDb.friendsMaxSize;
            FriendFulled = BlackListFulled = false;
            friends = new List<FriendInfo>(sundryDb.friendsMaxSize);
            BlackListMaxSize = sundryDb.blacklistMaxSize;
            blackLists = new List<FriendInfo>(sundryDb.blacklistMaxSize);
            friendRequests = new List<FriendInfo>();
            friendSearchs = new List<FriendInfo>();
            friendRecommends = new List<FriendInfo>();
            myFriendRequests = new List<MyFriendRequest>();
            // True only when the stored setting equals EAddFriend.OPEN.
            CanAddFriend = ManagedSingleton<SettingData>.Ins.GetInt(SettingType.CanAddFriend) == (int)EAddFriend.OPEN;

            RegisterHD();
        }

        /// <summary>
        /// Drops every list reference, so the other members throw NullReferenceException until
        /// Initialize runs again.
        /// </summary>
        public override void Clean()
        {
            base.Clean();
            friends = null;
            blackLists = null;
            friendRequests = null;
            friendSearchs = null;
            friendRecommends = null;
            myFriendRequests = null;
        }

        /// <summary>
        /// Returns the live list, so callers see later updates and sorts, and a change they make
        /// alters this state without updating FriendRemainSize or FriendFulled.
        /// </summary>
        public List<FriendInfo> GetFriends()
        {
            return friends;
        }

        /// <summary>
        /// Linear scan by HeroId.IsSame that returns the position in the friend list or -1; the
        /// index goes stale after any sort or removal.
        /// </summary>
        public int InFriend(HeroId heroId)
        {
            for (int i = 0; i < friends.Count; i++)
            {
                if (friends[i].heroId.IsSame(heroId))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Uses IndexOf, and FriendInfo does not override Equals, so only the same object matches;
        /// a separate FriendInfo for the same hero gives -1, unlike InFriend.
        /// </summary>
        public int GetFriendIndex(FriendInfo info)
        {
            return friends.IndexOf(info);
        }

        public List<FriendInfo> GetBlackLists()
        {
            return blackLists;
        }

        public int InBlackList(HeroId heroId)
        {
            for (int i = 0; i < blackLists.Count; i++)
            {
                if (blackLists[i].heroId.IsSame(heroId))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Searches only the list chosen by blackListed, so a hero stored on the other list gives
        /// null.
        /// </summary>
        public FriendInfo GetFriendInfo(HeroId heroId, bool blackListed)
        {
            if (blackListed)
            {
                foreach (FriendInfo info in blackLists)
                {
                    if (info.heroId.IsSame(heroId))
                    {
                        return info;
                    }
                }
            }
            else
            {
                foreach (FriendInfo info in friends)
                {
                    if (info.heroId.IsSame(heroId))
                    {
                        return info;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Indexes straight into the chosen list; an index taken before a sort may now point at
        /// another entry, and one out of range throws.
        /// </summary>
        public FriendInfo GetFriendInfo(int index, bool blackListed)
        {
            if (!blackListed)
            {
                return friends[index];
            }
            else
            {
                return blackLists[index];
            }
        }

        /// <summary>
        /// Orders with FriendInfoComparer: online entries first, then further dungeon progress.
        /// List.Sort is not stable, so entries that compare equal may change places.
        /// </summary>
        public void SortFriendInfo(bool blackListed)
        {
            if (blackListed)
            {
                blackLists.Sort(new FriendInfoComparer());
            }
            else
            {
                friends.Sort(new FriendInfoComparer());
            }
        }

        /// <summary>
        /// Routes by info.blackListed to one list, then either appends the object or copies its
        /// fields into the existing entry, so references the UI already holds stay current. It does
        /// not sort and does not touch the other list.
        /// </summary>
        public void UpdateFriendInfo(FriendInfo info)
        {
            if (info.blackListed)
            {
                int index = InBlackList(info.heroId);
                if (index == -1)
                {
                    blackLists.Add(info);
                    // Only raises the flag; RemoveFriendInfo clears it and MoveFriendToBlackList
                    // recomputes it.
                    if (blackLists.Count >= BlackListMaxSize)
                    {
                        BlackListFulled = true;
                    }
                }
                else
                {
                    blackLists[index].Copy(info);
                }
            }
            else
            {
                int index = InFriend(info.heroId);
                if (index == -1)
                {
                    friends.Add(info);
                    // For example, with FriendMaxSize 50, adding the fiftieth friend gives 50 - 50
                    // = 0, so FriendFulled turns true.
                    FriendRemainSize = FriendMaxSize - friends.Count;
                    if (FriendRemainSize <= 0)
                    {
                        FriendFulled = true;
                    }
                }
                else
                {
                    friends[index].Copy(info);
                }
            }
        }

        /// <summary>
        /// Checks friends before the blacklist and stops at the first match. Returns true only when
        /// a blacklist entry was removed; a removed friend and a hero on neither list both give
        /// false. FriendResponser.OnRemoveOk uses this result to choose between the blacklist and
        /// friend removal events.
        /// </summary>
        public bool RemoveFriendInfo(HeroId heroId)
        {
            for (int i = friends.Count - 1; i >= 0; i--)
            {
                if (friends[i].heroId.IsSame(heroId))
                {
                    friends.RemoveAt(i);
                    FriendRemainSize = FriendMaxSize - friends.Count;
                    FriendFulled = false;
                    return false;
                }
            }
            for (int i = blackLists.Count - 1; i >= 0; i--)
            {
                if (blackLists[i].heroId.IsSame(heroId))
                {
                    blackLists.RemoveAt(i);
                    BlackListFulled = false;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Moves the same FriendInfo object, now flagged as blacklisted, from the friends list to
        /// the blacklist. Does nothing if the hero is not a friend. Unlike UpdateFriendInfo, it
        /// recomputes BlackListFulled both ways and also updates the friend counters.
        /// </summary>
        public void MoveFriendToBlackList(HeroId heroId)
        {
            int index = -1;
            for (int i = 0; i < friends.Count; i++)
            {
                if (friends[i].heroId.IsSame(heroId))
                {
                    index = i;
                    break;
                }
            }
            if (index == -1)
            {
                return;
            }
            FriendInfo info = friends[index];
            info.blackListed = true;
            blackLists.Add(info);
            if (blackLists.Count >= BlackListMaxSize)
            {
                BlackListFulled = true;
            }
            else
            {
                BlackListFulled = false;
            }
            // Removing by index after the add is sound because only the blacklist changed in
            // between.
            friends.RemoveAt(index);
            FriendRemainSize = FriendMaxSize - friends.Count;
            FriendFulled = false;
        }

        /// <summary>
        /// FriendResponser uses this to drop Add_Req messages from a hero whose request is already
        /// pending.
        /// </summary>
        public bool InFriendReq(HeroId heroId)
        {
            foreach(FriendInfo info in friendRequests)
            {
                if(info.heroId.IsSame(heroId))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Appends without a duplicate check and switches the HD node on; callers check InFriendReq
        /// first.
        /// </summary>
        public void AddFriendReq(FriendInfo info)
        {
            friendRequests.Add(info);
            Singleton<HDManager>.Ins.SetState(HDNodeKey, true);
        }

        /// <summary>
        /// Returns the index the object had before removal, or -1 if it was not pending. The HD
        /// node is switched off whenever the list ends up empty, even when nothing was removed.
        /// </summary>
        public int RemoveFriendReq(FriendInfo info)
        {
            int ret = friendRequests.IndexOf(info);
            friendRequests.Remove(info);
            if (friendRequests.Count <= 0)
            {
                Singleton<HDManager>.Ins.SetState(HDNodeKey, false);
            }
            return ret;
        }

        /// <summary>
        /// Removes the last entry matching the hero and returns its index for the UI removal event,
        /// or returns -1 if none matched.
        /// </summary>
        public int RemoveFriendReq(HeroId heroId)
        {
            for (int i = friendRequests.Count - 1; i >= 0; i--)
            {
                if(friendRequests[i].heroId.IsSame(heroId))
                {
                    friendRequests.RemoveAt(i);
                    if (friendRequests.Count <= 0)
                    {
                        Singleton<HDManager>.Ins.SetState(HDNodeKey, false);
                    }
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Switches the HD node off, empties the list and releases its capacity.
        /// </summary>
        public void ClearFriendReq()
        {
            Singleton<HDManager>.Ins.SetState(HDNodeKey, false);
            friendRequests.Clear();
            friendRequests.TrimExcess();
        }

        public List<FriendInfo> GetFriendReq()
        {
            return friendRequests;
        }

        public void ClearSearchs()
        {
            friendSearchs.Clear();
            friendSearchs.TrimExcess();
        }

        /// <summary>
        /// Hands out the results once: the copy is returned and the stored list is cleared, so a
        /// second call gets an empty list until Search_Ok adds more.
        /// </summary>
        public List<FriendInfo> GetSearchList()
        {
            List<FriendInfo> ret = new List<FriendInfo>(friendSearchs);
            ClearSearchs();
            return ret;
        }

        public int GetSearchListCount()
        {
            return friendSearchs.Count;
        }

        /// <summary>
        /// Skips heroes already on the friend list or the blacklist, so HasSearchList and the count
        /// cover only players who can still be added.
        /// </summary>
        public void AddSearchList(FriendInfo info)
        {
            if (InFriend(info.heroId) != -1
                || InBlackList(info.heroId) != -1)
            {
                return;
            }
            friendSearchs.Add(info);
        }

        /// <summary>
        /// Takes up to count entries from the front and removes them. With 10 stored and count 4,
        /// the loop runs i = 3 down to 0 and returns entries 3, 2, 1, 0 in that order; the six
        /// entries formerly at 4 to 9 remain. With 3 stored and count 4, it returns all three and
        /// clears the list. Removing from the highest index down keeps the lower indices valid.
        /// </summary>
        public List<FriendInfo> GetRecommendList(int count)
        {
            if (friendRecommends.Count == 0)
            {
                return new List<FriendInfo>();
            }
            if (friendRecommends.Count < count)
            {
                List<FriendInfo> ret = new List<FriendInfo>(friendRecommends);
                friendRecommends.Clear();
                return ret;
            }
            List<FriendInfo> ret2 = new List<FriendInfo>(count);
            for (int i = count - 1; i >= 0; i--)
            {
                ret2.Add(friendRecommends[i]);
                friendRecommends.RemoveAt(i);
            }
            return ret2;
        }

        /// <summary>
        /// Applies the same friend and blacklist filtering as AddSearchList.
        /// </summary>
        public void AddRecommendList(FriendInfo info)
        {
            if (InFriend(info.heroId) != -1
                || InBlackList(info.heroId) != -1)
            {
                return;
            }
            friendRecommends.Add(info);
        }

        /// <summary>
        /// Searches only the friend list and returns the updated object, or null for a hero who is
        /// not a friend. The caller must re-sort, because the comparer puts online entries first.
        /// </summary>
        public FriendInfo SetFriendOnlineStatus(HeroId heroId, bool online)
        {
            foreach(FriendInfo info in friends)
            {
                if(info.heroId.IsSame(heroId))
                {
                    info.online = online;
                    return info;
                }
            }
            return null;
        }

        /// <summary>
        /// Starts or restarts the cooldown for a request sent to this hero. An existing record gets
        /// a new end time, otherwise one is appended, so each hero has at most one record.
        /// </summary>
        public void UpdateMyFriendRequest(HeroId heroId)
        {
            foreach(MyFriendRequest req in myFriendRequests)
            {
                if(req.heroId.IsSame(heroId))
                {
                    // For example, if ServerTime reports 5000, the end time becomes 6000.
                    req.requestEndTime = Singleton<ServerTime>.Ins.Time + MY_REQUEST_INTERVAL_TIME;
                    return;
                }
            }
            myFriendRequests.Add(new MyFriendRequest { heroId = heroId, requestEndTime = Singleton<ServerTime>.Ins.Time + MY_REQUEST_INTERVAL_TIME });
        }

        /// <summary>
        /// Drops the cooldown record once the target has answered, so a new request is allowed at
        /// once.
        /// </summary>
        public void RemoveMyFriendRequest(HeroId heroId)
        {
            for (int i = myFriendRequests.Count - 1; i >= 0; i--)
            {
                if (myFriendRequests[i].heroId.IsSame(heroId))
                {
                    myFriendRequests.RemoveAt(i);
                    return;
                }
            }
        }

        /// <summary>
        /// Returns whether a request to this hero is tracked; canRequest is false only while the
        /// end time is still ahead. With an end time of 6000, a server time of 5999 gives false and
        /// 6000 gives true, because the test is strict.
        /// </summary>
        public bool InMyFriendRequest(HeroId heroId, out bool canRequest)
        {
            canRequest = true;
            foreach(MyFriendRequest req in myFriendRequests)
            {
                if (req.heroId.IsSame(heroId))
                {
                    if(req.requestEndTime > Singleton<ServerTime>.Ins.Time)
                    {
                        canRequest = false;
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Derives this data's HD key from the friend request type, attaches it under the node
        /// keyed by HDManager.GetHDID(44) and starts it off. Initialize calls this after the lists
        /// exist.
        /// </summary>
        public void RegisterHD()
        {
            HDNodeKey = HDManager.GetHDID((int)EHDType.FriendReq);
            Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(44), HDNodeKey, null);
            Singleton<HDManager>.Ins.SetState(HDNodeKey, false);
        }
    }

    /// <summary>
    /// Cooldown record for one outgoing friend request; requestEndTime uses the same units as
    /// ServerTime.Ins.Time.
    /// </summary>
    public class MyFriendRequest
    {
        public HeroId heroId;
        public long requestEndTime;
    }
}
