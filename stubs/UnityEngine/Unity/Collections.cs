// Stand-in for Unity: Unity.Collections (NativeArray over a managed array, allocators, job safety attributes).
using System;
using System.Collections;
using System.Collections.Generic;

namespace Unity.Collections
{
    public enum Allocator
    {
        Invalid = 0,
        None = 1,
        Temp = 2,
        TempJob = 3,
        Persistent = 4
    }

    public enum NativeArrayOptions
    {
        UninitializedMemory = 0,
        ClearMemory = 1
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Parameter)]
    public sealed class ReadOnlyAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Parameter)]
    public sealed class WriteOnlyAttribute : Attribute
    {
    }

    public struct NativeArray<T> : IDisposable, IEnumerable<T> where T : struct
    {
        private T[] buffer;

        /// <summary>
        /// Allocator and options are ignored: the buffer is always zeroed, where Unity leaves the
        /// contents undefined for UninitializedMemory and tracks the allocation.
        /// </summary>
        public NativeArray(int length, Allocator allocator, NativeArrayOptions options = NativeArrayOptions.ClearMemory)
        {
            buffer = new T[length];
        }

        public NativeArray(T[] array, Allocator allocator)
        {
            buffer = (T[])array.Clone();
        }

        public int Length => buffer?.Length ?? 0;
        public bool IsCreated => buffer != null;

        public T this[int index]
        {
            get => buffer[index];
            set => buffer[index] = value;
        }

        public T[] ToArray() => (T[])buffer.Clone();

        /// <summary>
        /// Copies only the shorter length, where Unity throws when the two lengths differ; CopyTo
        /// below does the same.
        /// </summary>
        public void CopyFrom(T[] array) => Array.Copy(array, buffer, Math.Min(array.Length, buffer.Length));

        public void CopyTo(T[] array) => Array.Copy(buffer, array, Math.Min(array.Length, buffer.Length));

        public void Dispose() => buffer = null;

        public IEnumerator<T> GetEnumerator() => ((IEnumerable<T>)(buffer ?? new T[0])).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

namespace Unity.Collections.LowLevel.Unsafe
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class NativeDisableContainerSafetyRestrictionAttribute : Attribute
    {
    }
}
