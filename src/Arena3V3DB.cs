/*
 * Holds the 3v3 arena settings row: six ints decoded in order from a ByteBuf by Read, which
 * returns id as the key. timeLimit is in minutes and reviveDelay in seconds.
 */
using HotUpdate;
/// <summary>
/// 3v3竞技场配置
/// </summary>
 public class Arena3V3DB  : IDB
{
	public int id{ get;  set;} // 编号
	public int enterDelay{ get;  set;} // 入场延时
	public int fightDelay{ get;  set;} // 开战延时
	public int timeLimit{ get;  set;} // 时间限制（分钟）
	public int diffSection{ get;  set;} // 1段位差距
	public int reviveDelay{ get;  set;} // 自动复活延迟（秒）
	public int Read(ByteBuf buf)
	{
		id = buf.ReadInt();
		enterDelay = buf.ReadInt();
		fightDelay = buf.ReadInt();
		timeLimit = buf.ReadInt();
		diffSection = buf.ReadInt();
		reviveDelay = buf.ReadInt();
		return id;
	}
}
