/*
 * One SavageLand task step, where nextTaskID points to the following task. It carries a target,
 * extra arguments, scene and post placement, prizes and guide data. Read fills them in a fixed
 * order from the buffer and returns id.
 */
using SuperScrollView;

namespace HotUpdate.Play
{
    public class SavageLandTaskDB : IDB
    {
        public int id{get;set;}
        public int nextTaskID{get;set;}
        public int index{get;set;}
        public int type{get;set;}
        public int targetID{get;set;}
        public int targetCount{get;set;}
        public int[] extraArg{get;set;}
        public int sceneId{get;set;}
        public int postIndex{get;set;}
        public string des{get;set;}
        public string PRIZE_item{get;set;}
        public int PRIZE_silver{get;set;}
        public int PRIZE_gold_bound{get;set;}
        public int PRIZE_exp{get;set;}
        public int guideId{get;set;}
        public string guideTips{get;set;}
        public int Read(ByteBuf buf)
        {
                id = buf.ReadInt();
                nextTaskID = buf.ReadInt();
                index = buf.ReadInt();
                type = buf.ReadInt();
                targetID = buf.ReadInt();
                targetCount = buf.ReadInt();
                // extraArg is count-prefixed. A count of zero or less reads no ints and leaves
                // extraArg null, and sceneId is then read directly after the count.
                short len__extraArg = buf.ReadShort();
                if (len__extraArg> 0)
                {
                    extraArg = new int[len__extraArg];
                    for (int i = 0; i < len__extraArg; i++)
                    {
                        extraArg[i] = buf.ReadInt();
                    }
                }

                sceneId = buf.ReadInt();
                postIndex = buf.ReadInt();
                des = buf.ReadUTFString();
                PRIZE_item = buf.ReadUTFString();
                // The three PRIZE_ ints come after the PRIZE_item string in the stored order and
                // before guideId and guideTips.
                PRIZE_silver = buf.ReadInt();
                PRIZE_gold_bound = buf.ReadInt();
                PRIZE_exp = buf.ReadInt();
                guideId = buf.ReadInt();
                guideTips = buf.ReadUTFString();
            return id;
        }

        
    }
}
