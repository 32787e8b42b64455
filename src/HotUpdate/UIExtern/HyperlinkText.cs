/*
 * Works out which anchor in a Text was clicked and passes its href to OnClickHyperlink. On every
 * click, Parse rebuilds the text as shown, removing the anchor tags and a set of styling tags, and
 * records each link's character range in that text. GetCharIndex maps the pointer's local position
 * to an index in the same string, using line height and measured prefix widths.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace HotUpdate.UIExtern
{
    /// <summary>
    /// 超链接文本：文字里的 &lt;a href=链接&gt;显示文字&lt;/a&gt; 显示为链接文字，点在链接文字上时用链接调用
    /// OnClickHyperlink。点中的字按行高和字宽从文本区域的局部坐标算出。
    /// </summary>
    public class HyperlinkText : Text, IPointerClickHandler
    {
        /// <summary>
        /// Group 1 is the href, with or without quotes. Group 2 is the label, matched lazily so
        /// that two anchors on one line stay separate; Singleline lets a label span newlines.
        /// </summary>
        private static readonly Regex HrefRegex = new Regex(@"<a\s+href\s*=\s*[""']?([^""'>]+)[""']?\s*>(.*?)</a>", RegexOptions.Singleline);

        /// <summary>
        /// 点击链接，参数为链接
        /// </summary>
        public Action<string> OnClickHyperlink;

        private struct Link
        {
            public string href;
            public int start;   // 在显示文字里的起止位置
            public int end;
        }

        /// <summary>
        /// 去掉链接标签后的文字，以及其中每个链接的位置
        /// </summary>
        private string Parse(List<Link> links)
        {
            var builder = new StringBuilder();
            string source = base.text;
            int index = 0;
            foreach (Match match in HrefRegex.Matches(source))
            {
                builder.Append(RichText(source.Substring(index, match.Index - index)));
                string label = RichText(match.Groups[2].Value);
                // The range is half-open: the label "abc" appended at length 5 gives start 5 and
                // end 8.
                links.Add(new Link() { href = match.Groups[1].Value, start = builder.Length, end = builder.Length + label.Length });
                builder.Append(label);
                index = match.Index + match.Length;
            }
            builder.Append(RichText(source.Substring(index)));
            return builder.ToString();
        }

        /// <summary>
        /// 去掉其他富文本标签（颜色、大小等），它们不占位置
        /// </summary>
        private static string RichText(string s)
        {
            // Only these tags are removed, with or without an =value part, and a label's range
            // uses its length after this step.
            return Regex.Replace(s, @"</?(color|size|b|i|material|quad)(=[^>]*)?>", string.Empty);
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (OnClickHyperlink == null)
            {
                return;
            }
            var links = new List<Link>();
            // Parse runs on every click, so changes to the text need no separate refresh.
            string shown = Parse(links);
            if (links.Count == 0)
            {
                return;
            }
            if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, eventData.position, eventData.pressEventCamera, out Vector2 local))
            {
                return;
            }
            int charIndex = GetCharIndex(shown, local);
            foreach (var link in links)
            {
                if (charIndex >= link.start && charIndex < link.end)
                {
                    OnClickHyperlink(link.href);
                    return;
                }
            }
        }

        /// <summary>
        /// 局部坐标处的字在显示文字里的位置，没有字时为 -1
        /// </summary>
        private int GetCharIndex(string shown, Vector2 local)
        {
            Rect rect = rectTransform.rect;
            var settings = GetGenerationSettings(rect.size);
            // A lineSpacing of 0 or less counts as 1.
            float lineHeight = fontSize * (lineSpacing > 0 ? lineSpacing : 1f);
            string[] lines = shown.Split('\n');
            // Example: fontSize 20 and lineSpacing 1 give a line height of 20, so with rect.yMax
            // 50 a click at y 15 is on line (50 - 15) / 20 = 1.75, truncated to 1. Lines come only
            // from the '\n' characters in the shown text.
            int line = (int)((rect.yMax - local.y) / lineHeight);
            if (line < 0 || line >= lines.Length)
            {
                return -1;
            }
            string lineText = lines[line];
            float width = cachedTextGenerator.GetPreferredWidth(lineText, settings);
            float left = rect.xMin;
            switch (alignment)
            {
                case TextAnchor.UpperCenter:
                case TextAnchor.MiddleCenter:
                case TextAnchor.LowerCenter:
                    // Only centre and right alignments move the line's start; every other anchor
                    // measures from the left edge.
                    left = rect.center.x - width / 2;
                    break;
                case TextAnchor.UpperRight:
                case TextAnchor.MiddleRight:
                case TextAnchor.LowerRight:
                    left = rect.xMax - width;
                    break;
            }
            float x = local.x - left;
            if (x < 0 || x > width)
            {
                return -1;
            }
            int offset = 0;
            for (int i = 0; i < line; i++)
            {
                // The + 1 counts the '\n' that Split removed.
                offset += lines[i].Length + 1;
            }
            for (int i = 1; i <= lineText.Length; i++)
            {
                // The result is the first character whose prefix reaches x: with prefix widths 10,
                // 20 and 30 and x at 25, i is 3, giving offset + 2.
                if (cachedTextGenerator.GetPreferredWidth(lineText.Substring(0, i), settings) >= x)
                {
                    return offset + i - 1;
                }
            }
            return -1;
        }
    }
}
