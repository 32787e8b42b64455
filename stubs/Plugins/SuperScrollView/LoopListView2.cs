// Stand-in for SuperScrollView: LoopListView2, the recycling list. Nothing is laid out or scrolled here: the shown items are
// the indexes from the panel's first item up to ShownItemLimit (20) of them; for each the list calls the project's
// item delegate, which takes an item from NewListViewItem, and keeps the items under the content in index order.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SuperScrollView
{
    public class LoopListView2 : MonoBehaviour
    {
        /// <summary>How many items the list shows at once.</summary>
        internal const int ShownItemLimit = 20;

        private readonly List<LoopListViewItem2> shownItems = new List<LoopListViewItem2>();
        private readonly ItemPool<LoopListViewItem2> pool = new ItemPool<LoopListViewItem2>();
        private Func<LoopListView2, int, LoopListViewItem2> onGetItemByIndex;
        private int itemTotalCount;
        private int firstShownIndex;
        private Transform container;

        public int ItemTotalCount => itemTotalCount;

        public int ShownItemCount => shownItems.Count;

        /// <summary>The transform the items are kept under: the scroll view's content.</summary>
        internal Transform ContainerTrans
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

        public void InitListView(int itemTotalCount, Func<LoopListView2, int, LoopListViewItem2> onGetItemByIndex)
        {
            this.onGetItemByIndex = onGetItemByIndex;
            this.itemTotalCount = itemTotalCount;
            firstShownIndex = 0;
            ShowItems();
        }

        /// <summary>Sets the item count and shows the items again, from the first one if resetPos.</summary>
        public void SetListItemCount(int itemCount, bool resetPos = true)
        {
            itemTotalCount = itemCount;
            if (resetPos)
                firstShownIndex = 0;
            ShowItems();
        }

        /// <summary>Moves the panel so the item at itemIndex is the first shown (as far as the list's end allows).</summary>
        public void MovePanelToItemIndex(int itemIndex, float offset)
        {
            firstShownIndex = itemIndex;
            ShowItems();
        }

        /// <summary>Asks the item delegate again for every shown index.</summary>
        public void RefreshAllShownItem()
        {
            ShowItems();
        }

        /// <summary>Asks the item delegate again for one index, if it is shown.</summary>
        public void RefreshItemByItemIndex(int itemIndex)
        {
            int i = itemIndex - firstShownIndex;
            if (onGetItemByIndex == null || i < 0 || i >= shownItems.Count)
                return;
            var old = shownItems[i];
            pool.Recycle(old);
            var item = onGetItemByIndex(this, itemIndex);
            if (item != null)
            {
                item.transform.SetSiblingIndex(old != null ? old.transform.GetSiblingIndex() : i);
                shownItems[i] = item;
            }
            else
                shownItems.RemoveRange(i, shownItems.Count - i);
            pool.Flush();
        }

        /// <summary>An item made from the named prefab (a free one if there is one), for the item delegate to fill.</summary>
        public LoopListViewItem2 NewListViewItem(string itemPrefabName)
        {
            return pool.Get(this, ContainerTrans, itemPrefabName);
        }

        /// <summary>The shown item for the item index, or null if that index is not shown.</summary>
        public LoopListViewItem2 GetShownItemByItemIndex(int itemIndex)
        {
            return GetShownItemByIndex(itemIndex - firstShownIndex);
        }

        /// <summary>The index-th shown item, or null.</summary>
        public LoopListViewItem2 GetShownItemByIndex(int index)
        {
            return index >= 0 && index < shownItems.Count ? shownItems[index] : null;
        }

        private void ShowItems()
        {
            if (onGetItemByIndex == null)
                return;
            firstShownIndex = Math.Max(0, Math.Min(firstShownIndex, itemTotalCount - ShownItemLimit));
            foreach (var item in shownItems)
                pool.Recycle(item);
            shownItems.Clear();
            int end = Math.Min(itemTotalCount, firstShownIndex + ShownItemLimit);
            for (int index = firstShownIndex; index < end; index++)
            {
                var item = onGetItemByIndex(this, index);
                if (item == null)
                    break;
                item.transform.SetAsLastSibling();
                shownItems.Add(item);
            }
            pool.Flush();
        }
    }
}
