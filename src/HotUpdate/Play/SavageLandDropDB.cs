/*
 * Maps an id to a list of monsterDrop strings. The list is count-prefixed, and a count of zero or
 * less reads nothing and leaves monsterDrop null.
 */
using SuperScrollView;

namespace HotUpdate.Play
{
    public class SavageLandDropDB : IDB
    {
        public int id{get;set;}
        public string[] monsterDrop{get;set;}
        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            short len = buf.ReadShort();
            if (len > 0)
            {
                monsterDrop = new string[len];
                for (int i = 0; i < len; i++)
                {
                    monsterDrop[i] = buf.ReadUTFString();
                }
            }
            return id;
        }
        
    }
}
