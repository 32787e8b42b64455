/*
 * Shows the aquarium entry on the home screen: a grey icon when the aquarium is closed, and a red
 * dot when the saved state says something needs attention. Awake reads the open flag and, only
 * when it is open, calls Synchrodata. Synchrodata parses the locally saved JSON, resets the daily
 * counters on a new day, pads the per-slot lists and keeps the slots that are still growing.
 * Update then checks those slots every frame until the red dot is shown, and after that it stops
 * checking. A click either shows the unlock tip or publishes a switch to the aquarium act.
 */
using System;
using System.Collections.Generic;
using cfg;
using Cysharp.Threading.Tasks;
using GameCore;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

public class HomeBtnAquarium : MonoBehaviour
{
    GameObject btn_guild_gray;
    Button btn_fishingBox;
    private FishingEventData fishingEventData;
    GameObject redpoint;
    /// <summary>
    /// Set in the inspector, not found by path. EnterGame turns its raycast blocking off and back
    /// on within a single call.
    /// </summary>
    public CanvasGroup homeCanvasGroup;
    void Awake()
    {
        fishingEventData = GContext.container.Resolve<FishingEventData>();
        btn_guild_gray = transform.Find("icon_gray").gameObject;
        redpoint = transform.Find("redpoint").gameObject;

        btn_fishingBox = GetComponent<Button>();
        // Synchrodata runs only when the aquarium is open. While it is closed, data stays null and
        // Update returns at its first check.
        bool isOpen = fishingEventData.IsAquariumOpen;

        btn_guild_gray.SetActive(!isOpen);
        if (isOpen) Synchrodata();
    }
    void Start()
    {
        btn_fishingBox.onClick.AddListener(OnClickGoTo);
    }
    public void Synchrodata()
    {
        string tempdata = PlayFabMgr.Instance.GetLocalData("AquariumEventDataKey");
        // With no saved record the red dot shows at once and data stays null, so Update never
        // checks slots.
        if (string.IsNullOrEmpty(tempdata))
        {
            ShowRed();
            return;
        }
        data = JsonConvert.DeserializeObject<AquariumManagerData>(tempdata);

        DateTime dateTime = ZZTimeHelper.UtcNow().UtcNowOffset();
        // refreshTime is midnight after the offset clock's current date. For example, at 15:00 on
        // day 40 it is 00:00 on day 41, and IsHome compares it with the current time.
        refreshTime = dateTime.Date.AddDays(1);

        // Only the day-of-year number is stored and compared, so the ad and refresh counters reset
        // whenever that number changes.
        if (dateTime.Date.DayOfYear != data.refreshDay)
        {
            data.adCount = 0;
            data.refreshCount = 0;
            data.refreshDay = dateTime.Date.DayOfYear;
        }

        // When at home, or with no slot data, only the refresh rule in IsHome applies and no slot
        // list is built.
        if (data.isHome || data.slotDatas == null)
        {
            IsHome(dateTime);
            return;
        }

        slotDatas = new List<AquariumSlotData>();

        // Pads the hurt list with default entries up to data.slot. For example, slot 4 with 2
        // stored entries adds 2. A list that is already longer is left as it is.
        int missingElements = data.slot - data.aquariumHurtDatas.Count;
        if (missingElements > 0)
        {
            for (int i = 0; i < missingElements; i++)
            {
                AquariumHurtData newElement = new AquariumHurtData();
                data.aquariumHurtDatas.Add(newElement);
            }
        }

        // Padded the same way because result entries are looked up by each slot's index in the
        // loop below.
        missingElements = data.slot - data.aquariumResultDatas.Count;
        if (missingElements > 0)
        {
            for (int i = 0; i < missingElements; i++)
            {
                AquariumResultData newElement = new AquariumResultData();
                data.aquariumResultDatas.Add(newElement);
            }
        }

        aquariumResultDatas = data.aquariumResultDatas;
        // Reads data.slotDatas by position up to data.slot. It keeps a slot only when neither the
        // slot itself nor its result entry reports IsResult, and those kept slots are the ones
        // Update watches.
        for (int i = 0; i < data.slot; i++)
        {
            AquariumSlotData slotdata = data.slotDatas[i];
            if (!slotdata.IsResult() && !aquariumResultDatas[slotdata.index].IsResult())
                slotDatas.Add(slotdata);
        }

    }

