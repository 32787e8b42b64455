/*
 * Reads one star-level row of five ints, id, level, then attack, defense and max hp values, in
 * that order from the buffer, and returns the id.
 */
using LitJson;

namespace HotUpdate.Play
{
	/// <summary>
	/// 装备升星表
	/// 注意：json生成的代码，请勿修改
	/// 自动生成的代码，可根据需求手动修改
	/// </summary>
	public class EquipStarsDB : IDB
	{

        public int id { get; set;}
		public int level { get; set;}
		public int ATTR_attack { get; set;}
		public int ATTR_defense { get; set;}
		public int ATTR_max_hp { get; set;}

		public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
			level = buf.ReadInt();
			ATTR_attack = buf.ReadInt();
			ATTR_defense = buf.ReadInt();
			ATTR_max_hp = buf.ReadInt();
		    return this.id;
		}
	}
}
