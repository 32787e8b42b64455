/*
 * Shows one rod card with a background chosen by quality, the rod's avatar and its collection
 * bonus as a percent. An empty mask covers the card when the rod is locked, and the card is filled
 * only through SetData.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using asap.core;

public class enhance_tips_item : MonoBehaviour
{
    private UnityEngine.UI.Image bg;
    private UnityEngine.UI.Image img_icon;
    private TMP_Text text_enhance;
    private GameObject mask_empty;

    void Awake()
    {
        bg = transform.Find("bg").GetComponent<Image>();
        img_icon = transform.Find("img_map").GetComponent<Image>();
        text_enhance = transform.Find("text_enhance").GetComponent<TMP_Text>();
        mask_empty = transform.Find("mask_empty").gameObject;
    }

    /// <summary>
    /// Indexed by Quality minus one, so qualities 1 and 2 both use blue and Quality must be 1 to 4.
    /// </summary>
    string[] sp_rod_card = { "sp_rod_card_blue", "sp_rod_card_blue", "sp_rod_card_purple", "sp_rod_card_yellow" };
    public void SetData(RodItemData rodItemData)
    {
        GContext.container.Resolve<IUIService>().SetImageSprite(bg, sp_rod_card[rodItemData.config.Quality - 1], BasePanel.PanelName);
        GContext.container.Resolve<IUIService>().SetImageSprite(img_icon, rodItemData.config.Avatar, BasePanel.PanelName);
        text_enhance.text = rodItemData.config.CollectionReward.ToString("0%");
        // The mask covers rods the player does not own.
        mask_empty.SetActive(rodItemData.isLock == true);
    }
}
