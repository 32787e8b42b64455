/*
 * Decodes one ChatSystemBroadDB row of int and string columns, keyed by type.
 */
namespace HotUpdate.Play
{
    public partial class ChatSystemBroadDB:IDB
    {

        public int type    {
            get;
            set;
        }
        public string desc    {
            get;
            set;
        }
        public string gotoDesc    {
            get;
            set;
        }
        public string gotoParam    {
            get;
            set;
        }
        public int bubble    {
            get;
            set;
        }
        public string icon    {
            get;
            set;
        }


        /// <summary>
        /// Reads int, three strings, int and string, in that order, and returns type as the key;
        /// gotoDesc and gotoParam stay unparsed strings.
        /// </summary>
        public int Read(ByteBuf buf)
        {          
            type  = buf.ReadInt();
            desc  = buf.ReadUTFString();
            gotoDesc  = buf.ReadUTFString();
            gotoParam  = buf.ReadUTFString();
            bubble  = buf.ReadInt();
            icon  = buf.ReadUTFString();
            return type;
        }
    }
}
