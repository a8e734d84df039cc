// Stand-in for Unity's engine: Resources. There is no art: Load gives a blank placeholder of the asked type,
// named after the asset (the last part of the path), the same one for the same path and type. Load(path)
// without a type gives a GameObject (a prefab), as the game's callers expect. A placeholder GameObject is an
// asset, not in the scene (inactive, nothing runs); Instantiate of it gives a normal scene object.
// LoadAll returns an empty array.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(GameObject)); }

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = systemTypeInstance.FullName + ":" + path;
			Object asset;
			if (s_loaded.TryGetValue(key, out asset)) return asset;
			string assetName = path.Substring(path.LastIndexOf('/') + 1);
			if (systemTypeInstance == typeof(GameObject) || typeof(Component).IsAssignableFrom(systemTypeInstance))
			{
				GameObject go = new GameObject(assetName, false);
				asset = systemTypeInstance == typeof(GameObject) ? (Object)go : go.AddComponent(systemTypeInstance);
			}
			else
			{
				ConstructorInfo ctor = systemTypeInstance.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				asset = ctor != null ? (Object)ctor.Invoke(null) : (Object)RuntimeHelpers.GetUninitializedObject(systemTypeInstance);
				asset.name = assetName;
			}
			s_loaded[key] = asset;
			return asset;
		}

		public static T[] LoadAll<T>(string path) where T : Object { return new T[0]; }

		internal static void ResetCache() { s_loaded.Clear(); }
	}
}
