/*
 * Holds an index and an array of strings read from a ByteBuf. The index, not an id field, is what
 * Read returns.
 */
using HotUpdate.Play;
using UnityEngine;

namespace HotUpdate.Play
{
    public class AttrRankDB : IDB
    {
        public int index
        {
            get;
            set;
        }

        public string[] attr
        {
            get;
            set;
        }


        public int Read(ByteBuf buf)
        {
            index = buf.ReadInt();

            //attr
            short attrCount = buf.ReadShort();
            // With a count of zero or below, attr stays null rather than empty.
            if (attrCount > 0)
            {
                attr = new string[attrCount];
                for (int i = 0; i < attrCount; i++)
                {
                    attr[i] = buf.ReadUTFString();
                }
            }

            return index;
        }
    }
}
