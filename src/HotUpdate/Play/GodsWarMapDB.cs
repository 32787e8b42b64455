/*
 * Holds one record for the gods-and-demons battlefield map. Read loads a shorter field list from a
 * ByteBuf in a fixed order. The MapBaseDB Base* overrides expose part of that data and fix a few
 * values as constants. Several loaded fields have no override here and are reachable only through
 * their own properties: shieldHeroInfo, heroUniformName, failHeroDeath and maxReviveCount.
 */
using UnityEngine;
using Sirenix.OdinInspector;
using System.Xml.Serialization;

namespace HotUpdate.Play
{
	///<summary>
	///神魔战场
	///</summary>
	public class GodsWarMapDB : MapBaseDB
    {

		
		/// <summary>
		/// Tags the record with base type 7 and disables IsMapMontage. These values are constant
		/// for the class and not part of the stream.
		/// </summary>
		public GodsWarMapDB()
		{
			this.type = 7;
			IsMapMontage = false;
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
		public override int BaseMinLevel
		{
			get
			{
				return this.minLevel;
			}
		}
		public override int BaseRotation
		{
			get
			{
				return this.rotation;
			}
		}
		public override string BaseMovie
		{
			get
			{
				return this.movie;
			}
		}
		public override string BaseSound
		{
			get
			{
				return this.sound;
			}
		}
		public override int BasePkMode
		{
			get
			{
				return this.pkMode;
			}
		}
		/// <summary>
		/// Revive-where-free, reply medicine and powerful drug are fixed at false, 0 and 0 for this
		/// map kind, regardless of the loaded data.
		/// </summary>
		public override bool BaseReviveWhereHeWasFree
		{
			get
			{
				return false;
			}
		}
		public override int BaseReplyMedicine
		{
			get
			{
				return 0;
			}
		}
		public override int BasePowerfulDrug
		{
			get
			{
				return 0;
			}
		}
		public override bool BaseMount
		{
			get
			{
				return this.mount;
			}
		}
		public override int BaseDungeonType
		{
			get
			{
				return this.dungeonType;
			}
		}
		/// <summary>
		/// Mirrors dungeonType, so the task map type and the dungeon type always agree here.
		/// </summary>
		public override int BaseTaskMapType
		{
			get
			{
				return this.dungeonType;
			}
		} 
		/// <summary>
		/// Every battlefield record reports single-instance as true.
		/// </summary>
		public override bool IsSingleInstanceZones
		{
			get
			{
				return true;
			}
		}
		public override int BasePickRange
		{
			get
			{
				return this.pickRange;
			}
		}
		public override int BaseForbidSpellType
		{
			get
			{
				return this.forbidSpellType;
			}
		}
		public override bool BaseForbidSpecialSpell
		{
			get
			{
				return this.forbidSpecialSpell;
			}
		}
		public override bool BaseForbidPetSpell
		{
			get
			{
				return this.forbidPetSpell;
			}
		}
		/// <summary>
		/// Passes hungSeachRange, the last field read, to the base property of the same spelling.
		/// </summary>
		public override int BaseHungSeachRange
		{
			get
			{
				return this.hungSeachRange;
			}
		}
		///<summary>
		///地图ID
		///</summary>
		public int id { get; set; }
		///<summary>
		///地图名字
		///</summary>
		public string name { get; set; }
		///<summary>
		///地图资源名
		///</summary>
		public string map { get; set; }
		///<summary>
		///副本类型：一般副本
		///</summary>
		public int dungeonType { get; set; }
		///<summary>
		///场景旋转角度
		///</summary>
		public int rotation { get; set; }
		///<summary>
		///入场动画
		///</summary>
		public string movie { get; set; }
		///<summary>
		///背景音效
		///</summary>
		public string sound { get; set; }
		///<summary>
		///可进入最小等级
		///</summary>
		public int minLevel { get; set; }
		///<summary>
		///隐藏队员的头像、血条、名字和称谓
		///</summary>
		public bool shieldHeroInfo { get; set; }
		///<summary>
		///队员统一叫法
		///</summary>
		public string heroUniformName { get; set; }
		///<summary>
		///队员死亡时挑战失败
		///</summary>
		public bool failHeroDeath { get; set; }
		///<summary>
		///默认PK模式
		///</summary>
		public int pkMode { get; set; }
		///<summary>
		///挖宝的范围
		///</summary>
		public int pickRange { get; set; }
		///<summary>
		///是否骑马
		///</summary>
		public bool mount { get; set; }
		///<summary>
		///最大复活次数
		///</summary>
		public int maxReviveCount { get; set; }
		///<summary>
		///禁止使用技能3套餐内全部技能
		///</summary>
		public int forbidSpellType { get; set; }
		///<summary>
		///禁止使用主角特殊技能
		///</summary>
		public bool forbidSpecialSpell { get; set; }
		///<summary>
		///禁止使用伙伴技能
		///</summary>
		public bool forbidPetSpell { get; set; }
		///<summary>
		///自动搜索怪物的范围
		///</summary>
		public int hungSeachRange { get; set; }

        /// <summary>
        /// The read order must match the stored layout field for field. This layout differs from
        /// the mountain records: it has no taskID, timeLimit or start/end positions.
        /// </summary>
        public override int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            name = buf.ReadUTFString();
            map = buf.ReadUTFString();
            dungeonType = buf.ReadInt();
            rotation = buf.ReadInt();
            movie = buf.ReadUTFString();
            sound = buf.ReadUTFString();
            minLevel = buf.ReadInt();
            // Each bool is one byte in the stream, and any non-zero byte becomes true.
            shieldHeroInfo = buf.ReadByte()!=0;
            heroUniformName = buf.ReadUTFString();
            failHeroDeath = buf.ReadByte()!=0;
            pkMode = buf.ReadInt();
            pickRange = buf.ReadInt();
            mount = buf.ReadByte()!=0;
            maxReviveCount = buf.ReadInt();
            forbidSpellType = buf.ReadInt();
            forbidSpecialSpell = buf.ReadByte()!=0;
            forbidPetSpell = buf.ReadByte()!=0;
            hungSeachRange = buf.ReadInt();
			// Returns id, which was read first.
			return id;
        }

    }
}
