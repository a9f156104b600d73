/*
 * Builds a scripted random map for the scenario file named by the "scenarioFile" variable, then
 * adds enemy spawner camps that send waves toward one target point. Main loads the terrain and
 * scenario, places the scenario's external objects, runs the UtilsGT setup around that work, and
 * then calls addWaveAttacks. Core_MakeCampInArea and Core_MakeCampAtLoc both place an optional
 * factory building and create deploy and spawn armies plus a chain of triggers. The two share the
 * m_CurrentCampIndex counter, so each camp gets its own name prefix. The Trigger* calls that
 * follow a CreateTrigger call set up that trigger, so their order matters.
 */
using System.Collections.Generic;

public partial class RMScript : RandomMap
{
    //==============================================================================
    // Terrain List
    //==============================================================================
    // Used to keep track of each random terrain the script uses.
    public Dictionary<string, TerrainData> terrainList = new Dictionary<string, TerrainData>();
    // Used to keep track of each random animal terrain the script uses.
    public Dictionary<TerrainPickerRegionType, AnimalCollective> animalList = new Dictionary<TerrainPickerRegionType, AnimalCollective>();

    //==============================================================================
    // Class definitions
    //==============================================================================
    Class playerGroupingClass = new Class("player Grouping");

    // Global Variables
    string m_PopupTextResourceBonus = "{61954}";

    int m_CurrentCTTriggerIndex = 1001;                             // Core trigger index (creates camps and such)
    int m_CurrentCHTriggerIndex = 1001;                             // Core hint trigger index (gives hints on camps)

    int m_TechStatusActive = 2;
    int m_TechStatusObtainable = 1;
    /// <summary>
    /// The three age tables below each have eight rows of three entries, and their rows line up
    /// with the eight entries of this array. In the dummy table, -1 fills the slots that hold no
    /// value.
    /// </summary>
    int[] m_TechData_Start =                { 74, 113, 780, 833, 1916, 1420, 1576, 2364 };
    int[,] m_TechData_Age =                 {
                                            { 0, 1, 2 },
                                            { 110, 111, 112 },
                                            { 773, 774, 775 },
                                            { 830, 831, 832 },
                                            { 1917, 1918, 1919 },
                                            { 1483, 1418, 1419 },
                                            { 1573, 1574, 1575 },
                                            { 2365, 2366, 2367 }
                                            };
    int[,] m_TechData_ChampionAge =         {
                                            { 0, 1498, 1179 },
                                            { 110, 111, 112 },
                                            { 1777, 1499, 1181 },
                                            { 1757, 1500, 1180 },
                                            { 1917, 1992, 1993 },
                                            { 1483, 1501, 1505 },
                                            { 1744, 1646, 1648 },
                                            { 2365, 2467, 2468 }
                                            };
    int[,] m_TechData_DummyAge =            {
                                            { -1, -1, -1 },
                                            { 442, 443, 444 },
                                            { -1, -1, -1 },
                                            { -1, -1, -1 },
                                            { -1, -1, -1 },
                                            { 1484, -1, -1 },
                                            { -1, -1, -1 },
                                            { -1, -1, -1 }
                                            };

    /// <summary>
    /// Shared by both camp builders and incremented once per built camp. Each generated army,
    /// object, constraint and trigger name embeds this value, which keeps names unique across
    /// camps.
    /// </summary>
    int m_CurrentCampIndex = 1001;
    int m_CurrentGroupIndex = 1001;

    int m_CurrentForceCompleteIndex = 1;

    int m_CurrentObjectIndex = 1;
    int m_CurrentAreaIndex = 1;

    // Global Triggers

    int _gtCurrentTrackingIndex = 1001;
    /// <summary>
    /// The three _gtNugget arrays below each hold five entries and are meant to be read with the
    /// same index.
    /// </summary>
    readonly int _gtLevelsPerTier = 5;
    readonly int _gtMaxPlayerLevel = 40;
    readonly float[] _gtNuggetHp = new float[] { 150, 180, 225, 450, 700 };
    readonly float[] _gtNuggetMeleeDps = new float[] { 0.18f, 0.18f, 0.27f, 0.55f, 0.7f };
    readonly float[] _gtNuggetRangedDps = new float[] { 0.15f, 0.15f, 0.27f, 0.55f, 0.7f };
    readonly string _gtPlayerTier = "GT_PlayerTier";
    readonly int _gtStartingPlayerLevel = 20;

