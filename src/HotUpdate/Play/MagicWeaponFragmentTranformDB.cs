/*
 * Holds one row with four ints. Read fills them in the order id, quality, count, itemId.
 */
using HotUpdate.Play;
namespace HotUpdate.Play{
public class   MagicWeaponFragmentTranformDB: IDB
{
	public   int id { get; set; }
	public   int quality { get; set; }
	public   int count { get; set; }
	public   int itemId { get; set; }
	public   int Read(ByteBuf buf)
	{
		    id = buf.ReadInt();
		    quality = buf.ReadInt();
		    count = buf.ReadInt();
		    itemId = buf.ReadInt();
		 return id;
	}


}
}
