/*
 * Indexes map-entrance function areas by function type and chapter, finds the best entrance for a
 * request and walks the player to it. Initialize builds the index once and registers OnTrigger
 * with MapAreaTrigger. GetInstanceEntrance prefers the nearest entrance on the current map, then
 * one on another map the player's level allows. EnterInstance moves the leader there and keeps a
 * data value that an interrupted move resets.
 */
using System;
using System.Collections.Generic;
using AOT;
using UnityEngine;

namespace HotUpdate.Play
{
    public class MapTriggerLogicer : Singleton<MapTriggerLogicer>
    {
        /// <summary>
        /// Keyed by db.func, then by chapter, holding the ids of entrance areas listed for that
        /// chapter.
        /// </summary>
        private Dictionary<int, Dictionary<int, List<int>>> chapterMapAreaDic;
        private int enterInstanceData = -1;
        private SelfData self;

        public void Clear()
        {
            enterInstanceData = -1;
            Singleton<MapAreaObjects>.Ins.Clear();
        }

        public override void Initialize()
        {
            if (chapterMapAreaDic != null)
            {
                return;
            }

            self = GlobalModule.SelfData;
            chapterMapAreaDic = new Dictionary<int, Dictionary<int, List<int>>>();
            Dictionary<int, MapFuncAreaDB> dic = DB.GetAll<MapFuncAreaDB>();
            // With no area table, the trigger callback is not registered either.
            if (dic == null)
            {
                return;
            }
            Dictionary<int, List<int>> chapterDic;
            MapFuncAreaDB db;
            foreach (var item in dic)
            {
                db = item.Value;
                if (!db.mapEntrance)
                {
                    continue;
                }
                // param lists chapters separated by '|'. "3|5" on an area with func 2 and id 10
                // adds 10 under [2][3] and [2][5]. Empty pieces are dropped, and each id appears
                // at most once per chapter.
                string[] chapters = db.param.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                if (chapters.Length == 0)
                {
                    continue;
                }
                if (!chapterMapAreaDic.TryGetValue(db.func, out chapterDic))
                {
                    chapterDic = new Dictionary<int, List<int>>();
                    chapterMapAreaDic.Add(db.func, chapterDic);
                }
                for (int i = 0; i < chapters.Length; i++)
                {
                    int chapter = Convert.ToInt32(chapters[i]);
                    if (!chapterDic.TryGetValue(chapter, out List<int> list))
                    {
                        list = new List<int>();
                        chapterDic.Add(chapter, list);
                    }
                    if (!list.Contains(db.id))
                    {
                        list.Add(db.id);
                    }
                }
            }
            Singleton<MapAreaTrigger>.Ins.SetTrigger(OnTrigger);
        }

        public MapFuncAreaDB GetInstanceEntrance(int type, int chapter)
        {
            // Only the Skill, YinBing and BianShen types have entrances here; any other type
            // returns null.
            if (type != (int)FuncOpenType.Skill && type != (int)FuncOpenType.YinBing && type != (int)FuncOpenType.BianShen)
            {
                return null;
            }
            if (chapterMapAreaDic.TryGetValue(type, out Dictionary<int, List<int>> chapterDic))
            {
                List<MapFuncAreaDB> curFunc = new List<MapFuncAreaDB>();
                if (chapterDic.TryGetValue(chapter, out List<int> mapFuncAreaIDList))
                {
                    MapFuncAreaDB db;
                    MapFuncAreaDB db2 = null;
                    for (int j = 0; j < mapFuncAreaIDList.Count; j++)
                    {
                        db = DB.Get<MapFuncAreaDB>(mapFuncAreaIDList[j]);
                        if (Singleton<SceneModule>.Ins.MapId == db.sceneid)
                        {
                            curFunc.Add(db);
                            continue;
                        }
                        // Entrances on other maps are a fallback: the first one in list order
                        // whose map's BaseMinLevel does not exceed the player's level.
                        if (db2 == null && DB.Get<MapBaseDB>(db.sceneid).BaseMinLevel <= self.level)
                        {
                            db2 = db;
                        }
                    }
                    if (curFunc.Count > 0)
                    {
                        float distanceA;
                        float distanceB;
                        Vector2 position = self.Unit.Body.Position2D;
                        // The comparator puts the closer area first, so curFunc[0] is the entrance
                        // nearest the player.
                        curFunc.SortOn((a, b) =>
                        {
                            distanceA = Vector2.Distance(position, a.position);
                            distanceB = Vector2.Distance(position, b.position);
                            if (distanceA > distanceB)
                            {
                                return 1;
                            }
                            return -1;
                        });
                        return curFunc[0];
                    }
                    return db2;
                }
            }
            return null;
        }

        public bool EnterInstance(MapFuncAreaDB db, int data = -1)
        {
            // Refuses when the record is null, the player is dead or the unit's behavior holds
            // unreplaceable data.
            if (db == null || self.IsDead || self.Unit.Behavior.HasUnReplaceableData)
            {
                return false;
            }
            enterInstanceData = data;
            LeaderUtils.Move(db.position, db.sceneid, 0f, true, true, OnMoveEnd);
            return true;
        }

        private void OnMoveEnd(bool interrupt, object param)
        {
            // An interrupted move drops the stored data back to -1; a completed move leaves it
            // set.
            if (interrupt)
            {
                enterInstanceData = -1;
            }
        }

        private void OnTrigger(List<object> areas)
        {
        }

        private void OnWalkIntoFuncArea(MapFuncAreaDB db)
        {
        }

        private void DoWalkBack(MapFuncAreaDB db)
        {
            Vector2 position;
            IUnitBody body = self.Unit.Body;
            // backPosition holds four '='-separated integers: a target x and y, a maximum
            // pull-back distance and a last value passed to Teleport. The target is shifted
            // against the facing direction by a random whole number from 0 up to one less than
            // that maximum.
            if (!string.IsNullOrEmpty(db.backPosition))
            {
                int[] arr = StringExtensions.ToIntArr(db.backPosition, '=');
                if (arr.Length == 4)
                {
                    position = new Vector2(arr[0], arr[1]);
                    position -= body.Forward2D * UnityEngine.Random.Range(0, arr[2]);
                    BaseRequester<SceneRequester>.Ins.Teleport((int)position.x, (int)position.y, arr[3]);
                    return;
                }
            }
            Vector2 current = body.Position2D;
            float distance = (db.position - current).magnitude;
            // Without a configured point, the target lies behind the player by the depth inside
            // the area plus 2; radius 6 at distance 2 gives 6 units.
            position = current - body.Forward2D * (db.radius - distance + 2f);
            Vector2 dir = (position - current).normalized;
            float tempDistance = Vector2.Distance(current, position);
            // The search shortens the distance by 0.5 until the point is walkable. If none is
            // found before the distance reaches zero, the player does not move.
            do
            {
                position = current + dir * tempDistance;
                if (!MoveUtil.IsWalkable(position))
                {
                    tempDistance -= 0.5f;
                }
                else
                {
                    LeaderUtils.Move(position);
                    break;
                }
            } while (tempDistance > 0);
        }
    }
}