    private int m_MaxPopAllowed = 180;

    //==============================================================================
    // base camp with offset
    //==============================================================================
    int Core_MakeCampInArea(int playerID, string strFactoryUnit, string strDeployUnit, float nStartDelay, float nSpawnInterval, string strTargetLoc, bool bForceArmy, Class cSpawnerClass,
        Area spawnArea, float nEdgeDist, float nClassDist, string strCampGrouping,
        float offsetX, float offsetZ, bool bRotate, string strReqQuestVar, int MaintainCount, int nPredefinedArmyID)
    {
        // Without an area or a factory unit the camp can't be placed. It returns -1 before
        // creating armies or triggers and without using up a camp index.
        if ((spawnArea == null) || string.IsNullOrEmpty(strFactoryUnit))
            return (-1);

        // --- Variables
        float xLoc = 0.0f;
        float zLoc = 0.0f;

        // All names built from this prefix take the form prefix + index + suffix. With an index of
        // 1001, for example, the factory becomes "UtilsCA_CAMPA_1001_FACTORY".
        string strCounter = "UtilsCA_CAMPA_";
        string strPostPosition = "true";
        string locString = null;

        int campLoopTrigger = -1;
        int campMoveTrigger = -1;
        int campSpawnTrigger = -1;

        // Passing -1 creates a fresh deploy army. Any other value makes this camp deploy into an
        // army the caller already owns.
        int armyID_DEPLOY = nPredefinedArmyID;
        int armyID_SPAWN = -1;


        // Create an army for Unit Deployment
        if (armyID_DEPLOY == -1)
            armyID_DEPLOY = CreateArmy(playerID, strCounter + m_CurrentCampIndex + "_ARMY_DEPLOY");

        // Create the object for the factory unit
        ObjectDef factoryObject = new ObjectDef(strCounter + m_CurrentCampIndex + "_FACTORY");
        factoryObject.AddItem(strFactoryUnit, 1, 0);
        factoryObject.AddToClass(cSpawnerClass);
        // Both placement constraints are optional. A distance of zero or less skips them, so a
        // zero class distance lets several factories of the same spawner class sit close together.
        if (nEdgeDist > 0)
        {
            Constraint edgeDistanceConstraint = new EdgeDistanceConstraint(strCounter + m_CurrentCampIndex + "_EDGE", spawnArea, nEdgeDist);
            factoryObject.AddConstraint(edgeDistanceConstraint);
        }
        if (nClassDist > 0)
        {
            Constraint classDistanceConstraint = new ClassDistanceConstraint(strCounter + m_CurrentCampIndex + "_CLASS", cSpawnerClass, nClassDist);
            factoryObject.AddConstraint(classDistanceConstraint);
        }
        factoryObject.PlaceInArea(playerID, spawnArea, 1);

        // Grab postion
        GetUnitPosition(factoryObject.GetUnitPlacedOfPlayer(playerID), out xLoc, out zLoc);
        locString = GetTriggerLocationString(xLoc, zLoc);

        // The spawn army holds only the factory. It is the army that the distance check on the
        // spawn trigger tests.
        armyID_SPAWN = CreateArmy(playerID, strCounter + m_CurrentCampIndex + "_ARMY_SPAWN");
        AddUnitsToArmy(playerID, armyID_SPAWN, factoryObject.mID);

        // add grouping
        if (!string.IsNullOrEmpty(strCampGrouping))
        {
            // The grouping goes at the factory's placed position shifted by the offsets. It
            // receives the same prefix and index so its names match this camp.
            UtilsAH_AddGrouping(playerID, strCampGrouping, xLoc + offsetX, zLoc + offsetZ, strCounter, m_CurrentCampIndex, bRotate);
        }

        // Movement triggers exist only when a target is given. Without one, deployed units stay at
        // the factory.
        if (!string.IsNullOrEmpty(strTargetLoc))
        {
            // deploy soldiers
            if (bForceArmy)
            {
                // The loop trigger re-sends the deploy army to the target on a fixed timer of 19,
                // which keeps units heading there. The move trigger below receives its id, or -1
                // when no loop is wanted.
                campLoopTrigger = CreateTrigger(strCounter + m_CurrentCampIndex + "_TRIGGER_LOOP", false, false, true);
                TriggerCondition_Timer(19);
                TriggerEffect_ArmyMove(playerID, armyID_DEPLOY, strTargetLoc, "true");
            }

            campMoveTrigger = CreateTrigger(strCounter + m_CurrentCampIndex + "_TRIGGER_MOVE", false, false);
            TriggerEffect_ArmyMove(playerID, armyID_DEPLOY, strTargetLoc, "true", campLoopTrigger);
        }

        // spawn units trigger
        campSpawnTrigger = CreateTrigger(strCounter + m_CurrentCampIndex + "_TRIGGER_SPAWN", true, false, true);

        // These conditions gate each spawn. The factory army must still be within 10 of the
        // factory's recorded position, and the player must have fewer than MaintainCount deploy
        // units when that count is positive. The optional quest variable must also be 0.
        TriggerCondition_Timer(nSpawnInterval);

        if (armyID_SPAWN > -1)
            TriggerCondition_ArmyDistanceToPoint(playerID, armyID_SPAWN, locString, "<", 10.0f);
        if (MaintainCount > 0)
            TriggerCondition_PlayerUnitCount(playerID, strDeployUnit, "<", MaintainCount);
        if (!string.IsNullOrEmpty(strReqQuestVar))
            TriggerCondition_QuestVarCheck(strReqQuestVar, "==", 0);
        // The population cap, m_MaxPopAllowed, is the same for every camp. Once the player reaches
        // it, no camp spawns until the population drops.
        TriggerCondition_PlayerPopulation(playerID, "<", m_MaxPopAllowed);
        // This global quest variable is shared by every camp, so setting it to anything other than
        // 0 stops all camp spawning at once.
        TriggerCondition_QuestVarCheck("ATTACK_COMPLETE", "==", 0);

        // Each firing deploys one strDeployUnit at the factory location into the deploy army.
        TriggerEffect_ArmyDeploy(playerID, armyID_DEPLOY, strDeployUnit, locString, 1, strPostPosition);

        // The move trigger fires after every deploy so the newest unit also heads for the target.
        if (campMoveTrigger > -1)
            TriggerEffect_FireEvent(campMoveTrigger);

        // With a positive start delay, the spawn trigger starts inactive, and a separate start
        // trigger fires it once the delay passes. A delay of zero or less leaves spawning live
        // from the start.
        if (nStartDelay > 0.0f)
        {
            // Set the trigger to be inactive.
            SetTriggerActive(false);

            CreateTrigger(strCounter + m_CurrentCampIndex + "_TRIGGER_START", true, false);
            TriggerCondition_Timer(nStartDelay);
            TriggerEffect_FireEvent(campSpawnTrigger);
        }

        // The index advances only after every name for this camp has been built. The caller gets
        // the spawn trigger's id.
        m_CurrentCampIndex++;

        return (campSpawnTrigger);
    }
    //==============================================================================
    // base camp at location
    //==============================================================================
    int Core_MakeCampAtLoc(int playerID, string strFactoryUnit, string strDeployUnit, float nStartDelay, float nSpawnInterval, string strTargetLoc, bool bForceArmy, Class cSpawnerClass,
        float locX, float locZ, string strCampGrouping,
        float offsetX, float offsetZ, bool bRotate, string strReqQuestVar, int MaintainCount,
        List<Constraint> factoryConstraints, float minFactoryDistance, float maxFactoryDistance, float nLoopDelay, int nPredefinedArmyID)
    {
        // --- Variables
        float xLoc = 0.0f;
        float zLoc = 0.0f;

        string strCounter = "UtilsCA_CAMPL_";
        string strPostPosition = "true";
        string locString = null;

        int campLoopTrigger = -1;
        int campMoveTrigger = -1;
        int campSpawnTrigger = -1;

        int armyID_DEPLOY = nPredefinedArmyID;
        int armyID_SPAWN = -1;


        // Create an army for Unit Deployment
        if (armyID_DEPLOY == -1)
            armyID_DEPLOY = CreateArmy(playerID, strCounter + m_CurrentCampIndex + "_ARMY_DEPLOY");

        // The factory is optional here. Without one, no spawn army exists and the distance
        // condition below is skipped. Units then keep spawning at the point even though no
        // building stands there.
        if (!string.IsNullOrEmpty(strFactoryUnit))
        {
            // Create the object for the factory unit
            ObjectDef factoryObject = new ObjectDef(strCounter + m_CurrentCampIndex + "_FACTORY");
            factoryObject.AddItem(strFactoryUnit, 1, 0);
            // These limits and the caller's constraints restrict where PlaceAtLoc may put the
            // factory around the point. A null list simply adds no extra constraints.
            factoryObject.SetMinDistance(minFactoryDistance);
            factoryObject.SetMaxDistance(maxFactoryDistance);
            factoryObject.AddToClass(cSpawnerClass);

            if (factoryConstraints != null)
            {
                foreach (Constraint con in factoryConstraints)
                {
                    factoryObject.AddConstraint(con);
                }
            }
            factoryObject.PlaceAtLoc(playerID, locX, locZ, 1);

            // Grab postion
            GetUnitPosition(factoryObject.GetUnitPlacedOfPlayer(playerID), out xLoc, out zLoc);
            locString = GetTriggerLocationString(xLoc, zLoc);

            armyID_SPAWN = CreateArmy(playerID, strCounter + m_CurrentCampIndex + "_ARMY_SPAWN");
            AddUnitsToArmy(playerID, armyID_SPAWN, factoryObject.mID);
        }
        else
        {
            // locX and locZ are map fractions. They are converted to meters because trigger
            // location strings are built from meter positions, as in the factory branch.
            xLoc = XFractionToMeters(locX);
            zLoc = ZFractionToMeters(locZ);
            locString = GetTriggerLocationString(xLoc, zLoc);
        }
        // add grouping
        if (!string.IsNullOrEmpty(strCampGrouping))
        {
            UtilsAH_AddGrouping(playerID, strCampGrouping, xLoc + offsetX, zLoc + offsetZ, strCounter, m_CurrentCampIndex, bRotate);
        }

        if (!string.IsNullOrEmpty(strTargetLoc))
        {
            // deploy soldiers
            if (bForceArmy)
            {
                // Unlike the area version, the loop timer here comes from nLoopDelay.
                campLoopTrigger = CreateTrigger(strCounter + m_CurrentCampIndex + "_TRIGGER_LOOP", false, false, true);
                TriggerCondition_Timer(nLoopDelay);
                TriggerEffect_ArmyMove(playerID, armyID_DEPLOY, strTargetLoc, "true");
            }

            campMoveTrigger = CreateTrigger(strCounter + m_CurrentCampIndex + "_TRIGGER_MOVE", false, false);
            TriggerEffect_ArmyMove(playerID, armyID_DEPLOY, strTargetLoc, "true", campLoopTrigger);
        }

        // spawn units trigger
        campSpawnTrigger = CreateTrigger(strCounter + m_CurrentCampIndex + "_TRIGGER_SPAWN", true, false, true);
        // Fast spawners, with an interval of 5 or less, get trigger priority 4. Slower ones keep
        // the default priority.
        if (nSpawnInterval <= 5.0f)
            SetTriggerPriority(4);

        TriggerCondition_Timer(nSpawnInterval);

        if (armyID_SPAWN > -1)
            TriggerCondition_ArmyDistanceToPoint(playerID, armyID_SPAWN, locString, "<", 10.0f);
        if (MaintainCount > 0)
            TriggerCondition_PlayerUnitCount(playerID, strDeployUnit, "<", MaintainCount);
        if (!string.IsNullOrEmpty(strReqQuestVar))
            TriggerCondition_QuestVarCheck(strReqQuestVar, "==", 0);
        // The same population cap and ATTACK_COMPLETE check apply here as in Core_MakeCampInArea.
        TriggerCondition_PlayerPopulation(playerID, "<", m_MaxPopAllowed);
        TriggerCondition_QuestVarCheck("ATTACK_COMPLETE", "==", 0);

        TriggerEffect_ArmyDeploy(playerID, armyID_DEPLOY, strDeployUnit, locString, 1, strPostPosition);

        if (campMoveTrigger > -1)
            TriggerEffect_FireEvent(campMoveTrigger);

        if (nStartDelay > 0.0f)
        {
            // Set the trigger to be inactive.
            SetTriggerActive(false);

            CreateTrigger(strCounter + m_CurrentCampIndex + "_TRIGGER_START", true, false);
            TriggerCondition_Timer(nStartDelay);
            TriggerEffect_FireEvent(campSpawnTrigger);
        }

        // The camp index is shared with Core_MakeCampInArea, so interleaved calls to both builders
        // still produce distinct numbers.
        m_CurrentCampIndex++;

        return (campSpawnTrigger);
    }

