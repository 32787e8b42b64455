/*
 * Turns a ScrollRect into a recycling list. Init builds a small pool of item objects, just enough
 * to cover the view plus minShowAdd extra, and places them by hand in fixed slots along the scroll
 * axis. Each item gets a delegate that fetches its data by a wrapped index. While scrolling, an
 * onValueChanged listener moves any item that leaves the pool's window by a whole pool length to
 * the other end and shifts its index by the pool size, so the same objects show new entries. In
 * click mode, a drag end or a finished jump runs a stop callback that picks the item nearest the
 * view center, tweens the content to it when not looping, and fires that item's click. Positions
 * are measured from the view center through InverseTransformPoint, whose offset is set in Start.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PanelScroll : ScrollRect
{
    /// <summary>
    /// One-shot copy of StopScrollCallback armed in OnEndDrag and cleared once it fires, either
    /// there or in SetContentAnchoredPosition, so one drag triggers the stop routine at most once.
    /// </summary>
    private System.Action _stopScrollCallback;

    /// <summary>
    /// Content position last actually applied; SetContentAnchoredPosition measures each new
    /// position against it.
    /// </summary>
    private Vector2 _lastPosition = Vector2.zero;

    /// <summary>
    /// Pool of created item objects, kept across Init calls so a later Init reuses them before
    /// instantiating more.
    /// </summary>
    private List<GameObject> itemGoList = new List<GameObject>();

    /// <summary>
    /// Slot pitch along the scroll axis (item length plus layout spacing), used for vertical lists
    /// as well.
    /// </summary>
    private float offsetX;

    //需用到的变量
    private RectTransform _content;
    /// <summary>
    /// Routine built by SetStopScrollCallback; null when Init was called with click false.
    /// </summary>
    private System.Action StopScrollCallback;
    /// <summary>
    /// Calls SetData on every pooled item; assigned by Init and run by Refresh.
    /// </summary>
    private System.Action RefreshItem;
    public bool loop = false;
    public int currentIndex = 0;
    /// <summary>
    /// Changed only by the non-reversed scroll listeners; starts at -999.
    /// </summary>
    public int FirstIndex = -999;
    /// <summary>
    /// Changed together with FirstIndex by the non-reversed scroll listeners; starts at 0.
    /// </summary>
    public int CurDownIndex = 0;

    /// <summary>
    /// Recycling distance in slots, ceil(view length / pitch) + minShowAdd; items jump by this many
    /// slots and the wrap thresholds derive from it, even when fewer objects were created.
    /// </summary>
    private int minShowItemNum;
    private int minShowAdd = 2;

    private Vector2 startDeltaPos;
    private Vector2 endDeltaDirection;
    private bool isDrag = false;
    public bool isReversal = false;

    /// <summary>
    /// Added to local points so they are measured from the view center instead of its pivot; stays
    /// zero until Start runs.
    /// </summary>
    private Vector2 InverseTransformPointOffset = new Vector2();

    /// <summary>
    /// Leading padding of the disabled layout group, added to every item's slot position.
    /// </summary>
    private float startAdd;

    protected override void Start()
    {
        base.Start();
        var rect = GetComponent<RectTransform>();
        // Example: pivot (0,0) and size 400x200 give offset (-200,-100), so the view center, local
        // (200,100) from the pivot, maps to (0,0).
        var offset = rect.pivot - new Vector2(0.5f, 0.5f);
        var size = rect.rect.size;
        InverseTransformPointOffset = new Vector2(offset.x * size.x, offset.y * size.y);
    }

    /***
     * _offsetX  item间距
     * _item     每个 item 预制体
     * _OnBtnItem   item回调方法
     * _ItemData 数据

     * items  创建好的 items 数据，由你决定如何操作
     * click  是否自动点击"当前 item"
     * currentIndex  当前 item下标
     */
    public List<T> Init<T, T1>(float _offsetX, GameObject _item, System.Action<T> _OnBtnItem, List<T1> _ItemData, bool click = false, int _currentIndex = 0, int _minShowAdd = 2) where T : PanelItemBase<T1>
    {
        //如果是 HorizontalLayoutGroup 类型 Content,则加上 Spacing
        float spacing = 0;
        // wh sums the padding at both ends of the axis and is added to the content length;
        // startAdd is the leading padding alone.
        float wh = 0;
        startAdd = 0;
        if (horizontal)
        {
            //获取 HorizontalLayoutGroup, 有则将启用状态置为 false,并计算 offsetX 与 wh
            var content = base.content.GetComponent<HorizontalLayoutGroup>();
            if (content != null)
            {
                spacing = content.spacing;
                wh = content.padding.horizontal;
                startAdd = content.padding.left;
                // Items are placed by hand below; a layout group left enabled would drive the
                // children's positions and override them.
                content.enabled = false;
            }
        }
        else
        {
            //获取 VerticalLayoutGroup, 有则将启用状态置为 false,并计算 offsetX 与 wh
            var content = base.content.GetComponent<VerticalLayoutGroup>();
            if (content != null)
            {
                spacing = content.spacing;
                wh = content.padding.vertical;
                startAdd = content.padding.top;
                content.enabled = false;
            }
        }

        // From here _offsetX is the slot pitch, e.g. item length 80 with spacing 20 gives 100.
        _offsetX += spacing;


        minShowAdd = _minShowAdd;
        
        // A start index past the end is clamped to the last entry.
        if (_currentIndex >= _ItemData.Count)
        {
            _currentIndex = _ItemData.Count - 1;
        }
        
        int showItemNum = _ItemData.Count;

        // Example: view 500 wide at pitch 100 gives ceil(5) + 2 = 7 slots.
        if (horizontal)
        {
            //最少实例化的数量 由下代码可见 为 width / item宽度 的整数 + minShowAdd
            minShowItemNum = Mathf.CeilToInt(GetComponent<RectTransform>().rect.width / _offsetX) + minShowAdd;
        }
        else
        {
            minShowItemNum = Mathf.CeilToInt(GetComponent<RectTransform>().rect.height / _offsetX) + minShowAdd; 
        }

        // realMinShowItemNum is how many objects are actually created; minShowItemNum stays the
        // recycling distance.
        int realMinShowItemNum = minShowItemNum;

        // Looping content only needs room for the pool, since items wrap instead of scrolling to
        // the end; an empty list takes the non-loop path.
        if (loop && _ItemData.Count > 0)
        {
            showItemNum = minShowItemNum;
        }
        else if (minShowItemNum > _ItemData.Count)
        {
            // Fewer entries than slots: one object per entry.
            realMinShowItemNum = showItemNum;
        }

        // Unrestricted lets looping content move past its bounds without springing back.
        movementType = loop ? MovementType.Unrestricted : MovementType.Clamped;//弹簧类型 有限位置和无限位置两种 根据 loop 决定

        offsetX = _offsetX;
        // Hides the template; clones copy its inactive state, hence SetActive(true) below.
        _item.gameObject.SetActive(false);

        //初始化宽度或者高度
        //实例化后 item最终宽高 = _item.宽高 + _item.HorizontalLayoutGroup.padding.left + _item.HorizontalLayoutGroup.padding.right; 其他布局的 Items 自己计算
        //content 根据数量设置自己的宽高
        _content = transform.Find("Viewport/Content").GetComponent<RectTransform>();

        // Example: 20 entries at pitch 100 with padding 20 give a length of 2020; a looping pool
        // of 7 gives 720.
        _content.sizeDelta = horizontal ? new Vector2((showItemNum) * _offsetX + wh, _content.sizeDelta.y) : new Vector2(_content.sizeDelta.x, (showItemNum) * _offsetX + wh);
        // Loop mode shifts the content by ((slots - 1) / 2 - index) pitches, e.g. 3 pitches for 7
        // slots and index 0; non-loop mode shifts it by index pitches. Reversal flips the sign.
        if (isReversal)
        {
            //重置锚点 使数据为数据下标为 _currentIndex 的 Items 显示
            _content.anchoredPosition = horizontal
                                        ? new Vector2(loop ? -((realMinShowItemNum - 1) / 2f - _currentIndex) * _offsetX : _currentIndex * _offsetX, _content.anchoredPosition.y)
                                        : new Vector2(_content.anchoredPosition.x, loop ? -(_currentIndex - (realMinShowItemNum - 1) / 2f) * _offsetX : -(_currentIndex) * _offsetX);
        }
        else
        {
            //重置锚点 使数据为数据下标为 _currentIndex 的 Items 显示
            _content.anchoredPosition = horizontal
                                        ? new Vector2(loop ? ((realMinShowItemNum - 1) / 2f - _currentIndex) * _offsetX : -(_currentIndex) * _offsetX, _content.anchoredPosition.y)
                                        : new Vector2(_content.anchoredPosition.x, loop ? (_currentIndex - (realMinShowItemNum - 1) / 2f) * _offsetX : _currentIndex * _offsetX);
        }
        

        List<T> items = new List<T>();

        // Hides every pooled object first so leftovers from a larger earlier pool stay hidden; the
        // loop below reactivates only those it uses.
        int itemGoListCount = itemGoList.Count;
        for (int _i = 0; _i < itemGoListCount; _i++)
        {
            itemGoList[_i].SetActive(false);
        }

        //实例化最少的Items数量
        for (int i = 0; i < realMinShowItemNum; i++)
        {
            GameObject item;
            if (itemGoListCount > i)
            {
                item = itemGoList[i].gameObject;
            }
            else
            {
                // New objects are created only when the pool is too small.
                item = Instantiate<GameObject>(_item, _content);

                itemGoList.Add(item);
            }

            item.SetActive(true);
            //重置锚点
            if (isReversal)
            {
                // Reversal centers slot i at (i + 0.5) × pitch plus leading padding toward the
                // left or upward; the else branch does the same toward the right or downward.
                // Example: pitch 100, i = 1 gives 150 plus padding.
                item.transform.GetComponent<RectTransform>().anchoredPosition = horizontal ?
                                                                                             new Vector3((-i - 0.5f) * _offsetX - startAdd, item.transform.GetComponent<RectTransform>().anchoredPosition.y, 0) :
                                                                                             new Vector3(item.transform.GetComponent<RectTransform>().anchoredPosition.x, (i + 0.5f) * _offsetX + startAdd, 0);
            }
            else
            {
                item.transform.GetComponent<RectTransform>().anchoredPosition = horizontal ?
                                                                                 new Vector3((i + 0.5f) * _offsetX + startAdd, item.transform.GetComponent<RectTransform>().anchoredPosition.y, 0) :
                                                                                 new Vector3(item.transform.GetComponent<RectTransform>().anchoredPosition.x, -(i + 0.5f) * _offsetX - startAdd, 0);
            }

            // Uses the item component already on the object if present, otherwise adds one.
            T bb = item.GetComponent<T>();
            if (bb == null) bb = item.AddComponent<T>();

            T panelItemInit = bb;
            items.Add(panelItemInit);
            items[i].index = i;

            // A for-loop variable is shared by every lambda made in the loop; this copy gives each
            // closure its own slot number.
            int index = i;
            // The click delegate hands the item itself to the caller's callback.
            items[i].OnBtnItemAction = () => { _OnBtnItem?.Invoke(items[index]); };
            items[i].SetDataAction = () =>
            {
                // Wraps the item's index into [0, count) and stores it back, so recycled and
                // looped indices map onto real entries: with 5 entries, -1 becomes 4 and 12
                // becomes 2.
                int count = _ItemData.Count;
                items[index].index = items[index].index % count;
                if (items[index].index < 0)
                {
                    items[index].index = items[index].index + count;
                }
                int n = items[index].index;
                return _ItemData[n];
            };
        }

        //刷新数据
        if (isReversal)
        {
            // The listener depends on direction, since reversal puts rising indices on the
            // opposite side.
            ReversalSetOnValueChanged<T, T1>(items, _ItemData);
        }
        else
        {
            SetOnValueChanged<T, T1>(items, _ItemData);
        }
        
        SetStopScrollCallback(click, items, _ItemData);//设置停ScrollView回调

        RefreshItem = () => { foreach (var t in items) { t.SetData(); } };

        currentIndex = _currentIndex;

        //切换到_currentIndex值的Items
        if (currentIndex > 1)
        {
            if (!loop)//无限循环滚动 最后三个items是靠频幕左上所以多往上偏移一个位置 有限首位有差异 不适用
            {
                // Keeps the pool inside the data, then starts one slot early. Example: 20 entries,
                // 7 slots, index 18: 18 + 7 > 20 gives 13, then 12.
                if (currentIndex + realMinShowItemNum > showItemNum) currentIndex = showItemNum - realMinShowItemNum;//有限位置最后几个Items设置 可能出现最后几个显示出来会有空缺
                currentIndex = Mathf.Max(currentIndex - 1, 0);//当前选择的Items向上移动一个位置
            }

            // Every item moves currentIndex pitches along the axis and its index rises by the same
            // amount, so a shift of 12 gives the pool indices 12 to 18.
            for (int i = items.Count - 1; i >= 0; i--)
            {
                T ite = items[i];
                if (isReversal)
                {
                    ite.rectTransform.anchoredPosition = horizontal ?
                                                         new Vector3(ite.rectTransform.anchoredPosition.x - currentIndex * offsetX, ite.rectTransform.anchoredPosition.y, 0) :
                                                         new Vector3(ite.rectTransform.anchoredPosition.x, ite.rectTransform.anchoredPosition.y + currentIndex * offsetX, 0);
                }
                else
                {
                    ite.rectTransform.anchoredPosition = horizontal ?
                                                         new Vector3(ite.rectTransform.anchoredPosition.x + currentIndex * offsetX, ite.rectTransform.anchoredPosition.y, 0) :
                                                         new Vector3(ite.rectTransform.anchoredPosition.x, ite.rectTransform.anchoredPosition.y - currentIndex * offsetX, 0);
                }
                ite.index += currentIndex;
            }
        }

        // SetData runs only now, after the shift, so each item loads its final entry.
        RefreshItem?.Invoke();

        // Restores the requested index; the shifted value above only placed the pool.
        currentIndex = _currentIndex;

        if (click)
        {
            // Selects the item showing the requested entry; when the index is 0 or no item
            // matches, the first pooled item is selected instead.
            if (currentIndex > 0)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    if (items[i].index == _currentIndex)
                    {
                        _OnBtnItem?.Invoke(items[i]);
                        return items;
                    }
                }
            }

            if (items.Count > 0)
            {
                _OnBtnItem?.Invoke(items[0]);
            }
        }

        return items;
    }

    /// <summary>
    /// Scroll listener for reversed layouts, where index grows leftward or upward. An item past the
    /// threshold on one side jumps minShowItemNum pitches to the other and its index moves by the
    /// same count; non-loop mode makes the jump only while the new index stays inside the data.
    /// </summary>
    private void ReversalSetOnValueChanged<T, T1>(List<T> items, List<T1> _ItemData) where T : PanelItemBase<T1>
    {
        // Each Init replaces the previous listener, which still refers to the old item list.
        onValueChanged.RemoveAllListeners();

        if (horizontal)
        {
            onValueChanged.AddListener((arg0) =>
            {
                foreach (var item in items)
                {
                    var pos = InverseTransformPoint(item.transform.position);
                    // (minShowItemNum + 1) / 2 is integer division: with 7 slots at pitch 100 the
                    // threshold is 400, and an item crossing -400 jumps 700 to +300, so the pool
                    // keeps spanning the view.
                    if (pos.x < -(minShowItemNum + 1) / 2 * offsetX)
                    {
                        if (loop || item.index - minShowItemNum >= 0)
                        {
                            item.rectTransform.anchoredPosition = new Vector3(item.rectTransform.anchoredPosition.x + minShowItemNum * offsetX, item.rectTransform.anchoredPosition.y, 0);
                            item.OnChangIndex(-minShowItemNum);
                        }
                    }
                    else if (pos.x > (minShowItemNum + 1) / 2 * offsetX)
                    {
                        if (loop || item.index + minShowItemNum < _ItemData.Count)
                        {
                            item.rectTransform.anchoredPosition = new Vector3(item.rectTransform.anchoredPosition.x - minShowItemNum * offsetX, item.rectTransform.anchoredPosition.y, 0);
                            item.OnChangIndex(minShowItemNum);
                        }
                    }

                    // Read again after a possible jump so OffsetX gets the item's current distance
                    // from the view center.
                    pos = InverseTransformPoint(item.transform.position);
                    item.OffsetX(pos.x, offsetX);
                }
            });
        }
        else
        {
            onValueChanged.AddListener((arg0) =>
            {
                foreach (var item in items)
                {
                    var pos = InverseTransformPoint(item.transform.position);
                    if (pos.y < -(minShowItemNum + 1) / 2 * offsetX)
                    {
                        if (loop || item.index + minShowItemNum < _ItemData.Count)
                        {
                            item.rectTransform.anchoredPosition = new Vector3(item.rectTransform.anchoredPosition.x, item.rectTransform.anchoredPosition.y + minShowItemNum * offsetX, 0);
                            item.OnChangIndex(minShowItemNum);
                        }
                    }
                    else if (pos.y > (minShowItemNum + 1) / 2 * offsetX)
                    {
                        if (loop || item.index - minShowItemNum >= 0)
                        {
                            item.rectTransform.anchoredPosition = new Vector3(item.rectTransform.anchoredPosition.x, item.rectTransform.anchoredPosition.y - minShowItemNum * offsetX, 0);
                            item.OnChangIndex(-minShowItemNum);
                        }
                    }
                    pos = InverseTransformPoint(item.transform.position);
                    item.OffsetX(pos.y, offsetX);
                }
            });
        }
    }

    /// <summary>
    /// Scroll listener for normal layouts, where index grows rightward or downward; it recycles
    /// items like the reversed listener and also updates FirstIndex and CurDownIndex from each
    /// item's edges against the view's edges.
    /// </summary>
    private void SetOnValueChanged<T, T1>(List<T> items, List<T1> _ItemData) where T : PanelItemBase<T1>
    {
        onValueChanged.RemoveAllListeners();
        if (horizontal)
        {
            onValueChanged.AddListener((arg0) =>
            {
                // Half extents of the view; an item's edges are its center ± half a pitch, all
                // measured from the view center.
                float width = GetComponent<RectTransform>().rect.width;
                float maxPosW = width / 2;
                float minPosW = -width / 2;
                foreach (var item in items)
                {
                    var pos = InverseTransformPoint(item.transform.position);
                    var maxPos = pos.x + offsetX / 2;
                    var minPos = pos.x - offsetX / 2;
                    // CurDownIndex follows items whose far edge is past the view's near edge and
                    // drops to one below an item that is wholly outside it, clamped to the data
                    // range; FirstIndex mirrors this with the item's near edge against the view's
                    // far edge.
                    if (maxPos > minPosW && CurDownIndex < item.index)
                    {
                        //当前显示的最大ID
                        CurDownIndex = item.index;
                    }
                    if (maxPos < minPosW && CurDownIndex >= item.index)
                    {
                        //当前显示的最大ID
                        CurDownIndex = Mathf.Clamp(item.index - 1, 0, _ItemData.Count - 1);
                    }
                    if (minPos < maxPosW && FirstIndex > item.index)
                    {
                        //当前显示的最小ID，当前item在中间左
                        FirstIndex = item.index;
                    }
                    if (minPos > maxPosW && FirstIndex <= item.index)
                    {
                        //当前显示的最小ID，当前item在中间右
                        FirstIndex = Mathf.Clamp(item.index + 1, 0, _ItemData.Count - 1);
                    }
                    // An item past the left threshold moves to the right end with index +
                    // minShowItemNum; past the right threshold it moves to the left end with index
                    // - minShowItemNum.
                    if (pos.x < -(minShowItemNum + 1) / 2 * offsetX)
                    {
                        if (loop || item.index + minShowItemNum < _ItemData.Count)
                        {
                            //右到左
                            item.rectTransform.anchoredPosition = new Vector3(item.rectTransform.anchoredPosition.x + minShowItemNum * offsetX, item.rectTransform.anchoredPosition.y, 0);
                            item.OnChangIndex(minShowItemNum);
                        }
                    }
                    else if (pos.x > (minShowItemNum + 1) / 2 * offsetX)
                    {
                        if (loop || item.index - minShowItemNum >= 0)
                        {
                            //左到右
                            item.rectTransform.anchoredPosition = new Vector3(item.rectTransform.anchoredPosition.x - minShowItemNum * offsetX, item.rectTransform.anchoredPosition.y, 0);
                            item.OnChangIndex(-minShowItemNum);
                        }
                    }

                    pos = InverseTransformPoint(item.transform.position);
                    item.OffsetX(pos.x, offsetX);
                }
            });
        }
        else
        {
            onValueChanged.AddListener((arg0) =>
            {
                float height = GetComponent<RectTransform>().rect.height;
                float maxPosW = height / 2;
                float minPosW = -height / 2;

                foreach (var item in items)
                {
                    var pos = InverseTransformPoint(item.transform.position);

                    var maxPos = pos.y + offsetX / 2;
                    var minPos = pos.y - offsetX / 2;
                    if (maxPos > minPosW && CurDownIndex < item.index)
                    {
                        //当前显示的最大ID
                        CurDownIndex = item.index;
                    }
                    if (maxPos < minPosW && CurDownIndex >= item.index)
                    {
                        //当前显示的最大ID
                        CurDownIndex = Mathf.Clamp(item.index - 1, 0, _ItemData.Count - 1);
                    }
                    if (minPos < maxPosW && FirstIndex > item.index)
                    {
                        //当前显示的最小ID，当前item在中间左
                        FirstIndex = item.index;
                    }
                    if (minPos > maxPosW && FirstIndex <= item.index)
                    {
                        //当前显示的最小ID，当前item在中间右
                        FirstIndex = Mathf.Clamp(item.index + 1, 0, _ItemData.Count - 1);
                    }

                    // Vertical index grows downward, so an item sinking below the threshold moves
                    // up and takes an earlier index, and one rising above moves down and takes a
                    // later one.
                    if (pos.y < -(minShowItemNum + 1) / 2 * offsetX)
                    {
                        if (loop || item.index - minShowItemNum >= 0)
                        {
                            //下到上
                            item.rectTransform.anchoredPosition = new Vector3(item.rectTransform.anchoredPosition.x, item.rectTransform.anchoredPosition.y + minShowItemNum * offsetX, 0);
                            item.OnChangIndex(-minShowItemNum);
                        }
                    }
                    else if (pos.y > (minShowItemNum + 1) / 2 * offsetX)
                    {
                        if (loop || item.index + minShowItemNum < _ItemData.Count)
                        {
                            //上到下
                            item.rectTransform.anchoredPosition = new Vector3(item.rectTransform.anchoredPosition.x, item.rectTransform.anchoredPosition.y - minShowItemNum * offsetX, 0);
                            item.OnChangIndex(minShowItemNum);
                        }
                    }

                    pos = InverseTransformPoint(item.transform.position);
                    item.OffsetX(pos.y, offsetX);
                }
            });
        }
    }

    /// <summary>
    /// Builds the routine run when scrolling settles in click mode: it finds the item whose center
    /// lies within half a pitch of the view center, may step to a neighbor based on the drag,
    /// stores that item's index as currentIndex and fires its click.
    /// </summary>
    private void SetStopScrollCallback<T, T1>(bool click, List<T> items, List<T1> _ItemData) where T : PanelItemBase<T1>
    {
        if (click)
        {
            if (horizontal)
            {
                StopScrollCallback = () =>
                {
                    int count = items.Count;
                    for (int i = 0; i < count; i++)
                    {
                        var item = items[i];
                        var pos = InverseTransformPoint(item.transform.position);
                        // The 0.01 tolerance keeps an item sitting exactly half a pitch off center
                        // from being missed.
                        if (pos.x > -offsetX / 2 - 0.01f && pos.x < offsetX / 2 + 0.01f)
                        {
                            // After a drag right of over 1 pixel with the item still more than 5
                            // units right of center, the previous list item is chosen; a left drag
                            // picks the next. With a pool of minShowItemNum objects, items only
                            // jump by whole pool lengths, so list neighbors stay screen neighbors
                            // and the list ends wrap to each other.
                            if (isDrag)
                            {
                                 if (endDeltaDirection.x > 1)
                                {
                                    if (pos.x > 5)
                                    {
                                        if (i != 0)
                                        {
                                            if (loop || currentIndex > 0)
                                            {
                                                item = items[i - 1];
                                            }
                                        }
                                        else
                                        {
                                            // Non-loop mode allows wrapping from the first to the
                                            // last list entry only while the item's index is at
                                            // least half the pool size.
                                            if (loop || item.index - minShowItemNum / 2 >= 0)
                                            {
                                                item = items[items.Count - 1];
                                            }
                                        }
                                    }
                                }
                                else if (endDeltaDirection.x < -1)
                                {
                                    if (pos.x < -5)
                                    {
                                        if (i < items.Count - 1)
                                        {
                                            if (loop || currentIndex < _ItemData.Count - 1)
                                            {
                                                item = items[i + 1];
                                            }
                                        }
                                        else
                                        {
                                            if (loop || item.index + minShowItemNum / 2 < _ItemData.Count)
                                            {
                                                item = items[0];
                                            }
                                        }
                                    }
                                }
                            }

                            // Non-loop content is tweened over 0.2s to x = -(item local x) + half
                            // a pitch; looping content stays where it stopped.
                            if (!loop)
                            {
                                content.DOLocalMoveX(-item.transform.localPosition.x + 0.5f * offsetX, 0.2f);
                            }

                            currentIndex = item.index;
                            item.OnBtnItem();
                            break;
                        }
                    }

                    // Reset so a later stop from JumpToTarget takes the centered item without drag
                    // adjustment.
                    isDrag = false;
                };
            }
            else
            {
                StopScrollCallback = () =>
                {
                    int count = items.Count;
                    for (int i = 0; i < count; i++)
                    {
                        var item = items[i];
                        var pos = InverseTransformPoint(item.transform.position);
                        if (pos.y > -offsetX / 2 - 0.01f && pos.y < offsetX / 2 + 0.01f)
                        {
                            if (isDrag)
                            {
                                if (endDeltaDirection.y > 1)
                                {
                                    // Vertical uses a 10-unit margin; an upward drag moves to the
                                    // next list item and a downward drag to the previous one.
                                    if (pos.y > 10)
                                    {
                                        if (i < items.Count - 1)
                                        {
                                            item = items[i + 1];
                                        }
                                        else
                                        {
                                            if (loop || item.index + minShowItemNum / 2 < _ItemData.Count)
                                            {
                                                item = items[0];
                                            }
                                        }
                                    }
                                }
                                else if (endDeltaDirection.y < -1)
                                {
                                    if (pos.y < -10)
                                    {
                                        if (i != 0)
                                        {
                                            item = items[i - 1];
                                        }
                                        else
                                        {
                                            if (loop || item.index - minShowItemNum / 2 >= 0)
                                            {
                                                item = items[items.Count - 1];
                                            }
                                        }
                                    }
                                }
                            }

                            if (!loop)
                            {
                                // Same tween on y, subtracting half a pitch instead of adding it.
                                content.DOLocalMoveY(-item.transform.localPosition.y - 0.5f * offsetX, 0.2f);
                            }

                            currentIndex = item.index;
                            item.OnBtnItem();
                            break;
                        }
                    }

                    isDrag = false;
                };
            }
        }
        else
        {
            // Without click, stops run nothing.
            StopScrollCallback = null;
        }
    }

    /// <summary>
    /// Tweens the content toward data entry index and then runs the stop callback, which in click
    /// mode selects and fires the centered item; reversal negates the pitch to flip the direction.
    /// </summary>
    public void JumpToTarget(int index,float posOffset = 0)
    {
        float offx = offsetX;
        if (isReversal)
        {
            offx = -offsetX;
        }

        // Loop mode moves relative to the current content position by the slot difference: from 2
        // to 5 at pitch 100 moves x by -300 or y by +300. currentIndex changes only through the
        // stop callback.
        if (loop)
        {
            if (index > currentIndex)
            {
                if (horizontal)
                {
                    _content.DOLocalMoveX(_content.localPosition.x - (index - currentIndex) * offx + posOffset, 0.3f).OnComplete(() =>
                    {
                        StopScrollCallback?.Invoke();
                    });
                }
                else
                {
                    _content.DOLocalMoveY(_content.localPosition.y + (index - currentIndex) * offx + posOffset, 0.3f).OnComplete(() =>
                    {
                        StopScrollCallback?.Invoke();
                    });
                } 
            }
            else
            {
                if (horizontal)
                    _content.DOLocalMoveX(_content.localPosition.x + (currentIndex - index) * offx + posOffset, 0.3f).OnComplete(() =>
                    {
                        StopScrollCallback?.Invoke();
                    });
                else
                    _content.DOLocalMoveY(_content.localPosition.y - (currentIndex - index) * offx + posOffset, 0.3f).OnComplete(() =>
                    {
                        StopScrollCallback?.Invoke();
                    });
            }
        }
        else
        {
            // Non-loop mode moves to an absolute position, backing the target up by half the
            // visible slots: 7 slots with minShowAdd 2 give (int)2.5 = 2, so index 10 at pitch 100
            // puts x at -800.
            index -= (int)((minShowItemNum - minShowAdd )/ 2.0f);
            if (horizontal)
            {
                _content.DOLocalMoveX(-index * offx + posOffset, .5f).OnComplete(() =>
                {
                    StopScrollCallback?.Invoke();
                });
            }
            else
            {
                _content.DOLocalMoveY(index * offx + posOffset, .5f).OnComplete(() =>
                {
                    StopScrollCallback?.Invoke();
                });
            }
        }
    }

    public void Refresh()
    {
        RefreshItem?.Invoke();
    }

    public override void OnBeginDrag(PointerEventData eventData)
    {
        base.OnBeginDrag(eventData);
        // Screen position where the drag started, compared in OnEndDrag.
        startDeltaPos = eventData.position;
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        base.OnEndDrag(eventData);
        // Drag vector in screen pixels; its sign picks the neighbor in the stop callback.
        endDeltaDirection = eventData.position - startDeltaPos;
        isDrag = true;
        // Arms the one-shot stop; if inertia is already below 3 it fires now, otherwise
        // SetContentAnchoredPosition fires it once movement fades.
        _stopScrollCallback = StopScrollCallback;
        if (velocity.magnitude < 3)
        {
            _stopScrollCallback?.Invoke();
            _stopScrollCallback = null;
        }
    }

    public override void OnDrag(PointerEventData eventData)
    {
        base.OnDrag(eventData);
    }

    protected override void SetContentAnchoredPosition(Vector2 position)
    {
        // A step under 3 units from the last applied position is not applied and fires the pending
        // stop; since the distance is kept from the last applied position, slow drags still move
        // once they add up to 3 units.
        if (Vector3.Distance(_lastPosition, position) < 3)
        {
            _stopScrollCallback?.Invoke();
            _stopScrollCallback = null;
            return;
        }

        _lastPosition = position;

        base.SetContentAnchoredPosition(position);
    }

    /// <summary>
    /// Converts a world point into the view's local space shifted so (0,0) is the view center;
    /// every threshold in the listeners and stop routines uses this frame.
    /// </summary>
    public Vector3 InverseTransformPoint(Vector3 position)
    {
        var local = transform.InverseTransformPoint(position);
        local.x += InverseTransformPointOffset.x;
        local.y += InverseTransformPointOffset.y;
        return local;
    }
}

