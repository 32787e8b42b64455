/*
 * Holds one row with an id, a sysId, two strings and an itemId. Read fills them in that exact
 * order.
 */
using HotUpdate.Play;
namespace HotUpdate.Play{
public class   LowOnHookDB: IDB
{
	public   int id { get; set; }
	public   int sysId { get; set; }
	public   string des { get; set; }
	public   string iconRes { get; set; }
	/// <summary>
	/// item 表的ID
	/// </summary>
	public   int itemId { get; set; }
	public   int Read(ByteBuf buf)
	{
		    id = buf.ReadInt();
		    sysId = buf.ReadInt();
		    des = buf.ReadUTFString();
		    iconRes = buf.ReadUTFString();
		    itemId = buf.ReadInt();
		 return id;
	}


}
}
