/*
 * Extension helpers that compare, decode and pack a HeroId against its proto form by id, platform
 * and server. They also read an integer from an EnumMenberInt attribute on an enum member and sort
 * any IList in place with a comparison.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Reflection;


namespace HotUpdate.Play
{
    [AttributeUsage(AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
    public class EnumMenberInt : System.Attribute
    {
        private int value;
        /// <summary>
        /// Lets callers tell an explicitly set Value of zero apart from the default zero.
        /// </summary>
        private bool isValueSetExplicitly = false;
        public int Value
        {
            get
            {
                return value;
            }
            set
            {
                this.value = value;
                this.isValueSetExplicitly = true;
            }
        }

        public bool IsValueSetExplicitly
        {
            get
            {
                return this.isValueSetExplicitly;
            }
        }
    }
    public static class Extensions
    {
        public static bool IsSame(this HeroId heroId, Proto.HeroIDProto proto)
        {
            return heroId.PlatformId == proto.PlatformID && heroId.ServerId == proto.ServerID 
                && heroId.Id == proto.HeroID;
        }

        public static void Decode(this HeroId heroId, Proto.HeroIDProto proto)
        {
            heroId.Initialize(proto.HeroID, proto.PlatformID, proto.ServerID);
        }

        public static long ToHeroIdLong(this Proto.HeroIDProto proto)
        {
            return HeroId.ToLong(proto.HeroID, proto.PlatformID, proto.ServerID);
        }

        /// <summary>
        /// Looks up the member by the value's name and returns Value from its first EnumMenberInt
        /// attribute, or -2 when there is none. For a value with no member of that name, such as an
        /// undefined number or a flag combination, memberInfos is empty and the index throws.
        /// </summary>
        public static int GetEnumMemberInt(this Enum enumValue)
        {
            Type enumType = enumValue.GetType();
            MemberInfo[] memberInfos = enumType.GetMember(enumValue.ToString());
            object[] attributes = memberInfos[0].GetCustomAttributes(false);
            for (int i = 0, count = attributes.Length; i < count; i++)
            {
                if (attributes[i] is EnumMenberInt)
                {
                    return (attributes[i] as EnumMenberInt).Value;
                }
            }
            return -2;
        }

        /// <summary>
        /// A List&lt;T&gt; is sorted directly. Any other IList is copied, sorted and written back
        /// element by element, so the caller's instance ends up in the new order. List.Sort is not
        /// stable, so equal items may swap.
        /// </summary>
        public static void Sort<T>(this IList<T> list, Comparison<T> comparison)
        {
            List<T> asList = list as List<T>;
            if (asList != null)
            {
                asList.Sort(comparison);
            }
            else
            {
                List<T> tempVertexList = new List<T>(list);
                tempVertexList.Sort(comparison);

                for (int i = 0; i < list.Count; ++i)
                {
                    list[i] = tempVertexList[i];
                }
            }
        }
    }
}
