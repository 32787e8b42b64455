/*
 * Holds settings for a SavageLand: chest open count, HP recovery, actor revive time, free revive
 * counts for bosses and elites, and two tombstone assets. Read takes eight ints in declaration
 * order and returns id.
 */
using SuperScrollView;

namespace HotUpdate.Play
{
    public class SavageLandDB : IDB
    {
        public int id{get;set;}
        public int chestOpenCount{get;set;}
        public int recoverHpPer{get;set;}
        public int actorReviveTime{get;set;}
        public int bossFreeReviveTimes{get;set;}
        public int eliteFreeReviveTimes{get;set;}
        public int tombstoneAsset{get;set;}
        public int tombstoneAsset1{get;set;}

        public int Read(ByteBuf buf)
        {
                id = buf.ReadInt();
                chestOpenCount = buf.ReadInt();
                recoverHpPer = buf.ReadInt();
                actorReviveTime = buf.ReadInt();
                bossFreeReviveTimes = buf.ReadInt();
                eliteFreeReviveTimes = buf.ReadInt();
                tombstoneAsset = buf.ReadInt();
                tombstoneAsset1 = buf.ReadInt();
            
            return id;
        }
    }
}
