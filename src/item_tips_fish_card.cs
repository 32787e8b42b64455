/*
 * Fills the fish-card tooltip with the header icon, the name, a total card count and five per-slot
 * counts. The counts come from a config row chosen by the item's SubType, and for SubType 1 the
 * map name is shown as well. Reset wires the five slots from the children card_info/card_1 to
 * card_5 when the component is reset in the editor. text_map is not wired there.
 */
using cfg;
using GameCore;
using UnityEngine;
using TMPro;
using System.Linq;
using System.Collections.Generic;
using UnityEngine.UI;

public class item_tips_fish_card : MonoBehaviour
{
    public RewardItemNew rewardItemNew;
    public Image bg_name;
    public TMP_Text text_name;
    public TMP_Text text_num;

    public GameObject[] cardGo;
    public GameObject[] emptyGo;
    public TMP_Text[] textCardNums;

    public TMP_Text text_map;

    private void Reset()
    {
        rewardItemNew = transform.Find("reward").GetComponent<RewardItemNew>();
        bg_name = transform.Find("bg_name").GetComponent<Image>();
        text_name = transform.Find("text_name").GetComponent<TMP_Text>();
        text_num = transform.Find("info/text_num").GetComponent<TMP_Text>();
        cardGo = new GameObject[5];
        emptyGo = new GameObject[5];
        textCardNums = new TMP_Text[5];
        for (int i = 0; i < cardGo.Length; i++)
        {
            cardGo[i] = transform.Find($"card_info/card_{i + 1}").gameObject;
            emptyGo[i] = transform.Find($"card_info/card_{i + 1}/empty").gameObject;
            textCardNums[i] = transform.Find($"card_info/card_{i + 1}/bg/text_num").GetComponent<TMP_Text>();
        }
    }

    // 鱼卡tips
    // itemType == 5
    public void Init(Item item)
    {
        rewardItemNew.SetData(item, 1, false, false);
        rewardItemNew.text_num.gameObject.SetActive(false);
        // These five zeros are kept for any SubType other than 1 and 2, which then shows a total
        // of 0 and all five slots marked empty.
        List<int> cardCounts = new List<int> { 0, 0, 0, 0, 0 };
        text_map.gameObject.SetActive(item.SubType == 1);
        if (item.SubType == 1)//地图鱼卡
        {
            var table = GContext.container.Resolve<Tables>().TbFishCardDrop.GetOrDefault(item.RedirectID);
            // This replaces the default list, so CountByQuality must hold at least five entries
            // for the loop below.
            cardCounts = table.CountByQuality;
            var mapConfig = GContext.container.Resolve<Tables>().TbMapData.GetOrDefault(table.MapID);
            text_map.text = LocalizationMgr.GetText(mapConfig.Name_l10n_key);
        }
        else if (item.SubType == 2)//万能鱼卡
        {
            var table = GContext.container.Resolve<Tables>().TbGeneralCardWeight.GetOrDefault(item.RedirectID); 
            cardCounts = table.CountByQuality;
        }
        text_name.text = LocalizationMgr.GetText(item.Name_l10n_key);
        text_num.text = LocalizationMgr.GetFormatTextValue("UI_item_tips_2", cardCounts.Sum());
        // Example: counts {2, 0, 1, 0, 0} give a total of 3. Slot 1 shows "x2" and slot 3 shows
        // "x1". Slots 2, 4 and 5 get blank text with their empty marker on.
        for (int i = 0; i < cardGo.Length; i++)
        {
            if (cardCounts[i] > 0)
            {
                textCardNums[i].text = $"x{cardCounts[i]}";
            }
            else
            {
                textCardNums[i].text = "";
            }
            emptyGo[i].SetActive(cardCounts[i] <= 0);
        }
    }
}
