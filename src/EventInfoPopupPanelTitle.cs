/*
 * Fills an event info header from the item table entry for eventItemID: its icon plus two
 * localized lines that embed the item's name.
 */
using asap.core;
using asap.core;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class EventInfoPopupPanelTitle : MonoBehaviour
{
    public Image icon;
    public TMP_Text text_info;
    public TMP_Text text_tips;

    public int eventItemID;
    void Start()
    {
        var item = GContext.Resolve<cfg.Tables>().TbItem.GetOrDefault(eventItemID);
        // An unknown ID leaves the header as authored in the prefab.
        if (item == null)
            return;
        var uiService = GContext.Resolve<IUIService>();
        uiService.SetImageSprite(icon, item.Icon);
        string name = LocalizationMgr.GetText(item.Name_l10n_key);
        text_info.text = LocalizationMgr.GetFormatTextValue("UI_EventSandDigPanel_4", name);
        text_tips.text = LocalizationMgr.GetFormatTextValue("UI_EventSandDigPanel_7",name);
    }
}