    AquariumManagerData data;
    List<AquariumSlotData> slotDatas;
    List<AquariumResultData> aquariumResultDatas;

    bool isred = false;

    DateTime refreshTime;
    void IsHome(DateTime dateTime)
    {
        // The dot shows while refreshCount is below the configured RefreshTime (1 of 3 used shows
        // it) or once the current time is past refreshTime.
        bool isRefresh = refreshTime < dateTime;
        if (data.refreshCount < GContext.container.Resolve<Tables>().TbAquariumConfig.RefreshTime || isRefresh)
            ShowRed();
    }
    void ShowRed()
    {
        // Once isred is set, Update stops. Nothing in this class clears it.
        isred = true;
        redpoint.SetActive(true);
    }
    private async void FishingBox()
    {
        // When unlocked, it waits for the fishing box panel and hides the home panel only if the
        // panel loaded. Otherwise it shows the tip for the box's unlock event.
        if (GContext.container.Resolve<FishingBoxDataProvier>().IsUnclocked)
        {
            GameObject ga = await UIManager.Instance.ShowUILoad(UITypes.FishingBoxPanel);
            if (ga != null) GContext.Publish(new HideHomePanelEvent());
        }
        else
        {
            FishingBoxDataProvier fishingBoxProvier = GContext.container.Resolve<FishingBoxDataProvier>();
            ToastPanel.Show(fishingEventData.GetTipforUnlocked(fishingBoxProvier.EventTipID));
        }

    }

    void OnClickGoTo()
    {
        if (!fishingEventData.IsAquariumOpen)
        {
            ToastPanel.Show(fishingEventData.GetTipforUnlocked(fishingEventData.OpenAquariumID));
            return;
        }
        EnterGame();
    }
    void EnterGame()
    {
        homeCanvasGroup.blocksRaycasts = false;

        // Mode 3 is chosen for an active tank with slot data. An at-home or fresh state uses mode
        // 1.
        if (data != null && !data.isHome && data.slotDatas != null)
        {
            FishingAquariumAct.CloudType = 3;
        }
        else
        {
            FishingAquariumAct.CloudType = 1;
        }

        GContext.Publish(new game.UnloadActToNextAct("FishingAquariumAct", UITypes.AquariumCloudPanel, 0.75f));

        homeCanvasGroup.blocksRaycasts = true;
    }

    void Update()
    {
        if (!fishingEventData.IsAquariumOpen) return;
        if (data == null || isred) return;
        // Slot times are compared with UtcNow as returned. Only the home check applies
        // UtcNowOffset.
        DateTime dateTime = ZZTimeHelper.UtcNow();
        if (data.isHome || data.slotDatas == null)
        {
            IsHome(dateTime.UtcNowOffset());
            return;
        }
        for (int i = 0; i < slotDatas.Count; i++)
        {
            AquariumSlotData slotData = slotDatas[i];

            DateTime fishCountdown = slotData.FishHatchTime();
            DateTime rawTime = slotData.FishGrowthTime();
            // Only hatched slots count. countdown is hours since hatching plus accelerationGrowth
            // minus allRecoveryTime. For example, hatched 5 h ago with acceleration 2 and recovery
            // 1 gives 6.
            if (fishCountdown < dateTime)
            {
                bool isMax = rawTime < dateTime;
                float countdown = (float)(dateTime - fishCountdown).TotalHours + slotData.accelerationGrowth - slotData.allRecoveryTime;

                float tempTime = slotData.injuryGrowthTime;
                // The red dot needs both conditions: the growth time has passed and
                // injuryGrowthTime is below countdown. The first slot that meets them ends the
                // scan.
                if (isMax && tempTime < countdown)
                {
                    ShowRed();
                    return;
                }
            }
        }
    }
}
