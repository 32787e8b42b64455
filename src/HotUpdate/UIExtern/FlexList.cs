/*
 * Spreads rows of UI items apart horizontally and draws them back together with an eased
 * animation. Items come either from existing child RectTransforms (InitUseChild, run on first
 * enable when autoSetChildItem is set) grouped into rows by y, or from itemTemplate copies created
 * one per frame (Init). Show and Hide run SpringAnim.MoveFloat on a spread factor, and FlexAnim
 * puts item i of each row at x = i * itemInteral * factor. isDoingAnim blocks overlapping
 * animations, and isOutAnim records which way the list last went or is going.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate.UIExtern
{
    /// <summary>
    /// 左右拉开展开动画界面
    /// </summary>
    public class FlexList : MonoBehaviour
    {
        #region 用法1-动态创建的模板

        [Tooltip("用法1-动态创建的模板")]
        public GameObject itemTemplate;

        /// <summary>
        /// Number of template copies Init creates.
        /// </summary>
        public int listSize;

        #endregion

        #region 用法2-使用子节点

        [Tooltip("用法2-使用子节点")]
        public bool autoSetChildItem = true;

        #endregion


        public float offset = 0f;

        /// <summary>
        /// Gap between neighbouring items at full spread.
        /// </summary>
        public float itemInteral = 10f;
        /// <summary>
        /// Lerp fraction per frame passed to MoveFloat; higher is faster.
        /// </summary>
        public float speed = 0.2f;

        /// <summary>
        /// Rows keyed by an int derived from y (see InitUseChild); each row's index order decides
        /// each item's spread distance.
        /// </summary>
        private readonly Dictionary<int, List<AbsFlexListItem>> items = new Dictionary<int, List<AbsFlexListItem>>();
        /// <summary>
        /// Shared by all instances and created on first use.
        /// </summary>
        private static Comparer comparer;

        private bool isInited;

        private bool isDoingAnim = false;
        private bool isOutAnim = false;
        private Action endEvent;

        private void OnEnable()
        {
            if (autoSetChildItem && !isInited)
            {
                // Passing true marks the children as already spread out, so the first Switch hides
                // them.
                InitUseChild<FlexItem>(true);
            }
        }

        /// <summary>
        /// 使用模板格子初始化
        /// </summary>
        [ContextMenu("使用模板格子初始化")]
        public void Init<T>() where T : new()
        {
            // T must derive from AbsFlexListItem; otherwise the `as` cast yields null and
            // assigning rect throws.
            StartCoroutine(InitSloly<T>(listSize));
        }

        /// <summary>
        /// 使用子节点并初始化
        /// </summary>
        public void InitUseChild<T>(bool isOutAnim) where T : new()
        {
            isInited = true;
            items.Clear();
            this.isOutAnim = isOutAnim;
            for (int i = 0; i < transform.childCount; i++)
            {
                var child = transform.GetChild(i) as RectTransform;
                if (child)
                {
                    var item = new T() as AbsFlexListItem;
                    item.rect = child;
                    // The row key is localPosition.y / 10 truncated toward zero. Example: y = 15
                    // gives 1, y = -15 gives -1, and both y = 5 and y = -5 give 0.
                    int key = (int) (item.rect.localPosition.y / 10);
                    List<AbsFlexListItem> list;
                    if (items.TryGetValue(key, out list) == false)
                    {
                        list = new List<AbsFlexListItem>();
                        items.Add(key, list);
                    }

                    list.Add(item);
                    item.OnCreated();
                }
            }

            if (comparer == null)
            {
                comparer = new Comparer();
            }

            // Sorting by x makes index i match left-to-right order; rows with one item need no
            // sort.
            foreach (var kv in items)
            {
                if (kv.Value.Count > 1)
                {
                    kv.Value.Sort(comparer);
                }
            }
        }

        /// <summary>
        /// The callback runs only when a show animation finishes, not after hide.
        /// </summary>
        public void SetAnimEndEvent(Action endEvent)
        {
            this.endEvent = endEvent;
        }

        public void Switch()
        {
            if (isOutAnim)
            {
                Hide();
            }
            else
            {
                Show();
            }
        }

        public void Show()
        {
            // Calls made mid-animation or before any init are dropped.
            if (isDoingAnim || isInited == false)
            {
                return;
            }

            isOutAnim = true;
            DoAnim();
        }

        public void Hide()
        {
            if (isDoingAnim || isInited == false)
            {
                return;
            }

            isOutAnim = false;
            DoAnim();
        }

        IEnumerator InitSloly<T>(int size) where T : new()
        {
            isDoingAnim = false;
            isInited = false;
            isOutAnim = false;
            for (int i = 0; i < transform.childCount; i++)
            {
                // Destroy is deferred to the end of the frame, so childCount does not shrink while
                // this loop runs.
                Destroy(transform.GetChild(i).gameObject);
            }

            items.Clear();
            var list = new List<AbsFlexListItem>();
            // All template copies go into a single row with key 1.
            items.Add(1, list);
            listSize = size;
            // Set before the loop, so Show can run while items are still being created one per
            // frame.
            isInited = true;
            for (int i = 0; i < size; i++)
            {
                var rect = Instantiate(itemTemplate).transform as RectTransform;
                rect.SetParent(transform, false);
                rect.anchoredPosition = new Vector2(0, 0);
                var item = new T() as AbsFlexListItem;
                item.rect = rect;
                list.Add(item);
                item.OnCreated();
                yield return null;
            }

            isInited = true;
        }

        /// <summary>
        /// Changes only x and leaves each item's y. Example: itemInteral 10 and p 0.7 put the third
        /// item (i = 2) at x = 14.
        /// </summary>
        private void FlexAnim(float p)
        {
            foreach (var kv in items)
            {
                for (int i = 0; i < kv.Value.Count; i++)
                {
                    var rectTransform = kv.Value[i].rect;
                    var pos = rectTransform.anchoredPosition;
                    float newx = i * itemInteral * p;
                    rectTransform.anchoredPosition = new Vector2(newx, pos.y);
                }
            }
        }

        private void DoAnim()
        {
            isDoingAnim = true;
            if (isOutAnim)
            {
                GameObjectUtil.SetActive(gameObject, true);
                // The show tween starts at 70% spread, not 0, and the object is activated first so
                // the items are visible while it runs.
                StartCoroutine(SpringAnim.MoveFloat(0.7f, 1f, speed, f => { FlexAnim(f); }, () =>
                {
                    FlexAnim(1f);
                    isDoingAnim = false;
                    foreach (var kv in items)
                    {
                        for (int i = 0; i < kv.Value.Count; i++)
                        {
                            kv.Value[i].OnFlexOut();
                        }
                    }

                    endEvent?.Invoke();
                }));
            }
            else
            {
                // The hide tween eases down to 0.7, then the completion snaps items to 0 and
                // deactivates the object.
                StartCoroutine(SpringAnim.MoveFloat(1f, 0.7f, speed, f => { FlexAnim(f); }, () =>
                {
                    FlexAnim(0f);
                    isDoingAnim = false;
                    foreach (var kv in items)
                    {
                        for (int i = 0; i < kv.Value.Count; i++)
                        {
                            kv.Value[i].OnFlexIn();
                        }
                    }

                    GameObjectUtil.SetActive(gameObject, false);
                }));
            }
        }

        private class Comparer : IComparer<AbsFlexListItem>
        {
            /// <summary>
            /// Sorts by x ascending, returning 1 when f lies further right and -1 otherwise, so
            /// equal x never compares as 0.
            /// </summary>
            public int Compare(AbsFlexListItem f, AbsFlexListItem s)
            {
                if (f.rect.localPosition.x > s.rect.localPosition.x)
                {
                    return 1;
                }

                return -1;
            }
        }
    }

    /// <summary>
    /// Base for list items. FlexList sets rect before calling OnCreated, calls OnFlexOut after a
    /// show completes and OnFlexIn after a hide completes.
    /// </summary>
    public abstract class AbsFlexListItem
    {
        public RectTransform rect;

        public abstract void OnCreated();
        public virtual void OnFlexOut()
        {
        }

        public virtual void OnFlexIn()
        {
        }
    }

    /// <summary>
    /// No-op item type used when children are set up automatically on enable.
    /// </summary>
    public class FlexItem : AbsFlexListItem
    {
        public override void OnCreated()
        {
        }

        public override void OnFlexOut()
        {
        }

        public override void OnFlexIn()
        {
        }
    }
}
