namespace HotUpdate.Play
{
    /// <summary>
    /// An age-banded payment limit row with per-payment and monthly caps. It has no Read method
    /// here.
    /// </summary>
    public class HealthyRechargeDB
    {
        /// <summary>
        /// id
        /// </summary>
        public int id { get; set; }
        /// <summary>
        /// 年龄下限
        /// </summary>
        public int ageMin { get; set; }
        /// <summary>
        /// 年龄上限
        /// </summary>
        public int ageMax { get; set; }
        /// <summary>
        /// 单次上限
        /// </summary>
        public int singleRecharge { get; set; }
        /// <summary>
        /// 月累计
        /// </summary>
        public int monthRecharge { get; set; }

    }
}
