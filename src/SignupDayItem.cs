/*
 * Shows one day of a sign-in reward row and lets the player claim it. ShowData reads the progress
 * index and the last claim day from SigninData's special event when ID is positive, or from its
 * daily event otherwise. It then loads the drop's items and marks earlier days as received. The
 * claim notice shows only on the next unclaimed day, and only if today differs from the last claim
 * day. OnClaimBtnClick sends the claim to OnSpecialSign or OnDailySign and updates the display
 * only when the claim succeeds.
 */
using asap.core;
using GameCore;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SignupDayItem : MonoBehaviour
{
    GameObject received;
    GameObject claim_notice;
    private Button claim_btn;
    RewardItemNew[] rewardItems;

    int index;
    SigninData signupData;
    cfg.Tables tables;

    List<ItemData> itemDatas;
    int ID;
    int DropID;

    void Awake()
    {
        received = transform.Find("received").gameObject;
        claim_notice = transform.Find("claim_notice").gameObject;
        claim_btn = GetComponent<Button>();
        rewardItems = transform.GetComponentsInChildren<RewardItemNew>();
        signupData = asap.core.GContext.GetService<SigninData>();
        tables = asap.core.GContext.GetService<cfg.Tables>();
    }

    void Start()
    {
        claim_btn.onClick.AddListener(OnClaimBtnClick);
    }

    public void ShowData(int index, int DropID, int ID, int Multiplier = 1)
    {
        this.index = index;
        this.ID = ID;
        this.DropID = DropID;

        itemDatas = GContext.GetService<PlayerItemData>().GetItemDataByDropId(DropID);

        int isReceived;
        int lastID;
        if (ID > 0)//特殊
        {
            isReceived = signupData.newSignEvent.index;
            lastID = signupData.newSignEvent.lastID;
            // Only the seventh slot (index 6) of a special event applies Multiplier; for example,
            // a Multiplier of 2 turns a count of 50 into 100.
            if (index == 6)  
            {
                if (Multiplier > 1)
                { 
                    for (int i = 0; i < itemDatas.Count; i++)
                    {
                        itemDatas[i].count *= Multiplier;
                    }
                }
            }         
        }
        else
        {
            isReceived = signupData.dailySignEvent.index;
            lastID = signupData.dailySignEvent.lastID;
        }

        // Days whose index is below the event index show as received. With an event index of 3,
        // days 0, 1 and 2 are received and day 3 is the one that can be claimed.
        received.SetActive(index < isReceived);

        // Only as many slots as both lists allow are filled. Extra slots are hidden, and items
        // beyond the slot count are not shown.
        var min = Math.Min(itemDatas.Count, rewardItems.Length);
        for (int i = 0; i < min; i++)
        {
            rewardItems[i].SetData(itemDatas[i], true, false, false);
        }
        for (int i = 0; i < rewardItems.Length; i++)
        {
            rewardItems[i].gameObject.SetActive(i < min);
            rewardItems[i].SetReceived(index < isReceived);
        }

        // Compares lastID with today's day of year. For example, with a last claim on day 120 and
        // today 121, the notice shows on the next-in-order day; on day 120 itself it stays hidden.
        claim_notice.SetActive(isReceived == index && DateTimeExtensions.UtcNowOffset(ZZTimeHelper.UtcNow()).DayOfYear != lastID);
    }

    public void SetMultiplier(int Multiplier)
    {
        // Reloads the drop's items before multiplying, then refreshes only the first min slots and
        // leaves slot visibility unchanged.
        itemDatas = GContext.GetService<PlayerItemData>().GetItemDataByDropId(DropID);

        for (int i = 0; i < itemDatas.Count; i++)
        {
            itemDatas[i].count *= Multiplier;
        }
        var min = Math.Min(itemDatas.Count, rewardItems.Length);
        {
            for (int i = 0; i < min; i++)
            {
                rewardItems[i].SetData(itemDatas[i], true, false, false);
            }
        }
    }

    public void OnClaimBtnClick()
    {
        // Disabled while the claim runs and re-enabled afterwards, whether or not the claim
        // succeeded.
        claim_btn.enabled = false;
        bool success;
        if (ID > 0)
        {
            success = signupData.OnSpecialSign(ID, index, DropID);
        }
        else
        {
            success = signupData.OnDailySign(index, DropID);
        }

        if (success)
        {
            received.SetActive(true);
            claim_notice.SetActive(false);
            for (int i = 0; i < rewardItems.Length; i++)
            {
                rewardItems[i].SetReceived(true);
            }
        }
        claim_btn.enabled = true;
    }
}
