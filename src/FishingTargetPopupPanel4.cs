/*
 * Popup variant for ETNewItem extra drops. It shows the token icon, the bonus count of the first
 * extra drop, the new item's name, and how many of that item the player has caught. Awake caches
 * its own references and then calls base.Awake. The base Init calls SetTargetExtra after filling
 * the shared header and timer.
 */
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class FishingTargetPopupPanel4 : FishingTargetPopupPanelBase
{
    private TMP_Text text_num;
    private Image icon_target;

    private TMP_Text text_name;
    private TMP_Text text_catch;
    private GameObject text_nofound;
    protected override void Awake()
    {
        text_num = transform.Find("root/target_info/info/text_num").GetComponent<TMP_Text>();
        icon_target = transform.Find("root/target_info/info/text_num/icon_target").GetComponent<Image>();

        text_name = transform.Find("root/target_info/card_info/card_1/bg/info/text_name").GetComponent<TMP_Text>();
        text_catch = transform.Find("root/target_info/card_info/card_1/bg/info/text_catch").GetComponent<TMP_Text>();
        text_nofound = transform.Find("root/target_info/card_info/card_1/bg/info/text_nofound").gameObject;
        base.Awake();
    }
    protected override void SetTargetExtra(string icon)
    {
        //set up icon
        var tables = GContext.container.Resolve<cfg.Tables>();
        IUIService _uiService = GContext.container.Resolve<IUIService>();

        // The token icon is set even when the extra drop is not an ETNewItem.
        _uiService.SetImageSprite(icon_target, icon);

        //set up text
        var extraDrop = _fishingEventData.GetEventTargetExtraDrop();

        // For any other drop type, or none, the number, name and catch texts are left unchanged.
        if (extraDrop != null && extraDrop is cfg.ETNewItem)
        {
            cfg.ETNewItem eTNewItem = extraDrop as cfg.ETNewItem;
            var extraDropID = eTNewItem.ExtraDropList[0];
            var drop = GContext.container.Resolve<cfg.Tables>().TbDrop[extraDropID];
            // Only the first extra drop ID and the first count of its drop list are used; a count
            // of 3 shows as "+3".
            text_num.text = string.Format("+{0}", drop.DropList.DropCountList[0]);

            //set up name
            var newItemID = eTNewItem.NewItemID[0];
            var item = tables.TbItem[newItemID];

            //set up catch
            int cacthCount = _fishingEventData.GetEtDropAfterDropDic(item.RedirectID);

            // Catches are counted by the item's RedirectID.
            text_name.text = LocalizationMgr.GetText(item.Name_l10n_key) + ":";
            // A count of zero shows only the not-found marker, and a positive count shows only the
            // catch text. A negative count would hide both.
            text_catch.gameObject.SetActive(cacthCount > 0);
            text_catch.text = LocalizationMgr.GetFormatTextValue("UI_FishingTargetPopupPanel_Advanced_3", cacthCount);

            text_nofound.SetActive(cacthCount == 0);
        }
    }
}
