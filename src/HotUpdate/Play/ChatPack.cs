/*
 * Keeps a chat scroll's lines as a list of ChatItemView objects cloned from hidden templates.
 * Initialize must run first, because it binds the scroll and maps view types to templates. Each
 * later add, remove or clear clones or destroys lines and then calls Layout, which restacks every
 * line and resizes the content. lastAddHeight carries the height of the last single add into
 * SetScrollPostion, which uses it once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    /// <summary>
    /// The chat window's line list. Each line is a copy of the template for its view type (the
    /// templates stand beside the scroll's viewport: itemTemplate for others' lines, itemTemplate1
    /// for the player's own, itemTemplateSL/QL for private and group list rows, itemTemplateTS,
    /// itemTemplateXT and itemTemplateBroad for tips, system lines and broadcasts), stacked from
    /// the top of the scroll content in the order added.
    /// </summary>
    public class ChatPack
    {
        public ScrollRect scroll;

        /// <summary>
        /// Several view types map to the same template object, and a type with no entry falls back
        /// to the other template.
        /// </summary>
        private readonly Dictionary<ChatEnums.ChatViewType, GameObject> templates = new Dictionary<ChatEnums.ChatViewType, GameObject>();
        private readonly List<ChatItemView> items = new List<ChatItemView>();
        /// <summary>
        /// Holds the height of the last line added on its own; batch adds and clearing set it to
        /// zero so that no scroll shift follows them.
        /// </summary>
        private float lastAddHeight;

        /// <summary>
        /// Counts every line, including group list rows.
        /// </summary>
        public int curItemCount => items.Count;

        public void Initialize(ScrollRect scroll)
        {
            this.scroll = scroll;
            // Clearing here lets a second Initialize rebind the templates, while lines already in
            // items are kept.
            templates.Clear();
            AddTemplate(ChatEnums.ChatViewType.other, "itemTemplate");
            AddTemplate(ChatEnums.ChatViewType.self, "itemTemplate1");
            AddTemplate(ChatEnums.ChatViewType.siliaoGroup, "itemTemplateSL");
            AddTemplate(ChatEnums.ChatViewType.qunliaoGroup, "itemTemplateQL");
            AddTemplate(ChatEnums.ChatViewType.itemTemplateTS, "itemTemplateTS");
            AddTemplate(ChatEnums.ChatViewType.itemTemplateXT, "itemTemplateXT");
            AddTemplate(ChatEnums.ChatViewType.systemBroad, "itemTemplateBroad");
            AddTemplate(ChatEnums.ChatViewType.systemBroadSelf, "itemTemplateBroad");
            // Recruit, red-bag and entrust lines use the ordinary line templates.
            AddTemplate(ChatEnums.ChatViewType.itemTemplateZM, "itemTemplate");
            AddTemplate(ChatEnums.ChatViewType.itemTemplateZMSelf, "itemTemplate1");
            AddTemplate(ChatEnums.ChatViewType.worldRedBag, "itemTemplate");
            AddTemplate(ChatEnums.ChatViewType.worldRedBagSelf, "itemTemplate1");
            AddTemplate(ChatEnums.ChatViewType.worldEntrust, "itemTemplate");
            AddTemplate(ChatEnums.ChatViewType.worldEntrustSelf, "itemTemplate1");
        }

        public void addItem(ChatItemData data)
        {
            var view = CreateView(data.itemType);
            view.freshView(data);
            items.Add(view);
            // The height is recorded after freshView, once the line holds its data.
            lastAddHeight = view.getHeight();
            Layout();
        }

        public void addItemList(List<ChatItemData> list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                var view = CreateView(list[i].itemType);
                view.freshView(list[i]);
                items.Add(view);
            }
            // A batch keeps its scroll offset unchanged, so no height is carried forward.
            lastAddHeight = 0;
            Layout();
        }

        public void addGroupItemList(List<ChatGroupSimpleInfo> list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                var view = CreateView(ChatEnums.ChatViewType.qunliaoGroup);
                // Each group row gets a ChatItemData built here with the group view type and
                // channel, alongside its group info.
                view.data = new ChatItemData { itemType = ChatEnums.ChatViewType.qunliaoGroup, channel = ChatEnums.ChatChannelType.qunLiaoGroup };
                view.freshQlGroupView(list[i]);
                items.Add(view);
            }
            lastAddHeight = 0;
            Layout();
        }

        /// <summary> 删除最早的一条 </summary>
        public void RemoveItem()
        {
            // On an empty list this returns with no relayout.
            if (items.Count == 0)
            {
                return;
            }
            // Only the oldest line, at index 0, is removed, and lastAddHeight is left as it was.
            Object.Destroy(items[0].view.gameObject);
            items.RemoveAt(0);
            Layout();
        }

        public void clearAllItem()
        {
            for (int i = 0; i < items.Count; i++)
            {
                Object.Destroy(items[i].view.gameObject);
            }
            // Destroying every line and then laying out leaves the content at zero height.
            items.Clear();
            lastAddHeight = 0;
            Layout();
        }

        /// <summary>
        /// toEnd shows the newest end of the list; otherwise the lines on screen stay where they
        /// are while the line added last grows the list.
        /// </summary>
        public void SetScrollPostion(bool toEnd)
        {
            var content = scroll.content;
            if (toEnd)
            {
                content.anchoredPosition = new Vector2(content.anchoredPosition.x, 0);
            }
            else
            {
                // For example, content y 300 and a last add of 80 give y 220, which moves the
                // content by the new line's height.
                content.anchoredPosition = new Vector2(content.anchoredPosition.x, content.anchoredPosition.y - lastAddHeight);
            }
            // The reset stops a later call from shifting by the same line again.
            lastAddHeight = 0;
        }

        private void AddTemplate(ChatEnums.ChatViewType type, string name)
        {
            var template = scroll.transform.Find(name);
            // A missing child is skipped, so that view type falls back to the other template.
            if (template == null)
            {
                return;
            }
            // The templates are hidden so that only their clones show.
            template.gameObject.SetActive(false);
            templates[type] = template.gameObject;
        }

        private ChatItemView CreateView(ChatEnums.ChatViewType type)
        {
            if (!templates.TryGetValue(type, out var template))
            {
                // This needs the itemTemplate child; if that child was not found, the indexer
                // throws.
                template = templates[ChatEnums.ChatViewType.other];
            }
            var go = Object.Instantiate(template, scroll.content);
            go.SetActive(true);
            var rect = go.transform as RectTransform;
            // Top anchors and a top pivot let Layout place each line by its top edge.
            rect.anchorMin = new Vector2(rect.anchorMin.x, 1f);
            rect.anchorMax = new Vector2(rect.anchorMax.x, 1f);
            rect.pivot = new Vector2(rect.pivot.x, 1f);
            return new ChatItemView(go.transform, type);
        }

        private void Layout()
        {
            float offset = 0;
            for (int i = 0; i < items.Count; i++)
            {
                var rect = items[i].view;
                // For example, heights 60 and 80 put the lines at y 0 and -60 and make the content
                // 140 tall.
                rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, -offset);
                offset += items[i].getHeight();
            }
            var content = scroll.content;
            content.sizeDelta = new Vector2(content.sizeDelta.x, offset);
        }
    }
}
