/*
 * Base for decoration collection rows: it declares the count and the int attribute fields, and
 * subclasses supply the Read that fills them.
 */
namespace HotUpdate.Play
{
	public partial class DecorationCollectDB:IDB
	{

		public int id    {
			get;
			set;
		}
		public int count    {
			get;
			set;
		}
		/// <summary>
		/// Each attribute field is a plain int; subclass Reads assign them in data order, which is
		/// not the declaration order here.
		/// </summary>
		public int ATTR_max_hp    {
			get;
			set;
		}
		public int ATTR_max_hp_per_all    {
			get;
			set;
		}
		/// <summary>
		/// BubbleCollectDB and PhotoFrameCollectDB do not assign this field; their third attribute
		/// column goes to ATTR_attack_per_all.
		/// </summary>
		public int ATTR_attack    {
			get;
			set;
		}
		public int ATTR_attack_speed    {
			get;
			set;
		}
		public int ATTR_defense    {
			get;
			set;
		}
		public int ATTR_defense_per_all    {
			get;
			set;
		}
		public int ATTR_hit    {
			get;
			set;
		}
		public int ATTR_miss    {
			get;
			set;
		}
		public int ATTR_crit    {
			get;
			set;
		}
		public int ATTR_crit_rate    {
			get;
			set;
		}
		public int ATTR_crit_multiple    {
			get;
			set;
		}
		public int ATTR_move_speed    {
			get;
			set;
		}
		public int ATTR_crit_anti    {
			get;
			set;
		}
		public int ATTR_crit_anit_rate    {
			get;
			set;
		}
		public int ATTR_hui_xin    {
			get;
			set;
		}
		public int ATTR_hui_xin_anti    {
			get;
			set;
		}
		public int ATTR_damage_jia    {
			get;
			set;
		}
		public int ATTR_damage_jia_per    {
			get;
			set;
		}
		public int ATTR_damage_jian    {
			get;
			set;
		}
		public int ATTR_damage_jian_per    {
			get;
			set;
		}
		public int ATTR_lian_ji    {
			get;
			set;
		}
		public int ATTR_lian_ji_anti    {
			get;
			set;
		}
		public int ATTR_effect_incr    {
			get;
			set;
		}
		public int ATTR_state_hit    {
			get;
			set;
		}
		public int ATTR_state_anti    {
			get;
			set;
		}
		public int ATTR_wuxing_effect    {
			get;
			set;
		}
		public int ATTR_wuxing_effect_anti    {
			get;
			set;
		}
		/// <summary>
		/// Declared last, yet the subclasses read it third, right after ATTR_max_hp_per_all.
		/// </summary>
		public int ATTR_attack_per_all    {
			get;
			set;
		}

		/// <summary>
		/// 每张子表按自己的列顺序覆盖 Read；共用的基类行本身不从数据读取
		/// </summary>
		public virtual int Read(ByteBuf buf)
		{
			// Reached when Read is called on a plain DecorationCollectDB or on a subclass without
			// its own override; the message names the runtime type.
			throw new System.NotSupportedException(GetType().Name + " 的行由子表读取");
		}
    }
}
