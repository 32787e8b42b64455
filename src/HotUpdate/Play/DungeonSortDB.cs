/*
 * Reads one dungeon sort row from a ByteBuf, field by field in stored order, and hands back type,
 * not index, as the value that identifies the row.
 */
using UnityEngine;

namespace HotUpdate.Play
{
    public class DungeonSortDB : IDB
    {
        /// <summary>
        /// 文件 
        /// </summary>
        public int type { get; set; }

        /// <summary>
        /// 文件 
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 排序 
        /// </summary>
        public int index { get; set; }

        /// <summary>
        /// 背景 
        /// </summary>
        public string bg { get; set; }

        /// <summary>
        /// 图标 
        /// </summary>
        public string icon { get; set; }

        /// <summary>
        /// 奖励小图标 
        /// </summary>
        public string prizeIcon { get; set; }

        public int Read(ByteBuf buf)
        {
            type = buf.ReadInt();
            name = buf.ReadUTFString();
            index = buf.ReadInt();
            bg = buf.ReadUTFString();
            icon = buf.ReadUTFString();
            prizeIcon = buf.ReadUTFString();
            // Returning type makes it the row's key. Index is only stored as a plain value.
            return this.type;
        }
    }
}
