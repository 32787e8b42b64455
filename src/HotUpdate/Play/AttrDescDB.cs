/*
 * Maps one attribute id to its field name, its description and a percent flag, all decoded from a
 * ByteBuf.
 */
using HotUpdate.Play;
using UnityEngine;

namespace HotUpdate.Play
{
    public class AttrDescDB : IDB
    {
        public int id
        {
            get;
            set;
        }

        public string field
        {
            get;
            set;
        }

        public string desc
        {
            get;
            set;
        }

        public bool isPercent
        {
            get;
            set;
        }


        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            field = buf.ReadUTFString();
            desc = buf.ReadUTFString();
            // The flag is stored as one byte, and any non-zero value reads as true, not just 1.
            isPercent = buf.ReadByte() != 0;
            return id;
        }
    }
}
