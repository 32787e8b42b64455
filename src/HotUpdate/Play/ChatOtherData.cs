using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary>
    /// Chat data besides the lines: the face (emoji) table and the player's saved quick phrases,
    /// and the recolouring of rich text for the dark main-screen ticker.
    /// </summary>
    public class ChatOtherData
    {
        /// <summary>
        /// 招募提示等文字用的颜色（组队招募提示的参数）
        /// </summary>
        public struct ChatColorStruct
        {
        }

        /// <summary> 常用语条数 </summary>
        public const int UsefulCount = 5;

        private static readonly Regex colorTag = new Regex("<color=#([0-9a-fA-F]{6})([0-9a-fA-F]{2})?>");

        /// <summary> 常用语, index 为其位置 </summary>
        public List<UseFulItem> useful = new List<UseFulItem>();

        private readonly List<ChatFaceDB> chatFaceDbCfgs = new List<ChatFaceDB>();

        public void OnLoad(ChatData owner)
        {
            chatFaceDbCfgs.Clear();
            foreach (KeyValuePair<int, ChatFaceDB> item in DB.GetAll<ChatFaceDB>())
            {
                chatFaceDbCfgs.Add(item.Value);
            }

            useful.Clear();
            for (int i = 0; i < UsefulCount; i++)
            {
                useful.Add(new UseFulItem { index = i, str = AttrSaveMGR.GetString("chat_useful_" + i, string.Empty) });
            }
        }

        public void Dispose()
        {
            chatFaceDbCfgs.Clear();
            useful.Clear();
        }

        public List<ChatFaceDB> GetChatFaceDbCfgs()
        {
            return chatFaceDbCfgs;
        }

        /// <summary>
        /// The text for a dark background: every colour tag darker than mid grey is lightened
        /// halfway to white, so it stays readable; other text is unchanged.
        /// </summary>
        public string GetBlackColorStr(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return str;
            }
            return colorTag.Replace(str, match =>
            {
                int rgb = System.Convert.ToInt32(match.Groups[1].Value, 16);
                Color color = new Color(((rgb >> 16) & 0xff) / 255f, ((rgb >> 8) & 0xff) / 255f, (rgb & 0xff) / 255f);
                if (color.r * 0.299f + color.g * 0.587f + color.b * 0.114f >= 0.5f)
                {
                    return match.Value;
                }
                color = Color.Lerp(color, Color.white, 0.5f);
                return "<color=#" + ((int)(color.r * 255)).ToString("X2") + ((int)(color.g * 255)).ToString("X2") + ((int)(color.b * 255)).ToString("X2") + match.Groups[2].Value + ">";
            });
        }
    }
}
