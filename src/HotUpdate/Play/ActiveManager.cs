/*
 * Decides whether each scene unit should be shown, using display settings and a cap on how many
 * heroes and monsters may be shown at once. GetActive answers for one unit from running counts,
 * which outside callers keep current through ValidateHeroShowCount, ValidatePetShowCount and
 * ValidateMonsterShowCount. Each settings method stores its new flag and then asks the affected
 * units to re-check themselves. The hero, pet, monster and NPC maps are fetched from UnitManager
 * the first time a settings method needs them, then kept. Initialize resets the counts to zero, so
 * it belongs before units start reporting.
 */
using AOT;
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate.Play
{
    public class ActiveManager : Singleton<ActiveManager>
    {
        /// <summary>
        /// Each row is one display level, indexed by people: element 0 is the hero cap and element
        /// 1 the monster cap. For example, level 1 allows 5 heroes and 10 monsters. At level 0 the
        /// hero cap is 0, so GetActive hides every type-2 unit that is not self or our-self.
        /// </summary>
        private static readonly int[][] PEOPLES = new int[][]
        {
            new int[] { 0, 10 }, new int[] { 5, 10 }, new int[] { 10, 15 }, new int[] { 15, 100 }
        };

        /// <summary>
        /// Index into PEOPLES. Initialize and ChangePeopleShowState keep it in 0..3 with Clamp. The
        /// default of 3 gives caps of 15 heroes and 100 monsters.
        /// </summary>
        private int people = 3;
        /// <summary>
        /// These four maps stay null until InitList runs. Every settings method that iterates them
        /// calls InitList first when heros is null.
        /// </summary>
        private Dictionary<long, UnitData> heros;
        private Dictionary<long, UnitData> pets;
        private Dictionary<long, UnitData> monsters;
        private Dictionary<long, StaticUnitData> npcs;
        /// <summary>
        /// Running counts of shown units, changed only by the Validate*ShowCount methods, which
        /// never take them below zero.
        /// </summary>
        private int heroCount;
        private int monsterCount;
        private int petCount;
        private bool selfActived = true;

        public bool RealtimeShadow { get; private set; } = true;   //true:实时阴影，false:静态阴影
        public bool ShowHurt { get; set; } = true;
        public bool ShowTeammatesAni { get; set; } = true;
        public bool ShowTitle { get; private set; } = true;    //称号显示
        public bool ShowSelfHeadInfo { get; private set; } = true;//队长头像信息

        //角色显示数量（非模型显示数量）
        public int NumberOfHeroOnScreen { get => PEOPLES[people][0]; }

        public bool SelfActived
        {
            get => selfActived;
            // Only a real change is stored and passed to ValidateActive on the player's own data.
            // Repeated sets to the same value do nothing, and Initialize's assignment of true
            // triggers work only if the flag was false.
            set
            {
                if (value != selfActived)
                {
                    selfActived = value;
                    GlobalModule.SelfData.ValidateActive(false);
                }
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void Initialize(bool realtimeShadow, bool showHurt, bool showTeammatesAni, bool showTitle,
            int people, bool showSelfHeadInfo)
        {
            RealtimeShadow = realtimeShadow;
            ShowHurt = showHurt;
            ShowTeammatesAni = showTeammatesAni;
            ShowTitle = showTitle;
            // Out-of-range levels are clamped: 7 becomes 3 and -1 becomes 0.
            this.people = Mathf.Clamp(people, 0, PEOPLES.Length - 1);
            SelfActived = true;
            heroCount = monsterCount = petCount = 0;
        }
        
        /// <summary>
        /// The checks run in order. Self uses SelfActived. Our-self units and type 10 are always
        /// shown. Then come the per-type rules, and any other type is shown.
        /// </summary>
        public bool GetActive(UnitData data)
        {
            if (data.IsSelf)
            {
                return SelfActived;
            }
            if (data.IsOurSelf||data.Type == 10)
            {
                return true;
            }
            
            if (data.Type == 2)
            {
                if (PEOPLES[people][0] <= 0)
                {
                    return false;
                }

                if (GlobalModule.SelfData.IsTeammates(data))
                {
                    return true;
                }

                // A hero is shown while the count is below the cap. At exactly the cap, a hero
                // that is already active keeps its place. With cap 5 and count 5, an active hero
                // stays shown and an inactive one is refused.
                return heroCount <PEOPLES[people][0] || data.Actived && heroCount == PEOPLES[people][0];
            }

            if (data.Type == 3)
            {
                // When the map does not set BaseLimitMonster, every monster is shown whatever the
                // level.
                if (!Singleton<SceneController>.Ins.MapDB.BaseLimitMonster)
                {
                    return true;
                }
                if (PEOPLES[people][1] <= 0)
                {
                    return false;
                }
                // Monsters whose Db type is 2 or 3, and monsters of the player's faction, skip the
                // cap. The casts treat type-3 units as MonsterData.
                if ((data as MonsterData).Db.type == 2 || (data as MonsterData).Db.type == 3 ||
                    data.faction == GlobalModule.SelfData.faction)
                {
                    return true;
                }

                // The same rule as for heroes, applied to the monster cap and monster count.
                return monsterCount < PEOPLES[people][1] || data.Actived && monsterCount == PEOPLES[people][1];
            }

            if (data.Type == 5)
            {
                
                // A pet with no owner is checked against the hero cap using petCount. A pet with
                // an owner simply follows its owner's Actived state.
                if ((data as PetData).Owner == null)
                {
                    return petCount < PEOPLES[people][0];
                }

                return (data as PetData).Owner.Actived;
            }
            
            if (data.Type == 11)
            {
                
                // An escort with no owner is always shown; otherwise it follows its owner.
                if ((data as EscortData).Owner == null)
                {
                    return true;
                }

                return (data as EscortData).Owner.Actived;
            }

            return true;
        }

        public void ChangePeopleShowState(int value)
        {
            // Only a level that actually changes does any work.
            value = Mathf.Clamp(value, 0, PEOPLES.Length - 1);

            if (people != value)
            {
                if (heros == null)
                {
                    InitList();
                }
                // The new level is stored before the loops, so any cap read during ValidateActive
                // already uses it.
                people = value;
                var herosCount = heroCount;
                // A group is re-validated only when its current count exceeds the new cap. Going
                // from level 3 to level 1 with 12 heroes and 40 monsters shown re-validates
                // heroes, pets and monsters, because 12 > 5 and 40 > 10.
                if (herosCount > PEOPLES[value][0])
                {
                    foreach (var v in heros)
                    {
                        v.Value.ValidateActive(true);
                    }

                    foreach (var v in pets)
                    {
                        v.Value.ValidateActive(true);
                    }
                }

                var monsterCount = this.monsterCount;
                if (monsterCount > PEOPLES[value][1])
                {
                    foreach (var v in monsters)
                    {
                        v.Value.ValidateActive(true);
                    }
                }
            }
        }

        public void ValidateHeroShowCount(bool increase)
        {
            if (increase)
            {
                heroCount++;
                return;
            }
            // A decrement at zero leaves the count at 0 rather than making it negative.
            if (heroCount > 0)
            {
                heroCount--;
            }
        }

        public void ValidatePetShowCount(bool increase)
        {
            if (increase)
            {
                petCount++;
                return;
            }
            if (petCount > 0)
            {
                petCount--;
            }
        }

        public void ValidateMonsterShowCount(UnitData unit, bool increase)
        {
            // Only monsters flagged ActiveCounting change the monster count, so the others never
            // use up cap slots.
            if (!unit.ActiveCounting)
            {
                return;
            }
            if (increase)
            {
                monsterCount++;
                return;
            }
            if (monsterCount > 0)
            {
                monsterCount--;
            }
        }

        public void ChangeShadowType(bool realtime)
        {
            // If the shadow type has not changed, nothing happens. Otherwise the static-shadow
            // flag, the inverse of realtime, goes to the player and to every cached hero, pet,
            // monster and NPC.
            if (RealtimeShadow == realtime)
            {
                return;
            }
            RealtimeShadow = realtime;
            bool staticShadow = !realtime;
            if (heros == null)
            {
                InitList();
            }

            var self = GlobalModule.SelfData;
            self.ValidateStaticShadow(staticShadow);
            foreach (var v in heros)
            {
                (v.Value as LivingData).ValidateStaticShadow(staticShadow);
            }
            foreach (var v in pets)
            {
                (v.Value as LivingData).ValidateStaticShadow(staticShadow);
            }
            foreach (var v in monsters)
            {
                (v.Value as LivingData).ValidateStaticShadow(staticShadow);
            }
            foreach (var v in npcs)
            {
                (v.Value as NpcData).ValidateStaticShadow(staticShadow);
            }
        }

        public void ChangeTitleState(bool show)
        {
            if (ShowTitle != show)
            {
                ShowTitle = show;
                if (heros == null)
                {
                    InitList();
                }
                // Only heroes that have a spawned Unit with a HeadInfo refresh their title. The
                // rest pick up ShowTitle whenever they next read it.
                foreach (var v in heros)
                {
                    if (v.Value.Unit != null && v.Value.Unit.HeadInfo != null)
                    {
                        v.Value.Unit.HeadInfo.ValidateTitle();
                    }
                }

            }
        }

        public void ChangeSelfHeadInfoState(bool show)
        {
            if (ShowSelfHeadInfo != show)
            {
                ShowSelfHeadInfo = show;
                // Only the player's own head info depends on this flag, so only SelfData is
                // refreshed.
                GlobalModule.SelfData.ValidateHeadInfoDisplay();
            }
        }

        private void InitList()
        {

            // The heros check makes the fetch run once. Type codes 2, 5 and 3 match the hero, pet
            // and monster branches in GetActive.
            if (heros != null)
            {
                return;
            }
            var unitMgr = Singleton<UnitManager>.Ins;
            heros = unitMgr.GetUnits(2);
            pets = unitMgr.GetUnits(5);
            monsters = unitMgr.GetUnits(3);
            npcs = unitMgr.GetStaticUnits(6);
        }
    }
}
