/*
 * Lists each record of DungeonData.SortDBs as a DungeonItem, drawing from a pool of items cloned
 * from a template under the viewport and parented to the content object. Every show rebuilds the
 * list, and every hide clears all pooled items.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using AOT;
using HotUpdate.Event;
using HotUpdate.UI;
using Cysharp.Threading.Tasks;
using DG.Tweening;

namespace HotUpdate.Play
{   
    public class DungeonMaterialVeiw : UIView
    {
        DungeonMaterialComponent component;

        GameObject itemPrefab;
        private List<DungeonItem> dungeonItems = new List<DungeonItem>();

        public DungeonMaterialVeiw()
        {
            LoadViewPrefab("Dungeon/DungeonMaterial.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new DungeonMaterialComponent(Transform);
            itemPrefab = component.viewport.transform.Find("DungeonItem").gameObject;
        }
      
        protected override void OnShow()
        {
            base.OnShow();
            // Zero offsets make the rect match its anchors inside the container it was opened
            // under.
            RectTransform.offsetMin = Vector2.zero;
            RectTransform.offsetMax = Vector2.zero;
            LoadAllDungeon();
        }

        protected override void OnHide()
        {
            base.OnHide();
            for (int i = 0; i < dungeonItems.Count; i++)
            {
                dungeonItems[i].Clear();
            }
        }

        private void LoadAllDungeon()
        {
            // Hiding every pooled item first keeps any surplus hidden. For example, 5 pooled items
            // and 3 records leave items 3 and 4 hidden, while 3 pooled items and 5 records clone 2
            // new ones.
            for (int i = 0; i < dungeonItems.Count; i++)
            {
                dungeonItems[i].SetActive(false);
            }

            var all = ManagedSingleton<DungeonData>.Ins.SortDBs;
            for (int i = 0; i < all.Count; i++)
            {
                if (i > dungeonItems.Count - 1)
                {
                    var go = GameObject.Instantiate(itemPrefab, component.content.transform);
                    dungeonItems.Add(new DungeonItem(go.transform, this));
                }

                dungeonItems[i].SetActive(true);
                dungeonItems[i].SetData(all[i]);
            }
        }
    }
}
