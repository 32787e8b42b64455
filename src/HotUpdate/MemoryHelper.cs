/*
 * Compares Unity's total allocated memory with two adjustable thresholds, 1500 MiB and 1000 MiB by
 * default; between them, both checks return false.
 */
using UnityEngine.Profiling;

namespace HotUpdate
{
    public static class MemoryHelper
    {
    public static bool OutMemoryLimit()
    {
        return Profiler.GetTotalAllocatedMemoryLong() > MemoryLimit;
    }

    public static bool InMemorySecure()
    {
        return Profiler.GetTotalAllocatedMemoryLong() < MemorySecure;
    }

    public static void GetMemory()
    {
    }
    
    public static long MemoryLimit { get; set; } = 1500L * 1024 * 1024;
    public static long MemorySecure { get; set; } = 1000L * 1024 * 1024;
    }
}
