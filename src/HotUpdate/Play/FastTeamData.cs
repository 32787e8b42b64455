/*
 * Keeps a list of hero profiles and a scene id, tied to a TeamData parent that OnLoad sets.
 * TeamMemberLeave drops profiles whose Id matches a leaving hero through IsSame, and Dispose
 * empties the list and resets the scene id to -1.
 */
using System.Collections.Generic;
using Proto;

namespace HotUpdate.Play
{
	public class FastTeamData
	{
        public List<HeroProfileProto> fastTeams = new List<HeroProfileProto>();
        public int fastSceneId;

        public void OnLoad(TeamData tt) {
            parent = tt;
        }

        public void TeamMemberLeave(List<HeroId> ls) {
            for (int i = 0; i < ls.Count; i++)
            {
                for (int j = 0;j< fastTeams.Count;j++) {
                    if (ls[i].IsSame(fastTeams[j].Id)) {
                        fastTeams.RemoveAt(j);
                    }
                }
            }
        }

        public void TeamClear() {
            fastTeams.Clear();
        }
        public void SceneClear() {
            fastSceneId = -1;
        }
        public void Dispose() {
            TeamClear();
            SceneClear();
        }
        private TeamData parent;
    }
}
