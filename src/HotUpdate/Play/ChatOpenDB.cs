/*
 * Decodes one ChatOpenDB row of six int columns.
 */
namespace HotUpdate.Play
{
    public partial class ChatOpenDB:IDB
    {

        public int type    {
            get;
            set;
        }
        public int openLevel    {
            get;
            set;
        }
        public int chatLevel    {
            get;
            set;
        }
        public int isFeiSheng    {
            get;
            set;
        }
        public int holdtime    {
            get;
            set;
        }
        public int showNumlimit    {
            get;
            set;
        }


        /// <summary>
        /// Returns the type column as the row's key, because this class has no id property.
        /// isFeiSheng is read as a full int, not as a byte flag.
        /// </summary>
        public int Read(ByteBuf buf)
        {          
            type  = buf.ReadInt();
            openLevel  = buf.ReadInt();
            chatLevel  = buf.ReadInt();
            isFeiSheng  = buf.ReadInt();
            holdtime  = buf.ReadInt();
            showNumlimit  = buf.ReadInt();
            return type;
        }
    }
}
