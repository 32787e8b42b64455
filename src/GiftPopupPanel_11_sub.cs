/*
 * Drives a popup that shows three consecutive packs from the current VIP level's pack list, plus a
 * separate slot for the pack just before the current one. Awake caches child widgets and
 * subscribes to the reward-panel-closed event. Start wires the close button, starts the countdown
 * and fills the slots without animation. Each later reward-panel close refills the slots with the
 * swap animation, and the countdown closes the panel when the event's end time is reached. The
 * subscription is disposed in OnDestroy.
 */
using cfg;
using game;
using GameCore;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using asap.core;
using TMPro;
using UniRx;

public class GiftPopupPanel_11_sub:MonoBehaviour
{
    private Button btn_close;
    private TMP_Text text_time;
    /// <summary>
    /// Slots for children gift2, gift3 and gift4 in that order, so list position i shows pack
    /// beginIndex + i.
    /// </summary>
    List<GiftOneAddTwoItem> giftPopupItems = new List<GiftOneAddTwoItem>();
    /// <summary>
    /// Slot under gift1, filled only on the animated refresh with the pack one position before the
    /// window.
    /// </summary>
    private GiftOneAddTwoItem giftOneAddTwoItem4;
    /// <summary>
    /// Slot holding the pack at the current index; OnBuySuccess marks it received, so SetData must
    /// run first.
    /// </summary>
    private GiftOneAddTwoItem curItem;
    private FishingEventData fishingEventData;
    IDisposable disposable;
    Animation ani;
    CanvasGroup canvasGroup;

    private void Awake()
    {
        fishingEventData = ContainerExtensions.Resolve<FishingEventData>(GContext.container);
        btn_close = transform.Find("btn_close").GetComponent<Button>();
        text_time = transform.Find("text_time").GetComponent<TMP_Text>();
        ani=GetComponent<Animation>();
        canvasGroup=GetComponent<CanvasGroup>();
        giftPopupItems.Capacity = 3;
        for (int i = 2; i < 5; i++)
        {
            giftPopupItems.Add(transform.Find($"gift{i}/Item").GetComponent<GiftOneAddTwoItem>());
        }

        giftOneAddTwoItem4=transform.Find("gift1/Item").GetComponent<GiftOneAddTwoItem>();
        // The subscription is kept so OnDestroy can dispose it; otherwise reward-panel closes
        // would keep reaching this object after it is destroyed.
        disposable=GContext.OnEvent<RewardPanelClose>().Subscribe(OnRewardPanelClose);
    }

    protected void Start()
    {
        btn_close.onClick.AddListener(OnClickClose);
        SetEndTime();
        SetData(false);
    }

    void OnBuySuccess()
    {
        curItem.SetReceived();
    }

    private void OnRewardPanelClose(RewardPanelClose e)
    {
        SetData(true);
    }

    /// <summary>
    /// Picks a three-pack window starting at the current index, but shifted back so it never runs
    /// past the list end. Example: 6 packs and index 5 give beginIndex 3, so the slots show packs
    /// 3, 4 and 5 with statuses 0, 0, 1. With 6 packs and index 1, beginIndex stays 1 and the
    /// statuses are 1, 2, 2.
    /// </summary>
    void SetData(bool isPlay)
    {
        Tables tables = ContainerExtensions.Resolve<Tables>(GContext.container);
        int index=fishingEventData.GetPack1A2Index();
        List<int> vipPackList=fishingEventData.Get1A2EventPackManager().VIPPackList[fishingEventData.Pack1A2Data.vipLevel];
        int beginIndex = index;
        // With fewer than three packs no clamping happens and the window starts at the index
        // itself.
        if (index > vipPackList.Count -3 && vipPackList.Count>=3)
        {
            beginIndex = vipPackList.Count -3;
        }
        else
        {
            // The gift1 slot and the animation are set only when the window was not clamped and
            // the call came from a reward-panel close.
            if (isPlay)
            {
                Pack pack5=tables.TbPack.GetOrDefault(vipPackList[beginIndex-1]);
                List<ItemData> itemDatas1 = fishingEventData.Get1A2ItemDatasBuyPack(pack5.DropID);
                giftOneAddTwoItem4.SetData(OnBuySuccess,pack5.DropID,pack5.IAPID,0,beginIndex-1,itemDatas1);
                StartCoroutine(PlayAni());
            }
        }
        // Status 0 marks packs before the current index, 1 the current pack and 2 later packs.
        int status=1;
        for (int i = 0; i < 3; i++)
        {
            if (beginIndex + i == index)
            {
                status=1;
                curItem=giftPopupItems[i];
            }
            else if(beginIndex + i < index)
            {
                status=0;
            }
            else
            {
                status=2;
            }
            // Once the window passes the list end, the remaining slots keep whatever they showed
            // before.
            if (beginIndex + i >= vipPackList.Count)
            {
                break;
            }
            
            Pack pack=tables.TbPack.GetOrDefault(vipPackList[beginIndex + i]);
            List<ItemData> itemDatas = fishingEventData.Get1A2ItemDatasBuyPack(pack.DropID);
            giftPopupItems[i].SetData(OnBuySuccess,pack.DropID,pack.IAPID,status,beginIndex+i,itemDatas);
            
        }
    }

    IEnumerator PlayAni()
    {
        // Clicks are blocked for the first second of the change animation, and the loop animation
        // starts 2.6 seconds after the call.
        ani.Play("4reward_change");
        canvasGroup.blocksRaycasts = false;
        yield return new WaitForSeconds(1f);
        canvasGroup.blocksRaycasts = true;
        yield return new WaitForSeconds(1.6f);
        ani.Play("4reward_loop");
    }

    /// <summary>
    /// The timer is given the seconds left until the event end, and its completion callback closes
    /// the panel. Its per-tick callback recomputes the remaining time from the current clock rather
    /// than from the elapsed value, so the label shows the real remaining time.
    /// </summary>
    void SetEndTime()
    {
        DateTime endTime=fishingEventData.GetEvent1A2EndTime();
        TimeSpan timeSpan = endTime - ZZTimeHelper.UtcNow().UtcNowOffset();
        double timer = timeSpan.TotalSeconds;
        this.AttachTimer((float)timer,()=>
            {
                OnClickClose();
            },
            (float elapsed) =>
            {
                TimeSpan timeSpan1 = endTime - ZZTimeHelper.UtcNow().UtcNowOffset();
                text_time.text = ConvertTools.ConvertTime2(timeSpan1.Days,timeSpan1.Hours, timeSpan1.Minutes, timeSpan1.Seconds);
            });
    }

    void OnClickClose()
    {
        UIManager.Instance.DestroyUI(UITypes.GiftPopupPanel_11);
    }

    private void OnDestroy()
    {
        disposable?.Dispose();
        disposable = null;
    }
}
