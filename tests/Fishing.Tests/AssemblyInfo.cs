using Xunit;

// The engine stand-in is one frame loop per process: the tests take turns on it.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
