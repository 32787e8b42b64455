/*
 * Drives one duel shop cell: Init shows the item, price and sold-out state, and OnBuy spends PVP
 * tokens to grant the item. After a successful purchase, the virtual BuyEnd marks the cell. The
 * virtual Init hook lets subclasses change the look after the base setup.
 */
using asap.core;
using cfg;
using game;
using GameCore;
using UnityEngine;
using UnityEngine.UI;

public class PvpStoreItem : MonoBehaviour
{
    [SerializeField] protected Button btn_buy;
    [SerializeField] protected RewardItemNew rewardItem;
    [SerializeField] protected GameObject go_soldOut;
    [SerializeField] protected TMPro.TMP_Text btn_buy_text;
    protected PvpStore pvpStore;
    protected ItemData itemData;

    /// <summary>
    /// Unity calls Reset in the editor when the component is added or reset, filling the serialized
    /// fields from the expected child paths.
    /// </summary>
    private void Reset()
    {
        btn_buy = transform.Find("position/btn_purchase/btn_green").GetComponent<Button>();
        rewardItem = transform.Find("position/reward").GetComponent<RewardItemNew>();
        go_soldOut = transform.Find("position/soldout").gameObject;
        btn_buy_text = transform.Find("position/btn_purchase/btn_green/Ani_Container/p_text").GetComponent<TMPro.TMP_Text>();

    }

    void Start()
    {

        btn_buy.onClick.AddListener(OnBuy);
    }

    public void Init(PvpStore pvpStore, bool soldOut)
    {
        this.pvpStore = pvpStore;
        itemData = new ItemData(pvpStore.ItemId, pvpStore.ItemNumber);
        // For item 1002, the count is passed through GetExtraCoinMag, and that adjusted count is
        // both shown and granted.
        if (itemData.id == 1002)
        {
            itemData.count = GContext.container.Resolve<PlayerItemData>().GetExtraCoinMag(itemData.count);
        }

        rewardItem.SetData(itemData);
        btn_buy_text.text = pvpStore.TokenNumber.ToString();
        go_soldOut.SetActive(soldOut);
        btn_buy.gameObject.SetActive(!soldOut);
        Init();
    }

    protected virtual void Init()
    {

    }

    void OnBuy()
    {
        var fishingEventData = GContext.container.Resolve<FishingEventData>();
        // A price above the balance shows a toast and changes nothing.
        if (pvpStore.TokenNumber > fishingEventData.PVPToken)
        {
            ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_87"));
            return; 
        }

        // BuyPVPItem must succeed before tokens are spent or items added; if it returns false, the
        // click has no effect.
        if (fishingEventData.BuyPVPItem(pvpStore.Id))
        {
            fishingEventData.AddPVPToken(-pvpStore.TokenNumber);
            GContext.Publish(new ResAddEvent(pvpStore.TokenId));
            GContext.Publish(new ShowData(itemData));

            var containerPlayerItemData = GContext.container.Resolve<PlayerItemData>();

            containerPlayerItemData.AddItem(itemData, false);

            GContext.Publish(new ShowData());
            BuyEnd();


            var data = fishingEventData.duelData;
            // Logged after the deduction, so available_token is the balance left after this
            // purchase.
            using (GEvent evt = GEvent.GameEvent("pvp_store"))
            {
                evt.AddContent("cost_token_id", 2052)
                    .AddContent("cost_token_count", pvpStore.TokenNumber)
                    .AddContent("change_type", pvpStore.Type)
                    .AddContent("item_id", itemData.id)
                    .AddContent("cost_token_count_sum", data == null ? 0 : data.rePVPToken)
                    .AddContent("available_token", fishingEventData.PVPToken)
                    .AddContent("change_count", itemData.count);
            }


        }
    }

    protected virtual void BuyEnd()
    {
        go_soldOut.SetActive(true);
        btn_buy.gameObject.SetActive(false);
    }

}
