/*
 * Holds one row of activity entry display configuration. Read fills it from a ByteBuf in a fixed
 * order (three ints, five UTF strings, then one int) and returns id as the row's key.
 */
using HotUpdate;
/// <summary>
/// 活动入口配置
/// </summary>
 public class ActiveShowDB  : IDB
{
	public int id{ get;  set;}
	public int activityType{ get;  set;} // 活动类型
	public int type{ get;  set;} // 类型 
	public string title{ get;  set;} // 标题
	public string lineColor{ get;  set;} // 线颜色
	public string describe{ get;  set;} // 描述
	public string Icon{ get;  set;} // 图标
	public string Mask{ get;  set;} // 蒙版图标
	public int funcOpenId{ get;  set;} // 功能开启表ID
	/// <summary>
	/// Each read advances the buffer, so this order must match the data exactly. Moving one line
	/// shifts every later value.
	/// </summary>
	public int Read(ByteBuf buf)
	{
		id = buf.ReadInt();
		activityType = buf.ReadInt();
		type = buf.ReadInt();
		title = buf.ReadUTFString();
		lineColor = buf.ReadUTFString();
		describe = buf.ReadUTFString();
		Icon = buf.ReadUTFString();
		Mask = buf.ReadUTFString();
		funcOpenId = buf.ReadInt();
		return id;
	}
}
