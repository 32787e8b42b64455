/*
 * Keeps the client-side state of a partner building event, where the player fills four component
 * slots with a friend or a bot and both sides add score toward the stage thresholds of a table
 * row. LoadData first reads a per-user cache from PlayerPrefs, then fetches the event detail from
 * the server. ResolveData merges the detail with that cache into a MetaData holding one
 * ComponentData per slot, and each ComponentData is wrapped by a Component that holds the scoring,
 * stage-progress and bot-scheduling logic. After a successful load, realtime partner and score
 * events update the same objects. Bot score actions and display scores live in the shared cache
 * and are written back by SaveData. The remaining nested types are the shapes of server requests,
 * responses and saved data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using asap;
using asap.core;
using cfg;
using Castle.Core.Internal;
using game;
using GameCore;
using LitJson;
using Microsoft.AspNetCore.SignalR.Client;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Events;

public class EventPartnerData
{
    /// <summary>
    /// These services are resolved from GContext once, when the instance is constructed, and are
    /// not looked up again later.
    /// </summary>
    private readonly Tables _tables = GContext.Resolve<Tables>();
    private readonly IUserService _userService = GContext.Resolve<IUserService>();
    private readonly IRTService _rtService = GContext.Resolve<IRTService>();
    private readonly FriendService _friendService = GContext.Resolve<FriendService>();
    private readonly ICustomServerMgr _customServerMgr = GContext.Resolve<ICustomServerMgr>();
    /// <summary>
    /// Holds the event id whose welcome gift was already granted. Until LoadPlayfabData replaces
    /// it, this default instance is compared in ResolveData.
    /// </summary>
    private EventPartnerPlayfabData _playfabData = new EventPartnerPlayfabData();
    private Dictionary<string, int> _buildEventBuffer = new Dictionary<string, int>();
    /// <summary>
    /// Stays null until LoadData receives a Success response. Apart from TicketCount and
    /// IsEventActivated, the getters dereference it directly.
    /// </summary>
    private MetaData _data;
    /// <summary>
    /// Holds the realtime subscriptions made by LoadData, so the next load can drop them before
    /// subscribing again.
    /// </summary>
    private readonly UniRx.CompositeDisposable _rtEvents = new UniRx.CompositeDisposable();
    
    /// <summary>
    /// One wrapper per entry of _data.Components, in the same index order. Each wrapper shares its
    /// ComponentData object, so writes through either are seen by both.
    /// </summary>
    public List<Component> Components;
    /// <summary>
    /// Per-user data restored from PlayerPrefs in LoadData and written back in SaveData. Components
    /// also reach it through EventPartnerAct.Ctx.Data for bot action queues.
    /// </summary>
    public PlayerPreferenceCache Cache;

    #region Core Urls Strings

    /// <summary>
    /// Endpoint names passed as the first argument to ICustomServerMgr.EventPartnerRequest.
    /// </summary>
    public const string RecommendUrl = "recommend";
    public const string DetailUrl = "detail";
    public const string InviteUrl = "invite";
    public const string IgnoreUrl = "refuse";
    public const string AcceptUrl = "accept";
    public const string AddTokenUrl = "add-token";
    public const string UpdateRewardProgressUrl = "update-progress";
    public const string UpdateScoreUrl = "score";
    public const string MatchRecentPlayerInfoUrl = "recent-player-info";
    public const string PlayerDisplayInfoUrl = "player-display-info";
    public const string AddBotUrl = "add-bot";
    public const string UpdateBotScoreUrl = "update-bot-score";
    public const string UpdateBotActionUrl = "update-bot-action";
    public const string BuildUrl = "build";
    public const string SetRewardCollectedUrl = "set-reward-collected";

    #endregion

    #region Getters

    public int EventId => _data.EventId;
    public int RedirectId => _data.RedirectId;

    public float LastWheelRotation => _data.WheelRotation;

    /// <summary>
    /// Unlike the other getters, this one tolerates an unloaded state and returns 0.
    /// </summary>
    public int TicketCount
    {
        get
        {
            if (_data == null)
            {
                Debug.Log($"[EventPartner] data is null!");
                return 0;
            }
            return _data.TicketCount;
        }
    }

    /// <summary>
    /// If TimeDefinition is not a LimitedTime, the null-conditional yields null and DateTime.Parse
    /// throws ArgumentNullException.
    /// </summary>
    public DateTime EndTime => DateTime.Parse((_tables.TbFishingEvent[_data.EventId].TimeDefinition as LimitedTime)?.EndTime);

    /// <summary>
    /// Negative once the event has ended, which IsEventActivated uses to reject it.
    /// </summary>
    public TimeSpan RemainingTime => EndTime - ZZTimeHelper.UtcNow();

    public bool IsEventActivated
    {
        get
        {
            // The checks short-circuit in order, so the table indexers and EndTime only run after
            // the row is known to exist. The row must also have Type 4 and SubType 3, and the
            // start time must already be past.
            return _data != null
                   && _tables.TbFishingEvent.DataMap.ContainsKey(_data.EventId)
                   && _tables.TbFishingEvent[_data.EventId].Type == 4
                   && _tables.TbFishingEvent[_data.EventId].SubType == 3
                   && _tables.TbEventPartnerMain.DataMap.ContainsKey(_data.RedirectId)
                   && RemainingTime.TotalSeconds > 0
                   && DateTime.Parse((_tables.TbFishingEvent[_data.EventId].TimeDefinition as LimitedTime)?.StartTime) < ZZTimeHelper.UtcNow();
        }
    }

    /// <summary>
    /// True when every slot has collected all its stage rewards. All returns true on an empty list.
    /// </summary>
    public bool IsBuildingCompleted => Components.All(component => component.IsFinished);

    public bool IsBuildingRewardCollected
    {
        get => _data.IsBuildingRewardCollected;
        set => _data.IsBuildingRewardCollected = value;
    }

    /// <summary>
    /// Reading this has a side effect: the first read after a load with IsFirstOpen set returns
    /// true and clears the flag in _data. After that, the checks run in priority order and the
    /// first decisive one wins.
    /// </summary>
    public bool DoNeedRedPoint
    {
        get
        {
            if (_data.IsFirstOpen)
            {
                _data.IsFirstOpen = false;
                return true;
            }
            // A slot's reward is pending when its stage index is above LastProgressReceived.
            // Example: StagePoint [100,200,300] and Score 250 give index 2; with
            // LastProgressReceived 1, this returns true.
            if (Components.Any(component => component.LastProgressReceived < component.GetProgressIdx(component.Score)))
            {
                return true;
            }
            // Once every slot is finished, only the building reward decides, and the ticket and
            // request checks are skipped.
            if (IsBuildingCompleted)
            {
                return !IsBuildingRewardCollected;
            }
            // The ticket threshold comes from FishingEventData.GetRedDot for this event. A matched
            // but unfinished slot is then needed for a true result.
            if (TicketCount >= GContext.Resolve<FishingEventData>().GetRedDot(_data.EventId))
            {
                if (Components.Any(c => c.IsMatched && !c.IsFinished))
                {
                    return true;
                }
            }
            // The last case is true when a slot is still free and at least one player has sent a
            // request.
            return !IsFullyMatched && !RequestPartners.IsNullOrEmpty();
        }
    }

    public string Icon => _tables.TbEventPartnerMain[_data.RedirectId].Icon;

    public string MainPanelUrl => _tables.TbEventPartnerMain[_data.RedirectId].UIPanel;

    public string InfoPanelUrl => _tables.TbEventPartnerMain[_data.RedirectId].InfoPanel;

    public string AddressableLabel => _tables.TbEventPartnerMain[_data.RedirectId].Addressable;

    public string AtlasUrl => _tables.TbEventPartnerMain[_data.RedirectId].Atlas;

    public string BgmUrl => _tables.TbEventPartnerMain[_data.RedirectId].Bgm;
    
    public string MatchBgmUrl => "audio_ui_partner_space_radar";

    /// <summary>
    /// The first element of FriendRecommendParam1 is the friend count at which the second
    /// recommendation count applies.
    /// </summary>
    public int ActiveFriendCountThreshold => _tables.TbEventPartnerConfig.FriendRecommendParam1[0];

    /// <summary>
    /// Example: with a threshold of 5, a player with 3 friends gets FriendRecommendParam2[0], and
    /// one with 5 or more gets FriendRecommendParam2[1].
    /// </summary>
    public int RecommendCount
        => _tables.TbEventPartnerConfig.FriendRecommendParam2[
            _friendService.FriendList.Count < ActiveFriendCountThreshold ? 0 : 1
        ];

    #endregion

    #region Getters 2

    /// <summary>
    /// These are assigned from the server detail in ResolveData and are never null after it.
    /// OnPartnerChange adds and removes ids as realtime events arrive.
    /// </summary>
    public List<string> InvitePartners { get; private set; }
    public List<string> RequestPartners { get; private set; }
    public List<string> RefusePartners { get; private set; }

    /// <summary>
    /// True only when every slot has a non-empty PartnerId.
    /// </summary>
    public bool IsFullyMatched => Components.All(c => c.IsMatched);

    #endregion

    #region About Invitation 

    public int InvitationCount
    {
        get => _data.InvitationCount;
    }

    /// <summary>
    /// Bots are suggested only while a slot is still free and the invitation count has reached the
    /// configured trigger.
    /// </summary>
    public bool DoRecommendBot => !IsFullyMatched && _data.InvitationCount >= _tables.TbEventPartnerConfig.RobotRecommendTriggerCount;
    
    #endregion
    
    #region Playfab Data

    /// <summary>
    /// Replaces the whole object with the deserialized JSON. Running it before LoadData lets the
    /// welcome check in ResolveData see the stored event id.
    /// </summary>
    public void LoadPlayfabData(string s)
    {
        _playfabData = JsonConvert.DeserializeObject<EventPartnerPlayfabData>(s);
    }

    public void SavePlayfabData()
    {
        var s = JsonConvert.SerializeObject(_playfabData);
        // Stored under the fixed user-data key "EventPartnerData".
        PlayFabMgr.Instance.UpdateUserDataValue("EventPartnerData", s, true);
    }

    #endregion
    
    #region Internal Data

    /// <summary>
    /// A per-user key built in LoadData. SaveData writes under it, so it relies on LoadData having
    /// run first.
    /// </summary>
    string _playerPreferenceKey;

    #endregion
    
    /// <summary>
    /// The cache is loaded before the server request so that ResolveData can read display scores
    /// from it. On any state other than Success, the method returns early and leaves _data, the
    /// subscriptions and the panel types as they were.
    /// </summary>
    public async Task LoadData(FishingEvent e)
    {
        _playerPreferenceKey = "EventPartnerRecommendCache" + _userService.UserId;
        var s = PlayerPrefs.GetString(_playerPreferenceKey, "");
        // An empty string, which is the default when the key is missing, means nothing was saved
        // for this user yet.
        if (s == "")
        {
            // if player preference not found, use default values
            Cache = NewDefaultCache();
        }
        else
        {
            Debug.Log($"<color=#ffc700>[EventPartner]Cache: {s}</color>");
            // If the stored cache cannot be deserialized, the exception is logged, and Cache
            // falls back to default values.
            try
            {
                Cache = JsonConvert.DeserializeObject<PlayerPreferenceCache>(s);
            }
            catch (Exception exception)
            {
                Debug.Log($"<color=#ffc700>[EventPartner]Cache Deserialize Error: {exception.Message}</color>");
                Cache = NewDefaultCache();
            }
            Debug.Log("Cache Done");
        }

        Debug.Log("<color=#2d7cee>[EventPartner]Try get response in load data:</color>");
        // The detail request sends no body.
        var r = await GContext.Resolve<ICustomServerMgr>().EventPartnerRequest<EventBuildDetailResp>(DetailUrl, null);
        Debug.Log($"<color=#2d7cee>[EventPartner]Response: {r}</color>");
        Debug.Log($"<color=#2d7cee>[EventPartner]ResponseState: {r.State}</color>");
        Debug.Log($"<color=#2d7cee>[EventPartner]ResponseMessage: {r.Message}</color>");
        switch (r.State)
        {
            case EEventBuildState.Failed:
                Debug.Log($"<color=red>[EventPartner] Load data error from server: {r.Message} </color>");
                return;
            case EEventBuildState.NoActiveEvent:
                Debug.Log($"<color=red>[EventPartner] Event partner not active in server: {r.Message} </color>");
                return;
            case EEventBuildState.Success:
                // ResolveData mutates both objects passed here: it adds missing DisplayScore
                // entries to Cache and may set a new EventId in _playfabData.
                ResolveData(e, r, Cache, _playfabData);
                break;
            default:
                Debug.Log($"<color=red>[EventPartner] Unexpected status: {r.State}./nMessage: {r.Message} </color>");
                return;
        }
        
        // Subscribe Realtime events: each load replaces the last load's subscriptions, so that an event is handled once
        _rtEvents.Clear();
        _rtEvents.Add(_rtService.OnEvent<EventBuildPartnerEvt>(OnPartnerChange));
        _rtEvents.Add(_rtService.OnEvent<EventBuildScoreEvt>(OnPartnerBuild));

        // Register UI type
        UITypes.EventPartnerPanel.SetType(MainPanelUrl);
        UITypes.EventPartnerInfoPopupPanel.SetType(InfoPanelUrl);
        
        Debug.Log($"<color=#2d7cee>[EventPartner]Load Data Event Thrown</color>");
        // Listeners are told here after the subscriptions and panel types are in place.
        // ResolveData has already published the same event once during this load.
        GContext.Publish(new EventPartnerDataLoaded());
    }

    /// <summary>
    /// The cache used when the device holds none or holds one that cannot be read: no
    /// recommendations and empty scores, invitations and queued actions.
    /// </summary>
    private static PlayerPreferenceCache NewDefaultCache()
    {
        return new PlayerPreferenceCache
        {
            Recommend = null,
            DisplayScore = new Dictionary<int, (int, int)>(),
            ListInvitedBy = new List<EventPartnerScrollViewItem.ScrollViewItemInfo>(),
            ActionQ = new Dictionary<int, Queue<EventBuildBotAddScoreAction>>(),
        };
    }

    /// <summary>
    /// Builds a fresh MetaData and a fresh Components list each time, with exactly four slots.
    /// Server values fill ids, tokens and scores. Display scores come from the cache and are
    /// clamped to the actual ones.
    /// </summary>
    private void ResolveData(FishingEvent e, EventBuildDetailResp r, PlayerPreferenceCache p, EventPartnerPlayfabData d)
    {
        _data = new MetaData();
        _data.EventId = e.ID;
        _data.RedirectId = e.RedirectID;

        // A new default cache carries IsFirstTimeOpen true, so a fresh device shows the red point
        // on first read.
        _data.IsFirstOpen = p.IsFirstTimeOpen;
        _data.IsBuildingRewardCollected = r.Info.IsBuildingRewardCollected;
        _data.TicketCount = r.Info.TokenCount;
        _data.InvitationCount = r.Info.InvitationCount;
            
        // The loop below indexes ComponentList[0..3], so the table row is expected to list at
        // least four components.
        _data.Components = new ComponentData[4];
        Components = new List<Component>();
        // A null Scores map is replaced by an empty one so the later TryGetValue calls can run.
        r.Scores ??= new Dictionary<int, Dictionary<string, int>>();

        InvitePartners = r.Info.InvitePartners;
        RequestPartners = r.Info.RequestPartners;
        RefusePartners = r.Info.RefusePartners;
            
        // Handle first time open
        if (e.ID != d.EventId)
        {
            _data.TicketCount = GContext.Resolve<FishingEventData>().GetInitWelcomeGift(e.ID);
            var req = new EventBuildTokenRequest
            {
                TokenAdd = _data.TicketCount,
            };
            // The request is started without awaiting it, so the local ticket count is set
            // whatever the response turns out to be.
            GContext.Resolve<ICustomServerMgr>().EventPartnerRequest<EventBuildTokenResp>(AddTokenUrl, req);
            d.EventId = e.ID;
            Debug.Log($"<color=#2d7cee>[EventPartner]New Player. Reward give.</color>");
            SavePlayfabData();
        }
        
        // If something goes wrong, it should be initialized to empty list rather null.
        if (InvitePartners == null)
        {
            InvitePartners = new List<string>();
        }
        if (RequestPartners == null)
        {
            RequestPartners = new List<string>();
        }
        if (RefusePartners == null)
        {
            RefusePartners = new List<string>();
        }

        for (var i = 0; i < 4; i++)
        {
            _data.Components[i] = new ComponentData
                { ComponentIndex = i, ComponentId = _tables.TbEventPartnerMain[RedirectId].ComponentList[i], };
            var component = _data.Components[i];

            // Resolve partner ids
            if (r.Info.Partners == null || !r.Info.Partners.TryGetValue(i, out var partnerId))
            {
                // if partner not found, set it to empty playfab id
                component.PartnerId = "";
            }
            else
            {
                // Ids ending in 'R' are treated as bots, and their details are read from
                // r.Info.Bots at the same slot index.
                if (partnerId.EndsWith('R'))
                {
                    // If the partner is a bot, get the display name and avatar
                    component.PartnerId = partnerId;
                    EventPartnerBot.GetBotDisplayInfo(partnerId, out component.AvatarUrl, out component.DisplayName);
                    component.BotTargetScore = r.Info.Bots[i].TargetScore;
                    component.BotTargetProgress = r.Info.Bots[i].TargetProgress;
                    component.WakeStartTime = r.Info.Bots[i].WakeStartTime;
                    component.WakingSeconds = r.Info.Bots[i].WakingSeconds;
                }
                else
                {
                    // if partner is a real player, get the info from the platform
                    component.PartnerId = partnerId;
                    // For a real player, the avatar and name come from IUserService.GetPlayInfo.
                    var partner = _userService.GetPlayInfo(component.PartnerId);
                    component.AvatarUrl = partner.avatarUrl;
                    component.DisplayName = partner.name;
                }

                // Resolve scores
                if (partnerId.EndsWith('R'))
                {
                    component.ScoreSelfActual = r.Info.Bots[i].ScorePlayer;
                    component.ScorePartnerActual = r.Info.Bots[i].ScoreBot;
                }
                else
                {
                    if (r.Scores.TryGetValue(i, out var slotScore))
                    {
                        if (!slotScore.TryGetValue(_userService.UserId, out component.ScoreSelfActual))
                        {
                            Debug.Log($"<color=#2d7cee>[EventPartner]Fail to get self score. Id:{component}.</color>");
                            component.ScoreSelfActual = 0;
                        }
                        if (!slotScore.TryGetValue(component.PartnerId, out component.ScorePartnerActual))
                        {
                            Debug.Log($"<color=#2d7cee>[EventPartner]Fail to get partner score. Id:{component}.</color>");
                            component.ScorePartnerActual = 0;
                        }
                    }
                    else
                    {
                        component.ScoreSelfActual = 0;
                        component.ScorePartnerActual = 0;
                    }
                }
                
                // Resolve display score
                if (p.DisplayScore.TryGetValue(i, out var score))
                {
                    component.ScoreSelfDisplay = score.self <= component.ScoreSelfActual
                        ? score.self
                        : component.ScoreSelfActual;
                    component.ScorePartnerDisplay = score.partner <= component.ScorePartnerActual
                        ? score.partner
                        : component.ScorePartnerActual;
                }
                else
                {
                    // Without a cached entry, the display starts equal to the actual score and is
                    // recorded in the cache.
                    component.ScoreSelfDisplay = component.ScoreSelfActual;
                    component.ScorePartnerDisplay = component.ScorePartnerActual;
                    p.DisplayScore.Add(i, (component.ScoreSelfDisplay, component.ScorePartnerDisplay));
                }
                
                // Resolve progress
                if (r.Info.LastProgressReceived.IsNullOrEmpty() || !r.Info.LastProgressReceived.TryGetValue(i, out var progress))
                {
                    component.LastProgressReceived = 0;
                }
                else
                {
                    component.LastProgressReceived = progress;
                }
            }
        }

        foreach (var componentData in _data.Components)
        {
            // Each Component constructor reads RedirectId from the EventPartnerData resolved
            // through GContext, not from this method's arguments.
            Components.Add(new Component(componentData));
        }
        
        Debug.Log($"<color=#2d7cee>[EventPartner]Resolve Data Event Thrown</color>");
        GContext.Publish(new EventPartnerDataLoaded());
    }

    public void UpdateData(FishingEvent e)
    {
    }

    public void ActivateRobotRecommend()
    {
        // Only the local count changes. It makes DoRecommendBot pass while a slot is free, as long
        // as the configured trigger is not higher than this value.
        _data.InvitationCount = 200;
    }
    
    public void ResetData()
    {
        var slotCount = 0;
        // The slot count comes from the table row, or 0 when the redirect row is missing.
        slotCount = GetComponentCount();

        _data.Components = new ComponentData[slotCount];
        for (int i = 0; i < slotCount; i++)
        {
            _data.Components[i] = new ComponentData
                { ComponentIndex = i, ComponentId = _tables.TbEventPartnerMain[RedirectId].ComponentList[i] };
            Components.Add(new Component(_data.Components[i]));
        }
        _data.TicketCount = 524287;
        SaveData();
    }

    /// <summary>
    /// Copies the display scores of the first four Components into the cache before serializing, so
    /// Components must hold at least four entries.
    /// </summary>
    public void SaveData()
    {
        for (int i = 0; i < 4; i++)
        {
            Cache.DisplayScore[i] = (Components[i].ScoreSelfDisplay, Components[i].ScorePartnerDisplay);
        }
        var s = JsonConvert.SerializeObject(Cache);
        PlayerPrefs.SetString(_playerPreferenceKey, s);
    }
    
    /// <summary>
    /// Returns the index of the first slot with this partner id, or a negative value when none
    /// matches, which OnPartnerBuild rejects. An empty id matches the first unmatched slot.
    /// </summary>
    private int GetComponentIndexByPartnerId(string partnerId)
    {
        foreach (var component in Components.Where(c => c.PartnerId == partnerId))
        {
            return component.ComponentIndex;
        }
        return -10086;
    }
    
    public int GetComponentCount()
    {
        if (!_tables.TbEventPartnerMain.DataMap.ContainsKey(_data.RedirectId))
        {
            return 0;
        }
        return _tables.TbEventPartnerMain[_data.RedirectId].ComponentList.Count;
    }

    /// <summary>
    /// Only matched slots count, so an empty id never matches.
    /// </summary>
    public bool ContainsPartnerId(string id)
    {
        return Components.Any(c =>
            c.IsMatched
            && c.PartnerId == id);
    }

    /// <summary>
    /// Changes only the local count: no server request and no save.
    /// </summary>
    public void AddPartnerTicketForce(int n)
    {
        _data.TicketCount += n;
    }

    /// <summary>
    /// The server is asked first, and the local count and FishingEventData transition data change
    /// only on Success. Before a load, it returns BadRequest without sending any request.
    /// </summary>
    public async Task<EEventBuildTokenState> AddPartnerTicket(int n)
    {
        if (_data == null)
        {
            return EEventBuildTokenState.BadRequest;
        }
        var req = new EventBuildTokenRequest
        {
            TokenAdd = n,
        };
        var r = await _customServerMgr.EventPartnerRequest<EventBuildTokenResp>(AddTokenUrl, req);
        if (r.State != EEventBuildTokenState.Success)
        {
            return r.State;
        }
        _data.TicketCount += n;
        GContext.Resolve<FishingEventData>().SaveTransitionData(_data.EventId, _data.TicketCount);
        return r.State;
    }

    public void RecordWheelRotation(float rotation)
    {
        _data.WheelRotation = rotation;
    }
    
    public void AddInvitationCount()
    {
        _data.InvitationCount++;
    }

    #region Event handler

    /// <summary>
    /// Handling is deferred to the next frame. Only a higher score than the stored one is applied,
    /// and EventPartnerRobotAddScore is published only in that case.
    /// </summary>
    private async void OnPartnerBuild(EventBuildScoreEvt e)
    {
        await Awaiters.NextFrame;
        var idx = GetComponentIndexByPartnerId(e.partnerId);
        Debug.Log($"<color=#c191ff>[EventPartner]Partner Build score {e.score} at slot {idx}</color>");
        // The valid range is 0 to 3 because ResolveData always builds four slots.
        if (idx < 0 || idx >= 4)
        {
            Debug.Log($"<color=#c191ff>Error: Component index of partner{e.partnerId} is {idx}</color>");
            return;
        }
        if (Components[idx].UpdatePartnerScore(e.score))
        {
            GContext.Publish(new EventPartnerRobotAddScore());
        }
    }
    
    /// <summary>
    /// The handling is chosen by evtType: 0 records an incoming request, 1 assigns the partner to
    /// slotId, and -1 records a refusal. Any other value is ignored.
    /// </summary>
    private async void OnPartnerChange(EventBuildPartnerEvt e)
    {
        await Awaiters.NextFrame;
        switch (e.evtType)
        {
            case 0:
                RequestPartners.Add(e.partnerId);
                GContext.Publish(new EventPartnerOnInvited());
                break;
            case 1:
                // Writing to the ComponentData is enough, because the Component at the same index
                // wraps this same object. The avatar and name are not stored here; they are only
                // sent in the published event.
                _data.Components[e.slotId].ComponentIndex = e.slotId;
                _data.Components[e.slotId].ComponentId = _tables.TbEventPartnerMain[RedirectId].ComponentList[e.slotId];
                _data.Components[e.slotId].PartnerId = e.partnerId;
                
                InvitePartners.Remove(e.partnerId);
                
                var info = GContext.Resolve<IUserService>().GetPlayInfo(e.partnerId);
                GContext.Publish(new EventPartnerMatchSuccess()
                {
                    NamePartner = info.name,
                    IconPartner = info.avatarUrl,
                    NameComponent = Components[e.slotId].GetComponentName(),
                    SlotId = e.slotId,
                    PartnerId = e.partnerId
                });
                break;
            case -1:
                RefusePartners.Add(e.partnerId);
                InvitePartners.Remove(e.partnerId);
                break;
        }
        
    }

    #endregion

    #region Bot

    /// <summary>
    /// A view over one ComponentData that is shared with _data.Components. The stage thresholds and
    /// rewards come from the TbEventPartnerMain row of the redirect id captured at construction.
    /// </summary>
    public class Component
    {
        private readonly Tables _tables = GContext.Resolve<Tables>();
        private readonly ComponentData _data;
        private readonly int _redirectId;

        /// <summary>
        /// An empty PartnerId marks a free slot.
        /// </summary>
        public bool IsMatched => _data.PartnerId != "";

        public int Score => _data.ScoreSelfActual + _data.ScorePartnerActual;
        
        public int ScoreSelf => _data.ScoreSelfActual;

        public int ScorePartner => _data.ScorePartnerActual;

        public bool IsPartnerRobot => _data.PartnerId.EndsWith('R');

        public int BotIndex => EventPartnerBot.Id2Idx(_data.PartnerId);

        public int BotGrade { get => _data.BotGrade; set => _data.BotGrade = value; }

        /// <summary>
        /// Lazily creates this slot's queue inside the shared cache and returns that same instance,
        /// so a Dequeue on the result changes the cached queue.
        /// </summary>
        public Queue<EventBuildBotAddScoreAction> BotActionQueue
        {
            get
            {
                if (EventPartnerAct.Ctx.Data.Cache.ActionQ == null)
                {
                    EventPartnerAct.Ctx.Data.Cache.ActionQ = new Dictionary<int, Queue<EventBuildBotAddScoreAction>>();
                }
                
                if (EventPartnerAct.Ctx.Data.Cache.ActionQ.TryGetValue(ComponentIndex, out var rtn))
                {
                    return rtn;
                }
                
                rtn = new Queue<EventBuildBotAddScoreAction>();
                EventPartnerAct.Ctx.Data.Cache.ActionQ.Add(ComponentIndex, rtn);
                return rtn;
            }
        }
        
        public string PartnerId { get => _data.PartnerId; set => _data.PartnerId = value; }

        public int ComponentIndex => _data.ComponentIndex;
        public int ComponentId => _data.ComponentId;

        /// <summary>
        /// These are the display counterparts of Score, ScoreSelf and ScorePartner. They can trail
        /// the actual values until SyncDisplayScore.
        /// </summary>
        public int ScoreDisplay => _data.ScoreSelfDisplay + _data.ScorePartnerDisplay;
        public int ScorePartnerDisplay => _data.ScorePartnerDisplay;
        public int ScoreSelfDisplay => _data.ScoreSelfDisplay;

        public int DisplayStageProgress => GetProgressIdx(ScoreDisplay);
        public int RedirectID => _redirectId;

        public int LastProgressReceived { get => _data.LastProgressReceived; set => _data.LastProgressReceived = value; }

        /// <summary>
        /// Finished means the rewards of all stages have been received, not merely that the score
        /// reached the last threshold.
        /// </summary>
        public bool IsFinished
            => _data.LastProgressReceived >= _tables.TbEventPartnerMain[_redirectId].StagePoint.Count;

        /// <summary>
        /// Built means the combined actual score has reached the last stage threshold.
        /// </summary>
        public bool IsBuilt
            => Score >= MaxScore;

        public Component(ComponentData data)
        {
            _data = data;
            _redirectId = GContext.Resolve<EventPartnerData>().RedirectId;
        }

        /// <summary>
        /// The last StagePoint entry, which assumes the thresholds are stored in ascending order.
        /// </summary>
        public int MaxScore
        {
            get
            {
                var list = _tables.TbEventPartnerMain[RedirectID].StagePoint;
                return list[list.Count - 1];
            }
        }

        /// <summary>
        /// Returns an empty string when the component id has no row in the component table.
        /// </summary>
        public string GetComponentName()
        {
            var table = _tables.TbEventPartnerComponent;
            if (!table.DataMap.ContainsKey(_data.ComponentId))
            {
                return "";
            }
            return LocalizationMgr.GetText(table[_data.ComponentId].Text_l10n_key);
        }

        public string PartnerAvatarUrl => _data.AvatarUrl;
        public string PartnerDisplayName => _data.DisplayName;

        public DateTime BotWakeTime { get => _data.WakeStartTime; set => _data.WakeStartTime = value; }
        public int BotWakingSeconds { get => _data.WakingSeconds; set => _data.WakingSeconds = value; }
        
        private static readonly IUserService UserService = GContext.Resolve<IUserService>();

        /// <summary>
        /// The avatar and name are fetched from IUserService for the given id.
        /// </summary>
        public void SetComponent(string playfabId)
        {
            _data.PartnerId = playfabId;
            var info = UserService.GetPlayInfo(playfabId);
            _data.AvatarUrl = info.avatarUrl;
            _data.DisplayName = info.name;
        }

        /// <summary>
        /// Copies the id, avatar and name from a list item without any lookup.
        /// </summary>
        public void SetComponent(EventPartnerScrollViewItem.ScrollViewItemInfo info)
        {
            _data.PartnerId = info.PlayfabId;
            _data.AvatarUrl = info.AvatarUrl;
            _data.DisplayName = info.DisplayName;
        }

        /// <summary>
        /// Counts how many ascending thresholds the score has reached. Example with StagePoint
        /// [100,250,500]: 0 gives 0, 100 gives 1, 499 gives 2, and 500 or more gives 3, which
        /// equals the count.
        /// </summary>
        public int GetProgressIdx(int score)
        {
            var list = _tables.TbEventPartnerMain[_redirectId].StagePoint;
            var i = 0;
            while (i < list.Count && score >= list[i])
            {
                i++;
            }

            return i;
        }

        /// <summary>
        /// Builds a new queue of timed bot score actions for this slot and stores it in the cache.
        /// The target is a random percentage of the current stage threshold, and the gap from the
        /// bot's current score is split over several random moments after the next wake window. It
        /// stops without change if the grade has no robot row or the new target is below the old
        /// one.
        /// </summary>
        public void ScheduleBotScoreAction()
        {
            var actionQ = new Queue<EventBuildBotAddScoreAction>();
            var stage = GetProgressIdx(Score);
            if (_data.BotGrade >= _tables.TbEventPartnerRobot.DataList.Count)
            {
                Debug.Log($"<color=#c191ff>[EventPartner]Grade {_data.BotGrade} out of range {_tables.TbEventPartnerRobot.DataList.Count}</color>");
                return;
            }
            var botPlan = _tables.TbEventPartnerRobot.DataList[_data.BotGrade];
            
            // Example: a roll of 90 against a stage threshold of 500 gives (int)(0.9 * 500) = 450.
            var targetScore = (int) (UnityEngine.Random.Range(botPlan.PointsRange[0], botPlan.PointsRange[1]) 
                                     / 100f * _tables.TbEventPartnerMain[RedirectID].StagePoint[stage]);
            // IF the final score is less than original score
            if (targetScore < _data.BotTargetScore)
            {
                Debug.Log($"<color=#c191ff>[EventPartner]New bot target {targetScore} is smaller than old target {_data.BotTargetScore}</color>");
                return;            
            }

            // The start is the wake time plus a random offset from the daily window, pushed
            // forward a day at a time until it is in the future. Example: wake at 08:00 with a
            // 3600 s offset starts at 09:00, or at 09:00 the next day if that has passed.
            var start = _data.WakeStartTime + TimeSpan.FromSeconds(UnityEngine.Random.Range(
                _tables.TbEventPartnerConfig.RobotDailyActiveTimeWindow[0],
                _tables.TbEventPartnerConfig.RobotDailyActiveTimeWindow[1]));
            while (start < ZZTimeHelper.UtcNow())
            {
                start += TimeSpan.FromDays(1);
            }
            var duration = UnityEngine.Random.Range(_tables.TbEventPartnerConfig.RobotSingleAddPointsTimeWindow[0],
                _tables.TbEventPartnerConfig.RobotSingleAddPointsTimeWindow[1]);
            var actions = UnityEngine.Random.Range(_tables.TbEventPartnerConfig.RobotSingleAddPointsOperations[0],
                _tables.TbEventPartnerConfig.RobotSingleAddPointsOperations[1]);
            var timeSchedule = new HashSet<int>();
            // Draws until the set holds `actions` distinct second offsets. With the int overload
            // of Random.Range, each value lies in [1, duration).
            while (timeSchedule.Count < actions)
            {
                timeSchedule.Add(UnityEngine.Random.Range(1, duration));
            }
            // Sorting the offsets makes the queued actions run in time order.
            var list = timeSchedule.OrderBy(t => t).ToList();
            
            _data.BotTargetScore = targetScore;
            var originalBotScore = _data.ScorePartnerActual;
            // The gap is measured from the partner's actual score, not the display score.
            var diff = targetScore - originalBotScore;
            // A false result is only logged; the loop below still reads scoreSchedule.
            if (!FtMathUtils.RandomSplit(diff, actions, out var scoreSchedule))
            {
                Debug.Log($"<color=#c191ff>[EventPartner]Split {diff} into {actions} @ {ComponentIndex}.</color>");
            }
            Debug.Log($"<color=#c191ff>[EventPartner]WakeTime:{_data.WakeStartTime}, StartTime: {start}, Duration: {duration}s, Add {diff} points in {actions} times.</color>");
            Debug.Log($"<color=#c191ff>[EventPartner]Activation Delay: {start - _data.WakeStartTime}, BotAddScoreStrengthGrade: {_data.BotGrade}</color>");
            // Finds the smallest SpinPoint by a linear scan.
            var spinPointRef = _tables.TbEventPartnerMain[_redirectId].SpinPoint[0];
            for (int i = 1; i < _tables.TbEventPartnerMain[_redirectId].SpinPoint.Count; i++)
            {
                if (spinPointRef > _tables.TbEventPartnerMain[_redirectId].SpinPoint[i])
                {
                    spinPointRef = _tables.TbEventPartnerMain[_redirectId].SpinPoint[i];
                }
            }
            for (int i = 0; i < actions; i++)
            {
                // Each share is passed through FtMathUtils.ScaleByBase with the smallest spin
                // point, and that output is the score queued.
                FtMathUtils.ScaleByBase(scoreSchedule[i], spinPointRef, out var actualScore);
                actionQ.Enqueue(new EventBuildBotAddScoreAction { Score = actualScore, Time = start + TimeSpan.FromSeconds(list[i]) });
            }

            // Replaces any earlier queue for this slot and saves it to PlayerPrefs through
            // SaveData.
            EventPartnerAct.Ctx.Data.Cache.ActionQ[ComponentIndex] = actionQ;
            EventPartnerAct.Ctx.Data.SaveData();
            foreach (var a in actionQ)
            {
                Debug.Log($"<color=#c191ff>    [EventPartner]Add {a.Score} @ {a.Time} in slot {ComponentIndex}.</color>");
            }
        }

        /// <summary>
        /// Returns the reward of the stage the score is working toward. Past the last threshold,
        /// the index is clamped to the final reward. Example with three stages: score 600 over max
        /// gives index 3, clamped to 2.
        /// </summary>
        public int GetNextRewardId(int score)
        {
            var table = _tables.TbEventPartnerMain;
            var progressIdx = GetProgressIdx(score);
            if (progressIdx == table[_redirectId].StagePoint.Count)
            {
                progressIdx--;
            }

            return table[_redirectId].StageReward[progressIdx];
        }

        /// <summary>
        /// Overall progress from 0 to 1: each passed stage adds 1, and the current stage adds its
        /// fraction, then the sum is divided by the stage count. Example with StagePoint
        /// [100,200,400] and score 300: (1 + 1 + 100/200) / 3 ≈ 0.833.
        /// </summary>
        public float GetProgress(int score)
        {
            var pointList = _tables.TbEventPartnerMain[_redirectId].StagePoint;
            var i = 0;
            var count = pointList.Count;
            float rtn = 0;
            while (i < count)
            {
                if (score < pointList[i])
                {
                    if (i == 0)
                    {
                        rtn += (float)score / pointList[0];
                        break;
                    }
                    rtn += (float)(score - pointList[i - 1]) / (pointList[i] - pointList[i - 1]);
                    break;
                }

                rtn += 1;
                i++;
            }
            
            return rtn / count;
        }

        /// <summary>
        /// Returns progress within the current stage only. Example with [100,200,400]: score 150
        /// gives 0.5.
        /// </summary>
        public float GetPartialProgress(int score)
        {
            var pointList = _tables.TbEventPartnerMain[_redirectId].StagePoint;
            var i = 0;
            while (i < pointList.Count)
            {
                if (score < pointList[i])
                {
                    if (i == 0)
                    {
                        return (float)score / pointList[0];
                    }
                    return (float)(score - pointList[i-1]) / (pointList[i]-pointList[i-1]);
                }

                // At the maximum score the bar always reads full.
                if (score == MaxScore)
                {
                    return 1;
                }

                // Exactly on a threshold, the bar reads full until that stage's reward is
                // received, then reads 0 as the start of the next stage.
                if (score == pointList[i])
                {
                    return _data.LastProgressReceived >= i + 1
                        ? 0
                        : 1;
                }
                i++;
            }
            // This is reached only for scores above the last threshold.
            UnityEngine.Debug.LogWarning($"Score {score} did not found a match.");
            return 1;
        }

        /// <summary>
        /// Applies at most one due action per call. A null action Time compares false with the
        /// lifted &lt; operator, so such an action counts as due at once. The score change is saved
        /// locally but not sent to the server; SyncRobotScore does that.
        /// </summary>
        public void AddRobotScore()
        {
            if (!BotActionQueue.TryPeek(out var nextAction) 
                || ZZTimeHelper.UtcNow() < nextAction.Time)
            {
                return;
            }

            Debug.Log($"<color=#ff4408>Score added by bot in slot{ComponentIndex} at {ZZTimeHelper.UtcNow()}</color>");

            _data.ScorePartnerActual += nextAction.Score;
            BotActionQueue.Dequeue();

            EventPartnerAct.Ctx.Data.SaveData();
            EventPartnerAct.Ctx.EventAggregator.Publish(new EventPartnerRobotAddScore());
        }

        /// <summary>
        /// Sends the bot's current actual score. A failed response is only logged, and nothing is
        /// retried.
        /// </summary>
        public async void SyncRobotScore()
        {
            var req = new EventBuildBotScoreUpdateRequest
            {
                BotId = PartnerId,
                SlotId = ComponentIndex,
                NewScore = ScorePartner,
                IsBotUpdated = true,
            };
            var r = await GContext.Resolve<ICustomServerMgr>().EventPartnerRequest<EventBuildOperationResp>(UpdateBotScoreUrl, req);
            if (r.State != EEventBuildState.Success)
            {
                Debug.Log($"<color=#ff4408>[EventPartner]Fail to update bot score {r.State}: {r.ErrorMessage}</color>");
            }
        }

        /// <summary>
        /// Partner scores only move up: an equal or lower value is ignored and returns false.
        /// </summary>
        public bool UpdatePartnerScore(int newScore)
        {
            if (_data.ScorePartnerActual >= newScore)
            {
                return false;
            }
            _data.ScorePartnerActual = newScore;
            return true;
        }
        
        #endregion

        /// <summary>
        /// Returns the width of the stage the score is in. After the last stage it returns 1; that
        /// check compares against StageReward.Count. Example with [100,250,500]: score 120 gives
        /// 250 − 100 = 150.
        /// </summary>
        public int GetComponentScoreGap(int score)
        {
            var stage = GetProgressIdx(score);
            
            if (stage == _tables.TbEventPartnerMain[_redirectId].StageReward.Count)
            {
                return 1;
            }

            var upperPoint = _tables.TbEventPartnerMain[_redirectId].StagePoint[stage];
            var lowerPoint = stage == 0 ? 0 : _tables.TbEventPartnerMain[_redirectId].StagePoint[stage-1];

            return upperPoint - lowerPoint;
        }

        public void HandleAddingScore(int oldStageProgress)
        {
            if (Score > _tables.TbEventPartnerMain[_redirectId].StagePoint[oldStageProgress])
            {
                Debug.LogWarning(
                    $"TODO: Handle score increase in a global way.");
            }
        }

        /// <summary>
        /// Brings both display scores up to the actual ones and records them in the cache. It is
        /// not written to PlayerPrefs until SaveData.
        /// </summary>
        public void SyncDisplayScore()
        {
            _data.ScorePartnerDisplay = _data.ScorePartnerActual;
            _data.ScoreSelfDisplay = _data.ScoreSelfActual;
            EventPartnerAct.Ctx.Data.Cache.DisplayScore[ComponentIndex] = (_data.ScoreSelfActual, _data.ScorePartnerActual);
        }

        /// <summary>
        /// Local only, with the total clamped to MaxScore. Example: MaxScore 500, self 100, partner
        /// 350, adding 100 gives total 550, so self drops back to 150.
        /// </summary>
        public void AddSelfScore(int n)
        {
            _data.ScoreSelfActual += n;
            if (Score > MaxScore)
            {
                _data.ScoreSelfActual -= Score - MaxScore;
            }
        }

        /// <summary>
        /// Applies the same clamp before sending the new self score. The local value is set once
        /// the request completes, whatever state the response carries.
        /// </summary>
        public async Task AddSelfScoreAsync(int n)
        {
            var newScore = n + _data.ScoreSelfActual;
            if (newScore + _data.ScorePartnerActual > MaxScore)
            {
                newScore -= newScore + _data.ScorePartnerActual - MaxScore;
            }
            var req = new EventBuildChangeScoreRequest
            {
                PartnerId = PartnerId,
                Score = newScore,
                SlotId = ComponentIndex
            };
            await GContext.Resolve<ICustomServerMgr>().EventPartnerRequest<EventBuildOperationResp>(UpdateScoreUrl, req);
            _data.ScoreSelfActual = newScore;
        }

        /// <summary>
        /// Picks an index with probability proportional to its weight using cumulative sums.
        /// Example: weights [1,3,6] give [1,4,10]; a roll of 0 picks 0, 1 to 3 picks 1, and 4 to 9
        /// picks 2. An empty list makes the cumWeight[-1] access throw.
        /// </summary>
        public static int GetRandomIdxFromWeightList(IEnumerable<int> weightList)
        {
            List<int> cumWeight = new List<int>();
            int totalWeight = 0;
            foreach (var weight in weightList)
            {
                totalWeight += weight;
                cumWeight.Add(totalWeight);
            }
            totalWeight = UnityEngine.Random.Range(0, cumWeight[cumWeight.Count - 1]);
            for (int i = 0; i < cumWeight.Count; i++)
            {
                if (totalWeight < cumWeight[i])
                {
                    return i;
                }
            }
            return cumWeight.Count - 1;
        }
    }

    /// <summary>
    /// Plain mutable slot state. Actual scores follow the server, while display scores are what the
    /// UI last showed and are kept in the cache.
    /// </summary>
    public class ComponentData
    {
        public int ScoreSelfActual;
        public int ScorePartnerActual;
        public int ComponentId;
        public int ScorePartnerDisplay;
        public int ScoreSelfDisplay;
        public int ComponentIndex;
        public int LastProgressReceived;
        public string PartnerId;
        public string AvatarUrl;
        public string DisplayName;

        public int BotGrade;
        public int BotIndex;
        public int BotTargetScore;
        public int BotTargetProgress;
        public int WakingSeconds;
        public DateTime WakeStartTime;
    }

    /// <summary>
    /// The event-wide state rebuilt by ResolveData on each successful load.
    /// </summary>
    public class MetaData
    {
        public ComponentData[] Components;
        public int EventId;
        public int RedirectId;
        public int TicketCount;
        public int InvitationCount;
        public float WheelRotation = 0;
        public bool IsBuildingRewardCollected = false;
        public bool IsFirstOpen;
    }

    /// <summary>
    /// Serialized as JSON into PlayerPrefs under the per-user key. DisplayScore and ActionQ are
    /// keyed by slot index.
    /// </summary>
    public class PlayerPreferenceCache
    {
        // soft save matching list
        public DateTime? RecommendListExpireTime { get; set; }
        public List<EventPartnerScrollViewItem.ScrollViewItemInfo> Recommend { get; set; }
        public Dictionary<int, (int self, int partner)> DisplayScore { get; set; }
        public List<EventPartnerScrollViewItem.ScrollViewItemInfo> ListInvitedBy { get; set; }
        public Dictionary<int, Queue<EventBuildBotAddScoreAction>> ActionQ { get; set; }
        public List<EventPartnerScrollViewItem.ScrollViewItemInfo> ListInvitation { get; set; }
        // soft save
        public float WheelRotation = 0;
        
        public bool IsFirstTimeOpen = true;
    }

    #region Readonly objects

    /// <summary>
    /// The detail payload from the server. Its dictionaries are keyed by slot index.
    /// </summary>
    public class EventBuildInfo
    {
        public Dictionary<int, int> LastProgressReceived { get; set; }
        public int TokenCount;
        public Dictionary<int, EventBuildBotInfo> Bots { get; set; }
        public Dictionary<int, string> Partners { get; set; }
        public int InvitationCount;
        public List<string> InvitePartners { get; set; }
        public List<string> RequestPartners { get; set; }
        public List<string> RefusePartners { get; set; }
        public bool IsBuildingRewardCollected;
    }

    public class EventBuildBotInfo
    {
        public string Id { get; set; }
        public int Level { get; set; }
        public int ScorePlayer { get; set; }
        public int ScoreBot { get; set; }
        public EventBuildBotAddScoreAction[] ActionQueue { get; set; }
        public int Grade { get; set; }
        public int TargetScore { get; set; }
        public int TargetProgress { get; set; }
        public DateTime WakeStartTime { get; set; }
        public int WakingSeconds { get; set; }
    }

    /// <summary>
    /// A null Time is treated as already due by AddRobotScore.
    /// </summary>
    public class EventBuildBotAddScoreAction
    {
        public DateTime? Time { get; set; }
        public int Score { get; set; }
    }

    #endregion


    #region Interface

    /// <summary>
    /// The member order fixes the underlying byte values, so reordering changes how numeric values
    /// from the server are read.
    /// </summary>
    public enum EEventBuildState : byte
    {
        Success,
        Failed,
        InviteNotFound,
        AlreadyExist,
        NoActiveEvent,
        Full,
    }

    /// <summary>
    /// Scores maps a slot index to player id to score, and ResolveData reads both the user's and
    /// the partner's entries from it.
    /// </summary>
    public class EventBuildDetailResp
    {
        public EEventBuildState State { get; set; }
        public string Message { get; set; }
        public EventBuildInfo Info { get; set; }
        public Dictionary<int, Dictionary<string, int>> Scores { get; set; }
    }

    public class EventBuildOperationResp
    {
        public EEventBuildState State { get; set; }
        public int? SlotId { get; set; }
        public string ErrorMessage { get; set; }
    }

    public class EventBuildRecommendPlayerRequest
    {
        // Exclude players in list
        public List<string> Exclude { get; set; }

        public int? MaxLevel { get; set; }
        public int? MinLevel { get; set; }
        public int Count = 10;
    }

    public class EventBuildRecommendPlayerResp
    {
        public EEventBuildState State { get; set; }
        public string ErrorMessage { get; set; }

        public List<PlayerInfo> Players  { get; set; }
    }

    public class EventBuildChangeScoreRequest
    {
        public string PartnerId { get; set; }
        public int SlotId { get; set; }
        public int Score { get; set; }
    }

    public class EventBuildPartnerRequest
    {
        public string PartnerId { get; set; }
    }

    /// <summary>
    /// OnPartnerChange acts on evtType 0, 1 and -1. slotId is used only for type 1.
    /// </summary>
    public class EventBuildPartnerEvt
    {
        public int evtType { get; set; }
        public string partnerId { get; set; }
        public int slotId { get; set; }
    }

    /// <summary>
    /// The score carries the partner's new total, which is applied only when it is higher than the
    /// stored one.
    /// </summary>
    public class EventBuildScoreEvt
    {
        public string partnerId { get; set; }
        public int score { get; set; }
    }

    public class EventBuildTokenRequest
    {
        public int? TokenAdd { get; set; }
    }
    
    public enum EEventBuildTokenState : byte
    {
        Success,
        InsufficientToken,
        SaveInfoFailure,
        BadRequest,
    }

    public class EventBuildTokenResp
    {
        public EEventBuildTokenState State { get; set; }
        public string Message { get; set; }
        public int? TokenCount { get; set; }
    }

    public class EventBuildRewardStatusResp
    {
        public EEventBuildState State { get; set; }
        public string Message { get; set; }
        public bool IsRewardCollected { get; set; }
    }

    public enum EEventBuildUpdateProgressState : byte
    {
        Success,
        RedisSaveError,
        ProgressRewind,
        SlotIdOutofRange,
        EventBuildInfoNotFound
    }

    public class EventBuildUpdateProgressRequest
    {
        public int SlotId { get; set; }
        public int NewProgress { get; set; }
    }

    public class EventBuildUpdateProgressResp
    {
        public EEventBuildUpdateProgressState State { get; set; }
        public string Message { get; set; }
    }

    public class PlayerInfo
    {
        public string PlayFabId { get; set; }
        public string AvatarUrl { get; set; }
        public string DisplayName { get; set; }
        public int Level { get; set; }
        public DateTime? lastLoginTime { get; set; }
        public DateTime? createTime { get; set; }
    }

    #endregion

    #region Query playInfo in database


    public class EventBuildRecentPlayerInfoRequest
    {
        public string[] playerPrefabs { get; set; }
    }

    public class EventBuildRecentPlayerInfoResponse
    {
        public EEventBuildState State { get; set; }
        public string Message { get; set; }
        public List<PlayerInfo> playerInfos { get; set; }
        public string[] leftOvers { get; set; }
    }

    public class EventBuildPlayerDisplayInfoRequest
    {
        public string[] PlayfabIds { get; set; }
    }

    public class EventBuildPlayerDisplayInfoResp
    {
        public EEventBuildState State { get; set; }
        public string Message { get; set; }
        public List<PlayerInfo> PlayerInfos { get; set; }

    }


    #endregion

    #region Bot

    public class EventBuildBotAcceptRequest
    {
        public string RobotId { get; set; }
        public int Level { get; set; }
        public int ScoreGrade { get; set; }
        public DateTime WakeStartTime { get; set; }
        public int WakingSeconds { get; set; }
    }

    public class EventBuildBotScoreUpdateRequest
    {
        public string BotId { get; set; }
        public int SlotId { get; set; }
        public int NewScore { get; set; }
        public bool IsBotUpdated { get; set; }
    }

    public class EventBuildBotActionQueueUpdateRequest
    {
        public string BotId { get; set; }
        public int SlotId { get; set; }
        public EventBuildBotAddScoreAction[] Queue { get; set; }
    }

    #endregion

    #region Microservice

    public enum EEventBuildBuildState : int
    {
        Success,
        InsufficientToken,
        ScoreError,
        PlayerInfoNotFound,
        Failed
    }

    public class EventBuildBuildRequest
    {
        public int Cost { get; set; }
        public string PartnerId { get; set; }
        public int NewScore { get; set; }
        public int SlotId { get; set; }
        public int? LastProgressReceived { get; set; }
    }
    
    public class EventBuildBuildResponse
    {
        public EEventBuildBuildState State { get; set; }
        public string Message { get; set; }
    }



    #endregion

    /// <summary>
    /// Saved to PlayFab user data, it records the event whose welcome gift was granted, so
    /// ResolveData grants it once per event id.
    /// </summary>
    public class EventPartnerPlayfabData
    {
        public int EventId { get; set; }
    }
    
}
