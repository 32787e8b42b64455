/*
 * Fills the airdrop intro and details widgets from the TbAirDrop table and shows one details page
 * at a time. Init gathers paired children named content1..contentN and airdrop1..airdropN, where N
 * is the child count of "content". It then writes each table row's ID, localized name and drop
 * rewards into the widgets at the same position. Show makes only the chosen details page visible;
 * the popup and home panels call Init once and Show for each change of page.
 */
using asap.core;
using cfg;
using GameCore;
using System.Collections.Generic;
using UnityEngine;

public class AirdropBetPanel : MonoBehaviour
{
    public List<AirdropIntroItem> introItem;
    public List<AirdropDetailsItem> detailsItem;
    private PlayerItemData playerItemData;
    public void Init()
    {
        playerItemData = GContext.container.Resolve<PlayerItemData>();
        Transform content = this.transform.Find("content");
        Transform airdrop = this.transform.Find("airdrop");
        var childCount = content.childCount;
        introItem = new List<AirdropIntroItem>(childCount);
        detailsItem = new List<AirdropDetailsItem>(childCount);
        // Child names are one-based, so the loop runs from 1 to childCount inclusive.
        for (int i = 1; i <= childCount; i++)
        {
            introItem.Add(content.Find(string.Format("content{0}", i)).GetComponent<AirdropIntroItem>());
            detailsItem.Add(airdrop.Find(string.Format("airdrop{0}", i)).GetComponent<AirdropDetailsItem>());
        }

        Tables _tables = GContext.container.Resolve<Tables>();
        List<AirDrop> TbList = _tables.TbAirDrop.DataList;
        var ui = GContext.container.Resolve<IUIService>();

        // Row i fills the widgets at index i, so table order decides which page each row lands on.
        for (int i = 0; i < TbList.Count; i++)
        {
            var item = TbList[i];
            introItem[i].text_num.text = string.Format("x{0}", item.ID);
            introItem[i].text_title.text = LocalizationMgr.GetText(item.Name_l10n_key);
            detailsItem[i].text_title.text = string.Format("x{0}", item.ID);
            ShowRewardItems(detailsItem[i].rewardItems, item.DropID);
        }
    }


    /// <summary>
    /// Each reward slot takes the drop id at its own position; slots with no matching drop id are
    /// hidden.
    /// </summary>
    private void ShowRewardItems(List<RewardItemNew> rewardItems, List<int> dropId)
    {
        for (int i = 0; i < rewardItems.Count; i++)
        {
            RewardItemNew rewardItemNew = rewardItems[i];
            if (dropId.Count > i)
            {
                List<ItemData> fishingWeaponPoolData = playerItemData.GetItemDataByDropId(dropId[i]);
                rewardItemNew.SetData(fishingWeaponPoolData[0], true, false, false);
                // With several items the text shows a range: the lower figure is the smallest
                // single count and the upper is the sum of all counts, e.g. counts 5, 3 and 10
                // give "3-18" before number formatting.
                if (fishingWeaponPoolData.Count > 1)
                {
                    float min = fishingWeaponPoolData[0].count;
                    float max = fishingWeaponPoolData[0].count;
                    for (int j = 1; j < fishingWeaponPoolData.Count; j++)
                    {
                        if (fishingWeaponPoolData[j].count < min)
                        {
                            min = fishingWeaponPoolData[j].count;
                        }
                        max += fishingWeaponPoolData[j].count;
                    }
                    rewardItemNew.text_num.text = ConvertTools.GetNumberString((int)min) + "-" + ConvertTools.GetNumberString((int)max);
                }
                rewardItemNew.gameObject.SetActive(true);
            }
            else
            {
                rewardItemNew.gameObject.SetActive(false);
            }
        }
    }

    public void Show(int index)
    {
        // Only the details page at index is active; an index outside the list hides them all.
        for (int i = 0; i < detailsItem.Count; i++)
        {
            detailsItem[i].gameObject.SetActive(i == index);
        }
    }
}
