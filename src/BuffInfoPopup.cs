/*
 * Fills one buff detail view with a localized title, description, remaining time and icon for a
 * FishBuff. InitPanel starts from the plain localized strings. It then reformats the description
 * with values from the buff's parameter type, mostly a bonus shown as a percentage. For the
 * collection-target weight type, it also puts the target fish's name into the title and
 * description and uses the event's buff icon. FishingBuffInfoPopupPanel picks which instance of
 * this view to show and sets its time text.
 */
using cfg;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class BuffInfoPopup : MonoBehaviour
{
    public TMP_Text text_title;
    public TMP_Text text_time;
    public Image icon;
    public TMP_Text text_content;

    private int buffId;

    /// <summary>
    /// Unity calls Reset in the editor, which fills the public references from fixed child paths.
    /// </summary>
    private void Reset()
    {
        text_title = transform.Find("text_title").GetComponent<TMP_Text>();
        text_time = transform.Find("bg_time/text_time").GetComponent<TMP_Text>();
        icon = transform.Find("btn_buff/Ani_Container/icon").GetComponent<Image>();
        text_content = transform.Find("text_content").GetComponent<TMP_Text>();
    }

    public void InitPanel(FishBuff buff)
    {
        // A hook for subclasses, called before any text is set; here it does nothing.
        SetBuffPanel(buff);
        buffId = buff.ID;

        string title = LocalizationMgr.GetText(buff.Title_l10n_key);
        string content = LocalizationMgr.GetText(buff.Desc_l10n_key);

        string iconPath = buff.Icon;

        // Only the first matching parameter type applies. A type not listed keeps the plain
        // localized description.
        if (buff.BuffParam is ExtraGold extraGold)
        {
            content = LocalizationMgr.GetFormatTextValue(buff.Desc_l10n_key, extraGold.Param.ToPercentageString());
        }
        else if (buff.BuffParam is CollectionTargetExtraPoint collectionTargetExtraPoint)
        {
            var fishName = "";
            // The fish name stays empty when no collecting target is set, so the description still
            // formats.
            var targetInit = GContext.container.Resolve<FishingEventData>().collectingTargetInit;
            if (targetInit != null)
            {
                fishName = targetInit.Title_l10n_key;
                fishName = LocalizationMgr.GetText(fishName);
            }
            content = LocalizationMgr.GetFormatTextValue(buff.Desc_l10n_key,
                collectionTargetExtraPoint.Param.ToPercentageString(), fishName);
        }
        else if (buff.BuffParam is SpMapExtraPoint spMapExtraPoint)
        {
            content = LocalizationMgr.GetFormatTextValue(buff.Desc_l10n_key, spMapExtraPoint.Param.ToPercentageString());
        }
        else if (buff.BuffParam is SuperBomb superBomb)
        {
            content = LocalizationMgr.GetFormatTextValue(buff.Desc_l10n_key, superBomb.CashBonus.ToPercentageString());
        }
        else if (buff.BuffParam is SuperRob superRob)
        {
            content = LocalizationMgr.GetFormatTextValue(buff.Desc_l10n_key, superRob.CashBonus.ToPercentageString());
        }
        else if (buff.BuffParam is SuperHunt superHunt)
        {
            content = LocalizationMgr.GetFormatTextValue(buff.Desc_l10n_key, superHunt.CashBonus.ToPercentageString());
        }
        else if (buff.BuffParam is CollectionTargetWeight collectionTargetWeight)
        {
            string fishName = "";

            var event_data = GContext.container.Resolve<FishingEventData>()
                .collectingTargetInit;
            if (event_data != null)
            {
                if (event_data.FishingExtraDrop is ETKeepsake eTKeepsake)
                {
                    // TargetFishIndex counts from 1, so index 1 reads the first fish in the
                    // keepsake list.
                    var fishID = eTKeepsake.FishIDList[collectionTargetWeight.TargetFishIndex - 1];
                    fishName = LocalizationMgr.GetText(GContext.container.Resolve<Tables>().TbItem.GetOrDefault(fishID).Name_l10n_key);
                    // The icon changes only when the event has a keepsake drop; otherwise the
                    // buff's own icon is kept.
                    iconPath = event_data.BuffIcon;
                }
            }

            title = LocalizationMgr.GetFormatTextValue(buff.Title_l10n_key, fishName);
            content = LocalizationMgr.GetFormatTextValue(buff.Desc_l10n_key, fishName);

        }
        else if (buff.BuffParam is ConstructionCost constructionCost)
        {
            content = LocalizationMgr.GetFormatTextValue(buff.Desc_l10n_key, constructionCost.Param.ToPercentageString());

        }
        else if (buff.BuffParam is SuperSavingPot superSaving)
        {
            content = LocalizationMgr.GetFormatTextValue(buff.Desc_l10n_key, superSaving.Param.ToPercentageString());

        }
        else if (buff.BuffParam is Event1v1RodBuff event1v1RodBuff)
        {
            content = LocalizationMgr.GetFormatTextValue(buff.Desc_l10n_key, event1v1RodBuff.Param.ToPercentageString());
        }

        text_title.text = title;
        text_content.text = content;
        // An empty icon path leaves the sprite that is already on the image.
        if (!string.IsNullOrEmpty(iconPath))
        {
            GContext.container.Resolve<IUIService>().SetImageSprite(icon, iconPath);
        }
    }

    protected virtual void SetBuffPanel(FishBuff buff) { }

    public void SetBuffTime(string str)
    {
        text_time.text = str;
    }

}
