/*
 * Holds one main-storyline dungeon record. It carries scene layout strings, monster attribute
 * parameters as raw strings, and a layer count. Read fills the fields from a ByteBuf in a fixed
 * order. Only a handful of MapBaseDB properties are overridden: id, name, map, rotation, sound,
 * strong, forbidSpellType and actorInCd. Everything else stays on this class's own properties.
 */
using UnityEngine;
using LitJson;
using Sirenix.OdinInspector;
using System.Xml.Serialization;

namespace HotUpdate.Play
{
	///<summary>
	///主线副本界面
	///</summary>
	public class MainDungeonDB : MapBaseDB
    {

		
		/// <summary>
		/// Uses base type 1. Unlike the challenge and battlefield records here, it sets
		/// IsMapMontage to true.
		/// </summary>
		public MainDungeonDB()
		{
			this.type = 1;
			IsMapMontage = true;
		}
		
		public override int BaseID
		{
			get
			{
				return this.id;
			}
		}
		public override string BaseName
		{
			get
			{
				return this.name;
			}
		}
		public override string BaseMap
		{
			get
			{
				return this.map;
			}
		}
		public override int BaseRotation
		{
			get
			{
				return this.rotation;
			}
		}
		public override string BaseSound
		{
			get
			{
				return this.sound;
			}
		}
		public override string BaseStrong
		{
			get
			{
				return this.strong;
			}
		}
		public override int BaseForbidSpellType
		{
			get
			{
				return this.forbidSpellType;
			}
		}
		public override bool BaseActorInCd
		{
			get
			{
				return this.actorInCd;
			}
		}
		///<summary>
		///主线副本ID(0-99)
		///</summary>
		public int id { get; set; }
		/// <summary>
		/// name, icon and map are stored as plain strings. isLoop is read as an int, not a one-byte
		/// bool.
		/// </summary>
		public string name { get; set; }
		public string icon { get; set; }
		public int isLoop { get; set; }
		public string map { get; set; }
		///<summary>
		///角色范围尺寸x=-10_y=-10
		///</summary>
		public string entranceValue { get; set; }
		///<summary>
		///角色范围尺寸x=-10_y=-10
		///</summary>
		public string sceneValues { get; set; }
		///<summary>
		///测试用
		///</summary>
		public string landXHalfSize { get; set; }
		///<summary>
		///场景旋转角度
		///</summary>
		public int rotation { get; set; }
		///<summary>
		///背景音效
		///</summary>
		public string sound { get; set; }
		///<summary>
		///推荐战力
		///</summary>
		public string strong { get; set; }
		///<summary>
		///禁止使用技能
		///</summary>
		public int forbidSpellType { get; set; }
		/// <summary>
		/// maxLayer and actorInCd are read between forbidSpellType and the monster parameters. This
		/// position in the stream must be kept if the layout changes.
		/// </summary>
		public int maxLayer { get; set; }
		public bool actorInCd { get; set; }
		/// <summary>
		/// The monster attribute parameters are kept as unparsed strings, and nothing in this class
		/// converts them to numbers.
		/// </summary>
		public string monsterAttrParam_max_hp { get; set; }
		public string monsterAttrParam_attack { get; set; }
		public string monsterAttrParam_defense { get; set; }
		public string monsterAttrParam_batimax { get; set; }
		public string monsterAttrParam_batitick { get; set; }
		///<summary>
		///战力
		///</summary>
		public string power { get; set; }
		///<summary>
		///战力参数
		///</summary>
		public string powerParam { get; set; }

        /// <summary>
        /// Fields must be read in exactly this sequence. A changed or missing read offsets
        /// everything after it, including power and powerParam at the end.
        /// </summary>
        public override int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            name = buf.ReadUTFString();
            icon = buf.ReadUTFString();
            isLoop = buf.ReadInt();
            map = buf.ReadUTFString();
            entranceValue = buf.ReadUTFString();
            sceneValues = buf.ReadUTFString();
            landXHalfSize = buf.ReadUTFString();
            rotation = buf.ReadInt();
            sound = buf.ReadUTFString();
            strong = buf.ReadUTFString();
            forbidSpellType = buf.ReadInt();
            maxLayer = buf.ReadInt();
            // actorInCd is the only bool here, read from one byte where non-zero means true.
            actorInCd = buf.ReadByte()!=0;
            monsterAttrParam_max_hp = buf.ReadUTFString();
            monsterAttrParam_attack = buf.ReadUTFString();
            monsterAttrParam_defense = buf.ReadUTFString();
            monsterAttrParam_batimax = buf.ReadUTFString();
            monsterAttrParam_batitick = buf.ReadUTFString();
            power = buf.ReadUTFString();
            powerParam = buf.ReadUTFString();
			return id;
        }

    }
}
