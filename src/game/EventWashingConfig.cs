/*
 * Holds a single string constant used as a save-data key.
 */
namespace game
{
    public class EventWashingConfig
    {
        /// <summary>
        /// 存储第一阶段数据的键名。
        /// </summary>
        public const string SAVE_DATA_KEY = "ewdk";
    }
}
