/*
 * Asset holding the list of variant settings. Lookup returns the first entry whose VariantType
 * matches, or null when none does.
 */
using System.Collections.Generic;
using UnityEngine;
using LorvaTor;

public class GameVariantDataSet : ScriptableObject {
    public List<GameVariantDataInfo> GameVariantDataInfos = new List<GameVariantDataInfo> ();

    public GameVariantDataInfo GetGameVariantDataInfoByID (EGameVariant aGameVariantID) {
        GameVariantDataInfo gameVariantResult = GameVariantDataInfos.Find (gv => gv.VariantType == aGameVariantID);
        return gameVariantResult;
    }
}
