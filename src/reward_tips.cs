/*
 * Lists reward items in the slots under bg and sets the width that tips_base.SetContent uses for
 * clamping, so SetData must run before SetContent.
 */
using System.Collections.Generic;
using UnityEngine;
using cfg;
using GameCore;
using TMPro;

public class reward_tips : tips_base
{
    tips_reward_item[] rewardItems;

    protected override void Awake()
    {
        base.Awake();
        // Without includeInactive, only the slots that are active at Awake get collected.
        rewardItems = bg.gameObject.GetComponentsInChildren<tips_reward_item>();
    }

    public void SetData(List<int> itemIds, List<string> itemDics)
    {
        // This uses integer division: 3 items give 3 / 2 + 1 = 2 slot widths.
        width = rewardItems[0].GetComponent<RectTransform>().rect.width * (itemIds.Count / 2 + 1);
        var maxCount = itemIds.Count;
        for (int i = 0; i < rewardItems.Length; i++)
        {
            if (i < maxCount)
            {
                // itemDics needs an entry for every index used in itemIds.
                rewardItems[i].SetData(itemIds[i], itemDics[i]);
            }
            else
            {
                rewardItems[i].gameObject.SetActive(false);
            }
        }
    }
}
