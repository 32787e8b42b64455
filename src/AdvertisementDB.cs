/*
 * Holds one advertisement row of five ints, decoded in order by Read, which returns id as the key.
 */
using HotUpdate;
/// <summary>
/// 广告表
/// </summary>
 public class AdvertisementDB  : IDB
{
	public int id{ get;  set;} // 编号
	public int type{ get;  set;} // 广告类型
	public int count{ get;  set;} // 次数
	public int cd{ get;  set;} // 广告冷却
	public int businessId{ get;  set;} // 业务类型
	public int Read(ByteBuf buf)
	{
		id = buf.ReadInt();
		type = buf.ReadInt();
		count = buf.ReadInt();
		cd = buf.ReadInt();
		businessId = buf.ReadInt();
		return id;
	}
}
