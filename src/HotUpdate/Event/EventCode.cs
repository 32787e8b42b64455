namespace HotUpdate.Event
{
    /// <summary>
    /// 事件编号：分类加名称。每个编号作为 static readonly 字段只创建一次，监听和派发用同一个实例，
    /// 所以按引用比较。
    /// </summary>
    public class EventCode
    {
        /// <summary>
        /// 分类
        /// </summary>
        public string Category { get; private set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; private set; }

        public EventCode(string category, string name)
        {
            Category = category;
            Name = name;
        }

        public override string ToString()
        {
            return Category + "_" + Name;
        }
    }
}
