/*
 * Drives the aquarium screen: Awake subscribes to global events and caches child widgets by path,
 * and Start wires the buttons and fills the title, level and each slot from the aquarium manager's
 * slot data. Selecting a slot shows egg tips or fish tips depending on whether its hatch time is
 * still ahead. Only one slot and tip pair is open at a time, tracked together by curAquariumSlot
 * and aquariumTips. OnUpdate receives a time and advances the progress bars unless a speedup has
 * paused them. OnFishStateChange re-derives slot states, toggles the sell and speedup buttons, and
 * publishes which slots changed. Event reports play one after another for four seconds each while
 * the panel stays enabled.
 */
using System;
using System.Collections.Generic;
using asap.core;
using cfg;
using DG.Tweening;
using GameCore;
using PlayFab.ClientModels;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using LocalizationMgr = GameCore.LocalizationMgr;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;
using UIManager = GameCore.UIManager;

public class AquariumPanel : BasePanel
{
    private Button btn_close;
    private Button btn_event;
    private Button btn_progress;
    private Button btn_fishcard;
    private TMP_Text text_level;
    private Button btn_questionmark;
    private Button btn_sell;
    private Button btn_speedup;
    private Head head;

    private TMP_Text text_name;
    private TMP_Text text_title;
    private Button btn_close_tips;
    private GameObject redpoint;

    private AquariumManager AM;

    private Tables tables;
    private AquariumSlot[] aquariumSlots;
    private IUIService uIService;

    /// <summary>
    /// Open tip view, pointing at either aquariumEggTips or aquariumFishTips, or null when nothing
    /// is selected; OnClickSlot sets it with curAquariumSlot and CloseTips clears both together.
    /// </summary>
    private IAquariumTips aquariumTips;

    private AquariumEggTips aquariumEggTips;
    private AquariumFishTips aquariumFishTips;

    private AquariumSlot curAquariumSlot;

    private FishingAquariumAct fishingAquariumAct;

    private UIDrag moveCameraPanel;
    /// <summary>
    /// Gate for OnUpdate: StartSpeedUp clears it, and Start and OnAdsSucceed set it again; while it
    /// is false, no bars advance.
    /// </summary>
    private bool updateBar = true;
    /// <summary>
    /// True only between pointer down and pointer up on moveCameraPanel; CanDragMove exposes it
    /// read-only.
    /// </summary>
    private bool canDragMove;
    public bool CanDragMove => canDragMove;
    private cfg.MapData mapData;

    private EventReport eventReport;
    private IReportService reportService;

    private void Awake()
    {
        // Refreshes the red point and level text when the fishing map panel reports that it was
        // hidden.
        GContext.OnEvent<GetUIAsyncEvent>().Subscribe(s => GetUIAsyncEvent(s)).AddTo(disposables);
        // On a map change, closes the fishcard popup, stores the new map id, starts leaving this
        // act, and completes the optional awaiting source with false.
        GContext.OnEvent<ChangeMapDataAsyncEvent>().Subscribe(e =>
        {
            GameCore.UIManager.Instance.DestroyUI(UITypes.FishcardBenefitPopupPanel);
            GContext.container.Resolve<PlayerData>().SetCurrentMapId(e.mapID);
            OnClickClose();
            e.source?.SetResult(false);
        }).AddTo(disposables);
        // Moves this panel to its parent's first child slot, so later siblings draw over it.
        transform.SetAsFirstSibling();
        reportService = GContext.container.Resolve<IReportService>();
        eventReport = transform.Find("root/Event_report").GetComponent<EventReport>();
        tables = GContext.container.Resolve<Tables>();
        uIService = GContext.container.Resolve<IUIService>();
        AM = GContext.container.Resolve<AquariumManager>();
        text_name = transform.Find("root/title/bg/text_name").GetComponent<TMP_Text>();
        head = transform.Find("root/title/btn_head").GetComponent<Head>();
        btn_event = transform.Find("root/btn_event").GetComponent<Button>();
        btn_progress = transform.Find("root/btn_progress").GetComponent<Button>();
        btn_fishcard = transform.Find("root/btn_fishcard").GetComponent<Button>();
        btn_close = transform.Find("btn_close").GetComponent<Button>();
        btn_questionmark = transform.Find("root/title/btn_questionmark").GetComponent<Button>();
        text_level = transform.Find("root/btn_fishcard/text_level").GetComponent<TMP_Text>();
        // Slots come back in hierarchy order, and Start pairs slot i with slotDatas[i] by that
        // same index.
        aquariumSlots = transform.Find("root/partner").GetComponentsInChildren<AquariumSlot>();
        text_title = transform.Find("root/title/text_title").GetComponent<TMP_Text>();
        moveCameraPanel = transform.Find("moveCameraPanel").GetComponent<UIDrag>();
        redpoint = transform.Find("root/btn_fishcard/redpoint").gameObject;
        btn_sell = transform.Find("btn_2/btn_sell").GetComponent<Button>();
        btn_speedup = transform.Find("btn_2/btn_speedup").GetComponent<Button>();
        aquariumEggTips = transform.Find("egg_tips").GetComponent<AquariumEggTips>();
        aquariumFishTips = transform.Find("fish_tips").GetComponent<AquariumFishTips>();
        btn_close_tips = transform.Find("btn_close_tips").GetComponent<Button>();
        // Needs moveCameraPanel, which is assigned above; called any earlier, the callback
        // assignment would throw.
        SetMoveCameraPanel();
    }

