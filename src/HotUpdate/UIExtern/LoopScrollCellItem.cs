/*
 * MonoBehaviour on each cell that holds the cell's index, data and selection state. It forwards
 * Unity lifecycle and list events to a pluggable LoopScrollCellItemDelegate that carries the
 * display logic. Init sets the index and SetData stores the data. SetItemClickCallback wires an
 * S3Button the first time a handler is given, so a click passes through IsCanClick and a data
 * check before selecting the cell. Selecting with the callback enabled runs the click handler
 * before OnSelectedChanged is forwarded to the delegate.
 */
using UnityEngine;

namespace HotUpdate.UIExtern
{
    using System;
    using AOT;
    using UnityEngine.UI;

    /// <summary>
    ///     单个Cell数据
    /// </summary>
    public class LoopScrollCellItem : MonoBehaviour
    {
        /// <summary>
        ///     cell点击回调
        /// </summary>
        private Action<LoopScrollCellItem> clickCellHandler;

        /// <summary>
        /// Set once the button listeners are attached, so repeated SetItemClickCallback calls
        /// replace the handlers without adding a second onClick listener.
        /// </summary>
        private bool initClick;

        /// <summary>
        ///     cell点击限制回调
        /// </summary>
        private Func<LoopScrollCellItem, bool> itemClickFilter;

        private S3Button s3Button;

        /// <summary>
        ///     cell数据
        /// </summary>
        public object Data { get; protected set; }

        /// <summary>
        ///     cell坐标
        /// </summary>
        public int CellIdx { get; private set; } = -1;

        /// <summary>
        ///     cell是否选中
        /// </summary>
        public bool IsSelected { get; private set; }

        /// <summary>
        /// Null until SetDelegate; each forwarding method checks for null, so a cell without a
        /// delegate still works.
        /// </summary>
        public LoopScrollCellItemDelegate delegater { get; private set; }


        /// <summary>
        /// If the prefab is active, a cell created by the prefab pool runs Awake inside
        /// Instantiate, before SetDelegate, so this forward finds no delegate.
        /// </summary>
        private void Awake()
        {
            delegater?.Awake();
        }

        private void OnEnable()
        {
            delegater?.OnEnable();
        }

        private void OnDisable()
        {
            delegater?.OnDisable();
        }

        private void OnDestroy()
        {
            delegater?.OnDestroy();
        }

        public void OnRegister()
        {
            delegater?.OnRegister();
        }

        /// <summary>
        ///     移除的回调
        /// </summary>
        public void OnUnRegister()
        {
            delegater?.OnUnRegister();
        }

        /// <summary>
        /// Only records the index; the data and registration come from the later SetData and
        /// OnRegister calls.
        /// </summary>
        public void Init(int idx)
        {
            CellIdx = idx;
        }

        /// <summary>
        ///     设置Cell逻辑
        /// </summary>
        /// <param name="value"></param>
        public void SetDelegate(LoopScrollCellItemDelegate value)
        {
            // Initialize is called right after assignment, so the delegate's cell and Transform
            // are set before any other forward reaches it. A null value throws here, because there
            // is no check.
            delegater = value;
            delegater.Initialize(this, transform);
        }

        /// <summary>
        ///     设置Cell逻辑数据
        /// </summary>
        /// <param name="data"></param>
        public virtual void SetData(object data)
        {
            Data = data;
            delegater?.SetData(data);
        }

        /// <summary>
        /// 设置Cell被关闭时的回调（一般情况在此处回收动态资源）
        /// </summary>
        public virtual void OnClose()
        {
            delegater?.OnClose();
        }

        /// <summary>
        /// 设置Cell加回对象池时的回调（一般情况在此处移除事件监听）
        /// </summary>
        public virtual void OnClear()
        {
            delegater?.OnClear();
        }

        public virtual bool IsCanClick()
        {
            // The list-level filter runs first and can veto the click. Only if it passes, or is
            // absent, does the delegate's IsCanClick decide; without a delegate the cell is
            // clickable.
            if (itemClickFilter != null)
                if (!itemClickFilter(this))
                {
                    return false;
                }

            return delegater == null ? true : delegater.IsCanClick();
        }

        public virtual void OnSelectedChanged()
        {
            delegater?.OnSelectedChanged();
        }

        /// <summary>
        /// 设置Cell选中状态
        /// </summary>
        /// <param name="isSelected">Cell选中状态</param>
        /// <param name="invokCallback">是否执行Cell点击回调</param>
        public void SetSelectedState(bool isSelected, bool invokCallback = true)
        {
            // The state is stored before the handler runs, so the handler sees the new IsSelected.
            // Deselecting never invokes the handler, but OnSelectedChanged fires every time, even
            // if the state did not change.
            IsSelected = isSelected;
            if (isSelected && invokCallback) clickCellHandler?.Invoke(this);

            OnSelectedChanged();
        }

        /// <summary>
        /// 设置Cell点击回调
        /// </summary>
        /// <param name="clickCellHandler">处理Cell点击的回调</param>
        /// <param name="itemClickFilter">处理Cell可点击条件的回调</param>
        public void SetItemClickCallback(Action<LoopScrollCellItem> clickCellHandler,
            Func<LoopScrollCellItem, bool> itemClickFilter)
        {
            this.clickCellHandler = clickCellHandler;
            this.itemClickFilter = itemClickFilter;

            // A null handler only updates the fields; the button is wired once, on the first
            // non-null handler.
            if (clickCellHandler != null && !initClick)
            {
                // Reuses an existing S3Button or adds one. If adding fails, the method returns
                // before setting initClick, so a later call tries again.
                if (!TryGetComponent(out s3Button))
                {
                    s3Button = gameObject.AddComponent<S3Button>();
                    if (s3Button == null)
                    {
                        LogUtil.LogError("add button component fail!!!");
                        return;
                    }
                }

                s3Button.onClick.AddListener(OnClick);
                // The down and up events are assigned, not added, replacing whatever the button
                // held before.
                s3Button.OnClickDownEvent = OnClickDown;
                s3Button.OnClickUpEvent = OnClickUp;
                initClick = true;
            }
        }

        private void OnClick()
        {
            // A click selects the cell only when it passes the filters and has data;
            // SetSelectedState(true) then invokes the click handler.
            if (!IsCanClick()) return;

            if (Data == null) return;

            SetSelectedState(true);
        }

        private void OnClickDown()
        {
            delegater?.OnClickDown();
        }


        private void OnClickUp()
        {
            delegater?.OnClickUp();
        }
    }
}
