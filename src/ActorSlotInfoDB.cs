/*
 * Holds one battle companion slot row of one int and two UTF strings. Read decodes them in order
 * and returns cell as the key.
 */
using HotUpdate;
/// <summary>
/// 战斗陪战槽数量表
/// </summary>
 public class ActorSlotInfoDB  : IDB
{
	public int cell{ get;  set;} // 格子
	public string races{ get;  set;} // 种族限制
	public string openCondition{ get;  set;} // 开启条件
	public int Read(ByteBuf buf)
	{
		cell = buf.ReadInt();
		races = buf.ReadUTFString();
		openCondition = buf.ReadUTFString();
		return cell;
	}
}
