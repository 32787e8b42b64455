/*
 * Detects when the player walks into or out of configured circular areas on the current map.
 * Initialize() groups all function-area and monster-trigger records by scene once.
 * Initialize(mapid) selects the current map's lists and resets their flags. Check measures the
 * player's 2D position against each area and hands the records that changed to the callback set by
 * SetTrigger. Each record's triggered flag holds whether the player currently counts as inside.
 */
using System;
using System.Collections.Generic;
using AOT;
using UnityEngine;

namespace HotUpdate.Play
{
    public class MapAreaTrigger : Singleton<MapAreaTrigger>
    {
        /// <summary>
        /// True only when the current map has at least one function-area or monster-trigger list;
        /// Check does nothing otherwise.
        /// </summary>
        public bool Checking { get; private set; }

        private Dictionary<int, List<MapFuncAreaDB>> allFuncs;
        private List<MapFuncAreaDB> currFuncs;

        private Dictionary<int, List<MonsterTriggerDB>> allMonsters;
        private List<MonsterTriggerDB> currMonsters;
        

        private Action<List<object>> onTrigger;
        private bool isWaitCheck;

        public void SetTrigger(Action<List<object>> trigger)
        {
            onTrigger = trigger;
        }

        /// <summary>
        /// The body runs once: a non-null allFuncs means the grouping is already built. Records
        /// that share a scene id end up in one list.
        /// </summary>
        public override void Initialize()
        {
            if (allFuncs != null)
            {
                return;
            }

            allFuncs = new Dictionary<int, List<MapFuncAreaDB>>();
            Dictionary<int, MapFuncAreaDB> dic1 = DB.GetAll<MapFuncAreaDB>();
            if (dic1 != null)
            {
                MapFuncAreaDB db;
                List<MapFuncAreaDB> list;
                foreach (var item in dic1)
                {
                    db = item.Value;
                    if (!allFuncs.TryGetValue(db.sceneid, out list))
                    {
                        list = new List<MapFuncAreaDB>();
                        allFuncs.Add(db.sceneid, list);
                    }
                    list.Add(db);
                }
            }

            allMonsters = new Dictionary<int, List<MonsterTriggerDB>>();
            Dictionary<int, MonsterTriggerDB> dic2 = DB.GetAll<MonsterTriggerDB>();
            if (dic2 != null)
            {
                MonsterTriggerDB db;
                List<MonsterTriggerDB> list;
                foreach (var item in dic2)
                {
                    db = item.Value;
                    if (!allMonsters.TryGetValue(db.sceneID, out list))
                    {
                        list = new List<MonsterTriggerDB>();
                        allMonsters.Add(db.sceneID, list);
                    }
                    list.Add(db);
                }
            }

            // The monster-trigger table is dropped from DB after grouping; the records stay
            // reachable through allMonsters.
            DB.Clear<MonsterTriggerDB>();
        }

        /// <summary>
        /// Needs Initialize() to have run first. A map with no records leaves the matching current
        /// list null through the failed TryGetValue.
        /// </summary>
        public void Initialize(int mapid)
        {
            if (allFuncs.TryGetValue(mapid, out currFuncs))
            {
                for (int i = currFuncs.Count - 1; i >= 0; i--)
                {
                    currFuncs[i].triggered = false;
                }
            }
            if (allMonsters.TryGetValue(mapid, out currMonsters))
            {
                for (int i = currMonsters.Count - 1; i >= 0; i--)
                {
                    currMonsters[i].triggered = false;
                }
            }
            Checking = currFuncs != null || currMonsters != null;
        }

        public void Clear()
        {
            isWaitCheck = false;
        }

        public void Check(bool checkMapEnterArea)
        {
            if (!Checking || onTrigger == null)
            {
                return;
            }

            // Marks a result as awaited. Clear resets this flag, and OnChecked delivers only while
            // it is still set.
            isWaitCheck = true;
            List<object> list = DoCheck(checkMapEnterArea);
            OnChecked(list);
        }

        private void OnChecked(List<object> data)
        {
            // A null list means no area changed state, so nothing is delivered.
            if (data == null || !isWaitCheck)
            {
                return;
            }
            isWaitCheck = false;
            onTrigger?.Invoke(data);
        }

        /// <summary>
        /// Returns the records whose state changed in this call, or null when none did.
        /// Function-area entries come first, then monster triggers, each in reverse list order.
        /// </summary>
        private List<object> DoCheck(bool check)
        {
            Vector2 position = GlobalModule.SelfData.Unit.Body.Position2D;
            List<object> list = null;
            float distance;
            if (currFuncs != null)
            {
                MapFuncAreaDB db;
                for (int i = currFuncs.Count - 1; i >= 0; i--)
                {
                    db = currFuncs[i];
                    // With checkMapEnterArea false, map-entrance areas are skipped and marked not
                    // triggered. They therefore report as entered again once checks include them.
                    if (!check && db.mapEntrance)
                    {
                        db.triggered = false;
                        continue;
                    }
                    distance = (db.position - position).magnitude;
                    if (db.triggered)
                    {
                        // Leaving is detected at distance > radius but entering only at < radius -
                        // 1. For radius 5, the player must come within 4 to trigger and go beyond
                        // 5 to reset; movement between 4 and 5 changes nothing.
                        if (distance > db.radius)
                        {
                            db.triggered = false;
                            // Leaving is reported only for ordinary areas; map entrances just
                            // reset silently.
                            if (!db.mapEntrance)
                            {
                                if (list == null)
                                {
                                    list = new List<object>();
                                }
                                list.Add(db);
                            }
                        }
                    }
                    else
                    {
                        if (distance < db.radius - 1)
                        {
                            if (list == null)
                            {
                                list = new List<object>();
                            }
                            db.triggered = true;
                            list.Add(db);
                        }
                    }
                }
            }

            if (currMonsters != null)
            {
                for (int i = currMonsters.Count - 1; i >= 0; i--)
                {
                    distance = (currMonsters[i].position - position).magnitude;
                    if (currMonsters[i].triggered)
                    {
                        // Monster triggers use the plain radius in both directions and report only
                        // on entering.
                        if (distance > currMonsters[i].radius)
                        {
                            currMonsters[i].triggered = false;
                        }
                    }
                    else
                    {
                        if (distance < currMonsters[i].radius)
                        {
                            if (list == null)
                            {
                                list = new List<object>();
                            }
                            currMonsters[i].triggered = true;
                            list.Add(currMonsters[i]);
                        }
                    }
                }
            }
            return list;
        }

    }
}
