/*
 * Decodes a count-prefixed buff list. Each entry holds an int32 id, an int32 BuffDB id, an int64
 * start time and, for taunt buffs, a unit reference. Read builds pooled BuffData for entries whose
 * BuffDB exists, and EmptyRead walks the same layout to skip it, so the two must change together.
 */
using System.Collections.Generic;
using HotUpdate.Socket;
using Proto;
using Object = UnityEngine.Object;

namespace HotUpdate.Play
{
    public class BuffsReader
    {
        public static List<BuffData> Read(ByteBuf buf, UnitData unit)
        {
            var count = buf.ReadInt32();
            // Zero entries yields null rather than an empty list, so callers must check for null.
            if (count == 0)
            {
                return null;
            }

            var result = new List<BuffData>();
            for (; count > 0; count--)
            {
                var id = buf.ReadInt32();
                var db = DB.Get<BuffDB>(buf.ReadInt32());
                var startTime = buf.ReadInt64();
                var tauntTarget = -1L;
                // Entries with no BuffDB are dropped after their fixed fields have been consumed.
                if (db != null)
                {
                    var buff = BuffData.Take();
                    if (db.IsTaunt)
                    {
                        SceneObject.Read(buf, out _, out tauntTarget);
                    }
                    buff.Initialize(id, unit, db, startTime, tauntTarget);
                    result.Add(buff);
                }
            }
            return result;
        }

        public static void EmptyRead(ByteBuf buf)
        {
            for (var count = buf.ReadInt32(); count > 0; count--)
            {
                buf.ReadInt32();
                var db = DB.Get<BuffDB>(buf.ReadInt32());
                buf.ReadInt64();
                if (db != null && db.IsTaunt)
                {
                    SceneObject.EmptyRead(buf);
                }
            }
        }
    }
}
