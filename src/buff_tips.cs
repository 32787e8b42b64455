/*
 * Fills a buff tooltip from a FishBuff: the localized title and description, the buff icon, and a
 * time line that callers set separately through SetBuffTime. The description is formatted with
 * values read from the buff's parameter type, mostly a percentage string. Parameter types not
 * matched here keep the plain localized description.
 */
using asap.core;
using cfg;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class buff_tips : MonoBehaviour
{
    public TMP_Text buff_time;
    public TMP_Text buff_name;
    public TMP_Text buff_content;
    public Image buff_icon;

    public int buffId;
    /// <summary>
    /// buffId records which buff this tooltip currently shows.
    /// </summary>
    public void InitPanel(FishBuff buff)
    {
        buffId = buff.ID;
        string title = GameCore.LocalizationMgr.GetText(buff.Title_l10n_key);
        string desc = GameCore.LocalizationMgr.GetText(buff.Desc_l10n_key);
        var icon = buff.Icon;

        // The cases test BuffParam by type in order, and at most one applies.
        if (buff.BuffParam is ExtraGold)
        {
            var param = buff.BuffParam as ExtraGold;
            desc = GameCore.LocalizationMgr.GetFormatTextValue(buff.Desc_l10n_key, param.Param.ToPercentageString());
        }
        else if (buff.BuffParam is CollectionTargetExtraPoint)
        {
            var name = "";
            // Also passes the current collection target's title; it stays empty when FishingEventData
            // holds no collectingTargetInit.
            var init = GContext.Resolve<FishingEventData>().collectingTargetInit;
            if (init != null)
            {
                name = init.Title_l10n_key;
                name = GameCore.LocalizationMgr.GetText(name);
            }
            var param = buff.BuffParam as CollectionTargetExtraPoint;
            desc = GameCore.LocalizationMgr.GetFormatTextValue(buff.Desc_l10n_key, param.Param.ToPercentageString(), name);
        }
        else if (buff.BuffParam is SpMapExtraPoint)
        {
            var param = buff.BuffParam as SpMapExtraPoint;
            desc = GameCore.LocalizationMgr.GetFormatTextValue(buff.Desc_l10n_key, param.Param.ToPercentageString());
        }
        else if (buff.BuffParam is CollectionTargetWeight)
        {
            // The fish name is looked up only when the current collecting target drops an
            // ETKeepsake. TargetFishIndex counts from 1, so index 2 reads FishIDList[1]. The name
            // goes into both title and description, and the target's BuffIcon replaces the buff's
            // own icon. With no matching target, both are formatted with an empty name.
            var name = "";
            var param = buff.BuffParam as CollectionTargetWeight;
            var eventData = GContext.Resolve<FishingEventData>();
            var init = eventData.collectingTargetInit;
            if (init != null)
            {
                var dropdata = init.FishingExtraDrop;
                if(dropdata is ETKeepsake)
                {
                    int id = (dropdata as ETKeepsake).FishIDList[param.TargetFishIndex-1];
                    name = GameCore.LocalizationMgr.GetText(GContext.Resolve<Tables>().TbItem.GetOrDefault(id).Name_l10n_key);
                    icon = init.BuffIcon;
                }
            }
            title = GameCore.LocalizationMgr.GetFormatTextValue(buff.Title_l10n_key, name);
            desc = GameCore.LocalizationMgr.GetFormatTextValue(buff.Desc_l10n_key, name);
        }
        else if (buff.BuffParam is ConstructionCost)
        {
            var param = buff.BuffParam as ConstructionCost;
            desc = GameCore.LocalizationMgr.GetFormatTextValue(buff.Desc_l10n_key, param.Param.ToPercentageString());
        }
        //SuperBomb
        else if (buff.BuffParam is SuperBomb)
        {
            var param = buff.BuffParam as SuperBomb;
            desc = GameCore.LocalizationMgr.GetFormatTextValue(buff.Desc_l10n_key, param.CashBonus.ToPercentageString());
        }
        else if (buff.BuffParam is SuperRob)
        {
            var param = buff.BuffParam as SuperRob;
            desc = GameCore.LocalizationMgr.GetFormatTextValue(buff.Desc_l10n_key, param.CashBonus.ToPercentageString());
        }
        else if (buff.BuffParam is SuperHunt)
        {
            var param = buff.BuffParam as SuperHunt;
            desc = GameCore.LocalizationMgr.GetFormatTextValue(buff.Desc_l10n_key, param.CashBonus.ToPercentageString());
        }
        else if (buff.BuffParam is SuperSavingPot)
        {
            var param = buff.BuffParam as SuperSavingPot;
            desc = GameCore.LocalizationMgr.GetFormatTextValue(buff.Desc_l10n_key, param.Param.ToPercentageString());
        }

        buff_name.text = title;
        buff_content.text = desc;
        // With no icon, the image keeps whatever sprite it already had.
        if (!string.IsNullOrEmpty(icon))
        {
            var uiService = GContext.Resolve<IUIService>();
            uiService.SetImageSprite(buff_icon, icon);
        }
    }
    /// <summary>
    /// Only the time text changes; the other fields keep what InitPanel set.
    /// </summary>
    public void SetBuffTime(string str)
    {
        buff_time.text = str;
    }

}
