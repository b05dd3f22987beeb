/*
 * Tests that RaceManager orders racers by the highest lap they have reported and, within a lap, by
 * who reported it first. Each test builds a fresh manager with lap one reported for the given ids
 * in order.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The engine's state is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RaceManagerTests
{
    static RaceManager OnLapOne(params int[] ids)
    {
        var raceManager = new GameObject("RaceManager").AddComponent<RaceManager>();
        foreach (int id in ids)
            raceManager.OnLapFinish(1, id);
        return raceManager;
    }

    [Fact]
    public void RacerFinishingLapTwoGoesAheadOfLapOneAndBehindThoseOnLapTwo()
    {
        RaceManager raceManager = OnLapOne(1, 2, 3, 4);
        // Racer 3 moves to the front on lap two while 1, 2 and 4 keep their lap-one order.
        raceManager.OnLapFinish(2, 3);
        Assert.Equal(new List<int> { 3, 1, 2, 4 }, raceManager.getPositions());
        // Racer 4 lands behind 3, who reached lap two earlier, but ahead of racers still on lap
        // one.
        raceManager.OnLapFinish(2, 4);
        Assert.Equal(new List<int> { 3, 4, 1, 2 }, raceManager.getPositions());
        Assert.Equal(2, raceManager.CheckPosition(2, 4));
    }

    [Fact]
    public void FinishersArePlacedInOrderOfFinishingAndThreeFinishTheRace()
    {
        RaceManager raceManager = OnLapOne(1, 2, 3);
        foreach (int lap in new[] { 2, 3 })
            foreach (int id in new[] { 1, 2, 3 })
                raceManager.OnLapFinish(lap, id);
        // 3 then 1 finish lap four, so they lead in that order and 2 trails on lap three.
        raceManager.OnLapFinish(4, 3);
        raceManager.OnLapFinish(4, 1);
        Assert.Equal(new List<int> { 3, 1, 2 }, raceManager.getPositions());
        // The race stays unfinished until the third racer completes lap four.
        Assert.False(raceManager.CheckRaceFinish());
        raceManager.OnLapFinish(4, 2);
        Assert.True(raceManager.CheckRaceFinish());
    }
}
