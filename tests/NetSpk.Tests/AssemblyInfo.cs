using Xunit;

// The functions run against one in-process database, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
