/*
 * Reads a quality and an attribute count as two ints, in that order, and returns the quality as
 * the row key.
 */
namespace HotUpdate.Play
{
    public class StoneWashBaseDB : IDB
    {
        /// <summary>
        /// 品质
        /// </summary>
        public int quality { get; set; }

        /// <summary>
        /// 属性条数
        /// </summary>
        public int attrCount { get; set; }

        public int Read(ByteBuf buf)
        {
            quality = buf.ReadInt();
            attrCount = buf.ReadInt();

            return quality;
        }
    }
}
