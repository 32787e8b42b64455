/*
 * Holds the integer codes of the guild module, whose module id is 22. The codes form two series,
 * each numbered on its own: C2S names run 0 to 28 and S2C names run 0 to 76, each without gaps or
 * repeats. Because the series overlap, 2 is both C2S_GUILD_CREATE and S2C_GUILD_CREATED, so a
 * value only has meaning together with its series. Most requests are followed by an ERR code and
 * an OK code, and some S2C codes stand alone.
 */
namespace HotUpdate.Play
{
    public static class GuildCMD
	{
		/// <summary>
		/// Module id 22; no other class in this document declares the same value.
		/// </summary>
		public const int MOD_ID = 22;
		/// <summary>
		/// S2C codes 0 to 5 answer no request in this class; the reply codes begin at 6 with the
		/// list reply.
		/// </summary>
		public const int S2C_GUILD_ERR = 0;
		public const int S2C_GUILD_CHANGED = 1;
		public const int S2C_GUILD_CREATED = 2;
		public const int S2C_GUILD_ENTER = 3;
		public const int S2C_GUILD_MEMBER_ENTER = 4;
		public const int S2C_GUILD_MEMBER_LEAVE = 5;
		/// <summary>
		/// List get is the one request with only an OK reply. S2C values keep rising by one in
		/// declaration order, interleaved with the C2S codes.
		/// </summary>
		public const int C2S_GUILD_LIST_GET = 0;
		public const int S2C_GUILD_LIST_GET_OK = 6;
		public const int C2S_GUILD_GET = 1;
		public const int S2C_GUILD_GET_ERR = 7;
		public const int S2C_GUILD_GET_OK = 8;
		public const int C2S_GUILD_CREATE = 2;
		public const int S2C_GUILD_CREATE_ERR = 9;
		public const int S2C_GUILD_CREATE_OK = 10;
		public const int C2S_GUILD_APPLY = 3;
		public const int S2C_GUILD_APPLY_ERR = 11;
		public const int S2C_GUILD_APPLY_OK = 12;
		public const int C2S_GUILD_APPLY_GET = 4;
		public const int S2C_GUILD_APPLY_GET_ERR = 13;
		public const int S2C_GUILD_APPLY_GET_OK = 14;
		/// <summary>
		/// Apply req (15) has no C2S code with the same stem and falls between the apply-get
		/// replies and the approve request.
		/// </summary>
		public const int S2C_GUILD_APPLY_REQ = 15;
		public const int C2S_GUILD_APPLY_REQ_APPROVE = 5;
		public const int S2C_GUILD_APPLY_REQ_APPROVE_ERR = 16;
		public const int S2C_GUILD_APPLY_REQ_APPROVE_OK = 17;
		public const int C2S_GUILD_INVITE = 6;
		public const int S2C_GUILD_INVITE_ERR = 18;
		public const int S2C_GUILD_INVITE_OK = 19;
		public const int S2C_GUILD_INVITE_REQ = 20;
		/// <summary>
		/// Invite reply is the one request here with an ERR code and no OK code.
		/// </summary>
		public const int C2S_GUILD_INVITE_REQ_REPLY = 7;
		public const int S2C_GUILD_INVITE_REQ_REPLY_ERR = 21;
		public const int C2S_GUILD_LEAVE = 8;
		public const int S2C_GUILD_LEAVE_ERR = 22;
		public const int S2C_GUILD_LEAVE_OK = 23;
		/// <summary>
		/// The replies to announcement edit are 27 and 28, declared after the kick replies 24 to
		/// 26, so they do not sit next to their request value 9.
		/// </summary>
		public const int C2S_GUILD_ANNOUNCEMENT_EDIT = 9;
		public const int C2S_GUILD_KICK = 10;
		public const int S2C_GUILD_KICK_ERR = 24;
		public const int S2C_GUILD_KICK_OK = 25;
		public const int S2C_GUILD_BE_KICKED_OUT = 26;
		public const int S2C_GUILD_ANNOUNCEMENT_EDIT_ERR = 27;
		public const int S2C_GUILD_ANNOUNCEMENT_EDIT_OK = 28;
		public const int S2C_GUILD_ANNOUNCEMENT_CHANGED = 29;
		public const int C2S_GUILD_DECLARATION_EDIT = 11;
		public const int S2C_GUILD_DECLARATION_EDIT_ERR = 30;
		public const int S2C_GUILD_DECLARATION_EDIT_OK = 31;
		public const int C2S_GUILD_JOIN_SET = 12;
		public const int S2C_GUILD_JOIN_SET_ERR = 32;
		public const int S2C_GUILD_JOIN_SET_OK = 33;
		public const int C2S_GUILD_APPOINT = 13;
		public const int S2C_GUILD_APPOINT_ERR = 34;
		public const int S2C_GUILD_APPOINT_OK = 35;
		public const int S2C_GUILD_POSITION_CHANGED = 36;
		public const int S2C_GUILD_MEMBER_POSITION_CHANGED = 37;
		public const int C2S_GUILD_LEADER_CHANGE = 14;
		public const int S2C_GUILD_LEADER_CHANGE_ERR = 38;
		public const int S2C_GUILD_LEADER_CHANGE_OK = 39;
		public const int S2C_GUILD_LEADER_CHANGED = 40;
		/// <summary>
		/// Contribute adds two update codes, 43 and 44, after its ERR and OK replies.
		/// </summary>
		public const int C2S_GUILD_CONTRIBUTE = 15;
		public const int S2C_GUILD_CONTRIBUTE_ERR = 41;
		public const int S2C_GUILD_CONTRIBUTE_OK = 42;
		public const int S2C_GUILD_HERO_CONTRIBUTE_UPDATE = 43;
		public const int S2C_GUILD_MONEY_AND_RESOURCECOUNT_UPDATE = 44;
		public const int C2S_GUILD_GET_INFO = 16;
		public const int S2C_GUILD_GET_INFO_ERR = 45;
		public const int S2C_GUILD_GET_INFO_OK = 46;
		public const int C2S_GUILD_LEVEL_UPGRADE = 17;
		public const int S2C_GUILD_LEVEL_UPGRADE_ERR = 47;
		public const int S2C_GUILD_LEVEL_UPGRADE_OK = 48;
		public const int S2C_GUILD_LEVEL_CHANGED = 49;
		public const int C2S_GUILD_SHOP_UPGRADE = 18;
		public const int S2C_GUILD_SHOP_UPGRADE_ERR = 50;
		public const int S2C_GUILD_SHOP_UPGRADE_OK = 51;
		public const int S2C_GUILD_SHOP_CHANGE = 52;
		public const int C2S_GUILD_DISSOLVE = 19;
		public const int S2C_GUILD_DISSOLVE_ERR = 53;
		public const int S2C_GUILD_DISSOLVE_OK = 54;
		public const int S2C_GUILD_DISSOLVE_WARN = 55;
		/// <summary>
		/// Impeach maps to five S2C codes, 56 to 60, the most for any request in this class.
		/// </summary>
		public const int C2S_GUILD_IMPEACH = 20;
		public const int S2C_GUILD_IMPEACH_ERR = 56;
		public const int S2C_GUILD_IMPEACH_OK = 57;
		public const int S2C_GUILD_IMPEACH_BROADCAST = 58;
		public const int S2C_GUILD_IMPEACHED = 59;
		public const int S2C_GUILD_IMPEACH_FAIL = 60;
		public const int C2S_GUILD_RANDOM = 21;
		public const int S2C_GUILD_RANDOM_ERR = 61;
		public const int S2C_GUILD_RANDOM_OK = 62;
		public const int C2S_GUILD_RANDOM_PRIZE_GET = 22;
		public const int S2C_GUILD_RANDOM_PRIZE_GET_ERR = 63;
		public const int S2C_GUILD_RANDOM_PRIZE_GET_OK = 64;
		public const int C2S_GUILD_SIGN_IN = 23;
		public const int S2C_GUILD_SIGN_IN_ERR = 65;
		public const int S2C_GUILD_SIGN_IN_OK = 66;
		public const int C2S_GUILD_DRINK = 24;
		public const int S2C_GUILD_DRINK_ERR = 67;
		public const int S2C_GUILD_DRINK_OK = 68;
		public const int C2S_GUILD_DRINK_LOCK = 25;
		public const int S2C_GUILD_DRINK_LOCK_ERR = 69;
		public const int S2C_GUILD_DRINK_LOCK_OK = 70;
		public const int C2S_GUILD_TOTEM_MODIFY = 26;
		public const int S2C_GUILD_TOTEM_MODIFY_ERR = 71;
		public const int S2C_GUILD_TOTEM_MODIFY_OK = 72;
		public const int C2S_GUILD_PET_UPGRADE = 27;
		public const int S2C_GUILD_PET_UPGRADE_ERR = 73;
		public const int S2C_GUILD_PET_UPGRADE_OK = 74;
		/// <summary>
		/// Pet train ends both series; the next free values are C2S 29 and S2C 77.
		/// </summary>
		public const int C2S_GUILD_PET_TRAIN = 28;
		public const int S2C_GUILD_PET_TRAIN_ERR = 75;
		public const int S2C_GUILD_PET_TRAIN_OK = 76;
	}
}