    private void SetMoveCameraPanel()
    {
        moveCameraPanel.OnPointerDownCall = () => { canDragMove = true; };
        moveCameraPanel.OnPointerUpCall = () => { canDragMove = false; };
    }

    private void GetUIAsyncEvent(GetUIAsyncEvent data)
    {
        // The level text is the localized prefix with the map's fish level appended, for example
        // prefix plus 5.
        if (data.uIType == UITypes.FishingMapPanel && !data.show)
        {
            SetRed();
            var str = LocalizationMgr.GetText("UI_FishingMapPanel_101006");
            var level = GContext.container.Resolve<PlayerFishData>().GetFishLevelByMap(AM.MapId);
            text_level.text = str + level;
        }
    }

    protected override void Start()
    {
        GContext.container.Resolve<FishingData>().MapId = AM.MapId;
        updateBar = true;
        base.Start();
        GContext.container.Resolve<GuideDataCenter>().InspectTriggerGuide("AquariumPanel", "", "");

        // Three speedup entry points (egg tips, fish tips and the panel button) share one handler.
        aquariumEggTips.btn_speedup.onClick.AddListener(OnClickSpeedup);
        aquariumFishTips.btn_speedup.onClick.AddListener(OnClickSpeedup);
        btn_speedup.onClick.AddListener(OnClickSpeedup);
        aquariumFishTips.btn_sell.onClick.AddListener(ShowFishSellingPopupPanel);
        btn_close_tips.onClick.AddListener(CloseTips);
        btn_event.onClick.AddListener(() => { UIManager.Instance.ShowUI(UITypes.EventReportPopupPanel); });
        btn_fishcard.onClick.AddListener(async () =>
            await UIManager.Instance.ShowUI(UITypes.FishcardBenefitPopupPanel));
        btn_sell.onClick.AddListener(ShowFishSellingPopupPanel);
        btn_progress.onClick.AddListener(OnClickProgress);
        btn_close.onClick.AddListener(OnClickClose);
        btn_questionmark.onClick.AddListener(async () =>
            await UIManager.Instance.ShowUI(UITypes.AquariumInfoPopupPanel));
        text_name.text = GContext.container.Resolve<game.IUserService>().DisplayName;
        head.SetData(GContext.container.Resolve<game.IUserService>().AvatarUrl);

        // mapData is kept because SetRed reads its FishList.
        mapData = tables.TbMapData.GetOrDefault(AM.MapId);
        text_title.text = LocalizationMgr.GetText(mapData.Name_l10n_key);
        var str = LocalizationMgr.GetText("UI_FishingMapPanel_101006");
        var level = GContext.container.Resolve<PlayerFishData>().GetFishLevelByMap(AM.MapId);
        text_level.text = str + level;

        // One timestamp is used for every slot, so all eggs are judged against the same moment.
        var dateTime = ZZTimeHelper.UtcNow();
        var has = false;
        var hasShow = false;
        for (var i = 0; i < aquariumSlots.Length; i++)
        {
            // Only the first AM.Slot slots are filled; the rest are hidden.
            if (i < AM.Slot)
            {
                var Slot = AM.data.slotDatas[i];
                // The egg icon is set only while start + (hatchTime - accelerationHatch) hours is
                // still ahead: start 10:00, hatchTime 6 and accelerationHatch 2 give 14:00, so at
                // 12:00 the icon is set and at 15:00 it is not.
                if (Slot.startTime.AddHours(Slot.hatchTime - Slot.accelerationHatch) > dateTime)
                {
                    var egg = tables.TbAquariumEgg.GetOrDefault(Slot.eggId);
                    uIService.SetImageSprite(aquariumSlots[i].icon_egg, egg.Icon);
                }

                // Fish icon and quality tag are set for every active slot whatever its hatch
                // state; quality 3 gives the sprite icon_fish_rate_tag_3.
                var item = tables.TbItem.GetOrDefault(Slot.fishItemID);
                uIService.SetImageSprite(aquariumSlots[i].icon_fish, item.Icon);
                uIService.SetImageSprite(aquariumSlots[i].icon_rate, "icon_fish_rate_tag_" + item.Quality);
                // Slot clicks and state changes are routed back through these two callbacks, and
                // slotState is read right after this call.
                aquariumSlots[i].InitSlot(i, Slot, OnClickSlot, OnFishStateChange);
                // Sell shows if any slot is in state 2 or 3, and speedup shows if any is below 3,
                // so a slot in state 3 counts for sell but not for speedup.
                if (aquariumSlots[i].slotState == 2 || aquariumSlots[i].slotState == 3)
                {
                    has = true;
                }

                if(aquariumSlots[i].slotState < 3)
                {
                    hasShow = true;
                }
            }
            else
            {
                aquariumSlots[i].gameObject.SetActive(false);
            }
        }
        btn_sell.gameObject.SetActive(has);
        btn_speedup.gameObject.SetActive(hasShow);

        AM.CheckInHome();

        // Starts the report chain; each finished report calls NextReport again.
        NextReport();
        SetRed();
    }

