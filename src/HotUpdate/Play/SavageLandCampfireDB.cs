/*
 * One campfire placement in a SavageLand scene. Read fills four ints, then position, COST_item and
 * fogs as strings, and returns id. The strings are kept unparsed.
 */
using SuperScrollView;

namespace HotUpdate.Play
{
    public class SavageLandCampfireDB : IDB
    {
        public int id{get;set;}
        public int sceneId{get;set;}
        public int index{get;set;}
        public int asset{get;set;}
        public string position{get;set;}
        public string COST_item{get;set;}
        public string fogs{get;set;}
        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            sceneId = buf.ReadInt();
            index = buf.ReadInt();
            asset = buf.ReadInt();
            position = buf.ReadUTFString();
            COST_item = buf.ReadUTFString();
            fogs = buf.ReadUTFString();
            return id;
        }

        
    }
}
