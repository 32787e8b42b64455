/*
 * Holds a quality, a section string and an attrRate, all decoded by Read. Range turns section into
 * an int array on first use.
 */
namespace HotUpdate.Play
{
    public class ImmortalStoneQuailtyPutOnLevelRateDB : IDB
    {
        public int id { get; set; }
        public int quality { get; set; }
        public string section { get; set; }
        public float attrRate { get; set; }

        /// <summary>
        /// 0 最小值 1 最大值
        /// </summary>
        private int[] range = null;

        /// <summary>
        /// On the first get, Range parses section with '=' as the separator and caches the array.
        /// Read does not clear the cache, so Range keeps the first parse even if section changes
        /// later.
        /// </summary>
        public int[] Range
        {
            get
            {
                if (range == null)
                {
                    range = StringExtensions.ToIntArr(section, '=');
                }
                return range;
            }
        }

        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            quality = buf.ReadInt();
            section = buf.ReadUTFString();
            attrRate = buf.ReadFloat();
            return id;
        }

    }
}
