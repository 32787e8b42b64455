/*
 * Join-guild modes NON (0), MAIN_DUNGEON_LAYER (1) and REFUSE_ALL (2).
 */
namespace HotUpdate.Play
{
public enum EJoinGuildMode
{

	NON = 0,
	MAIN_DUNGEON_LAYER = 1,
	REFUSE_ALL = 2,
}
}
