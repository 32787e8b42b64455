using System.Collections.Generic;

namespace HotUpdate
{
    /// <summary>
    /// 配置导表文件系统接口(db support)
    /// </summary>
    public abstract class AbsDBS<T> : IDBS where T : new()
    {
        #region property

        /// <summary>
        /// Ready is the only state shown. The flags below are stored for subclasses to use.
        /// </summary>
        public bool Ready { get; protected set; }

        /// <summary> 初始化时是否分析数据(db analyse at init) </summary>
        public bool AnalyseAtUse { get; private set; } = true;

        /// <summary> 初始化子项分配空间大小(db alloc size in init) </summary>
        public int Size { get; private set; } = 10;

        public abstract int Count { get; }
        #endregion

        /// <summary>
        /// 配置表初始化(db init)
        /// </summary>
        public void Initialize(bool analyseAtUse, int size = 10)
        {
            AnalyseAtUse = analyseAtUse;
            Size = size;
        }

        /// <summary>
        /// 直接解析(edit not support)
        /// </summary>
        public abstract void SetSource(byte[] bytes);

        /// <summary>
        /// 根据Key查询(db query)
        /// </summary>
        public abstract T Get(int key);

        public abstract bool Has(int key);

        /// <summary>
        /// 获取所有集合(db all)
        /// </summary>
        public abstract Dictionary<int, T> GetAll();

        public abstract int[] GetKeys();

        /// <summary>
        /// 释放(db dispose)
        /// </summary>
        public abstract void Dispose();
    }
}
