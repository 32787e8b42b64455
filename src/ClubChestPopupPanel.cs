/*
 * Builds the chest grade list from every account row. It finds the first grade above the player's
 * level and creates row data up to ten grades past it. It sets the partial fill on the last
 * reached row and flags the following row as next. It then passes the list, the template row and
 * its height, and a starting index to PanelScroll.
 */
using System.Collections.Generic;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using cfg;
using asap.core;

public class ClubChestPopupPanel : MonoBehaviour
{
    private Button btn_close;

    private PanelScroll scrollRect;
    private Image bar;

    GameObject gradeItem;
    List<ChestRewardItemData> gradeDatas = new List<ChestRewardItemData>();

    float itemHigh = 250.0f;

    void Awake()
    {
        btn_close = transform.Find("btn_close").GetComponent<Button>();
        bar = transform.Find("root/root_reward/ScrollView/Viewport/Content/bg_bar/bar").GetComponent<Image>();
        scrollRect = transform.Find("root/root_reward/ScrollView").GetComponent<PanelScroll>();
        gradeItem = transform.Find("root/root_reward/ScrollView/Viewport/Content/item").gameObject;
        gradeItem.SetActive(false);
        // Row spacing is taken from the template's height; the 250 default only stands until Awake
        // runs.
        itemHigh = gradeItem.GetComponent<RectTransform>().sizeDelta.y;
        scrollRect.isReversal = true;
    }

    void Start()
    {
        btn_close.onClick.AddListener(() =>
        {
            UIManager.Instance.DestroyUI(UITypes.ClubChestPopupPanel);
        });

        gradeDatas.Clear();
        var tables = GContext.container.Resolve<Tables>();
        var accounts = tables.TbAccount.DataList;

        // length becomes the index of the first grade whose ID is above the level; if none is, it
        // stays at the last index.
        var length = accounts.Count - 1;
        for (var i = 0; i < accounts.Count; i++)
        {
            if (GContext.container.Resolve<PlayerData>().lv < accounts[i].ID)
            {
                length = i;
                break;
            }
        }

        // The content's own bar shows the level against the first grade ID: level 3 with first ID
        // 10 gives 0.3; Image clamps larger values to 1.
        bar.fillAmount = GContext.container.Resolve<PlayerData>().lv / (float)accounts[0].ID;

        // With 30 rows and length 4, rows 0 through 13 are created; near the end the range is
        // clamped to the row count.
        var end = length + 10;
        if (end > accounts.Count)
        {
            end = accounts.Count;
        }

        for (var i = 0; i < end; i++)
        {
            gradeDatas.Add(new ChestRewardItemData()
            {
                account = accounts[i],
                nextIndex = length,
            });
        }

        if (length > 0)
        {
            var l_level = accounts[length - 1].ID;
            var n_level = accounts[length];
            // Progress between the last reached ID and the next: level 12 between IDs 10 and 15
            // gives (12 - 10) / (15 - 10) = 0.4.
            gradeDatas[length - 1].fillAmount = ((float)(GContext.container.Resolve<PlayerData>().lv - l_level) / (float)(n_level.ID - l_level));
            gradeDatas[length].next = true;
            // Decremented before Init, so the value passed points at the last reached row instead
            // of the next one.
            length--;
        }
        else
        {
            // Below the first grade, that first row is flagged as next and no partial fill is set.
            if (GContext.container.Resolve<PlayerData>().lv < accounts[0].ID)
            {
                gradeDatas[0].next = true;
            }
        }

        // The last built row hides its connector bar.
        gradeDatas[gradeDatas.Count - 1].bar = false;
        scrollRect.Init<ChestRewardItem, ChestRewardItemData>(itemHigh, gradeItem, null, gradeDatas, false, length);
    }
}
