using System;
using System.Collections;
using System.IO;
using UnityEngine;

/*
 * PatternsSaveInterface
 * Purpose: keeps the game's save records, one binary file per key under
 * Application.persistentDataPath, written and read with the protobuf model MySerializer.
 * Keys saved for one save (world data, debris, character, substances, planet info...) live in a
 * folder named after saveName; the others (the player's pattern library, action bars, hints)
 * are shared by every save and live in persistentDataPath itself.
 */
public class PatternsSaveInterface
{
	// Returns the record to write.
	public delegate object SaveCallback();
	// Receives the record read, or null when there is none.
	public delegate IEnumerator LoadCallback(object retreived);

	const string extension = ".bytes";

	public static string saveName = "";

	private static PatternsSaveInterface _instance;
	public static PatternsSaveInterface instance {
		get {
			if (_instance == null)
				_instance = new PatternsSaveInterface();
			return _instance;
		}
	}

	private MySerializer serializer = new MySerializer();

	public static string getFileName(string key)
	{
		return key + extension;
	}

	public static string getFullFileName(string key)
	{
		return getFullFileName(key, false);
	}

	public static string getFullFileName(string key, bool forThisSave)
	{
		if (forThisSave)
			return Path.Combine(Path.Combine(Application.persistentDataPath, saveName), getFileName(key));
		return Path.Combine(Application.persistentDataPath, getFileName(key));
	}

	public bool Exists(string key, bool forThisSave)
	{
		return File.Exists(getFullFileName(key, forThisSave));
	}

	/// <summary>
	/// The callback runs before this returns, so callers may hand it state through fields that
	/// they change again right after the call.
	/// </summary>
	public void SaveBinaryData(SaveCallback callback, string key, bool forThisSave = true)
	{
		object record = callback();
		string fileName = getFullFileName(key, forThisSave);
		Directory.CreateDirectory(Path.GetDirectoryName(fileName));

		// Written beside the old file first, so a failed write leaves the last save in place.
		string tempName = fileName + ".tmp";
		using (FileStream stream = new FileStream(tempName, FileMode.Create, FileAccess.Write))
		{
			serializer.Serialize(stream, record);
		}
		if (File.Exists(fileName))
			File.Delete(fileName);
		File.Move(tempName, fileName);
		Debug.Log("saved " + key + " to " + fileName);
	}

	/// <summary>
	/// Reads the record of the given type and hands it to the callback, null when there is no
	/// file. With tryOtherPlace set, a key missing from its own place is looked for in the other
	/// one (a save's folder or the shared folder), where older versions kept it.
	/// The file is read and the callback started in the same step as the coroutine itself, so a
	/// StartCoroutine of this has called back before it returns.
	/// </summary>
	public IEnumerator RetreiveData(string key, Type type, LoadCallback callback, bool forThisSave = false, bool tryOtherPlace = false)
	{
		string fileName = getFullFileName(key, forThisSave);
		if (!File.Exists(fileName) && tryOtherPlace)
			fileName = getFullFileName(key, !forThisSave);

		yield return callback(Read(fileName, type));
	}

	/// <summary>
	/// Records from before the save folders were kept in persistentDataPath itself.
	/// </summary>
	public IEnumerator AttemptRetrieveOldData(string key, Type type, LoadCallback callback)
	{
		yield return callback(Read(getFullFileName(key, false), type));
	}

	public void Reset(string key, bool forThisSave)
	{
		string fileName = getFullFileName(key, forThisSave);
		if (File.Exists(fileName))
		{
			File.Delete(fileName);
			Debug.Log("reset " + key + " (" + fileName + ")");
		}
	}

	private object Read(string fileName, Type type)
	{
		if (!File.Exists(fileName))
			return null;

		try
		{
			using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
			{
				return serializer.Deserialize(stream, null, type);
			}
		}
		catch (Exception e)
		{
			// A damaged file loads as no record, the same as a missing one.
			Debug.LogError("could not read " + fileName + ": " + e.Message);
			return null;
		}
	}
}
