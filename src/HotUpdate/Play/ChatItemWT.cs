/*
 * Value type holding a chat channel type, spindex, str and cd.
 */
namespace HotUpdate.Play
{
public struct ChatItemWT
{
	public ChatEnums.ChatChannelType mType;
	public int spindex;
	public string str;
	public ChatItemData cd;
}
}
