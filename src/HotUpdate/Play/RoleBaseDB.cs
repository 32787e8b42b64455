/*
 * Holds one role base row: a tab id, main and secondary name text, and an identifying power value.
 */
using DG.Tweening.Plugins;
using SuperScrollView;

namespace HotUpdate.Play
{
    public class RoleBaseDB:IDB
    {
        public int id{get;set;}
        /// <summary>
        /// 页签
        /// </summary>
        public int sysId{get;set;}
        /// <summary>
        /// 主名字
        /// </summary>
        public string infoName{get;set;}
        /// <summary>
        /// 副名字
        /// </summary>
        public string content{get;set;}
        /// <summary>
        /// 鉴定大师战力
        /// </summary>
        public int identifying{get;set;}
        /// <summary>
        /// Reads id and sysId as ints, then infoName and content as strings, then identifying as an
        /// int, and returns id as the key.
        /// </summary>
        public int Read(ByteBuf buf)
        {
                id = buf.ReadInt();
                sysId = buf.ReadInt();
                infoName = buf.ReadUTFString();
                content = buf.ReadUTFString();
                identifying = buf.ReadInt();
            return id;
        }
    }
}
