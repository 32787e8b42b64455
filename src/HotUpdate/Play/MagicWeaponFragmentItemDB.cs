/*
 * Defines an item kind for magic weapon fragments. Read fills the ItemBaseDB fields in this
 * layout's order, including one int that no field stores.
 */
namespace HotUpdate.Play
{
public class   MagicWeaponFragmentItemDB:ItemBaseDB
{
	public MagicWeaponFragmentItemDB()
	{
		this.itemType = ItemType.MagicWeaponFragment;
	}

	public  override int Read(ByteBuf buf)
	{
		    id = buf.ReadInt();
		    name = buf.ReadUTFString();
		    // This int is read and dropped so that maxCount and the fields after it stay aligned.
		    buf.ReadInt();
		    maxCount = buf.ReadInt();
		    isShowToBag = buf.ReadInt();
		    label = buf.ReadInt();
		    quality = buf.ReadInt();
		    icon = buf.ReadUTFString();
		    middleIcon = buf.ReadUTFString();
		    shopIcon = buf.ReadUTFString();
		    dropModel = buf.ReadInt();
		    useDescribe = buf.ReadUTFString();
		    // flyTargetType comes between useDescribe and sourceDescribe in this layout.
		    flyTargetType = buf.ReadInt();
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
		 // Returns the id read first.
		 return id;
	}


}
}
