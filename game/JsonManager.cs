using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

// Holds the game's data definitions that are not synced from the server: the folder of data assets,
// the JSON files of the NonSync folder, and every ManagedEntry either holds, by entry type and id.
public class JsonManager : MonoBehaviour {

	public static JsonManager instance {
		get {
			return Singleton<JsonManager>.instance;
		}
	}

	public JsonFolder NonSyncData;

	// Beside the Assets folder's data; each file is named after its entry type, for example
	// GearDamageItemEntry.json, and holds an array of entries.
	public static string NonSyncJsonPath {
		get {
			return Application.dataPath + "/Json/NonSync/";
		}
	}

	private Dictionary<Type, Dictionary<int, ManagedEntry>> managedEntries;

	// Gathered from the data on first use. Every ManagedEntry type has a table, empty when the data
	// holds none of that type.
	public static Dictionary<Type, Dictionary<int, ManagedEntry>> ManagedEntriesDictionary {
		get {
			JsonManager jm = instance;
			if (jm.managedEntries == null) {
				jm.managedEntries = jm.CollectManagedEntries();
			}
			return jm.managedEntries;
		}
	}

	private Dictionary<Type, Dictionary<int, ManagedEntry>> CollectManagedEntries() {
		Dictionary<Type, Dictionary<int, ManagedEntry>> tables = new Dictionary<Type, Dictionary<int, ManagedEntry>>();
		foreach (Type type in typeof(ManagedEntry).Assembly.GetTypes()) {
			if (type == typeof(ManagedEntry) || type.IsSubclassOf(typeof(ManagedEntry))) {
				tables[type] = new Dictionary<int, ManagedEntry>();
			}
		}
		if (NonSyncData != null) {
			CollectFromFolder(tables);
		}
		if (Directory.Exists(NonSyncJsonPath)) {
			CollectFromJsonFiles(tables);
		}
		return tables;
	}

	private void CollectFromFolder(Dictionary<Type, Dictionary<int, ManagedEntry>> tables) {
		for (int i = 0; i < NonSyncData.dataList.Count; i++) {
			UnityEngine.Object asset = NonSyncData.dataList[i];
			// Each data asset keeps its content in a field named data; the entries are in its arrays.
			FieldInfo dataField = asset.GetType().GetField("data");
			if (dataField == null) {
				continue;
			}
			object data = dataField.GetValue(asset);
			if (data == null) {
				continue;
			}
			foreach (FieldInfo field in data.GetType().GetFields()) {
				IEnumerable values = field.GetValue(data) as IEnumerable;
				if (values == null || values is string) {
					continue;
				}
				foreach (object value in values) {
					ManagedEntry entry = value as ManagedEntry;
					if (entry != null) {
						AddEntry(tables, entry, asset.name);
					}
				}
			}
		}
	}

	private void CollectFromJsonFiles(Dictionary<Type, Dictionary<int, ManagedEntry>> tables) {
		foreach (string fileName in Directory.GetFiles(NonSyncJsonPath, "*.json")) {
			string typeName = Path.GetFileNameWithoutExtension(fileName);
			Type entryType = null;
			foreach (Type type in tables.Keys) {
				if (type.Name == typeName) {
					entryType = type;
				}
			}
			if (entryType == null) {
				GeneratedPlugin.DebugLogWarning(fileName + " names no entry type");
				continue;
			}
			ArrayList entries = MiniJSON.jsonDecode(File.ReadAllText(fileName)) as ArrayList;
			if (entries == null) {
				GeneratedPlugin.DebugLogError(fileName + " is not a JSON array of entries");
				continue;
			}
			for (int i = 0; i < entries.Count; i++) {
				AddEntry(tables, (ManagedEntry)FromJson(entries[i], entryType), fileName);
			}
		}
	}

	private static void AddEntry(Dictionary<Type, Dictionary<int, ManagedEntry>> tables, ManagedEntry entry, string source) {
		Dictionary<int, ManagedEntry> table;
		if (!tables.TryGetValue(entry.GetType(), out table)) {
			table = new Dictionary<int, ManagedEntry>();
			tables[entry.GetType()] = table;
		}
		if (table.ContainsKey(entry.id)) {
			GeneratedPlugin.DebugLogWarning("duplicate " + entry.GetType().Name + " id " + entry.id + " in " + source);
		}
		table[entry.id] = entry;
	}

	// A decoded JSON value as the given field type: objects fill the public fields named by their
	// keys, arrays become arrays or lists, enums are written by name, numbers are doubles.
	private static object FromJson(object json, Type type) {
		if (json == null) {
			return null;
		}
		if (type.IsEnum) {
			return json is string ? Enum.Parse(type, (string)json) : Enum.ToObject(type, Convert.ToInt32(json));
		}
		if (type == typeof(string) || type.IsPrimitive) {
			return Convert.ChangeType(json, type);
		}
		ArrayList list = json as ArrayList;
		if (list != null && type.IsArray) {
			Array array = Array.CreateInstance(type.GetElementType(), list.Count);
			for (int i = 0; i < list.Count; i++) {
				array.SetValue(FromJson(list[i], type.GetElementType()), i);
			}
			return array;
		}
		if (list != null && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
			IList typed = (IList)Activator.CreateInstance(type);
			for (int i = 0; i < list.Count; i++) {
				typed.Add(FromJson(list[i], type.GetGenericArguments()[0]));
			}
			return typed;
		}
		Hashtable fields = json as Hashtable;
		if (fields == null) {
			throw new FormatException("cannot read " + json + " as " + type.Name);
		}
		object obj = Activator.CreateInstance(type);
		foreach (DictionaryEntry pair in fields) {
			FieldInfo field = type.GetField((string)pair.Key);
			if (field == null) {
				GeneratedPlugin.DebugLogWarning(type.Name + " has no field " + pair.Key);
				continue;
			}
			field.SetValue(obj, FromJson(pair.Value, field.FieldType));
		}
		return obj;
	}
}
