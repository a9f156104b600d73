public partial class RMScript
{
    //==============================================================================
    // Global Triggers
    //==============================================================================
    void UtilsGT_PreInit()
    {
        // Runs at once, so the scenario's triggers read tier 0 until the tracking triggers set it.
        CreateTrigger("UtilsGT_PREINIT", true, true);
        TriggerEffect_QuestVarSet(_gtPlayerTier, 0);
    }

    void UtilsGT_Init()
    {
        int nTiers = (_gtMaxPlayerLevel - _gtStartingPlayerLevel) / _gtLevelsPerTier + 1;

        // One tracking trigger per tier. The first tier also holds every level below it and the
        // last every level above it, so only the inner bounds are checked.
        for (int nTier = 0; nTier < nTiers; nTier++)
        {
            int nMinLevel = _gtStartingPlayerLevel + nTier * _gtLevelsPerTier;

            CreateTrigger("UtilsGT_TRACKING_" + _gtCurrentTrackingIndex, true, false);
            if (nTier > 0)
                TriggerCondition_PlayerLevel(1, ">=", nMinLevel);
            if (nTier < nTiers - 1)
                TriggerCondition_PlayerLevel(1, "<", nMinLevel + _gtLevelsPerTier);

            TriggerEffect_QuestVarSet(_gtPlayerTier, nTier);
            TriggerEffect_SetNuggetStats(_gtNuggetHp[nTier], _gtNuggetMeleeDps[nTier], _gtNuggetRangedDps[nTier]);

            _gtCurrentTrackingIndex++;
        }
    }
}