    //==============================================================================
    // Main
    // User terrain modification function. Called after all the other initial scripted
    // elements have been initialized, but prior to resource and unit placement.
    //==============================================================================
    public override void Main()
    {
        UtilsGT_PreInit();
        // The status text starts empty and moves to either a failure message or "Done." further
        // down.
        SetStatusText("", 0.01f);

        // An empty or missing scenarioFile stops the script here, so no terrain, objects or camps
        // are created.
        string scenario = VariableGet("scenarioFile", "");
        if (string.IsNullOrEmpty(scenario))
        {
            SetStatusText("Failed to load. Invalid scenarioFile.", 1.0f);
            return;
        }

        // The terrain is set before the scenario is loaded, and beautify is turned off after
        // loading.
        GetTerrain("Greek Inland");

        InitializeFromScenario(scenario);
        SetSkipBeautify(true);

        Class questTargetClass = new Class("questTargets");
        Constraint classConst = new ClassDistanceConstraint("quest target constraint", questTargetClass, 30.0f);
        // The scenario's external objects are placed into questTargetClass.
        PlaceExternalObjects(questTargetClass, 0.0f);

        // UtilsGT_PreInit runs first, before anything else. UtilsGT_Init runs only after the
        // scenario objects are in place, and the wave camps are added after it.
        UtilsGT_Init();
        addWaveAttacks();

        SetStatusText("Done.", 1.0f);
    }

