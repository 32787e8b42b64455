/*
 * Picks the next target to lock each time Search is called, cycling through a cached candidate
 * list sorted by distance from the player. The list is built lazily from the unit manager's
 * dictionaries for keys 2, 5 and 3 and filtered by the scene's PkMode.CanCast; its entries are
 * borrowed from an object pool. The cycle position lives in dataIndex between calls. Reset
 * discards the cycle once the player has moved more than 3 units from where it began. Under
 * PkMode.Mode 1 only the key-3 dictionary is searched.
 */
using AOT;
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary>
    /// 强制锁敌搜索
    /// </summary>
    public class ForceLockSearcher : Singleton<ForceLockSearcher>
    {

        private class SerachData
        {
            public UnitData data;
            public float dist;
        }

        private class Comparer : IComparer<SerachData>
        {
            public int Compare(SerachData f, SerachData s)
            {
                // Sorts nearest first; equal distances compare as -1 rather than 0.
                return f.dist > s.dist ? 1 : -1;
            }
        }

        private readonly SceneController scene;
        private readonly Dictionary<long, UnitData> heros;
        private readonly Dictionary<long, UnitData> pets;
        private readonly Dictionary<long, UnitData> monsters;

        private readonly Comparer comparer;

        /// <summary>
        /// Each flag marks a group already appended to list in this cycle, so each group is scanned
        /// at most once until Reset.
        /// </summary>
        private bool heroInited;
        private bool petInited;
        private bool monsterInited;
        /// <summary>
        /// Candidates for the current cycle in lock order; dataIndex points at the entry last
        /// returned and is -1 before the first one.
        /// </summary>
        private readonly List<SerachData> list = new List<SerachData>();
        private readonly ObjectPool<SerachData> pool = new ObjectPool<SerachData>(() => { return new SerachData(); }, 0, 50, null, null, (d) => { d.data = null; });
        private SelfData selfData;
        private int dataIndex = -1;
        /// <summary>
        /// Player position when the cycle began; Vector2.zero doubles as the marker for no active
        /// cycle.
        /// </summary>
        private Vector2 initPosition = Vector2.zero;

        public ForceLockSearcher()
        {
            this.scene = Singleton<SceneController>.Ins;
            this.heros = Singleton<UnitManager>.Ins.GetUnits(2);
            this.pets = Singleton<UnitManager>.Ins.GetUnits(5);
            this.monsters = Singleton<UnitManager>.Ins.GetUnits(3);
            this.comparer = new Comparer();
            selfData = GlobalModule.SelfData;
        }

        /// <summary>
        /// Clear also empties the pool, whereas Reset only hands the entries back to it.
        /// </summary>
        public void Clear()
        {
            Reset();
            pool.Clear();
        }

        public void Reset()
        {
            // Nothing was built since the last reset, so there is nothing to return to the pool.
            if (initPosition == Vector2.zero)
            {
                return;
            }
            if (list.Count > 0)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    pool.Restore(list[i]);
                }
                list.Clear();
            }
            dataIndex = -1;
            heroInited = monsterInited = petInited = false;
            initPosition = Vector2.zero;
        }

        /// <summary>
        /// Matches the same three keys the constructor passes to GetUnits.
        /// </summary>
        public bool IsSearchType(int unitType)
        {
            switch (unitType)
            {
                case 2:
                case 5:
                case 3:
                    return true;
                default:
                    return false;
            }
        }
        public UnitData Search()
        {
            if (initPosition == Vector2.zero)
            {
                initPosition = selfData.Unit.Body.Position2D;
            }
            else if (Vector2.Distance(initPosition, selfData.Unit.Body.Position2D) > 3f)
            {
                // After moving more than 3 units the cycle restarts from the new position, so
                // distances and order are recomputed.
                Reset();
                initPosition = selfData.Unit.Body.Position2D;
            }

            int index;

            if (scene.PkMode.Mode == 1)
            {
                if (!monsterInited)
                {
                    InitMonsters();
                }
                if (list.Count == 0)
                {
                    return null;
                }
                index = dataIndex;
                // Advances with wrap-around, skipping units CanCast now rejects, and returns null
                // on reaching the starting index again. With a single entry already returned, the
                // next call wraps straight back to it and yields null.
                do
                {
                    dataIndex++;
                    if (dataIndex >= list.Count)
                    {
                        dataIndex = 0;
                    }
                    if (dataIndex == index) return null;
                }
                while (!scene.PkMode.CanCast(list[dataIndex].data));
                return list[dataIndex].data;
            }

            // The first call loads heroes and pulls in the next group only while nothing castable
            // has been found, so an empty group does not leave the list empty when a later group
            // has candidates.
            if(!heroInited)
            {
                InitHeros();
                if (list.Count == 0 && !petInited)
                {
                    InitPets();
                }
                if (list.Count == 0 && !monsterInited)
                {
                    InitMonsters();
                }
            }

            if (list.Count == 0)
            {
                return null;
            }
            index = dataIndex;
            while (true)
            {
                dataIndex++;
                // At the end of the list the next unloaded group is appended before wrapping, so
                // heroes come first, then pets, then key-3 units. Wrapping to 0 happens only when
                // nothing new was added.
                if (dataIndex >= list.Count)
                {
                    if (!petInited)
                    {
                        InitPets();
                        if (dataIndex >= list.Count && !monsterInited)
                        {
                            InitMonsters();
                        }
                    }
                    else if (!monsterInited)
                    {
                        InitMonsters();
                    }
                    if (dataIndex >= list.Count)
                    {
                        dataIndex = 0;
                    }
                }
                // Reaching the starting entry again means a full pass found nothing else castable.
                if (dataIndex == index) break;
                if (!scene.PkMode.CanCast(list[dataIndex].data)) continue;
                return list[dataIndex].data;
            }
            return null;
        }

        private void InitHeros()
        {
            // Set before the empty check so an empty dictionary is not rescanned on later passes.
            heroInited = true;
            if (heros.Count == 0) return;
 
            // This local list shadows the field; the group is sorted on its own and then appended
            // after any earlier groups.
            var list = new List<SerachData>();
            SerachData sd;
            var position = selfData.Unit.Body.Position2D;

            foreach (var item in heros)
            {
                if (scene.PkMode.CanCast(item.Value))
                {
                    sd = pool.Take();
                    sd.data = item.Value;
                    sd.dist = Vector2.Distance(position, item.Value.Unit.Body.Position2D);
                    list.Add(sd);
                }
            }
            if (list.Count > 0)
            {
                if (list.Count > 1)
                {
                    list.Sort(comparer);
                }
                this.list.AddRange(list);
            }
        }
        private void InitPets()
        {
            petInited = true;
            if (pets.Count == 0) return;

            SerachData sd;
            var position = selfData.Unit.Body.Position2D;
            var list = new List<SerachData>();

            foreach (var item in pets)
            {
                if (scene.PkMode.CanCast(item.Value))
                {
                    sd = pool.Take();
                    sd.data = item.Value;
                    sd.dist = Vector2.Distance(position, item.Value.Unit.Body.Position2D);
                    list.Add(sd);
                }
            }
            if (list.Count > 0)
            {
                if (list.Count > 1)
                {
                    list.Sort(comparer);
                }
                this.list.AddRange(list);
            }
        }
        private void InitMonsters()
        {
            monsterInited = true;
            if (monsters.Count == 0) return;

            SerachData sd;
            var position = selfData.Unit.Body.Position2D;
            var lstBoss = new List<SerachData>();
            var lst = new List<SerachData>();
            var lstOther = new List<SerachData>();

            foreach (var item in monsters)
            {
                if (scene.PkMode.CanCast(item.Value))
                {
                    sd = pool.Take();
                    sd.data = item.Value;
                    sd.dist = Vector2.Distance(position, item.Value.Unit.Body.Position2D);
                    // Db.type 2 entries go first, then type 1 entries. Any other type is collected
                    // only while neither of those lists has an entry yet.
                    if ((item.Value as MonsterData).Db.type == 2)
                    {
                        lstBoss.Add(sd);
                    }
                    else if ((item.Value as MonsterData).Db.type == 1)
                    {
                        lst.Add(sd);
                    }
                    else if (lstBoss.Count == 0 && lst.Count == 0)
                    {
                        lstOther.Add(sd);
                    }
                }
            }
            if (lstBoss.Count > 0)
            {
                if (lstBoss.Count > 1)
                {
                    lstBoss.Sort(comparer);
                }
                list.AddRange(lstBoss);
            }
            if (lst.Count > 0)
            {
                if (lst.Count > 1)
                {
                    lst.Sort(comparer);
                }
                list.AddRange(lst);
            }
            // The remaining entries are appended only when the whole field list is still empty,
            // that is when no heroes, pets or type 1 or 2 units were added.
            if (list.Count == 0 && lstOther.Count > 0)
            {
                if (lstOther.Count > 1)
                {
                    lstOther.Sort(comparer);
                }
                list.AddRange(lstOther);
            }
        }

    }
}
