public partial class RMScript
{
    //==============================================================================
    // grouping at a point in meters
    //==============================================================================
    void UtilsAH_AddGrouping(int playerID, string strGrouping, float xMeters, float zMeters, string strCounter, int nIndex, bool bRotate)
    {
        // Groupings are placed by fraction, like objects, so the point is turned from meters.
        PlaceGroupingAtLoc(playerID, strCounter + nIndex + "_GROUPING", strGrouping, playerGroupingClass,
            XMetersToFraction(xMeters), ZMetersToFraction(zMeters), bRotate);
    }
}
