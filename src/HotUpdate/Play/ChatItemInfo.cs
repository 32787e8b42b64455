using System.Text.RegularExpressions;

namespace HotUpdate.Play
{
    /// <summary>
    /// Item links in chat text.
    /// </summary>
    public class ChatItemInfo
    {
        /// <summary>
        /// An item link typed into the chat input: its tag "type-index" (as EmojiDefine.GetLink
        /// writes it), the item's index, and the text the input shows for it.
        /// </summary>
        public class ServerChatItemInfo
        {
            private static readonly Regex tag = new Regex(@"(\d+)-(\d+)");
            private static readonly Regex richText = new Regex("<[^>]*>");

            public int index;
            public string showStr;

            /// <summary>
            /// Reads a link: index is the number after the hyphen of the first tag; showStr is the
            /// link's visible text (rich-text markup and the tag left out), in brackets.
            /// </summary>
            public static ServerChatItemInfo Convert(string link)
            {
                var info = new ServerChatItemInfo();
                var match = tag.Match(link);
                if (match.Success)
                {
                    info.index = int.Parse(match.Groups[2].Value);
                }
                string text = richText.Replace(link, string.Empty);
                if (match.Success)
                {
                    text = text.Replace(match.Value, string.Empty);
                }
                text = text.Trim();
                info.showStr = text.StartsWith("[") ? text : "[" + text + "]";
                return info;
            }
        }
    }
}
