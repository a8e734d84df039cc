// Stand-in for Unity's engine: GameObject.
// A GameObject made with `new` is a root of the active scene. It gets a Transform; AddComponent<RectTransform>()
// gives it a RectTransform instead (the RectTransform replaces the Transform, keeping parent, children and
// local position, rotation and scale), as Unity does.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		/// <summary>
		/// Only RequireReceiver is defined in this stub; Unity also has DontRequireReceiver, which
		/// skips the error when no method receives the message.
		/// </summary>
		RequireReceiver = 0
	}

	public sealed class GameObject : Object
	{
		[NonSerialized] internal List<Component> m_components = new List<Component>();
		[NonSerialized] internal bool m_activeSelf = true;
		[NonSerialized] internal bool m_isAsset;
		[NonSerialized] internal bool m_dontDestroyOnLoad;
		[NonSerialized] Transform m_transform;
		[NonSerialized] string m_tag = "Untagged";

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			m_transform = new Transform();
			m_transform.m_gameObject = this;
			m_components.Add(m_transform);
			if (inScene) StandInPlayer.Register(this);
			else m_isAsset = true;
		}

		public Transform transform { get { return m_transform; } }
		public GameObject gameObject { get { return this; } }

		public string tag
		{
			get { return m_tag; }
			// Any string is kept as the tag here, unlike Unity, which throws a UnityException for
			// a tag not defined in the project's tag list.
			set { m_tag = value; }
		}

		public int layer { get; set; }

		// ---- activation ----

		public bool activeSelf { get { return m_activeSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				if (m_isAsset || m_destroyed || !m_activeSelf) return false;
				Transform p = m_transform.m_parent;
				return (object)p == null || p.m_gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (m_activeSelf == value) return;
			bool was = activeInHierarchy;
			m_activeSelf = value;
			if (activeInHierarchy != was) StandInPlayer.HierarchyActiveChanged(this, !was);
		}

		// ---- components ----

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (rc.m_Type0 != null && (object)GetComponent(rc.m_Type0) == null) AddComponent(rc.m_Type0);
			}
			if (componentType == typeof(RectTransform) || componentType == typeof(Transform))
			{
				if (componentType == typeof(RectTransform) && !(m_transform is RectTransform)) ReplaceTransform(new RectTransform());
				return m_transform;
			}
			Component c = StandInPlayer.CreateComponent(componentType);
			c.m_gameObject = this;
			m_components.Add(c);
			StandInPlayer.ComponentAdded(c);
			return c;
		}

		internal void ReplaceTransform(Transform t)
		{
			Transform old = m_transform;
			t.m_gameObject = this;
			t.m_localPosition = old.m_localPosition;
			t.m_localRotation = old.m_localRotation;
			t.m_localScale = old.m_localScale;
			t.m_parent = old.m_parent;
			t.m_children = old.m_children;
			if ((object)old.m_parent != null)
			{
				List<Transform> siblings = old.m_parent.m_children;
				siblings[siblings.IndexOf(old)] = t;
			}
			foreach (Transform child in t.m_children) child.m_parent = t;
			m_components[0] = t;
			m_transform = t;
			old.m_destroyed = true;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_components)
			{
				if (!c.m_destroyed && c is T) return (T)(object)c;
			}
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_components)
			{
				if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
			}
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in m_components)
			{
				if (!c.m_destroyed && c is T) found.Add((T)(object)c);
			}
			return found.ToArray();
		}

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<Component> found = new List<Component>();
			CollectInChildren(this, typeof(T), includeInactive, found);
			T[] result = new T[found.Count];
			for (int i = 0; i < found.Count; i++) result[i] = (T)(object)found[i];
			return result;
		}

		// Depth first, the object itself first.
		static void CollectInChildren(GameObject go, Type type, bool includeInactive, List<Component> found)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			foreach (Component c in go.m_components)
			{
				if (!c.m_destroyed && type.IsInstanceOfType(c)) found.Add(c);
			}
			foreach (Transform child in go.m_transform.m_children)
			{
				CollectInChildren(child.m_gameObject, type, includeInactive, found);
			}
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = m_transform; (object)t != null; t = t.m_parent)
			{
				if (!t.m_gameObject.activeInHierarchy) continue;
				T c = t.m_gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		// ---- messages ----

		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

		// Calls the method (public or private, one parameter taking value, or none) on every MonoBehaviour.
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in m_components.ToArray())
			{
				if (c.m_destroyed || !(c is MonoBehaviour)) continue;
				MethodInfo m = FindMessageMethod(c.GetType(), methodName, value);
				if (m == null) continue;
				received = true;
				try
				{
					m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { value });
				}
				catch (TargetInvocationException e)
				{
					ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		static MethodInfo FindMessageMethod(Type type, string methodName, object value)
		{
			MethodInfo noArgs = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != methodName) continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) return m;
					if (ps.Length == 0 && noArgs == null) noArgs = m;
				}
			}
			return noArgs;
		}

		// ---- finding ----

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string path = name.TrimStart('/');
				int slash = path.IndexOf('/');
				string first = slash < 0 ? path : path.Substring(0, slash);
				foreach (GameObject go in StandInPlayer.SceneObjects())
				{
					if (go.name != first || !go.activeInHierarchy) continue;
					if (name.StartsWith("/") && (object)go.m_transform.m_parent != null) continue;
					if (slash < 0) return go;
					Transform t = go.m_transform.Find(path.Substring(slash + 1));
					if ((object)t != null && t.m_gameObject.activeInHierarchy) return t.m_gameObject;
				}
				return null;
			}
			foreach (GameObject go in StandInPlayer.SceneObjects())
			{
				if (go.name == name && go.activeInHierarchy) return go;
			}
			return null;
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that is not defined gives null here, unlike Unity, which throws a
			// UnityException for it.
			foreach (GameObject go in StandInPlayer.SceneObjects())
			{
				if (go.m_tag == tag && go.activeInHierarchy) return go;
			}
			return null;
		}
	}
}
