/*
 * ByteBuf extensions that store an array as an int count followed by its elements, with a generic
 * form that hands each element to its own Write and Read and an int form that writes raw ints.
 * Reading mirrors that layout, so a null or empty array is written as count 0 and comes back as an
 * empty array, not null.
 */
using System.Runtime.CompilerServices;

namespace HotUpdate
{
    public static class MapSerializationUtil
    {
        /// <summary>
        /// 将一个引用类型的数组序列化
        /// </summary>
        /// <param name="this"></param>
        /// <param name="array"></param>
        /// <typeparam name="T"></typeparam>
        public static void WriteArray<T>(this ByteBuf @this, T[] array) where T : IMapSerialization<T>
        {
            if (array == null || array.Length == 0)
            {
                @this.WriteInt(0);
                return;
            }

            int num = array.Length;
            @this.WriteInt(num);
            for (int i = 0; i < num; ++i)
            {
                array[i].Write(@this);
            }
        }

        /// <summary>
        /// 将一个引用类型的数组反序列化
        /// </summary>
        /// <param name="this"></param>
        public static T[] ReadArray<T>(this ByteBuf @this, int codeVersion) where T : IMapSerialization<T>, new()
        {
            // The count is taken as read; each element is built with new T() and then filled by
            // its own Read, which receives codeVersion unchanged.
            int num = @this.ReadInt();
            T[] array = new T[num];
            for (int i = 0; i < num; ++i)
            {
                array[i] = new T();
                array[i].Read(@this, codeVersion);
            }

            return array;
        }

        /// <summary>
        /// 将int[]值类型数组序列化
        /// </summary>
        /// <param name="this"></param>
        /// <param name="array"></param>
        public static void WriteArray(this ByteBuf @this, int[] array)
        {
            if (array == null || array.Length == 0)
            {
                @this.WriteInt(0);
                return;
            }

            int num = array.Length;
            @this.WriteInt(num);
            // For example {7, 9} is written as the ints 2, 7, 9.
            for (int i = 0; i < num; ++i)
            {
                @this.WriteInt(array[i]);
            }
        }

        /// <summary>
        /// 将int[]值类型数组反序列化
        /// </summary>
        /// <param name="this"></param>
        public static int[] ReadArray(this ByteBuf @this)
        {
            int num = @this.ReadInt();
            int[] array = new int[num];
            for (int i = 0; i < num; ++i)
            {
                array[i] = @this.ReadInt();
            }

            return array;
        }
    }
}
