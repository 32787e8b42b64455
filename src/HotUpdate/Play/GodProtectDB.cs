/*
 * Decodes one guardian row from a byte buffer as a flat sequence of ints, floats and UTF strings,
 * with no counted tables. Many values, such as open conditions, energy, lock costs and the quality
 * pool, are kept as raw strings and not parsed here. Read consumes fields strictly in declaration
 * order and returns the id.
 */
using LitJson;

namespace HotUpdate.Play
{
	/// <summary>
	/// 神魔护卫代配表
	/// 注意：json生成的代码，请勿修改
	/// 自动生成的代码，可根据需求手动修改
	/// </summary>
	public class GodProtectDB : IDB
	{

        public int id { get; set;}
		public string name { get; set;}
		public int model { get; set;}
		public float modelScale { get; set;}
		public string uiModelPos { get; set;}
		public int wuxing { get; set;}
		public int openConditionType { get; set;}
		public string openConditionValue { get; set;}
		public string openDesc { get; set;}
		/// <summary>
		/// 每秒回复能量数值
		/// </summary>
		public string perEnergy { get; set;}
		/// <summary>
		/// 每次技能释放增加当前能量值点
		/// </summary>
		public int actorChangeAddEnergy { get; set;}
		/// <summary>
		/// 神魔跟随速度
		/// </summary>
		public int ATTR_move_speed { get; set;}
		public int energyMax { get; set;}
		/// <summary>
		/// 4个技能用同一个CD
		/// </summary>
		public int fightCd { get; set;}
		public int walkSpeed { get; set;}
		public string itemicon { get; set;}
		public string headIcon { get; set;}
		public string shareIcon { get; set;}
		public float shareBlackIconScale { get; set;}
		public string shareBlackIcon { get; set;}
		public string skillAppearBg { get; set;}
		public string skillAppearTip { get; set;}
		public string skillAppearIcon { get; set;}
		public int appearEffectId { get; set;}
		public int cultivateMaxCount { get; set;}
		public string cultivateOpenCondition { get; set;}
		/// <summary>
		/// 重新10开筛选规则
		/// </summary>
		public string LOCK_COST_0_item { get; set;}
		public string LOCK_COST_1_item { get; set;}
		public string LOCK_COST_2_item { get; set;}
		public string LOCK_COST_3_item { get; set;}
		public string LOCK_COST_4_item { get; set;}
		public string LOCK_COST_5_item { get; set;}
		public string LOCK_COST_6_item { get; set;}
		/// <summary>
		/// 随机紫色初始属性
		/// </summary>
		public string qualityPool { get; set;}

		public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
			name = buf.ReadUTFString();
			model = buf.ReadInt();
			// modelScale is read as a float between int and string fields; the writer must use the
			// same float width that ReadFloat expects.
			modelScale = buf.ReadFloat();
			uiModelPos = buf.ReadUTFString();
			wuxing = buf.ReadInt();
			openConditionType = buf.ReadInt();
			openConditionValue = buf.ReadUTFString();
			openDesc = buf.ReadUTFString();
			// Kept as a string even though it describes an amount per second, so it arrives
			// unparsed.
			perEnergy = buf.ReadUTFString();
			actorChangeAddEnergy = buf.ReadInt();
			ATTR_move_speed = buf.ReadInt();
			energyMax = buf.ReadInt();
			fightCd = buf.ReadInt();
			walkSpeed = buf.ReadInt();
			itemicon = buf.ReadUTFString();
			headIcon = buf.ReadUTFString();
			shareIcon = buf.ReadUTFString();
			shareBlackIconScale = buf.ReadFloat();
			shareBlackIcon = buf.ReadUTFString();
			skillAppearBg = buf.ReadUTFString();
			skillAppearTip = buf.ReadUTFString();
			skillAppearIcon = buf.ReadUTFString();
			appearEffectId = buf.ReadInt();
			cultivateMaxCount = buf.ReadInt();
			cultivateOpenCondition = buf.ReadUTFString();
			LOCK_COST_0_item = buf.ReadUTFString();
			LOCK_COST_1_item = buf.ReadUTFString();
			LOCK_COST_2_item = buf.ReadUTFString();
			LOCK_COST_3_item = buf.ReadUTFString();
			LOCK_COST_4_item = buf.ReadUTFString();
			LOCK_COST_5_item = buf.ReadUTFString();
			LOCK_COST_6_item = buf.ReadUTFString();
			qualityPool = buf.ReadUTFString();
		    // Returns the id once all thirty-four fields have been read.
		    return this.id;
		}
	}
}
