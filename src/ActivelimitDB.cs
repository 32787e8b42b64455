/*
 * Holds one row of activity opening limit configuration, decoded by Read from a ByteBuf. Fields
 * are read strictly in the buffer's order, and each of the two time lists is prefixed by a short
 * count. Read returns id so a caller can key the row by it.
 */
using HotUpdate;
/// <summary>
/// 活动开启限制配置
/// </summary>
 public class ActivelimitDB  : IDB
{
	public int id{ get;  set;} // 编号
	public int type{ get;  set;} // 类型
	public string name{ get;  set;} // 活动名
	public int funcOpenId{ get;  set;} // 功能开启表ID
	public int levelLimit{ get;  set;} // 等级限制
	public string mainIcon{ get;  set;} // 入口按钮图
	public string form{ get;  set;} // 活动入口形态
	public string rewardtype{ get;  set;} // 展示奖励类型
	public int order{ get;  set;} // 活动展示顺序
	/// <summary>
	/// Stays null, not an empty array, when the buffer's count for this list is zero or negative.
	/// The same holds for startTime.
	/// </summary>
	public string []signUpTime{ get;  set;} // 报名时间
	public int signUpDuration{ get;  set;} // 报名持续时间（分钟）
	public int noticeTime{ get;  set;} // 活动预告时间（分钟）
	public string []startTime{ get;  set;} // 活动开始时间
	public int duration{ get;  set;} // 活动持续时间（分钟）
	public string rewardShow{ get;  set;} // 活动奖励内容
	public string describe{ get;  set;} // 活动描述
	public string openSystemTips{ get;  set;} // 开限制通告
	public string closeSystemTips{ get;  set;} // 闭限制通告
	public string title1{ get;  set;} // 1
	public string title2{ get;  set;} // 2
	public int vigor{ get;  set;} // 活力
	public int times{ get;  set;} // 次数
	public int messagePush{ get;  set;} // 活动推送
	/// <summary>
	/// Every read advances the buffer, so reordering or skipping one field here shifts all later
	/// values.
	/// </summary>
	public int Read(ByteBuf buf)
	{
		id = buf.ReadInt();
		type = buf.ReadInt();
		name = buf.ReadUTFString();
		funcOpenId = buf.ReadInt();
		levelLimit = buf.ReadInt();
		mainIcon = buf.ReadUTFString();
		form = buf.ReadUTFString();
		rewardtype = buf.ReadUTFString();
		order = buf.ReadInt();
		// A short count precedes the strings. A count of zero or less reads no strings, so the
		// next int read is signUpDuration and signUpTime keeps its prior value.
		var count1 = buf.ReadShort();
		if( count1 > 0)
		{
			signUpTime = new string[count1];
			for(var i = 0; i < count1; i++) 
			{
				signUpTime[i] = buf.ReadUTFString();
			}
		}
		signUpDuration = buf.ReadInt();
		noticeTime = buf.ReadInt();
		// Same layout as signUpTime: short count, then that many UTF strings, with duration read
		// right after.
		var count2 = buf.ReadShort();
		if( count2 > 0)
		{
			startTime = new string[count2];
			for(var i = 0; i < count2; i++) 
			{
				startTime[i] = buf.ReadUTFString();
			}
		}
		duration = buf.ReadInt();
		rewardShow = buf.ReadUTFString();
		describe = buf.ReadUTFString();
		openSystemTips = buf.ReadUTFString();
		closeSystemTips = buf.ReadUTFString();
		title1 = buf.ReadUTFString();
		title2 = buf.ReadUTFString();
		vigor = buf.ReadInt();
		times = buf.ReadInt();
		messagePush = buf.ReadInt();
		return id;
	}
}
