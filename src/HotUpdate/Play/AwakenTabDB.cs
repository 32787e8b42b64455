/*
 * Holds one tab row: id, SystemId, name and icon, read in exactly that order from a ByteBuf, with
 * the id returned by Read.
 */
using HotUpdate.Play;
using UnityEngine;

namespace HotUpdate.Play
{
    public class AwakenTabDB : IDB
    {
        public int id
        {
            get;
            set;
        }

        public int SystemId
        {
            get;
            set;
        }

        public string name
        {
            get;
            set;
        }

        public string icon
        {
            get;
            set;
        }


        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            SystemId = buf.ReadInt();
            name = buf.ReadUTFString();
            icon = buf.ReadUTFString();
            return id;
        }
    }
}
