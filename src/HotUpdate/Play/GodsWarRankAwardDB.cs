using LitJson;

namespace HotUpdate.Play
{
	/// <summary>
	/// 神魔战场，杀敌榜奖励
	/// 注意：json生成的代码，请勿修改
	/// 自动生成的代码，可根据需求手动修改
	/// </summary>
	public class GodsWarRankAwardDB : IDB
	{

        public int id { get; set;}
		/// <summary>
		/// 名次
		/// </summary>
		public string ranks { get; set;}
		/// <summary>
		/// 银币奖励
		/// </summary>
		public int PRIZE_silver { get; set;}
		/// <summary>
		/// 绑金奖励
		/// </summary>
		public int PRIZE_gold_bound { get; set;}
		/// <summary>
		/// 历史声望奖励
		/// </summary>
		public int PRIZE_prestige { get; set;}
		/// <summary>
		/// 物品奖励
		/// </summary>
		public string[] PRIZE_item { get; set;}

		/// <summary>
		/// The three prize ints come before the counted item array; a count of zero or less leaves
		/// PRIZE_item null.
		/// </summary>
		public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
			ranks = buf.ReadUTFString();
			PRIZE_silver = buf.ReadInt();
			PRIZE_gold_bound = buf.ReadInt();
			PRIZE_prestige = buf.ReadInt();
			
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
