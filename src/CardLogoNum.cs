/*
 * Skins a card widget from config: Init picks a background-name list from one of two tables and
 * puts its first three sprite names on the card, logo and number images.
 */
using System.Collections.Generic;
using asap.core;
using cfg;
using UnityEngine;
using UnityEngine.UI;

public class CardLogoNum : MonoBehaviour
{
    public Image icon_card;
    public Image icon_card_logo;
    public Image icon_card_num;

    /// <summary>
    /// Editor wiring: takes the Image on this object plus those on children named logo and num,
    /// which must exist.
    /// </summary>
    private void Reset()
    {
        icon_card = GetComponent<Image>();
        icon_card_logo = transform.Find("logo").GetComponent<Image>();
        icon_card_num = transform.Find("num").GetComponent<Image>();
    }

    public void Init(Item item)
    {
        var uiService = asap.core.GContext.container.Resolve<IUIService>();
        List<string> list;
        // SubType 1 or 4 reads TbFishCardDrop and any other value reads TbGeneralCardWeight, both
        // keyed by RedirectID. The chosen BgNameList needs at least three entries, in card, logo,
        // number order.
        if (item.SubType == 1 || item.SubType ==4)
            list = asap.core.GContext.container.Resolve<Tables>().TbFishCardDrop.GetOrDefault(item.RedirectID)
                .BgNameList;
        else
            list = asap.core.GContext.container.Resolve<Tables>().TbGeneralCardWeight.GetOrDefault(item.RedirectID)
                .BgNameList;
        uiService.SetImageSprite(icon_card, list[0], BasePanel.PanelName);
        uiService.SetImageSprite(icon_card_logo, list[1], BasePanel.PanelName);
        uiService.SetImageSprite(icon_card_num, list[2], BasePanel.PanelName);
    }
}
