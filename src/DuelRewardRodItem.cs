using asap.core;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A duel side's rod card on the duel result screen: quality frame, skin avatar, level, stars and
/// the duel buff mark.
/// </summary>
public class DuelRewardRodItem : MonoBehaviour
{
    protected Image bg;
    protected Image icon;
    protected TMP_Text text_level;
    protected TMP_Text text_star;
    protected Image buff_fishingduel;

    public DuelRodItemData data { get; private set; }

    protected virtual void Awake()
    {
        bg = transform.Find("bg").GetComponent<Image>();
        icon = transform.Find("mask/icon").GetComponent<Image>();
        text_level = transform.Find("text_grade").GetComponent<TMP_Text>();
        text_star = transform.Find("bg_star/text_star").GetComponent<TMP_Text>();
        buff_fishingduel = transform.Find("buff_fishingduel").GetComponent<Image>();
    }

    /// <summary>
    /// Quality is 1-based while the card sprites are 0-based, as elsewhere for rods.
    /// </summary>
    public virtual void Init(DuelRodItemData itemData)
    {
        data = itemData;
        var uiService = GContext.Resolve<IUIService>();
        uiService.SetImageSprite(bg, Define.sp_rod_card[data.config.Quality - 1], BasePanel.PanelName);
        if (!string.IsNullOrEmpty(data.avatar))
        {
            uiService.SetImageSprite(icon, data.avatar, BasePanel.PanelName);
        }
        text_level.text = data.level.ToString();
        text_star.text = data.start.ToString();
        buff_fishingduel.gameObject.SetActive(data.isBuffDuel);
        if (data.isBuffDuel && !string.IsNullOrEmpty(data.buffIcon))
        {
            uiService.SetImageSprite(buff_fishingduel, data.buffIcon, BasePanel.PanelName);
        }
    }
}
