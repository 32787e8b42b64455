/*
 * Holds one stage record for the partner mountain challenge. Read fills the fields from a ByteBuf
 * in a fixed order, including a count-prefixed currency reward dictionary. The MapBaseDB Base*
 * overrides pass most values on, while revive-where-free, both medicine counts and single-instance
 * are fixed constants. Compared with the necklace record, this one has currency rewards instead of
 * item rewards and a different field order after the dictionary.
 */
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;
using System.Xml.Serialization;
namespace HotUpdate.Play
{
	///<summary>
	///伙伴山——60级挑战数据
	///</summary>
	public class PetMountainDB : MapBaseDB
    {

		
		/// <summary>
		/// Base type 20 with IsMapMontage off; neither value comes from the stream.
		/// </summary>
		public PetMountainDB()
		{
			this.type = 20;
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
		/// Fixed false here and 0 for the two medicine overrides that follow, independent of loaded
		/// data.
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
		/// Mirrors dungeonType, matching BaseDungeonType.
		/// </summary>
		public override int BaseTaskMapType
		{
			get
			{
				return this.dungeonType;
			}
		} 
		/// <summary>
		/// Every partner mountain record reports true.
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
			/// <summary>
			/// Can be null when the stored pair count was 0 or less.
			/// </summary>
			public override Dictionary<int, int>BasePRIZE_CurrencyStruct1
			{
				get
				{
					return this.PRIZE_CurrencyStruct1;
				}
			}
			public override int BaseMaxLevel
			{
				get
				{
					return this.maxLevel;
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
			public override string BaseDescription
			{
				get
				{
					return this.description;
				}
			}
			public override string BaseStrong
			{
				get
				{
					return this.strong;
				}
			}
			/// <summary>
			/// prizeParam is read later in this layout than in the necklace record, after strong.
			/// </summary>
			public override int BasePrizeParam
			{
				get
				{
					return this.prizeParam;
				}
			}
			public override string BaseMonsterAttrParam_max_hp
			{
				get
				{
					return this.monsterAttrParam_max_hp;
				}
			}
			public override int BaseSystemId
			{
				get
				{
					return this.systemId;
				}
			}
			public override bool BaseForbidManualMove
			{
				get
				{
					return this.forbidManualMove;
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
		public Dictionary<int,int>  PRIZE_CurrencyStruct1 { get; set; }
		public string COST_item { get; set; }
		public int maxLevel { get; set; }
		public int free { get; set; }
		public int addMax { get; set; }
		public int challengeMax { get; set; }
		public int costType { get; set; }
		public string description { get; set; }
		public int systemId { get; set; }
		public string strong { get; set; }
		public int prizeParam { get; set; }
		public string monsterAttrParam_max_hp { get; set; }
		public int adId { get; set; }
		public int adCount { get; set; }
		public bool forbidManualMove { get; set; }
		public int forbidSpellType { get; set; }
		public bool forbidSpecialSpell { get; set; }
		/// <summary>
		/// actorInCd is read last, but this class has no BaseActorInCd override, so it is reachable
		/// only through this property.
		/// </summary>
		public bool actorInCd { get; set; }

        /// <summary>
        /// The sequence must match the stored layout exactly. The currency dictionary sits
        /// mid-record, so any miscount shifts everything after it.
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
            timeLimit = buf.ReadFloat();
            pkMode = buf.ReadInt();
            pickRange = buf.ReadInt();
            startPosePosition = buf.ReadUTFString();
            endPosePosition = buf.ReadUTFString();
            // Each bool is a single byte, and non-zero means true.
            mount = buf.ReadByte()!=0;
            level = buf.ReadInt();
            upgradeHeroLevel = buf.ReadInt();
            upgradePower = buf.ReadInt();
            short len_1 = 0;
            // The number of currency pairs is read as a short. Two pairs means four ints follow,
            // key then value each time.
            len_1 = buf.ReadShort();
			if(len_1 > 0)
			{
				PRIZE_CurrencyStruct1 = new Dictionary<int,int>();
				for (int i = 0; i < len_1; i++)
				{
					// The key is read before the value because C# evaluates arguments left to
					// right. A repeated key makes Add throw.
					PRIZE_CurrencyStruct1.Add(buf.ReadInt(),buf.ReadInt());
				}
			}
            COST_item = buf.ReadUTFString();
            maxLevel = buf.ReadInt();
            free = buf.ReadInt();
            addMax = buf.ReadInt();
            challengeMax = buf.ReadInt();
            costType = buf.ReadInt();
            description = buf.ReadUTFString();
            systemId = buf.ReadInt();
            strong = buf.ReadUTFString();
            prizeParam = buf.ReadInt();
            monsterAttrParam_max_hp = buf.ReadUTFString();
            adId = buf.ReadInt();
            adCount = buf.ReadInt();
            forbidManualMove = buf.ReadByte()!=0;
            forbidSpellType = buf.ReadInt();
            forbidSpecialSpell = buf.ReadByte()!=0;
            actorInCd = buf.ReadByte()!=0;
			// Returns id, read first.
			return id;
        }

    }
}
