// Stand-in for the game engine's map-scripting API: not the engine. Objects are placed exactly
// where they are asked for; classes, constraints and distances are taken and not applied.
using System.Collections.Generic;

public class ObjectDef
{
    public int mID;

    readonly RandomMap m_Map = RandomMap.s_Current;
    readonly List<(string strProto, int nCount)> m_Items = new List<(string, int)>();

    public ObjectDef(string name)
    {
        mID = m_Map.m_NextObjectDefID++;
    }

    public void AddItem(string proto, int count, float clusterDistance) { m_Items.Add((proto, count)); }
    public void AddToClass(Class cls) { }
    public void AddConstraint(Constraint constraint) { }
    public void SetMinDistance(float distance) { }
    public void SetMaxDistance(float distance) { }

    public void PlaceAtLoc(int playerID, float xFraction, float zFraction, int count)
    {
        for (int n = 0; n < count; n++)
            foreach ((string strProto, int nCount) in m_Items)
                for (int i = 0; i < nCount; i++)
                    m_Map.PlaceUnit(mID, playerID, strProto, xFraction, zFraction);
    }

    // The stand-in has no area shapes: it places at the map's centre.
    public void PlaceInArea(int playerID, Area area, int count) { PlaceAtLoc(playerID, 0.5f, 0.5f, count); }

    // The first unit this def placed for the player, or -1.
    public int GetUnitPlacedOfPlayer(int playerID)
    {
        return m_Map.Units.Find(u => u.DefID == mID && u.PlayerID == playerID)?.ID ?? -1;
    }
}

public class Class
{
    public string Name;
    public Class(string name) { Name = name; }
}

public class Area { }
public class Constraint { }
public class ClassDistanceConstraint : Constraint { public ClassDistanceConstraint(string name, Class cls, float distance) { } }
public class EdgeDistanceConstraint : Constraint { public EdgeDistanceConstraint(string name, Area area, float distance) { } }
public class TerrainData { }
public class AnimalCollective { }
public enum TerrainPickerRegionType { }
