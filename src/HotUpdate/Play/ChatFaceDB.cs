/*
 * Holds one chat face row: id, faceName, the int animNum and iconName, read from a ByteBuf in that
 * order, with Read returning the id.
 */
using HotUpdate.Play;
using UnityEngine;

namespace HotUpdate.Play
{
    public class ChatFaceDB : IDB
    {
        public int id
        {
            get;
            set;
        }

        public string faceName
        {
            get;
            set;
        }

        public int animNum
        {
            get;
            set;
        }

        public string iconName
        {
            get;
            set;
        }


        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            faceName = buf.ReadUTFString();
            animNum = buf.ReadInt();
            iconName = buf.ReadUTFString();
            return id;
        }
    }
}
