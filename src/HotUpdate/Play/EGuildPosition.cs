/*
 * Members valued 0 to 2, with Member as the default 0 value.
 */
namespace HotUpdate.Play
{
//公会-职位
public enum EGuildPosition
{

	Member = 0,
	LEADER = 1,
	SUB_LEADER = 2,
}
}
