/*
 * Base class for data records: it holds the storage key shared with subclasses and requires two
 * loaders, one from a dictionary and one from saved data.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    public abstract class IGDEData
    {
        protected string _key;
        /// <summary>
        /// The key of this data object
        /// </summary>
        public string Key
        {
            get { return _key; }
            private set { _key = value; }
        }

        public abstract void LoadFromDict(string key, Dictionary<string, object> dict);
        public abstract void LoadFromSavedData(string key);
    }
}
