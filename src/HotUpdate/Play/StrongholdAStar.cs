/*
 * Finds a shortest route between two grid cells with A*, using hex distance both as the step cost
 * and as the estimate to the goal. Find keeps three things: an open list that it scans linearly
 * for the lowest f-score, a closed set, and cameFrom links. When the goal is picked from the open
 * list, Find hands those links to ReconstructPath, which walks them back to the start.
 */
using System.Collections.Generic;

namespace HotUpdate.Play {
    public static class StrongholdAStar {
        public static List<StrongholdCell> Find(StrongholdCell start, StrongholdCell end) {
            List<StrongholdCell> openSet = new List<StrongholdCell>();
            HashSet<StrongholdCell> closedSet = new HashSet<StrongholdCell>();
            openSet.Add(start);

            Dictionary<StrongholdCell, StrongholdCell> cameFrom = new Dictionary<StrongholdCell, StrongholdCell>();
            Dictionary<StrongholdCell, int> gScore = new Dictionary<StrongholdCell, int>();
            Dictionary<StrongholdCell, int> fScore = new Dictionary<StrongholdCell, int>();

            gScore[start] = 0;
            fScore[start] = start.GetDistance(end);

            while (openSet.Count > 0) {
                // Linear scan for the lowest f-score; on a tie the earlier entry in the list is
                // kept.
                StrongholdCell current = openSet[0];
                foreach (var cell in openSet) {
                    if (fScore.ContainsKey(cell) && fScore[cell] < fScore[current]) {
                        current = cell;
                    }
                }

                if (current == end) {
                    return ReconstructPath(cameFrom, current);
                }

                openSet.Remove(current);
                closedSet.Add(current);

                foreach (var neighbour in current.GetNeighbours()) {
                    if (closedSet.Contains(neighbour) || !neighbour.IsWalkable) {
                        continue;
                    }
                    // A cell holding a stronghold whose IsSelf is false blocks the route unless it
                    // is the goal itself, so a path may end on such a cell but never pass through
                    // it.
                    if (end != neighbour && neighbour.info != null && neighbour.info.IsSelf == false) {
                        continue;
                    }

                    int tentativeGScore = gScore[current] + current.GetDistance(neighbour);

                    if (!openSet.Contains(neighbour)) {
                        openSet.Add(neighbour);
                    } else if (tentativeGScore >= gScore[neighbour]) {
                        continue;
                    }

                    cameFrom[neighbour] = current;
                    gScore[neighbour] = tentativeGScore;
                    fScore[neighbour] = gScore[neighbour] + neighbour.GetDistance(end);
                }
            }

            // An unreachable goal gives an empty list, while a start equal to the end gives a
            // one-cell list from ReconstructPath.
            return new List<StrongholdCell>();
        }

        /// <summary>
        /// Follows cameFrom from the goal back to the start and then reverses, so the list runs
        /// from start to goal with both ends included.
        /// </summary>
        static List<StrongholdCell> ReconstructPath(Dictionary<StrongholdCell, StrongholdCell> cameFrom, StrongholdCell current) {
            List<StrongholdCell> path = new List<StrongholdCell> { current };
            while (cameFrom.ContainsKey(current)) {
                current = cameFrom[current];
                path.Add(current);
            }
            path.Reverse();
            return path;
        }
    }
}
