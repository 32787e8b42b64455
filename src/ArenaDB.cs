/*
 * Holds one arena configuration row. Read decodes it from a ByteBuf and returns id.
 */
using HotUpdate;
/// <summary>
/// 竞技场配置
/// </summary>
 public class ArenaDB  : IDB
{
	public int id{ get;  set;} // 编号
	public string seasonTimes{ get;  set;} // 赛季持续时间
	public int freeRefreshTimes{ get;  set;} // 免费刷新次数
	public int addRefreshMax{ get;  set;} // 刷新最大追加值
	public int refreshCountValueType{ get;  set;} // 刷新消耗次数表达式
	public string refreshCostCount{ get;  set;} // 刷新消耗次数
	public int buyCountValueType{ get;  set;} // 购买次数消耗额度表达式
	public string buyCostCount{ get;  set;} // 购买次数消耗
	public int adId{ get;  set;} // 广告ID     (删除对应广告表ID)
	public int adCount{ get;  set;} // 广告可获得次数     (删除广告可获得次数)
	public int challengePrizeCount{ get;  set;} // 积分奖励值
	public string challengePrize{ get;  set;} // 积分奖励
	public string bigTitle{ get;  set;} // 大标题
	public string smallTitle{ get;  set;} // 小标题
	public string backgroud{ get;  set;} // 背景
	public string mask{ get;  set;} // 遮罩
	/// <summary>
	/// Read sets only some properties. freeRefreshTimes, addRefreshMax, refreshCountValueType and
	/// refreshCostCount are not assigned here and keep their defaults of 0 or null.
	/// buyCountValueType follows seasonTimes directly in the buffer.
	/// </summary>
	public int Read(ByteBuf buf)
	{
		id = buf.ReadInt();
		seasonTimes = buf.ReadUTFString();
		buyCountValueType = buf.ReadInt();
		buyCostCount = buf.ReadUTFString();
		adId = buf.ReadInt();
		adCount = buf.ReadInt();
		challengePrizeCount = buf.ReadInt();
		challengePrize = buf.ReadUTFString();
		bigTitle = buf.ReadUTFString();
		smallTitle = buf.ReadUTFString();
		backgroud = buf.ReadUTFString();
		mask = buf.ReadUTFString();
		return id;
	}
}
