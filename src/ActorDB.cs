/*
 * Holds one row of the actor table, decoded by Read from a ByteBuf as a fixed sequence of ints,
 * UTF strings and floats, with id returned as the key. PassiveSpellTypes parses the passiveSpells
 * string into an int array on first access and keeps that array for later calls.
 */
using HotUpdate;
/// <summary>
/// 角色表
/// </summary>
 public class ActorDB  : IDB
{
	 /// <summary>
	 /// Cache behind PassiveSpellTypes. It is null until the getter first runs.
	 /// </summary>
	 private int[] passiveSpellTypes;
	public int id{ get;  set;} // id
	public string name{ get;  set;} // 名字
	public string extraName{ get;  set;} // 额外名字
	public int race{ get;  set;} // 种族
	public int quality{ get;  set;} // 品质
	public int wuxing{ get;  set;} // 五行属性
	public int levelUpCostItem{ get;  set;} // 升级消耗道具ID
	public int cost{ get;  set;} // 消耗
	public int levelGroup{ get;  set;} // 等级属性组
	public int starGroup{ get;  set;} // 星级属性组
	public int asset{ get;  set;} // 资源id
	public int spiritAsset{ get;  set;} // 灵资源id
	public string activeSpells{ get;  set;} // 怒意技能
	public string passiveSpells{ get;  set;} // 被动技能
	public int crossSpell{ get;  set;} // 跨界技能
	public int walkSpeed{ get;  set;} // 战外移动速度
	public string headIcon{ get;  set;} // 头像图标
	public string head{ get;  set;} // 独立头像
	public string avatar{ get;  set;} // 角色卡牌
	public string avatarBack{ get;  set;} // 角色卡牌背面
	public string shopShow{ get;  set;} // 商店卡牌
	public float avatarY{ get;  set;} // 卡牌Y轴偏移
	public string callshowicon{ get;  set;} // 召唤图标
	public string callShareIcon{ get;  set;} // 召唤获得Boss击破
	public string shareIconBg{ get;  set;} // 分享底图
	public string shareIcon{ get;  set;} // 分享图标
	public string bossKillIcon{ get;  set;} // Boss击破
	public float shareX{ get;  set;} // 分享X偏移
	public float shareY{ get;  set;} // 分享Y偏移
	public int shareOrder{ get;  set;} // 层级
	public int scale{ get;  set;} // 缩放
	public float nameShareX{ get;  set;} // 分享文字X偏移
	public float nameShareY{ get;  set;} // 分享文字Y偏移
	/// <summary>
	/// avatarY and the share offsets are read with ReadFloat and everything else as int or UTF
	/// string. The sequence must mirror the buffer, since each read advances it.
	/// </summary>
	public int Read(ByteBuf buf)
	{
		id = buf.ReadInt();
		name = buf.ReadUTFString();
		extraName = buf.ReadUTFString();
		race = buf.ReadInt();
		quality = buf.ReadInt();
		wuxing = buf.ReadInt();
		levelUpCostItem = buf.ReadInt();
		cost = buf.ReadInt();
		levelGroup = buf.ReadInt();
		starGroup = buf.ReadInt();
		asset = buf.ReadInt();
		spiritAsset = buf.ReadInt();
		activeSpells = buf.ReadUTFString();
		passiveSpells = buf.ReadUTFString();
		crossSpell = buf.ReadInt();
		walkSpeed = buf.ReadInt();
		headIcon = buf.ReadUTFString();
		head = buf.ReadUTFString();
		avatar = buf.ReadUTFString();
		avatarBack = buf.ReadUTFString();
		shopShow = buf.ReadUTFString();
		avatarY = buf.ReadFloat();
		callshowicon = buf.ReadUTFString();
		callShareIcon = buf.ReadUTFString();
		shareIconBg = buf.ReadUTFString();
		shareIcon = buf.ReadUTFString();
		bossKillIcon = buf.ReadUTFString();
		shareX = buf.ReadFloat();
		shareY = buf.ReadFloat();
		shareOrder = buf.ReadInt();
		scale = buf.ReadInt();
		nameShareX = buf.ReadFloat();
		nameShareY = buf.ReadFloat();
		return id;
	}
	/// <summary>
	/// Parses passiveSpells only once. If passiveSpells changes after the first access, the cached
	/// array is not rebuilt, so Read has to run before this property is used.
	/// </summary>
	public int[] PassiveSpellTypes
	{
		get {
			if(passiveSpellTypes == null) 
			{
				// Splits on '='. If the result is null, the next access parses again.
				passiveSpellTypes = StringExtensions.ToIntArr(passiveSpells,'=');
			}
			return passiveSpellTypes;
		}
	}
}
