/*
 * Defines one stage row as a MapBaseDB: the constructor sets base defaults, GetId maps a stage
 * number to a map id, and the Base overrides expose this row's own properties to code written
 * against the base type. Read fills those properties from the buffer in a fixed order, including
 * bytes turned into bools and two counted currency tables. Until Read runs, every Base getter
 * returns the property default: zero, false or null.
 */
using System.Collections.Generic;
using LitJson;

namespace HotUpdate.Play
{
	/// <summary>
	/// 关卡配置
	/// 注意：json生成的代码，请勿修改
	/// 自动生成的代码，可根据需求手动修改
	/// </summary>
	public class MoneyMouseMountainDB : MapBaseDB
	{
		public MoneyMouseMountainDB():base()
		{
			// The base constructor runs first, so these assignments replace whatever it set for
			// type and IsMapMontage.
			type              = 31;
			IsMapMontage      = false;
		}

		/// <summary>
		/// 钱鼠山关卡地图ID：从 201000 开始按序号递增
		/// </summary>
		public static int GetId(int id)
		{
			// Maps stage numbers starting at 1 to consecutive ids: 1 gives 201000, 5 gives 201004,
			// and 0 would give 200999.
			return 201000 + id - 1;
		}

		public override int BaseID
		{
			get { return id;}
		}

		public override string BaseName
		{
			get { return name;}
		}

		public override string BaseMap
		{
			get { return map;}
		}

		public override int BaseDungeonType
		{
			get { return dungeonType;}
		}

		public override int BaseTaskID
		{
			get { return taskID;}
		}

		public override int BaseMonsterID
		{
			get { return monsterID;}
		}

		public override int BaseMinLevel
		{
			get { return minLevel;}
		}

		public override int BaseRotation
		{
			get { return rotation;}
		}

		public override bool IsSingleInstanceZones
		{
			// Fixed to true for every row; nothing read from the buffer changes it.
			get { return true;}
		}

		public override int BasePickRange
		{
			get { return pickRange;}
		}

		public override string BaseSound
		{
			get { return sound;}
		}

		public override int BaseForbidSpellType
		{
			get { return forbidSpellType;}
		}

		public override bool BaseActorInCd
		{
			get { return actorInCd;}
		}

		public override string BaseStrong
		{
			get { return strong;}
		}

		public override int BaseSystemId
		{
			get { return systemId;}
		}

		public override Dictionary<int, int> BasePRIZE_CurrencyStruct1
		{
			// Returns the dictionary object itself, so changes made through the base getter show
			// up on this row; it is null when the prize count was zero or below.
			get { return PRIZE_CurrencyStruct1;}
		}

		public override string BaseMonsterAttrParam_max_hp
		{
			get { return monsterAttrParam_max_hp;}
		}

        public int id { get; set;}
		public string name { get; set;}
		public string map { get; set;}
		public int dungeonType { get; set;}
		public int taskID { get; set;}
		public int rotation { get; set;}
		public string movie { get; set;}
		public string sound { get; set;}
		public int minLevel { get; set;}
		public int monsterID { get; set;}
		public float timeLimit { get; set;}
		public int pkMode { get; set;}
		public int pickRange { get; set;}
		public string startPosePosition { get; set;}
		public string endPosePosition { get; set;}
		public bool mount { get; set;}
		/// <summary>
		/// 钱鼠山等级阶段
		/// </summary>
		public int level { get; set;}
		/// <summary>
		/// 钱鼠山关卡升级消耗-角色等级
		/// </summary>
		public int upgradeHeroLevel { get; set;}
		/// <summary>
		/// 钱鼠山关卡升级消耗-伙伴战力
		/// </summary>
		public int upgradePower { get; set;}
		public Dictionary<int, int> PRIZE_CurrencyStruct1 { get; set;}
		public string prizeParam { get; set;}
		public Dictionary<int, int> PRIZE_HURT_CurrencyStruct1 { get; set;}
		public string hurtPrizeParam { get; set;}
		public string monsterAttrParam_max_hp { get; set;}
		public string description { get; set;}
		public int systemId { get; set;}
		public string strong { get; set;}
		public bool forbidManualMove { get; set;}
		public int forbidSpellType { get; set;}
		public bool forbidSpecialSpell { get; set;}
		public bool actorInCd { get; set;}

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
			monsterID = buf.ReadInt();
			timeLimit = buf.ReadFloat();
			pkMode = buf.ReadInt();
			pickRange = buf.ReadInt();
			startPosePosition = buf.ReadUTFString();
			endPosePosition = buf.ReadUTFString();
			// Any nonzero byte becomes true; only 0 gives false.
			mount = buf.ReadByte()!=0;
			level = buf.ReadInt();
			upgradeHeroLevel = buf.ReadInt();
			upgradePower = buf.ReadInt();
			
			short PRIZE_CurrencyStruct1Count = buf.ReadShort();
			if (PRIZE_CurrencyStruct1Count > 0)
			{
			    PRIZE_CurrencyStruct1 = new Dictionary<int, int>();
				for (int i = 0; i < PRIZE_CurrencyStruct1Count; ++i) 
	            {
	                // Key then value, by left-to-right argument order; a duplicate key makes Add
	                // throw.
	                PRIZE_CurrencyStruct1.Add(buf.ReadInt(), buf.ReadInt());
	            }
			}
			prizeParam = buf.ReadUTFString();
			
			// The hurt prize table has the same int-pair layout but comes after prizeParam, so the
			// first table's count decides where this count is read.
			short PRIZE_HURT_CurrencyStruct1Count = buf.ReadShort();
			if (PRIZE_HURT_CurrencyStruct1Count > 0)
			{
			    PRIZE_HURT_CurrencyStruct1 = new Dictionary<int, int>();
				for (int i = 0; i < PRIZE_HURT_CurrencyStruct1Count; ++i) 
	            {
	                PRIZE_HURT_CurrencyStruct1.Add(buf.ReadInt(), buf.ReadInt());
	            }
			}
			hurtPrizeParam = buf.ReadUTFString();
			monsterAttrParam_max_hp = buf.ReadUTFString();
			description = buf.ReadUTFString();
			systemId = buf.ReadInt();
			strong = buf.ReadUTFString();
			forbidManualMove = buf.ReadByte()!=0;
			forbidSpellType = buf.ReadInt();
			forbidSpecialSpell = buf.ReadByte()!=0;
			// The last four reads mix bytes and an int; these bools also follow the
			// nonzero-is-true rule.
			actorInCd = buf.ReadByte()!=0;
		    return this.id;
		}
	}
}
