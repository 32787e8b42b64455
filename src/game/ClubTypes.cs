using System;

namespace game
{
    /// <summary>A member's rank in a club; Leader is the owner (the rank that can promote and demote).</summary>
    public enum EMemberRole
    {
        Owner,
        Vice,
        Elder,
        Member,
        Leader = Owner,
    }

    /// <summary>Who may join a club; the name is the text key of its label.</summary>
    public enum EClubType
    {
        Open,
        Apply,
        Closed,
    }

    /// <summary>Which page of the club screen shows.</summary>
    public enum ClubState
    {
        None,
        /// <summary>
        /// The state (0) the club service publishes after its info changes: the social panel then
        /// asks the service which page to show, the club info popup closes (None).
        /// </summary>
        NO_JOINED = None,
        APPLICATION,
        JOINED,
        Search,
    }

    /// <summary>A club as the club server describes it.</summary>
    public class ClubInfo
    {
        public ulong id;
        public ClubSettingData clubSettingData;
        public int curMembers;
        public int maxMembers;
        public int points;
    }

    /// <summary>A club's own settings: name, description, type (an EClubType), level required and icon.</summary>
    public class ClubSettingData
    {
        public string clubName;
        public string description;
        public byte type;
        public int gradeReq;
        public string icon;
    }

    /// <summary>A club member's public profile, sent with the club's member list.</summary>
    public class ClubPlayerProfile
    {
        public string playerId;
        public long internalId;
        public string displayName;
        public string avatar;
        public int level;
        public EMemberRole role;
        public DateTime? lastLoginTime;
    }

    /// <summary>
    /// Something that happened to the player while away (a raid, a photo, energy sent...), from the
    /// club server; content's form depends on type.
    /// </summary>
    public class EventPopupData
    {
        public ReportDataType type;
        public string playerID;
        public int redirectID;
        public string content;
        public DateTime createTime;
        public bool IsRead;
    }

    /// <summary>The player's lure donations today and when the next lure request is allowed.</summary>
    public class LureDonateData
    {
        public int ClubLureDonateCount;
        public DateTime DonateCountTime;
        public DateTime ClubLureRequestCDEnd;
    }

    /// <summary>The player's club has changed (joinClub: the player has just joined one).</summary>
    public class ClubStateChangeEvent
    {
        public ClubState state;
        public bool joinClub;
    }

    /// <summary>The club's settings have been changed.</summary>
    public class ClubSttingUpdateEvent
    {
    }
}
