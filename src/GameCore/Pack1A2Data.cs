namespace GameCore
{
    /// <summary>
    /// Purchase progress for one 1A2 offer.
    /// </summary>
    public class Pack1A2Data
    {
        /// <summary>
        /// 1A2Manager的表ID
        /// </summary>
        public int ID;

        /// <summary>
        /// 当前购买位置
        /// </summary>
        public int index;
        /// <summary>
        /// 1A2Events的表ID
        /// </summary>
        public int lastID;
        /// <summary>
        /// Price tier fixed when the offer was created.
        /// </summary>
        public int vipLevel;

        /// <summary>
        /// 拟购买1A2的源渔具ID
        /// </summary>
        public int rodSrcId;
        
        /// <summary>
        /// 拟购买1A2中的目标渔具ID
        /// </summary>
        public int rodDstId;
        
        
        /// <summary>
        /// Starts at the first purchase step.
        /// </summary>
        public Pack1A2Data(int ID, int eventId, int vipLevel)
        {
            this.ID = ID;
            lastID = eventId;
            index = 0;
            this.vipLevel = vipLevel;
        }
    }
}
