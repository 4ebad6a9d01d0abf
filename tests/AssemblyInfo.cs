using Xunit;

// The tests drive forms on one thread and share the process's settings, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
