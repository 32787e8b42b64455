/*
 * Drives one energy shop entry. SetData finds child widgets by path, wires the buy and info
 * buttons, and shows the row's amount, its optional value text and its price. OnBuy grants the
 * row's item, free when the price is 0 and otherwise for diamonds, and publishes ShowData events.
 * Paid purchases also send a "resource_shop" game event, and a player short of diamonds gets a
 * toast and the lack-of-resource popup.
 */
using UnityEngine;
using UnityEngine.UI;
using asap.core;
using cfg;
using game;
using GameCore;
using TMPro;
using UnityEngine.SceneManagement;

public class EnergyShopSlot : MonoBehaviour
{
    public Button btn_buy1;
    public Image bg;
    public TMP_Text text_num;
    public TMP_Text txt_value;
    public TMP_Text text_price;
    private Button btn_showItem;
    
    private ResourceStore _shopToken;

    /// <summary>
    /// Init runs on every SetData call and adds both button listeners each time it runs.
    /// </summary>
    private void Init()
    {
        btn_buy1 = transform.Find("position/btn_purchase/btn_green").GetComponent<Button>();
        bg = transform.Find("position/bg").GetComponent<Image>();
        text_num = transform.Find("position/text_num").GetComponent<TMP_Text>();
        txt_value = transform.Find("position/text_cost").GetComponent<TMP_Text>();
        btn_showItem = transform.Find("position/reward").GetComponent<Button>();
        text_price = transform.Find("position/btn_purchase/btn_green/Ani_Container/p_text").GetComponent<TMP_Text>();

        btn_buy1.onClick.AddListener(OnBuy);
        btn_showItem.onClick.AddListener(OnShowItemInfo);
    }

    public void SetData(ResourceStore data)
    {
        Init();
        _shopToken = data;

        text_num.text = data.Number.ToString();

        // A Value of 0 hides the value label; any other value is formatted into the
        // UI_FishingShopPanel_2 text.
        if (data.Value == 0)
        {
            txt_value.gameObject.SetActive(false);
        }
        else
        {
            txt_value.text = LocalizationMgr.GetFormatTextValue("UI_FishingShopPanel_2", data.Value);
        }
        text_price.text = data.Price.ToString();
    }

    private void OnBuy()
    {
        int cost = _shopToken.Price;
        //免费补给直接领取
        if (cost == 0)
        {
            // A zero price skips the diamond check and charge, and uses the single-item ShowData
            // form.
            ItemData addItem = new ItemData
            {
                id = _shopToken.ItemID,
                count = _shopToken.Number,
            };
            // curCount is read before AddItem, so it holds the count the player had before this
            // grant.
            addItem.curCount = (int)GContext.container.Resolve<PlayerItemData>().GetItemCount(_shopToken.ItemID);
            GContext.container.Resolve<PlayerItemData>().AddItem(addItem, false);
            GContext.Publish(new ShowData(addItem));
            GContext.Publish(new ShowData());
            return;
        }
        // Diamonds are deducted before the item is added, and then the reward display is
        // published.
        if (GContext.container.Resolve<PlayerData>().diamond >= cost)
        {
            ItemData addItem = new ItemData
            {
                id = _shopToken.ItemID,
                count = _shopToken.Number,
            };
            addItem.curCount = (int)GContext.container.Resolve<PlayerItemData>().GetItemCount(_shopToken.ItemID);
            GContext.container.Resolve<PlayerData>().AddDiamond(-cost);
            GContext.container.Resolve<PlayerItemData>().AddItem(addItem, false);
            GContext.Publish(new ShowData(new() { addItem }, RewardType.NormalOne));
            GContext.Publish(new ShowData());
            using (GEvent gEvent = GEvent.GameEvent("resource_shop"))
            {
                // change_type 1 marks this purchase as energy; the cost, amount and item id go
                // with it.
                gEvent.AddContent("cost_diamond_count", cost)
                      .AddContent("change_type", 1)
                      .AddContent("change_num", _shopToken.Number)
                      .AddContent("item_id", _shopToken.ItemID);
            }
        }
        else
        {
            ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_59"));
            UIManager.Instance.ShowUI(UITypes.LackOfResourceConfirmPopupPanel);
        }
    }

    private void OnShowItemInfo()
    { 
        // Always shows tips for item 1001, anchored at the reward button, whatever this slot's row
        // holds.
        GContext.container.Resolve<PlayerItemData>().ShowItemTips(1001, btn_showItem.transform);
    }
}
