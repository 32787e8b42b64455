/*
 * Turns arrays of sequential-layout structs into raw bytes by marshaling them into unmanaged
 * memory, and turns bytes back into struct arrays by copying them into a pinned managed array,
 * with typed wrappers fixing the element type. TransformDefine and LightMapParamDefine define such
 * layouts. CellIncludeIndex keeps parallel arrays of cell keys and index lists, reads and writes
 * them through ByteBuf, and finds a key's indexes by binary search over keys sorted ascending.
 */
using System;
using System.Runtime.InteropServices;
using AOT;
using UnityEngine;

namespace HotUpdate
{
    /// <summary>
    /// 地图专用序列化方式
    /// </summary>
    public static class SerializeMap
    {
        /// <summary>
        /// 与 DeSerialize 相对
        /// </summary>
        /// <param name="data"></param>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static byte[] Serialize<T>(T[] data)
        {
            // The buffer holds SizeOf<T>() bytes per element; a TransformDefine of ten floats
            // takes 40 bytes, so 500 elements make 20000 bytes. Elements are written one after
            // another, then the whole block is copied into a managed array and the unmanaged
            // memory is freed.
            int len = data.Length;
            int size = Marshal.SizeOf<T>();
            int count = size * len;
            IntPtr pointer = Marshal.AllocHGlobal(count);
            long start = pointer.ToInt64();

            for (int i = 0; i < len; i++)
            {
                IntPtr ptr = new IntPtr(start);
                // false because the freshly allocated memory holds no earlier structure to free
                // first.
                Marshal.StructureToPtr(data[i], ptr, false);
                start += size;
            }

            byte[] bytes = new byte[count];
            Marshal.Copy(pointer, bytes, 0, count);
            Marshal.FreeHGlobal(pointer);
            return bytes;
        }

        public static TransformDefine[] DeSerializeTransformDefine(byte[] bytes, int start = 0, int count = 0)
        {
            return DeSerialize<TransformDefine>(bytes, start, count);
        }
        
        public static LightMapParamDefine[] DeSerializeLightMapParamDefine(byte[] bytes, int start = 0, int count = 0)
        {
            return DeSerialize<LightMapParamDefine>(bytes, start, count);
        }
        
        public static LightMapInxDefine[] DeSerializeLightMapInxDefine(byte[] bytes, int start = 0, int count = 0)
        {
            return DeSerialize<LightMapInxDefine>(bytes, start, count);
        }

        private static T[] DeSerialize<T>(byte[] bytes, int start = 0, int count = 0)
        {
            // A count of 0 or less means everything from start to the end of the array.
            if (count <= 0)
            {
                count = bytes.Length - start;
            }

            var size = Marshal.SizeOf<T>();
            // The element count rounds down, so 90 bytes of TransformDefine data give 2 elements.
            T[] result = new T[count / size];
            // Pinning keeps the garbage collector from moving the array while raw bytes are
            // written to its address.
            var hObject = GCHandle.Alloc(result, GCHandleType.Pinned);
            try
            {
                // Copies the whole items held in count raw bytes into the pinned array.
                Marshal.Copy(bytes, start, hObject.AddrOfPinnedObject(), result.Length * size);
            }
            catch (Exception)
            {
                // Any copy failure, such as start plus the byte count running past the input,
                // yields an empty array; the finally block still frees the pin.
                return new T[0];
            }
            finally
            {
                hObject.Free();
            }

            return result;
        }
    }

