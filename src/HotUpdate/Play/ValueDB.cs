/*
 * Defines an ItemBaseDB tagged as ValueItem, with type and value. It keeps the base Read, which
 * returns 0 without reading anything.
 */
namespace HotUpdate.Play
{
public class   ValueDB:ItemBaseDB
{
	public ValueDB()
	{
		this.itemType = ItemType.ValueItem;
	}

	public   int type { get; set; }
	public   int value { get; set; }
}
}
