using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary>
    /// Plain holder for a level's draw pool. It has no Read, so it is not loaded through IDB here.
    /// </summary>
    public class NecklacePrizeDB
    {
        /// <summary>
        /// 等级 
        /// </summary>
        public int level { get; set; }

        /// <summary>
        /// 抽奖池 
        /// </summary>
        public string[] poolGroup { get; set; }
    }
}