    void addWaveAttacks()
    {
        Class spawnerClass = new Class("spawnerClass");

        // The target is given in meters, and the camp positions below are given in meters and
        // converted to map fractions for UtilsCA_MakeCampAtLoc.
        string target = GetTriggerLocationString(308, 140);
        // All camps belong to player 5 and share one spawner class. The fourth and fifth arguments
        // are the start delay and the spawn interval, so the first barracks and stables start
        // early (300 and 360) and the rest wait until 1200.
        UtilsCA_MakeCampAtLoc(5, "Ba_Bldg_Barracks", "Ba_Inf_Spearman", 300, 25, target, spawnerClass, XMetersToFraction(158), ZMetersToFraction(362));
        UtilsCA_MakeCampAtLoc(5, "Ba_Bldg_Stables", "Ba_Cav_Lancer", 360, 30, target, spawnerClass, XMetersToFraction(170), ZMetersToFraction(362));

        UtilsCA_MakeCampAtLoc(5, "Ba_Bldg_ArcheryRange", "Ba_Arc_Bowman", 1200, 20, target, spawnerClass, XMetersToFraction(158), ZMetersToFraction(376));
        // The calls with a null factory reuse the archery range's position, which adds extra
        // bowman streams at that spot without extra buildings. The two later stables calls do the
        // same for lancers.
        UtilsCA_MakeCampAtLoc(5, null, "Ba_Arc_Bowman", 1200, 20, target, spawnerClass, XMetersToFraction(158), ZMetersToFraction(376));
        UtilsCA_MakeCampAtLoc(5, null, "Ba_Arc_Bowman", 1200, 20, target, spawnerClass, XMetersToFraction(158), ZMetersToFraction(376));
        UtilsCA_MakeCampAtLoc(5, "Ba_Bldg_Stables", "Ba_Cav_Lancer", 1200, 15, target, spawnerClass, XMetersToFraction(170), ZMetersToFraction(374));
        UtilsCA_MakeCampAtLoc(5, null, "Ba_Cav_Lancer", 1200, 15, target, spawnerClass, XMetersToFraction(170), ZMetersToFraction(374));
    }
}
