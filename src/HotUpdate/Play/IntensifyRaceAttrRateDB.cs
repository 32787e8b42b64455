using HotUpdate.Play;
namespace HotUpdate.Play{
/// <summary>
/// Attribute factor per race and equip type, keyed by id.
/// </summary>
public class   IntensifyRaceAttrRateDB: IDB
{
	/// <summary>
	/// Id
	/// </summary>
	public   int id { get; set; }
	/// <summary>
	/// 种族
	/// </summary>
	public   int race { get; set; }
	/// <summary>
	/// 装备类型
	/// </summary>
	public   int equipType { get; set; }
	/// <summary>
	/// 装备属性影响系数
	/// </summary>
	public   float attrRate { get; set; }
	/// <summary>
	/// Four fields in order: id, race, equipType, attrRate.
	/// </summary>
	public   int Read(ByteBuf buf)
	{
		    id = buf.ReadInt();
		    race = buf.ReadInt();
		    equipType = buf.ReadInt();
		    attrRate = buf.ReadFloat();
		 return id;
	}


}
}
