/*
 * Describes an item that grants a title. It extends ItemBaseDB with a title id, a pick-up-tip flag
 * and a diy id, and Read fills inherited and own fields together in the buffer's order.
 */
using HotUpdate;
using HotUpdate.Play;
/// <summary>
/// 添加称号的物品
/// </summary>
 public class AddtitleitemDB  : ItemBaseDB
{
	/// <summary>
	/// Every instance is tagged ItemType.AddTitleItem at construction.
	/// </summary>
	public AddtitleitemDB() : base()
	{
		itemType = ItemType.AddTitleItem;
	}
	public int titleId{ get;  set;} // 称号表ID
	public bool ingorePickUpTip{ get;  set;} // 忽略拾取提示
	public int diy{ get;  set;} // DIY积木ID
	public override int Read(ByteBuf buf)
	{
		id = buf.ReadInt();
		name = buf.ReadUTFString();
		titleId = buf.ReadInt();
		isShowToBag = buf.ReadInt();
		maxCount = buf.ReadInt();
		label = buf.ReadInt();
		quality = buf.ReadInt();
		icon = buf.ReadUTFString();
		shopIcon = buf.ReadUTFString();
		dropModel = buf.ReadInt();
		useDescribe = buf.ReadUTFString();
		sourceDescribe = buf.ReadUTFString();
		available = buf.ReadInt();
		sellPrice = buf.ReadInt();
		discardable = buf.ReadInt();
		// Booleans are stored as a single byte, and any nonzero byte reads as true.
		isSellable = buf.ReadByte() != 0;
		chatShow = buf.ReadInt();
		depot = buf.ReadInt();
		putToShareStashBound = buf.ReadInt();
		specialTips = buf.ReadInt();
		directUse = buf.ReadByte() != 0;
		ingorePickUpTip = buf.ReadByte() != 0;
		isShowPopRollTip = buf.ReadInt();
		diy = buf.ReadInt();
		return id;
	}
}
