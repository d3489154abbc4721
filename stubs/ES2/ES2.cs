// Stand-in for the Easy Save 2 asset: "file?tag=name" keeps each tag's value in that file, in the data
// folder (Application.persistentDataPath), as JSON.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

public static class ES2
{
	static string FilePath(string path, out string tag)
	{
		int q = path.IndexOf("?tag=");
		tag = q < 0 ? null : path.Substring(q + 5);
		return Path.Combine(Application.persistentDataPath, q < 0 ? path : path.Substring(0, q));
	}

	static Dictionary<string, JsonElement> Read(string file)
	{
		return File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file)) : new Dictionary<string, JsonElement>();
	}

	public static void Save<T>(T param, string path)
	{
		string tag, file = FilePath(path, out tag);
		Dictionary<string, JsonElement> tags = Read(file);
		tags[tag] = JsonSerializer.SerializeToElement(param);
		File.WriteAllText(file, JsonSerializer.Serialize(tags));
	}

	public static T Load<T>(string path)
	{
		string tag, file = FilePath(path, out tag);
		JsonElement value;
		if (!Read(file).TryGetValue(tag, out value)) throw new KeyNotFoundException("ES2: no tag " + tag + " in " + file);
		return value.Deserialize<T>();
	}

	public static bool Exists(string path)
	{
		string tag, file = FilePath(path, out tag);
		return tag == null ? File.Exists(file) : Read(file).ContainsKey(tag);
	}

	public static void Delete(string path)
	{
		string tag, file = FilePath(path, out tag);
		if (tag == null) { File.Delete(file); return; }
		Dictionary<string, JsonElement> tags = Read(file);
		tags.Remove(tag);
		File.WriteAllText(file, JsonSerializer.Serialize(tags));
	}
}
