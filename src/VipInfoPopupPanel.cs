/*
 * Lists the VIP benefits in a popup, one row per entry of the TbVipDetails table. Awake caches the
 * tables, close button, list content and row template; Start then wires the close button and
 * builds the rows. Each row is a clone of the template with its own icon and localized text. The
 * "DailyGift" row is drawn from the item that the player's current VIP level shows as its daily
 * gift, not from the details entry itself.
 */
using asap.core;
using GameCore;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class VipInfoPopupPanel : MonoBehaviour
{
    Button btn_close;
    private GameObject scorllView;
    private GameObject item;

    private List<cfg.VipDetails> vipDetails;
    private cfg.Tables _tables;
    /// <summary>
    /// The path lookups assume the prefab hierarchy; the template row "info" sits inside the same
    /// Content object that receives the clones.
    /// </summary>
    void Awake()
    {
        _tables = GContext.container.Resolve<cfg.Tables>();
        btn_close = transform.Find("btn_close").GetComponent<Button>();
        scorllView = transform.Find("root/ScrollView_benefit/Viewport/Content").gameObject;
        item = transform.Find("root/ScrollView_benefit/Viewport/Content/info").gameObject;
    }
    void Start()
    {
        vipDetails = GContext.container.Resolve<cfg.Tables>().TbVipDetails.DataList;
        btn_close.onClick.AddListener((() =>
        {
            UIManager.Instance.DestroyUI(UITypes.VipInfoPopupPanel);
        }));
        LoadScrollView();
    }

    private void LoadScrollView()
    {
        // Hiding the template keeps it from showing as an extra empty row; each clone is switched
        // back on after it is made.
        item.SetActive(false);
        
        for (int i = 0; i < vipDetails.Count; i++)
        {
            // Instantiate with a parent appends the clone as the last child, so rows appear in the
            // table's DataList order.
            var temp = GameObject.Instantiate(item, scorllView.transform);
            temp.SetActive(true);
            Image icon = temp.transform.Find("icon").GetComponent<Image>();
            TMPro.TMP_Text text_info = temp.transform.Find("text_info").GetComponent<TMPro.TMP_Text>();

            if (vipDetails[i].ID == "DailyGift")
            {
                // Looks up the TbVipLevel row for the player's vip value to find which item to
                // show as that level's daily gift.
                var vipLevel = _tables.TbVipLevel.GetOrDefault(GContext.container.Resolve<PlayerData>().vip);
                // This local item is the item config row; the template GameObject field of the
                // same name is not used inside this block.
                var item = _tables.TbItem.Get(vipLevel.DailyGiftDisplay);
                // Sprites are loaded under VipPopupPanel's panel name rather than this popup's.
                GContext.container.Resolve<IUIService>().SetImageSprite(icon, item.Icon, VipPopupPanel.PanelName);
                text_info.text = LocalizationMgr.GetText(item.Name_l10n_key);
            }
            else
            {
                GContext.container.Resolve<IUIService>().SetImageSprite(icon, vipDetails[i].Image, VipPopupPanel.PanelName);
                text_info.text = LocalizationMgr.GetText(vipDetails[i].Desc_l10n_key);

            }
           
        }
        
    }

   
}
