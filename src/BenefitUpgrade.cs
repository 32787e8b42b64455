/*
 * Fills a level-up popup for one granted item: it shows the item's name, icon and a
 * before-to-after value, and closes itself when the item is unknown. Awake looks up the child
 * widgets, Start wires the receive button and calls ShowPanel, and every close path goes through
 * OnClickClose, which publishes a destroy request rather than destroying the object itself.
 */
using asap.core;
using cfg;
using game;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class BenefitUpgrade : MonoBehaviour {
    public Button btnClose;
    public ItemData itemData;
    public Image icon;
    private TMP_Text text_name;
    private TMP_Text text_num_before;
    private TMP_Text text_num_after;

    private void Awake() {
        text_name = transform.Find("bg_info/text_name").GetComponent<TMP_Text>();
        // Overwrites any button assigned in the Inspector with the one at this fixed child path.
        btnClose = transform.Find("reward/btn_receive/btn_green").GetComponent<Button>();
        icon = transform.Find("icon").GetComponent<Image>();
        text_num_before = transform.Find("bg_info/change/text_num_before").GetComponent<TMP_Text>();
        text_num_after = transform.Find("bg_info/change/text_num_after").GetComponent<TMP_Text>();
    }

    // Start is called before the first frame update
    void Start() {
        btnClose.onClick.AddListener(OnClickClose);
        ShowPanel();
    }
    

    /// <summary>
    /// Runs once from Start, so itemData must already be set by whoever spawned the panel.
    /// </summary>
    private void ShowPanel() {
        var item = GContext.container.Resolve<Tables>().TbItem.GetOrDefault(itemData.id);
        // An id missing from TbItem closes the panel straight away instead of showing empty
        // fields.
        if (item == null) {
            OnClickClose();
            return;
        }
        if (item.Type == ItemType.Benefit) {
            // For benefit items the granted count is used as a level index into BenefitsValue and
            // is clamped to the last entry. For example, with 5 values and a count of 7, levelAdd
            // becomes 4 and the panel shows values[3] going to values[4].
            var levelAdd = (int)itemData.count;
            var benefits = GContext.container.Resolve<Tables>().TbBenefits.GetOrDefault(item.SubType);
            if (levelAdd >= benefits.BenefitsValue.Count) {
                levelAdd = benefits.BenefitsValue.Count - 1;
            }

            float after = benefits.BenefitsValue[levelAdd];
            float before = benefits.BenefitsValue[levelAdd-1];
            // Subtypes 3, 4 and 7 are shown as whole numbers, and all other benefit subtypes are
            // shown as percentages.
            if (item.SubType == 3 || item.SubType == 4 || item.SubType == 7) {
                text_num_before.text = before.ToString("F0");
                text_num_after.text = after.ToString("F0");
            }
            else {
                text_num_before.text = before.ToPercentageString();
                text_num_after.text = after.ToPercentageString();
            }
        }
        else {
            // Reads the player's total after the grant, so the "before" value is that total minus
            // the granted count. For example, holding 30 after a grant of 10 shows "20%" going to
            // "30%".
            var newValue = (int)GContext.container.Resolve<PlayerItemData>().GetItemCount(itemData.id);
            text_num_before.text = $"{newValue - itemData.count}%";
            text_num_after.text = $"{newValue }%";
        }
        
        if (item != null) {
            text_name.text = LocalizationMgr.GetText(item.Name_l10n_key);
            GContext.container.Resolve<IUIService>().SetImageSprite(icon, item.Icon, BasePanel.PanelName);
        }
        else {
            OnClickClose();
        }
    }

    private void OnClickClose() {
        // Asks a listener elsewhere to tear the reward display down; this component never destroys
        // itself.
        GContext.Publish(new game.ShowData(RewardType.Destroy, 0, ""));
    }

}
