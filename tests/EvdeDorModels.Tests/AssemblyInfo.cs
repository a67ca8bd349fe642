using Xunit;

// RDMLib is static and there is one line, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
