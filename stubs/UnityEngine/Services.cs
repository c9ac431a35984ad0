// Stand-in for the Unity engine (UnityEngine): saved settings, scene loading and resources, only
// the members this project calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

	// Save writes the values to a small file in the working folder, which the next start reads.
	public static class PlayerPrefs {
		const string path = "PlayerPrefs.txt";
		static readonly Dictionary<string, int> values = File.Exists(path)
			? File.ReadLines(path).Select(line => line.Split('\t')).ToDictionary(p => p[0], p => int.Parse(p[1]))
			: new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0) => values.GetValueOrDefault(key, defaultValue);
		public static void SetInt(string key, int value) => values[key] = value;
		public static void Save() => File.WriteAllLines(path, values.Select(p => p.Key + "\t" + p.Value));
		public static void DeleteAll() => values.Clear();
	}

	public static class Application {
		public static string loadedLevelName;

		public static void LoadLevel(string name) => Engine.Load(name);
		public static void LoadLevel(int index) => Engine.Load(Engine.scenes[index]);
		public static void OpenURL(string url) => Console.WriteLine("Open URL: " + url);
	}

	// What the loaded scene registered; a scene load clears it.
	public static class Resources {
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static void Register(string path, Object asset) => assets[path] = asset;
		public static Object Load(string path) => assets.GetValueOrDefault(path);
	}
}