//Items的父类,所有Item都必须继承此类 T为Items的数据类型
public abstract class PanelItemBase<T> : MonoBehaviour
{
    private RectTransform _rectTransform;
    public RectTransform rectTransform
    {
        get
        {
            // Cached on first access.
            if (_rectTransform == null)
            {
                _rectTransform = GetComponent<RectTransform>();
            }
            return _rectTransform;
        }
    }

    /// <summary>
    /// Both delegates are assigned by PanelScroll.Init; SetData needs SetDataAction to be set
    /// first.
    /// </summary>
    public System.Action OnBtnItemAction;
    public System.Func<T> SetDataAction;

    /// <summary>
    /// 数据
    /// </summary>
    public T data;
    /// <summary>
    /// 下标
    /// </summary>
    public int index;

    //这个必须重写（会在SetData方法里调用）
    public abstract void OnInit();

    //offset每帧回调当前最新距离（如有要实现偏移效果 可以用此方法）
    public virtual void OffsetX(float _offsetX, float width)
    {

    }

    //设置数据
    public virtual void SetData()
    {
        // SetDataAction also wraps index into the data range before returning the entry, so index
        // and data agree after this line.
        data = SetDataAction.Invoke();
        OnInit();
    }

    //Items的点击事件
    public virtual void OnBtnItem()
    {
        OnBtnItemAction?.Invoke();
    }

    //设置下标
    public void OnChangIndex(int _index)
    {
        // Called by the scroll listeners with ± pool size when an item jumps; SetData then wraps
        // the new index and loads its entry.
        index += _index;
        SetData();
    }
}
