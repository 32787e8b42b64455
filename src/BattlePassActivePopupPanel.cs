/*
 * Shows the two battle pass purchase options and runs the purchase for whichever one the player
 * picks. Each option is priced from its IAP table entry and lists the items of its reward drop.
 * Start fills in the prices and reward rows and wires up the buttons. OnBuy resolves the IAP entry
 * and rewards for the chosen scope, awaits the shop purchase and, on success, logs an analytics
 * event and hands off to OnBuySuccess. OnBuySuccess closes the panel, waits for a reward popup and
 * then publishes BpVipUnlock.
 */
using System;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using asap.core;
using Cysharp.Threading.Tasks;
using cfg;
using game;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class BattlePassActivePopupPanel : BasePanel
{
    [SerializeField] Button btn_buyNormal;
    [SerializeField] Button btn_buySpecial;
    [SerializeField] Button btn_close;

    [SerializeField] TMP_Text txt_title;

    [SerializeField] TMP_Text txt_normalValue;
    [SerializeField] TMP_Text txt_specialValue;
    [SerializeField] TMP_Text txt_spcialUpLevel;

    [SerializeField] TMP_Text txt_normalCost;
    [SerializeField] TMP_Text txt_specialCost;

    [SerializeField] RewardItemNew rewardItem;

    [SerializeField] Transform tran_vipBar;
    [SerializeField] Transform tran_nomralBar;

    /// <summary>
    /// Resolved in Awake so it is ready before Start and the purchase handlers read curPassMain
    /// from it.
    /// </summary>
    BattlePassDataProvider _dataProvider;
    void Awake()
    {
        _dataProvider = GContext.container.Resolve<BattlePassDataProvider>();
    }
    protected override void Start()
    {
        base.Start();

        var skuDic = GContext.container.Resolve<Tables>().TbIAPItemList.DataMap;
        var bpData = _dataProvider.curPassMain;
        var iapData = skuDic[bpData.PrimeIAPID];

        // The price is read from the event right after Publish, so it depends on a subscriber
        // filling skuEvent.price while Publish runs; the deluxe entry below uses the same pattern.
        var skuEvent = new GameCore.SKUDetailDataEvent(iapData);
        GContext.Publish(skuEvent);

        txt_normalCost.text = skuEvent.price;

        iapData = skuDic[bpData.DeluxeIAPID];

        skuEvent = new GameCore.SKUDetailDataEvent(iapData);
        GContext.Publish(skuEvent);

        txt_specialCost.text = skuEvent.price;

        txt_title.text = GameCore.LocalizationMgr.GetText("UI_BattlePassPanel_6");

        // Hides the template item that the reward rows below are cloned from.
        rewardItem.gameObject.SetActive(false);

        int rewardDropId = _dataProvider.curPassMain.PrimeReward;


        var nomralRewards = GContext.container.Resolve<GameCore.PlayerItemData>().GetItemDataByDropId(rewardDropId);

        for (int i = 1; i < nomralRewards.Count; i++)
        {
            GameObject.Instantiate(rewardItem, tran_nomralBar).SetData(nomralRewards[i]);

        }

        rewardDropId = _dataProvider.curPassMain.DeluxeReward;
        var vipRewards = GContext.container.Resolve<GameCore.PlayerItemData>().GetItemDataByDropId(rewardDropId);

        for (int i = 1; i < vipRewards.Count; i++)
        {
            GameObject.Instantiate(rewardItem, tran_vipBar).SetData(vipRewards[i]);

        }


        btn_close.OnClickAsObservable().Subscribe(_ =>
        {
            Close();
        }).AddTo(disposables);

        btn_buyNormal.OnClickAsObservable().Subscribe(_ =>
        {
            OnBuy(0);
        }).AddTo(disposables);


        btn_buySpecial.OnClickAsObservable().Subscribe(_ =>
        {
            OnBuy(1);
        }).AddTo(disposables);

    }

    protected void Close()
    {
        GameCore.UIManager.Instance.DestroyUI(UITypes.BattlePassActivePopupPanel);
    }

    async void OnBuy(int scope)
    {

        // Scope 0 selects the Prime IAP and reward, 1 selects the Deluxe ones, and any other value
        // gives -1 for both.
        int iapId = scope == 0 ? _dataProvider.curPassMain.PrimeIAPID : scope == 1 ? _dataProvider.curPassMain.DeluxeIAPID : -1;

        var iapData = GContext.container.Resolve<Tables>().TbIAPItemList.GetOrDefault(iapId);

        int rewardDropId = scope == 0 ? _dataProvider.curPassMain.PrimeReward : scope == 1 ? _dataProvider.curPassMain.DeluxeReward : -1;

        var rewards = GContext.container.Resolve<GameCore.PlayerItemData>().GetItemDataByDropId(rewardDropId);

        // Read before the purchase so the analytics event records the level the player had when
        // buying.
        int startLevel = _dataProvider.GetBPCurLevel;

        GameCore.ShopBuyTypeData shopBuyTypeData = new GameCore.ShopBuyTypeData();
        shopBuyTypeData.type = GameCore.ShopBuyType.None;

        if (await GContext.container.Resolve<GameCore.PlayerShopData>().OnBuy(rewardDropId, shopBuyTypeData, iapData, rewards))
        {
            using (GEvent _event = GEvent.GameEvent("bp_active"))
            {

                // active_type is scope + 1, so Prime logs 1 and Deluxe logs 2.
                _event.AddContent("bp_level", startLevel).AddContent("active_type", scope + 1);
            }
            OnBuySuccess(scope);
        }
    }

    async void OnBuySuccess(int scope)
    {
        // Only the Deluxe purchase publishes BpGetExp.
        if (scope == 1)
        {
            GContext.Publish(new BpGetExp());
        }



        Close();

        await WaitForRewardPanel();

        // Published only after WaitForRewardPanel returns, that is, once the reported popup's task
        // completes or no popup was reported.
        GContext.Publish(new BpVipUnlock());
    }


    async Task WaitForRewardPanel()
    {
        // Publishes the same RewardPopupData up to 5 times, 0.2 s apart (about 1 s in all). Once a
        // subscriber sets isShow, it awaits that popup's tcs task instead; if none ever does, it
        // returns without waiting further.
        var eventData = new RewardPopupData();
        for (int i = 0; i < 5; i++)
        {
            GContext.Publish(eventData);
            if (eventData.isShow)
            {
                await eventData.tcs.Task;
                return;
            }
                
            await new WaitForSeconds(0.2f);
        }
    }
}
