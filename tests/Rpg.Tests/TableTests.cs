using System;
using HotUpdate;
using HotUpdate.Play;
using Xunit;

namespace Rpg.Tests
{
    public class TableTests
    {
        /// <summary>The table's binary form: each row a 2-byte length, then the row, which starts with its key.</summary>
        private static byte[] Table(params int[] ids)
        {
            var all = new ByteBuf(4096);
            foreach (int id in ids)
            {
                var row = new ByteBuf(256);
                row.WriteInt(id);
                row.WriteUTFString("icon_" + id);
                row.WriteUTFString("旗" + id);
                byte[] body = row.GetWritedBytes();
                all.WriteShort((short)body.Length);
                all.WriteBytes(body);
            }
            return all.GetWritedBytes();
        }

        /// <summary>
        /// DefaultDBS as DB.LoadDB sets it up (Initialize, then SetSource of the table's bytes).
        /// Read on use: the source is only indexed, a row is parsed when asked for and cached, an unknown
        /// key gives null, and the cache grows to 1.5 times its size before it is cut back (the earliest
        /// rows go, later ones stay cached). Read at once: every row is parsed into GetAll. A duplicate key
        /// makes SetSource throw; an empty source marks the table not ready.
        /// </summary>
        [Fact]
        public void RowsAreReadByKeyOnUseWithABoundedCache()
        {
            var table = new DefaultDBS<GangtotemDB>();
            table.Initialize(true, 2);
            table.SetSource(Table(11, 12, 13, 14, 15));

            Assert.True(table.Ready);
            Assert.Equal(5, table.Count);
            Assert.True(table.Has(13));
            Assert.False(table.Has(16));
            Assert.Equal(new[] { 11, 12, 13, 14, 15 }, table.GetKeys());
            Assert.Null(table.GetAll());
            Assert.Null(table.Get(16));

            GangtotemDB first = table.Get(11);
            Assert.Equal(11, first.id);
            Assert.Equal("icon_11", first.icon);
            Assert.Equal("旗11", first.flag);
            Assert.Same(first, table.Get(11));
            table.Get(12);
            GangtotemDB third = table.Get(13);
            table.Get(14);
            Assert.Equal("旗15", table.Get(15).flag);
            Assert.Same(third, table.Get(13));
            Assert.NotSame(first, table.Get(11));
            Assert.Equal(11, table.Get(11).id);

            var whole = new DefaultDBS<GangtotemDB>();
            whole.Initialize(false);
            whole.SetSource(Table(21, 22));
            Assert.Equal(2, whole.GetAll().Count);
            Assert.Equal("icon_22", whole.Get(22).icon);
            Assert.Same(whole.GetAll()[21], whole.Get(21));

            Assert.Throws<ArgumentException>(() => new DefaultDBS<GangtotemDB>().SetSource(Table(31, 32, 31)));

            whole.SetSource(new byte[0]);
            Assert.False(whole.Ready);
            Assert.Equal(0, whole.Count);
            Assert.False(whole.Has(21));
        }
    }
}
