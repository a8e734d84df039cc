// Stand-in for Unity's engine: ScriptableObject, a data asset. CreateInstance runs Awake and OnEnable
// when the class declares them.
using System;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject
		{
			return (T)CreateInstance(typeof(T));
		}

		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
			so.name = "";
			StandInPlayer.Call(so, "Awake");
			StandInPlayer.Call(so, "OnEnable");
			return so;
		}
	}
}
