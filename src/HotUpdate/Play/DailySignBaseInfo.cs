/*
 * Struct of three ints, loop, group and day, all 0 by default.
 */
namespace HotUpdate.Play
{
public struct DailySignBaseInfo
{
	public int loop;
	public int group;
	public int day;
}
}
