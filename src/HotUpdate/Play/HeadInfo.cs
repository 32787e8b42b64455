/*
 * Static registry that pools head objects by concrete type and keeps them updated. Initialize must
 * run once before the rest: it registers Validate with the camera manager and caches the
 * UnitManager lists for each unit kind. On each camera callback, Validate passes the scene focus
 * position to ValidateHeadInfo on the self unit and on every cached unit. Take and Restore form
 * the pool that BaseHead.Release returns to.
 */
using AOT;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate.Play
{
    public static class HeadInfo
    {
        public static bool Validating { get; set; } = false;

        //可显示的半径
        public const float RANG = 20f;

        /// <summary>
        /// One stack per concrete head type, created on the first Take of that type.
        /// </summary>
        private static readonly Dictionary<Type, Stack<IHeadInfo>> pools = new Dictionary<Type, Stack<IHeadInfo>>();

        private static List<UnitData> heros;

        private static List<UnitData> pets;

        private static List<UnitData> monsters;

        private static List<UnitData> escorts;

        private static List<UnitData> tombstone;

        private static List<StaticUnitData> npcs;

        private static List<StaticUnitData> collections;

        private static List<StaticUnitData> exterUnits;

        private static List<StaticUnitData> campfire;

        private static List<StaticUnitData> post;

        private static List<StaticUnitData> chest;

        /// <summary>
        /// Pops a pooled instance of T if there is one, else creates one; callers then call
        /// SetUnit. Because only Take creates stacks, Restore discards objects of a type that was
        /// never taken.
        /// </summary>
        public static IHeadInfo Take<T>() where T : IHeadInfo, new()
        {
            var type = typeof(T);
            pools.TryGetValue(type, out var stack);
            if (stack == null)
            {
                stack = new Stack<IHeadInfo>();
                pools.Add(type, stack);
            }
            if (stack.Count > 0)
            {
                return stack.Pop();
            }
            return new T { };
        }

        public static void Restore(IHeadInfo headinfo)
        {
            // Released heads are pushed back: MonsterHead without limit, other types only while
            // their stack holds fewer than 10, and extras are dropped. For a BaseHead, the Release
            // call below runs Restore again, this time with Released true.
            if (headinfo.Released)
            {
                if (pools.TryGetValue(headinfo.GetType(), out var stack))
                {
                    if (headinfo is MonsterHead)
                    {
                        stack.Push(headinfo);
                    }
                    else if (stack.Count < 10)
                    {
                        stack.Push(headinfo);
                    }
                }
            }
            else
            {
                LogUtil.LogError("HeadInfo 未先销毁就进行了回收");
                headinfo.Release();
            }
        }

        /// <summary>
        /// Empties only the MonsterHead pool, the one pool with no size cap.
        /// </summary>
        public static void Clear()
        {
            var type = typeof(MonsterHead);
            if (pools.TryGetValue(type, out var stack))
            {
                while (stack.Count > 0)
                    stack.Pop();
            }
        }

        static bool inited = false;

        public static void Initialize()
        {
            // The guard keeps repeated calls from registering Validate twice.
            if (inited)
                return;
            inited = true;
            Singleton<CameraManager>.Ins.AddValidades(Validate);
            // Validate and ValidateText use these fields without null checks, so they depend on
            // Initialize having run.
            heros = Singleton<UnitManager>.Ins.GetUnitsByList(UnitTypes.Hero);
            pets = Singleton<UnitManager>.Ins.GetUnitsByList(UnitTypes.Pet);
            monsters = Singleton<UnitManager>.Ins.GetUnitsByList(UnitTypes.Monster);
            escorts = Singleton<UnitManager>.Ins.GetUnitsByList(UnitTypes.Escort);
            tombstone = Singleton<UnitManager>.Ins.GetUnitsByList(UnitTypes.Tombstone);
            npcs = Singleton<UnitManager>.Ins.GetStaticUnitsByList(UnitTypes.NPC);
            collections = Singleton<UnitManager>.Ins.GetStaticUnitsByList(UnitTypes.Collections);
            campfire = Singleton<UnitManager>.Ins.GetStaticUnitsByList(UnitTypes.BonfirePoint);
            post = Singleton<UnitManager>.Ins.GetStaticUnitsByList(UnitTypes.GamePost);
            chest = Singleton<UnitManager>.Ins.GetStaticUnitsByList(UnitTypes.Chest);

            exterUnits = Singleton<UnitManager>.Ins.StaticUnitLogicer.ExterUnits;
        }

        private static void Validate()
        {
            Vector3 focusPosition = Singleton<SceneController>.Ins.FocusedPosition;
            GlobalModule.SelfData.ValidateHeadInfo(focusPosition);
            for (int i = 0, count = heros.Count; i < count; i++)
                heros[i].ValidateHeadInfo(focusPosition);
            for (int i = 0, count = pets.Count; i < count; i++)
                pets[i].ValidateHeadInfo(focusPosition);
            for (int i = 0, count = monsters.Count; i < count; i++)
                monsters[i].ValidateHeadInfo(focusPosition);
            for (int i = 0, count = escorts.Count; i < count; i++)
                escorts[i].ValidateHeadInfo(focusPosition);
            for (int i = 0, count = tombstone.Count; i < count; i++)
                tombstone[i].ValidateHeadInfo(focusPosition);
            for (int i = 0, count = npcs.Count; i < count; i++)
                npcs[i].ValidateHeadInfo(focusPosition);
            for (int i = 0, count = collections.Count; i < count; i++)
                collections[i].ValidateHeadInfo(focusPosition);
            for (int i = 0, count = exterUnits.Count; i < count; i++)
                exterUnits[i].ValidateHeadInfo(focusPosition);
            for (int i = 0, count = campfire.Count; i < count; i++)
                campfire[i].ValidateHeadInfo(focusPosition);
            for (int i = 0, count = post.Count; i < count; i++)
                post[i].ValidateHeadInfo(focusPosition);
            for (int i = 0, count = chest.Count; i < count; i++)
                chest[i].ValidateHeadInfo(focusPosition);
        }

        /// <summary>
        /// Only hero, pet and monster heads are refreshed, and units whose HeadInfo is null are
        /// skipped.
        /// </summary>
        public static void ValidateText()
        {
            if (!Singleton<SceneController>.Ins.MapInited)
                return;
            for (int i = 0, count = heros.Count; i < count; i++)
                heros[i].Unit.HeadInfo?.ValidateText();
            for (int i = 0, count = pets.Count; i < count; i++)
                pets[i].Unit.HeadInfo?.ValidateText();
            for (int i = 0, count = monsters.Count; i < count; i++)
                monsters[i].Unit.HeadInfo?.ValidateText();
        }
    }

}
