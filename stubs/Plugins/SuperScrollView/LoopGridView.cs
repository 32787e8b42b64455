// Stand-in for SuperScrollView: LoopGridView, the recycling grid. Nothing is laid out or scrolled here: the grid shows its
// first LoopListView2.ShownItemLimit (20) items, in rows of FixedColumnCount (4); for each it calls the project's item
// delegate with the item index, row and column, and keeps the items under the content in index order.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SuperScrollView
{
    public class LoopGridView : MonoBehaviour
    {
        /// <summary>How many items a row holds.</summary>
        private const int FixedColumnCount = 4;

        private readonly List<LoopGridViewItem> shownItems = new List<LoopGridViewItem>();
        private readonly ItemPool<LoopGridViewItem> pool = new ItemPool<LoopGridViewItem>();
        private Func<LoopGridView, int, int, int, LoopGridViewItem> onGetItemByRowColumn;
        private int itemTotalCount;
        private Transform container;

        private Transform ContainerTrans
        {
            get
            {
                if (container == null)
                {
                    var scrollRect = GetComponent<ScrollRect>();
                    container = scrollRect != null && scrollRect.content != null ? scrollRect.content : transform;
                }
                return container;
            }
        }

        public void InitGridView(int itemTotalCount, Func<LoopGridView, int, int, int, LoopGridViewItem> onGetItemByRowColumn)
        {
            this.onGetItemByRowColumn = onGetItemByRowColumn;
            this.itemTotalCount = itemTotalCount;
            ShowItems();
        }

        public void SetListItemCount(int itemCount)
        {
            itemTotalCount = itemCount;
            ShowItems();
        }

        /// <summary>Asks the item delegate again for every shown item.</summary>
        public void RefreshAllShownItem()
        {
            ShowItems();
        }

        /// <summary>Hides the items given back and not handed out again.</summary>
        public void ClearAllTmpRecycledItem()
        {
            pool.Flush();
        }

        /// <summary>An item made from the named prefab (a free one if there is one), for the item delegate to fill.</summary>
        public LoopGridViewItem NewListViewItem(string itemPrefabName)
        {
            return pool.Get(this, ContainerTrans, itemPrefabName);
        }

        private void ShowItems()
        {
            if (onGetItemByRowColumn == null)
                return;
            foreach (var item in shownItems)
                pool.Recycle(item);
            shownItems.Clear();
            int end = Math.Min(itemTotalCount, LoopListView2.ShownItemLimit);
            for (int index = 0; index < end; index++)
            {
                var item = onGetItemByRowColumn(this, index, index / FixedColumnCount, index % FixedColumnCount);
                if (item == null)
                    continue;
                item.transform.SetAsLastSibling();
                shownItems.Add(item);
            }
            pool.Flush();
        }
    }
}
