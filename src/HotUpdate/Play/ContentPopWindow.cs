/*
 * Shows a pop-up with a title and a body split into lines. On init the window binds a
 * ContentPopComponent and gives its LoopScrollCellList a ContentItem for each row. SwitchView
 * fills the view from a ContentPopWindow.Data. Mark and the close button both call Close, and
 * OnHide hides the mark again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class ContentPopWindow : DoWindow
    {
        private ContentPopComponent component;
        private LoopScrollCellList scrollView;

        public ContentPopWindow() {
            LoadViewPrefab("Common/ContentPop.prefab");
        }
        protected override void OnInited()
        {
            base.OnInited();
            component = new ContentPopComponent(Transform);
            scrollView = component.content.GetComponent<LoopScrollCellList>();
            // Each row cell gets its own ContentItem to bind its text.
            scrollView.SetItemLogicDelegate(delegate
            {
                return new ContentItem();
            });
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            GameObjectUtil.SetActive(component.mark, true);
            if (data != null) {
                Data param = data as Data;
                component.titleTxt.text = param.title;
                if (!string.IsNullOrEmpty(param.content)) {
                    // Splitting on "\n" gives one row per line, so "a\nb" becomes two rows. Empty
                    // content skips this, and the list keeps its last rows.
                    List<String> contentList = param.content.Split("\n").ToList();
                    scrollView.SetDataList(contentList);
                    // After 0.05 s the layout is rebuilt so the content height is current.
                    // Vertical scrolling turns on only when the content is taller than the list,
                    // for example 600 against 400. The list is then shown from the top.
                    Timer.Once(0.05f, () => { 
                        LayoutRebuilder.ForceRebuildLayoutImmediate(component.ViewportContent.GetComponent<RectTransform>());
                        if (scrollView.GetComponent<RectTransform>().sizeDelta.y < component.ViewportContent.GetComponent<RectTransform>().sizeDelta.y) {
                            scrollView.GetComponent<LoopVerticalScrollRect>().Vertical = true;
                        }
                        else {
                            scrollView.GetComponent<LoopVerticalScrollRect>().Vertical = false;
                        }
                        scrollView.LocateTop();
                    });
                }
            }
        }

        protected override void OnHide()
        {
            GameObjectUtil.SetActive(component.mark, false);
            base.OnHide();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            component.closeBtn.OnClickEvent = Close;
            component.mark.OnClickEvent = Close;
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.PopArea ,component.contentPanel.GetComponent<RectTransform>());
        }

        /// <summary>
        /// The data SwitchView expects: title goes into the title text, and content is split into
        /// rows.
        /// </summary>
        public class Data
        {
            public string title;
            public string content;
        }
    }

    /// <summary>
    /// Row logic: Initialize finds the Txt child once, and SetData writes each string row into it.
    /// Null data leaves the old text.
    /// </summary>
    class ContentItem : LoopScrollCellItemDelegate
    {
        private Text content;
        public override void Initialize(LoopScrollCellItem item, UnityEngine.Transform transform)
        {
            base.Initialize(item, transform);
            content = transform.Find("Txt").GetComponent<Text>();
        }
        public override void SetData(object data)
        {
            base.SetData(data);
            if (data != null) {
                content.text = data as string;
            }
        }
    }
}
