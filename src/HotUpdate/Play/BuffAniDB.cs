/*
 * Holds one buff animation row. Read fills id, asset, duration, scale and binder in that fixed
 * order from the buffer and returns id as the row key.
 */
using SuperScrollView;

namespace HotUpdate.Play
{
    public class BuffAniDB : IDB
    {
        public int id{get;set;}
        public string asset{get;set;}
        public float duration{get;set;}
        public float scale{get;set;}
        public string binder{get;set;}
        public int Read(ByteBuf buf)
        {
                id = buf.ReadInt();
                asset = buf.ReadUTFString();
                duration = buf.ReadFloat();
                scale = buf.ReadFloat();
                binder = buf.ReadUTFString();
            return id;
        }
    }
}
