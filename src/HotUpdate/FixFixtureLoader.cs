//组件夹具ComponentFixture加载器
using System;
using System.Collections.Generic;
using AOT;
using UnityEngine;

namespace HotUpdate
{
    /// <summary>
    /// Extension methods that bind plain fixture objects to ComponentFixture components and fill
    /// their fields; per-type field lists are cached in a static dictionary.
    /// </summary>
    public static class FixFixtureLoader
    {
        /// <summary>
        /// Filled on the first assign of each type and never cleared, so field metadata is computed
        /// once per type.
        /// </summary>
        private static readonly Dictionary<Type, ComponentFiledInfo[]> typeFiledInfoCache = new Dictionary<Type, ComponentFiledInfo[]>();

        /// <summary>
        /// Runtime mode (forInspector false) links object and fixture both ways and reads the
        /// cached values. Inspector mode leaves Target and Fixture alone, rereads the serialized
        /// arrays and suppresses missing-field errors. Fields are set in GetAllFiledInfos order,
        /// then OnAssign runs once.
        /// </summary>
        public static void FixAssign(this ComponentFixture @this, IFixtureComponent o, bool forInspector = false)
        {
            // A second assign only logs an error; the new object still replaces Target.
            if (@this.Target != null && !forInspector)
            {
                LogUtil.LogError(o.GetType().Name + " 重复Assign, Last:" + @this.Target.GetType().Name);
            }

            if (!forInspector)
            {
                o.Fixture = @this;
                @this.Target = o;
            }

            if (forInspector)
            {
                @this.ClearKeyValues();
            }

            var keyValues = @this.GetKeyValues();
            var componentFiledInfo = GetComponentFiledInfo(o);
            for (int i = 0, n = componentFiledInfo.Length; i < n; i++)
            {
                var info = componentFiledInfo[i];
                // A field with no entry of the same name keeps its default value.
                if (keyValues.TryGetValue(info.Name, out var array))
                {
                    o.SetValueArray(info, array, forInspector);
                }
                else
                {
                    if (!forInspector)
                        LogUtil.LogError(info.Name + " is Null");
                }
            }

            o.OnAssign();
        }

        public static T FixAssign<T>(this ComponentFixture @this) where T : FixComponentFixtureBase
        {
            T temp = Activator.CreateInstance<T>();
            @this.FixAssign(temp);
            return temp;
        }

        /// <summary>
        /// Always creates and assigns a new T; returns null when the object has no
        /// ComponentFixture.
        /// </summary>
        public static T FixAssignFixture<T>(this Transform obj) where T : FixComponentFixtureBase
        {
            ComponentFixture fixture = obj.GetComponent<ComponentFixture>();
            if (!fixture)
            {
                return null;
            }

            return fixture.FixAssign<T>();
        }

        public static T FixAssignFixture<T>(this GameObject obj)  where T : FixComponentFixtureBase
        {
            if (!obj)
            {
                return null;
            }
            return obj.transform.FixAssignFixture<T>();
        }

        public static T FixAssignFixtureCache<T>(this ComponentFixture fixture) where T : FixComponentFixtureBase
        {
            if (!fixture)
            {
                return null;
            }
            return fixture.transform.FixAssignFixtureCache<T>();
        }

        /// <summary>
        /// Reuses Target only when its exact type is T, not a subclass. Otherwise a new T is
        /// assigned, which replaces Target and logs the repeat-assign error.
        /// </summary>
        public static T FixAssignFixtureCache<T>(this Transform obj) where T : FixComponentFixtureBase
        {
            ComponentFixture fixture = obj.GetComponent<ComponentFixture>();
            if (fixture)
            {
                if (fixture.Target != null && typeof(T) == fixture.Target.GetType())
                {
                    return (T)fixture.Target;
                }

                return fixture.FixAssign<T>();
            }

            return null;
        }

        public static T FixAssignFixtureCache<T>(this GameObject obj) where T : FixComponentFixtureBase
        {
            if (!obj)
            {
                return null;
            }
            return obj.transform.FixAssignFixtureCache<T>();
        }
        
        private static ComponentFiledInfo[] GetComponentFiledInfo(Type t)
        {
            if (typeFiledInfoCache.TryGetValue(t, out var infos))
            {
                return infos;
            }

            return null;
        }

        /// <summary>
        /// Returns the cached list for the object's runtime type, building it through the object's
        /// own GetAllFiledInfos on first use.
        /// </summary>
        private static ComponentFiledInfo[] GetComponentFiledInfo(IFixtureComponent o)
        {
            var t = o.GetType();
            var infos = GetComponentFiledInfo(o.GetType());
            if (infos == null)
            {
                infos = o.GetAllFiledInfos();
                typeFiledInfoCache.Add(t, infos);
            }

            return infos;
        }
    }
}
