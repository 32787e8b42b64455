/*
 * Holds an id, addValue strings and maxValue. Nothing here reads them from a buffer.
 */
using HotUpdate.Play;
namespace HotUpdate.Play{
public class   ItemUseLimitDB
{
	public   int id { get; set; }

	public   string[] addValue { get; set; }
	public   int maxValue { get; set; }
}
}
