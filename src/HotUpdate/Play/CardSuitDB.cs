/*
 * Holds one suit bonus row: seven ints, three display strings and a final int, read from a ByteBuf
 * in declaration order.
 */
using HotUpdate.Play;
using UnityEngine;

namespace HotUpdate.Play
{
    public class CardSuitDB : IDB
    {
        public int id
        {
            get;
            set;
        }

        public int suitType
        {
            get;
            set;
        }

        public int count
        {
            get;
            set;
        }

        public int monsterKillPer
        {
            get;
            set;
        }

        public int buff
        {
            get;
            set;
        }

        public int hpAddPer
        {
            get;
            set;
        }

        public int godProtectAddEnergy
        {
            get;
            set;
        }

        public string suitIcon
        {
            get;
            set;
        }

        public string suitName
        {
            get;
            set;
        }

        public string suitEffectDesc
        {
            get;
            set;
        }

        public int clientShow
        {
            get;
            set;
        }


        /// <summary>
        /// The three strings sit between godProtectAddEnergy and clientShow, so clientShow reads
        /// correctly only after all three strings have been consumed. Read returns the id.
        /// </summary>
        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            suitType = buf.ReadInt();
            count = buf.ReadInt();
            monsterKillPer = buf.ReadInt();
            buff = buf.ReadInt();
            hpAddPer = buf.ReadInt();
            godProtectAddEnergy = buf.ReadInt();
            suitIcon = buf.ReadUTFString();
            suitName = buf.ReadUTFString();
            suitEffectDesc = buf.ReadUTFString();
            clientShow = buf.ReadInt();
            return id;
        }
    }
}
