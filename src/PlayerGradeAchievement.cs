/*
 * Builds a statistics grid on Start. Entries whose Sort is nonzero are ordered by Sort and split
 * three per row. Each row is cloned from the hidden template found in Awake, and its three child
 * slots are initialised or hidden.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;
using TMPro;
using System.Linq;
using GameCore;
public class PlayerGradeAchievement : MonoBehaviour
{
    GameObject item;

    Transform content;
    List<StatisticItem> statisticItems = new List<StatisticItem>();
    void Awake()
    {
        item = transform.Find("ScrollView/Viewport/Content/item").gameObject;
        content =transform.Find("ScrollView/Viewport/Content");

        item.SetActive(false);
    }


    void Start()
    {
        var list = GContext.container.Resolve<cfg.Tables>().TbStatistics.DataList.Where(x => x.Sort != 0).ToList();
        list.Sort((a, b) =>
        {
            return a.Sort.CompareTo(b.Sort);
        });


        // Each clone has three StatisticItem children. For example, 7 entries give 3 rows, and the
        // last row shows one slot and hides two.
        for (int i = 0; i < list.Count; i += 3)
        {
            var obj = Object.Instantiate(item, content);
            obj.SetActive(true);
            for (int j = 0; j < 3; j++)
            {
                var statisticItem= obj.transform.GetChild(j).GetComponent<StatisticItem>();;
                if (i + j < list.Count)
                {
                    statisticItem.Init(list[i + j]);
                    statisticItems.Add(statisticItem);
                }
                else
                {
                    statisticItem.gameObject.SetActive(false);
                }
            }
        }
    }

}