    /// <summary>
    /// Needs mapData, which Start assigns.
    /// </summary>
    private void SetRed()
    {
        var has = GContext.container.Resolve<PlayerFishData>().GetMapRed(mapData.FishList);
        redpoint.SetActive(has);
    }

    /// <summary>
    /// Advances only the first AM.Slot slots, matching those Start activated. The open tip advances
    /// only while the selected slot is below state 3, and its result is ignored here.
    /// </summary>
    public void OnUpdate(DateTime dateTime)
    {
        if (!updateBar)
            return;
        for (var i = 0; i < AM.Slot; i++)
        {
            aquariumSlots[i].UpdateBar(dateTime);
        }

        if (aquariumTips != null && curAquariumSlot != null && curAquariumSlot.slotState < 3)
        {
            aquariumTips.UpdateBar(dateTime);
        }
    }

    /// <summary>
    /// Must run before closing tips, selecting a slot or selling, since those paths use
    /// fishingAquariumAct with no null check.
    /// </summary>
    public void Init(FishingAquariumAct fishingAquariumAct)
    {
        this.fishingAquariumAct = fishingAquariumAct;
    }

    /// <summary>
    /// Passes OnSellFish to the selling popup as its callback, then hides the fish tips.
    /// </summary>
    private async void ShowFishSellingPopupPanel()
    {
        var go = await UIManager.Instance.ShowUI(UITypes.FishSellingPopupPanel);
        go.GetComponent<FishSellingPopupPanel>().Init(OnSellFish);
        aquariumFishTips.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the report popup for the act, then re-derives slot states and button visibility.
    /// </summary>
    private async void OnSellFish()
    {
        var go = await UIManager.Instance.ShowUI(UITypes.AquariumReportPopupPanel);
        go.GetComponent<AquariumReportPopupPanel>().InitData(fishingAquariumAct);
        OnFishStateChange();
    }

    private void OnFishStateChange()
    {
        var has = false;
        var hasShow = false;
        var addFish = new List<int>();
        var removeFish = new List<int>();
        for (var i = 0; i < AM.Slot; i++)
        {
            // Slots already at state 4 or above are skipped, so they never enter addFish or
            // removeFish again.
            if (aquariumSlots[i].slotState < 4)
            {
                var lastSlotState = aquariumSlots[i].slotState;
                aquariumSlots[i].SetState();
                if (aquariumSlots[i].slotState != lastSlotState)
                {
                    // A move from 1 to 2 or 3 counts as added and any move onto 4 counts as
                    // removed; other moves, such as 2 to 3, are in neither list.
                    if (lastSlotState == 1 && (aquariumSlots[i].slotState == 2|| aquariumSlots[i].slotState == 3))
                    {
                        addFish.Add(i);
                    }
                    else if (aquariumSlots[i].slotState == 4)
                    {
                        removeFish.Add(i);
                    }
                }

                if (aquariumSlots[i].slotState == 2 || aquariumSlots[i].slotState == 3)
                {
                    has = true;
                }

                if(aquariumSlots[i].slotState < 3)
                {
                    hasShow = true;
                }
            }
        }

        btn_sell.gameObject.SetActive(has);
        btn_speedup.gameObject.SetActive(hasShow);

        // Runs only if something was added or removed. Unlike OnUpdate, this tip refresh does not
        // check the selected slot's state, and a false result closes the tips.
        if (removeFish.Count > 0 || addFish.Count > 0)
        {
            if (aquariumTips != null)
            {
                if (curAquariumSlot != null)
                {
                    if (!aquariumTips.UpdateBar(ZZTimeHelper.UtcNow()))
                    {
                        CloseTips();
                    }
                }
            }

            // The event goes out on the act's static aggregator and carries slot indices, not fish
            // ids.
            FishingAquariumAct.eventAggregator.Publish(new ChangeFishEvent()
            {
                addFish = addFish,
                removeFish = removeFish
            });
        }
    }

    /// <summary>
    /// Clears the selection only when a slot and a tip are both open, but stops the camera follow
    /// in every case, so fishingAquariumAct must already be set.
    /// </summary>
    private void CloseTips()
    {
        if (curAquariumSlot != null)
        {
            if (aquariumTips != null)
            {
                curAquariumSlot.selected.SetActive(false);
                aquariumTips.SetActive(false);
                btn_close_tips.gameObject.SetActive(false);
                curAquariumSlot = null;
                aquariumTips = null;
            }
        }


        fishingAquariumAct.StopFollowFishCamera();
    }

    public void OnClickFish(int index)
    {
        // Indexes at or past aquariumSlots.Length are ignored.
        if (index < aquariumSlots.Length)
        {
            OnClickSlot(aquariumSlots[index]);
        }
    }

    private void OnClickSlot(AquariumSlot aquariumSlot)
    {
        if (curAquariumSlot != null)
        {
            if (aquariumTips != null)
            {
                // Clicking the selected slot again toggles its tips off.
                if (curAquariumSlot == aquariumSlot)
                {
                    CloseTips();
                    return;
                }

                // The previous selection is hidden directly rather than through CloseTips, so the
                // camera follow is not stopped before the new one starts.
                curAquariumSlot.selected.SetActive(false);
                aquariumTips.SetActive(false);
            }
        }

        curAquariumSlot = aquariumSlot;
        curAquariumSlot.selected.SetActive(true);

        var slotData = aquariumSlot.slotData;
        var dateTime = ZZTimeHelper.UtcNow();
        var isEgg = false;
        // Tips are chosen by hatch time rather than by slotState: egg tips while FishHatchTime is
        // ahead, fish tips otherwise.
        if (slotData.FishHatchTime() > dateTime)
        {
            isEgg = true;
            aquariumTips = aquariumEggTips;
        }
        else
        {
            aquariumTips = aquariumFishTips;
        }

        // The camera follows only slots below state 4.
        if (curAquariumSlot.slotState < 4)
        {
            fishingAquariumAct.FollowFishCamera(slotData, isEgg);
        }

        aquariumTips.SetActive(true);
        aquariumTips.SetData(curAquariumSlot);

        btn_close_tips.gameObject.SetActive(true);
    }

    /// <summary>
    /// Refreshes the open tip first; if its UpdateBar returns false, the tips close and no popup
    /// opens.
    /// </summary>
    private async void OnClickSpeedup()
    {
        var dateTime = ZZTimeHelper.UtcNow();
        if (aquariumTips != null && curAquariumSlot != null && curAquariumSlot.slotState < 3)
        {
            if (!aquariumTips.UpdateBar(dateTime))
            {
                CloseTips();
                return;
            }
        }

        var popupPanel = await UIManager.Instance.ShowUI(UITypes.SpeedupPopupPanel);
        if (popupPanel != null)
        {
            // Ads left are AdMaxTime - adCount, so a maximum of 5 and a count of 2 show 3 of 5.
            // With none left, the popup gets null callbacks but the same text.
            var has = AM.data.adCount < tables.TbAquariumConfig.AdMaxTime;
            var scriptPanel = popupPanel.GetComponent<SpeedupPopupPanel>();
            var content = LocalizationMgr.GetFormatTextValue("UI_AquariumPanel_44",
                tables.TbAquariumConfig.AdMaxTime - AM.data.adCount, tables.TbAquariumConfig.AdMaxTime);
            if (has)
            {
                scriptPanel.SetData(OnAdsSucceed, StartSpeedUp, content);
            }
            else
            {
                scriptPanel.SetData(null, null, content);
            }
        }
    }

    /// <summary>
    /// Pauses OnUpdate bar updates before calling AM.Speedup, and OnAdsSucceed turns them back on.
    /// </summary>
    private void StartSpeedUp(bool isGuide)
    {
        updateBar = false;
        AM.Speedup(isGuide);
    }

    /// <summary>
    /// Re-enables bar updates, refreshes the open tip, and then re-derives slot states.
    /// </summary>
    private void OnAdsSucceed()
    {
        updateBar = true;

        if (aquariumTips != null && curAquariumSlot != null && curAquariumSlot.slotState < 3)
        {
            if (!aquariumTips.UpdateBar(ZZTimeHelper.UtcNow()))
            {
                CloseTips();
            }
        }

        OnFishStateChange();
    }

    /// <summary>
    /// Waits for the grade panel to open, then hides the home panel and switches to tab index 1.
    /// </summary>
    private async void OnClickProgress()
    {
        await UIManager.Instance.ShowUI(UITypes.PlayerGradePanel);
        GContext.Publish(new HideHomePanelEvent());
        GContext.Publish(new ChangeTabEvent() {index = 1});
    }

    private void OnClickClose()
    {
        // Sets the act's static CloudType before publishing the unload to FishingAct through
        // AquariumCloudPanel.
        FishingAquariumAct.CloudType = 4;
        GContext.Publish(new game.UnloadActToNextAct("FishingAct", UITypes.AquariumCloudPanel, 0.75f));
    }

    /// <summary>
    /// Only OnDisable changes this flag, and PlayEventReport checks it after its delay so a
    /// disabled panel stops the chain and stops touching its widgets.
    /// </summary>
    private bool isEnable = true;
    private void OnDisable()
    {
        isEnable = false;
    }
    
    /// <summary>
    /// Shows one report for four seconds, then hides it and asks for the next, looping until
    /// GetAquariumReportData returns null. As async void, its exceptions do not reach NextReport.
    /// </summary>
    private async void PlayEventReport(ReportData reportEvent)
    {
        eventReport.gameObject.SetActive(true);
        eventReport.SetData(reportEvent.playFabId,reportEvent.content,reportEvent.type);
        await Awaiters.Seconds(4f);
        if (!isEnable)
        {
            return;
        }
        eventReport.gameObject.SetActive(false);
        NextReport();
    }

    private void NextReport()
    {
        // Takes one report from the report service; a null result ends the chain.
        var reportEvent = reportService.GetAquariumReportData();
        if (reportEvent != null)
        {
            PlayEventReport(reportEvent);
        }
    }
}
