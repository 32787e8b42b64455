/*
 * Plain field container with no methods; every field is public and read or written directly.
 */
namespace GameCore
{
    public class FishWeightData
    {
        public int Level;
        public float MaxG = 0;
        public float TotalG = 0;
        public int MaxPTS = 0;
        /// <summary>
        /// Declared long, so this total has a wider range than the int MaxPTS.
        /// </summary>
        public long TotalPTS = 0;
        public int TotalCard;
        public int TotalNum;
        public float fishRate;//掉落概率
        public bool NewFish = true;
    }
}
