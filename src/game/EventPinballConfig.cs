namespace game
{
    /// <summary>
    /// 配置文件
    /// </summary>
    public class EventPinballConfig
    {
        /// <summary>
        /// 配置表文件名
        /// </summary>
        public const string CSVFileName = "pinball.csv";
        /// <summary>
        /// 存档 key，游戏数据省略 k ，反则会报错
        /// </summary>
        public const string SAVE_DATA_KEY = "epbdk";
        /// <summary>
        /// 最大倍数
        /// </summary>
        public const int MultipleMax = 10;
    }
}
