/*
 * Drives the home screen's left column of shop and gift-pack buttons. Awake caches child controls
 * by path. Start wires the clicks and starts a countdown loop that runs about once per second.
 * SystemSwitch decides which buttons are visible and which pack ID each countdown label follows,
 * and TriggerPackEvent reruns it whenever pack data changes. The chain gift pack has its own timer
 * and its own expiry handling. On app pause the loop and energy recovery stop, and they restart
 * only after a successful RequestSvrTimeEvent; OnDestroy tears all of it down.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using game;
using asap.core;
using GameCore;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class HomeLeftPanel : MonoBehaviour
{
    private Button but_shop;
    private Button btn_gift1;
    private Image image_gift1;
    private TMP_Text text_time1;
    private Button btn_gift3;
    private TMP_Text text_time3;
    private Button btn_gift4;
    private TMP_Text text_time4;
    private Button btn_gift5;
    private TMP_Text text_time5;
    private Button btn_gift6;
    private TMP_Text text_time6;
    private Button btn_gift8;
    private TMP_Text text_time8;
    private Button btn_gift2;

    private Button btn_debug;

    public HomePanel homePanel;
    private TMP_Text text_chainGiftPack;

    private GameCore.Timer chainGiftPackTimer;

    /// <summary>
    /// ID of the type 2 pack with the smallest time, shown on btn_gift1; it is 0 when that type has
    /// no packs.
    /// </summary>
    private int gift1ID;

    private int gift6ID;

    private int gift8ID;

    /// <summary>
    /// Pack types 51, 52 and 53 feed the labels of btn_gift3, btn_gift4 and btn_gift5 respectively.
    /// </summary>
    private int gift51ID;
    private int gift52ID;
    private int gift53ID;

    public List<TriggerPackBuyData> triggerPackList1;
    public List<TriggerPackBuyData> triggerPackList6;
    public List<TriggerPackBuyData> triggerPackList8;
    public List<TriggerPackBuyData> triggerPackList51;
    public List<TriggerPackBuyData> triggerPackList52;
    public List<TriggerPackBuyData> triggerPackList53;

    /// <summary>
    /// These stay -1 until SystemSwitch first runs; after that each holds the size of its matching
    /// list.
    /// </summary>
    int triggerPackListCount1 = -1;
    int triggerPackListCount6 = -1;
    int triggerPackListCount8 = -1;
    int triggerPackListCount51 = -1;
    int triggerPackListCount52 = -1;
    int triggerPackListCount53 = -1;
    
    private void Awake()
    {
        // Paths are fixed child names, and a missing child makes GetComponent on null throw here,
        // so renaming prefab objects needs matching edits.
        but_shop = transform.Find("btn_shop").GetComponent<Button>();
        btn_gift1 = transform.Find("btn_gift1").GetComponent<Button>();
        image_gift1 = transform.Find("btn_gift1/icon").GetComponent<Image>();
        btn_gift2 = transform.Find("btn_gift2").GetComponent<Button>();
        btn_gift3 = transform.Find("btn_gift3").GetComponent<Button>();
        btn_gift4 = transform.Find("btn_gift4").GetComponent<Button>();
        btn_gift5 = transform.Find("btn_gift5").GetComponent<Button>();
        btn_gift6 = transform.Find("btn_gift6").GetComponent<Button>();
        btn_gift8 = transform.Find("btn_gift8").GetComponent<Button>();

        text_chainGiftPack = transform.Find("btn_gift2/text_time").GetComponent<TMP_Text>();
        text_time1 = transform.Find("btn_gift1/text_time").GetComponent<TMP_Text>();
        text_time3 = transform.Find("btn_gift3/text_time").GetComponent<TMP_Text>();
        text_time4 = transform.Find("btn_gift4/text_time").GetComponent<TMP_Text>();
        text_time5 = transform.Find("btn_gift5/text_time").GetComponent<TMP_Text>();
        text_time6 = transform.Find("btn_gift6/text_time").GetComponent<TMP_Text>();
        text_time8 = transform.Find("btn_gift8/text_time").GetComponent<TMP_Text>();
        btn_debug = transform.Find("btn_debug").GetComponent<Button>();
    }

    void Start()
    {
        // Kept in disposables so OnDestroy ends the subscription.
        disposables.Add(GContext.OnEvent<TriggerPackEvent>().Subscribe(TriggerPackEvent));
        btn_debug.onClick.AddListener(() =>
        {
            homePanel.OnPushPanelOrScene(UITypes.DeBugPanel);
        });

        but_shop.onClick.AddListener(() =>
        {
            homePanel.OnPushPanelOrScene(UITypes.FishingShopPanel);
        });

        btn_gift2.onClick.AddListener(()=>
        {
            ShowGiftUI(btn_gift2, UITypes.GiftPopupPanel_2);
        });
        btn_gift1.onClick.AddListener(() =>
        {
            ShowGiftUI(btn_gift1,UITypes.CommerceNoviceGiftPopupPanel);
        });
        btn_gift3.onClick.AddListener((() =>
        {
            ShowGiftUI(btn_gift3,UITypes.GiftPopupPanel_3);
        }));

        btn_gift4.onClick.AddListener(() =>
        {
            ShowGiftUI(btn_gift4,UITypes.GiftPopupPanel_4);
        });


        btn_gift5.onClick.AddListener(() =>
        {
            ShowGiftUI(btn_gift5,UITypes.MapPackPanel);
        });
        
        btn_gift6.onClick.AddListener(() =>
        {
            ShowGiftUI(btn_gift6,  UITypes.GiftPopupPanel_6);
        });

        // Runs SystemSwitch and starts the tick loop; energy recovery starts here and is stopped
        // on pause or destroy.
        SetTriggerPackTimer();
        GContext.Resolve<PlayerData>().RecoveryEnergy();
    }




    /// <summary>
    /// The button is disabled while the load is awaited, so repeated taps in that window don't open
    /// the panel twice.
    /// </summary>
    private async void ShowGiftUI(Button btn, UIType GiftPopupPanel)
    {
        btn.enabled = false;
        await UIManager.Instance.ShowUILoad(GiftPopupPanel);
        btn.enabled = true;
    }


    /// <summary>
    /// Each block repeats one pattern: fetch the packs of one type, sort ascending by time,
    /// remember the first ID for UpdateTriggerTimer, and show the button only if the list is
    /// non-empty. Example: type 51 returning packs with times 300 and 120 puts the 120 pack first,
    /// so gift51ID becomes its ID and btn_gift3 is shown.
    /// </summary>
    private void SystemSwitch()
    {
        triggerPackData = GContext.Resolve<TriggerPackData>();
        // Reset to 0 first so a type that has emptied keeps no stale ID for UpdateTriggerTimer to
        // match.
        gift1ID = 0;
        triggerPackList1 = triggerPackData.GetTriggerPackList(2);
        triggerPackListCount1 = triggerPackList1.Count;
        if (triggerPackListCount1 > 0)
        {
            triggerPackList1.Sort((a, b) => a.time.CompareTo(b.time));
            var triggerPackBuyData = triggerPackList1[0];
            gift1ID = triggerPackBuyData.ID;
        }
        btn_gift1.gameObject.SetActive(triggerPackListCount1 > 0);

        gift6ID = 0;
        triggerPackList6 = triggerPackData.GetTriggerPackList(1);
        triggerPackListCount6 = triggerPackList6.Count;
        if (triggerPackListCount6 > 0)
        {
            triggerPackList6.Sort((a, b) => a.time.CompareTo(b.time));
            gift6ID = triggerPackList6[0].ID;
        }

        btn_gift6.gameObject.SetActive(triggerPackListCount6 > 0);

        gift8ID = 0;
        triggerPackList8 = triggerPackData.GetTriggerPackList(4);
        triggerPackListCount8 = triggerPackList8.Count;
        if (triggerPackListCount8 > 0)
        {
            triggerPackList8.Sort((a, b) => a.time.CompareTo(b.time));
            gift8ID = triggerPackList8[0].ID;
        }

        // btn_gift8 is hidden whatever the count, while gift8ID is still tracked.
        btn_gift8.gameObject.SetActive(false);


        gift51ID = 0;
        triggerPackList51 = triggerPackData.GetTriggerPackList(51);
        triggerPackListCount51 = triggerPackList51.Count;
        if (triggerPackListCount51 > 0)
        {
            triggerPackList51.Sort((a, b) => a.time.CompareTo(b.time));
            gift51ID = triggerPackList51[0].ID;
        }

        btn_gift3.gameObject.SetActive(triggerPackListCount51 > 0);
        
        
        gift52ID = 0;
        triggerPackList52  = triggerPackData.GetTriggerPackList(52);
        triggerPackListCount52  = triggerPackList52.Count;
        if (triggerPackListCount52 > 0)
        {
            triggerPackList52.Sort((a, b) => a.time.CompareTo(b.time));
            gift52ID = triggerPackList52[0].ID;
        }

        btn_gift4.gameObject.SetActive(triggerPackListCount52 > 0);
        
        gift53ID = 0;
        triggerPackList53  = triggerPackData.GetTriggerPackList(53);
        triggerPackListCount53  = triggerPackList53.Count;
        
        if (triggerPackListCount53 > 0)
        {
            triggerPackList53.Sort((a, b) => a.time.CompareTo(b.time));
            gift53ID = triggerPackList53[0].ID;
        }

        btn_gift5.gameObject.SetActive(triggerPackListCount53 > 0);

        // Shop button visibility comes from PlayerShopData, not from trigger packs.
        but_shop.gameObject.SetActive(GContext.Resolve<PlayerShopData>().IsShopOpen);

        btn_gift2.gameObject.SetActive(GContext.Resolve<PlayerShopData>().IsOpenChainGiftPack());
        // Reconciles the chain gift button with its timer, starting a timer if the pack is open
        // and none is running.
        SetChainGiftPackTimer();
    }

    /// <summary>
    /// Handler for pack changes. It refreshes the buttons, then publishes a CurRewardQCount so
    /// subscribers can fill in count. Only when count stays at or below 0 does it go on: with no
    /// queued face UI it runs the HomePanel guide check, otherwise it shows the next face UI.
    /// </summary>
    private void TriggerPackEvent(TriggerPackEvent triggerPackEvent)
    {
        SystemSwitch();
        GContext.Resolve<PlayerFishData>();

        CurRewardQCount temp = new CurRewardQCount();
        GContext.Publish(temp);
        if (temp.count <= 0)
        {
            if (GContext.Resolve<IFaceUIService>().GetFaceUICount() == 0)
            {
                GContext.Resolve<GuideDataCenter>().InspectTriggerGuide("HomePanel");
            }
            else
            {
                GContext.Resolve<IFaceUIService>().ShowFaceUI();
            }
        }
    }

    public void SetChainGiftPackTimer()
    {
        if (GContext.Resolve<PlayerShopData>().IsOpenChainGiftPack())
        {
            // The null check keeps repeated calls from SystemSwitch from stacking timers.
            if (chainGiftPackTimer == null)
            {
                var endTime = GContext.Resolve<PlayerShopData>().GetChainEndTime();
                var timeSpan = endTime - ZZTimeHelper.UtcNow().UtcNowOffset();
                // Duration is the seconds left until the chain end time, e.g. an end 90 minutes
                // away gives 5400; on completion InitChainGiftPack runs.
                var time = timeSpan.TotalSeconds;
                chainGiftPackTimer = this.AttachTimer((float)time, () => InitChainGiftPack(), elapsed =>
                {
                    // Recomputed from the clock on each update rather than from elapsed, so the
                    // label tracks the current time.
                    timeSpan = endTime - ZZTimeHelper.UtcNow().UtcNowOffset();
                    
                    text_chainGiftPack.text =
                        ConvertTools.ConvertTime2(timeSpan.Days, timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
                });
                btn_gift2.gameObject.SetActive(true);
            }
        }
        else
        {
            btn_gift2.gameObject.SetActive(false);
            chainGiftPackTimer?.Cancel();
            chainGiftPackTimer = null;
        }
    }

    /// <summary>
    /// Expiry path: drops the timer, hides the button and reports to PlayerShopData through
    /// SetEvent(3).
    /// </summary>
    private void InitChainGiftPack()
    {
        chainGiftPackTimer?.Cancel();
        chainGiftPackTimer = null;
        btn_gift2.gameObject.SetActive(false);
        GContext.Resolve<PlayerShopData>().SetEvent(3);
    }

    /// <summary>
    /// Only the pausing side acts; resuming is handled through RequestSvrTimeEvent.
    /// </summary>
    private void OnApplicationPause(bool is_pause)
    {
        if (is_pause)
        {
            tokenSource?.Cancel();
            tokenSource = null;
            GContext.Resolve<PlayerData>().StopRecoveryEnergy();
            // Disposing first keeps repeated pauses from leaving several subscriptions alive.
            disRequestSvrTime?.Dispose();
            disRequestSvrTime = GContext.OnEvent<RequestSvrTimeEvent>().Subscribe(RequestSvrTimeEvent);
        }
    }

    /// <summary>
    /// Failed responses are ignored and the subscription stays. On success it unsubscribes, then
    /// rebuilds shop data, energy recovery and the tick loop, because the loop was cancelled during
    /// the pause.
    /// </summary>
    private void RequestSvrTimeEvent(RequestSvrTimeEvent e)
    {
        if (e.Status)
        {
            disRequestSvrTime?.Dispose();
            disRequestSvrTime = null;
            
            Debug.Log($"RequestSvrTimeEvent AllRefresh");
            GContext.Resolve<PlayerShopData>().InitShopPackData();
            GContext.Resolve<PlayerData>().RecoveryEnergy();
            SetTriggerPackTimer();
        }
    }
    
    /// <summary>
    /// Cached by SystemSwitch; UpdateTriggerTimer resolves its own local instead.
    /// </summary>
    TriggerPackData triggerPackData;
    /// <summary>
    /// Async void loop that updates the labels about once per second until the next day boundary of
    /// the offset clock. Once there, it refreshes pack data and calls itself to start the next
    /// day's loop.
    /// </summary>
    public async void SetTriggerPackTimer()
    {
        tokenSource = new System.Threading.CancellationTokenSource();
        SystemSwitch();
        var utcNow = ZZTimeHelper.UtcNow().UtcNowOffset();
        // Start of the next day; e.g. at 23:59:58 this is the midnight two seconds later, so the
        // loop runs twice before the refresh.
        var tomorrowDay = utcNow.AddDays(1).Date;

        try
        {
            var token = tokenSource.Token;
            while (!token.IsCancellationRequested && utcNow.Ticks < tomorrowDay.Ticks)
            {
                UpdateTriggerTimer();
                // The delay ignores the token, so a cancel is noticed up to a second later at the
                // loop check.
                await Task.Delay(1000);
                // Advanced by a counted second instead of re-reading the clock, so the boundary is
                // reached after as many iterations as there were seconds left at the start.
                utcNow = utcNow.AddSeconds(1);
            }

            // A cancelled loop skips the refresh and restart, so pause or destroy ends the chain.
            if (!token.IsCancellationRequested)
            {
                Refresh();
                SetTriggerPackTimer();
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    private void Refresh()
    {
        GContext.Resolve<PlayerShopData>().InitShopPackData();
        GContext.Resolve<TriggerPackData>().InitPackData();
    }

    /// <summary>
    /// Walks every trigger pack from the end and skips those with no time left. For the rest it
    /// writes the remaining time into the label whose tracked ID matches; packs not chosen by
    /// SystemSwitch match no ID and change nothing.
    /// </summary>
    public void UpdateTriggerTimer()
    {
        var triggerPackData = GContext.Resolve<TriggerPackData>().triggerPackList;
        var count = triggerPackData.Count;
        if (count > 0)
        {
            for (int i = count - 1; i >= 0; i--)
            {
                var data = triggerPackData[i];
                var surplusTime = GContext.Resolve<TriggerPackData>().GetCurTriggerPackEndTime(data);
                var totalseconds = surplusTime.TotalSeconds;
                if (totalseconds <= 0)
                {
                    continue;
                }

                if (data.ID == gift1ID)
                {
                    text_time1.text = ConvertTools.ConvertTime2(surplusTime.Days, surplusTime.Hours,
                        surplusTime.Minutes,
                        surplusTime.Seconds);
                    continue;
                }

                if (data.ID == gift51ID)
                {
                    text_time3.text = ConvertTools.ConvertTime2(surplusTime.Days, surplusTime.Hours,
                        surplusTime.Minutes,
                        surplusTime.Seconds);
                    continue;
                }
                if (data.ID == gift52ID)
                {
                    text_time4.text = ConvertTools.ConvertTime2(surplusTime.Days, surplusTime.Hours,
                        surplusTime.Minutes,
                        surplusTime.Seconds);
                    continue;
                }
                if (data.ID == gift53ID)
                {
                    text_time5.text = ConvertTools.ConvertTime2(surplusTime.Days, surplusTime.Hours,
                        surplusTime.Minutes,
                        surplusTime.Seconds);
                    continue;
                }

                if (data.ID == gift6ID)
                {
                    text_time6.text = ConvertTools.ConvertTime2(surplusTime.Days, surplusTime.Hours,
                        surplusTime.Minutes,
                        surplusTime.Seconds);
                    continue;
                }

                if (data.ID == gift8ID)
                {
                    text_time8.text = ConvertTools.ConvertTime2(surplusTime.Days, surplusTime.Hours,
                        surplusTime.Minutes,
                        surplusTime.Seconds);
                    continue;
                }
            }
        }
    }

    /// <summary>
    /// Holds the TriggerPackEvent subscription made in Start.
    /// </summary>
    protected CompositeDisposable disposables = new CompositeDisposable();

    /// <summary>
    /// Source for the running SetTriggerPackTimer loop; null after a pause or destroy.
    /// </summary>
    private System.Threading.CancellationTokenSource tokenSource;
    private IDisposable disRequestSvrTime;

    /// <summary>
    /// Releases the event subscription, stops the tick loop and any pending server-time
    /// subscription, and stops the energy recovery started in Start.
    /// </summary>
    private void OnDestroy()
    {
        disposables?.Dispose();
        disposables = null;
        tokenSource?.Cancel();
        tokenSource = null;
        disRequestSvrTime?.Dispose();
        disRequestSvrTime = null;
        GContext.Resolve<PlayerData>().StopRecoveryEnergy();
    }
}
