using UnityEngine;
using Xunit;

// The tests share the engine's static state, so they never run in parallel.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RulesTests
{
    [Fact]
    public void PotValueSumsPotPatternAndColourAndNoneIsWorthNothing()
    {
        Engine.Reset(false);
        GameManager manager = new GameObject("GameManager").AddComponent<GameManager>();

        Assert.Equal(1200, manager.CalculatePotValue(8, 9, 9));
        Assert.Equal(0, manager.CalculatePotValue(50, 50, 50));
    }
}
