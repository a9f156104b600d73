// Stand-in for the game engine's map-scripting API: not the engine. It does no game work; it
// keeps plain records of what a map script asks of it, for the host and the tests to read.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

public abstract class RandomMap
{
    //==============================================================================
    // Records
    //==============================================================================
    public record Unit(int ID, int DefID, int PlayerID, string Proto, float X, float Z);
    public record Army(int ID, int PlayerID, string Name, List<int> UnitIDs);
    public record Grouping(string Name, string GroupingName, int PlayerID, string ClassName, float X, float Z, bool Rotate);

    public class Trigger
    {
        public int ID;
        public string Name;
        public bool Active;
        public bool RunImmediately;
        public bool Loop;
        public int Priority;
        public List<string> Conditions = new List<string>();
        public List<string> Effects = new List<string>();
    }

    // The map that new ObjectDefs place their units on.
    [ThreadStatic] internal static RandomMap s_Current;

    public Dictionary<string, string> Variables = new Dictionary<string, string>();
    public float MapSizeMeters = 400;

    public string StatusText;
    public float Progress;
    public string Terrain;
    public string Scenario;
    public bool SkipBeautify;
    public string ExternalObjectsClass;

    public List<Unit> Units = new List<Unit>();
    public List<Army> Armies = new List<Army>();
    public List<Grouping> Groupings = new List<Grouping>();
    public List<Trigger> Triggers = new List<Trigger>();

    internal int m_NextObjectDefID = 1;

    protected RandomMap()
    {
        s_Current = this;
    }

    public abstract void Main();

    //==============================================================================
    // Map
    //==============================================================================
    public string VariableGet(string name, string defaultValue)
    {
        return Variables.TryGetValue(name, out string value) ? value : defaultValue;
    }

    public float XMetersToFraction(float meters) { return meters / MapSizeMeters; }
    public float ZMetersToFraction(float meters) { return meters / MapSizeMeters; }
    public float XFractionToMeters(float fraction) { return fraction * MapSizeMeters; }
    public float ZFractionToMeters(float fraction) { return fraction * MapSizeMeters; }

    public void SetStatusText(string text, float progress)
    {
        StatusText = text;
        Progress = progress;
    }

    public void GetTerrain(string name) { Terrain = name; }
    public void InitializeFromScenario(string scenario) { Scenario = scenario; }
    public void SetSkipBeautify(bool skip) { SkipBeautify = skip; }

    // The scenario's objects are not read: only the class they go into is kept.
    public void PlaceExternalObjects(Class cls, float distance) { ExternalObjectsClass = cls.Name; }

    public void PlaceGroupingAtLoc(int playerID, string name, string grouping, Class cls, float xFraction, float zFraction, bool rotate)
    {
        Groupings.Add(new Grouping(name, grouping, playerID, cls.Name, XFractionToMeters(xFraction), ZFractionToMeters(zFraction), rotate));
    }

    //==============================================================================
    // Units and armies
    //==============================================================================
    internal void PlaceUnit(int defID, int playerID, string proto, float xFraction, float zFraction)
    {
        Units.Add(new Unit(Units.Count, defID, playerID, proto, XFractionToMeters(xFraction), ZFractionToMeters(zFraction)));
    }

    public void GetUnitPosition(int unitID, out float x, out float z)
    {
        x = Units[unitID].X;
        z = Units[unitID].Z;
    }

    public string GetTriggerLocationString(float x, float z)
    {
        return string.Format(CultureInfo.InvariantCulture, "{0},{1}", x, z);
    }

    public int CreateArmy(int playerID, string name)
    {
        Armies.Add(new Army(Armies.Count, playerID, name, new List<int>()));
        return Armies.Count - 1;
    }

    public void AddUnitsToArmy(int playerID, int armyID, int objectDefID)
    {
        Armies[armyID].UnitIDs.AddRange(Units.Where(u => u.DefID == objectDefID && u.PlayerID == playerID).Select(u => u.ID));
    }

    //==============================================================================
    // Triggers: conditions and effects go to the last trigger created
    //==============================================================================
    public int CreateTrigger(string name, bool active, bool runImmediately, bool loop = false)
    {
        Triggers.Add(new Trigger { ID = Triggers.Count, Name = name, Active = active, RunImmediately = runImmediately, Loop = loop });
        return Triggers.Count - 1;
    }

    Trigger CurrentTrigger => Triggers[Triggers.Count - 1];

    static string Line(string name, params object[] args)
    {
        return name + "(" + string.Join(", ", args.Select(a => Convert.ToString(a, CultureInfo.InvariantCulture))) + ")";
    }

    public void SetTriggerActive(bool active) { CurrentTrigger.Active = active; }
    public void SetTriggerPriority(int priority) { CurrentTrigger.Priority = priority; }

    public void TriggerCondition_Timer(float seconds) { CurrentTrigger.Conditions.Add(Line("Timer", seconds)); }
    public void TriggerCondition_ArmyDistanceToPoint(int playerID, int armyID, string location, string op, float distance) { CurrentTrigger.Conditions.Add(Line("ArmyDistanceToPoint", playerID, armyID, location, op, distance)); }
    public void TriggerCondition_PlayerUnitCount(int playerID, string proto, string op, int count) { CurrentTrigger.Conditions.Add(Line("PlayerUnitCount", playerID, proto, op, count)); }
    public void TriggerCondition_QuestVarCheck(string questVar, string op, float value) { CurrentTrigger.Conditions.Add(Line("QuestVarCheck", questVar, op, value)); }
    public void TriggerCondition_PlayerPopulation(int playerID, string op, int population) { CurrentTrigger.Conditions.Add(Line("PlayerPopulation", playerID, op, population)); }
    public void TriggerCondition_PlayerLevel(int playerID, string op, int level) { CurrentTrigger.Conditions.Add(Line("PlayerLevel", playerID, op, level)); }

    public void TriggerEffect_ArmyMove(int playerID, int armyID, string location, string run, int loopTriggerID = -1) { CurrentTrigger.Effects.Add(Line("ArmyMove", playerID, armyID, location, run, loopTriggerID)); }
    public void TriggerEffect_ArmyDeploy(int playerID, int armyID, string proto, string location, int count, string postPosition) { CurrentTrigger.Effects.Add(Line("ArmyDeploy", playerID, armyID, proto, location, count, postPosition)); }
    public void TriggerEffect_FireEvent(int triggerID) { CurrentTrigger.Effects.Add(Line("FireEvent", triggerID)); }
    public void TriggerEffect_QuestVarSet(string questVar, float value) { CurrentTrigger.Effects.Add(Line("QuestVarSet", questVar, value)); }
    public void TriggerEffect_SetNuggetStats(float hp, float meleeDps, float rangedDps) { CurrentTrigger.Effects.Add(Line("SetNuggetStats", hp, meleeDps, rangedDps)); }
}
