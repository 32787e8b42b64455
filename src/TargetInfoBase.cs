/*
 * Fills one info section of the popup from an extra-drop config, with one SetData overload per
 * config type. Each overload activates the section and writes into the images and texts lists
 * assigned on the component. ETDropByFish picks the entry for the current map and shows fish
 * portraits and bonus counts through SetShowUI. ETDropAfterDrop shows each drop's first
 * probability as a percentage. ETNewItem shows the new item's fish portrait and its first bonus
 * count.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TargetInfoBase : MonoBehaviour
{
    public List<Image> icon_target = new List<Image>();
    public List<Image> images;

    public List<TMPro.TMP_Text> texts;

    private cfg.MapFishList mapFishList;

    private List<cfg.FishData> _fishDatas;


    /// <summary>
    /// Resolved from the container on every access rather than cached.
    /// </summary>
    private cfg.Tables _tables => GContext.container.Resolve<cfg.Tables>();

    public void SetData(cfg.ETDropByFish eTDropByFish)
    {
        this.gameObject.SetActive(true);
        var extraDropList = eTDropByFish.ExtraDropList;

        FishingData fishingData = GContext.container.Resolve<FishingData>();

        // The first entry whose MapID equals the current map wins. If none matches, the section
        // stays active but unfilled.
        for (int i = 0; i < extraDropList.Count; i++)
        {
            if (extraDropList[i].MapID == fishingData.MapId)
            {
                mapFishList = extraDropList[i];

                SetShowUI();

                this.gameObject.SetActive(true);
                return;
            }
        }
    }

    public void SetData(cfg.ETDropAfterDrop eTDropAfterDrop)
    {
        this.gameObject.SetActive(true);
        var extraDropList = eTDropAfterDrop.ExtraDropList;

        for (int i = 0; i < extraDropList.Count; i++)
        {
            var drop = _tables.TbDrop[extraDropList[i]];

            // texts is indexed in step with ExtraDropList, one label per drop.
            texts[i].text = drop.DropList.DropProbList[0].ToPercentageString();
        }
    }

    public void SetData(cfg.ETNewItem eTNewItem)
    {
        this.gameObject.SetActive(true);

        var item = _tables.TbItem[eTNewItem.NewItemID[0]];
        // The item's RedirectID is the key into TbFishData for the portrait.
        var fishData = _tables.TbFishData[item.RedirectID];
        GContext.container.Resolve<IUIService>().SetImageSprite(images[0], fishData.Portrait, BasePanel.PanelName);


        var extraDropID = eTNewItem.ExtraDropList[0];
        var drop = _tables.TbDrop[extraDropID];
        texts[0].text = string.Format("+{0}", drop.DropList.DropCountList[0]);

    }

    private void SetShowUI()
    {
        var fishIDs = mapFishList.FishIDList;
        var dropIDs = mapFishList.DropIDList;

        cfg.FishData fishData;

        // Rebuilt on each call, so it holds only the current map's fish.
        _fishDatas = new List<cfg.FishData>();
        // The loop count comes from images.Count, so that many fish and drop IDs are read. They
        // are matched by index with images and texts.
        for (int i = 0; i < images.Count; i++)
        {
            fishData = _tables.TbFishData[fishIDs[i]];
            _fishDatas.Add(fishData);
            GContext.container.Resolve<IUIService>().SetImageSprite(images[i], fishData.Portrait, BasePanel.PanelName);

            var drop = _tables.TbDrop[dropIDs[i]];
            texts[i].text = string.Format("+{0}", drop.DropList.DropCountList[0]);
        }
    }
}
