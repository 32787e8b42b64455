/*
 * Holds one quality-and-level row of seven ints, read from a ByteBuf in declaration order, with
 * Read returning the id.
 */
using HotUpdate.Play;
using UnityEngine;

namespace HotUpdate.Play
{
    public class CardQualityDB : IDB
    {
        public int id
        {
            get;
            set;
        }

        public int quality
        {
            get;
            set;
        }

        public int level
        {
            get;
            set;
        }

        public int splitFragment
        {
            get;
            set;
        }

        public int needExp
        {
            get;
            set;
        }

        public int strengthenExp
        {
            get;
            set;
        }

        public int fenjie
        {
            get;
            set;
        }


        /// <summary>
        /// All seven values are read with ReadInt. Inserting or reordering one of them shifts every
        /// value after it.
        /// </summary>
        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            quality = buf.ReadInt();
            level = buf.ReadInt();
            splitFragment = buf.ReadInt();
            needExp = buf.ReadInt();
            strengthenExp = buf.ReadInt();
            fenjie = buf.ReadInt();
            return id;
        }
    }
}
