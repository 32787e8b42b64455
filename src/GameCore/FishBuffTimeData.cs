using System;

namespace GameCore
{
    /// <summary>
    /// A running fish buff (a TbFishBuff row): when it ends, whether it has ended, whether its
    /// arrival has been shown yet, and its place in the home screen's buff list (SortID).
    /// </summary>
    public class FishBuffTimeData
    {
        public int buffID;
        public DateTime buffEndTime;
        public bool isEnd;
        public bool isNew;
        public int SortID;
    }
}
