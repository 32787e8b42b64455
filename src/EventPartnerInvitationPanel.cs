/*
 * Builds and runs a scrollable invitation panel for the event-partner feature, with up to three
 * sections: recommended players (which can include bots), friends, and invitations already sent.
 * Start resolves services, subscribes to invite and ignore click events, and then loads the data.
 * Loading fills three source lists, which BuildScrollViewInfoList flattens into one row list with
 * title rows. The EnhancedScroller reads that row list through the delegate methods. Every invite,
 * ignore or removal edits the source lists, then rebuilds the row list and reloads the scroller.
 * Each change is mirrored into the shared EventPartnerData cache and saved, so the next opening of
 * the panel shows the same state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using asap.core;
using EnhancedUI.EnhancedScroller;

using game;
using GameCore;
using UniRx;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Acts as its own scroller delegate, so the scroller pulls row counts, sizes and cell views from
/// _scrollViewInfoList.
/// </summary>
public class EventPartnerInvitationPanel : MonoBehaviour, IEnhancedScrollerDelegate
{
    [SerializeField]
    private EnhancedScroller scrollView;

    [SerializeField]
    private Button btnClose;

    [SerializeField]
    private Button btnAddFriends;
    
    [SerializeField]
    private EventPartnerScrollViewItem scrollViewItemPrefab;

    [SerializeField]
    private EventPartnerScrollViewTitle scrollViewTitlePrefab;

    /// <summary>
    /// Marker shown when the scroller ends up with at most one row.
    /// </summary>
    [SerializeField]
    private GameObject emptyGo;

    /// <summary>
    /// Spinner shown while InitScrollView fetches the lists.
    /// </summary>
    [SerializeField]
    private GameObject loadingGo;


    /// <summary>
    /// Flattened rows actually shown: for each non-empty section, a Title row followed by that
    /// section's entries. It is rebuilt from the three lists below and never edited directly.
    /// </summary>
    private List<EventPartnerScrollViewItem.ScrollViewItemInfo> _scrollViewInfoList;

    /// <summary>
    /// Source sections, in display order: recommendations, friends, then invitations already sent.
    /// </summary>
    private List<EventPartnerScrollViewItem.ScrollViewItemInfo> _recommendList;
    private List<EventPartnerScrollViewItem.ScrollViewItemInfo> _friendList;
    private List<EventPartnerScrollViewItem.ScrollViewItemInfo> _invitationList;
    
    private ICustomServerMgr _customServerMgr;
    private FriendService _friendService;
    private EventPartnerData _eventPartnerData;

    private IUserService _userService;
    
    void Start()
    {
        // Listeners are attached before any data loads, so the close and add-friends buttons work
        // while loading is still running.
        btnClose.onClick.AddListener(OnClickClose);
        btnAddFriends.onClick.AddListener(OnClickAddFriends);
        _customServerMgr = GContext.container.Resolve<ICustomServerMgr>();
        _friendService = GContext.container.Resolve<FriendService>();
        _eventPartnerData = GContext.container.Resolve<EventPartnerData>();
        // All lists are created here, before any event subscription can fire, so OnInvite and
        // OnIgnore never see a null row list.
        _scrollViewInfoList = new List<EventPartnerScrollViewItem.ScrollViewItemInfo>();
        _recommendList = new List<EventPartnerScrollViewItem.ScrollViewItemInfo>();
        _friendList = new List<EventPartnerScrollViewItem.ScrollViewItemInfo>();
        _invitationList = new List<EventPartnerScrollViewItem.ScrollViewItemInfo>();
        _userService = GContext.container.Resolve<IUserService>();

        emptyGo.SetActive(false);
        loadingGo.SetActive(false);
        
        // Each subscription is tied to this component with AddTo, so it is disposed when the panel
        // is destroyed. The Task returned by OnInvite is not awaited here.
        EventPartnerAct.Ctx.EventAggregator.GetEvent<EventPartnerClickInvite>()
            .Subscribe(e =>
            {
                OnInvite(e.Info);
            })
            .AddTo(this);
        
        EventPartnerAct.Ctx.EventAggregator.GetEvent<EventPartnerClickIgnore>()
            .Subscribe(e =>
            {
                OnIgnore(e.Info.PlayfabId);
            })
            .AddTo(this);
        
        // Runs without awaiting, so Start returns right away and the guide check below runs while
        // the lists are still loading.
        InitScrollViewAsync();

        GameCore.GuideDataCenter guideDataCenter = GContext.container.Resolve<GameCore.GuideDataCenter>();
        guideDataCenter.InspectTriggerGuide("EventPartnerInvitePopupPanel", "", this.gameObject.name);
    }
    
    /// <summary>
    /// async void wrapper that lets Start launch the awaited load. An exception rethrown by
    /// InitScrollView surfaces through Unity's synchronization context, not to a caller.
    /// </summary>
    private async void InitScrollViewAsync()
    {
        await InitScrollView();
    }
    
    private void OnClickClose()
    {
        UIManager.Instance.DestroyUI(UITypes.EventPartnerInvitationPanel);
    }
    
    private void OnClickAddFriends()
    {
        GContext.container.Resolve<ClubService>().OpenFishingSocialPanel(SocialPageType.Friend);
    }

    /// <summary>
    /// Handles an invite click. IDs ending in 'R' take the bot path and are matched locally at
    /// once; any other ID is sent to the server as an "invite" request. The target is then
    /// recorded, moved out of its section into My Invitation, and the list is saved and redrawn.
    /// </summary>
    private async Task OnInvite(EventPartnerScrollViewItem.ScrollViewItemInfo invitationInfo)
    {
        // A fully matched player cannot invite: a toast is shown and the row is dropped from view,
        // but nothing is recorded or saved.
        if (_eventPartnerData.IsFullyMatched)
        {
            Debug.Log("<color=#c191ff>[EventPartner]Cannot invite. Player fully matched.</color>");
            ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_80"));
            RemoveItem(invitationInfo.PlayfabId);
            return;
        }

        string partnerId = invitationInfo.PlayfabId;
        int botSlotIdx = -1;

        if (partnerId.EndsWith('R'))
        {
            // 处理是bot的情况
            botSlotIdx = await EventPartnerBot.AddBot(invitationInfo);
            if (botSlotIdx == -1)
            {
                Debug.Log(("<color=#c191ff>[EventPartner]Fail to add bot " + invitationInfo.PlayfabId + "</color>"));
                return;
            }

            // Caches the bot's name and avatar in the user service so other views can resolve this
            // ID.
            GContext.container.Resolve<IUserService>().SetPlayInfo(partnerId, invitationInfo.DisplayName, invitationInfo.AvatarUrl);
            
            // Starts the bot's scoring on the slot it now occupies. The match-success event below
            // names that slot and its component.
            _eventPartnerData.Components[botSlotIdx].ScheduleBotScoreAction();
            
            // 发布组件配对成功的事件
            EventPartnerAct.Ctx.EventAggregator.Publish(new EventPartnerMatchSuccess
            {
                NamePartner = invitationInfo.DisplayName,
                IconPartner = invitationInfo.AvatarUrl,
                NameComponent = EventPartnerAct.Ctx.Data.Components[botSlotIdx].GetComponentName(),
                SlotId = botSlotIdx,
                PartnerId = invitationInfo.PlayfabId,
            });
        }
        else
        {
            // 如果不是bot,真实玩家，发送请求
            var request = new EventPartnerData.EventBuildPartnerRequest() { PartnerId = partnerId };
            var resp = await _customServerMgr.EventPartnerRequest<EventPartnerData.EventBuildOperationResp>("invite", request);
            // On a non-success state the row is removed from view, and IsFull records whether the
            // state was Full. The method does not return here, so the steps below still run.
            if (resp.State != EventPartnerData.EEventBuildState.Success)
            {
                Debug.Log($"<color=#c191ff>[EventPartner]{resp.State}: {resp.ErrorMessage}</color>");
                RemoveItem(partnerId);
                invitationInfo.IsFull = resp.State == EventPartnerData.EEventBuildState.Full;
            }
        }
        // Adding to InvitePartners keeps this ID out of later friend filtering and recommend
        // requests, and keeps its cached invitation alive in GetInvitationList.
        _eventPartnerData.InvitePartners.Add(partnerId);
        // 移除scrollview里对应的item
        switch (invitationInfo.Type)
        {
            case EventPartnerScrollViewItem.EScrollViewType.Recommendation:
            {
                for (int i = 0; i < _recommendList.Count; i++)
                {
                    if (_recommendList[i].PlayfabId == partnerId)
                    {
                        _recommendList.RemoveAt(i);
                    }
                }
                for (int i = 0; i < _eventPartnerData.Cache.Recommend.Count; i++)
                {
                    if (_eventPartnerData.Cache.Recommend[i].PlayfabId == partnerId)
                    {
                        _eventPartnerData.Cache.Recommend.RemoveAt(i);
                    }
                }
            }
                break;
            case EventPartnerScrollViewItem.EScrollViewType.Friend:
            {
                for (int i = 0; i < _friendList.Count; i++)
                {
                    if (_friendList[i].PlayfabId == partnerId)
                    {
                        _friendList.RemoveAt(i);
                    }
                }
            }
                break;
        }
        // 在我的邀请显示
        invitationInfo.Type = EventPartnerScrollViewItem.EScrollViewType.MyInvitation;
        _invitationList.Add(invitationInfo);
        // The cached invitation list may be null on first use, so it is created before adding.
        _eventPartnerData.Cache.ListInvitation ??= new List<EventPartnerScrollViewItem.ScrollViewItemInfo>();
        _eventPartnerData.Cache.ListInvitation.Add(invitationInfo);
        
        // The rows are rebuilt before the scroller reloads, because ReloadData reads
        // _scrollViewInfoList through the delegate.
        BuildScrollViewInfoList();

        // 保存数据
        _eventPartnerData.SaveData();
        
        // 重载数据
        ReloadScrollViewData();
        // The invitation counter is bumped last, after the data is saved and the list redrawn.
        _eventPartnerData.AddInvitationCount();
    }

    /// <summary>
    /// Declines a candidate. The ID goes into RefusePartners, which both GetFriendList and the
    /// recommend exclude set filter on. Only the first matching row is removed from each list and
    /// from the recommend cache.
    /// </summary>
    private void OnIgnore(string partnerId)
    {
        _eventPartnerData.RefusePartners.Add(partnerId);

        for (int i = 0; i < _recommendList.Count; i++)
        {
            if (_recommendList[i].PlayfabId == partnerId)
            {
                _recommendList.RemoveAt(i);
                break;
            }
        }
        
        for (int i = 0; i < _friendList.Count; i++)
        {
            if (_friendList[i].PlayfabId == partnerId)
            {
                _friendList.RemoveAt(i);
                break;
            }
        }
        
        // 将拒绝的从缓存中移除
        for (int i = 0; i < _eventPartnerData.Cache.Recommend.Count; i++)
        {
            if (_eventPartnerData.Cache.Recommend[i].PlayfabId == partnerId)
            {
                _eventPartnerData.Cache.Recommend.RemoveAt(i);
                break;
            }
        }

        BuildScrollViewInfoList();
        
        // 保存数据
        _eventPartnerData.SaveData();
        
        // 重载数据
        ReloadScrollViewData();
    }
    
    /// <summary>
    /// 拼装数据、设置滚动列表数据
    /// </summary>
    private async Task InitScrollView()
    {
        // Order matters here. All three lists are filled and flattened before the Delegate is
        // assigned, so the scroller's first queries see complete data. The spinner is hidden just
        // before the reload.
        try
        {
            loadingGo.SetActive(true);
            
            Debug.Log($"<color=red>[EventPartner]Try get recommend list.</color>");
            _recommendList = await GetRecommendList();
            Debug.Log($"<color=red>[EventPartner]Try get friend list.</color>");
            _friendList = GetFriendList();
            Debug.Log($"<color=red>[EventPartner]Try get invitation list.</color>");
            _invitationList = GetInvitationList();
            
            Debug.Log($"<color=red>[EventPartner]Build data.</color>");
            BuildScrollViewInfoList();

            Debug.Log($"<color=red>[EventPartner]Set delegate.</color>");
            scrollView.Delegate = this;

            Debug.Log($"<color=red>[EventPartner]Reset.</color>");

            loadingGo.SetActive(false);
            
            ReloadScrollViewData();
        }
        catch (Exception e)
        {
            // The error is logged with the feature tag and then rethrown unchanged.
            Debug.LogError("[EventPartner]" + e.Message);
            throw;
        }
    }

    /// <summary>
    /// Returns the cached recommendations, sorted by last login, while the cache has not expired.
    /// Otherwise it fetches a new list and stores it with a new expiry time.
    /// </summary>
    private async Task<List<EventPartnerScrollViewItem.ScrollViewItemInfo>> GetRecommendList()
    {
        List<EventPartnerScrollViewItem.ScrollViewItemInfo> recommendList = new();
        EventPartnerData.PlayerPreferenceCache cache = _eventPartnerData.Cache;
        if (cache.RecommendListExpireTime != null && 
            cache.RecommendListExpireTime > ZZTimeHelper.UtcNow() &&
            cache.Recommend != null)
        {
            recommendList.AddRange(cache.Recommend.OrderByDescending(info => info.LastLoginTime));
            return recommendList;
        }
        
        // With bots enabled, only half the slots are asked of the server and bots fill the rest.
        // Example: RecommendCount 7 asks for 7/2 = 3 players; if the server returns 2, botCount is
        // 7 − 2 = 5.
        if (_eventPartnerData.DoRecommendBot)
        {
            // 需要将bot加入推荐列表
            recommendList.AddRange((await GetPlayerRecommendList(_eventPartnerData.RecommendCount / 2))
                .OrderByDescending(info => info.LastLoginTime));
            int botCount = _eventPartnerData.RecommendCount - recommendList.Count;
            recommendList.AddRange(GetBotRecommendList(botCount));
        }
        else
        {
            // 否则只显示真实玩家
            recommendList.AddRange((await GetPlayerRecommendList(_eventPartnerData.RecommendCount))
                .OrderByDescending(info => info.LastLoginTime));
        }

        // The expiry is the earlier of now plus the configured refresh seconds and the event end.
        // Example: a 3600 s refresh with the event ending in 30 minutes gives an expiry at the
        // event end.
        cache.RecommendListExpireTime = ZZTimeHelper.UtcNow() +
                                         TimeSpan.FromSeconds(GContext.container.Resolve<cfg.Tables>()
                                             .TbEventPartnerConfig.FriendRecommendListRefreshTime);
        cache.RecommendListExpireTime = cache.RecommendListExpireTime < _eventPartnerData.EndTime ?
            cache.RecommendListExpireTime : _eventPartnerData.EndTime;
        // The freshly built list becomes the cache that OnInvite and OnIgnore later edit in place.
        cache.Recommend = recommendList;
        
        return recommendList;
    }

    /// <summary>
    /// Asks the server for real players to recommend. Players already involved locally are
    /// excluded, and the result is cut to at most count entries. A failed request gives an empty
    /// list.
    /// </summary>
    private async Task<List<EventPartnerScrollViewItem.ScrollViewItemInfo>> GetPlayerRecommendList(int count)
    {
        // 从服务器获取真实玩家的推荐列表
        List<EventPartnerScrollViewItem.ScrollViewItemInfo> recommendList = new();
        EventPartnerData.EventBuildRecommendPlayerRequest request = new();
        // The minimum level comes from the first parameter of the event's first condition, parsed
        // with int.Parse, so a non-numeric value throws here.
        request.MinLevel = int.Parse(GContext.container.Resolve<cfg.Tables>().TbFishingEvent[_eventPartnerData.EventId].ConditionList[0].Param[0]);

        // 本地过滤掉不需要推荐的玩家
        HashSet<string> exclude = new();
        foreach (string partner in _eventPartnerData.RequestPartners)
        {
            exclude.Add(partner);
        }
        // Components with an empty PartnerId are skipped, so an empty string is never sent as an
        // exclusion.
        foreach (var component in _eventPartnerData.Components.Where(component => component.PartnerId != ""))
        {
            exclude.Add(component.PartnerId);
        }
        foreach (var friend in _friendService.FriendList)
        {
            exclude.Add(friend.playFabId);
        }
        if (_eventPartnerData.RefusePartners != null)
        {
            foreach (string partner in _eventPartnerData.RefusePartners)
            {
                exclude.Add(partner);
            }
        }
        if (_eventPartnerData.InvitePartners != null)
        {
            foreach (string partner in _eventPartnerData.InvitePartners)
            {
                exclude.Add(partner);
            }
        }

        request.Exclude = new List<string>(exclude);
        
        var res = await _customServerMgr.EventPartnerRequest<EventPartnerData.EventBuildRecommendPlayerResp>("recommend", request);
        if (res.State != EventPartnerData.EEventBuildState.Success)
        {
            Debug.Log($"<color=red>Recommend Request failed: {res.State}</color>");
            return recommendList;
        }
        // update UserService cache
        foreach (var playerInfo in res.Players)
        {
            // Stores each returned player's name and avatar in the user service before the rows
            // are built.
            GContext.container.Resolve<IUserService>().SetPlayInfo(playerInfo.PlayFabId, playerInfo.DisplayName, playerInfo.AvatarUrl);
        }
        // Take(count) is applied after mapping, so extra players returned by the server are cached
        // above but not shown.
        recommendList.AddRange(res!.Players.Select(info => new EventPartnerScrollViewItem.ScrollViewItemInfo()
        {
            Type = EventPartnerScrollViewItem.EScrollViewType.Recommendation,
            AvatarUrl = info.AvatarUrl,
            DisplayName = info.DisplayName,
            PlayfabId = info.PlayFabId,
            Level = info.Level,
            LastLoginTime = info.lastLoginTime.Value,
        }).Take(count));
        
        _eventPartnerData.SaveData();
        return recommendList;
    }

    /// <summary>
    /// Fills count bot rows by drawing random entries from the robot table. Bots whose ID already
    /// belongs to a matched component are skipped. A count of zero or less returns an empty set.
    /// </summary>
    private HashSet<EventPartnerScrollViewItem.ScrollViewItemInfo> GetBotRecommendList(int count)
    {
        cfg.TbRobot tbRobot = GContext.container.Resolve<cfg.Tables>().TbRobot;
        HashSet<EventPartnerScrollViewItem.ScrollViewItemInfo> recommendList = new();
        HashSet<String> matchedBots = _eventPartnerData.Components.Where(c => c.IsMatched).Select(c => c.PartnerId).ToHashSet<String>();
        while (recommendList.Count < count)
        {
            // Random.Range with int bounds excludes the upper bound, so any index from 0 to
            // DataList.Count − 1 can be drawn.
            cfg.Robot bot = tbRobot.DataList[UnityEngine.Random.Range(0, tbRobot.DataList.Count)];
            if (!matchedBots.Contains(EventPartnerBot.Idx2Id(bot.ID)))
            {
                recommendList.Add(new EventPartnerScrollViewItem.ScrollViewItemInfo()
                {
                    Type = EventPartnerScrollViewItem.EScrollViewType.Recommendation,
                    AvatarUrl = bot.Avatar,
                    DisplayName = bot.Name,
                    PlayfabId = EventPartnerBot.Idx2Id(bot.ID),
                    Level = UnityEngine.Random.Range(60, 120),
                });
            }
        }
        return recommendList;
    }

    /// <summary>
    /// Lists friends who can still be invited, newest login first. It leaves out the player
    /// themself, pending requests, refused IDs, already invited IDs and anyone filling a component
    /// slot.
    /// </summary>
    private List<EventPartnerScrollViewItem.ScrollViewItemInfo> GetFriendList()
    {
        List<LeadboardItemData> friendList = _friendService.FriendList;
        List<string> pendingSet = _eventPartnerData.InvitePartners;
        List<EventPartnerScrollViewItem.ScrollViewItemInfo> ret = new();
        foreach (var info in friendList.Where(friend => friend.playFabId != _userService.UserId &&  
                                                       !_eventPartnerData.RequestPartners.Contains(friend.playFabId) &&
                                                       !_eventPartnerData.RefusePartners.Contains(friend.playFabId) &&
                                                       !pendingSet.Contains(friend.playFabId) &&
                                                       _eventPartnerData.Components.All(c => c.PartnerId != friend.playFabId))
                     .Select(friend => new EventPartnerScrollViewItem.ScrollViewItemInfo()
                     {
                         Type = EventPartnerScrollViewItem.EScrollViewType.Friend,
                         AvatarUrl = friend.avatarUrl,
                         DisplayName = friend.displayName,
                         PlayfabId = friend.playFabId,
                         Level = friend.value / LeadboardData.LV_MODELING,
                         LastLoginTime = friend.LastLogin.Value,
                     })
                     .OrderByDescending(info => info.LastLoginTime))
        {
            ret.Add(info);
        }
        return ret;
    }

    /// <summary>
    /// Returns the cached sent invitations. Before that, it drops and saves back out of the cache
    /// any entry whose ID is no longer in InvitePartners. A null cache gives an empty list.
    /// </summary>
    private List<EventPartnerScrollViewItem.ScrollViewItemInfo> GetInvitationList()
    {
        List<EventPartnerScrollViewItem.ScrollViewItemInfo> ret = new();
        if (_eventPartnerData.Cache.ListInvitation == null)
        {
            return ret;
        }
        _eventPartnerData.Cache.ListInvitation = _eventPartnerData.Cache.ListInvitation
            .Where(info => _eventPartnerData.InvitePartners.Contains(info.PlayfabId)).ToList();
        foreach (var info in _eventPartnerData.Cache.ListInvitation)
        {
            ret.Add(info);
        }

        return ret;
    }
    
    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        return _scrollViewInfoList.Count;
    }

    /// <summary>
    /// Titles and entries use the two serialized heights, 72 and 150 by default.
    /// </summary>
    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        switch (_scrollViewInfoList[dataIndex].Type)
        {
            case EventPartnerScrollViewItem.EScrollViewType.Title:
                return jiandaTitleHeight;
            default:
                return jiandaItemHeight;
        }
    }

    /// <summary>
    /// Row heights, editable in the inspector and read by GetCellViewSize.
    /// </summary>
    [SerializeField]
    private float jiandaTitleHeight = 72f;
    [SerializeField]
    private float jiandaItemHeight = 150f;
    
    /// <summary>
    /// 滚动数据创建条目
    /// </summary>
    /// <param name="scroller"></param>
    /// <param name="dataIndex"></param>
    /// <param name="cellIndex"></param>
    /// <returns></returns>
    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        // Title rows use the title prefab and show only their text. The three entry types share
        // the item prefab, which fills itself through Init. Any other type throws.
        EventPartnerScrollViewItem.ScrollViewItemInfo info = _scrollViewInfoList[dataIndex];
        switch(info.Type)
        {
            case EventPartnerScrollViewItem.EScrollViewType.Title:
                EventPartnerScrollViewTitle titleCellView = scroller.GetCellView(scrollViewTitlePrefab) as EventPartnerScrollViewTitle;
                if (titleCellView == null)
                {
                    Debug.Log("<color=red>[EventPartner] Cell view as title is null.</color>");
                    return null;
                }
                titleCellView.textTitle.text = info.Title;
                return titleCellView;
            case EventPartnerScrollViewItem.EScrollViewType.Recommendation:
            case EventPartnerScrollViewItem.EScrollViewType.Friend:
            case EventPartnerScrollViewItem.EScrollViewType.MyInvitation:
                EventPartnerScrollViewItem itemCellView = scroller.GetCellView(scrollViewItemPrefab) as EventPartnerScrollViewItem;
                if (itemCellView == null)
                {
                    Debug.Log("<color=red>[EventPartner] Cell view as item is null.</color>");
                    return null;
                }
                itemCellView.Init(info);
                return itemCellView;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }
    
    /// <summary>
    /// Drops every row with this ID from the recommend and friend sections and redraws. It does not
    /// touch the saved cache, InvitePartners or the invitation section.
    /// </summary>
    private void RemoveItem(string id)
    {
        if (_recommendList != null)
        {
            for (int i = 0; i < _recommendList.Count; i++)
            {
                if (_recommendList[i].PlayfabId == id)
                {
                    _recommendList.RemoveAt(i);
                }
            }
        }

        if (_friendList != null)
        {
            for (int i = 0; i < _friendList.Count; i++)
            {
                if (_friendList[i].PlayfabId == id)
                {
                    _friendList.RemoveAt(i);
                }
            }
        }
        BuildScrollViewInfoList();
        ReloadScrollViewData();
    }

    /// <summary>
    /// Flattens the sections in a fixed order, adding a localized title row only before a non-empty
    /// section. Example: 2 recommendations, 0 friends and 1 invitation give 5 rows: title, entry,
    /// entry, title, entry.
    /// </summary>
    private void BuildScrollViewInfoList()
    {
        _scrollViewInfoList.Clear();
        if (_recommendList != null && _recommendList.Count > 0)
        {
            _scrollViewInfoList.Add(new EventPartnerScrollViewItem.ScrollViewItemInfo()
            {
                Type = EventPartnerScrollViewItem.EScrollViewType.Title,
                Title = LocalizationMgr.GetText(RecommendTitleKey)
            });
            foreach (var info in _recommendList)
            {
                _scrollViewInfoList.Add(info);
            }
        }
        if (_friendList != null && _friendList.Count > 0)
        {
            _scrollViewInfoList.Add(new EventPartnerScrollViewItem.ScrollViewItemInfo()
            {
                Type = EventPartnerScrollViewItem.EScrollViewType.Title,
                Title = LocalizationMgr.GetText(FriendTitleKey)
            });
            foreach (var info in _friendList)
            {
                _scrollViewInfoList.Add(info);
            }
        }
        if (_invitationList != null && _invitationList.Count > 0)
        {
            _scrollViewInfoList.Add(new EventPartnerScrollViewItem.ScrollViewItemInfo()
            {
                Type = EventPartnerScrollViewItem.EScrollViewType.Title,
                Title = LocalizationMgr.GetText(InvitationTitleKey)
            });
            foreach (var info in _invitationList)
            {
                _scrollViewInfoList.Add(info);
            }
        }
    }

    /// <summary>
    /// The scroller pulls counts, sizes and cells from this class again, so the row list must be
    /// rebuilt before this call.
    /// </summary>
    private void ReloadScrollViewData()
    {
        scrollView.ReloadData();
        if (_scrollViewInfoList.Count <= 1)
        {
            emptyGo.SetActive(true);
        }
    }

    /// <summary>
    /// Localization keys for the three section title rows, looked up in BuildScrollViewInfoList.
    /// </summary>
    private const string RecommendTitleKey = "UI_EventPartnerFishbowlPanel_30";
    private const string FriendTitleKey = "UI_EventPartnerFishbowlPanel_31";
    private const string InvitationTitleKey = "UI_EventPartnerFishbowlPanel_36";
}
