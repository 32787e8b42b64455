/*
 * Renders one row of a looping scroll list as a level's odds. SetData takes a float array, reuses
 * or clones text objects to show one percentage per entry, and highlights the row whose 1-based
 * index equals the owning window's CurLevel with per-column colours and a visible mask. Initialize
 * must run first, because SetData uses the child objects it finds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    /// <summary>
    /// 概率池
    /// </summary>
    public class OddsPoolItem : LoopScrollCellItemDelegate
    {
        public GameObject mask;
        public GameObject content;

        public Text titleTxt;
        
        GameObject oddsTxtObj;
        /// <summary>
        /// Clones of oddsTxtObj, grown on demand and never shrunk; SetData hides them all, then
        /// reactivates only the first dataArray.Length entries.
        /// </summary>
        List<GameObject> oddsTxtObjs = new List<GameObject>();

        PopOddsPoolWindow win;
        public OddsPoolItem(PopOddsPoolWindow win)
        {
            this.win = win;
        }

        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            mask = transform.Find("Mask").gameObject;
            content = transform.Find("Content").gameObject;
            oddsTxtObj = transform.Find("Content/OddsTxt").gameObject;
            titleTxt = transform.Find("TitleTxt").GetComponent<Text>();
        }

        public override void SetData(object data)
        {
            base.SetData(data);

            float[] dataArray = data as float[];
            
            foreach (var item in oddsTxtObjs)
            {
                GameObjectUtil.SetActive(item, false);
            }

            for (int i = 0; i < dataArray.Length; i++)
            {
                // Clones the template only when the list is shorter than i+1; e.g. a 5-value row
                // shown after a 3-value row clones two more.
                if (oddsTxtObjs.Count < i + 1)
                {
                    var newTxtObj = GameObject.Instantiate(oddsTxtObj.gameObject, content.transform);
                    oddsTxtObjs.Add(newTxtObj);
                }

                GameObjectUtil.SetActive(oddsTxtObjs[i], true);
                // Entries are black unless this row is the current level, in which case each
                // column index picks its own quality colour.
                string color = "#000000";
                if (CellIdx + 1 == win.CurLevel)
                {
                    color = UIConfigure.GetQualityPoolColor(i);
                }
                // 12345 / 10000 = 1.2345, formatted with four decimals and shown as "1.2345%".
                oddsTxtObjs[i].GetComponent<Text>().text = "<color=" + color + ">" + (dataArray[i] / 10000f).ToString("0.0000") + "%</color>";
            }
            titleTxt.text = string.Format("{0}{1}", CellIdx + 1, Lang.Ins.Get("级"));

            GameObjectUtil.SetActive(mask, CellIdx + 1 == win.CurLevel);
        }
    }
}
