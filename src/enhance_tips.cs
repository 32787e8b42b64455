/*
 * Builds a rod collection bonus panel with up to three groups, one for each CollectionRewardType
 * from 1 to 3. Awake creates one item view per rod table row under its group's content and pairs
 * it with a RodItemData. OnEnable marks the rods the player lacks, totals each group's owned
 * CollectionReward, sorts each group with owned rods first and refills the views. Views and data
 * are paired by index after sorting, so view i shows whatever sits at position i.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using asap.core;
using cfg;
using GameCore;

public class enhance_tips : MonoBehaviour
{
    /// <summary>
    /// These four lists are indexed by group from 0 to 2, matching enhance1 to enhance3.
    /// </summary>
    List<Image> images = new List<Image>();
    List<TMP_Text> texts = new List<TMP_Text>();
    List<Transform> contents = new List<Transform>();
    List<GameObject> tips = new List<GameObject>();
    private TMP_Text text_name;
    /// <summary>
    /// Item views per group in creation order. Entry i is filled from the same group's data list at
    /// i.
    /// </summary>
    List<enhance_tips_item> enhance_Tips_Items0 = new List<enhance_tips_item>();
    List<enhance_tips_item> enhance_Tips_Items1 = new List<enhance_tips_item>();
    List<enhance_tips_item> enhance_Tips_Items2 = new List<enhance_tips_item>();
    List<RodItemData> rodDatas0 = new List<RodItemData>();
    List<RodItemData> rodDatas1 = new List<RodItemData>();
    List<RodItemData> rodDatas2 = new List<RodItemData>();
    /// <summary>
    /// Summed CollectionReward of the owned rods in groups 1, 2 and 3.
    /// </summary>
    private float value1;
    private float value2;
    private float value3;
    private int allCount;
    private GameObject item;

    /// <summary>
    /// Unlocked rods sort before locked ones, and rods with the same lock state sort by ascending
    /// table ID. Example: locked 5, owned 7 and owned 2 sort as 2, 7, 5.
    /// </summary>
    int Sort(RodItemData a, RodItemData b)
    {
        if (a.isLock == true && b.isLock != true)
        {
            return 1;
        }
        else if (b.isLock == true && a.isLock != true)
        {
            return -1;
        }
        else
        {
            return a.config.ID - b.config.ID;
        }
    }

    void Awake()
    {
        text_name = transform.Find("ScrollView/Viewport/Content/title/text_name").GetComponent<TMP_Text>();
        // The template is hidden and cloned. It sits in group 1's content, so that content also
        // holds the inactive template.
        item = transform.Find("ScrollView/Viewport/Content/enhance1/ScrollView/Viewport/Content/item").gameObject;
        item.SetActive(false);
        for (int i = 1; i <= 3; i++)
        {
            tips.Add(transform.Find($"ScrollView/Viewport/Content/enhance{i}").gameObject);
            images.Add(transform.Find($"ScrollView/Viewport/Content/enhance{i}/ehance1/icon").GetComponent<Image>());
            texts.Add(transform.Find($"ScrollView/Viewport/Content/enhance{i}/text_num").GetComponent<TMP_Text>());
            contents.Add(transform.Find($"ScrollView/Viewport/Content/enhance{i}/ScrollView/Viewport/Content"));
        }

        var tableDatas = GContext.container.Resolve<Tables>().TbRodData.DataList;
        allCount = tableDatas.Count;
        for (int i = 0; i < allCount; i++)
        {
            // CollectionRewardType must be 1 to 3, since the type minus one indexes contents.
            var go = GameObject.Instantiate(item, contents[tableDatas[i].CollectionRewardType - 1]);
            go.SetActive(true);
            var com = go.AddComponent<enhance_tips_item>();
            var rodItemData = new RodItemData
            {
                config = tableDatas[i],
            };
            switch (tableDatas[i].CollectionRewardType)
            {
                case 1:
                    rodDatas0.Add(rodItemData);
                    enhance_Tips_Items0.Add(com);
                    break;
                case 2:
                    rodDatas1.Add(rodItemData);
                    enhance_Tips_Items1.Add(com);
                    break;
                case 3:
                    rodDatas2.Add(rodItemData);
                    enhance_Tips_Items2.Add(com);
                    break;
            }
        }

        // A group with no rods is hidden. Otherwise its header icon comes from its first rod's
        // CollectionRewardIcon in table order.
        tips[0].SetActive(rodDatas0.Count > 0);
        if (rodDatas0.Count > 0)
        {
            GContext.container.Resolve<IUIService>().SetImageSprite(images[0], rodDatas0[0].config.CollectionRewardIcon,
                BasePanel.PanelName);
        }

        tips[1].SetActive(rodDatas1.Count > 0);
        if (rodDatas1.Count > 0)
        {
            GContext.container.Resolve<IUIService>().SetImageSprite(images[1], rodDatas1[0].config.CollectionRewardIcon,
                BasePanel.PanelName);
        }

        tips[2].SetActive(rodDatas2.Count > 0);
        if (rodDatas2.Count > 0)
        {
            GContext.container.Resolve<IUIService>().SetImageSprite(images[2], rodDatas2[0].config.CollectionRewardIcon,
                BasePanel.PanelName);
        }
    }

    private void OnEnable()
    {
        // Totals and lock flags are recomputed on every enable, so ownership changes since the
        // last open are shown.
        value1 = 0;
        value2 = 0;
        value3 = 0;
        var flag = false;
        int count = 0;
        for (int i = 0; i < rodDatas0.Count; i++)
        {
            // NotRod true means the rod is not owned. It is stored as isLock and left out of count
            // and the group total.
            flag = GContext.container.Resolve<PlayerFishData>().NotRod(rodDatas0[i].config.ID);
            rodDatas0[i].isLock = flag;
            if (flag == false)
            {
                count++;
                value1 += rodDatas0[i].config.CollectionReward;
            }
        }

        for (int i = 0; i < rodDatas1.Count; i++)
        {
            flag = GContext.container.Resolve<PlayerFishData>().NotRod(rodDatas1[i].config.ID);
            rodDatas1[i].isLock = flag;
            if (flag == false)
            {
                count++;
                value2 += rodDatas1[i].config.CollectionReward;
            }
        }

        for (int i = 0; i < rodDatas2.Count; i++)
        {
            flag = GContext.container.Resolve<PlayerFishData>().NotRod(rodDatas2[i].config.ID);
            rodDatas2[i].isLock = flag;
            if (flag == false)
            {
                count++;
                value3 += rodDatas2[i].config.CollectionReward;
            }
        }

        // count is the number of owned rods across all groups, and allCount is the number of table
        // rows.
        text_name.text = LocalizationMgr.GetFormatTextValue("UI_FishingRodPanel_Advanced_15", count, allCount);
        // The 0% format multiplies by 100, so a total of 0.15 shows as 15%.
        texts[0].text = value1.ToString("0%");
        texts[1].text = value2.ToString("0%");
        texts[2].text = value3.ToString("0%");
        // Sorting comes after the totals, and the views are then refilled in sorted order.
        rodDatas0.Sort(Sort);
        rodDatas1.Sort(Sort);
        rodDatas2.Sort(Sort);
        for (int i = 0; i < rodDatas0.Count; i++)
        {
            enhance_Tips_Items0[i].SetData(rodDatas0[i]);
        }

        for (int i = 0; i < rodDatas1.Count; i++)
        {
            enhance_Tips_Items1[i].SetData(rodDatas1[i]);
        }

        for (int i = 0; i < rodDatas2.Count; i++)
        {
            enhance_Tips_Items2[i].SetData(rodDatas2[i]);
        }
    }
}
