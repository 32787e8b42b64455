/*
 * Reveals a list of drop items as rows cloned from a template, with up to childCount items per
 * row, waiting a frame before filling each row. For each item shown it sets up a RewardItemNew,
 * plays its open effect and publishes a ResAddEvent built from the item's table entry. InitAsync
 * is async void, so callers cannot await it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using asap.core;
using cfg;
using GameCore;
using UnityEngine;
using UnityEngine.UI;

public class ChallangReward : MonoBehaviour
{
    [SerializeField] Transform tran_rewardParent;
    [SerializeField] GameObject go_row;
    [SerializeField] PanelScroll ps;

    int childCount;
    List<GameObject> rows = new List<GameObject>();

    public async void InitAsync(List<ItemData> dropItems)
    {
        // The slot count per row comes from the template's children, and the template is hidden so
        // only its activated clones show.
        childCount = go_row.transform.childCount;
        go_row.gameObject.SetActive(false);

        int n = 0;
        int tempCount;
        GameObject row;
        while (n < dropItems.Count)
        {
            row = Instantiate(go_row, tran_rewardParent);
            row.SetActive(true);
            rows.Add(row.gameObject);
            // This is the number of items left to place; for example, 10 items with 4 slots give
            // rows of 4, 4 and 2, and the last row hides slots 2 and 3.
            tempCount = dropItems.Count - n;
            for (int i = 0; i < childCount; i++)
            {
                row.transform.GetChild(i).gameObject.SetActive(i < tempCount);
                row.transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
            }
            await Awaiters.NextFrame;

            ps.verticalNormalizedPosition = 0;
            for (int j = 0; j < childCount; j++)
            {
                if (j < tempCount)
                {
                    var id = dropItems[n + j];

                    row.transform.GetChild(j).gameObject.SetActive(true);
                    var item = row.transform.GetChild(j).GetChild(0).GetComponent<RewardItemNew>();
                    item.SetRewardPopupData(id, true);
                    item.gameObject.SetActive(true);
                    item.PlayOpen(false);

                    //通知资源改变
                    var itemCFG = GContext.container.Resolve<Tables>().TbItem.GetOrDefault(id.id);
                    GContext.Publish(new ResAddEvent(itemCFG.ID, itemCFG.Type, itemCFG.SubType));
                }
            }
            n += childCount;
        }
        // With an empty list no row is made, and only this final wait and position reset run.
        await Awaiters.NextFrame;
        ps.verticalNormalizedPosition = 0;
    }
}
