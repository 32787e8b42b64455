namespace HotUpdate.Play
{
    /// <summary>
    /// 聊天表
    /// </summary>
    public class ChatDB : IDB
    {
        /// <summary>
        /// ID
        /// </summary>
        public int id { get; set; }
        /// <summary>
        /// 1.气泡，冒泡模式即会同时存在多个 2.弹窗，只能存在一个
        /// </summary>
        public int type { get; set; }
        /// <summary>
        /// 内容
        /// </summary>
        public string txt { get; set; }
        /// <summary>
        /// 配音 (没有的就不播声音)
        /// </summary>
        public string voice { get; set; }
        /// <summary>
        /// 播放时长，如果voice不为空.以VoiceTime命名的变量为播放时间覆盖,
        /// 如果为0，就显示到NPC下一句对白产生/消失或玩家关闭
        /// </summary>
        public float duration { get; set; }
        /// <summary>
        /// NPC
        /// </summary>
        public int npc { get; set; }

        /// <summary>
        /// Reads the fields in declaration order and returns id as the row's key.
        /// </summary>
        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            type = buf.ReadInt();
            txt = buf.ReadUTFString();
            voice = buf.ReadUTFString();
            duration = buf.ReadFloat();
            npc = buf.ReadInt();
            return id;
        }
    }
}
