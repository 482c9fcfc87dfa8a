using Xunit;

// The engine stand-in is one scene with one clock, as in the player: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
