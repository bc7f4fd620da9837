using Xunit;

// Many jobs share process-wide state (the emulated registry, fixed ports, singletons, open forms), so
// the test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
