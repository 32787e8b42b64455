/*
 * Holds a table's raw bytes together with an index from row key to byte offset, so rows are parsed
 * only when asked for. Each record is a 2-byte length followed by the row, whose first field is
 * the int key. Split builds the index, and GetData creates a new T and lets IDB.Read parse from
 * the stored offset. All instances share one static ByteBuf, which each call points at its bytes
 * and disposes when done.
 */
using System.Collections.Generic;

namespace HotUpdate
{
    public class DBSource
    {
        byte[] source;
        /// <summary>
        /// The stored offset is where the key starts, just past the length field, so Read parses
        /// the key again.
        /// </summary>
        Dictionary<int, int> positions;

        static ByteBuf buf;

        public int Count => positions?.Count ?? 0;
        
        public void SetSource(byte[] bytes)
        {
            // Drops the old index; Split builds a new one.
            if(source != null) Clear();
            source = bytes;
            Split(this);
        }

        public bool Has(int key)
        {
            return positions != null && positions.ContainsKey(key);
        }

        public int[] GetKeys()
        {
            if (positions != null)
            {
                var keys = new int[positions.Keys.Count];
                positions.Keys.CopyTo(keys, 0);
                return keys;
            }

            return null;
        }

        public T GetData<T>(int key) where T : IDB, new()
        {
            if (source != null && positions != null)
            {
                return GetData<T>(this, key);
            }

            return default(T);
        }

        public void Dispose()
        {
            Clear();
        }

        public static Dictionary<int, T> GetAllData<T>(byte[] bytes) where T : IDB, new()
        {
            if (bytes == null || bytes.Length == 0) return null;

            var data = new Dictionary<int, T>();
            
            if (buf == null) buf = new ByteBuf(bytes);
            else buf.SetByteArray(bytes);
            
            while (buf.ReadableCount > 0)
            {
                // 跳过长度
                buf.MoveReadIndex(buf.ReadIndex + 2);
                
                var t = new T();
                // Read returns the row's key; a repeated key throws from Dictionary.Add.
                var key = t.Read(buf);
                
                data.Add(key, t);
            }
            buf.Dispose();

            return data;
        }


        void Clear()
        {
            source = null;
            positions = null;
        }

        static void Split(DBSource target)
        {
            if (target.source == null || target.source.Length == 0) return;

            if (buf == null) buf = new ByteBuf(target.source);
            else buf.SetByteArray(target.source);

            var ps = target.positions ?? (target.positions = new Dictionary<int, int>());
            ps.Clear();

            while (buf.ReadableCount > 0)
            {
                // 数据头
                var len = buf.ReadShort();
                var readIndex = buf.ReadIndex;

                // ReadInt consumes the key, and a duplicate key throws from Add.
                ps.Add(buf.ReadInt(), readIndex);
                // The length counts from after the length field, key included: length 10 at offset
                // 0 gives readIndex 2, and the next record starts at 12.
                buf.MoveReadIndex(readIndex + len);
            }
            buf.Dispose();
        }

        static T GetData<T>(DBSource source, int key) where T : IDB, new()
        {
            if(source.source == null) return default(T);
            
            var ps = source.positions;
            if (ps != null && ps.ContainsKey(key))
            {
                if (buf == null) buf = new ByteBuf(source.source);
                else buf.SetByteArray(source.source);

                buf.MoveReadIndex(ps[key]);
                var data = new T();
                // Read's returned key is ignored here, since the key is already known.
                data.Read(buf);
                buf.Dispose();
                return data;
            }

            return default(T);
        }
    }
}
