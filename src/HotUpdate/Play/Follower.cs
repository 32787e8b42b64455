/*
 * Makes GlobalModule.SelfData's unit trail another hero, the guider, by issuing path moves. Start
 * records the guider and an index that sets the trailing distance Spacing. Follow and
 * GuiderStopMoving trim Spacing off the guider's path or stop point, splice it after the route
 * still being walked, and pass it to Move. Status is 0 when idle, 1 while the guider is tracked
 * and 2 when it is lost or too far; each change is pushed to the notifiers.
 */
using AOT;
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate.Play
{
    public class Follower : Singleton<Follower>
    {
        public bool Following { get { return guider != -1; } }
        public int Status { get; private set; }

        /// <summary>
        /// Index 0 trails 1 unit behind the guider; index 2 trails 3 units.
        /// </summary>
        float Spacing { get { return followIndex * 1f + 1f; } }

        private long guider = -1;
        private int followIndex = -1;
        private SelfData self;
        private SceneController scene;
        /// <summary>
        /// nextPath holds the guider's trimmed path while a path search to its start runs, and is
        /// appended to the search result. followingPath is the route last given to Move, and it is
        /// cleared when that move ends.
        /// </summary>
        private List<Vector2> nextPath;
        private List<Vector2> followingPath;

        /// <summary>
        /// Vector2.zero means no known end point, so the next Follow starts with a fresh path
        /// search instead of continuing.
        /// </summary>
        private Vector2 guiderEndPosition = Vector2.zero;
        private readonly List<System.Action<int>> notifers = new List<System.Action<int>>();

        public bool IsFollowing(long guid)
        {
            return guid == guider;
        }

        public void AddStatusNotifier(System.Action<int> notifer)
        {
            if (!notifers.Contains(notifer))
                notifers.Add(notifer);
        }

        public void RemoveStatusNotifier(System.Action<int> notifer)
        {
            notifers.Remove(notifer);
        }

        /// <summary>
        /// Returns false with no change when the self unit is dead, unmovable, busy with
        /// unreplaceable behavior or in an instance zone; guid -1 stops following only after those
        /// checks pass. A guider missing from the hero list, or 10 or more units away, starts in
        /// status 2 without moving.
        /// </summary>
        public bool Start(long guid, int index)
        {
            if (guider == guid)
                return true;
            if (self == null)
            {
                self = GlobalModule.SelfData;
                scene = Singleton<SceneController>.Ins;
            }
            if (self.IsDead || self.Unit.State.IsUnmovable || self.Unit.Behavior.HasUnReplaceableData
                || scene.IsInstanceZones)
                return false;
            if (guid == -1)
            {
                Stop();
                return false;
            }
            guider = guid;
            followIndex = Mathf.Max(0, index);
            nextPath = null;
            guiderEndPosition = Vector2.zero;
            var data = Singleton<UnitManager>.Ins.GetUnit(guid, UnitTypes.Hero);
            if (data == null)
            {
                Status = 2;
                NoticeStatus();
                return true;
            }
            var distance = Vector2.Distance(self.Unit.Body.Position2D, data.Unit.Body.Position2D);
            if (distance >= 10)
            {
                Status = 2;
                NoticeStatus();
            }
            else
            {
                Status = 1;
                // Example: index 1 gives Spacing 2, so at distance 6 a path search starts toward
                // the guider, while at distance 1.5 the follower stays put.
                if (distance > Spacing)
                    FindPath(data.Unit.Body.Position2D, Spacing);
                NoticeStatus();
            }
            return true;
        }

        public bool Stop()
        {
            if (!Following)
                return false;
            guider = -1;
            followIndex = -1;
            nextPath = null;
            guiderEndPosition = Vector2.zero;
            followingPath = null;
            Status = 0;

            NoticeStatus();
            return true;
        }

        /// <summary>
        /// 丢失队长位置
        /// </summary>
        public void LoseGuider()
        {
            // Only status 1 becomes 2. Listeners hear at once if the self unit has no move target;
            // otherwise OnMoveEnd reports status 2 when the current move ends uninterrupted.
            if (Status == 1)
            {
                Status = 2;
                guiderEndPosition = Vector2.zero;
                if (self.movePosition == Vector2.zero)
                    NoticeStatus();
            }
        }

        /// <summary>
        /// 发现队长位置
        /// </summary>
        public void FoundGuider()
        {
            if (Status == 2)
            {
                Status = 1;
                if(!scene.IsInstanceZones)
                    NoticeStatus();
            }
        }

        /// <summary>
        /// 追随行进路线
        /// </summary>
        /// <param name="path"></param>
        public void Follow(List<Vector2> path)
        {
            // The incoming list is trimmed in place. When an earlier end point is known, the
            // follower is moving, and the guider's new start is more than 1 unit from that end,
            // extends gathers the follower's remaining corners until one lies in line with the new
            // start.
            if (!Following || scene.IsInstanceZones)
                return;
            if (self.IsDead || self.Unit.State.IsUnmovable || self.Unit.Behavior.HasUnReplaceableData)
            {
                Stop();
                return;
            }
            if (path.Count < 2)
            {
                Stop();
                return;
            }
            Status = 1;
            bool continua = guiderEndPosition != Vector2.zero;
            List<Vector2> extends = null;
            var selfNext = self.movePosition;
            if (continua && selfNext != Vector2.zero)
            {
                var leaderNext = path[0];
                if (Vector2.Distance(leaderNext, guiderEndPosition) > 1)
                {
                    extends = new List<Vector2>();
                    var current = self.Unit.Body.Position2D;
                    if (!IsOnLine(current, selfNext, leaderNext))
                    {
                        current = selfNext;
                        extends.Add(current);
                        if (followingPath != null && followingPath.Count > 0)
                        {
                            for (int i = 0, count = followingPath.Count; i < count; i++)
                            {
                                if (IsOnLine(current, followingPath[i], leaderNext))
                                    break;
                                else
                                {
                                    current = followingPath[i];
                                    extends.Add(current);
                                }
                            }
                        }
                    }
                }
            }
            guiderEndPosition = path[path.Count - 1];
            var currentRadius = Spacing;
            // Walks back from the end, dropping segments shorter than the remaining radius and
            // pulling the point back along the first longer segment. Example: (0,0),(4,0),(5,0)
            // with Spacing 2 drops (5,0), leaving radius 1, then moves (4,0) to (3,0).
            for (int i = path.Count - 2; i >= 0; i--)
            {
                var len = Vector2.Distance(path[i], path[i + 1]);
                if (currentRadius > len)
                {
                    currentRadius -= len;
                    path.RemoveAt(i + 1);
                }
                else
                {
                    len -= currentRadius;
                    if (len <= 0)
                        break;
                    var dir = (path[i + 1] - path[i]).normalized;
                    path[i + 1] = path[i] + dir * len;
                    break;
                }
            }
            // Only the start is left when the whole path was within range. That point is pulled
            // back by the leftover radius from where the follower will be (last kept corner, end
            // of the current route, move target or body), or dropped if the follower is already
            // close enough.
            if (path.Count == 1)
            {
                Vector2 current;
                if (extends != null)
                {
                    if (extends.Count > 0)
                        current = extends[extends.Count - 1];
                    else
                        current = self.Unit.Body.Position2D;
                }
                else
                {
                    if (selfNext != Vector2.zero)
                    {
                        if (followingPath != null && followingPath.Count > 0)
                            current = followingPath[followingPath.Count - 1];
                        else
                            current = selfNext;
                    }
                    else
                        current = self.Unit.Body.Position2D;
                }
                var len = Vector2.Distance(current, path[0]) - currentRadius;
                if (len > 0)
                    path[0] = current + (path[0] - current).normalized * len;
                else
                    path = null;
            }
            if (path == null && extends == null)
                return;
            if (extends != null)
            {
                if (path == null && extends.Count == 0)
                {
                    LeaderUtils.StopMove();
                    return;
                }
                if (path != null)
                    extends.AddRange(path);
                Move(extends, true);
            }
            else if (continua)
                Move(path, false);
            else
            {
                // First path after Start: search from the body to the path's start, and append the
                // rest from nextPath.
                nextPath = path;
                FindPath(path[0], 0);
            }
        }

        /// <summary>
        /// 队长停止
        /// </summary>
        /// <param name="position"></param>
        public void GuiderStopMoving(Vector2 position)
        {
            // Acts only when the follower is moving and the guider stopped more than 1 unit from
            // its last known end. It routes through the follower's remaining corners to the stop
            // point and trims Spacing off the end, as Follow does.
            if (!Following || scene.IsInstanceZones)
                return;
            var selfNext = self.movePosition;
            if (selfNext != Vector2.zero && guiderEndPosition != Vector2.zero && Vector2.Distance(guiderEndPosition, position) > 1)
            {
                var path = new List<Vector2>();
                var current = self.Unit.Body.Position2D;
                if (!IsOnLine(current, selfNext, position))
                {
                    path.Add(selfNext);
                    if (followingPath != null && followingPath.Count > 0)
                    {
                        current = selfNext;
                        for (int i = 0, count = followingPath.Count; i < count; i++)
                        {
                            if (IsOnLine(current, followingPath[i], position))
                                break;
                            else
                            {
                                current = followingPath[i];
                                path.Add(current);
                            }
                        }
                    }
                }
                path.Add(position);
                guiderEndPosition = position;
                var currentLen = Spacing;
                for (int i = path.Count - 2; i >= 0; i--)
                {
                    var len = Vector2.Distance(path[i], path[i + 1]);
                    if (currentLen > len)
                    {
                        currentLen -= len;
                        path.RemoveAt(i + 1);
                    }
                    else
                    {
                        len -= currentLen;
                        currentLen = 0;
                        if (len <= 0)
                            break;
                        var dir = (path[i + 1] - path[i]).normalized;
                        path[i + 1] = path[i] + dir * len;
                        break;
                    }
                }
                // Still positive when the route had one point or every segment was shorter than
                // Spacing. Example: body (0,0), point (3,0) and leftover 2 give target (1,0); a
                // leftover of 3 or more stops the move.
                if (currentLen > 0)
                {
                    current = self.Unit.Body.Position2D;
                    var len = Vector2.Distance(current, path[0]) - currentLen;
                    if (len <= 0)
                    {
                        LeaderUtils.StopMove();
                        return;
                    }
                    path[0] = current + (path[0] - current).normalized * len;
                }
                Move(path, true);
            }
        }

        /// <summary>
        /// cut becomes MoveData.cutted: it is set for spliced routes and clear for search results
        /// and continuing paths. The route is remembered for later splicing.
        /// </summary>
        private void Move(List<Vector2> path, bool cut)
        {
            followingPath = path;
            MoveData data = Singleton<BehaviorFactory>.Ins.TakeData<MoveData>();
            data.path = path;
            data.cutted = cut;
            data.showXunluEffect = false;
            data.SetServerSpeed(self.Speed);
            data.endedCallback = OnMoveEnd;
            self.Unit.Behavior.Execute(data);
        }

        /// <summary>
        /// An uninterrupted end while in status 2 sends the notice that LoseGuider put off.
        /// </summary>
        private void OnMoveEnd(bool interrupt, object data)
        {
            followingPath = null;
            if (!interrupt && Status == 2)
                NoticeStatus();
        }

        private void NoticeStatus()
        {
            for (int i = notifers.Count - 1; i >= 0; i--)
                notifers[i](Status);
        }

        /// <summary>
        /// True when the start-to-point and point-to-end directions have a dot product of at least
        /// 0.95 (within about 18 degrees). Coinciding points normalize to zero and give false.
        /// </summary>
        private bool IsOnLine(Vector2 start, Vector2 end, Vector2 point)
        {
            return Vector2.Dot((point - start).normalized, (end - point).normalized) >= 0.95f;
        }

        private void FindPath(Vector2 position, float spacing)
        {
            OnFindPathResult(MoveUtil.FindPath(new object[] { self.Unit.Body.Position2D, position, spacing }));
        }

        /// <summary>
        /// Ignored after Stop. The first element of the result is read as the point array, and
        /// nextPath is appended before moving; a null result stops following.
        /// </summary>
        private void OnFindPathResult(object paths)
        {
            if (!Following)
                return;
            if (paths != null)
            {
                Vector2[] localPaths = (paths as object[])[0] as Vector2[];
                List<Vector2> points = new List<Vector2>();
                for (int i = 0, count = localPaths.Length; i < count; i++)
                    points.Add(localPaths[i]);
                if (nextPath != null)
                {
                    points.AddRange(nextPath);
                    nextPath = null;
                }
                Move(points, false);
            }
            else
            {
                nextPath = null;
                Stop();
            }
        }
    }
}
