// Stand-in for Unity's engine: the copying behind Object.Instantiate.
// A GameObject (or a component's GameObject) is copied with its children and components. Of each component
// the fields Unity would serialize are copied: public or [SerializeField], not [NonSerialized], not static or
// readonly, of a serializable type (primitives, enums, strings, Unity structs, UnityEngine.Object references,
// [Serializable] classes and structs, arrays and List<T> of these). Serializable classes, arrays and lists are
// copied deeply; references to objects inside the original's hierarchy point at the copy's counterparts.
// Fields of the engine stand-in's own classes all count as serialized. Other fields keep what the new
// object's field initializers give. The copy gets the name + "(Clone)", the tag, layer, active state and
// transform of the original; then its active components get Awake and OnEnable.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class ObjectCopier
	{
		const int MaxDepth = 10;

		internal static Object Clone(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject;
			if ((object)source == null && original is Component) source = ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			if ((object)source == null) return CloneAsset(original, map);

			GameObject copy = CopyHierarchy(source, map);
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			}
			copy.name = source.name + "(Clone)";

			Transform st = source.transform;
			Transform ct = copy.transform;
			if ((object)parent != null)
			{
				ct.m_parent = parent;
				parent.m_children.Add(ct);
			}
			if (position.HasValue)
			{
				ct.position = position.Value;
				ct.rotation = rotation.Value;
			}
			else if ((object)parent == null || worldPositionStays)
			{
				ct.position = st.position;
				ct.rotation = st.rotation;
			}

			StandInPlayer.AddToScene(copy);
			if (copy.activeInHierarchy) StandInPlayer.HierarchyActiveChanged(copy, true);
			return map[original];
		}

		static Object CloneAsset(Object original, Dictionary<Object, Object> map)
		{
			Object copy = NewInstance(original.GetType());
			map[original] = copy;
			CopyFields(original, copy, map);
			copy.name = original.name + "(Clone)";
			if (copy is ScriptableObject)
			{
				StandInPlayer.Call(copy, "Awake");
				StandInPlayer.Call(copy, "OnEnable");
			}
			return copy;
		}

		// Builds the copy's GameObjects and components as an asset (inactive, outside the scene).
		static GameObject CopyHierarchy(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name, false);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.m_activeSelf = source.m_activeSelf;
			Transform st = source.transform;
			RectTransform srt = st as RectTransform;
			if ((object)srt != null)
			{
				RectTransform crt = new RectTransform();
				crt.m_anchorMin = srt.m_anchorMin;
				crt.m_anchorMax = srt.m_anchorMax;
				crt.m_pivot = srt.m_pivot;
				crt.m_sizeDelta = srt.m_sizeDelta;
				copy.ReplaceTransform(crt);
			}
			Transform ct = copy.transform;
			ct.m_localPosition = st.m_localPosition;
			ct.m_localRotation = st.m_localRotation;
			ct.m_localScale = st.m_localScale;
			map[source] = copy;
			map[st] = ct;

			foreach (Component c in source.m_components)
			{
				if (c.m_destroyed || c is Transform) continue;
				Component cc = StandInPlayer.CreateComponent(c.GetType());
				cc.m_gameObject = copy;
				copy.m_components.Add(cc);
				if (c is Behaviour) ((Behaviour)cc).m_enabled = ((Behaviour)c).m_enabled;
				map[c] = cc;
			}
			foreach (Transform child in st.m_children)
			{
				if (child.m_destroyed) continue;
				GameObject childCopy = CopyHierarchy(child.m_gameObject, map);
				childCopy.transform.m_parent = ct;
				ct.m_children.Add(childCopy.transform);
			}
			return copy;
		}

		static Object NewInstance(Type type)
		{
			ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			return (Object)(ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(type));
		}

		static bool IsEngineType(Type type) { return type.Assembly == typeof(Object).Assembly; }

		// Copies the serialized fields of source onto target (same type), up to UnityEngine.Object.
		static void CopyFields(object source, object target, Dictionary<Object, Object> map)
		{
			CopyFields(source, target, map, 0);
		}

		static void CopyFields(object source, object target, Dictionary<Object, Object> map, int depth)
		{
			for (Type t = source.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly) continue;
					bool engine = IsEngineType(t);
					if (!engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					object value;
					if (TryCopyValue(f.GetValue(source), f.FieldType, map, depth, engine, out value)) f.SetValue(target, value);
				}
			}
		}

		// Gives the copy of a field's value; false when the type is one Unity does not serialize.
		static bool TryCopyValue(object value, Type type, Dictionary<Object, Object> map, int depth, bool engine, out object result)
		{
			result = null;
			if (depth > MaxDepth) return false;
			if (typeof(Object).IsAssignableFrom(type))
			{
				Object o = (Object)value;
				Object mapped;
				result = (object)o != null && map.TryGetValue(o, out mapped) ? mapped : o;
				return true;
			}
			if (type.IsPrimitive || type.IsEnum || type == typeof(string))
			{
				result = value;
				return true;
			}
			if (typeof(Delegate).IsAssignableFrom(type))
			{
				if (!engine) return false;
				result = Rebind((Delegate)value, map);
				return true;
			}
			if (type.IsArray)
			{
				Type element = type.GetElementType();
				if (type.GetArrayRank() != 1 || !IsSerializableType(element, engine)) return false;
				if (value == null) return true;
				Array source = (Array)value;
				Array copy = Array.CreateInstance(element, source.Length);
				for (int i = 0; i < source.Length; i++)
				{
					object item;
					TryCopyValue(source.GetValue(i), element, map, depth + 1, engine, out item);
					copy.SetValue(item, i);
				}
				result = copy;
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type element = type.GetGenericArguments()[0];
				if (!IsSerializableType(element, engine)) return false;
				if (value == null) return true;
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object v in (IList)value)
				{
					object item;
					TryCopyValue(v, element, map, depth + 1, engine, out item);
					copy.Add(item);
				}
				result = copy;
				return true;
			}
			if (!IsSerializableType(type, engine)) return false;
			if (value == null) return true;
			if (type.IsValueType && IsEngineType(type))
			{
				result = value;
				return true;
			}
			object instance = type.IsValueType ? value : NewPlain(value.GetType());
			CopyFields(value, instance, map, depth + 1);
			result = instance;
			return true;
		}

		static bool IsSerializableType(Type type, bool engine)
		{
			if (typeof(Object).IsAssignableFrom(type) || type.IsPrimitive || type.IsEnum || type == typeof(string)) return true;
			if (typeof(Delegate).IsAssignableFrom(type)) return engine;
			if (type.IsArray || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return true;
			if (type.Assembly == typeof(object).Assembly) return false;
			return IsEngineType(type) || type.IsDefined(typeof(SerializableAttribute), false);
		}

		static object NewPlain(Type type)
		{
			ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			return ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(type);
		}

		// A listener bound to an object inside the copied hierarchy is bound to the copy's counterpart.
		static Delegate Rebind(Delegate d, Dictionary<Object, Object> map)
		{
			if (d == null) return null;
			Object target = d.Target as Object;
			Object mapped;
			if ((object)target == null || !map.TryGetValue(target, out mapped)) return d;
			return Delegate.CreateDelegate(d.GetType(), mapped, d.Method);
		}
	}
}
