/*
 * A popup that explains the partner event's wheel ticket. Start wires the close button to destroy
 * the panel and resolves the config tables, event data and UI service. It then reads the ticket
 * item id from the event's main config row and shows that item's icon, along with two localized
 * texts built from its name.
 */
using asap.core;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using Vector2 = UnityEngine.Vector2;

public class EventPartnerFishbowlInfoPopupPanel : MonoBehaviour
{
    [SerializeField] private Image rewardIcon;
    [SerializeField] private TMP_Text text_info;
    [SerializeField] private TMP_Text text_tips;
    [SerializeField] private Button btnClose;

    private cfg.Tables _tables;
    private FishingEventData _fishingEventData;
    IUIService _uiService;
    EventPartnerData _data;

    private void Start()
    {
        btnClose.onClick.AddListener(() => { UIManager.Instance.DestroyUI(UITypes.EventPartnerInfoPopupPanel); });
        _tables = GContext.container.Resolve<cfg.Tables>();
        _data = GContext.container.Resolve<EventPartnerData>();
        _fishingEventData = GContext.container.Resolve<FishingEventData>();
        _uiService = GContext.container.Resolve<IUIService>();
        cfg.Item item = _tables.TbItem[_fishingEventData.collectingTargetInitTokenID];
        // The row is keyed by the event's RedirectId; its WheelTicket id selects the item whose
        // icon and name are shown.
        int ticketId = _tables.TbEventPartnerMain[_data.RedirectId].WheelTicket;
        item = _tables.TbItem[ticketId];
        _uiService.SetImageSprite(rewardIcon, item.Icon, "");
        string itemName = GameCore.LocalizationMgr.GetText(item.Name_l10n_key);
        // Both localized strings take the ticket item's name as their only format argument.
        text_info.text = GameCore.LocalizationMgr.GetFormatTextValue("UI_EventSandDigPanel_4", itemName);//玩法说明
        text_tips.text = GameCore.LocalizationMgr.GetFormatTextValue("UI_EventSandDigPanel_7",itemName);//玩法提示
    }
}
