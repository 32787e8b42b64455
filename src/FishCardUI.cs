/*
 * Renders one fish card: name, portrait, quality-based frame and tag, level, and a progress bar
 * toward the next level. Init sets up the static visuals and then calls SetProficiency.
 * SetProficiency can also be called on its own after an upgrade to refresh only the progress
 * parts. SetNum switches the card to a reward display with map name and count. Proficiency comes
 * from player data unless curShowNum is positive, which overrides it.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using asap.core;
using cfg;
using GameCore;

public class FishCardUI : MonoBehaviour
{
    public Image bg_card;
    public TMP_Text text_name;
    public TMP_Text text_map;
    public Image img_icon;
    public Image icon_tag;
    public Image bar;
    public GameObject up;
    public GameObject bg_bar;
    public TMP_Text text_bar;
    public TMP_Text text_level;
    public GameObject bg_num;
    public TMP_Text text_num;
    public GameObject text_empty;
    public GameObject mask_empty;
    public GameObject newGo;

    public RewardItem transfer;

    public FishData data;

    public int curProficiency;   //当前熟练度
    /// <summary>
    /// When above zero, used in place of the player's stored proficiency.
    /// </summary>
    public int curShowNum;  //当前显示数量

    public void Init()
    {
        transfer.gameObject.SetActive(false);
        text_map.gameObject.SetActive(false);
        if (data != null)
        {
            curProficiency = curShowNum > 0 ? curShowNum : GContext.container.Resolve<PlayerFishData>().GetCardDataProficiency(data.FishCardID);
            text_name.text = GameCore.LocalizationMgr.GetText(data.Name_l10n_key);
            GContext.container.Resolve<IUIService>().SetImageSprite(img_icon, data.Portrait, BasePanel.PanelName);
            // Uncollected fish (proficiency 0) show a dark, semi-transparent silhouette.
            img_icon.color = (curProficiency > 0 ? Color.white : new Color(0f, 0f, 0f, 0.6f));
            var service = GContext.container.Resolve<IUIService>();
            service.SetImageSprite(bg_card, string.Format("bg_fishcard_{0}", data.Quality), BasePanel.PanelName);
            service.SetImageSprite(icon_tag, string.Format("icon_fish_rate_tag_{0}", data.Quality), BasePanel.PanelName);
            SetProficiency();
        }
    }

    public void SetProficiency()
    {
        FishCard fishCard = GContext.container.Resolve<Tables>().TbFishCard[data.FishCardID];            //图鉴配置
        // Re-read here so a standalone call reflects changes made since Init.
        curProficiency = curShowNum > 0 ? curShowNum : GContext.container.Resolve<PlayerFishData>().GetCardDataProficiency(data.FishCardID);
        newGo.SetActive(GContext.container.Resolve<PlayerFishData>().GetDataNewFish(data.ID) && curProficiency > 0);
        // Zero proficiency means not yet collected: the empty mask and text show while the level,
        // bar and tag hide.
        mask_empty.SetActive(curProficiency == 0);
        text_empty.SetActive(curProficiency == 0);
        bg_bar.gameObject.SetActive(curProficiency > 0);
        text_level.gameObject.SetActive(curProficiency > 0);
        icon_tag.gameObject.SetActive(curProficiency > 0);
        up.SetActive(false);

        int level = GContext.container.Resolve<PlayerFishData>().GetDataLevel(data.ID);          //当前等级
        text_level.text = level.ToString();
        bg_num.gameObject.SetActive(false);

        if (curProficiency > 0)
        {
            if (level < fishCard.MaxLevel)
            {
                // CardsRequiredList holds cumulative thresholds, the entry at index level being
                // the total needed to leave that level. E.g. [2,5,10] at level 1 with 4 points
                // gives pre 2, next 5, fill (4-2)/(5-2) = 0.67 and text "2/3".
                int nextLevelProf = fishCard.CardsRequiredList[level];      //下级所需积分
                int preLevelProf = level > 0 ? fishCard.CardsRequiredList[level - 1] : 0;  //上级所需积分
                bar.fillAmount = (float)(curProficiency - preLevelProf) / (nextLevelProf - preLevelProf);
                // Enough points to level up: the upgrade marker replaces the new marker.
                if (curProficiency >= nextLevelProf)
                {
                    up.SetActive(true);
                    newGo.SetActive(false);
                }
                text_bar.text = string.Format("{0}/{1}", curProficiency - preLevelProf, nextLevelProf - preLevelProf);
            }
            else if (level >= fishCard.MaxLevel)
            {
                bar.fillAmount = 1f;
                text_bar.text = GameCore.LocalizationMgr.GetText("UI_FishingPanel_101007");
            }
        }
        else
        {
            bar.fillAmount = 0;

        }
    }

    public void SetNum(int count)    //奖励的图鉴
    {
        text_map.gameObject.SetActive(true);
        // mapData is used without a check, so the fish's AreaID must resolve to an entry in
        // TbMapData.
        var mapData = GContext.container.Resolve<Tables>().TbMapData.GetOrDefault(data.AreaID); //地图数据
        text_map.text = GameCore.LocalizationMgr.GetText(mapData.Name_l10n_key);
        up.SetActive(false);
        bg_num.gameObject.SetActive(true);
        // e.g. a count of 3 shows "x3".
        text_num.text = string.Format("x{0}", count);
    }
}
