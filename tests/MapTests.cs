using System.Linq;
using System.Reflection;
using Xunit;

public class MapTests
{
    /// <summary>
    /// A null scenario leaves the scenarioFile variable unset, so VariableGet falls back to its
    /// default.
    /// </summary>
    static RMScript RunMain(string scenario)
    {
        RMScript map = new RMScript();
        if (scenario != null)
            map.Variables["scenarioFile"] = scenario;
        map.Main();
        return map;
    }

    static RandomMap.Trigger Trigger(RMScript map, string name)
    {
        // Single throws when no trigger or more than one trigger has the name, so any lookup also
        // asserts that the name is unique.
        return map.Triggers.Single(t => t.Name == name);
    }

    //==============================================================================
    // Main
    //==============================================================================
    [Fact]
    public void MainWithoutScenarioFileFailsBeforeTerrain()
    {
        RMScript map = RunMain(null);

        Assert.Equal("Failed to load. Invalid scenarioFile.", map.StatusText);
        Assert.Null(map.Terrain);
        Assert.Null(map.Scenario);
        Assert.Empty(map.Units);
        Assert.Empty(map.Armies);
    }

    //==============================================================================
    // UtilsCA
    //==============================================================================
    [Fact]
    public void MainMakesTheSevenWaveCamps()
    {
        RMScript map = RunMain("quest.scn");

        Assert.Equal("Done.", map.StatusText);
        // The loop body only looks the trigger up, so the check is that Trigger does not throw for
        // each camp 1001 to 1007.
        for (int nCamp = 1001; nCamp <= 1007; nCamp++)
            Trigger(map, "UtilsCA_CAMPL_" + nCamp + "_TRIGGER_SPAWN");

        RandomMap.Trigger spawn = Trigger(map, "UtilsCA_CAMPL_1001_TRIGGER_SPAWN");
        RandomMap.Trigger move = Trigger(map, "UtilsCA_CAMPL_1001_TRIGGER_MOVE");
        RandomMap.Trigger loop = Trigger(map, "UtilsCA_CAMPL_1001_TRIGGER_LOOP");
        Assert.False(spawn.Active);
        Assert.Equal("Timer(25)", spawn.Conditions[0]);
        // Location strings are "x,z" in invariant culture, so the comma in 158,362 separates the
        // coordinates. The army ID is matched loosely because it depends on the order in which
        // armies were created.
        Assert.Matches(@"^ArmyDistanceToPoint\(5, \d+, 158,362, <, 10\)$", spawn.Conditions[1]);
        Assert.Equal(new[] { "PlayerPopulation(5, <, 180)", "QuestVarCheck(ATTACK_COMPLETE, ==, 0)" }, spawn.Conditions.Skip(2));
        Assert.Matches(@"^ArmyDeploy\(5, \d+, Ba_Inf_Spearman, 158,362, 1, true\)$", spawn.Effects[0]);
        Assert.Equal("FireEvent(" + move.ID + ")", spawn.Effects[1]);
        Assert.Equal(new[] { "Timer(300)" }, Trigger(map, "UtilsCA_CAMPL_1001_TRIGGER_START").Conditions);
        Assert.Equal(new[] { "FireEvent(" + spawn.ID + ")" }, Trigger(map, "UtilsCA_CAMPL_1001_TRIGGER_START").Effects);
        Assert.Equal(new[] { "Timer(19)" }, loop.Conditions);
        // ArmyMove's last argument is the loop trigger ID, so the move effect must point at the
        // loop trigger created for the same camp.
        Assert.EndsWith(", " + loop.ID + ")", move.Effects.Single());

        // Camp 1004 has no factory: no distance condition, and it deploys at its own spot.
        RandomMap.Trigger noFactory = Trigger(map, "UtilsCA_CAMPL_1004_TRIGGER_SPAWN");
        Assert.DoesNotContain(noFactory.Conditions, c => c.StartsWith("ArmyDistanceToPoint"));
        Assert.Contains(", 158,376, ", noFactory.Effects[0]);
        // Counts every unit placed on this map, from all camps together.
        Assert.Equal(4, map.Units.Count);
    }

    //==============================================================================
    // UtilsAH
    //==============================================================================
    [Fact]
    public void AddGroupingPlacesTheNamedGroupingAtThePointInMeters()
    {
        RMScript map = new RMScript();
        // The method is private, so it is reached by reflection. Invoke does not widen double to
        // float, so the float arguments need the f suffix.
        typeof(RMScript).GetMethod("UtilsAH_AddGrouping", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(map, new object[] { 5, "camp grouping", 100.0f, 200.0f, "UtilsCA_CAMPL_", 1003, true });

        // With MapSizeMeters 400, 100 m becomes 0.25 and is turned back into 100 m. The name is
        // strCounter + nIndex + "_GROUPING". Record equality compares every field by value.
        Assert.Equal(new RandomMap.Grouping("UtilsCA_CAMPL_1003_GROUPING", "camp grouping", 5, "player Grouping", 100, 200, true), map.Groupings.Single());
    }

    //==============================================================================
    // UtilsGT
    //==============================================================================
    [Fact]
    public void MainSetsUpTheTierTrackingTriggers()
    {
        RMScript map = RunMain("quest.scn");

        Assert.Equal(new[] { "QuestVarSet(GT_PlayerTier, 0)" }, Trigger(map, "UtilsGT_PREINIT").Effects);
        Assert.True(Trigger(map, "UtilsGT_PREINIT").RunImmediately);
        // Skip(1) passes over the pre-init trigger, which must be created first.
        Assert.Equal(new[] { "UtilsGT_TRACKING_1001", "UtilsGT_TRACKING_1002", "UtilsGT_TRACKING_1003", "UtilsGT_TRACKING_1004", "UtilsGT_TRACKING_1005" },
            map.Triggers.Skip(1).Take(5).Select(t => t.Name));

        // The bounds give the layout: the first tier has only "< 25", the second covers 25 to 29
        // (5 levels per tier from level 20), and the fifth (nTier 4) starts at 20 + 4 * 5 = 40
        // with no upper bound.
        Assert.Equal(new[] { "PlayerLevel(1, <, 25)" }, map.Triggers[1].Conditions);
        Assert.Equal(new[] { "PlayerLevel(1, >=, 25)", "PlayerLevel(1, <, 30)" }, map.Triggers[2].Conditions);
        Assert.Equal(new[] { "QuestVarSet(GT_PlayerTier, 1)", "SetNuggetStats(180, 0.18, 0.15)" }, map.Triggers[2].Effects);
        Assert.Equal(new[] { "PlayerLevel(1, >=, 40)" }, map.Triggers[5].Conditions);
        Assert.Equal(new[] { "QuestVarSet(GT_PlayerTier, 4)", "SetNuggetStats(700, 0.7, 0.7)" }, map.Triggers[5].Effects);
    }
}
