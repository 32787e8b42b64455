/*
 * Holds one equipment score row and fills it from a byte buffer by reading four ints in a fixed
 * order, returning the id it read.
 */
using LitJson;

namespace HotUpdate.Play
{
	/// <summary>
	/// 装备评分、评级、完美属性 系数
	/// 注意：json生成的代码，请勿修改
	/// 自动生成的代码，可根据需求手动修改
	/// </summary>
	public class EquipAttrScoreDB : IDB
	{

        public int id { get; set;}
		public int quality { get; set;}
		public int per { get; set;}
		public int isExcellent { get; set;}

		public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
			quality = buf.ReadInt();
			per = buf.ReadInt();
			isExcellent = buf.ReadInt();
		    return this.id;
		}
	}
}
