// Stand-in for Game Data Editor's runtime (GameDataEditor.GDEDataManager and its dictionary extensions). Init reads
// the named data set from Resources and decrypts it through the project's GDECrypto, with the Pass, Salt and IV
// kept beside it (gde_crypto); the set is JSON: each key an object with its "_gdeSchema". Saved values are kept in
// a file under Application.persistentDataPath, read back over the data set's defaults and dropped by ResetToDefault.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace GameDataEditor
{
	public static class GDEDataManager
	{
		public static Dictionary<string, object> DataDictionary { get; private set; } = new Dictionary<string, object>();
		static List<(string key, string schema)> order = new List<(string, string)>();
		static Dictionary<string, object> saved;

		static string SavePath => Path.Combine(Application.persistentDataPath, "gde_saved.json");

		// Only the encrypted set ships, so both forms of the call decrypt it.
		public static bool Init(string dataFilePath, bool encrypted = false)
		{
			var data = Resources.Load<TextAsset>(dataFilePath);
			var settings = Resources.Load<TextAsset>("gde_crypto");
			if (data == null || settings == null)
			{
				Debug.LogError("GDE: data set " + dataFilePath + " not found");
				return false;
			}
			var crypto = JsonSerializer.Deserialize<GDECrypto>(settings.text, new JsonSerializerOptions { IncludeFields = true });
			string json = crypto.Decrypt(data.bytes);
			if (json.Length == 0) return false;
			DataDictionary = new Dictionary<string, object>();
			order.Clear();
			foreach (var item in JsonDocument.Parse(json).RootElement.EnumerateObject())
			{
				var fields = item.Value.EnumerateObject().ToDictionary(f => f.Name, f => Value(f.Value));
				DataDictionary[item.Name] = fields;
				order.Add((item.Name, fields.TryGetValue("_gdeSchema", out var s) ? (string)s : ""));
			}
			saved = null;
			return true;
		}

		static object Value(JsonElement e) =>
			e.ValueKind == JsonValueKind.String ? e.GetString() : e.TryGetInt32(out int i) ? i : (object)e.GetSingle();

		public static bool GetAllDataKeysBySchema(string schema, out List<string> dataKeys)
		{
			dataKeys = order.Where(o => o.schema == schema).Select(o => o.key).ToList();
			return dataKeys.Count > 0;
		}

		public static bool Get(string key, out Dictionary<string, object> data)
		{
			data = DataDictionary.TryGetValue(key, out var d) ? d as Dictionary<string, object> : null;
			return data != null;
		}

		static Dictionary<string, object> Saved
		{
			get
			{
				if (saved == null)
				{
					saved = new Dictionary<string, object>();
					if (File.Exists(SavePath))
						foreach (var p in JsonDocument.Parse(File.ReadAllText(SavePath)).RootElement.EnumerateObject())
							saved[p.Name] = Value(p.Value);
				}
				return saved;
			}
		}

		static void Store(string key, object value)
		{
			if (value == null) Saved.Remove(key);
			else Saved[key] = value;
			// Every set rewrites the whole save file in this stub; Game Data Editor keeps saved
			// values in PlayerPrefs.
			File.WriteAllText(SavePath, JsonSerializer.Serialize(Saved));
		}

		public static void SetInt(string key, int value) => Store(key, value);
		public static void SetFloat(string key, float value) => Store(key, value);
		public static void SetString(string key, string value) => Store(key, value);
		public static int GetInt(string key, int defaultVal) => Saved.TryGetValue(key, out var v) ? System.Convert.ToInt32(v) : defaultVal;
		public static float GetFloat(string key, float defaultVal) => Saved.TryGetValue(key, out var v) ? System.Convert.ToSingle(v) : defaultVal;
		public static string GetString(string key, string defaultVal) => Saved.TryGetValue(key, out var v) ? v as string : defaultVal;
		public static void ResetToDefault(string itemName, string fieldName) => Store(itemName + "_" + fieldName, null);
	}

	public static class DictionaryExtensions
	{
		public static bool TryGetInt(this Dictionary<string, object> dict, string key, out int value)
		{
			bool found = dict.TryGetValue(key, out var v);
			value = found ? System.Convert.ToInt32(v) : 0;
			return found;
		}

		public static bool TryGetFloat(this Dictionary<string, object> dict, string key, out float value)
		{
			bool found = dict.TryGetValue(key, out var v);
			value = found ? System.Convert.ToSingle(v) : 0f;
			return found;
		}

		public static bool TryGetString(this Dictionary<string, object> dict, string key, out string value)
		{
			bool found = dict.TryGetValue(key, out var v);
			value = found ? v as string : null;
			return found;
		}

		public static bool TryGetCustom<T>(this Dictionary<string, object> dict, string key, out T value) where T : IGDEData, new()
		{
			value = new T();
			if (!dict.TryGetValue(key, out var d)) return false;
			value.LoadFromDict(key, d as Dictionary<string, object>);
			return true;
		}
	}
}
