/*
 * Defines an item kind for magic weapons. Read fills ItemBaseDB fields, skips one unnamed int, and
 * then reads magicWeaponId as the last value.
 */
namespace HotUpdate.Play
{
public class   MagicWeaponItmeDB:ItemBaseDB
{
	public MagicWeaponItmeDB()
	{
		this.itemType = ItemType.MagicWeapon;
	}

	public   int magicWeaponId { get; set; }
	public  override int Read(ByteBuf buf)
	{
		    id = buf.ReadInt();
		    name = buf.ReadUTFString();
		    maxCount = buf.ReadInt();
		    isShowToBag = buf.ReadInt();
		    label = buf.ReadInt();
		    quality = buf.ReadInt();
		    icon = buf.ReadUTFString();
		    middleIcon = buf.ReadUTFString();
		    shopIcon = buf.ReadUTFString();
		    dropModel = buf.ReadInt();
		    useDescribe = buf.ReadUTFString();
		    flyTargetType = buf.ReadInt();
		    // This int follows flyTargetType and is discarded so that sourceDescribe lines up.
		    buf.ReadInt();
		    sourceDescribe = buf.ReadUTFString();
		    available = buf.ReadInt();
		    jumpWay = buf.ReadInt();
		    jumpParam = buf.ReadUTFString();
		    sellPrice = buf.ReadInt();
		    discardable = buf.ReadInt();
		    directUse = buf.ReadByte() != 0;
		    isSellable = buf.ReadByte() != 0;
		    chatShow = buf.ReadInt();
		    depot = buf.ReadInt();
		    putToShareStashBound = buf.ReadInt();
		    specialTips = buf.ReadInt();
		    system = buf.ReadInt();
		    isShowPopRollTip = buf.ReadInt();
		    isOpenLackTips = buf.ReadByte() != 0;
		    commodityId = buf.ReadUTFString();
		    // magicWeaponId is the final field, read after commodityId.
		    magicWeaponId = buf.ReadInt();
		 return id;
	}


}
}
