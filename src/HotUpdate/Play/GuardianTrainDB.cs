/*
 * Holds one training row read from a ByteBuf and exposes two parameter strings as lists of int
 * arrays, built on first access. Read fills the raw strings. CostParams and AttrParams each split
 * their string on '_', pass every piece to ToIntArr with '=', and cache the list in a public
 * field.
 */
using System.Collections.Generic;
using HotUpdate.Play;
using System.Linq;
using UnityEngine;

namespace HotUpdate.Play
{
    public class GuardianTrainDB : IDB
    {
        public int id
        {
            get;
            set;
        }

        public int type
        {
            get;
            set;
        }

        public int attrId
        {
            get;
            set;
        }

        public string attrTypeName
        {
            get;
            set;
        }

        public string attrParam
        {
            get;
            set;
        }

        public string COST_item
        {
            get;
            set;
        }

        public string costParam
        {
            get;
            set;
        }

        public string maxLevel
        {
            get;
            set;
        }

        public string icon
        {
            get;
            set;
        }

        public List<int[]> costParams;

        public List<int[]> attrParams;

        public GuardianTrainDB()
        {
        }

        public List<int[]> CostParams
        {
            get
            {
                // The ??= operator builds the list once and keeps it. A later Read does not clear
                // costParams, so the cache holds the first parse. Read must run first, because a
                // null costParam makes Split throw. Example: "1=2_3=4" becomes two entries, one
                // per piece.
                return costParams ??= costParam.Split('_').Select(x => x.ToIntArr('=')).ToList();
            }
        }

        public List<int[]> AttrParams
        {
            get
            {
                return attrParams ??= attrParam.Split('_').Select(x => x.ToIntArr('=')).ToList();
            }
        }

        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            type = buf.ReadInt();
            attrId = buf.ReadInt();
            attrTypeName = buf.ReadUTFString();
            attrParam = buf.ReadUTFString();
            COST_item = buf.ReadUTFString();
            costParam = buf.ReadUTFString();
            maxLevel = buf.ReadUTFString();
            icon = buf.ReadUTFString();
            return id;
        }
    }
}
