/*
 * Shows one item shop entry with its discounted diamond price, a discount tag and a sold-out
 * state, and handles buying it. SetData binds a PlayerShopData.ItemShopData and RefreshView
 * redraws it. OnBuy grants the item for free at cost 0, or after checking and deducting diamonds.
 * It then marks the slot bought and refreshes, which switches the view to sold out.
 */
using asap.core;
using game;
using cfg;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ItemShopSlot : MonoBehaviour
{
    [SerializeField] private Button btn_buy;
    [SerializeField] private RewardItemNew rewardItem;
    [SerializeField] private GameObject go_soldOut;
    [SerializeField] private Transform tran_tag;
    [SerializeField] private TMP_Text txt_itemName;

    private PlayerShopData.ItemShopData _data;

    // Start is called before the first frame update
    private void Start()
    {

    }

    public void SetData(PlayerShopData.ItemShopData data)
    {
        gameObject.SetActive(true);
        _data = data;

        // Writes the adjusted count back into the shared data object, so the view and the purchase
        // both use it.
        if (_data.Record.ItemID == 1002)
        {
            _data.Count = GContext.Resolve<PlayerItemData>().GetExtraCoinMag(_data.Count);
        }
        RefreshView();
    }

    public void RefreshView()
    {
        rewardItem.SetData(new ItemData {id = _data.Record.ItemID,count = _data.Count});
        rewardItem.transform.Find("text_num").GetComponent<TMP_Text>().text = "x" + ConvertTools.GetNumberString(_data.Count);

        txt_itemName.text = LocalizationMgr.GetText((GContext.Resolve<Tables>()).TbItem.DataMap[_data.Record.ItemID].Name_l10n_key);

        // Hides every tag first, so at most one tag is shown after each refresh.
        for (int i = 0; i < tran_tag.childCount; ++i)
        {
            tran_tag.GetChild(i).gameObject.SetActive(false);
        }
        btn_buy.transform.Find("Ani_Container/p_text").gameObject.SetActive(false);
        if (_data.Record.hasBought == (int)ShopState.NotBuy)
        {
            go_soldOut.SetActive(false);
            btn_buy.transform.parent.gameObject.SetActive(true);
            btn_buy.onClick.AddListener(OnBuy);
            var cost = _data.GetDiscountDiamondCost();
            btn_buy.transform.Find("Ani_Container/p_text").gameObject.SetActive(true);
            btn_buy.transform.Find("Ani_Container/p_text").GetComponent<TMP_Text>().text = 
                ConvertTools.GetNumberString(cost);
            float discount = _data.Record.Discount;
            TbStoreConfig cfg = GContext.Resolve<Tables>().TbStoreConfig;
            var priceTags = cfg.Get(1).PriceTag;
            // A discount of 1.0 is treated as full price, and no tag is shown.
            if (!Mathf.Approximately(discount, 1.0f))
            {
                float lastTag = 0; int tagJudge = 0;
                // Finds the first PriceTag threshold range that contains discount*10. For tags {3,
                // 6, 9} and discount 0.5: 5 is not in (0,3], so tagJudge becomes 1; 5 is in (3,6],
                // so the loop stops and the second tag child is used. A value above every
                // threshold leaves tagJudge equal to the number of tags.
                foreach (var v in priceTags)
                {
                    if (discount*10 > lastTag && discount*10 <= v)
                        break;
                    else //tag cnt ++
                    {
                        tagJudge += 1;
                        lastTag = v;
                    }
                } //get tag

                // When tagJudge is out of range, this is logged and no tag is shown.
                if (tran_tag.childCount <= tagJudge)
                {
                    Debug.LogError($"[ItemShopSlot::RefreshView] tagJudge {tagJudge} exceeds tagsCount {tran_tag.childCount}");
                }
                else
                {
                    var tran = tran_tag.GetChild(tagJudge);
                    tran.gameObject.SetActive(true);
                    tran.GetChild(0).GetComponent<TMP_Text>().text = ConvertTools.GetNumberString3(discount);
                }
            }
        }
        else
        {
            go_soldOut.SetActive(true);
            btn_buy.transform.parent.gameObject.SetActive(false);
            // Removes OnBuy so a sold-out slot does not respond to clicks.
            btn_buy.onClick.RemoveAllListeners();
        }
    }

    private void OnBuy()
    {
        if (_data.Record.hasBought == (int)ShopState.NotBuy)
        {
            int diamond = _data.GetDiscountDiamondCost();
            // A cost of 0 grants the item without checking or deducting diamonds.
            if (diamond == 0)
            {
                ItemData bought = new ItemData
                {
                    id = _data.Record.ItemID,
                    count = _data.Count
                };
                // curCount holds the count before the grant, because it is read before AddItem.
                bought.curCount = (int)GContext.Resolve<PlayerItemData>().GetItemCount(_data.Record.ItemID);
                GContext.Resolve<PlayerItemData>().AddItem(bought);
                GContext.Resolve<PlayerShopData>().SetItemShopSlotBought(_data.ItemShopID);  
                GContext.Publish(new ShowData(new System.Collections.Generic.List<ItemData>() { bought }, game.RewardType.NormalOne));

                // Publishes a second, default ShowData right after the one with the reward.
                GContext.Publish(default(ShowData));

                RefreshView();
            }
            else
            {
                if (GContext.Resolve<PlayerData>().diamond >= diamond)
                {
                    ItemData bought = new ItemData
                    {
                        id = _data.Record.ItemID,
                        count = _data.Count
                    };
                    // Read before AddItem, so it is again the count before the purchase.
                    bought.curCount = (int)GContext.Resolve<PlayerItemData>().GetItemCount(_data.Record.ItemID);
                    GContext.Resolve<PlayerData>().AddDiamond(-diamond);
                    GContext.Resolve<PlayerShopData>().SetItemShopSlotBought(_data.ItemShopID);
                    GContext.Publish(new ShowData(new System.Collections.Generic.List<ItemData>() { bought }, game.RewardType.NormalOne));
                    GContext.Resolve<PlayerItemData>().AddItem(bought);

                    GContext.Publish(default(ShowData));

                    // The analytics event is built in a using block, so it is disposed once its
                    // fields have been added.
                    using (var ge = GEvent.GameEvent("resource_shop"))
                    {
                        ge.AddContent("cost_diamond_count", diamond)
                            .AddContent("change_type", 2)
                            .AddContent("change_num", _data.Count)
                            .AddContent("item_id", _data.Record.ItemID);
                    }
                    RefreshView();

                }
                else
                {
                    ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_59"));
                    // The popup is shown without awaiting it.
                    GameCore.UIManager.Instance.ShowUI((UITypes.LackOfResourceConfirmPopupPanel));
                }
            }
        }
    }
}
