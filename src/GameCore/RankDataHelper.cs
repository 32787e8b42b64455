/*
 * Declares plain request and response shapes for leaderboard reads, score updates and reward
 * claims, with no logic of their own; entries are shared through RankData.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices.ComTypes;
using Cysharp.Threading.Tasks;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

namespace GameCore
{
    public class GetLeaderboardsRequest
    {
        public string playerId { get; set; }
        public bool includeOther { get; set; }
        /// <summary>
        /// Nullable, so a request can leave the score out.
        /// </summary>
        public int? Score { get; set; }

    }

    public class GetLeaderboardsResp
    {
        public ELeaderboardState state { get; set; }
        public int eventId { get; set; }
        public int rankLevel { get; set; }
        public int capacity { get; set; }
        /// <summary>
        /// Leaderboard rows, each described by RankData below.
        /// </summary>
        public RankData[] data { get; set; }

    }

    public class UpdateScoreRequest
    {
        public string playerId { get; set; }
        /// <summary>
        /// Sent as float, while UpdateScoreResp returns its scores as double.
        /// </summary>
        public float Score { get; set; }

    }

    public class UpdateScoreResp
    {
        public ELeaderboardState state { get; set; }
        public int rank { get; set; }
        /// <summary>
        /// The response carries both the current rank and score and the pre- values next to them.
        /// </summary>
        public int preRank { get; set; }
        public double score { get; set; }
        public double preScore { get; set; }
    }

    public class GetRewardsRequest
    {
        public string playerId { get; set; }
    }

    public class GetRewardsResp
    {
        public bool success { get; set; }
        /// <summary>
        /// The list of reward entries returned with the success flag.
        /// </summary>
        public List<RewardData> rewardDatas { get; set; }
    }

    //奖励
    public class RewardData
    {
        public int rankLevel { get; set; }
        /// <summary>
        /// Drop id for this rank level in this event.
        /// </summary>
        public int dropId { get; set;}
        public int eventId { get; set;}
        /// <summary>
        /// Rows tied to this reward entry, using the same shape as leaderboard rows.
        /// </summary>
        public RankData[] ranks { get; set; }
    }

    /// <summary>
    /// One leaderboard row: id, position, score, two flags, display name and avatar URL.
    /// </summary>
    public class RankData
    {
        public string id { get; set; }
        public int rank { get; set; }
        public float score { get; set; }
        public bool isMe { get; set; }
        public bool isBot { get; set; }
        public string displayName { get; set; }
        public string avatarUrl { get; set; }
    }
}
