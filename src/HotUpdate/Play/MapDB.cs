/*
 * Map table row that reads its columns from a ByteBuf and exposes part of them through MapBaseDB's
 * virtual Base* properties. Code holding a MapBaseDB gets id, name, map, rotation, sound and
 * forbidSpellType from this row. Every other Base* value falls back to the MapBaseDB default,
 * whatever this row read for a matching column.
 */
using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary>
    /// 地图数据表
    /// </summary>
    public class MapDB : MapBaseDB, IDB
    {
        /// <summary>
        /// Every MapDB gets type 999 and IsMapMontage false before any Read, replacing the base
        /// field's default of 0.
        /// </summary>
        public MapDB()
        {
            type = 999;
            IsMapMontage = false;
        }
        
        public override int BaseID
        {
            get { return id; }
        }

        public override string BaseName
        {
            get { return name; }
        }

        public override string BaseMap
        {
            get { return map; }
        }

        public override int BaseRotation
        {
            get { return rotation; }
        }

        public override string BaseSound
        {
            get { return sound; }
        }

        public override int BaseForbidSpellType
        {
            get { return forbidSpellType; }
        }

        public int id { get; set; }

        public string name { get; set; }

        public string map { get; set; }

        public int rotation { get; set; }

        public string sound { get; set; }

        public int minLevel { get; set; }

        public int maxLevel { get; set; }

        public int pkMode { get; set; }

        public int pickRange { get; set; }

        public string describe { get; set; }

        public bool mount { get; set; }

        public int replyMedicine { get; set; }

        public int powerfulDrug { get; set; }

        public int wordMap { get; set; }

        public string movie { get; set; }

        public int forbidSpellType { get; set; }

        /// <summary>
        /// Reads 16 columns in a fixed order that must match the table layout. pickRange, mount,
        /// minLevel and similar columns are stored but not surfaced through Base* overrides, so
        /// BasePickRange still returns 5000 here.
        /// </summary>
        public override int Read(ByteBuf buf)
        {     // 地图数据表 
            id = buf.ReadInt();
            name = buf.ReadUTFString();
            map = buf.ReadUTFString();
            rotation = buf.ReadInt();
            sound = buf.ReadUTFString();
            minLevel = buf.ReadInt();
            maxLevel = buf.ReadInt();
            pkMode = buf.ReadInt();
            pickRange = buf.ReadInt();
            describe = buf.ReadUTFString();
            // mount occupies one byte, and any nonzero value becomes true.
            mount = buf.ReadByte() != 0;
            replyMedicine = buf.ReadInt();
            powerfulDrug = buf.ReadInt();
            wordMap = buf.ReadInt();
            movie = buf.ReadUTFString();
            forbidSpellType = buf.ReadInt();
            return id;
        }
    }
}
