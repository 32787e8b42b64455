/*
 * Shows up to N reward items in child slots named gift1 to giftN.
 */
using GameCore;
using UnityEngine;
using System;
using System.Collections.Generic;

public class GiftRewardAttached : MonoBehaviour
{
    public GameObject[] gift;

    /// <summary>
    /// Collects gift1 to giftN, where N is one less than the child count, so exactly one child is
    /// expected not to be a gift slot.
    /// </summary>
    private void Reset()
    {
        int count = transform.childCount - 1;
        gift = new GameObject[count];
        for (int i = 0; i < gift.Length; i++)
        {
            gift[i] = transform.Find("gift" + (i + 1)).gameObject;
        }
    }

    /// <summary>
    /// Fills slots in order and hides the rest; with 4 slots and 2 items, gift1 and gift2 show.
    /// Items beyond the slot count are ignored.
    /// </summary>
    public void SetData(List<ItemData> itemDatas)
    {
        for (int i = 0; i < gift.Length; i++)
        {
            gift[i].SetActive(i < itemDatas.Count);
            if (i < itemDatas.Count)
            {
                gift[i].GetComponentInChildren<RewardItemNew>().SetData(itemDatas[i],true,false,false);
            }
        }
    }
}
