// The programs keep process-wide state (settings, databases, working folder), so tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
