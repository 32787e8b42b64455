/*
 * Displays one turntable reward slot for a WheelDrop: it resolves the drop to an item, shows its
 * count and either a plain icon or three-layer card art, and, when preWheelDrop is set, marks the
 * slot as new or improved compared with it. Callers assign wheelDrop, and optionally preWheelDrop,
 * after Awake and then call Init, which picks the drop ID and calls UpDisplay. Tapping the slot
 * shows item tips.
 */
using asap.core;
using cfg;
using GameCore;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TurntablelInfoRewardItem : MonoBehaviour
{
    public WheelDrop wheelDrop;
    public WheelDrop preWheelDrop = null;
    Image icon;
    protected TMPro.TMP_Text text_num;
    public int orignalNum;
    protected ItemData itemData;

    GameObject newitem;
    GameObject arrow;

    Button btn_click;

    Image icon_card;
    Image logo;
    Image card_num;

    public int rewardMulti = 1;

    private void Awake()
    {
        // Awake clears any serialized value, so wheelDrop must be assigned afterwards and before
        // Init.
        wheelDrop = null;
        text_num = this.transform.Find("text_num").GetComponent<TMPro.TMP_Text>();
        icon = transform.Find("icon").GetComponent<Image>();
        newitem = transform.Find("new").gameObject;
        arrow = transform.Find("arrow").gameObject;
        icon_card = transform.Find("icon_card").GetComponent<Image>();
        logo = transform.Find("icon_card/logo").GetComponent<Image>();
        card_num = transform.Find("icon_card/num").GetComponent<Image>();

        // GetComponent returns null when there is no Button, which Start checks before wiring the
        // click.
        btn_click = this.GetComponent<Button>();
    }

    void Start()
    {
        if (btn_click != null)
        {
            btn_click.onClick.AddListener(OnClick);
        }
    }

    void OnClick()
    {
        // itemData stays null until Init runs, and an id of 0 has no tips to show.
        if (itemData == null || itemData.id == 0)
            return;
        GContext.container.Resolve<PlayerItemData>().ShowItemTips(itemData.id, transform);
    }

    public void Init()
    {
        int dropId = wheelDrop.DropID;
        // While freecount is above zero the extra drop is used and its count is always shown;
        // otherwise the count is hidden for Type 9 drops.
        if (GContext.container.Resolve<FishingEventData>().freecount > 0)
        {
            dropId = wheelDrop.ExtraDropID;
            text_num.gameObject.SetActive(true);
        }
        else
        {
            if (wheelDrop.Type == 9)
            {
                text_num.gameObject.SetActive(false);
            }
            else
            {
                text_num.gameObject.SetActive(true);
            }
        }
        itemData = GContext.container.Resolve<PlayerItemData>().GetItemDataOne(dropId);

        // The item count is truncated to int for display.
        orignalNum = (int)itemData.count;
        UpDisplay();
    }
    public void UpDisplay()
    {
        arrow.SetActive(false);
        newitem.SetActive(false);
        text_num.text = ConvertTools.GetNumberString(orignalNum);
        Item item = GContext.container.Resolve<Tables>().TbItem.Get(itemData.id);
        // Type 5 items use card art: the list from the matching table must hold at least three
        // names, applied to icon_card, logo and card_num in that order.
        if (item.Type == 5)
        {
            IUIService ser = GContext.container.Resolve<IUIService>();
            List<string> icons;
            if (item.SubType == 1)
            {
                icons = GContext.container.Resolve<Tables>().TbFishCardDrop.GetOrDefault(item.RedirectID).BgNameList;
            }
            else
            {
                icons = GContext.container.Resolve<Tables>().TbGeneralCardWeight.GetOrDefault(item.RedirectID).BgNameList;
            }
            ser.SetImageSprite(icon_card, icons[0], BasePanel.PanelName);
            ser.SetImageSprite(logo, icons[1], BasePanel.PanelName);
            ser.SetImageSprite(card_num, icons[2], BasePanel.PanelName);
            
            icon_card.gameObject.SetActive(true);
            icon.gameObject.SetActive(false);
        }
        else
        {
            icon_card.gameObject.SetActive(false);
            icon.gameObject.SetActive(true);
            GContext.container.Resolve<IUIService>().SetImageSprite(icon, item.Icon, BasePanel.PanelName);
        }

        if (preWheelDrop != null)
        {
            // The same freecount rule as Init is applied, so both drops are compared under the
            // same mode.
            int drop = preWheelDrop.DropID;
            if (GContext.container.Resolve<FishingEventData>().freecount > 0)
            {
                drop = preWheelDrop.ExtraDropID;
            }
            ItemData preItem = GContext.container.Resolve<PlayerItemData>().GetItemDataOne(drop);

            // Example: a previous drop of 100 of an item against 150 of the same item shows the
            // arrow; a different item shows the new badge; an equal count shows neither.
            if (itemData.id != preItem.id)
            {
                newitem.SetActive(true);
            }
            else
            {
                if (itemData.count > preItem.count)
                {
                    arrow.SetActive(true);
                }
            }
        }

    }
}
