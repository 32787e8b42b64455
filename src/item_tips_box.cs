/*
 * Fills the tooltip for a box item whose contents come from a drop package. It shows the header
 * icon, the name and the owned count, then one slot per displayed item with its drop chance, and
 * an empty placeholder for each unused slot.
 */
using cfg;
using GameCore;
using UnityEngine;
using TMPro;
using System.Linq;
using UnityEngine.UI;

public class item_tips_box : MonoBehaviour
{
    public RewardItemNew rewardItemNew;
    public TMP_Text text_name;
    public TMP_Text text_num;
    public Image bg_name;
    public RewardItemNew[] rewardItemNews;
    public TMP_Text[] text_possibility;

    public GameObject[] empty;

    public void Show(Item item, double count)
    {
        rewardItemNew.SetData(item, 1, false, false);
        rewardItemNew.text_num.gameObject.SetActive(false);
        text_name.text = LocalizationMgr.GetText(item.Name_l10n_key);
        // The count is cast to int, so a fractional count such as 2.7 shows as 2.
        text_num.text = LocalizationMgr.GetFormatTextValue("UI_item_tips_1", ConvertTools.GetNumberString((int)count));
        var table = GContext.container.Resolve<Tables>().TbItemDropPackage.GetOrDefault(item.RedirectID);
        // idMap is read in step with table.ItemDisplay, one entry per displayed item.
        var idMap = GContext.container.Resolve<PlayerItemData>().ShowItemDropPackage(table);
        // empty is indexed by the same i, so it needs as many entries as rewardItemNews.
        // text_possibility may be shorter, which the inner check allows, and extra slots then get
        // no chance label.
        for (int i = 0; i < rewardItemNews.Length; i++)
        {
            if (i < table.ItemDisplay.Count)
            {
                rewardItemNews[i].SetData(table.ItemDisplay[i], idMap[i], false);
                empty[i].SetActive(false);  
                if (text_possibility.Length > i)
                {
                    if (table.ProbDisplay.Count > i)
                    {
                        text_possibility[i].text = table.ProbDisplay[i].ToPercentageString();
                    }
                    else
                    {
                        text_possibility[i].text = "";
                    }
                }
            }
            else
            {
                rewardItemNews[i].gameObject.SetActive(false);
                empty[i].SetActive(true);
            }
        }
    }
}
