/*
 * Reads one survival reward row: id, a condition string, two reward ints, then a short-counted
 * array of item strings. The array is sized to the count and filled in order; a count of zero or
 * below leaves PRIZE_item null instead of empty.
 */
using LitJson;

namespace HotUpdate.Play
{
	/// <summary>
	/// 神魔战场，存活成就奖励
	/// 注意：json生成的代码，请勿修改
	/// 自动生成的代码，可根据需求手动修改
	/// </summary>
	public class GodsWarSurvivalAwardDB : IDB
	{

        public int id { get; set;}
		/// <summary>
		/// 条件
		/// </summary>
		public string condition { get; set;}
		/// <summary>
		/// 银币奖励
		/// </summary>
		public int PRIZE_silver { get; set;}
		/// <summary>
		/// 绑金奖励
		/// </summary>
		public int PRIZE_gold_bound { get; set;}
		/// <summary>
		/// 物品奖励
		/// </summary>
		public string[] PRIZE_item { get; set;}

		public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
			condition = buf.ReadUTFString();
			PRIZE_silver = buf.ReadInt();
			PRIZE_gold_bound = buf.ReadInt();
			
			short PRIZE_itemCount = buf.ReadShort();
			if (PRIZE_itemCount > 0)
			{
				PRIZE_item=new string[PRIZE_itemCount];
				for (int i = 0; i < PRIZE_itemCount; ++i)
				{
					PRIZE_item[i] = buf.ReadUTFString();
				}
			}
		    return this.id;
		}
	}
}
