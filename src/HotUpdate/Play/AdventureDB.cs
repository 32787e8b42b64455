using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary>
    /// One adventure entry, keyed by id. weight is its relative chance in a random pick.
    /// </summary>
    public class AdventureDB : IDB
    {
        /// <summary>
        /// 表ID 
        /// </summary>
        public int id { get; set; }

        /// <summary>
        /// 关卡类型 
        /// </summary>
        public int type { get; set; }

        /// <summary>
        /// 安卓专用 
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// IOS专用 
        /// </summary>
        public string icon { get; set; }

        /// <summary>
        /// 冒险ID 
        /// </summary>
        public int adventureId { get; set; }

        /// <summary>
        /// 开始副本ID 
        /// </summary>
        public string start { get; set; }

        /// <summary>
        /// 结束副本ID 
        /// </summary>
        public string end { get; set; }

        /// <summary>
        /// 随机权重 
        /// </summary>
        public int weight { get; set; }

        /// <summary>
        /// 持续时间 
        /// </summary>
        public int duration { get; set; }

        /// <summary>
        /// 场景ID 
        /// </summary>
        public int sceneId { get; set; }

        /// <summary>
        /// 开始广告ID 
        /// </summary>
        public int adId { get; set; }

        /// <summary>
        /// 幸运测试ID 
        /// </summary>
        public int callId { get; set; }

        /// <summary>
        /// 描述 
        /// </summary>
        public string des { get; set; }

        /// <summary>
        /// Fields are read in the table's column order. start and end are strings, not ints, so
        /// they must be read with ReadUTFString.
        /// </summary>
        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            type = buf.ReadInt();
            name = buf.ReadUTFString();
            icon = buf.ReadUTFString();
            adventureId = buf.ReadInt();
            start = buf.ReadUTFString();
            end = buf.ReadUTFString();
            weight = buf.ReadInt();
            duration = buf.ReadInt();
            sceneId = buf.ReadInt();
            adId = buf.ReadInt();
            callId = buf.ReadInt();
            des = buf.ReadUTFString();
            return this.id;
        }
    }
}
