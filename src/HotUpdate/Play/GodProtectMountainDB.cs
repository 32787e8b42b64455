/*
 * Holds one stage record for a layered mountain challenge. Read fills the public properties from a
 * ByteBuf in a fixed field order. The overrides of MapBaseDB's Base* properties then hand those
 * values to code that works against the base type. Some overrides return constants rather than
 * data: revive-where-free is false, both medicine counts are 0, and single-instance is true. GetId
 * maps a layer number to the record id, so a caller can find a layer's record without holding the
 * record itself.
 */
using UnityEngine;
using Sirenix.OdinInspector;
using System.Xml.Serialization;
namespace HotUpdate.Play
{
	///<summary>
	///神佛山——60级挑战数据（11000+X）,如：第14层：11000+14=11014
	///</summary>
	public class GodProtectMountainDB : MapBaseDB
    {

		
		/// <summary>
		/// Sets the base-class type tag to 21 and turns IsMapMontage off. Neither value comes from
		/// the byte stream, so every record of this class carries the same two values whatever Read
		/// later loads.
		/// </summary>
		public GodProtectMountainDB()
		{
			this.type = 21;
			IsMapMontage = false;
		}
		
        /// <summary>
        /// Adds the layer to a fixed offset with no range check. Layer 14 gives 11000 + 14 = 11014,
        /// layer 0 gives 11000, and a negative layer gives an id below 11000.
        /// </summary>
        public static int GetId(int layer)
        {
            return 11000 + layer;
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
		/// This and the next two overrides return literals (false, 0, 0) instead of fields, so the
		/// loaded data has no effect on them for this map kind.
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
		public override string BaseStartPosePosition
		{
			get
			{
				return startPosePosition;
			}
		}
		public override string BaseEndPosePosition
		{
			get
			{
				return endPosePosition;
			}
		}
		/// <summary>
		/// Returns dungeonType, the same value BaseDungeonType gives. Changing dungeonType
		/// therefore changes both answers at once.
		/// </summary>
		public override int BaseTaskMapType
		{
			get
			{
				return this.dungeonType;
			}
		} 
		/// <summary>
		/// Reports true for every record of this class, independent of the loaded data.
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
		public override int BaseTaskID
		{
			get
			{
				return this.taskID;
			}
		}
			public override int BaseLevel
			{
				get
				{
					return this.level;
				}
			}
			public override int BaseUpgradeHeroLevel
			{
				get
				{
					return this.upgradeHeroLevel;
				}
			}
			public override float BaseTimeLimit
			{
				get
				{
					return this.timeLimit;
				}
			}
			public override int BaseUpgradePower
			{
				get
				{
					return this.upgradePower;
				}
			}
			public override int BaseFree
			{
				get
				{
					return this.free;
				}
			}
			public override string BaseCOST_item
			{
				get
				{
					return this.COST_item;
				}
			}
			public override int BaseAddMax
			{
				get
				{
					return this.addMax;
				}
			}
			public override int BaseChallengeMax
			{
				get
				{
					return this.challengeMax;
				}
			}
			public override int BaseCostType
			{
				get
				{
					return this.costType;
				}
			}
			public override string BaseStrong
			{
				get
				{
					return this.strong;
				}
			}
			public override int BaseSystemId
			{
				get
				{
					return this.systemId;
				}
			}
			public override int BaseFightTeamId
			{
				get
				{
					return this.fightTeamId;
				}
			}
			public override string BaseSeasonTimes
			{
				get
				{
					return this.seasonTimes;
				}
			}
			public override string BaseCopyRes
			{
				get
				{
					return this.CopyRes;
				}
			}
			public override int BaseMonsterID
			{
				get
				{
					return this.monsterID;
				}
			}
			public override int BaseForbidWuxing
			{
				get
				{
					return this.forbidWuxing;
				}
			}
			public override bool BaseForbidSpecialSpell
			{
				get
				{
					return this.forbidSpecialSpell;
				}
			}
			public override int BaseForbidSpellType
			{
				get
				{
					return this.forbidSpellType;
				}
			}
			public override int BaseActorChangeCd
			{
				get
				{
					return this.actorChangeCd;
				}
			}
			public override bool BaseForbidPetSpell
			{
				get
				{
					return this.forbidPetSpell;
				}
			}
			public override bool BaseForbidManualMove
			{
				get
				{
					return this.forbidManualMove;
				}
			}
			public override bool BaseActorInCd
			{
				get
				{
					return this.actorInCd;
				}
			}
			public override int BaseAdId
			{
				get
				{
					return this.adId;
				}
			}
		///<summary>
		///********************复制关卡属性********************
		///</summary>
		public int id { get; set; }
		/// <summary>
		/// The properties below are set by Read, or by any caller through the public setters. Each
		/// Base* override returns the current value, not a snapshot taken at load time.
		/// </summary>
		public string name { get; set; }
		public string map { get; set; }
		public int dungeonType { get; set; }
		public int taskID { get; set; }
		public int rotation { get; set; }
		public string movie { get; set; }
		public string sound { get; set; }
		public int minLevel { get; set; }
		public float timeLimit { get; set; }
		public int pkMode { get; set; }
		public int pickRange { get; set; }
		public string startPosePosition { get; set; }
		public string endPosePosition { get; set; }
		public bool mount { get; set; }
		public int level { get; set; }
		public int upgradeHeroLevel { get; set; }
		public int upgradePower { get; set; }
		public string COST_item { get; set; }
		public int monsterID { get; set; }
		public string CopyRes { get; set; }
		public int free { get; set; }
		public int addMax { get; set; }
		public int challengeMax { get; set; }
		public int costType { get; set; }
		public int systemId { get; set; }
		public string strong { get; set; }
		public string seasonTimes { get; set; }
		public int adId { get; set; }
		/// <summary>
		/// Read fills adCount, but no Base* override in this class returns it. It is reachable only
		/// through this property.
		/// </summary>
		public int adCount { get; set; }
		public int fightTeamId { get; set; }
		public int forbidWuxing { get; set; }
		public bool forbidSpecialSpell { get; set; }
		public int forbidSpellType { get; set; }
		public int actorChangeCd { get; set; }
		public bool forbidPetSpell { get; set; }
		public bool forbidManualMove { get; set; }
		public bool actorInCd { get; set; }

        /// <summary>
        /// Consumes the fields strictly in the order written here. The order and each read's type
        /// must match how the bytes were written. Reading one field out of place, or as the wrong
        /// type, shifts every later field.
        /// </summary>
        public override int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            name = buf.ReadUTFString();
            map = buf.ReadUTFString();
            dungeonType = buf.ReadInt();
            taskID = buf.ReadInt();
            rotation = buf.ReadInt();
            movie = buf.ReadUTFString();
            sound = buf.ReadUTFString();
            minLevel = buf.ReadInt();
            // timeLimit is the only value in this record read as a float. The other numbers are
            // ints.
            timeLimit = buf.ReadFloat();
            pkMode = buf.ReadInt();
            pickRange = buf.ReadInt();
            startPosePosition = buf.ReadUTFString();
            endPosePosition = buf.ReadUTFString();
            // Each bool is stored as a single byte, and any non-zero byte counts as true. A stored
            // 0 gives false; a stored 1 or 2 gives true.
            mount = buf.ReadByte()!=0;
            level = buf.ReadInt();
            upgradeHeroLevel = buf.ReadInt();
            upgradePower = buf.ReadInt();
            COST_item = buf.ReadUTFString();
            monsterID = buf.ReadInt();
            CopyRes = buf.ReadUTFString();
            free = buf.ReadInt();
            addMax = buf.ReadInt();
            challengeMax = buf.ReadInt();
            costType = buf.ReadInt();
            systemId = buf.ReadInt();
            strong = buf.ReadUTFString();
            seasonTimes = buf.ReadUTFString();
            adId = buf.ReadInt();
            adCount = buf.ReadInt();
            fightTeamId = buf.ReadInt();
            forbidWuxing = buf.ReadInt();
            forbidSpecialSpell = buf.ReadByte()!=0;
            forbidSpellType = buf.ReadInt();
            actorChangeCd = buf.ReadInt();
            forbidPetSpell = buf.ReadByte()!=0;
            forbidManualMove = buf.ReadByte()!=0;
            actorInCd = buf.ReadByte()!=0;
			// Returns id, the first value read, so the caller receives the record's id once the
			// whole record has been consumed.
			return id;
        }

    }
}
