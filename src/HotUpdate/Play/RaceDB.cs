/*
 * Describes one race row: display names and icons, asset ids, sound names, combat values and the
 * free revive level. Read fills all twenty-two properties in a fixed order, mixing ints and
 * strings. It returns race as the row key, because the class has no id field.
 */
using DG.Tweening.Plugins;

namespace HotUpdate.Play
{
    public class RaceDB : IDB
    {
        public int race{get;set;}
        public string name{get;set;}
        public string icon{get;set;}
        public string iconFrame{get;set;}
        public int attackRangeType{get;set;}
        public int lockerDist{get;set;}
        public int asset{get;set;}
        public int spiritAsset{get;set;}
        public string attrres{get;set;}
        public string des{get;set;}
        public string radar{get;set;}
        public string createSound{get;set;}
        public string createVoice{get;set;}
        public string appearSound{get;set;}
        public string settlementSound{get;set;}
        public int sex{get;set;}
        public int wuxing{get;set;}
        public int weapon{get;set;}
        public int head{get;set;}
        public int angryMax{get;set;}
        public int angryTick{get;set;}
        public int freeReviveLevel{get;set;}
        public int Read(ByteBuf buf)
        {
                race = buf.ReadInt();
                name = buf.ReadUTFString();
                icon = buf.ReadUTFString();
                iconFrame = buf.ReadUTFString();
                attackRangeType = buf.ReadInt();
                lockerDist = buf.ReadInt();
                // asset and spiritAsset are read as ints, unlike the string names around them.
                // Each read call must match its field's type in the stored layout, or every later
                // field shifts.
                asset = buf.ReadInt();
                spiritAsset = buf.ReadInt();
                attrres = buf.ReadUTFString();
                des = buf.ReadUTFString();
                radar = buf.ReadUTFString();
                createSound = buf.ReadUTFString();
                createVoice = buf.ReadUTFString();
                appearSound = buf.ReadUTFString();
                settlementSound = buf.ReadUTFString();
                sex = buf.ReadInt();
                wuxing = buf.ReadInt();
                weapon = buf.ReadInt();
                head = buf.ReadInt();
                angryMax = buf.ReadInt();
                angryTick = buf.ReadInt();
                freeReviveLevel = buf.ReadInt();
            // The race value read first is what identifies this row to the caller.
            return race;
        }
        
    }
}
