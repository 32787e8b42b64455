/*
 * Message codes for the chat module, with C2S codes 0 to 8 and S2C codes 0 to 21 counted
 * separately. A value such as 5 therefore names both C2S_CHAT_GROUP_INVITE and
 * S2C_CHAT_GROUP_ENTER, and only the direction tells them apart. Each request is listed next to
 * the replies that share its stem.
 */
namespace HotUpdate.Play
{
public static class ChatCMD
{
	public const int MOD_ID = 15;
	public const int C2S_CHAT_DATA = 0;
	public const int S2C_CHAT_DATA_ERR = 0;
	public const int S2C_CHAT_DATA = 1;
	public const int C2S_CHAT = 1;
	public const int S2C_CHAT_ERR = 2;
	public const int S2C_CHAT_OK = 3;
	public const int S2C_CHAT_GROUP_ERR = 4;
	/// <summary>
	/// S2C codes 5 to 8, 20 and 21 share no stem with any C2S request.
	/// </summary>
	public const int S2C_CHAT_GROUP_ENTER = 5;
	public const int S2C_CHAT_GROUP_LEAVE = 6;
	public const int S2C_CHAT_GROUP_MEMBER_ENTER = 7;
	public const int S2C_CHAT_GROUP_MEMBER_LEAVE = 8;
	public const int C2S_CHAT_GROUP_LIST_GET = 2;
	public const int S2C_CHAT_GROUP_LIST_GET_OK = 9;
	public const int C2S_CHAT_GROUP_GET = 3;
	public const int S2C_CHAT_GROUP_GET_ERR = 10;
	public const int S2C_CHAT_GROUP_GET_OK = 11;
	public const int C2S_CHAT_GROUP_CREATE = 4;
	public const int S2C_CHAT_GROUP_CREATE_ERR = 12;
	public const int S2C_CHAT_GROUP_CREATE_OK = 13;
	public const int C2S_CHAT_GROUP_INVITE = 5;
	public const int S2C_CHAT_GROUP_INVITE_ERR = 14;
	public const int S2C_CHAT_GROUP_INVITE_OK = 15;
	public const int C2S_CHAT_GROUP_KICK = 6;
	public const int S2C_CHAT_GROUP_KICK_ERR = 16;
	public const int S2C_CHAT_GROUP_KICK_OK = 17;
	public const int C2S_CHAT_GROUP_LEAVE = 7;
	public const int S2C_CHAT_GROUP_LEAVE_ERR = 18;
	public const int S2C_CHAT_GROUP_LEAVE_OK = 19;
	public const int S2C_CHAT_MEMBER_OFFLINE_CHANGE = 20;
	public const int S2C_CHAT_SHUT_UP_CHANGED = 21;
	/// <summary>
	/// C2S_CHAT_PRIVATE_DELETE has no S2C code with its stem in this class.
	/// </summary>
	public const int C2S_CHAT_PRIVATE_DELETE = 8;
}
}
