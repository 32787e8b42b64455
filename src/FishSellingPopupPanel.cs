/*
 * Awake finds the two buttons by child path, Start hooks them up, and Init stores a callback; a
 * sell gathers the matching slots into one list, hands it to the aquarium manager in a single
 * SellFish call, destroys the panel and then runs the callback.
 */
using System;
using System.Collections.Generic;
using asap.core;
using GameCore;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Asks before selling the aquarium's fish. Confirming sells every hatched fish that is neither
/// sold nor killed (the sellable slot states 2 and 3), then tells the opener.
/// </summary>
public class FishSellingPopupPanel : MonoBehaviour
{
    private Button btn_close;
    private Button btn_sell;
    private Action onSell;

    private void Awake()
    {
        btn_close = transform.Find("btn_close").GetComponent<Button>();
        btn_sell = transform.Find("root/btn_sell/btn_green").GetComponent<Button>();
    }

    private void Start()
    {
        btn_close.onClick.AddListener(Close);
        btn_sell.onClick.AddListener(OnClickSell);
    }

    public void Init(Action onSell)
    {
        this.onSell = onSell;
    }

    private void OnClickSell()
    {
        var AM = GContext.container.Resolve<AquariumManager>();
        var dateTime = ZZTimeHelper.UtcNow();
        var sellList = new List<AquariumSlotData>();
        for (var i = 0; i < AM.Slot; i++)
        {
            var slotData = AM.data.slotDatas[i];
            // The result entry is looked up by the slot's own index, so both the slot and its
            // result record must be free of a result.
            if (slotData.FishHatchTime() < dateTime && !slotData.IsResult() && !AM.data.aquariumResultDatas[slotData.index].IsResult())
            {
                sellList.Add(slotData);
            }
        }
        AM.SellFish(sellList);
        Close();
        onSell?.Invoke();
    }

    private void Close()
    {
        UIManager.Instance.DestroyUI(UITypes.FishSellingPopupPanel);
    }
}
