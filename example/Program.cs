// The start: does the host's part. It hands the script the map variables given as name=value,
// runs Main() and prints what the engine stand-in recorded.
using System;

RMScript map = new RMScript();
foreach (string arg in args)
{
    string[] parts = arg.Split('=', 2);
    map.Variables[parts[0]] = parts.Length > 1 ? parts[1] : "";
}

map.Main();

Console.WriteLine($"Status: {map.StatusText} ({map.Progress})");
Console.WriteLine($"Terrain: {map.Terrain}");
Console.WriteLine($"Scenario: {map.Scenario}");
foreach (RandomMap.Unit unit in map.Units)
    Console.WriteLine($"Unit {unit.ID}: player {unit.PlayerID} {unit.Proto} at ({unit.X}, {unit.Z})");
foreach (RandomMap.Army army in map.Armies)
    Console.WriteLine($"Army {army.ID}: player {army.PlayerID} {army.Name} units [{string.Join(", ", army.UnitIDs)}]");
foreach (RandomMap.Trigger trigger in map.Triggers)
    Console.WriteLine($"Trigger {trigger.ID} {trigger.Name}: active {trigger.Active}, run immediately {trigger.RunImmediately}, loop {trigger.Loop}, priority {trigger.Priority}; "
        + $"if {string.Join(" and ", trigger.Conditions)}; do {string.Join(", ", trigger.Effects)}");
