// Stand-in for Unity: UnityEngine.Profiling.Profiler (memory figures from the .NET runtime).
namespace UnityEngine.Profiling
{
    public static class Profiler
    {
        public static long GetTotalAllocatedMemoryLong() => System.GC.GetTotalMemory(false);
    }
}
