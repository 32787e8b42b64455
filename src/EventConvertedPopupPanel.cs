/*
 * Shows one pending item conversion taken from the shared FishingEventData, with its source and
 * target items. Awake resolves that data, takes one entry and fills the event name. Start wires
 * the three close inputs and fills the two reward views. Any of those inputs grants the target
 * item, waits for the attraction effect, and then runs Close, which destroys the panel and removes
 * that entry from the shared data.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;
using Coffee.UIExtensions;
using UniRx;
using cfg;
using GameCore;
using Newtonsoft.Json;

public class EventConvertedPopupPanel: MonoBehaviour
{
    private Button btn_close;
    private Button btn_confrim;

    private Button mask;
    private TMP_Text text_activity;

    private FishingEventData curFishingEventData;
    private TransitionData curTransitionData;

    void Awake()
    {
        curFishingEventData = GContext.container.Resolve<FishingEventData>();

        // With no pending conversion, the panel destroys itself before any child lookup.
        if (curFishingEventData.curTransitionData.Count == 0)
        {
            UIManager.Instance.DestroyUI(UITypes.EventConvertedPopupPanel);
            return;
        }

        // Only the first entry the enumeration yields is shown. Close removes just that one, so
        // any others remain in the collection.
        foreach(var kv in curFishingEventData.curTransitionData)
        {
            curTransitionData = kv.Value;
            break;
        }

        btn_close = transform.Find("btn_close").GetComponent<Button>();
        btn_confrim = transform.Find("root/btn_confrim/btn_green").GetComponent<Button>();

        mask = transform.Find("mask").GetComponent<Button>();
        text_activity = transform.Find("root/text_activity").GetComponent<TMP_Text>();

        reward1 = transform.Find("root/reward1").GetComponent<RewardItemNew>();
        reward2 = transform.Find("root/reward2").GetComponent<RewardItemNew>();

        text_activity.text = LocalizationMgr.GetText(curTransitionData.eventName);

        // An event ID of 0 closes at once, which also clears this entry.
        if (curTransitionData.eventID == 0) Close();
    }

    void Start()
    {
        btn_close.onClick.AddListener(OnClickClose);                          //关闭

        btn_confrim.onClick.AddListener(OnClickClose);                          //关闭

        mask.onClick.AddListener(OnClickClose);                                 //点了地方关闭

        itemData1 = new ItemData(curTransitionData.sourceItemID, curTransitionData.sourceCount);
        itemData2 = new ItemData(curTransitionData.targetItemID, curTransitionData.targetCount);

        reward1.SetData(itemData1);
        reward2.SetData(itemData2);
    }

    private RewardItemNew reward1, reward2;

    private ItemData itemData1, itemData2;
    

    private async void OnClickClose()
    {
        // Disabling every close input before the await stops a second click from adding the target
        // item again.
        btn_close.enabled = false;
        btn_confrim.enabled = false;
        mask.enabled = false;

        var playerItemData = GContext.container.Resolve<PlayerItemData>();
        // Only the target item is added; the source item is not taken here.
        playerItemData.AddItem(itemData2);

        await reward2.ParticleAttractor(false);
        Close();
    }
    /// <summary>
    /// Called from both Awake and OnClickClose.
    /// </summary>
    void Close()
    {
        UIManager.Instance.DestroyUI(UITypes.EventConvertedPopupPanel);
        curFishingEventData.ClearTransitionData(curTransitionData);
    }
}
