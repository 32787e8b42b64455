/*
 * Supplies PotionWallItem cells to an EnhancedScroller from the data manager's row list, each 200
 * units high. Init must run first: it stores the scroller, takes the list, makes this object the
 * delegate and reloads from the start.
 */
using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;

namespace game
{
    public class PotionWallScrollViewController : EnhancedScroller, IEnhancedScrollerDelegate
    {
        private List<PotionItemData> scrollerDataList = new List<PotionItemData>(); // 滚动列表数据

        private EventPotionDataManager m_DataManager;
        private EnhancedScroller m_Scroller;
        public PotionWallItem potionWallItem;

        /// <summary>
        ///  初始化参数
        /// </summary>
        public void Init(EnhancedScroller scroller, EventPotionDataManager dataManager)
        {
            m_Scroller = scroller; // 重用，而非 this
            m_DataManager = dataManager;

            InitScrollerListData(); // 2. 初始化数据

            // 设置 scroller 回调事件
            m_Scroller.Delegate = this;
            // ReloadData queries GetNumberOfCells and GetCellView, so the list has to be assigned
            // before this call.
            m_Scroller.ReloadData(0f); // 3. 刷新
        }

        void InitScrollerListData() // 4. 设置数据
        {
            // Reads the same ScrollerDataList property as the potion scroller and holds it by
            // reference.
            scrollerDataList = m_DataManager.ScrollerDataList;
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
            // Reuses a pooled cell or clones the potionWallItem prefab.
            PotionWallItem cellView = scroller.GetCellView(potionWallItem) as PotionWallItem;

            // 给 itemView 设置数据
            var itemData = scrollerDataList[dataIndex];
            cellView.SetData(itemData); // 这是各个单元的回调

            return cellView;
        }

        // 1) 对应了每个单元格的宽高（比如上下滑动，那就取 height = 100;）
        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            return 200f;
        }

        // 3) 将要展示元素的数量
        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            return scrollerDataList.Count;
        }
        #endregion

        #endregion
    }
}
