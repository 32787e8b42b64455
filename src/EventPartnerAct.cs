/*
 * Runs the Event Partner activity: on start it creates a fresh shared Context, loads the sprite
 * atlas and two audio clips into its dictionaries, and only then shows the main panel, so the
 * panel can read sprites and clips as soon as it opens. The static Ctx is the single shared state
 * that other classes reach through EventPartnerAct.Ctx. Every Addressables handle is recorded in
 * Ctx so StopAsync can release them all before destroying the panel UI. Context also tracks which
 * panel is visible and which component is being built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using game;
using UnityEngine;
using GameCore;
using asap.core;
using cfg;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.U2D;

public class EventPartnerAct : AGameAct
{
    #region Static

    /// <summary>
    /// Replaced with a new instance on every StartAsync, so data from a previous run of the
    /// activity is never reused.
    /// </summary>
    public static Context Ctx;
    
    /// <summary>
    /// Build panel values equal component indices, so ShowBuildPanel casts the index straight into
    /// this enum.
    /// </summary>
    public enum EPanelState
    {
        NotOpen = -2,
        MainPanel = -1,
        BuildPanel0 = 0,
        BuildPanel1 = 1,
        BuildPanel2 = 2,
        BuildPanel3 = 3,
    }

    #endregion

    public override async Task<bool> StartAsync()
    {
        Ctx = new Context();
        await LoadSprites();
        await LoadAudioClips();
        await Ctx.ShowMainPanel(); 
        return await base.StartAsync();
    }

    public override async Task StopAsync()
    {
        Ctx.ReleaseAddressableOperation();
        UIManager.Instance.DestroyUI(UITypes.EventPartnerPanel);
        await base.StopAsync();
    }

    /// <summary>
    /// Waits for the atlas, then fills SpriteDic with the spin backgrounds and every sprite each
    /// listed component needs.
    /// </summary>
    async Task LoadSprites()
    {
        Ctx.SpriteDic = new();

        var spriteAtlasHandle = Addressables.LoadAssetAsync<SpriteAtlas>(Ctx.Data.AtlasUrl);
        Ctx.AddAddressableOperation(spriteAtlasHandle);
        
        var atlas = await spriteAtlasHandle.Task;
        // Repeated spin background keys are skipped by the Where filter, so they do not throw.
        foreach (var key in Ctx.Tables.TbEventPartnerMain[Ctx.Data.RedirectId].SpinBg.Where(key => !Ctx.SpriteDic.ContainsKey(key)))
        {
            Ctx.SpriteDic.Add(key, atlas.GetSprite(key));
        }

        foreach (var idx in Ctx.Tables.TbEventPartnerMain[Ctx.Data.RedirectId].ComponentList)
        {
            foreach (var key in Ctx.Tables.TbEventPartnerComponent[idx].ResourceList)
            {
                // Here Dictionary.Add throws on a repeated key, so resource names must be unique
                // across components and must not match any spin background key already added.
                Ctx.SpriteDic.Add(key, atlas.GetSprite(key));
            }
        }
    }

    /// <summary>
    /// Clips load one after another and are keyed by their own URL, so MatchBgmUrl and BgmUrl must
    /// differ or the second Add throws.
    /// </summary>
    async Task LoadAudioClips()
    {
        Ctx.AudioDic = new();
        
        var matchAudioHandle = Addressables.LoadAssetAsync<AudioClip>(Ctx.Data.MatchBgmUrl);
        Ctx.AddAddressableOperation(matchAudioHandle);
        Ctx.AudioDic.Add(Ctx.Data.MatchBgmUrl, await matchAudioHandle.Task);
        
        var bgmHandle = Addressables.LoadAssetAsync<AudioClip>(Ctx.Data.BgmUrl);
        Ctx.AddAddressableOperation(bgmHandle);
        Ctx.AudioDic.Add(Ctx.Data.BgmUrl, await bgmHandle.Task);
    }

    #region Context

    /// <summary>
    /// Holds the tables, services and event data resolved from the container, the loaded assets and
    /// the panel, all shared by the act and its UI.
    /// </summary>
    public class Context
    {
        readonly IEventAggregator _eventAggregator = new EventAggregator();
        public IEventAggregator EventAggregator => _eventAggregator;
        public Tables Tables { get; } = GContext.container.Resolve<Tables>();
        readonly IUserService _userService = GContext.container.Resolve<IUserService>();
        readonly EventPartnerData _data = GContext.container.Resolve<EventPartnerData>();
        public EventPartnerData Data => _data;

        /// <summary>
        /// Reads whichever component ShowBuildPanel last selected.
        /// </summary>
        public EventPartnerData.Component Component => _data.Components[CurrentComponentIdx];
        public int CurrentComponentIdx;
        
        public EPanelState State { get; private set; } = EPanelState.NotOpen;
        EventPartnerPanel _panel;
        readonly List<AsyncOperationHandle> _ops = new();
        public Dictionary<string, Sprite> SpriteDic;
        public Dictionary<string, AudioClip> AudioDic;
        Task _taskZoom;
        //  === init ===

        public async Task ShowMainPanel(bool doShowMatchTip = false, string namePartner = "", string iconPartner = "", string nameComponent = "")
        {
            // The panel is created once and reused; later calls only reinitialise and replay its
            // animations.
            if (_panel == null) { _panel = (await UIManager.Instance.ShowUI(UITypes.EventPartnerPanel)).GetComponent<EventPartnerPanel>(); }

            _panel.Init();
            _panel.ShowMainPanel();
            _panel.ZoomOut();
            _panel.PlayUiAnimation();
            _panel.ShowMatchTip(namePartner, iconPartner, nameComponent, doShowMatchTip);
            State = EPanelState.MainPanel;
        }

        /// <summary>
        /// Requires ShowMainPanel to have run first, because _panel is assigned only there.
        /// </summary>
        public async Task ShowBuildPanel(int componentIdx)
        {
            CurrentComponentIdx = componentIdx;
            _panel.ShowBuildPanel(this);
            _panel.ZoomIn(componentIdx);
            _panel.PlayUiAnimation();
            // For example, index 2 gives BuildPanel2; an index outside 0–3 still casts but matches
            // no named value.
            State = (EPanelState)componentIdx;
        }

        /// <summary>
        /// Logs an error and returns null for an unknown key rather than throwing, so callers must
        /// cope with a null sprite.
        /// </summary>
        public Sprite GetSprite(string key)
        {
            if (SpriteDic.TryGetValue(key, out var sprite))
            {
                return sprite;
            }

            Debug.LogError("key \"" + key + "\" not found in sprite dictionary");
            return null;
        }

        public string GetUserAvatarUrl() => _userService.AvatarUrl;

        public void AddAddressableOperation(AsyncOperationHandle op) => _ops.Add(op);

        public void ReleaseAddressableOperation()
        {
            foreach (var op in _ops) { Addressables.Release(op); }
        }

        public void UpgradeComponent(int componentIdx, int targetGrade)
        {
            _panel.SetComponent(componentIdx, targetGrade, true, false);
        }

        public void PlayAddScoreFx(int idx)
        {
            if (_panel == null)
            {
                Debug.LogWarning("Event Partner Panel not instantiated.");
                return;
            }
            _panel.PlayAddScoreFx(idx);
        }
    }

    #endregion

    protected override void OnDestroy()
    {
        Debug.Log("EventPartnerAct Exit.");
    }

    /// <summary>
    /// Reports NotOpen until the first StartAsync has created Ctx.
    /// </summary>
    public static EPanelState GetPanelState()
    {
        if (Ctx == null)
        {
            return EPanelState.NotOpen;
        }
        return Ctx.State;
    }
}
