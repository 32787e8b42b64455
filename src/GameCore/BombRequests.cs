using System.Collections.Generic;
using game;

namespace GameCore
{
    // The raid server's requests and replies (CustomServerMgr.BombRequest, sent and read as JSON):
    // the camp (island) each player shows to raiders, and the players who raided the player.

    public class SetCampIDRequest
    {
        public string playerID;
        public int campID;
    }

    public class SetCampIDResponse
    {
        public int code;
    }

    public class GetCampIDRequest
    {
        public List<string> playerIDs;
    }

    public class GetCampIDResponse
    {
        /// <summary>PlayFab id to the player's camp id.</summary>
        public Dictionary<string, int> campIDs;
    }

    /// <summary>Records that the player raided enemyID (content: the cash taken).</summary>
    public class SetEnemyIDRequest
    {
        public EnemyType enemyType;
        public string playerID;
        public int albumEventID;
        public string enemyID;
        public string content;
    }

    public class SetEnemyIDResponse
    {
        public int code;
    }

    public class GetEnemyIDRequest
    {
        public string playerID;
        public EnemyType enemyType;
        public int albumEventID;
    }

    /// <summary>The players who raided the player (and, for bomb raids, their camp ids, in the same order).</summary>
    public class GetEnemyIDResponse
    {
        public EnemyType enemyType;
        public List<string> enemyIDs;
        public List<int> campID;
    }
}
