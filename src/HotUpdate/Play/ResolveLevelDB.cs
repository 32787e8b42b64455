/*
 * Holds one row keyed by level, with exp and three integer ATTR_ values, and is exposed through
 * IDB.
 */
namespace HotUpdate.Play
{
    public class ResolveLevelDB:IDB
    {
        public int level{get;set;}
        public int exp{get;set;}
        public int ATTR_attack{get;set;}
        public int ATTR_defense{get;set;}
        public int ATTR_max_hp{get;set;}
        public int Read(ByteBuf buf)
        {
            return 0;
        }
    }
}
