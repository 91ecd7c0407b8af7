/*
 * Holds one music record's typed fields and mirrors each change into GDEDataManager's saved store
 * under keys of the form "<record key>_<field name>". LoadFromDict copies values from a
 * dictionary, then LoadFromSavedData overlays saved values, passing each field's current value as
 * the fallback, so saved values win. Property setters write to the store only when the value
 * changes. Each Reset_ method asks the manager to restore one field's default, then rereads that
 * field from the manager's dictionary for this key. ResetAll does this for all eighteen fields and
 * reloads through LoadFromDict.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    public class GDEMusicData : IGDEData
    {
        /// <summary>
        /// Backing fields are filled through out arguments by LoadFromDict and the Reset_ methods,
        /// which bypasses the setters, so loading never writes back to the store.
        /// </summary>
        private int _SEQ;
        private int _PAID;
        private int _LEVEL;
        private int _PAID_TYPE;
        private float _BEAT_RATE;
        private float _ORDER;
        private float _CHICK_SPEED;
        private float _CHICK_SPEED_VALUE;
        private float _CHICK_SPEED_RATE;
        private float _WAVE_RATE;
        private float _WAVE_VALUE;
        private string _TITLE;
        private string _SONG;
        private string _ACC1;
        private string _ACC2;
        private string _ACC3;
        private string _PART;
        private string _RANK_KEY;
        
        public GDEMusicData() 
        {
            // Starts with an empty key; LoadFromDict or LoadFromSavedData assigns the real one
            // later.
            _key = string.Empty;
        }
        
        public GDEMusicData(string key) 
        {
            _key = key;
        }
        
        // properties
        private static string SEQKey = "SEQ";
        private static string PAIDKey = "PAID";
        private static string LEVELKey = "LEVEL";
        private static string PAID_TYPEKey = "PAID_TYPE";
        private static string BEAT_RATEKey = "BEAT_RATE";
        private static string ORDERKey = "ORDER";
        private static string CHICK_SPEEDKey = "CHICK_SPEED";
        private static string CHICK_SPEED_VALUEKey = "CHICK_SPEED_VALUE";
        private static string CHICK_SPEED_RATEKey = "CHICK_SPEED_RATE";
        private static string WAVE_RATEKey = "WAVE_RATE";
        private static string WAVE_VALUEKey = "WAVE_VALUE";
        private static string TITLEKey = "TITLE";
        private static string SONGKey = "SONG";
        private static string ACC1Key = "ACC1";
        private static string ACC2Key = "ACC2";
        private static string ACC3Key = "ACC3";
        private static string PARTKey = "PART";
        private static string RANK_KEYKey = "RANK_KEY";
        
        /// <summary>
        /// Int property: the getter returns the cached field, and the setter writes through to the
        /// saved store.
        /// </summary>
        public int SEQ
        {
            get
            {
                return _SEQ;
            }
            set
            {
                // An equal value is skipped, so setting SEQ to 4 when it is already 4 makes no
                // store call.
                if (_SEQ != value)
                {
                    _SEQ = value;
                    // The saved key is built exactly as LoadFromSavedData builds it, so a value
                    // written here is what a later load reads back.
                    GDEDataManager.SetInt (_key+"_"+SEQKey, _SEQ);
                }
            }
        }
        
        /// <summary>
        /// Int, saved with SetInt; Reset_PAID restores its default.
        /// </summary>
        public int PAID
        {
            get
            {
                return _PAID;
            }
            set
            {
                if (_PAID != value)
                {
                    _PAID = value;
                    GDEDataManager.SetInt (_key+"_"+PAIDKey, _PAID);
                }
            }
        }
        
        /// <summary>
        /// Int, saved under "&lt;key&gt;_LEVEL"; Reset_LEVEL restores its default.
        /// </summary>
        public int LEVEL
        {
            get
            {
                return _LEVEL;
            }
            set
            {
                if (_LEVEL != value)
                {
                    _LEVEL = value;
                    GDEDataManager.SetInt (_key+"_"+LEVELKey, _LEVEL);
                }
            }
        }
        
        /// <summary>
        /// Int; Reset_PAID_TYPE restores its default.
        /// </summary>
        public int PAID_TYPE
        {
            get
            {
                return _PAID_TYPE;
            }
            set
            {
                if (_PAID_TYPE != value)
                {
                    _PAID_TYPE = value;
                    GDEDataManager.SetInt (_key+"_"+PAID_TYPEKey, _PAID_TYPE);
                }
            }
        }
        
        /// <summary>
        /// First float field; floats are written with SetFloat and read back with GetFloat.
        /// </summary>
        public float BEAT_RATE
        {
            get
            {
                return _BEAT_RATE;
            }
            set
            {
                // Exact float comparison: any difference triggers a write, and since NaN never
                // equals itself, assigning NaN writes every time.
                if (_BEAT_RATE != value)
                {
                    _BEAT_RATE = value;
                    GDEDataManager.SetFloat (_key+"_"+BEAT_RATEKey, _BEAT_RATE);
                }
            }
        }
        
        /// <summary>
        /// Float; Reset_ORDER restores its default.
        /// </summary>
        public float ORDER
        {
            get
            {
                return _ORDER;
            }
            set
            {
                if (_ORDER != value)
                {
                    _ORDER = value;
                    GDEDataManager.SetFloat (_key+"_"+ORDERKey, _ORDER);
                }
            }
        }
        
        /// <summary>
        /// Float; Reset_CHICK_SPEED restores its default.
        /// </summary>
        public float CHICK_SPEED
        {
            get
            {
                return _CHICK_SPEED;
            }
            set
            {
                if (_CHICK_SPEED != value)
                {
                    _CHICK_SPEED = value;
                    GDEDataManager.SetFloat (_key+"_"+CHICK_SPEEDKey, _CHICK_SPEED);
                }
            }
        }
        
        /// <summary>
        /// Float with its own saved key, separate from CHICK_SPEED and CHICK_SPEED_RATE.
        /// </summary>
        public float CHICK_SPEED_VALUE
        {
            get
            {
                return _CHICK_SPEED_VALUE;
            }
            set
            {
                if (_CHICK_SPEED_VALUE != value)
                {
                    _CHICK_SPEED_VALUE = value;
                    GDEDataManager.SetFloat (_key+"_"+CHICK_SPEED_VALUEKey, _CHICK_SPEED_VALUE);
                }
            }
        }
        
        /// <summary>
        /// Float; Reset_CHICK_SPEED_RATE restores its default.
        /// </summary>
        public float CHICK_SPEED_RATE
        {
            get
            {
                return _CHICK_SPEED_RATE;
            }
            set
            {
                if (_CHICK_SPEED_RATE != value)
                {
                    _CHICK_SPEED_RATE = value;
                    GDEDataManager.SetFloat (_key+"_"+CHICK_SPEED_RATEKey, _CHICK_SPEED_RATE);
                }
            }
        }
        
        /// <summary>
        /// Float; Reset_WAVE_RATE restores its default.
        /// </summary>
        public float WAVE_RATE
        {
            get
            {
                return _WAVE_RATE;
            }
            set
            {
                if (_WAVE_RATE != value)
                {
                    _WAVE_RATE = value;
                    GDEDataManager.SetFloat (_key+"_"+WAVE_RATEKey, _WAVE_RATE);
                }
            }
        }
        
        /// <summary>
        /// Float; Reset_WAVE_VALUE restores its default.
        /// </summary>
        public float WAVE_VALUE
        {
            get
            {
                return _WAVE_VALUE;
            }
            set
            {
                if (_WAVE_VALUE != value)
                {
                    _WAVE_VALUE = value;
                    GDEDataManager.SetFloat (_key+"_"+WAVE_VALUEKey, _WAVE_VALUE);
                }
            }
        }
        
        /// <summary>
        /// First string field; strings are written with SetString and read back with GetString.
        /// </summary>
        public string TITLE
        {
            get
            {
                return _TITLE;
            }
            set
            {
                // String != compares contents, so an equal string held in another instance is not
                // rewritten, while a change from null to "" is.
                if (_TITLE != value)
                {
                    _TITLE = value;
                    GDEDataManager.SetString (_key+"_"+TITLEKey, _TITLE);
                }
            }
        }
        
        /// <summary>
        /// String; Reset_SONG restores its default.
        /// </summary>
        public string SONG
        {
            get
            {
                return _SONG;
            }
            set
            {
                if (_SONG != value)
                {
                    _SONG = value;
                    GDEDataManager.SetString (_key+"_"+SONGKey, _SONG);
                }
            }
        }
        
        /// <summary>
        /// String; Reset_ACC1 restores its default.
        /// </summary>
        public string ACC1
        {
            get
            {
                return _ACC1;
            }
            set
            {
                if (_ACC1 != value)
                {
                    _ACC1 = value;
                    GDEDataManager.SetString (_key+"_"+ACC1Key, _ACC1);
                }
            }
        }
        
        /// <summary>
        /// String; Reset_ACC2 restores its default.
        /// </summary>
        public string ACC2
        {
            get
            {
                return _ACC2;
            }
            set
            {
                if (_ACC2 != value)
                {
                    _ACC2 = value;
                    GDEDataManager.SetString (_key+"_"+ACC2Key, _ACC2);
                }
            }
        }
        
        /// <summary>
        /// String; Reset_ACC3 restores its default.
        /// </summary>
        public string ACC3
        {
            get
            {
                return _ACC3;
            }
            set
            {
                if (_ACC3 != value)
                {
                    _ACC3 = value;
                    GDEDataManager.SetString (_key+"_"+ACC3Key, _ACC3);
                }
            }
        }
        
        /// <summary>
        /// String; Reset_PART restores its default.
        /// </summary>
        public string PART
        {
            get
            {
                return _PART;
            }
            set
            {
                if (_PART != value)
                {
                    _PART = value;
                    GDEDataManager.SetString (_key+"_"+PARTKey, _PART);
                }
            }
        }
        
        /// <summary>
        /// String, the last of the eighteen fields; Reset_RANK_KEY restores its default.
        /// </summary>
        public string RANK_KEY
        {
            get
            {
                return _RANK_KEY;
            }
            set
            {
                if (_RANK_KEY != value)
                {
                    _RANK_KEY = value;
                    GDEDataManager.SetString (_key+"_"+RANK_KEYKey, _RANK_KEY);
                }
            }
        }
        
        /// <summary>
        /// Sets the key first, because the saved-key lookups in LoadFromSavedData are built from
        /// _key.
        /// </summary>
        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            
            // With no dictionary there is nothing to copy, so fields keep their current values
            // (type defaults on a fresh object) unless saved entries replace them.
            if (dict == null)
            {
                LoadFromSavedData(dataKey);
            }
            else
            {
                // These are out arguments, so each field is assigned by the TryGet helper even
                // when the key is absent from dict.
                dict.TryGetInt(SEQKey, out _SEQ);
                dict.TryGetInt(PAIDKey, out _PAID);
                dict.TryGetInt(LEVELKey, out _LEVEL);
                dict.TryGetInt(PAID_TYPEKey, out _PAID_TYPE);
                dict.TryGetFloat(BEAT_RATEKey, out _BEAT_RATE);
                dict.TryGetFloat(ORDERKey, out _ORDER);
                dict.TryGetFloat(CHICK_SPEEDKey, out _CHICK_SPEED);
                dict.TryGetFloat(CHICK_SPEED_VALUEKey, out _CHICK_SPEED_VALUE);
                dict.TryGetFloat(CHICK_SPEED_RATEKey, out _CHICK_SPEED_RATE);
                dict.TryGetFloat(WAVE_RATEKey, out _WAVE_RATE);
                dict.TryGetFloat(WAVE_VALUEKey, out _WAVE_VALUE);
                dict.TryGetString(TITLEKey, out _TITLE);
                dict.TryGetString(SONGKey, out _SONG);
                dict.TryGetString(ACC1Key, out _ACC1);
                dict.TryGetString(ACC2Key, out _ACC2);
                dict.TryGetString(ACC3Key, out _ACC3);
                dict.TryGetString(PARTKey, out _PART);
                dict.TryGetString(RANK_KEYKey, out _RANK_KEY);
                // Runs after the dictionary copy so saved values override the ones just loaded;
                // swapping the order would let the dictionary values replace saved ones.
                LoadFromSavedData(dataKey);
            }
        }
        
        /// <summary>
        /// Can be called alone to refresh from the store; it resets _key to match, so the setters
        /// keep writing where this reads.
        /// </summary>
        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            
            // The current value is the fallback: if LEVEL is 3 from the dictionary and
            // "song1_LEVEL" holds 5, LEVEL becomes 5, and with no saved entry it stays 3.
            _SEQ = GDEDataManager.GetInt (_key+"_"+SEQKey, _SEQ);
            _PAID = GDEDataManager.GetInt (_key+"_"+PAIDKey, _PAID);
            _LEVEL = GDEDataManager.GetInt (_key+"_"+LEVELKey, _LEVEL);
            _PAID_TYPE = GDEDataManager.GetInt (_key+"_"+PAID_TYPEKey, _PAID_TYPE);
            // Float fields read with GetFloat, in the same fallback pattern.
            _BEAT_RATE = GDEDataManager.GetFloat (_key+"_"+BEAT_RATEKey, _BEAT_RATE);
            _ORDER = GDEDataManager.GetFloat (_key+"_"+ORDERKey, _ORDER);
            _CHICK_SPEED = GDEDataManager.GetFloat (_key+"_"+CHICK_SPEEDKey, _CHICK_SPEED);
            _CHICK_SPEED_VALUE = GDEDataManager.GetFloat (_key+"_"+CHICK_SPEED_VALUEKey, _CHICK_SPEED_VALUE);
            _CHICK_SPEED_RATE = GDEDataManager.GetFloat (_key+"_"+CHICK_SPEED_RATEKey, _CHICK_SPEED_RATE);
            _WAVE_RATE = GDEDataManager.GetFloat (_key+"_"+WAVE_RATEKey, _WAVE_RATE);
            _WAVE_VALUE = GDEDataManager.GetFloat (_key+"_"+WAVE_VALUEKey, _WAVE_VALUE);
            // String fields read with GetString, in the same fallback pattern.
            _TITLE = GDEDataManager.GetString (_key+"_"+TITLEKey, _TITLE);
            _SONG = GDEDataManager.GetString (_key+"_"+SONGKey, _SONG);
            _ACC1 = GDEDataManager.GetString (_key+"_"+ACC1Key, _ACC1);
            _ACC2 = GDEDataManager.GetString (_key+"_"+ACC2Key, _ACC2);
            _ACC3 = GDEDataManager.GetString (_key+"_"+ACC3Key, _ACC3);
            _PART = GDEDataManager.GetString (_key+"_"+PARTKey, _PART);
            _RANK_KEY = GDEDataManager.GetString (_key+"_"+RANK_KEYKey, _RANK_KEY);
        }
        
        /// <summary>
        /// Asks the manager to restore SEQ's default, refetches this record's dictionary, and
        /// copies SEQ from it straight into the field, so the setter does not re-save the value.
        /// </summary>
        public void Reset_SEQ()
        {
            // The reset comes before the fetch so the value read below reflects it.
            GDEDataManager.ResetToDefault (_key, SEQKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get (_key, out dict);
            dict.TryGetInt(SEQKey, out _SEQ);
        }
        
        /// <summary>
        /// Same reset-then-reread sequence as Reset_SEQ, for the int PAID.
        /// </summary>
        public void Reset_PAID()
        {
            GDEDataManager.ResetToDefault (_key, PAIDKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get (_key, out dict);
            dict.TryGetInt(PAIDKey, out _PAID);
        }
        
        /// <summary>
        /// Same sequence, for the int LEVEL.
        /// </summary>
        public void Reset_LEVEL()
        {
            GDEDataManager.ResetToDefault (_key, LEVELKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get (_key, out dict);
            dict.TryGetInt(LEVELKey, out _LEVEL);
        }
        
        /// <summary>
        /// Same sequence, for the int PAID_TYPE.
        /// </summary>
        public void Reset_PAID_TYPE()
        {
            GDEDataManager.ResetToDefault (_key, PAID_TYPEKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get (_key, out dict);
            dict.TryGetInt(PAID_TYPEKey, out _PAID_TYPE);
        }
        
        /// <summary>
        /// Same sequence, for the float BEAT_RATE, read with TryGetFloat.
        /// </summary>
        public void Reset_BEAT_RATE()
        {
            GDEDataManager.ResetToDefault (_key, BEAT_RATEKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get (_key, out dict);
            dict.TryGetFloat(BEAT_RATEKey, out _BEAT_RATE);
        }
        
        /// <summary>
        /// Same sequence, for the float ORDER.
        /// </summary>
        public void Reset_ORDER()
        {
            GDEDataManager.ResetToDefault (_key, ORDERKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get (_key, out dict);
            dict.TryGetFloat(ORDERKey, out _ORDER);
        }
        
        /// <summary>
        /// Same sequence, for the float CHICK_SPEED.
        /// </summary>
        public void Reset_CHICK_SPEED()
        {
            GDEDataManager.ResetToDefault (_key, CHICK_SPEEDKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get (_key, out dict);
            dict.TryGetFloat(CHICK_SPEEDKey, out _CHICK_SPEED);
        }
        
        /// <summary>
        /// Same sequence, for the float CHICK_SPEED_VALUE.
        /// </summary>
        public void Reset_CHICK_SPEED_VALUE()
        {
            GDEDataManager.ResetToDefault (_key, CHICK_SPEED_VALUEKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get (_key, out dict);
            dict.TryGetFloat(CHICK_SPEED_VALUEKey, out _CHICK_SPEED_VALUE);
        }
        
        /// <summary>
        /// Same sequence, for the float CHICK_SPEED_RATE.
        /// </summary>
        public void Reset_CHICK_SPEED_RATE()
        {
            GDEDataManager.ResetToDefault (_key, CHICK_SPEED_RATEKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get (_key, out dict);
            dict.TryGetFloat(CHICK_SPEED_RATEKey, out _CHICK_SPEED_RATE);
        }
        
        /// <summary>
        /// Same sequence, for the float WAVE_RATE.
        /// </summary>
        public void Reset_WAVE_RATE()
        {
            GDEDataManager.ResetToDefault (_key, WAVE_RATEKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get (_key, out dict);
            dict.TryGetFloat(WAVE_RATEKey, out _WAVE_RATE);
        }
        
        /// <summary>
        /// Same sequence, for the float WAVE_VALUE.
        /// </summary>
        public void Reset_WAVE_VALUE()
        {
            GDEDataManager.ResetToDefault (_key, WAVE_VALUEKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get (_key, out dict);
            dict.TryGetFloat(WAVE_VALUEKey, out _WAVE_VALUE);
        }
        
        /// <summary>
        /// Same sequence, for the string TITLE, read with TryGetString.
        /// </summary>
        public void Reset_TITLE()
        {
            GDEDataManager.ResetToDefault (_key, TITLEKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get (_key, out dict);
            dict.TryGetString(TITLEKey, out _TITLE);
        }
        
        /// <summary>
        /// Same sequence, for the string SONG.
        /// </summary>
        public void Reset_SONG()
        {
            GDEDataManager.ResetToDefault (_key, SONGKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get (_key, out dict);
            dict.TryGetString(SONGKey, out _SONG);
        }
        
        /// <summary>
        /// Same sequence, for the string ACC1.
        /// </summary>
        public void Reset_ACC1()
        {
            GDEDataManager.ResetToDefault (_key, ACC1Key);
            Dictionary<string, object> dict;
            GDEDataManager.Get (_key, out dict);
            dict.TryGetString(ACC1Key, out _ACC1);
        }
        
        /// <summary>
        /// Same sequence, for the string ACC2.
        /// </summary>
        public void Reset_ACC2()
        {
            GDEDataManager.ResetToDefault (_key, ACC2Key);
            Dictionary<string, object> dict;
            GDEDataManager.Get (_key, out dict);
            dict.TryGetString(ACC2Key, out _ACC2);
        }
        
        /// <summary>
        /// Same sequence, for the string ACC3.
        /// </summary>
        public void Reset_ACC3()
        {
            GDEDataManager.ResetToDefault (_key, ACC3Key);
            Dictionary<string, object> dict;
            GDEDataManager.Get (_key, out dict);
            dict.TryGetString(ACC3Key, out _ACC3);
        }
        
        /// <summary>
        /// Same sequence, for the string PART.
        /// </summary>
        public void Reset_PART()
        {
            GDEDataManager.ResetToDefault (_key, PARTKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get (_key, out dict);
            dict.TryGetString(PARTKey, out _PART);
        }
        
        /// <summary>
        /// Same sequence, for the string RANK_KEY.
        /// </summary>
        public void Reset_RANK_KEY()
        {
            GDEDataManager.ResetToDefault (_key, RANK_KEYKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get (_key, out dict);
            dict.TryGetString(RANK_KEYKey, out _RANK_KEY);
        }
        
        //reset all the fields to the initial values
        public void ResetAll() 
        {
            // Resets each of the eighteen keys exactly once, in an order that differs from the
            // declarations; a newly added field must be added here as well.
            GDEDataManager.ResetToDefault (_key, SEQKey);
            GDEDataManager.ResetToDefault (_key, TITLEKey);
            GDEDataManager.ResetToDefault (_key, PAIDKey);
            GDEDataManager.ResetToDefault (_key, BEAT_RATEKey);
            GDEDataManager.ResetToDefault (_key, SONGKey);
            GDEDataManager.ResetToDefault (_key, ACC1Key);
            GDEDataManager.ResetToDefault (_key, ACC2Key);
            GDEDataManager.ResetToDefault (_key, ACC3Key);
            GDEDataManager.ResetToDefault (_key, PARTKey);
            GDEDataManager.ResetToDefault (_key, LEVELKey);
            GDEDataManager.ResetToDefault (_key, ORDERKey);
            GDEDataManager.ResetToDefault (_key, PAID_TYPEKey);
            GDEDataManager.ResetToDefault (_key, RANK_KEYKey);
            GDEDataManager.ResetToDefault (_key, CHICK_SPEEDKey);
            GDEDataManager.ResetToDefault (_key, CHICK_SPEED_VALUEKey);
            GDEDataManager.ResetToDefault (_key, CHICK_SPEED_RATEKey);
            GDEDataManager.ResetToDefault (_key, WAVE_RATEKey);
            GDEDataManager.ResetToDefault (_key, WAVE_VALUEKey);
            
            // Fetches the dictionary only after every reset, so the reload sees all of them.
            Dictionary<string, object> dict;
            GDEDataManager.Get (_key, out dict);
            // Reloads through LoadFromDict, which copies from dict and then reapplies
            // LoadFromSavedData; a null dict takes the saved-data-only path.
            LoadFromDict (_key, dict);
        }
    }
}
