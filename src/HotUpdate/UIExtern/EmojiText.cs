/*
 * Turns inline tags in the assigned text into pooled icon, emoji, button and link objects laid
 * over a Text. Setting text runs Parse, which records each tag's kind, id, link data and character
 * position in the text with the tags removed. Build returns the previous objects to their pools,
 * takes new ones and places them by that position; it runs on enable, on Geometry, and on text
 * changes while the component is active. OnDisable and OnDestroy hand every object back, so the
 * pools own them whenever the text is hidden.
 */
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using HotUpdate.UIExtern.Emoji;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.UIExtern
{
    /// <summary>
    /// 图文混排文本：text 里的 &lt;t=类型_内容&gt; 标签（见 TagData）显示成图标、表情、按键或超链接，
    /// 其余照常显示。图标等对象从 EmojiTemplate 的对象池里取，换文本或隐藏时还回去；
    /// 设置图片与点击由 EmojiEvents 的回调处理。
    /// </summary>
    public class EmojiText : Text
    {
        /// <summary>
        /// Group 1 is a single digit from 1 to 4, cast straight to TagType; group 2 is everything
        /// up to the first '&gt;', matched lazily. "Hi&lt;t=2_smile&gt;!" gives type 2 with content
        /// "smile".
        /// </summary>
        private static readonly Regex TagRegex = new Regex(@"<t=([1-4])_(.+?)>");
        /// <summary> 图标、表情在文字里占的位置（一个全角空格） </summary>
        private const string PLACEHOLDER = "\u3000";

        /// <summary>
        /// Parse fills this list and Build reads it; it is kept while the component is disabled so
        /// that OnEnable can rebuild.
        /// </summary>
        private readonly List<TagData> tags = new List<TagData>();
        /// <summary>
        /// Pooled objects currently shown; ReleaseAll empties it.
        /// </summary>
        private readonly List<CacheBase> caches = new List<CacheBase>();

        /// <summary>
        /// 使用者挂在文本上的数据（聊天里是这条消息的 ChatItemData）
        /// </summary>
        public object userCustom;

        public override string text
        {
            get => base.text;
            set
            {
                base.text = value;
                Parse(base.text);
                // While inactive, the objects wait for OnEnable, which calls Build.
                if (isActiveAndEnabled) Build();
            }
        }

        /// <summary>
        /// 立即重建：标记重排，重新摆放图标等对象（未显示时也摆）
        /// </summary>
        public void Geometry()
        {
            // SetAllDirty marks the Graphic for rebuild, and Build then runs at once whether or
            // not the component is active.
            SetAllDirty();
            Build();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            Build();
        }

        protected override void OnDisable()
        {
            ReleaseAll();
            base.OnDisable();
        }

        protected override void OnDestroy()
        {
            ReleaseAll();
            base.OnDestroy();
        }

        private void Parse(string value)
        {
            tags.Clear();
            var sb = new StringBuilder();
            int last = 0;
            foreach (Match m in TagRegex.Matches(value ?? ""))
            {
                sb.Append(value, last, m.Index - last);
                last = m.Index + m.Length;
                // index is the length of the stripped text so far, which is where the tag's
                // placeholder or link text starts; for "Hi<t=2_smile>!" it is 2.
                TagData tag = new TagData { type = (TagType)int.Parse(m.Groups[1].Value), index = sb.Length };
                string content = m.Groups[2].Value;
                switch (tag.type)
                {
                    case TagType.icon:
                    case TagType.emoji:
                        tag.id = content;
                        sb.Append(PLACEHOLDER);
                        break;
                    case TagType.button:
                        ReadLink(tag, content);
                        tag.id = tag.text;
                        // A button uses its link text as its id and still takes one placeholder
                        // slot.
                        sb.Append(PLACEHOLDER);
                        break;
                    case TagType.hyperlink:
                        ReadLink(tag, content);
                        // Hyperlinks keep their text in the stripped string, so the indexes of
                        // later tags count its characters.
                        sb.Append(tag.text);
                        break;
                }
                tags.Add(tag);
            }
            if (last < (value ?? "").Length) sb.Append(value, last, value.Length - last);
        }

        /// <summary>
        /// 文字_回调类型_数据（数据里可以再有 _ 和 =）
        /// </summary>
        private static void ReadLink(TagData tag, string content)
        {
            // Splitting into at most three parts lets the data keep any further '_'. "Go_3_42"
            // gives text "Go", linkId 3 and data as the int 42; "Go_3_a_b" keeps the data as the
            // string "a_b"; "Go" alone gives linkId 0 and null data.
            string[] parts = content.Split(new[] { '_' }, 3);
            tag.text = parts[0];
            tag.linkId = parts.Length > 1 && int.TryParse(parts[1], out int id) ? id : 0;
            string data = parts.Length > 2 ? parts[2] : null;
            tag.data = data != null && int.TryParse(data, out int n) ? n : (object)data;
        }

        /// <summary>
        /// 按标签取对象池里的对象，摆到文字中的位置
        /// </summary>
        private void Build()
        {
            // Each build starts with an empty caches list, so earlier objects are not kept
            // alongside the new ones.
            ReleaseAll();
            foreach (TagData tag in tags)
            {
                CacheBase cache = null;
                switch (tag.type)
                {
                    case TagType.icon:
                        cache = TakeIcon(tag);
                        break;
                    case TagType.emoji:
                        // When there is no emoji pool, the emoji is shown as an icon instead.
                        if (EmojiTemplate.EmojiPool != null)
                        {
                            CacheEmoji emoji = EmojiTemplate.EmojiPool.Take();
                            emoji.tg = tag;
                            EmojiEvents.setEmojiCallBack?.Invoke(emoji.spanim, tag);
                            cache = emoji;
                        }
                        else cache = TakeIcon(tag);
                        break;
                    case TagType.button:
                        if (EmojiTemplate.BtnPool != null)
                        {
                            CacheButton btn = EmojiTemplate.BtnPool.Take();
                            btn.tg = tag;
                            // A pooled button may still carry the listener from its last owner.
                            btn.Button.onClick.RemoveAllListeners();
                            // The handler receives this text as its third argument, so it can read
                            // userCustom.
                            btn.Button.onClick.AddListener(() => EmojiEvents.onbtnCallBack?.Invoke(tag.linkId, tag.data, this));
                            EmojiEvents.setBtnCallBack?.Invoke(btn.Button, tag);
                            cache = btn;
                        }
                        break;
                    case TagType.hyperlink:
                        if (EmojiTemplate.LinkPool != null)
                        {
                            CacheDummyImage link = EmojiTemplate.LinkPool.Take();
                            link.tg = tag;
                            if (link.Text != null)
                            {
                                link.Text.text = tag.text;
                                // The link text copies this Text's font, size and color so that it
                                // matches the surrounding words.
                                link.Text.font = font;
                                link.Text.fontSize = fontSize;
                                link.Text.color = color;
                            }
                            link.Button.onClick.RemoveAllListeners();
                            link.Button.onClick.AddListener(() => EmojiEvents.onLinkCallBack?.Invoke(tag.linkId, tag.data, this));
                            cache = link;
                        }
                        break;
                }
                // A tag whose pool is missing gets no object and is skipped.
                if (cache == null) continue;
                cache.InitFromPool(rectTransform);
                Place(cache.rectTrans, tag.index);
                caches.Add(cache);
            }
        }

        private CacheImage TakeIcon(TagData tag)
        {
            // Returns null when there is no icon pool, and Build treats that as nothing to show.
            if (EmojiTemplate.IconPool == null) return null;
            CacheImage icon = EmojiTemplate.IconPool.Take();
            icon.tg = tag;
            EmojiEvents.setIconCallBack?.Invoke(icon.Image, tag);
            return icon;
        }

        /// <summary>
        /// 等宽估算：每字一个字号宽，按本节点宽度折行，从左上角排起（对象的锚点在左下角）
        /// </summary>
        private void Place(RectTransform trans, int index)
        {
            float size = fontSize;
            float lineHeight = size * lineSpacing;
            Rect rect = rectTransform.rect;
            int perLine = Mathf.Max(1, (int)(rect.width / size));
            int line = index / perLine;
            int column = index % perLine;
            trans.sizeDelta = new Vector2(size, size);
            trans.anchoredPosition = new Vector2(column * size, rect.height - (line + 1) * lineHeight);
        }

        private void ReleaseAll()
        {
            foreach (CacheBase cache in caches)
            {
                // Each cache goes back to the pool for its runtime type; when that pool is
                // missing, the cache is skipped.
                switch (cache)
                {
                    case CacheImage icon:
                        EmojiTemplate.IconPool?.Restore(icon);
                        break;
                    case CacheEmoji emoji:
                        EmojiTemplate.EmojiPool?.Restore(emoji);
                        break;
                    case CacheButton btn:
                        EmojiTemplate.BtnPool?.Restore(btn);
                        break;
                    case CacheDummyImage link:
                        EmojiTemplate.LinkPool?.Restore(link);
                        break;
                }
            }
            caches.Clear();
        }
    }
}
