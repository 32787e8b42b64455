/*
 * Plain data classes for the club server. Each request is a class named ...Request, and where a
 * reply is declared it is the ...Resp class of the same name. They hold no logic of their own. A
 * club is named by a ulong id, the same type as ClubInfo.id, and a player by a PlayFab id string.
 * A chat message is named by the long cursorId that ChatMessage carries. Replies that list members
 * give a ClubPlayerProfile list together with a playerIDs map.
 */
using System.Collections.Generic;

namespace game
{
    // The club server's requests and replies (CustomServerMgr.ClubRequest, sent and read as JSON).
    // A reply's code is 0 when the request succeeded.

    public class GetSelfClubRequest
    {
        public string playerId;
    }

    public class GetSelfClubResp
    {
        public ClubInfo clubInfo;
        /// <summary>
        /// An EMemberRole, in which Owner and Leader are the same value, 0.
        /// </summary>
        public EMemberRole role;
        /// <summary>The members' internal (chat) ids to their PlayFab ids.</summary>
        public Dictionary<long, string> playerIDs;
        public List<ClubPlayerProfile> clubPlayerProfiles;
    }

    public class GetClubsRequest
    {
        public string clubName;
    }

    public class GetClubsResp
    {
        public List<ClubInfo> clubInfo;
    }

    public class GetClubDetailsRequest
    {
        public ulong id;
        public string playerId;
        public bool applyState;
    }

    public class GetClubDetailsResp
    {
        /// <summary>
        /// The same mapping as GetSelfClubResp.playerIDs, for the club asked about.
        /// </summary>
        public Dictionary<long, string> playerIDs;
        public List<ClubPlayerProfile> clubPlayerProfiles;
        /// <summary>Whether the asking player has applied to this club.</summary>
        public bool applyState;
    }

    public class CreateClubRequest
    {
        public string playerId;
        /// <summary>
        /// The new club's whole settings; UpdateClubRequest sends a ClubSettingData the same way.
        /// </summary>
        public ClubSettingData clubSettingData;
    }

    public class CreateClubResp
    {
        public int code;
        public ClubInfo clubInfo;
    }

    public class UpdateClubRequest
    {
        public ulong id;
        public ClubSettingData clubSettingData;
    }

    public class UpdateClubResp
    {
        public int code;
    }

    public class ApplyClubRequest
    {
        public string playerId;
        public ulong id;
    }

    public class ApplyClubResp
    {
        public int code;
        public ClubInfo clubInfo;
        public Dictionary<long, string> playerIDs;
        public List<ClubPlayerProfile> clubPlayerProfiles;
    }

    public class HandleApplyRequest
    {
        /// <summary>The applicant.</summary>
        public string playerId;
        public bool isAgree;
        public ulong id;
    }

    public class HandleApplyResp
    {
        public int code;
    }

    public class GetApplyListRequest
    {
        public string playerId;
        public ulong id;
    }

    public class GetApplyListResp
    {
        public List<string> userIDList;
        public List<ClubPlayerProfile> clubPlayerProfiles;
    }

    public class QuitClubRequest
    {
        /// <summary>
        /// No club id is sent here; playerId alone names who quits.
        /// </summary>
        public string playerId;
        /// <summary>The member the owner hands the club to ("0": none).</summary>
        public string appointId;
    }

    public class DemoteClubRequest
    {
        /// <summary>
        /// Named culbId here and in PromoteClubRequest and KickoutClubRequest, where the other
        /// requests use id.
        /// </summary>
        public ulong culbId;
        public string demoteId;
        public string playerId;
    }

    public class PromoteClubRequest
    {
        public ulong culbId;
        public string promoteId;
        public string playerId;
        /// <summary>
        /// The rank sent; since Leader equals Owner, promoting to either sends 0.
        /// </summary>
        public EMemberRole role;
    }

    public class KickoutClubRequest
    {
        public ulong culbId;
        public string kickoutId;
        public string playerId;
    }

    public class ReadClubEventRequest
    {
        public string playerId;
    }

    public class ClubSinginRequest
    {
        public string playerId;
        public ulong id;
    }

    public class ClubSinginResp
    {
        public int code;
    }

    /// <summary>A photo given to the member who asked for it in the chat message cursorId.</summary>
    public class ClubDonateRequest
    {
        public string donateId;
        public long cursorId;
        public string playerId;
        public int pictureID;
        public ulong id;
    }

    public class ClubDonateResp
    {
        public int code;
        /// <summary>Who has given the photo.</summary>
        public string donateId;
    }

    public class GetDonateStatusRequest
    {
        /// <summary>
        /// With id, this picks out the chat message asking for a photo; the reply's donateId has
        /// the same form as ClubDonateResp.donateId.
        /// </summary>
        public long cursorId;
        public ulong id;
    }

    public class GetDonateStatusResp
    {
        public string donateId;
    }

    public class GetPictureRequest
    {
        public string playerId;
    }

    public class GetPictureResp
    {
        /// <summary>
        /// Each entry's type decides how its content string is read.
        /// </summary>
        public List<EventPopupData> eventPopupDatas;
    }

    public class ClubLikeRequest
    {
        /// <summary>
        /// The liked notice's chat message, by its cursorId, in club id.
        /// </summary>
        public long cursorId;
        public ulong id;
    }

    public class ClubLikeResp
    {
        public int code;
    }

    public class GetLikeCountRequest
    {
        public long cursorId;
        public ulong id;
    }

    public class GetLikeCountResp
    {
        public int count;
    }

    /// <summary>Energy sent to the member who asked for it in the chat message cursorId.</summary>
    public class ClubHelpEnergyRequest
    {
        public string donateId;
        public long cursorId;
        public string playerId;
        public ulong id;
    }

    public class ClubHelpEnergyResp
    {
        /// <summary>Who has sent energy for the request.</summary>
        public string idContent;
    }

    public class GetHelpEnergyStatusRequest
    {
        public long cursorId;
        public ulong id;
    }

    public class GetHelpEnergyStatusResp
    {
        /// <summary>
        /// The same form as ClubHelpEnergyResp.idContent.
        /// </summary>
        public string idContent;
    }
}
