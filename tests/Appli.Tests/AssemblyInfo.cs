// The game keeps its state in singletons (AppData, FormManager, the canvas), so tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
