using Xunit;

// The scene is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
