/*
 * Holds three read-only integers for one level record. LoadFromDict stores the key and reads the
 * three values from the dictionary. It then calls LoadFromSavedData, which replaces each one with
 * the saved entry named key_FIELD through GDEDataManager.GetInt. The value already in the field is
 * the fallback. So a value found in the save wins over one found in the dictionary, which in turn
 * wins over the field's earlier value.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    /// <summary>
    /// Record for one player level: the Exp that ends the level and the Exp range it spans. Saved entries are named
    /// "&lt;key&gt;_&lt;FIELD&gt;", as in GDEMusicData.
    /// </summary>
    public class GDELevelData : IGDEData
    {
        private int _LEVEL;
        private int _EXP;
        private int _RANGE;
        
        public GDELevelData() 
        {
            _key = string.Empty;
        }
        
        // properties
        private static string LEVELKey = "LEVEL";
        private static string EXPKey = "EXP";
        private static string RANGEKey = "RANGE";
        
        public int LEVEL
        {
            get
            {
                return _LEVEL;
            }
        }
        
        public int EXP
        {
            get
            {
                return _EXP;
            }
        }
        
        public int RANGE
        {
            get
            {
                return _RANGE;
            }
        }
        
        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            
            // When there is no dictionary, the fields keep their current values, zero on a new
            // object, as the fallbacks for the saved data.
            if (dict == null)
            {
                LoadFromSavedData(dataKey);
            }
            else
            {
                dict.TryGetInt(LEVELKey, out _LEVEL);
                dict.TryGetInt(EXPKey, out _EXP);
                dict.TryGetInt(RANGEKey, out _RANGE);
                LoadFromSavedData(dataKey);
            }
        }
        
        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            
            // With the key "L3", for example, this reads the saved entry "L3_LEVEL".
            _LEVEL = GDEDataManager.GetInt (_key+"_"+LEVELKey, _LEVEL);
            _EXP = GDEDataManager.GetInt (_key+"_"+EXPKey, _EXP);
            _RANGE = GDEDataManager.GetInt (_key+"_"+RANGEKey, _RANGE);
        }
    }
}
