/*
 * Keeps the registry of dynamic scene units by type, each type with a guid dictionary and a list
 * holding the same entries. Side indexes track pets by owner, chat monsters, the boss and
 * exclusive holds. CreateUnit registers data and builds its scene object, RemoveUnit unlinks it
 * from every index before releasing it, and CleanUnits or CleanAll empty everything on a scene
 * change. Static map units go to StaticUnitLogicer instead. The constructor reads SceneController
 * and GlobalModule.SelfData once, so both must exist first.
 */
using System.Collections.Generic;
using AOT;
using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary>
    /// Holds back creation of a unit. While its guid is listed, data arriving for it is parked in
    /// data, and it is created when the monster in target is removed.
    /// </summary>
    public class ExclusiveData
    {
        public UnitData target;
        public UnitData data;
    }

    public class UnitManager : Singleton<UnitManager>
    {
        public StaticUnitLogicer StaticUnitLogicer { get; private set; }
        public MonsterData Boss { get; private set; }

        /// <summary>
        /// Type to guid to data, kept in step with unitLists, which holds the same data in
        /// insertion order.
        /// </summary>
        private readonly Dictionary<int, Dictionary<long, UnitData>> units = new();
        private readonly Dictionary<int, List<UnitData>> unitLists = new();
        /// <summary>
        /// Monsters with chat, keyed by guid cast to int.
        /// </summary>
        private readonly Dictionary<int, MonsterData> hasChatMonsters = new();
        /// <summary>
        /// Owner guid to that owner's pets; an owner's entry is dropped when its last pet leaves.
        /// </summary>
        private readonly Dictionary<long, Dictionary<long, PetData>> pets = new();
        private readonly Dictionary<long, ExclusiveData> exclusives = new();
        private readonly SceneController scene;
        /// <summary>
        /// Captured once in the constructor and used for every guid check.
        /// </summary>
        private readonly SelfData selfData;

        public UnitManager()
        {
            // Every type must be registered here, since CreateUnit releases data of unregistered
            // types.
            AddUnitType(UnitData.TypeSelf);
            AddUnitType(UnitData.TypeHero);
            AddUnitType(UnitData.TypeMonster);
            AddUnitType(UnitData.TypeDropItem);
            AddUnitType(UnitData.TypePet);
            AddUnitType(UnitData.TypeGodProtect);
            AddUnitType(UnitData.TypeBox);
            AddUnitType(UnitData.TypeBonfireBox);
            AddUnitType(UnitData.TypeEscort);
            AddUnitType(UnitData.TypeTombstone);
            AddUnitType(UnitData.TypeTrigger);

            UnitDataFactory.InitFactory<HeroData>(30);
            UnitDataFactory.InitFactory<MonsterData>(30);
            UnitDataFactory.InitFactory<PetData>(30);
            UnitDataFactory.InitFactory<GodProtectData>(10);
            UnitDataFactory.InitFactory<DropItemData>(30);

            Singleton<UnitFactory>.Ins.InitFactory<UnitHero>(30);
            Singleton<UnitFactory>.Ins.InitFactory<UnitMonster>(30);
            Singleton<UnitFactory>.Ins.InitFactory<UnitPet>(30);
            Singleton<UnitFactory>.Ins.InitFactory<UnitDropItem>(30);
            Singleton<UnitFactory>.Ins.InitFactory<UnitNpc>(20);
            Singleton<UnitFactory>.Ins.InitFactory<UnitCollection>(10);
            Singleton<UnitFactory>.Ins.InitFactory<UIUnit>(5);
            Singleton<UnitFactory>.Ins.InitFactory<UnitItem>(30);
            Singleton<UnitFactory>.Ins.InitFactory<UnitPoser>(1);

            UnitComponentFactory.InitFactory<HeroBody>(30);
            UnitComponentFactory.InitFactory<UnitMount>(30);
            UnitComponentFactory.InitFactory<UnitPendants>(50);
            UnitComponentFactory.InitFactory<UnitBody>(130);
            UnitComponentFactory.InitFactory<UnitAnimator>(200);
            UnitComponentFactory.InitFactory<ItemBody>(30);

            StaticUnitLogicer = new StaticUnitLogicer();
            scene = Singleton<SceneController>.Ins;
            selfData = GlobalModule.SelfData;
        }

        /// <summary>
        /// A type registered twice is ignored.
        /// </summary>
        public void AddUnitType(int type)
        {
            if (!units.ContainsKey(type))
            {
                units.Add(type, new Dictionary<long, UnitData>());
                unitLists.Add(type, new List<UnitData>());
            }
        }

        /// <summary>A hero by its guid (the arena view focuses its heroes so).</summary>
        public UnitData GetUnit(long guid) => GetUnit(guid, UnitType.HERO);

        //外部调用用
        public UnitData GetUnit(long guid, int type)
        {
            if (guid == selfData.Guid)
            {
                return selfData;
            }

            if (StaticUnitLogicer.IsStaticUnit(type))
            {
                return StaticUnitLogicer.GetUnit(guid, type);
            }

            if (units.TryGetValue(type, out var result))
            {
                result.TryGetValue(guid, out var unitData);
                return unitData;
            }

            return null;
        }

        public Dictionary<long, UnitData> GetUnits(int type)
        {
            // Returns the live dictionary, or null for an unregistered type, so caller changes
            // alter the registry.
            units.TryGetValue(type, out var result);
            return result;
        }

        public List<UnitData> GetUnitsByList(int type)
        {
            // Returns the live list, or null for an unregistered type.
            unitLists.TryGetValue(type, out var result);
            return result;
        }

        public Dictionary<long, StaticUnitData> GetStaticUnits(int type)
        {
            return StaticUnitLogicer.GetUnits(type);
        }

        public List<StaticUnitData> GetStaticUnitsByList(int type)
        {
            return StaticUnitLogicer.GetUnitsByList(type);
        }

        public Dictionary<long, PetData> GetPetByOwner(long guid)
        {
            // Null when the owner has no pets, since empty owner entries are removed.
            pets.TryGetValue(guid, out var result);
            return result;
        }

        public void AddExclusive(long guid, ExclusiveData data)
        {
            // The first hold for a guid wins; later calls with the same guid are ignored.
            if (!exclusives.ContainsKey(guid))
            {
                exclusives.Add(guid, data);
            }
        }

        /// <summary>
        /// Static types go to StaticUnitLogicer, and an unknown type or guid does nothing. A found
        /// unit is unlinked from the pet index, list, dictionary, camera lock, boss, focus and
        /// selection; monsters also leave the chat set and exclusive holds. Then its skill wrappers
        /// are cleared and its data is released.
        /// </summary>
        public void RemoveUnit(long guid, int type)
        {
            if (StaticUnitLogicer.IsStaticUnit(type))
            {
                StaticUnitLogicer.RemoveUnit(guid, type);
                return;
            }

            if (!units.TryGetValue(type, out var dataDic))
            {
                return;
            }

            if (!dataDic.TryGetValue(guid, out var data))
            {
                return;
            }

            // Special-cast pets are never put in the owner index, so only other pets are taken out
            // of it.
            if (data.Type == UnitData.TypePet && !(data as PetData).specialCast)
            {
                var ownerPets = GetPetByOwner((data as PetData).OwnerId);
                if (ownerPets != null)
                {
                    ownerPets.Remove(data.Guid);
                    if (ownerPets.Count == 0)
                    {
                        pets.Remove((data as PetData).OwnerId);
                    }
                }
            }

            unitLists[type].Remove(data);
            dataDic.Remove(guid);
            // Removing a camera-locked unit frees the lock.
            if (data.Unit.Locked)
            {
                Singleton<CameraManager>.Ins.LockUnit(null);
            }

            if (Boss == data)
            {
                Boss = null;
            }

            if (data.Focused)
            {
                scene.FocusedUnit = null;
            }

            if (data.Selected)
            {
                scene.SelectedUnit = null;
            }

            if (data.Type == UnitData.TypeMonster)
            {
                int monGuid = (int)guid;
                if (hasChatMonsters.ContainsKey(monGuid))
                {
                    hasChatMonsters.Remove(monGuid);
                }

                // Removing a monster ends every hold that targets it, and any data parked in those
                // holds is created now. Each hold is removed before CreateUnit runs, so the data
                // is not parked again. Example: a hold on guid 50 targets monster 9; removing 9
                // creates the parked data for 50.
                if (exclusives.Count > 0)
                {
                    // Matching guids are collected first, because changing the dictionary while
                    // enumerating it would throw.
                    var releasedKeys = new List<long>();
                    foreach (var item in exclusives)
                    {
                        if (item.Value.target.Guid == guid)
                        {
                            releasedKeys.Add(item.Key);
                        }
                    }

                    foreach (var key in releasedKeys)
                    {
                        var exclusive = exclusives[key];
                        exclusives.Remove(key);
                        if (exclusive.data != null)
                        {
                            CreateUnit(exclusive.data);
                        }
                    }
                }
            }

            // The last argument is true when the unit has no scene object, no state or a dead
            // state; the data is released only after this.
            ManagedSingleton<SkillModule>.Ins.ClearWrappers(guid, true, data.Unit == null || data.Unit.State == null || data.Unit.State.IsDead);
            data.Release();
        }

        /// <summary>
        /// on change scene
        /// </summary>
        public void CleanUnits(bool excludeOurSelf = false)
        {
            // Side indexes and the camera lock are cleared first.
            Boss = null;
            hasChatMonsters.Clear();
            pets.Clear();
            exclusives.Clear();
            Singleton<CameraManager>.Ins.LockUnit(null);

            // Every unit of every type is released, apart from the self type when excludeOurSelf
            // is set. Focus and selection that point at a unit are cleared before it goes.
            foreach (var item in units)
            {
                if (excludeOurSelf && item.Key == UnitData.TypeSelf)
                {
                    continue;
                }

                foreach (var unit in item.Value.Values)
                {
                    if (unit.Focused)
                    {
                        scene.FocusedUnit = null;
                    }

                    if (unit.Selected)
                    {
                        scene.SelectedUnit = null;
                    }

                    unit.Release();
                }

                item.Value.Clear();
            }

            foreach (var item in unitLists)
            {
                if (excludeOurSelf && item.Key == UnitData.TypeSelf)
                {
                    continue;
                }

                item.Value.Clear();
            }

            // These data factories, plus the monster, escort and drop-item unit factories, are
            // emptied; hero, pet and god-protect data factories are kept across scenes.
            UnitDataFactory.Clear<MonsterData>();
            UnitDataFactory.Clear<BoxData>();
            UnitDataFactory.Clear<BonfireBoxData>();
            UnitDataFactory.Clear<EscortData>();
            UnitDataFactory.Clear<DropItemData>();
            UnitDataFactory.Clear<TriggerData>();

            Singleton<UnitFactory>.Ins.Clear<UnitMonster>();
            Singleton<UnitFactory>.Ins.Clear<UnitEscort>();
            Singleton<UnitFactory>.Ins.Clear<UnitDropItem>();

            UnitComponentFactory.Clear<DropItemBody>();
        }

        /// <summary>
        /// on change scene
        /// </summary>
        public void CleanAll(bool excludeOurSelf = false)
        {
            // Static units and poses are cleared after the dynamic units.
            CleanUnits(excludeOurSelf);
            StaticUnitLogicer.Clear();
            PoseActionUtil.ClearPose();
        }

        public void CreateUnit(UnitData data)
        {
            // Data for a held guid is parked in its hold instead of being created.
            if (exclusives.TryGetValue(data.Guid, out var exclusiveData))
            {
                exclusiveData.data = data;
                return;
            }

            if (units.TryGetValue(data.Type, out Dictionary<long, UnitData> dataDic))
            {
                // A new guid is added to both collections before its scene object is made.
                if (!dataDic.ContainsKey(data.Guid))
                {
                    dataDic.Add(data.Guid, data);
                    unitLists[data.Type].Add(data);
                    data.CreateUnit();

                    // A forced camera lock searches again when a unit of a searched type appears.
                    if (Singleton<CameraManager>.Ins.ForceLock && Singleton<ForceLockSearcher>.Ins.IsSearchType(data.Type))
                    {
                        Singleton<ForceLockSearcher>.Ins.Reset();
                    }

                    if (data.Type == UnitData.TypeMonster)
                    {
                        var monsterData = data as MonsterData;
                        if (monsterData.Db != null)
                        {
                            // Db.type 2 makes this monster the boss, replacing any earlier one,
                            // and selects it if nothing is selected.
                            if (monsterData.Db.type == 2)
                            {
                                Boss = data as MonsterData;
                                if (scene.SelectedUnit == null)
                                {
                                    scene.SelectedUnit = Boss;
                                }
                            }

                            // A positive chat value puts the monster in the chat set that
                            // ValidateFocusPosition searches.
                            if (monsterData.Db.chat > 0)
                            {
                                hasChatMonsters.Add((int)data.Guid, monsterData);
                            }
                        }
                        return;
                    }

                    if (data.Type == UnitData.TypePet)
                    {
                        // Pets with specialCast stay out of the owner index. Other pets are added
                        // under OwnerId, and the owner's dictionary is created with the first pet.
                        if (!(data as PetData).specialCast)
                        {
                            if (pets.TryGetValue((data as PetData).OwnerId, out var ownerPets))
                            {
                                if (!ownerPets.TryGetValue(data.Guid, out var _))
                                {
                                    ownerPets.Add(data.Guid, data as PetData);
                                }
                            }
                            else
                            {
                                ownerPets = new Dictionary<long, PetData>();
                                ownerPets.Add(data.Guid, data as PetData);
                                pets.Add((data as PetData).OwnerId, ownerPets);
                            }
                        }

                        return;
                    }

                    return;
                }
                else
                {
                    // For a guid already present, our own hero runs creation again, which
                    // SelfData.CreateUnit handles by reusing its unit. A different data object for
                    // that guid is released, and the same object is left alone.
                    if (data.IsSelf)
                    {
                        data.CreateUnit();
                    }
                    else if (dataDic[data.Guid] != data)
                    {
                        data.Release();
                    }

                    return;
                }
            }

            // Data of an unregistered type is released at once.
            data.Release();
        }

        /// <summary>
        /// Unlike CreateUnit, this does not consult holds and replaces any drop item already stored
        /// under the guid. The old one is released and taken out of the list, and the new one is
        /// appended.
        /// </summary>
        public void CreateDropItem(DropItemData data)
        {
            var dropitems = units[UnitData.TypeDropItem];
            if (dropitems.TryGetValue(data.Guid, out var dropItem))
            {
                dropItem.Release();
                unitLists[UnitData.TypeDropItem].Remove(dropItem);
                dropitems[data.Guid] = data;
                unitLists[UnitData.TypeDropItem].Add(data);
            }
            else
            {
                dropitems.Add(data.Guid, data);
                unitLists[UnitData.TypeDropItem].Add(data);
            }

            data.CreateUnit();
        }

        /// <summary>
        /// Picks the chat monster with head info nearest to position within 10 units; on equal
        /// distances the later one in enumeration wins because of &gt;=. Example: monsters at 4 and
        /// 7 give the one at 4, and a lone monster at 12 gives none. notValid becomes false only
        /// when a monster chats, and is passed on to StaticUnitLogicer with moveOver.
        /// </summary>
        public void ValidateFocusPosition(Vector2 position, bool moveOver)
        {
            bool notValid = true;
            if (hasChatMonsters.Count > 0)
            {
                var distance = 10f;
                MonsterData selected = null;
                foreach (var item in hasChatMonsters)
                {
                    if (item.Value.Unit != null && item.Value.Unit.HeadInfo != null)
                    {
                        var dis = Vector2.Distance(item.Value.Unit.Body.Position2D, position);
                        if (distance >= dis)
                        {
                            distance = dis;
                            selected = item.Value;
                        }
                    }
                }

                if (selected != null)
                {
                    notValid = false;
                    Singleton<UnitChatLogicer>.Ins.Chat(selected);
                }
            }

            StaticUnitLogicer.Update(position, notValid, moveOver);
        }

        public void InitByScene(int mapid)
        {
            // The map's static units are loaded through StaticUnitLogicer.
            StaticUnitLogicer.Initialize(mapid);
        }
    }
}
