/*
 * Base class for a cell's display logic, paired one-to-one with a LoopScrollCellItem through
 * Initialize. Its index, data and selection properties read straight from that cell, so they are
 * valid only after Initialize. The virtual hooks are empty, and IsCanClick returns true;
 * subclasses override the ones they need.
 */
using UnityEngine;

namespace HotUpdate.UIExtern
{
    /// <summary>
    /// 显示内容逻辑代理
    /// </summary>
    public abstract class LoopScrollCellItemDelegate
    {
        /// <summary>
        /// Assigned only in Initialize; GameObject reads through it, so neither is usable before
        /// then.
        /// </summary>
        public Transform Transform { get; private set; }   //预制体的

        public GameObject GameObject
        {
            get { return Transform.gameObject; }
        }

        protected LoopScrollCellItem cellItem;

        internal LoopScrollCellItem CellItem
        {
            get { return cellItem; }
        }

        public int CellIdx
        {
            get { return this.cellItem.CellIdx; }
        }

        public object Data
        {
            get { return this.cellItem.Data; }
        }


        public bool IsSelected
        {
            get { return this.cellItem.IsSelected; }
        }

        public virtual void Initialize(LoopScrollCellItem item, Transform transform)
        {
            cellItem = item;
            Transform = transform;
        }

        /// <summary>
        /// Routes through the cell, so the click handler and OnSelectedChanged fire just as they do
        /// for a real click.
        /// </summary>
        public void SetSelectedState(bool isSelected, bool invokCallback = true)
        {
            cellItem.SetSelectedState(isSelected, invokCallback);
        }

        public virtual void Awake()
        {
        }

        public virtual void OnEnable()
        {
        }

        public virtual void OnDisable()
        {
        }

        public virtual void OnDestroy()
        {
        }

        public virtual void OnRegister()
        {
        }

        public virtual void OnUnRegister()
        {
        }

        public virtual void SetData(object data)
        {
        }

        public virtual void OnClose()
        {
        }

        public virtual void OnClear()
        {
        }

        public virtual bool IsCanClick()
        {
            return true;
        }

        public virtual void OnSelectedChanged()
        {
        }

        public virtual void OnClickDown()
        {

        }

        public virtual void OnClickUp()
        {

        }
    }
}
