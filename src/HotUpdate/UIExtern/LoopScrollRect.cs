/*
 * A ScrollRect that keeps cells only for the data in and near the viewport and reuses them through
 * prefabSource's pool. totalCount limits the data indexes, and itemTypeStart/itemTypeEnd mark the
 * half-open range bound to content's children, in child order. Each add or remove at the start
 * shifts content by the size involved, so the visible cells stay put. The Refill methods rebuild
 * that range from a chosen index; each frame, LateUpdate steps any SrollToCell in progress, then
 * the subclass's UpdateItems extends or trims the ends, and only then does the base class apply
 * movement. Grid rows are added and removed as units, so the range start stays a multiple of the
 * row size.
 */
using System;
using System.Collections.Generic;
using HotUpdate.Event;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.UIExtern
{
    /// <summary>
    /// 循环滚动列表的基类：只为视野内（加 threshold 的余量）的数据建 cell，滚动时在两端增删 cell，
    /// 删掉的 cell 回到 prefabSource 的对象池再用。cell 的排列由 content 上的 LayoutGroup 负责，
    /// 在开头增删 cell 时移动 content，使看得见的 cell 不动。
    /// 方向相关的部分（cell 尺寸、坐标轴、两端增删的判断）由 LoopVerticalScrollRect / LoopHorizontalScrollRect 实现。
    /// </summary>
    public abstract class LoopScrollRect : ScrollRect
    {
        /// <summary>
        /// cell 预制体与对象池
        /// </summary>
        [HideInInspector]
        public LoopScrollPrefabSource prefabSource = new LoopScrollPrefabSource();

        /// <summary>
        /// 数据总数
        /// </summary>
        [HideInInspector]
        public int totalCount;

        /// <summary>
        /// 超出视野多远才删掉 cell，避免在边界来回增删
        /// </summary>
        [HideInInspector]
        public float threshold = 100;

        /// <summary>
        /// 视野内第一个 cell 的数据下标
        /// </summary>
        protected int itemTypeStart = 0;

        /// <summary>
        /// 视野内最后一个 cell 的数据下标 + 1
        /// </summary>
        protected int itemTypeEnd = 0;

        /// <summary>
        /// 排列方向：竖向 -1（向下排），横向 1（向右排）
        /// </summary>
        protected int directionSign = 0;

        /// <summary>
        /// content 上的网格布局（没有为 null）
        /// </summary>
        protected GridLayoutGroup gridLayout;

        /// <summary>
        /// Set in Awake when content has a horizontal or vertical layout group; ContentSpacing
        /// reads its spacing only when there is no grid.
        /// </summary>
        private HorizontalOrVerticalLayoutGroup lineLayout;

        /// <summary>
        /// Holds the list given to SetData; ProvideData receives a cell and its data index whenever
        /// a cell is created or refreshed.
        /// </summary>
        private readonly LoopScrollSendIndexSource dataSource = new LoopScrollSendIndexSource();

        /// <summary>
        /// Fetched by ScrollCellList the first time it is read.
        /// </summary>
        private LoopScrollCellList scrollCellList;

        // SrollToCell 的进行状态
        private int scrollTarget = -1;
        /// <summary>
        /// Speed in units per second, at least 1. A scrollTarget of -1 means no scroll is running;
        /// scrollDone is the callback to run when a scroll ends.
        /// </summary>
        private float scrollSpeed;
        private Action scrollDone;

        /// <summary>
        /// 开始拖动时调用
        /// </summary>
        public Action OnDragStartCallback;

        /// <summary>
        /// 拖动结束时调用
        /// </summary>
        public Action OnDragEndCallback;

        public RectTransform Content => content;

        public override void OnBeginDrag(UnityEngine.EventSystems.PointerEventData eventData)
        {
            base.OnBeginDrag(eventData);
            OnDragStartCallback?.Invoke();
        }

        public override void OnEndDrag(UnityEngine.EventSystems.PointerEventData eventData)
        {
            base.OnEndDrag(eventData);
            OnDragEndCallback?.Invoke();
        }

        public RectTransform ViewRect => viewRect;

        public bool Vertical
        {
            get => vertical;
            set => vertical = value;
        }

        public bool Horizontal
        {
            get => horizontal;
            set => horizontal = value;
        }

        /// <summary>
        /// 同节点上的列表逻辑（cell 绑定数据后通知它）
        /// </summary>
        public LoopScrollCellList ScrollCellList
        {
            get
            {
                if (!scrollCellList)
                {
                    // Looked up only while the field tests as null, so a destroyed component is
                    // looked up again.
                    TryGetComponent(out scrollCellList);
                }
                return scrollCellList;
            }
        }

        /// <summary>
        /// 一行（横向为一列）有几个 cell
        /// </summary>
        protected int contentConstraintCount
        {
            get
            {
                if (gridLayout != null && gridLayout.constraint != GridLayoutGroup.Constraint.Flexible)
                {
                    // A Flexible grid counts as one cell per row, and a count of 0 also becomes 1;
                    // a count of 3 means cells are added and removed three at a time.
                    return Mathf.Max(1, gridLayout.constraintCount);
                }
                return 1;
            }
        }

        /// <summary>
        /// cell 之间的间距
        /// </summary>
        protected float ContentSpacing
        {
            get
            {
                if (gridLayout != null)
                {
                    // directionSign 1 means horizontal, which uses spacing.x; any other value uses
                    // spacing.y.
                    return directionSign == 1 ? gridLayout.spacing.x : gridLayout.spacing.y;
                }
                if (lineLayout != null)
                {
                    return lineLayout.spacing;
                }
                return 0;
            }
        }

        /// <summary>
        /// cell 在排列方向上占的长度（含间距）
        /// </summary>
        protected abstract float GetSize(RectTransform item);

        /// <summary>
        /// 向量在排列方向上的分量（向前滚为正）
        /// </summary>
        protected abstract float GetDimension(Vector2 vector);

        /// <summary>
        /// 排列方向上长 value 的 content 位移
        /// </summary>
        protected abstract Vector2 GetVector(float value);

        /// <summary>
        /// 按视野与 content 的范围在两端增删 cell；有变化返回 true
        /// </summary>
        protected abstract bool UpdateItems(Bounds viewBounds, Bounds contentBounds);

        protected override void Awake()
        {
            base.Awake();
            RectTransform c = content;
            if (c != null)
            {
                // Both layouts are looked up only here, so layout components added to content
                // later are not seen.
                c.TryGetComponent(out gridLayout);
                c.TryGetComponent(out lineLayout);
            }
            // Every scroll change also raises ScrollRectScrollChanged through EventModule.
            onValueChanged.AddListener(_ => EventModule.Ins.TriggerEvent(EventUnityType.ScrollRectScrollChanged));
        }

        #region 数据
        /// <summary>
        /// 设置 cell 的逻辑代理（新建 cell 时各建一个）
        /// </summary>
        public void SetItemLogicDelegate(Func<LoopScrollCellItemDelegate> delegater)
        {
            prefabSource.delegater = delegater;
        }

        public void SetData(List<object> dataList)
        {
            dataSource.SetDataList(dataList);
        }

        /// <summary>
        /// 按数量重建：resetPos 时从 offset 重新排，否则只刷新现有的 cell
        /// </summary>
        public void SetCells(int showCount, int offset, bool resetPos)
        {
            // totalCount is set before refilling because ClampStart and NewItemAtEnd read it.
            totalCount = showCount;
            if (resetPos)
            {
                RefillCells(offset);
            }
            else
            {
                RefreshCells();
            }
        }
        #endregion

        #region cell 的建立与回收
        /// <summary>
        /// 清掉所有 cell；destroyImme 时对象池也一并销毁
        /// </summary>
        public void ClearCells(bool destroyImme)
        {
            // StopScroll drops a pending SrollToCell without running its callback.
            StopScroll();
            itemTypeStart = 0;
            itemTypeEnd = 0;
            totalCount = 0;
            ReturnAllCells();
            dataSource.Clear();
            if (destroyImme)
            {
                prefabSource.DestroyPool();
            }
        }

        /// <summary>
        /// 从第 offset 个数据起重新排满视野
        /// </summary>
        public void RefillCells(int offset = 0)
        {
            // StopMovement clears inertia and StopScroll drops a pending SrollToCell without
            // running its callback; all cells then go back to the pool before the range restarts
            // at offset.
            StopMovement();
            StopScroll();
            ReturnAllCells();
            offset = ClampStart(offset);
            itemTypeStart = itemTypeEnd = offset;
            // Zeroes content along the scroll axis, so the first new cell starts at the viewport's
            // leading edge.
            ResetContentPosition();

            float sizeToFill = ViewSize();
            float sizeFilled = 0;
            while (sizeFilled < sizeToFill)
            {
                // Adds one row at a time until the cells cover the viewport length or the data
                // runs out, which returns a size of 0.
                float size = NewItemAtEnd();
                if (size <= 0) break;
                sizeFilled += size;
            }
            // 到了末尾还没排满，往前补；补过的话数据不足一屏，从开头对齐
            bool addedAtStart = false;
            while (sizeFilled < sizeToFill)
            {
                float size = NewItemAtStart();
                if (size <= 0) break;
                sizeFilled += size;
                addedAtStart = true;
            }
            if (addedAtStart)
            {
                // NewItemAtStart shifted content for each row it added; resetting instead puts
                // index itemTypeStart at the leading edge.
                ResetContentPosition();
            }
            // Forces the layout group to position the new cells now, so bounds read later in this
            // frame are current.
            RebuildLayout();
        }

        /// <summary>
        /// 排满视野，让第 endItem 个数据在视野末端
        /// </summary>
        public void RefillCellsFromEnd(int endItem = 0)
        {
            StopMovement();
            StopScroll();
            ReturnAllCells();
            // endItem is inclusive, so the range ends at endItem + 1, clamped to [0, totalCount].
            int end = Mathf.Clamp(endItem + 1, 0, Mathf.Max(0, totalCount));
            // 对齐到整行
            int constraint = contentConstraintCount;
            // Rounds the end up to a full row, capped at totalCount: with 3 per row, endItem 7
            // gives end 8, which becomes 9, so NewItemAtStart can add whole rows backward from
            // there.
            end = Mathf.Min(totalCount, (end + constraint - 1) / constraint * constraint);
            itemTypeStart = itemTypeEnd = end;
            ResetContentPosition();

            float sizeToFill = ViewSize();
            float sizeFilled = 0;
            while (sizeFilled < sizeToFill)
            {
                float size = NewItemAtStart();
                if (size <= 0) break;
                sizeFilled += size;
            }
            // 末端对齐视野末端（不足一屏时从开头对齐）
            ResetContentPosition();
            // Example: a view of 500 and rows filling 600 move content 100 forward, so the last
            // row ends at the viewport's far edge; when the rows fill less than the view, Max
            // keeps content at 0.
            content.anchoredPosition += GetVector(Mathf.Max(0, sizeFilled - sizeToFill));
            RebuildLayout();
        }

        /// <summary>
        /// 排满视野，让第 idx 个数据在视野中间
        /// </summary>
        public void RefillCellsFromCenter(int idx = 0)
        {
            RefillCells(idx);
            // When idx has no cell after the refill, as with an empty list, content stays where
            // RefillCells put it.
            RectTransform cell = FindCell(idx);
            if (cell == null) return;
            // 往回移半个视野（减去半个 cell），前面空出的部分在下一次 LateUpdate 里补上 cell
            float back = (ViewSize() - GetSize(cell)) * 0.5f;
            if (back > 0)
            {
                SetContentAnchoredPosition(content.anchoredPosition - GetVector(back));
            }
        }

        /// <summary>
        /// 用当前数据刷新看得见的 cell
        /// </summary>
        public void RefreshCells()
        {
            RectTransform c = content;
            if (c == null) return;
            // 数据变少时，去掉超出的 cell
            while (itemTypeEnd > totalCount && c.childCount > 0)
            {
                // Takes children off the end, in step with itemTypeEnd, until the range fits the
                // smaller totalCount or content is empty.
                prefabSource.PushPool(c.GetChild(c.childCount - 1).gameObject);
                itemTypeEnd--;
            }
            // Keeps the start no greater than the end when the end has dropped below it.
            itemTypeStart = Mathf.Min(itemTypeStart, itemTypeEnd);
            for (int i = 0; i < c.childCount; i++)
            {
                int idx = itemTypeStart + i;
                if (idx >= itemTypeEnd) break;
                // Child i is bound to data index itemTypeStart + i, so child order must match data
                // order.
                dataSource.ProvideData(c.GetChild(i), idx, this);
            }
            RebuildLayout();
        }

        protected float NewItemAtStart()
        {
            int constraint = contentConstraintCount;
            // Only a whole row is added before the start: at itemTypeStart 2 with 3 per row
            // nothing is added and 0 is returned, which ends the fill loops.
            if (itemTypeStart - constraint < 0)
            {
                return 0;
            }
            float size = 0;
            for (int i = 0; i < constraint; i++)
            {
                itemTypeStart--;
                RectTransform newItem = InstantiateNextItem(itemTypeStart);
                if (newItem == null) return size;
                newItem.SetAsFirstSibling();
                // The row counts as its largest cell along the axis.
                size = Mathf.Max(GetSize(newItem), size);
            }
            // 新 cell 排在最前，把后面的推后了 size：content 往前移回来
            content.anchoredPosition += GetVector(size);
            return size;
        }

        protected float DeleteItemAtStart()
        {
            RectTransform c = content;
            int constraint = contentConstraintCount;
            // Removal stops once content holds no more than one row's worth of cells, so that many
            // always remain.
            if (c.childCount <= constraint)
            {
                return 0;
            }
            float size = 0;
            for (int i = 0; i < constraint && c.childCount > 0; i++)
            {
                RectTransform oldItem = c.GetChild(0) as RectTransform;
                size = Mathf.Max(GetSize(oldItem), size);
                ReturnCell(oldItem);
                itemTypeStart++;
            }
            // Removing the row pulls the later cells back by its size, so content moves back by
            // the same amount to keep them where they were on screen.
            c.anchoredPosition -= GetVector(size);
            return size;
        }

        protected float NewItemAtEnd()
        {
            // Returns 0 at the end of the data, which ends the fill loops.
            if (itemTypeEnd >= totalCount)
            {
                return 0;
            }
            RectTransform c = content;
            int constraint = contentConstraintCount;
            // 补满最后一行
            int count = constraint - c.childCount % constraint;
            float size = 0;
            for (int i = 0; i < count; i++)
            {
                RectTransform newItem = InstantiateNextItem(itemTypeEnd);
                if (newItem == null) break;
                size = Mathf.Max(GetSize(newItem), size);
                itemTypeEnd++;
                if (itemTypeEnd >= totalCount) break;
            }
            // Content is not shifted here, because cells added at the end do not move earlier
            // ones.
            return size;
        }

        protected float DeleteItemAtEnd()
        {
            RectTransform c = content;
            int constraint = contentConstraintCount;
            if (c.childCount <= constraint)
            {
                return 0;
            }
            float size = 0;
            // Example with 3 per row and itemTypeEnd 8: index 7 goes, then 6, and the loop stops
            // with the end at 6, so only the partial last row is removed.
            for (int i = 0; i < constraint && c.childCount > 0; i++)
            {
                RectTransform oldItem = c.GetChild(c.childCount - 1) as RectTransform;
                size = Mathf.Max(GetSize(oldItem), size);
                ReturnCell(oldItem);
                itemTypeEnd--;
                // 删到整行为止
                if (itemTypeEnd % constraint == 0) break;
            }
            return size;
        }

        private RectTransform InstantiateNextItem(int itemIdx)
        {
            // Returns null when the pool gives no object; callers then stop adding and keep what
            // they have.
            GameObject go = prefabSource.GetObject();
            if (go == null) return null;
            RectTransform item = go.transform as RectTransform;
            // false keeps the prefab's local layout values instead of its world position.
            item.SetParent(content, false);
            item.gameObject.SetActive(true);
            dataSource.ProvideData(item, itemIdx, this);
            return item;
        }

        private void ReturnCell(Transform cell)
        {
            prefabSource.PushPool(cell.gameObject);
            // 对象池没有时 cell 被销毁（帧末才真正销毁），先移出 content 以免还算在布局里
            if (cell && cell.parent == content)
            {
                cell.SetParent(null, false);
            }
        }

        private void ReturnAllCells()
        {
            RectTransform c = content;
            if (c == null) return;
            for (int i = c.childCount - 1; i >= 0; i--)
            {
                ReturnCell(c.GetChild(i));
            }
        }

        private int ClampStart(int offset)
        {
            // Example: offset 7 with totalCount 20 and 3 per row gives 6, the start of its row; an
            // empty list clamps to 0.
            offset = Mathf.Clamp(offset, 0, Mathf.Max(0, totalCount - 1));
            // 对齐到整行的开头
            return offset / contentConstraintCount * contentConstraintCount;
        }

        private void ResetContentPosition()
        {
            Vector2 pos = content.anchoredPosition;
            // GetVector(GetDimension(pos)) is the part of pos along the scroll axis, so
            // subtracting it zeroes that axis and leaves the other one as it is.
            content.anchoredPosition = pos - GetVector(GetDimension(pos));
        }

        private float ViewSize()
        {
            Rect rect = viewRect.rect;
            return directionSign == 1 ? rect.width : rect.height;
        }

        private void RebuildLayout()
        {
            if (content != null)
            {
                // Positions the children immediately rather than at the next canvas rebuild, so
                // positions read later in the same frame are current.
                LayoutRebuilder.ForceRebuildLayoutImmediate(content);
            }
        }
        #endregion

        #region 查询
        private RectTransform FindCell(int idx)
        {
            LoopScrollCellItem item = GetCellItem(idx);
            return item ? item.transform as RectTransform : null;
        }

        public LoopScrollCellItem GetCellItem(int idx)
        {
            if (idx < 0 || content == null) return null;
            RectTransform c = content;
            for (int i = 0; i < c.childCount; i++)
            {
                // A linear scan over the cells in content; a data index without a cell returns
                // null.
                if (c.GetChild(i).TryGetComponent(out LoopScrollCellItem item) && item.CellIdx == idx)
                {
                    return item;
                }
            }
            return null;
        }

        public LoopScrollCellItemDelegate GetCellItemDelegate(int idx)
        {
            LoopScrollCellItem item = GetCellItem(idx);
            return item ? item.delegater : null;
        }

        /// <summary>
        /// 看得见的 cell 的逻辑代理
        /// </summary>
        public List<LoopScrollCellItemDelegate> GetAllCellItemDelegate()
        {
            var list = new List<LoopScrollCellItemDelegate>();
            RectTransform c = content;
            if (c == null) return list;
            for (int i = 0; i < c.childCount; i++)
            {
                if (c.GetChild(i).TryGetComponent(out LoopScrollCellItem item) && item.delegater != null)
                {
                    list.Add(item.delegater);
                }
            }
            return list;
        }

        /// <summary>
        /// content 下所有 cell（含未激活的）的逻辑代理
        /// </summary>
        public List<LoopScrollCellItemDelegate> GetAllChildCellItemDelegate()
        {
            var list = new List<LoopScrollCellItemDelegate>();
            if (content == null) return list;
            foreach (Transform child in content)
            {
                if (child.TryGetComponent(out LoopScrollCellItem item) && item.delegater != null)
                {
                    list.Add(item.delegater);
                }
            }
            return list;
        }
        #endregion

        #region 滚动
        /// <summary>
        /// 以 speed（每秒像素）滚到第 idx 个数据在视野中间（数据的两端停在视野边上），完成后回调
        /// </summary>
        public void SrollToCell(int idx, int speed = 1000, Action doneCallback = null)
        {
            // Indexes out of range are ignored, and their doneCallback is never called.
            if (totalCount >= 0 && (idx < 0 || idx >= totalCount))
            {
                return;
            }
            // StopMovement ends inertia so it does not work against the scripted movement; any
            // scroll already running is replaced and its callback dropped.
            StopMovement();
            scrollTarget = idx;
            scrollSpeed = Mathf.Max(1, speed);
            scrollDone = doneCallback;
        }

        private void StopScroll()
        {
            scrollTarget = -1;
            scrollDone = null;
        }

        /// <summary>
        /// 向目标移动一帧；到了或走不动时结束
        /// </summary>
        private void StepScroll(float dt)
        {
            // Example: a speed of 1000 at 60 fps moves at most about 16.7 units per frame.
            float step = scrollSpeed * dt;
            float move;
            RectTransform cell = FindCell(scrollTarget);
            if (cell != null)
            {
                // cell 中间到视野中间的距离；第一个、最后一个数据的 cell 不离开视野的边
                Bounds view = viewBounds;
                Bounds cellBounds = GetCellBounds(cell);
                float distance = directionSign == 1 ? cellBounds.center.x - view.center.x : view.center.y - cellBounds.center.y;
                if (itemTypeStart == 0)
                {
                    Bounds first = GetCellBounds(content.GetChild(0) as RectTransform);
                    // While the first data item is shown, a backward move is limited so that the
                    // first cell's leading edge does not come inside the viewport's leading edge.
                    distance = Mathf.Max(distance, Mathf.Min(0, directionSign == 1 ? first.min.x - view.min.x : view.max.y - first.max.y));
                }
                if (itemTypeEnd >= totalCount)
                {
                    Bounds last = GetCellBounds(content.GetChild(content.childCount - 1) as RectTransform);
                    // Likewise at the end of the data: a forward move is limited so that the last
                    // cell's trailing edge does not come inside the viewport's trailing edge.
                    distance = Mathf.Min(distance, Mathf.Max(0, directionSign == 1 ? last.max.x - view.max.x : view.min.y - last.min.y));
                }
                move = Mathf.Clamp(distance, -step, step);
                // A remaining distance under one unit is taken in full so the scroll can finish.
                if (Mathf.Abs(distance) < 1f) move = distance;
            }
            else
            {
                // When the target has no cell yet, content moves one step toward it, and
                // UpdateItems in LateUpdate adds cells in that direction until the target's cell
                // appears.
                move = scrollTarget < itemTypeStart ? -step : step;
            }

            Vector2 before = content.anchoredPosition;
            SetContentAnchoredPosition(before + GetVector(move));
            // Arriving means the move was shorter than a full step, so the target was within
            // reach; being stuck means content did not move at all, so a target that cannot be
            // reached still ends the scroll.
            bool arrived = cell != null && Mathf.Abs(move) < step;
            bool stuck = (content.anchoredPosition - before).sqrMagnitude < 0.0001f;
            if (arrived || stuck)
            {
                // The callback is read before StopScroll clears it and runs last, so it may start
                // a new scroll.
                Action done = scrollDone;
                StopScroll();
                done?.Invoke();
            }
        }

        private Bounds GetCellBounds(RectTransform cell)
        {
            // The corners are converted into viewRect's local space, the space viewBounds uses, so
            // centres and edges compare directly.
            var corners = new Vector3[4];
            cell.GetWorldCorners(corners);
            RectTransform view = viewRect;
            Vector3 min = view.InverseTransformPoint(corners[0]);
            Vector3 max = min;
            for (int i = 1; i < 4; i++)
            {
                Vector3 p = view.InverseTransformPoint(corners[i]);
                min = Vector3.Min(min, p);
                max = Vector3.Max(max, p);
            }
            var bounds = new Bounds(min, Vector3.zero);
            bounds.Encapsulate(max);
            return bounds;
        }

        protected override void LateUpdate()
        {
            if (content == null)
            {
                return;
            }
            if (scrollTarget >= 0)
            {
                // Unscaled time keeps scripted scrolls moving when Time.timeScale is 0.
                StepScroll(Time.unscaledDeltaTime);
            }
            // 先补齐视野里的 cell，回弹只看补过的 content
            if (UpdateItems(viewBounds, contentBounds))
            {
                RebuildLayout();
            }
            base.LateUpdate();
        }
        #endregion
    }
}
