// The game keeps static state (singletons, GameData, PlayerPrefs): tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
