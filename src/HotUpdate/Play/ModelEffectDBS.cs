/*
 * Serves model-effect records out of one packed byte array. SetSource keeps the array, and Split
 * walks it once to map each key to the offset where its record starts, without decoding anything.
 * Get and GetAll then move the shared ByteBuf to those offsets and let ModelEffectReader decode
 * the records, caching the results in dataPool. When AnalyseAtUse is false, SetSource decodes
 * every record up front; otherwise a record is decoded on its first request and Get trims the
 * cache back toward Size. Dispose drops the array, index, cache and buffer.
 */
using System.Collections.Generic;

namespace HotUpdate.Play
{
    /// <summary>
    /// 模型特效
    /// </summary>
    public class ModelEffectDBS : AbsDBS<ModelEffectDB>
    {
        /// <summary>
        /// Decoded records by key. It can hold fewer records than the index when they are decoded
        /// on demand.
        /// </summary>
        private Dictionary<int, ModelEffectDB> dataPool = new Dictionary<int, ModelEffectDB>();

        private byte[] source;
        /// <summary>
        /// Maps each key to the byte offset of its record's leading size field. It is null until
        /// the first non-empty SetSource.
        /// </summary>
        private Dictionary<int, int> positions; 
        /// <summary>
        /// One read cursor shared by Split, Get and GetAll. Each decode first moves it to an
        /// offset, so the position one call leaves behind means nothing to the next.
        /// </summary>
        private ByteBuf buf;

        public override int Count
        {
            get
            {
                if (positions == null)
                {
                    return 0;
                }
                // Counts indexed records, not decoded ones.
                return positions.Count;
            }
        }

        private void DeleteOverflow()
        {
            // Trims only once the cache holds more than 1.5 times Size. It then removes entries in
            // the dictionary's key order, not by recent use, until Size remain. Example: with Size
            // 100 and 151 cached records, 51 are removed and 100 are left.
            if (dataPool.Count > Size * 1.5f)
            {
                // The keys are copied first because removing from a Dictionary while enumerating
                // it throws.
                var keys = new int[dataPool.Count];
                dataPool.Keys.CopyTo(keys, 0);
                for (int i = 0, count = keys.Length; i < count; i++)
                {
                    if (dataPool.Count <= Size)
                        break;
                    dataPool.Remove(keys[i]);
                }
            }
        }

        public override void SetSource(byte[] bytes)
        {
            // A null or empty array only clears Ready. The earlier array, index and cache stay as
            // they were.
            if (bytes == null || bytes.Length == 0)
            {
                Ready = false;
                return;
            }
            // The arrays are compared by reference. Passing the same array again changes nothing,
            // while a new array with the same contents is indexed again and empties the cache.
            if (source != bytes)
            {
                source = bytes;
                dataPool.Clear();
                Split();
                if (!AnalyseAtUse)
                {
                    GetAll();
                }
                Ready = true;
            }
        }

        public override ModelEffectDB Get(int key)
        {
            if (dataPool.TryGetValue(key, out ModelEffectDB result))
            {
                return result;
            }
            else
            {
                if (positions != null && positions.TryGetValue(key, out int index))
                {
                    // The trim runs before the add, so right after a trim the cache holds Size
                    // plus one.
                    DeleteOverflow();
                    buf.MoveReadIndex(index);
                    result = ModelEffectReader.Read(buf);
                    dataPool.Add(key, result);
                    return result;
                }
            }
            // Returns null for an unknown key and also before any source has been indexed.
            return null;
        }
        /// <summary>
        /// Needs a successful SetSource first, because it walks positions. It returns the cache
        /// dictionary itself, which later Get calls and trims change. It never trims.
        /// </summary>
        public override Dictionary<int, ModelEffectDB> GetAll()
        {
            foreach (var item in positions)
            {
                if (!dataPool.ContainsKey(item.Key))
                {
                    buf.MoveReadIndex(item.Value);
                    ModelEffectDB result = ModelEffectReader.Read(buf);
                    dataPool.Add(item.Key, result);
                }
            }
            return dataPool;
        }

        /// <summary>
        /// Keys of the index, so records not decoded yet are included.
        /// </summary>
        public override int[] GetKeys()
        {
            if (positions == null)
            {
                return null;
            }
            int[] keys = new int[positions.Count];
            positions.Keys.CopyTo(keys, 0);
            return keys;
        }

        /// <summary>
        /// Checks the index, so it is true for records that have not been decoded yet. It needs a
        /// source to have been set.
        /// </summary>
        public override bool Has(int key)
        {
            return positions.ContainsKey(key);
        }
        public override void Dispose()
        {
            source = null;
            // positions is emptied but kept, so Count reads 0 and GetKeys returns an empty array
            // rather than null.
            positions?.Clear();
            dataPool.Clear();
            if (buf != null)
            {
                buf.Dispose();
                buf = null;
            }
            Ready = false;
        }

        /// <summary>
        /// Each record starts with a short that holds the number of bytes after it, followed by the
        /// int key. A repeated key makes Dictionary.Add throw.
        /// </summary>
        private void Split()
        {
            // The buffer is rebuilt so that it wraps the current source array.
            if (buf != null)
            {
                buf.Dispose();
            }
            buf = new ByteBuf(source, 0, -1);
            if (positions == null)
            {
                positions = new Dictionary<int, int>();
            }
            else
            {
                positions.Clear();
            }
            while (buf.ReadableCount > 0)
            {
                var pos = buf.ReadIndex;
                short size = buf.ReadShort();
                int key = buf.ReadInt();
                positions.Add(key,pos);
                // The size short itself takes 2 bytes. Example: a record at offset 0 with size 10
                // ends at 12, where the next record starts.
                buf.MoveReadIndex(pos + size + 2);
            }
        }
    }
    /// <summary>
    /// Decodes one record starting at its size field. The size is read and thrown away, then id,
    /// then two lists, each a short count followed by a binder string and an effect string per
    /// entry.
    /// </summary>
    public static class ModelEffectReader
    {
        public static ModelEffectDB Read(ByteBuf buf)
        {
            short count = buf.ReadShort();
            ModelEffectDB userItem = new ModelEffectDB();
            userItem.id = buf.ReadInt();
            count = buf.ReadShort();
            // A count of zero or less leaves effects null rather than an empty array. The same
            // holds for effects1 below.
            if(count > 0)
            {
                ModelEffectVO[] items = new ModelEffectVO[count];
                for(int j = 0;j < count;j++)
                {
                    ModelEffectVO item1 = new ModelEffectVO();
                    item1.binder = buf.ReadUTFString();
                    item1.effect = buf.ReadUTFString();
                    items[j] = item1;
                }
                userItem.effects = items;
            }
            count = buf.ReadShort();
            if(count > 0)
            {
                ModelEffectVO[] items = new ModelEffectVO[count];
                for(int j = 0;j < count;j++)
                {
                    ModelEffectVO item1 = new ModelEffectVO();
                    item1.binder = buf.ReadUTFString();
                    item1.effect = buf.ReadUTFString();
                    items[j] = item1;
                }
                userItem.effects1 = items;
            }
            return userItem;
        }

    }
}
