using Xunit;

// The apps keep statics (Application.Current, the shell, the dispatcher): tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
