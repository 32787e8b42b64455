/*
 * Drives a fish-card shop entry whose granted item depends on the chosen map. SetData finds
 * widgets, shows a discount tag and the discounted price, and then runs OnChangeMapID with the
 * current map. That call resolves the map-specific item id, reward icon, map name and background.
 * Start subscribes to confirmed SChangeFishCardMapEvent messages for a different map and re-runs
 * OnChangeMapID for them. OnBuy charges the discounted price in diamonds and grants the resolved
 * item.
 */
using asap.core;
using cfg;
using game;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

public class FishCardShopSlot : MonoBehaviour
{
    public Button btn_buy1;
    public Image bg;
    public TMP_Text text_price;
    public TMP_Text txt_itemName;
    public TMP_Text txt_mapName;
    public RewardItemNew _rewardItem;
    public Transform tran_tag;
    
    private int _itemID;
    private int _mapID;
    private ResourceStore _shopToken;
    private CompositeDisposable _disposables = new ();

    private void Init()
    {
        btn_buy1 = transform.Find("position/btn_purchase/btn_green").GetComponent<Button>();
        bg = transform.Find("position/reward/mask_map/img_map").GetComponent<Image>();
        txt_itemName = transform.Find("position/reward/text_title").GetComponent<TMP_Text>();
        _rewardItem = transform.Find("position/reward").GetComponent<RewardItemNew>();
        txt_mapName = transform.Find("position/reward/text_map").GetComponent<TMP_Text>();
        tran_tag = transform.Find("position/tag");
        text_price = transform.Find("position/btn_purchase/btn_green/Ani_Container/p_text").GetComponent<TMP_Text>();
        gameObject.SetActive(true);
        
    }

    private void Start()
    {
        btn_buy1.onClick.AddListener(OnBuy);
        
        // Events for the map already shown, or without IsConfirm set, are filtered out.
        GContext.OnEvent<SChangeFishCardMapEvent>()
                      .Where(x=>_mapID != x.MapData.ID && x.IsConfirm)
                      .Subscribe(x=>OnChangeMapID(x))
                      .AddTo(_disposables);
    }

    public void SetData(ResourceStore data,int curMapID)
    {
        Init();
        _shopToken = data;
        
        float discount = data.Discount;
        // Only a discount strictly between 0 and 1 shows a tag and a reduced price; any other
        // value shows the full price.
        if (discount > 0 && discount < 1)
        {
            var priceTags = GContext.container.Resolve<Tables>()
                                    .TbStoreConfig.Get(1)
                                    .PriceTag;
            if (!Mathf.Approximately(discount, 1f))
            {
                float i = 0;
                int tagJudge = 0;
                // Finds the first tag whose range (previous tag, tag] holds discount × 10. With
                // tags 3, 5 and 8 and a discount of 0.45, the value 4.5 fails the range (0, 3] and
                // succeeds at (3, 5], so tagJudge is 1 and the second child is used.
                foreach (var tag in priceTags)
                {
                    if (discount *  10> i && discount *  10 <= tag)
                    {
                        break;
                    }

                    tagJudge += 1;
                    i = tag;
                }

                // When no tag matches, tagJudge equals the tag count; this is logged and no tag
                // is shown.
                if (tran_tag.childCount <= tagJudge)
                {
                    Debug.LogError(
                        $"[ItemShopSlot::RefreshView] tagJudge {tagJudge} exceeds tagsCount {tran_tag.childCount}");
                }
                else
                {
                    tran_tag.gameObject.SetActive(true);
                    var tagObj = tran_tag.GetChild(tagJudge);
                    tagObj.gameObject.SetActive(true);
                    tagObj.GetChild(0).GetComponent<TMP_Text>()
                          .text = ConvertTools.GetNumberString3(discount);
                }
            }
            // The shown price is Price × Discount with no decimals; 120 × 0.5 shows 60.
            text_price.text = (data.Price * data.Discount).ToString("F0");
        }
        else
        {
            text_price.text = data.Price.ToString("F0");
        }
        var mapData = GContext.container.Resolve<Tables>().TbMapData.Get(curMapID);
        OnChangeMapID(new SChangeFishCardMapEvent(){MapData = mapData});
    }

    /// <summary>
    /// Resolves the map-specific fish-card item from the row's base ItemID and the map id. It
    /// stores _itemID for OnBuy and _mapID for Start's filter.
    /// </summary>
    public void OnChangeMapID(SChangeFishCardMapEvent data)
    {
        int itemID = GContext.container
                             .Resolve<PlayerItemData>()
                             .GetFishCardItemIdByItemIDAndMapId(_shopToken.ItemID, data.MapData.ID);
        _rewardItem.SetData(new ItemData()
        {
            count = _shopToken.Number,
            id = itemID
        });
        txt_mapName.text = LocalizationMgr.GetText(data.MapData.Name_l10n_key);
        _itemID = itemID;
        _mapID = data.MapData.ID;
        string bgStr = data.MapData.Bg;
        GContext.container.Resolve<IUIService>().SetImageSprite(bg, bgStr, "");
    }

    private void OnBuy()
    {
        // A Discount of 0 counts as no discount, so the full price is charged.
        float discount = _shopToken.Discount == 0 ? 1f : _shopToken.Discount;
        float priceDiscount = _shopToken.Price * discount;
        if (GContext.container.Resolve<PlayerData>().diamond >= priceDiscount)
        {

            ItemData addItem = new ItemData
            {
                id = _itemID,
                count = _shopToken.Number,
            };
            // The int cast drops any fraction of the discounted price, while the check above
            // compares against the unrounded float.
            GContext.container.Resolve<PlayerData>().AddDiamond(-(int)priceDiscount);
            GContext.Publish(new ShowData(new() { addItem }, RewardType.NormalOne));
            GContext.container.Resolve<PlayerItemData>().AddItem(addItem, false);
            GContext.Publish(new ShowData());
            using (GEvent gEvent = GEvent.GameEvent("resource_shop"))
            {
                // change_type 3 marks a fish-card purchase, and the resolved map-specific id is
                // reported as item_id.
                gEvent.AddContent("cost_diamond_count",  priceDiscount)
                      .AddContent("change_type", 3)
                      .AddContent("change_num", _shopToken.Number)
                      .AddContent("item_id", _itemID);
            }
        }
        else
        {
            ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_59"));
        }
    }
    
    /// <summary>
    /// Shared message between the map picker and these slots; IsConfirm gates whether shop slots
    /// react to it.
    /// </summary>
    public struct SChangeFishCardMapEvent
    {
        public bool IsConfirm;
        public MapData MapData;
    }

    private void OnDestroy()
    {
        // Ends the map-change subscription and removes the buy listener added in Start.
        _disposables.Dispose();
        btn_buy1.onClick.RemoveAllListeners();
    }
}
