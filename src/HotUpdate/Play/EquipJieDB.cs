/*
 * Reads one row of two ints, id then needLevel, from a byte buffer and returns the id.
 */
using LitJson;

namespace HotUpdate.Play
{
	/// <summary>
	/// 装备阶限表
	/// 注意：json生成的代码，请勿修改
	/// 自动生成的代码，可根据需求手动修改
	/// </summary>
	public class EquipJieDB : IDB
	{

        public int id { get; set;}
		public int needLevel { get; set;}

		public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
			needLevel = buf.ReadInt();
		    return this.id;
		}
	}
}
