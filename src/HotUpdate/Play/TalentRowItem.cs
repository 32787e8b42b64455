/*
 * Acts as one loop-scroll cell holding a row of TalentItem nodes. SetData reuses pooled nodes, or
 * instantiates the prefab under the cell when more are needed, and binds each node to a TalentInfo
 * from the row. OnRegister and OnUnRegister pass on only to nodes that currently hold data.
 */
using System;
using System.Collections.Generic;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class TalentRowItem : LoopScrollCellItemDelegate
    {
        TalentView         view;
        List<TalentItem>   rows = new List<TalentItem>();
        private GameObject prefab;
        private ToggleGroup toggleGroup;
        private Action<TalentInfo> ac;

        public TalentRowItem(TalentView view, GameObject prefab, ToggleGroup toggleGroup, Action<TalentInfo> ac)
        {
            this.view = view;
            this.prefab = prefab;
            this.toggleGroup = toggleGroup;
            this.ac = ac;
        }

        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
        }

        public override void OnRegister()
        {
            base.OnRegister();
            foreach (var item in rows)
            {
                if(item.talentInfo != null)
                    item.OnRegister();
            }
        }
        public override void OnUnRegister()
        {
            base.OnUnRegister();
            foreach (var item in rows)
            {
                if(item.talentInfo != null)
                    item.OnUnRegister();
            }
        }

        /// <summary>
        /// Hides every pooled node first, so nodes beyond this row's item count stay hidden. The
        /// pool only grows.
        /// </summary>
        public override void SetData(object data)
        {
            foreach (var talentItem in rows)
            {
                talentItem.SetActive(false);
            }
            
            TalentRowInfo info = data as TalentRowInfo;
            for (int i = 0; i < info.items.Count; i++)
            {
                if (rows.Count < i + 1)
                {
                    var go = UnityEngine.Object.Instantiate(prefab, Transform);
                    rows.Add(new TalentItem(view, go, toggleGroup, ac));
                }
                rows[i].SetActive(true);
                rows[i].InitDb(info.items[i]);
            }
        }

        /// <summary>
        /// Matches by reference. Turning the toggle on fires the node's OnCurBtn(true), which
        /// invokes the selection callback, and the ToggleGroup turns the other toggles off.
        /// </summary>
        public void SetSelect(TalentInfo info)
        {
            var row = rows.Find(x => x.talentInfo == info);
            if (row != null)
            {
                row.curBtn.isOn = true;
            }
        }
    }
}
