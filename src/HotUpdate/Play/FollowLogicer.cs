/*
 * Runs following of the team leader as a singleton. Start asks the server for the leader's
 * position, and the position reply or error decides whether to request a teleport.
 * OnTeleportToLeader then hands control to the shared Follower once the local map matches. Two
 * request flags record which reply is awaited, so replies that come with no pending request, or
 * after Stop, are ignored. CheckAtChangMap is the hook for map changes.
 */
using AOT;

namespace HotUpdate.Play
{
	public class FollowLogicer : Singleton<FollowLogicer>
	{
        private Follower follower;
        private bool requestLeaderPosition;
        private bool requestTeleportToLeader;
        private bool followingTip;
        TeamData team;

        public FollowLogicer()
        {
            team = ManagedSingleton<TeamData>.Ins;
            follower = Follower.Ins;
            follower.AddStatusNotifier(OnStatusNotice);
        }

        public bool following
        {
            get { return follower.Following; }
        }

        public void Start()
        {
            // Only a team member (TeamID above zero) who is not the leader can follow.
            if (team.TeamID <= 0 || team.IsLeader)
                return;

            if (SceneModule.Ins.IsInstanceZones)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("当前场景无法进行跟随"));
                return;
            }

            followingTip = true;
            requestLeaderPosition = true;
            TeamRequester.Ins.GetTeamLeaderPos();
        }

        public void Stop()
        {
            requestTeleportToLeader = false;
            requestLeaderPosition = false;
            // The movement stop is sent only when Follower.Stop returns true.
            if(follower.Stop())
                LeaderUtils.StopMove();
         }

        public void AddStatusNotifier(System.Action<int> notifer)
        {
            follower.AddStatusNotifier(notifer);
        }

        public void RemoveStatusNotifier(System.Action<int> notifer)
        {
            follower.RemoveStatusNotifier(notifer);
        }

        public void OnLeaderPosition(int mapId, int x, int y)
        {
            if (!requestLeaderPosition)
                return;

            requestLeaderPosition = false;
            var mapDB = DB.Get<MapBaseDB>(mapId);
            if (mapDB != null)
            {
                // A leader on an instance-zone map, single or multiple, ends following instead of
                // teleporting.
                if (!mapDB.IsMultipleInstanceZones && !mapDB.IsSingleInstanceZones)
                {
                    requestTeleportToLeader = true;
                    TeamRequester.Ins.TeleportToLeader();
                }
                else
                    Stop();
            }
            else
                Stop();
        }

        public void OnLeaderPositionError(int error)
        {
            if (!requestLeaderPosition)
                return;

            requestLeaderPosition = false;
            // Error 101 ends following, and 102 retries through GetTeamLeaderPosition after
            // Timer.Once with 2. Any other code just drops the request.
            if (error == 101)
            {
                Stop();
            }
            else if (error == 102)
            {
                Timer.Once(2, GetTeamLeaderPosition);
            }
        }

        public void OnTeleportToLeader(bool success, int sceneId = 0)
        {
            if (!requestTeleportToLeader)
                return;

            if (success)
            {
                // A success reply for another map keeps requestTeleportToLeader set, so a later
                // reply that matches the current map can still finish the teleport.
                if (SceneModule.Ins.MapId == sceneId)
                {
                    requestTeleportToLeader = false;
                    follower.FoundGuider();
                }
            }
            else
            {
                requestTeleportToLeader = false;
                Stop();
            }
        }

        public void CheckAtChangMap(MapBaseDB changing)
        {
            // Moving to an ordinary map with no teleport pending stops following. The flag is
            // cleared in every case, so a teleport reply that arrives afterwards is ignored.
            if (!changing.IsMultipleInstanceZones && !changing.IsSingleInstanceZones && !requestTeleportToLeader)
            {
                Stop();
            }
            requestTeleportToLeader = false;
        }

        private void OnStatusNotice(int status)
        {
        }

        private void GetTeamLeaderPosition()
        {
            // The retry is skipped if following ended during the delay.
            if (!following) return;

            requestLeaderPosition = true;
            TeamRequester.Ins.GetTeamLeaderPos();
        }
    }
}
