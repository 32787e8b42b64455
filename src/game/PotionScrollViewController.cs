/*
 * Feeds potion board rows into an EnhancedScroller. Init takes the scroller to drive, binds the
 * data manager's row list, registers this object as delegate along with the visibility and recycle
 * hooks, and reloads from the start. Each requested cell is a PotionItem recycled from the prefab,
 * bound through SetData and named from its data type and a per-type index. It also toggles
 * vertical scrolling for the panel's lock and finds the row that holds the operation area.
 */
using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;

namespace game
{
    public class PotionScrollViewController : EnhancedScroller, IEnhancedScrollerDelegate
    {
        private List<PotionItemData> scrollerDataList = new List<PotionItemData>(); // 滚动列表数据


        private EventPotionPanel m_Panel;
        private EventPotionDataManager m_DataManager;
        private EnhancedScroller m_Scroller;
        public PotionItem potionItem;

        private EnhancedScroller ActiveScroller
        {
            // Before Init supplies a scroller, the lock and lookup methods act on this object
            // itself.
            get { return m_Scroller != null ? m_Scroller : this; }
        }

        /// <summary>
        ///  初始化参数
        /// </summary>
        public void Init(EnhancedScroller scroller, EventPotionPanel potionPanel, EventPotionDataManager dataManager)
        {
            // The scroller passed in must be non-null, because it is used directly below.
            m_Scroller = scroller; // 重用，而非 this
            m_Panel = potionPanel;
            m_DataManager = dataManager;

            InitScrollerListData(); // 2. 初始化数据

            // 设置 scroller 回调事件
            m_Scroller.Delegate = this;
            m_Scroller.cellViewVisibilityChanged = CellViewVisibilityChanged;
            m_Scroller.cellViewWillRecycle = CellViewWillRecycle;
            m_Scroller.ReloadData(0f); // 3. 刷新

        }

        /// <summary>
        ///  锁定滚动列表
        /// </summary>
        public void LockScrollView()
        {
            // Locking only turns off vertical dragging on the ScrollRect; data and cells are not
            // touched.
            if (ActiveScroller.ScrollRect.vertical == true) {
                ActiveScroller.ScrollRect.vertical = false;
            }
        }

        /// <summary>
        ///  反向锁定滚动列表
        /// </summary>
        public void UnlockScrollView()
        {
            if (ActiveScroller.ScrollRect.vertical == false) {
                ActiveScroller.ScrollRect.vertical = true;
            }
        }

        /// <summary>
        ///  获取操作药水单元
        /// </summary>
        public PotionItem GetOperationPotionItem()
        {
            if (ActiveScroller.Container == null) {
                return null;
            }

            // Searches only the PotionItem cells under the container, and GetComponentsInChildren
            // skips inactive ones by default.
            var potionItemList = ActiveScroller.Container.GetComponentsInChildren<PotionItem>();

            if (potionItemList == null || potionItemList.Length < 1) {
                return null;
            }

            foreach(var item in potionItemList) {
                if (item.Data.DataType == EventPotionDataType.Data_ItemAndOperation) {
                    return item;
                }
            }

            return null;
        }

        void InitScrollerListData() // 4. 设置数据
        {
            // Holds the manager's list by reference, so changes to that list show up on the next
            // reload.
            scrollerDataList = m_DataManager.ScrollerDataList;
        }

        public int GetTypeDataIndex(EventPotionDataType dataType, int index)
        {
            // Data_None keeps the raw index, ItemAndOperation is always 0, and other types are
            // shifted down by ScrollViewMinimumQuantity - 1. With a minimum of 5, data index 6
            // gives 2.
            if(dataType == EventPotionDataType.Data_None) {
                return index;
            }

            if(dataType == EventPotionDataType.Data_ItemAndOperation) {
                return 0;
            }

            int notUseCount = m_Panel.ScrollViewMinimumQuantity - 1;
            return index - notUseCount;

        }

        #region EnhanceScroll Callback
        // 两个回调三个方法实现的，回调之前已经通过 ScroolerView.Delegate = this 使其与本身进行绑定了
        /**
        *  1）GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        *  2) GetNumberOfCells(EnhancedScroller scroller)
        *  3) GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)[核心内容]
        * 
        */
        #region IEnhancedScrollerDelegate

        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            // Reuses a pooled cell or clones the potionItem prefab.
            PotionItem cellView = scroller.GetCellView(potionItem) as PotionItem;
            

            var itemData = scrollerDataList[dataIndex];

            cellView.gameObject.name = itemData.DataType + "-" + GetTypeDataIndex(itemData.DataType, dataIndex);

            cellView.SetData(m_Panel, m_DataManager, itemData);

            return cellView;
        }

        // 1) 对应了每个单元格的宽高（比如上下滑动，那就取 height = 100;）
        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            // Every row has the same fixed size of 200.
            return 200f;
        }

        // 3) 将要展示元素的数量
        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            return scrollerDataList.Count;
        }

        private void CellViewVisibilityChanged(EnhancedScrollerCellView cellView)
        {

        }

        /// <summary>
        ///   cellView 将要被重用
        /// </summary>
        private void CellViewWillRecycle(EnhancedScrollerCellView cellView)
        {
            // A recycled cell is renamed "Recycle-<type>-<dataIndex>-<cellIndex>", with the type
            // left out when the cell has no data.
            var potionItem = cellView as PotionItem;
            string resultName = "Recycle-"; // 回收的话也打印 
            if(potionItem != null) {
                if(potionItem.Data != null) {
                    resultName += potionItem.Data.DataType + "-";
                }

                resultName += (potionItem.dataIndex + "-" + potionItem.cellIndex);
            }
            
            cellView.gameObject.name = resultName;

        }
        #endregion

        #endregion
    }
}
