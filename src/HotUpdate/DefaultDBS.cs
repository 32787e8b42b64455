/*
 * Serves rows of a table in one of two modes. With AnalyseAtUse, it keeps a DBSource and parses
 * rows only on Get, caching them in dataPool, which is trimmed toward Size. Otherwise SetSource
 * parses the whole table into dataPool at once. Ready is set by a successful SetSource and cleared
 * by Dispose or by empty input.
 */
using System.Collections.Generic;

namespace HotUpdate
{
    /// <summary>
    /// 默认支持反序列化的数据库
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class DefaultDBS<T> : AbsDBS<T> where T : IDB, new()
    {
        /// <summary>
        /// Used only in lazy mode.
        /// </summary>
        protected DBSource source;
        /// <summary>
        /// In lazy mode this is a bounded cache; in eager mode it is the full table.
        /// </summary>
        protected Dictionary<int, T> dataPool;        

        public override int Count
        {
            get
            {
                if (!Ready) return 0;
                
                if (AnalyseAtUse && source != null)
                {
                    // Lazy mode counts every row in the source, not just the cached ones.
                    return source.Count;
                }
                return dataPool?.Count ?? 0;
            }
        }
        
        public override void SetSource(byte[] bytes)
        {
            if (bytes == null || bytes.Length == 0)
            {
                // Empty input only clears Ready; any earlier source and dataPool are kept.
                Ready = false;
                return;
            }
            
            if (AnalyseAtUse)
            {
                if(dataPool != null) dataPool.Clear();
                else dataPool = new Dictionary<int, T>();
                
                if (source == null) source = new DBSource();
                source.SetSource(bytes);
            }
            else
            {
                // GetAllData returns null only for empty bytes, which were rejected above.
                dataPool = DBSource.GetAllData<T>(bytes);
            }

            Ready = true;
        }

        public override T Get(int key)
        {
            if (dataPool != null)
            {
                // In eager mode a miss here means the key does not exist, because only lazy mode
                // has a source to fall back on.
                if (dataPool.TryGetValue(key, out var data))
                {
                    return data;
                }

                // 如果是调用时才解析的，才会有source
                if (AnalyseAtUse && source != null && source.Has(key))
                {
                    // Trimming before the add keeps the cache near Size after the new row is
                    // inserted.
                    DeleteOverflow();
                    
                    var newData = source.GetData<T>(key);
                    if (newData != null)
                    {
                        dataPool.Add(key, newData);
                    }
                    return newData;
                }
            }
            
            return default;
        }

        public override Dictionary<int, T> GetAll()
        {
            if (!AnalyseAtUse)
            {
                return dataPool;
            }
            
            return null;
        }

        public override int[] GetKeys()
        {
            int[] keys = null;

            if (AnalyseAtUse)
            {
                if (source != null)
                {
                    keys = source.GetKeys();
                }
            }
            else if (dataPool != null)
            {
                keys = new int[dataPool.Count];
                dataPool.Keys.CopyTo(keys, 0);
            }

            return keys;
        }

        public override bool Has(int key)
        {
            if (!Ready) return false;
            
            if (AnalyseAtUse)
            {
                return source != null && source.Has(key);
            }

            return dataPool != null && dataPool.ContainsKey(key);
        }

        public override void Dispose()
        {
            if (source != null)
            {
                source.Dispose();
                source = null;
            }

            if (dataPool != null)
            {
                dataPool.Clear();
                dataPool = null;
            }

            Ready = false;
        }
        
        
        /// <summary>
        /// Example with Size 10: nothing happens up to 15 entries; at 16 it removes keys in the
        /// dictionary's enumeration order, not by use, until 10 remain.
        /// </summary>
        protected void DeleteOverflow()
        {
            if (dataPool.Count > Size * 1.5F)
            {
                var keys = new int[dataPool.Count];
                dataPool.Keys.CopyTo(keys, 0);

                for (int i = 0, c = keys.Length; i < c; i++)
                {
                    if(dataPool.Count <= Size) break;
                    dataPool.Remove(keys[i]);
                }
            }
        }
    }
}
