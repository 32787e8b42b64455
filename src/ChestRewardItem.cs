/*
 * Renders one grade row of the chest reward track. Awake caches child objects by fixed paths, and
 * OnInit hands the bound account row to SetData. SetData fills the reward slots from the account's
 * drop and hides the unused ones. It picks the background and bar fill by comparing the player
 * level with the row ID. The row just before the next unreached grade then overrides its fill with
 * the partial value that ClubChestPopupPanel computed.
 */
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using asap.core;
using cfg;

public class ChestRewardItem : PanelItemBase<ChestRewardItemData>
{
    GameObject bar_root;
    Image bar;
    GameObject bg_normal;
    GameObject bg_gray;
    GameObject bg_next;
    RewardItemNew[] rewardItems;
    TMP_Text text_grade;
    Image icon_chest;
    TMP_Text text_point;

    void Awake()
    {
        bar_root = transform.Find("bg_bar").gameObject;
        bar = transform.Find("bg_bar/bar").GetComponent<Image>();
        bg_normal = transform.Find("bg_normal").gameObject;
        bg_gray = transform.Find("bg_gray").gameObject;
        bg_next = transform.Find("bg_next").gameObject;
        rewardItems = transform.Find("reward").GetComponentsInChildren<RewardItemNew>();
        icon_chest = transform.Find("icon_chest").GetComponent<Image>();
        text_grade = transform.Find("bg_grade/text_grade").GetComponent<TMP_Text>();
        text_point = transform.Find("text_point").GetComponent<TMP_Text>();
    }

    public void SetData(Account account)
    {
        text_grade.text = account.ID.ToString();
        var itemDatas = GContext.container.Resolve<PlayerItemData>().GetItemDataByDropId(account.Rewards);
        var itemCount = 0;
        if (itemDatas != null)
        {
            itemCount = itemDatas.Count;
            for (var i = 0; i < itemDatas.Count; i++)
            {
                // A drop with more items than slots is cut off at the slot count.
                if (i >= rewardItems.Length)
                    break;

                rewardItems[i].SetData(itemDatas[i], true, false, false);
            }
        }

        // Slots past the item count are hidden; a null drop list leaves itemCount at 0, so every
        // slot is hidden.
        for (var i = itemCount; i < rewardItems.Length; i++)
        {
            rewardItems[i].gameObject.SetActive(false);
        }

        bg_next.SetActive(data.next);

        // A grade counts as reached when the level is at least the ID, so level 5 with ID 5 gets a
        // full bar and the gray background.
        if (GContext.container.Resolve<PlayerData>().lv >= account.ID)
        {
            bar.fillAmount = 1.0f;
            bg_gray.SetActive(true);
            bg_normal.SetActive(false);
        }
        else
        {
            bar.fillAmount = 0.0f;
            bg_gray.SetActive(false);
            bg_normal.SetActive(!data.next);
        }

        for (int i = 0; i < rewardItems.Length; i++)
        {
            rewardItems[i].SetReceived(GContext.container.Resolve<PlayerData>().lv >= account.ID);
        }

        // Only the row at position nextIndex - 1, whose fillAmount was set by ClubChestPopupPanel,
        // replaces the 0 or 1 chosen above.
        if (data.nextIndex - 1 == index)
        {
            bar.fillAmount = data.fillAmount;
        }

        bar_root.SetActive(data.bar);
    }

    public override void OnInit()
    {
        SetData(data.account);
    }
}
