/*
 * Shows the fishing duel button only while event type 5 is running and duel data exists. It hides
 * itself one second before the settlement window starts. The red dot lights when held tickets
 * exceed the count from GetRedDotPVP. A click loads the duel resources and opens the panel, or
 * opens a cloud transition that opens the panel afterward.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using cfg;
using Cysharp.Threading.Tasks;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class HomeBtnFishingDuel : MonoBehaviour
{
    GameObject redpoint;
    Button btn_enter;
    FishingEventData fishingEventData;
    void Awake()
    {
        fishingEventData = GContext.container.Resolve<FishingEventData>();
        btn_enter = GetComponent<Button>();
        redpoint = transform.Find("redpoint").gameObject;
        Tables tables = GContext.container.Resolve<Tables>();
        int index = fishingEventData.GetEvent(5, 1);
        // Runs before the visibility check, so it is called even when the button ends up hidden.
        fishingEventData.SoloCheckClaimReward();
        if (index == -1 || fishingEventData.duelData == null)
        {
            gameObject.SetActive(false);
            return;
        }
        // The deadline is the event end minus SettlementTime seconds. For example, an end at 20:00
        // with 600 gives 19:50, so at 19:00 the span is 3600 s and totalMs is 3599.
        TimeSpan timeSpan = fishingEventData.GetEventEndTime(index).AddSeconds(-tables.TbEventSoloConfig.SettlementTime) - ZZTimeHelper.UtcNow().UtcNowOffset();
        double totalMs = timeSpan.TotalSeconds - 1;
        if (totalMs < 1)
        { gameObject.SetActive(false); return; }

        int count = GContext.container.Resolve<FishingEventData>().GetRedDotPVP(index);
        redpoint.SetActive(fishingEventData.duelData.tickets > count);
        // The coroutine lives on this component, so deactivation stops it.
        StartCoroutine(AttachTimer((float)totalMs));
    }

    IEnumerator AttachTimer(float time)
    {
        yield return new WaitForSeconds(time);
        gameObject.SetActive(false);
    }
    void Start()
    {
        btn_enter.onClick.AddListener(OnEnter);
    }
    async void OnEnter()
    {
        // When the load reports false, the cloud transition panel opens with a callback that opens
        // the duel panel.
        bool isLoaded = await GContext.container.Resolve<ILoadResourceService>().Load("EventPkDuel");
        if (isLoaded) UIManager.Instance.ShowUI(UITypes.EventFishingDuelPanel);
        else
        {
            GameObject g = await UIManager.Instance.ShowUI(UITypes.CloudTransitionPanel);
            g.GetComponent<CloudTransitionPanel>().SetBtn(false, () => {
                UIManager.Instance.ShowUI(UITypes.EventFishingDuelPanel);
            }, null, "");
        }
    }

}
