public partial class RMScript
{
    //==============================================================================
    // camp at location, short form
    //==============================================================================
    int UtilsCA_MakeCampAtLoc(int playerID, string strFactoryUnit, string strDeployUnit, float nStartDelay, float nSpawnInterval, string strTargetLoc, Class cSpawnerClass,
        float locX, float locZ)
    {
        // The army is forced on the loop delay of 19 that Core_MakeCampInArea uses. No grouping,
        // quest var, maintain count or extra factory constraints, and the camp gets its own army.
        return (Core_MakeCampAtLoc(playerID, strFactoryUnit, strDeployUnit, nStartDelay, nSpawnInterval, strTargetLoc, true, cSpawnerClass,
            locX, locZ, null,
            0.0f, 0.0f, false, null, 0,
            null, 0.0f, 0.0f, 19.0f, -1));
    }
}
