/*
 * One rule description row. Read takes id, name and describe in that order and returns id as its
 * key.
 */
using SuperScrollView;

namespace HotUpdate.Play
{
    public class RuleDescribeDB:IDB
    {
        public int id{get;set;}
        public string name{get;set;}
        public string describe{get;set;}
        public int Read(ByteBuf buf)
        {
                id = buf.ReadInt();
                name = buf.ReadUTFString();
                describe = buf.ReadUTFString();
            return id;
        }
    }
}
