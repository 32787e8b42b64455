/*
 * Editor-monster module holding only its MOD_ID, 30, and no message codes.
 */
namespace HotUpdate.Play
{
public static class EditorMonsterCMD
{
	public const int MOD_ID = 30;
}
}
