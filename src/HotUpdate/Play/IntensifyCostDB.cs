using HotUpdate.Play;
namespace HotUpdate.Play{
/// <summary>
/// Read consumes no bytes and always returns 0, so every field keeps its default.
/// </summary>
public class   IntensifyCostDB: IDB
{
	/// <summary>
	/// 物品Id
	/// </summary>
	public   int id { get; set; }
	/// <summary>
	/// 品质分段
	/// </summary>
	public   string section { get; set; }
	/// <summary>
	/// 保底消耗道具id
	/// </summary>
	public   int itemId1 { get; set; }
	/// <summary>
	/// 必选消耗道具id
	/// </summary>
	public   int itemId2 { get; set; }
	public   int Read(ByteBuf buf)
	{
		 return 0;
	}


}
}
