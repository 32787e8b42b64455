using HotUpdate.Play;
namespace HotUpdate.Play{
/// <summary>
/// Only quality and attrRate are filled by Read. costItemParam1, costItemParam2 and costSilver keep
/// 0.
/// </summary>
public class   IntensifyQualityRateDB: IDB
{
	/// <summary>
	/// 强化装备品质
	/// </summary>
	public   int quality { get; set; }
	/// <summary>
	/// 消耗道具系数1
	/// </summary>
	public   float costItemParam1 { get; set; }
	/// <summary>
	/// 消耗道具系数2
	/// </summary>
	public   float costItemParam2 { get; set; }
	/// <summary>
	/// 强化消耗银币系数
	/// </summary>
	public   float costSilver { get; set; }
	public   float attrRate { get; set; }
	public   int Read(ByteBuf buf)
	{
		    // quality is read first and returned as the key.
		    quality = buf.ReadInt();
		    attrRate = buf.ReadFloat();
		 return quality;
	}


}
}
