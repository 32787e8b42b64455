/*
 * Shows result lists one after another from a static queue shared by all instances. SwitchView
 * enqueues its ListParam and, if nothing is on screen, dequeues the first entry. Each tap on the
 * mask or viewport shows the next entry, or closes the window when the queue is empty. Grid cells
 * are built on demand through the current entry's OnGetData and OnSetData delegates.
 */
using AOT;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using SuperScrollView;
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate.Play
{
    /*
     * 通用结算界面 模板1
     * 1.参数假如队列，自动弹出
     */
    public class CommonResultPopWindow : Window
    {
        private CommonResultPopComponent component;
        private LoopGridView loopList;
        private Effect effect;

        private ListParam curParam;

        /// <summary>
        /// Static, so entries added by AddToShow or by any instance stay queued until a window
        /// dequeues them.
        /// </summary>
        private static Queue<ListParam> todo = new Queue<ListParam>();

        /// <summary>
        /// True while an entry is on screen; later SwitchView calls only enqueue, and their entries
        /// wait for taps.
        /// </summary>
        bool waiting;

        public CommonResultPopWindow()
        {
            LoadViewPrefab("Common/CommonResultPop.prefab");
        }
        protected override void OnInited()
        {
            base.OnInited();
            IsFullScreen = true;
            component = new CommonResultPopComponent(Transform);

            loopList = component.scrollView.GetComponent<LoopGridView>();
            loopList.InitGridView(0, OnGetItemByRowColumn);

            InitBtnEvents();
        }

        protected override void OnShow()
        {
            base.OnShow();
            PlayEffect();
        }

        protected override void OnHide()
        {
            base.OnHide();
            effect?.Release();
            loopList.ClearAllTmpRecycledItem();
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);

            if (data != null)
            {
                todo.Enqueue(data as ListParam);
            }

            if (waiting is false)
            {
                waiting = true;
                // A queued entry is needed here; when data is null, an earlier AddToShow must have
                // filled the queue.
                curParam = todo.Dequeue();
                RefreshData();

            }
        }

        private void InitBtnEvents()
        {
            component.mask.OnClickEvent = OnClickClose;
            component.viewport.OnClickEvent = OnClickClose;
        }

        private void OnClickClose() 
        {
            if (todo.Count > 0)
            {
                curParam = todo.Dequeue();
                RefreshData();
            }
            else
            {
                waiting = false;
                Close();
            }
        }

        private void RefreshData()
        {
            if (curParam is null) return;
            component.title_Txt.text = curParam.Title;
            loopList.SetListItemCount(curParam.ListCount);
            loopList.RefreshAllShownItem();
        }

        private void PlayEffect()
        {
            effect = EffectUtils.PlayEffecting(2100006, component.effectPoint.transform, Vector3.zero);
        }

        private LoopGridViewItem OnGetItemByRowColumn(LoopGridView gridView, int itemIndex, int row, int column)
        {
            if (curParam is null || curParam.OnGetData is null || curParam.OnSetData is null)
            {
                LogUtil.LogError("参数有问题");
                return null;
            }

            var data = curParam.OnGetData.Invoke(itemIndex);
            if (data is null)
            {
                LogUtil.LogError($"index={itemIndex}的数据为空");
                return null;
            }

            // Uses the ResultItem prefab when PrefabName is empty. The checks above log and return
            // null when the delegates or the data are missing.
            var prefabName = string.IsNullOrEmpty(curParam.PrefabName) ? "ResultItem" : curParam.PrefabName;
            LoopGridViewItem item = gridView.NewListViewItem(prefabName);
            if (!item.IsInitHandlerCalled)
            {
                item.IsInitHandlerCalled = true;
            }

            curParam.OnSetData.Invoke(data, item, itemIndex);

            return item;
        }

        /// <summary>
        /// Queues an entry without opening the window; it is shown by the next SwitchView or tap.
        /// </summary>
        public static void AddToShow(ListParam param)
        {
            todo.Enqueue(param);
        }
    }

    /// <summary>
    /// Describes one result list: a title, a cell prefab name, a cell count, and delegates that
    /// fetch the data for an index and fill a grid item with it.
    /// </summary>
    public class ListParam
    {
        public string Title { get; set; }
        public string PrefabName { get; set; }
        public int ListCount { get; set; }
        public GetItemData OnGetData;
        public SetItemData OnSetData;
        public delegate object GetItemData(int index);
        public delegate void SetItemData(object data, LoopGridViewItem item, int index);
    }
}
