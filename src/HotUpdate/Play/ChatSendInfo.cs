/*
 * A chat send request holding the text, the history text and serialized item blobs; EnCode and
 * Decode map it to and from bytes. The byte layout is the content string, the historyTxt string,
 * an Int32 item count and then each item's bytes. Null text is written as an empty string.
 */
using HotUpdate;
using HotUpdate.Play;
using HotUpdate.Socket;
using Proto;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate.Play
{
	public class ChatSendInfo
	{
		public string content;

		public string historyTxt;

		public List<byte[]> items = new List<byte[]>();

        /// <summary>
        /// 物品转字符串的替换记录
        /// </summary>
        public List<BagItemChatStr.BagItemChatReplace> cha;

        /// <summary>
        /// Every EnCode call reuses this one buffer and clears it first. The result is copied into
        /// a new array, so callers never keep a reference to the buffer.
        /// </summary>
        private static ByteBuf TEMP = new ByteBuf(5120);
		public static byte[] EnCode(ChatSendInfo info)
        {
			TEMP.Clear();

			if (string.IsNullOrEmpty(info.content))
			{
				SocketByteUtil.WriteString(TEMP, "");
			}
			else
			{
				SocketByteUtil.WriteString(TEMP, info.content);
			}

			if (string.IsNullOrEmpty(info.historyTxt))
			{
				SocketByteUtil.WriteString(TEMP, "");
			}
			else
			{
				SocketByteUtil.WriteString(TEMP, info.historyTxt);
			}

			SocketByteUtil.WriteInt32(TEMP, info.items.Count);
			for (int i = 0, n = info.items.Count; i < n; i++)
			{
				SocketByteUtil.WriteBytes(TEMP, info.items[i]);
			}

			byte[] result = new byte[TEMP.ReadableCount];
			TEMP.GetWritedBytes(result);

			return result;
		}

		public static ChatSendInfo Decode(byte[] bytes)
        {
			ChatSendInfo info = new ChatSendInfo();
			info.items = new List<byte[]>();

			ByteBuf buffer = new ByteBuf(bytes);
			// Empty input returns an info with null strings and no items.
			if (buffer.ReadableCount <= 0)
			{
				return info;
			}

			info.content = SocketByteUtil.ReadString(buffer);
			info.historyTxt = SocketByteUtil.ReadString(buffer);

			int n = SocketByteUtil.ReadInt32(buffer);
			for (int i = 0; i < n; i++)
			{
				info.items.Add(SocketByteUtil.ReadBytes(buffer));
			}

			return info;
		}
	}
}
