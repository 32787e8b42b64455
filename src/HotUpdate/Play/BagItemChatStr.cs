/*
 * Keeps a static record of item links placed in the chat input, so a link already in the text is
 * redrawn instead of added again. Replac turns link text into its display string and stores its
 * span twice. keyPosDic maps the link's index to its (start, end) character positions, and
 * posKeyDic maps each of those positions back to the link data, which Get reads. LocateStr checks
 * a stored span against the current text. Both maps are static and outlive any one input field, so
 * ChatWindow clears them whenever it empties its input.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace HotUpdate.Play
{
    public partial class BagItemChatStr
    {
        /// <summary>
        /// Matches two digit runs joined by a hyphen, such as "12-34". Replac treats any match in
        /// the incoming string as item link data.
        /// </summary>
        private static Regex regex;

        static BagItemChatStr()
        {
            regex = new Regex(@"(\d+-\d+)");
        }

        //每次切换场景或关聊天需要清空
        public static void Clear()
        {
            keyPosDic.Clear();
            posKeyDic.Clear();
            cha.Clear();
        }

        //当参考用例为"1234567890987654321",keyPosDic存储方式为
        //key  0 1 2 3 4 ...19  PosStart(start)...0...(end)20   key...
        private static Dictionary<int, (int, int)> keyPosDic = new Dictionary<int, (int, int)>();
        /// <summary>
        /// Maps each position to a link: every character index covered by a link's display text
        /// points to that link's data.
        /// </summary>
        private static Dictionary<int, ChatItemInfo.ServerChatItemInfo> posKeyDic = new Dictionary<int, ChatItemInfo.ServerChatItemInfo>();
        /// <summary>
        /// Returns the link covering character position key, or the default value when no link
        /// covers it.
        /// </summary>
        public static ChatItemInfo.ServerChatItemInfo Get(int key)
        {
            posKeyDic.TryGetValue(key, out var data);
            return data;
        }

        public static string Replac(string oldStr, string replac)
        {
            // New links go at the end of the current text. With oldStr "hello" and a showStr of
            // seven characters, the link is recorded as (5, 11), and positions 5 to 11 map to it.
            int posStart = oldStr.Length;

            var match = regex.Matches(replac);
            //当输入框已有 itemAttach 信息，则刷新那段信息而不是新增
            if (match.Count > 0)
            {
                ChatItemInfo.ServerChatItemInfo bagItem = ChatItemInfo.ServerChatItemInfo.Convert(replac);
                int pos = LocateStr(bagItem.index, oldStr);
                if (pos > -1)
                {
                    var start = keyPosDic[bagItem.index].Item1;
                    var end = keyPosDic[bagItem.index].Item2;
                    //先清空位置信息
                    for (int i = start; i <= end; i++)
                    {
                        posKeyDic.Remove(i);
                    }
                    //删除当前位置的字符
                    oldStr = oldStr.Remove(pos, end - start + 1);
                    //检测是否已超出消息长度限制
                    int strLength = StringExtensions.GetLength(replac) + StringExtensions.GetLength(oldStr);
                    int maxStrLength = 100;
                    if (strLength > maxStrLength)
                    {
                        if (end - start == posKeyDic.Count)//如果可以放得下，直接放
                        {
                            var shown = strLength - maxStrLength <= 20 ? bagItem.showStr : "[" + bagItem.index + "]";
                            keyPosDic[bagItem.index] = (start, start + shown.Length - 1);
                            posKeyDic[pos] = bagItem;
                            return shown;
                        }
                        else
                        {
                            TipsUtils.OpenTips("输入的内容不能大于{0}个字符".Replace("{0}", maxStrLength.ToString()));
                            return "";
                        }
                    }
                    //刷新信息
                    keyPosDic[bagItem.index] = (start, start + bagItem.showStr.Length - 1);
                    for (int i = 0; i < bagItem.showStr.Length; i++)
                    {
                        posKeyDic[pos + i] = bagItem;
                    }
                }//没有则列入操作
                else
                {
                    //刷新信息
                    keyPosDic[bagItem.index] = (posStart, posStart + bagItem.showStr.Length - 1);
                    for (int i = 0; i < bagItem.showStr.Length; i++)
                    {
                        // Add throws if a position is already taken, so this branch depends on
                        // positions at or past oldStr.Length being free.
                        posKeyDic.Add(posStart + i, bagItem);
                    }
                }

                return bagItem.showStr;
            }

            // Text with no link pattern passes through unchanged, and nothing is recorded.
            return replac;
        }

        //根据唯一标识确定内容，再根据其存储位置来确定新要刷新的内容应该要出现的位置
        private static int LocateStr(int key, string oldStr)
        {
            // There are three outcomes. The result is -1 when the key was never recorded or its
            // start position has no link entry; the second case also shows a tip. The method wipes
            // both maps and throws when the recorded end lies at or past the end of oldStr.
            // Otherwise it returns the recorded start.
            int value = -1;
            if (keyPosDic.TryGetValue(key, out var keyValue))//如果旧字符串有这段网络信息，则刷新那段信息
            {
                //这个if进集合是因为addBagItemInputStr这个操作，有网络信息增加就必然有新增ID唯一的信息，也只有可能是从addBagItemInputStr操作增加的
                if (!posKeyDic.ContainsKey(keyValue.Item1))
                {
                    TipsUtils.OpenTips("错误");
                }
                else
                {
                    //这里是保险机制：记录的位置超出旧字符串时，位置信息已与输入框不符，删除信息
                    if (keyValue.Item2 >= oldStr.Length || value >= posKeyDic.Count)
                    {
                        keyPosDic.Clear();
                        posKeyDic.Clear();
                        throw new System.Exception("重大错误,请截图发送给阿木");
                    }
                    // The link's recorded start position in the input text.
                    value = keyValue.Item1;
                }
            }

            return value;
        }
    }
}
