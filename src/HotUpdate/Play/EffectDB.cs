/*
 * Effect table row filled from a ByteBuf; Read consumes id, asset, duration and scale in that
 * fixed order and returns id as the row key.
 */
using HotUpdate;

namespace HotUpdate.Play
{
    public class EffectDB : IDB
    {
        public int id { get; set; }
        public string asset { get; set; }
        public float duration { get; set; }
        public float scale { get; set; }

        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            asset = buf.ReadUTFString();
            duration = buf.ReadFloat();
            scale = buf.ReadFloat();
            return id;
        }
    }
}
