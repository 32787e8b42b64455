/*
 * One SavageLand post: scene placement, cost and prize strings, fog data, a free flag, position
 * strings, image, name and a power value. Read fills them in order and returns id, building power
 * last from two reads.
 */
using SuperScrollView;

namespace HotUpdate.Play
{
    public class SavageLandPostDB : IDB
    {
        public int id{get;set;}
        public int sceneId{get;set;}
        public int index{get;set;}
        public int asset{get;set;}
        public string COST_item{get;set;}
        public string PRIZE_item{get;set;}
        public string fogs{get;set;}
        public int free{get;set;}
        public string position{get;set;}
        public string revivePosition{get;set;}
        public string diagonalPoint{get;set;}
        public string image{get;set;}
        public string name{get;set;}
        public BigInt power{get;set;}
        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            sceneId = buf.ReadInt();
            index = buf.ReadInt();
            asset = buf.ReadInt();
            COST_item = buf.ReadUTFString();
            PRIZE_item = buf.ReadUTFString();
            fogs = buf.ReadUTFString();
            free = buf.ReadInt();
            position = buf.ReadUTFString();
            revivePosition = buf.ReadUTFString();
            diagonalPoint = buf.ReadUTFString();
            image = buf.ReadUTFString();
            name = buf.ReadUTFString();
 // C# evaluates arguments left to right, so the long is read before the int. If these reads are
 // split into separate statements, that order must be kept.
 power = new BigInt(buf.ReadLong(), buf.ReadInt())
            ;
            return id;
        }
        
    }
}
