/*
 * Carries out a move request whose target lies on another map, in stages. StartMove either takes a
 * portal route from the scene or runs a registered leave-map or enter-map hook and waits for the
 * map to change. DoMove then alternates between two steps: it waits for the scene's MapId to reach
 * the expected map, then walks with the base pathing to the next portal's source cell and asks the
 * requester to use that portal. The caller's request stays in crossData, while a pooled MoveData
 * in data drives each single-map leg. DoExit or InterruptCross invokes the request's ended
 * callback and releases it. CrossMoveUtils keeps the static per-map-type hook tables that
 * StartMove consults.
 */
using AOT;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate.Play
{
    public class CrossMapMoveAction : FindAndMoveAction
    {
        /// <summary>
        /// Reports findPath. It is true while the next leg's destination still has to be worked
        /// out: at the start of a request and after each portal jump, until the scene reaches the
        /// expected map.
        /// </summary>
        public bool WaitChangeMap { get { return findPath; } }
        /// <summary>
        /// Map id that was current when a leave or enter hook ran. DoMove keeps waiting while the
        /// scene still reports this map, and DoExit resets it to -1.
        /// </summary>
        private int mapInWait;
        /// <summary>
        /// Ordered portals from the current map toward the target, read at portalIndex. It is null
        /// when a hook route is used and after exit.
        /// </summary>
        protected List<PortalDB> portalPath;
        protected bool findPath;
        /// <summary>
        /// Index into portalPath of the portal being walked to. A value of -1 means a hook route is
        /// in use and no portal list exists yet.
        /// </summary>
        protected int portalIndex = -1;
        /// <summary>
        /// The caller's original request, kept until exit so that its target map, position,
        /// spacing, speed and callback survive the map changes.
        /// </summary>
        protected MoveData crossData;

        protected override void StartMove(MoveData value)
        {
            // Only a non-zero position on a positive map id other than the current map takes the
            // cross-map branch. Every other request falls through to the ordinary same-map move.
            if (value.position != Vector2.zero && value.mapId > 0 && value.mapId != scene.MapId)
            {
                // Stops any running move and ends a previous cross-map request, reporting it as
                // interrupted, before the new one is stored.
                Interrupt();
                InterruptCross();
                moveState = MoveState.AUTO;
                List<PortalDB> path = scene.FindPathCrossMap(value.mapId);
                if (path != null)
                {
                    crossData = value;
                    // data gets a fresh pooled MoveData that is reused for each leg, while value
                    // is kept whole in crossData.
                    data = Singleton<BehaviorFactory>.Ins.TakeData<MoveData>();
                    portalIndex = 0;
                    portalPath = path;
                    findPath = true;
                }
                else if (CrossMoveUtils.ExecuteLeaveMap(scene.MapType))
                {
                    // No portal route exists and a leave-map hook for the current map type has
                    // just run. The current map is recorded so DoMove waits until the scene leaves
                    // it.
                    crossData = value;
                    data = Singleton<BehaviorFactory>.Ins.TakeData<MoveData>();
                    portalIndex = -1;
                    findPath = true;
                    mapInWait = scene.MapId;
                }
                else
                {
                    // Otherwise a hook registered for the target map's type is tried in the same
                    // way.
                    MapBaseDB mapBase = scene.GetMapDB(value.mapId);
                    if (mapBase != null && CrossMoveUtils.ExecuteEnterMap(mapBase.type))
                    {
                        crossData = value;
                        data = Singleton<BehaviorFactory>.Ins.TakeData<MoveData>();
                        portalIndex = -1;
                        findPath = true;
                        mapInWait = scene.MapId;
                    }
                    else
                    {
                        // There is no way to reach the target, so the callback receives true and
                        // the request is released at once; nothing is stored.
                        value.endedCallback?.Invoke(true, value.endedCallbackParam);
                        value.Release();
                    }
                }
                // Cross-map requests never reach base.StartMove; DoMove starts each leg itself.
                return;
            }
            // A same-map move first cancels any pending cross-map request.
            InterruptCross();
            base.StartMove(value);
        }

        protected override ActionStatus DoMove()
        {
            // Without a cross-map request this is exactly the base move.
            if (crossData == null)
            {
                return base.DoMove();
            }
            if (findPath)
            {
                // Hook route: wait until the map differs from mapInWait. If the scene is still not
                // on the target map, look up a portal route from the new map; if none exists, the
                // action finishes.
                if (portalIndex == -1)
                {
                    if (mapInWait == scene.MapId)
                    {
                        return ActionStatus.Running;
                    }
                    if (crossData.mapId != scene.MapId)
                    {
                        List<PortalDB> path = scene.FindPathCrossMap(crossData.mapId);
                        if (path != null)
                        {
                            portalIndex = 0;
                            portalPath = path;
                        }
                        else
                        {
                            return ActionStatus.Finish;
                        }
                    }
                }
                else if (portalIndex >= portalPath.Count)
                {
                    // All portals have been used, so keep waiting until the scene arrives at the
                    // target map.
                    if (crossData.mapId != scene.MapId)
                    {
                        return ActionStatus.Running;
                    }
                }
                else if (portalPath[portalIndex].fromSceneID != scene.MapId)
                {
                    // Still waiting for the previous portal jump to land on the map where this
                    // portal starts.
                    return ActionStatus.Running;
                }
                // The expected map has been reached, so the next leg is built from the stored
                // request.
                findPath = false;
                data.positions = null;
                data.speed = crossData.speed;
                // On the target map the leg heads to the requested position with its spacing.
                // Otherwise it heads to the current portal's source cell, converted to a world
                // position, with zero spacing.
                if (crossData.mapId == scene.MapId)
                {
                    data.position = crossData.position;
                    data.spacing = crossData.spacing;
                    FindPath(data.position, crossData.spacing);
                }
                else
                {
                    PortalDB portal = portalPath[portalIndex];
                    data.position = MapTools.CoordToPosition(new Point(portal.fromX, portal.fromY));
                    FindPath(data.position, 0);
                }
            }
            // When a leg finishes, the action stops if the leg carried jumps or the target map has
            // been reached. Otherwise it requests the portal and waits. Example: on route A→B→C,
            // after walking to portal 0 on A, portalIndex becomes 1 and DoMove waits until MapId
            // equals portal 1's fromSceneID.
            if (base.DoMove() == ActionStatus.Finish)
            {
                if (data.jumps != null || crossData.mapId == scene.MapId)
                {
                    return ActionStatus.Finish;
                }
                PlayClip(false);
                ReleaseXunluEffect();
                // If the requester refuses the portal, the action ends.
                if (!requster.Portal(portalPath[portalIndex].id))
                {
                    return ActionStatus.Finish;
                }
                findPath = true;
                portalIndex++;
            }
            return ActionStatus.Running;
        }

        protected override void DoExit()
        {
            if (crossData != null)
            {
                if (crossData.endedCallback != null)
                {
                    // The callback is skipped when the last leg carried jumps. Otherwise it
                    // receives whether a transition marked the request as interrupted.
                    if (data == null || data.jumps == null)
                    {
                        crossData.endedCallback(crossData.interrupt, crossData.endedCallbackParam);
                    }
                }
                crossData.Release();
                crossData = null;
            }
            portalPath = null;
            findPath = false;
            mapInWait = -1;
            base.DoExit();
        }

        protected override void DoTransition()
        {
            // Leaving while still running marks the request as interrupted, so DoExit reports true
            // to its callback.
            if (State == BehaviorState.Running && crossData != null)
            {
                crossData.interrupt = true;
            }
            base.DoTransition();
        }

        /// <summary>
        /// Cancels the current cross-map request and always reports it as interrupted. Unlike
        /// DoExit, it leaves mapInWait and the base state alone.
        /// </summary>
        protected void InterruptCross()
        {
            if (crossData != null)
            {
                crossData.endedCallback?.Invoke(true, crossData.endedCallbackParam);
                crossData.Release();
                crossData = null;
            }
            portalPath = null;
            findPath = false;
        }
    }

    public static class CrossMoveUtils
    {
        /// <summary>
        /// Hooks are keyed by map type, and adding one for a type that already has a hook replaces
        /// it.
        /// </summary>
        private static readonly Dictionary<int, Action> leaves = new Dictionary<int, Action>();
        private static readonly Dictionary<int, Action> enters = new Dictionary<int, Action>();

        public static void AddLeaveMapAction(int mapType, Action action)
        {
            leaves[mapType] = action;
        }

        public static void AddEnterMapAction(int mapType, Action action)
        {
            enters[mapType] = action;
        }

        /// <summary>
        /// Runs the hook registered for mapType, if any, and returns whether one ran.
        /// ExecuteEnterMap does the same with the enter table.
        /// </summary>
        public static bool ExecuteLeaveMap(int mapType)
        {
            if (leaves.TryGetValue(mapType, out var action))
            {
                action();
                return true;
            }
            return false;
        }

        public static bool ExecuteEnterMap(int mapType)
        {
            if (enters.TryGetValue(mapType, out var action))
            {
                action();
                return true;
            }
            return false;
        }
    }
}