    /// <summary>
    /// Field order fixes the byte layout: position x, y, z, then scale x, y, z, then rotation x, y,
    /// z, w, 40 bytes per element, which writer and reader must share.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TransformDefine
    {
        public float PositionX;
        public float PositionY;
        public float PositionZ;
        public float ScaleX;
        public float ScaleY;
        public float ScaleZ;
        public float RotationX;
        public float RotationY;
        public float RotationZ;
        public float RotationW;

        /// <summary>
        /// Fills 500 elements whose every field equals the element's index and sends them through
        /// Serialize and DeSerializeTransformDefine.
        /// </summary>
        public static void MarshalTest()
        {
            int testCount = 500;
            TransformDefine[] data = new TransformDefine[testCount];
            for (int i = 0; i < testCount; i++)
            {
                data[i] = new TransformDefine()
                {
                    PositionX = i,
                    PositionY = i,
                    PositionZ = i,
                    ScaleX = i,
                    ScaleY = i,
                    ScaleZ = i,
                    RotationX = i,
                    RotationY = i,
                    RotationZ = i,
                    RotationW = i,
                };
            }

            var dataBytes = SerializeMap.Serialize(data);
            var dataAf = SerializeMap.DeSerializeTransformDefine(dataBytes);
        }
    }
    
    
    /// <summary>
    /// Four floats, 16 bytes per element; the conversion puts scale in x and y and offset in z and
    /// w.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct LightMapParamDefine
    {
        public float LightMapScaleX;
        public float LightMapScaleY;
        public float LightMapOffsetX;
        public float LightMapOffsetY;

        public static implicit operator Vector4(LightMapParamDefine v)
        {
            return new Vector4(v.LightMapScaleX, v.LightMapScaleY, v.LightMapOffsetX, v.LightMapOffsetY);
        }
    }

    public class CellIncludeIndex
    {
        /// <summary>
        /// A single shared zero-length array is returned for every miss instead of a new one.
        /// </summary>
        private static readonly int[] EMPTY = new int[0];
        
        public int[] Cell;
        public int[][] Indexes;

        /// <summary>
        /// The layout is the cell count, then for each cell its key, its index count and those
        /// indexes; cells 3 and 8 with indexes {1, 2} and {} are read from 2, 3, 2, 1, 2, 8, 0.
        /// </summary>
        public static CellIncludeIndex Read(ByteBuf bytes)
        {
            int howmanycell = bytes.ReadInt();
            int[] cell = new int[howmanycell];
            int[][] indexes = new int[howmanycell][];
            for (int i = 0; i < howmanycell; i++)
            {
                cell[i] = bytes.ReadInt();
                var idxnum = bytes.ReadInt();
                var idxes = new int[idxnum];
                indexes[i] = idxes;
                for (int j = 0; j < idxnum; j++)
                {
                    idxes[j] = bytes.ReadInt();
                }
            }

            return new CellIncludeIndex
            {
                Cell = cell,
                Indexes = indexes
            };
        }

        public void Write(ByteBuf bytes)
        {
            // Writes the same layout Read expects, taking Indexes[i] as the list for Cell[i], so
            // Indexes needs an entry for each cell.
            var num = Cell.Length;
            bytes.WriteInt(num);
            for (int i = 0; i < num; i++)
            {
                bytes.WriteInt(Cell[i]);
                var indexes = Indexes[i];
                var numIndex = indexes.Length;
                bytes.WriteInt(numIndex);
                for (int j = 0; j < numIndex; j++)
                {
                    bytes.WriteInt(indexes[j]);
                }
            }
        }

        /// <summary>
        /// 在编辑器工具中使用的
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public int[] GetIncludeIndexes(int key)
        {
            var idx = -1;
            var num = Cell.Length;
            if (num == 0)
            {
                return EMPTY;
            }
            
            if (num == 1)
            {
                return Cell[0] == key ? Indexes[0] : EMPTY;
            }

            // The search below assumes Cell is sorted ascending; keys outside its first and last
            // values miss at once.
            if (key < Cell[0] || key > Cell[num-1])
            {
                return EMPTY;
            }
            
            var min = 0;
            var max = num;
            var mid = 0;

            // Narrows min and max until the key is found or they meet. With Cell {2, 5, 9, 14},
            // key 9 is found at mid 2 straight away; key 6 moves max to 2, then min to 1 and then
            // 2, and stops with min equal to max, returning EMPTY.
            while (min <= max)
            {
                mid = (min + max)/2;
                if (Cell[mid] == key)
                {
                    idx = mid;
                    break;
                }
                if (min == max)
                {
                    break;
                }
                if (Cell[mid] < key)
                {
                    if (min != mid)
                    {
                        min = mid;
                    }
                    else
                    {
                        min++;
                    }
                }
                else if (Cell[mid] > key)
                {
                    if (max != mid)
                    {
                        max = mid;
                    }
                    else
                    {
                        max--;
                    }
                }
            }

            if (idx > -1)
            {
                return Indexes[idx];
            }

            return EMPTY;
        }
    }
}
