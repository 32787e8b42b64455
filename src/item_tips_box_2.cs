/*
 * Fills the tooltip for a box item with the header icon, name and description, and puts the
 * displayed items of its drop package in the reward slots. Unlike item_tips_box, it shows no count
 * and no chances.
 */
using cfg;
using GameCore;
using UnityEngine;
using TMPro;
using System.Linq;
using UnityEngine.UI;
public class item_tips_box_2 : MonoBehaviour
{
    public RewardItemNew rewardItemNew;
    public TMP_Text text_name;
    public TMP_Text text_desc;
    public Image bg_name;
    public RewardItemNew[] rewardItemNews;

    public GameObject[] empty;

    public void Show(Item item,double count)
    {
        rewardItemNew.SetData(item, 1, false, false);
        rewardItemNew.text_num.gameObject.SetActive(false);
        text_name.text = LocalizationMgr.GetText(item.Name_l10n_key);
        text_desc.text = LocalizationMgr.GetText(item.Desc_l10n_key);
        var table = GContext.container.Resolve<Tables>().TbItemDropPackage.GetOrDefault(item.RedirectID);
        var idMap = GContext.container.Resolve<PlayerItemData>().ShowItemDropPackage(table);
        for (int i = 0; i < rewardItemNews.Length; i++)
        {
            if (i < table.ItemDisplay.Count)
            {
                // idMap must have an entry for every displayed index, since it is read at the same
                // i as ItemDisplay.
                empty[i].SetActive(false);
                rewardItemNews[i].SetData(table.ItemDisplay[i], idMap[i], false);
            }
            else
            {
                rewardItemNews[i].gameObject.SetActive(false);
                // The placeholder is hidden in both branches, so slots past the displayed items
                // simply vanish.
                empty[i].SetActive(false);
            }
        }
    }
}
