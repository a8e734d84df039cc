// Stand-in for Unity's engine: the player loop. Unity has no such class; the host (tests, the start example)
// drives the game through it.
//   Frame(deltaTime): advance Time; Start of behaviours not yet started; FixedUpdate (per fixedDeltaTime step);
//     Update; coroutines (yield null, WaitForSeconds, Coroutine, AsyncOperation) and Invoke timers; LateUpdate;
//     WaitForEndOfFrame coroutines; then the destructions due (Destroy) and a pending scene load.
//   Run(seconds): frames of 1/30 s.
//   SceneBuilder: the host's builder of a loaded scene, called with the scene name.
//   Reset(): destroys every object (DontDestroyOnLoad ones too) without calling game code, and clears Time,
//     PlayerPrefs in memory, the active scene, sceneLoaded/sceneUnloaded subscribers and the other statics.
// Exceptions thrown by game methods called from the loop are logged (Debug.LogException) and the loop goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class StandInPlayer
	{
		public static Action<string> SceneBuilder;

		// The plugin stand-ins (stubs/Plugins) clear their own statics here on Reset (this list itself is kept).
		internal static event Action Resetting;

		sealed class InvokeTimer
		{
			public MonoBehaviour owner;
			public string methodName;
			public double due;
			public float rate;
			public bool cancelled;
		}

		sealed class PendingDestroy
		{
			public Object obj;
			public double due;
		}

		static readonly List<GameObject> s_objects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		static readonly List<InvokeTimer> s_invokes = new List<InvokeTimer>();
		static readonly List<PendingDestroy> s_destroys = new List<PendingDestroy>();
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		static string s_pendingScene;
		static AsyncOperation s_pendingOp;
		static int s_pendingDelay;
		static bool s_inEndOfFrame;
		static double s_fixedAccumulator;

		// ---- host API ----

		public static void Frame(float deltaTime)
		{
			Time.Advance(deltaTime);
			RunStarts();

			s_fixedAccumulator += Time.deltaTime;
			// Unlike Unity, the number of FixedUpdate steps in one frame is not capped by
			// Time.maximumDeltaTime, so a large deltaTime runs every step it covers, e.g. 0.5 s at
			// a 0.02 s step runs 25.
			while (Time.fixedDeltaTime > 0f && s_fixedAccumulator >= Time.fixedDeltaTime)
			{
				s_fixedAccumulator -= Time.fixedDeltaTime;
				Time.s_inFixedStep = true;
				try { RunMessage("FixedUpdate"); }
				finally { Time.s_inFixedStep = false; }
			}

			RunMessage("Update");
			RunCoroutines(false);
			RunInvokes();
			RunMessage("LateUpdate");

			s_inEndOfFrame = true;
			try { RunCoroutines(true); }
			finally { s_inEndOfFrame = false; }

			RunDestroys();
			RunSceneLoad();
		}

		public static void Run(float seconds)
		{
			const float step = 1f / 30f;
			int frames = (int)Math.Ceiling(seconds / step - 1e-4);
			for (int i = 0; i < frames; i++) Frame(step);
		}

		public static void Reset()
		{
			foreach (GameObject go in s_objects.ToArray()) MarkDestroyed(go);
			s_objects.Clear();
			s_behaviours.Clear();
			s_coroutines.Clear();
			s_invokes.Clear();
			s_destroys.Clear();
			s_pendingScene = null;
			s_pendingOp = null;
			s_pendingDelay = 0;
			s_inEndOfFrame = false;
			s_fixedAccumulator = 0;
			SceneBuilder = null;
			Time.ResetTime();
			PlayerPrefs.ResetInMemory();
			SceneManager.ResetScenes();
			Resources.ResetCache();
			Application.ResetValues();
			QualitySettings.Reset();
			Action hooks = Resetting;
			if (hooks != null) hooks();
		}

		// ---- registry ----

		internal static void Register(GameObject go) { s_objects.Add(go); }

		// Puts a hierarchy built as an asset (an Instantiate copy) into the scene; the caller then activates it.
		internal static void AddToScene(GameObject go)
		{
			go.m_isAsset = false;
			s_objects.Add(go);
			foreach (Component c in go.m_components)
			{
				if (c is MonoBehaviour) s_behaviours.Add((MonoBehaviour)c);
			}
			foreach (Transform child in go.transform.m_children) AddToScene(child.m_gameObject);
		}

		internal static List<GameObject> SceneObjects() { return s_objects; }

		internal static int RootIndex(GameObject go)
		{
			int i = 0;
			foreach (GameObject o in s_objects)
			{
				if ((object)o == (object)go) return i;
				if ((object)o.transform.m_parent == null) i++;
			}
			return -1;
		}

		internal static Component CreateComponent(Type type)
		{
			try
			{
				return (Component)Activator.CreateInstance(type, true);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		internal static void ComponentAdded(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if ((object)mb == null || c.m_gameObject.m_isAsset) return;
			s_behaviours.Add(mb);
			if (mb.m_gameObject.activeInHierarchy) Activate(mb);
		}

		// ---- messages ----

		internal static MethodInfo FindMethod(Type type, string name)
		{
			Dictionary<string, MethodInfo> byName;
			if (!s_methods.TryGetValue(type, out byName))
			{
				byName = new Dictionary<string, MethodInfo>();
				s_methods[type] = byName;
			}
			MethodInfo found;
			if (byName.TryGetValue(name, out found)) return found;
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && found == null; t = t.BaseType)
			{
				found = t.GetMethod(name, flags, null, Type.EmptyTypes, null);
			}
			byName[name] = found;
			return found;
		}

		// Calls the message (a method without parameters, any access, declared in the game's class or its bases).
		internal static object Call(Object target, string name)
		{
			MethodInfo m = FindMethod(target.GetType(), name);
			if (m == null) return null;
			try
			{
				return m.Invoke(target, null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		static void Activate(MonoBehaviour mb)
		{
			if (!mb.m_awoken)
			{
				mb.m_awoken = true;
				Call(mb, "Awake");
			}
			if (mb.m_enabled && !mb.m_destroyed && !mb.m_onEnableCalled && mb.m_gameObject.activeInHierarchy)
			{
				mb.m_onEnableCalled = true;
				Call(mb, "OnEnable");
			}
		}

		static void Disable(MonoBehaviour mb)
		{
			if (!mb.m_onEnableCalled) return;
			mb.m_onEnableCalled = false;
			Call(mb, "OnDisable");
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if (!mb.m_awoken || !mb.m_gameObject.activeInHierarchy) return;
			if (mb.m_enabled) Activate(mb);
			else Disable(mb);
		}

		// go has just turned active or inactive in the hierarchy: its components and those of its children
		// (the ones whose own activeSelf is on) are woken / enabled, or disabled with their coroutines stopped.
		internal static void HierarchyActiveChanged(GameObject go, bool active)
		{
			foreach (Component c in go.m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb == null || mb.m_destroyed) continue;
				if (active)
				{
					if (go.activeInHierarchy) Activate(mb);
				}
				else
				{
					Disable(mb);
					StopCoroutines(mb);
				}
			}
			foreach (Transform child in go.transform.m_children.ToArray())
			{
				if (child.m_gameObject.m_activeSelf && !child.m_destroyed) HierarchyActiveChanged(child.m_gameObject, active);
			}
		}

		static void RunStarts()
		{
			bool any = true;
			while (any)
			{
				any = false;
				foreach (MonoBehaviour mb in s_behaviours.ToArray())
				{
					if (mb.m_destroyed || !mb.m_onEnableCalled || mb.m_started) continue;
					mb.m_started = true;
					any = true;
					IEnumerator routine = Call(mb, "Start") as IEnumerator;
					if (routine != null && !mb.m_destroyed) mb.StartCoroutine(routine);
				}
			}
		}

		static void RunMessage(string name)
		{
			foreach (MonoBehaviour mb in s_behaviours.ToArray())
			{
				if (mb.m_destroyed || !mb.m_onEnableCalled || !mb.m_started) continue;
				if (FindMethod(mb.GetType(), name) != null) Call(mb, name);
			}
		}

		// ---- coroutines ----

		internal static void AddCoroutine(Coroutine co) { s_coroutines.Add(co); }

		internal static List<Coroutine> CoroutinesOf(MonoBehaviour mb)
		{
			List<Coroutine> list = new List<Coroutine>();
			foreach (Coroutine co in s_coroutines)
			{
				if ((object)co.m_owner == (object)mb && !co.m_done) list.Add(co);
			}
			return list;
		}

		static void StopCoroutines(MonoBehaviour mb)
		{
			foreach (Coroutine co in CoroutinesOf(mb)) co.Stop();
		}

		// Runs the coroutine until it yields something to wait for, or ends.
		internal static void StepCoroutine(Coroutine co)
		{
			while (!co.m_done)
			{
				IEnumerator top = co.m_stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					co.Stop();
					return;
				}
				if (co.m_done) return;
				if (!moved)
				{
					co.m_stack.Pop();
					if (co.m_stack.Count == 0)
					{
						co.m_done = true;
						ResumeWaiters(co);
					}
					continue;
				}
				if (SetWait(co, top.Current)) return;
			}
		}

		// Coroutines waiting on a finished one go on in the same frame, as in Unity.
		static void ResumeWaiters(Coroutine finished)
		{
			foreach (Coroutine co in s_coroutines.ToArray())
			{
				if (co.m_done || co.m_wait != Coroutine.Wait.Coroutine || co.m_waitOn != finished) continue;
				co.m_wait = Coroutine.Wait.None;
				co.m_waitOn = null;
				StepCoroutine(co);
			}
		}

		// Returns false when the coroutine goes on at once.
		static bool SetWait(Coroutine co, object yielded)
		{
			co.m_waitOn = yielded;
			if (yielded is WaitForSeconds)
			{
				co.m_wait = Coroutine.Wait.Seconds;
				co.m_until = Time.s_time + ((WaitForSeconds)yielded).m_Seconds;
				co.m_frame = Time.frameCount + 1;
				return true;
			}
			if (yielded is WaitForEndOfFrame)
			{
				co.m_wait = Coroutine.Wait.EndOfFrame;
				co.m_frame = s_inEndOfFrame ? Time.frameCount + 1 : Time.frameCount;
				return true;
			}
			if (yielded is Coroutine)
			{
				if (((Coroutine)yielded).m_done) return false;
				co.m_wait = Coroutine.Wait.Coroutine;
				return true;
			}
			if (yielded is AsyncOperation)
			{
				if (((AsyncOperation)yielded).isDone) return false;
				co.m_wait = Coroutine.Wait.Async;
				return true;
			}
			if (yielded is IEnumerator)
			{
				// nested routine (CustomYieldInstruction, WaitUntil... too): runs in place of its caller
				co.m_stack.Push((IEnumerator)yielded);
				return false;
			}
			co.m_wait = Coroutine.Wait.NextFrame;
			co.m_frame = Time.frameCount + 1;
			return true;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in s_coroutines.ToArray())
			{
				if (co.m_done) continue;
				if (co.m_owner.m_destroyed || !co.m_owner.m_gameObject.activeInHierarchy)
				{
					co.Stop();
					continue;
				}
				bool ready;
				switch (co.m_wait)
				{
					case Coroutine.Wait.NextFrame: ready = !endOfFrame && Time.frameCount >= co.m_frame; break;
					case Coroutine.Wait.Seconds: ready = !endOfFrame && Time.frameCount >= co.m_frame && Time.s_time >= co.m_until; break;
					case Coroutine.Wait.EndOfFrame: ready = endOfFrame && Time.frameCount >= co.m_frame; break;
					case Coroutine.Wait.Coroutine: ready = !endOfFrame && ((Coroutine)co.m_waitOn).m_done; break;
					case Coroutine.Wait.Async: ready = !endOfFrame && ((AsyncOperation)co.m_waitOn).isDone; break;
					default: ready = false; break;
				}
				if (!ready) continue;
				co.m_wait = Coroutine.Wait.None;
				co.m_waitOn = null;
				StepCoroutine(co);
			}
			s_coroutines.RemoveAll(c => c.m_done);
		}

		// ---- Invoke ----

		internal static void AddInvoke(MonoBehaviour mb, string methodName, float time, float repeatRate)
		{
			InvokeTimer t = new InvokeTimer();
			t.owner = mb;
			t.methodName = methodName;
			t.due = Time.s_time + time;
			t.rate = repeatRate;
			s_invokes.Add(t);
		}

		internal static void CancelInvoke(MonoBehaviour mb, string methodName)
		{
			foreach (InvokeTimer t in s_invokes)
			{
				if ((object)t.owner == (object)mb && (methodName == null || t.methodName == methodName)) t.cancelled = true;
			}
		}

		internal static bool IsInvoking(MonoBehaviour mb, string methodName)
		{
			foreach (InvokeTimer t in s_invokes)
			{
				if (!t.cancelled && (object)t.owner == (object)mb && (methodName == null || t.methodName == methodName)) return true;
			}
			return false;
		}

		static void RunInvokes()
		{
			foreach (InvokeTimer t in s_invokes.ToArray())
			{
				if (t.cancelled) continue;
				if (t.owner.m_destroyed)
				{
					t.cancelled = true;
					continue;
				}
				if (Time.s_time < t.due) continue;
				if (t.rate < 0f) t.cancelled = true;
				else t.due += t.rate;
				if (FindMethod(t.owner.GetType(), t.methodName) == null)
					Debug.LogError("Trying to Invoke method: " + t.owner.GetType().Name + "." + t.methodName + " couldn't be called.");
				else
					Call(t.owner, t.methodName);
			}
			s_invokes.RemoveAll(t => t.cancelled);
		}

		// ---- destruction ----

		internal static void ScheduleDestroy(Object obj, float t)
		{
			PendingDestroy d = new PendingDestroy();
			d.obj = obj;
			d.due = t > 0f ? Time.s_time + t : double.NegativeInfinity;
			s_destroys.Add(d);
		}

		static void RunDestroys()
		{
			foreach (PendingDestroy d in s_destroys.ToArray())
			{
				if (Time.s_time < d.due) continue;
				s_destroys.Remove(d);
				DestroyNow(d.obj);
			}
		}

		static void DestroyNow(Object obj)
		{
			if (obj.m_destroyed) return;
			GameObject go = obj as GameObject;
			if ((object)go != null)
			{
				if (go.activeInHierarchy) HierarchyActiveChanged(go, false);
				CallOnDestroy(go);
				Transform parent = go.transform.m_parent;
				if ((object)parent != null) parent.m_children.Remove(go.transform);
				MarkDestroyed(go);
				return;
			}
			if (obj is Transform)
			{
				Debug.LogError("Can't destroy Transform component of '" + obj.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
				return;
			}
			Component c = obj as Component;
			if ((object)c != null)
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb != null)
				{
					Disable(mb);
					if (mb.m_awoken) Call(mb, "OnDestroy");
					StopCoroutines(mb);
					s_behaviours.Remove(mb);
				}
				c.m_gameObject.m_components.Remove(c);
				c.m_destroyed = true;
				return;
			}
			obj.m_destroyed = true;
		}

		static void CallOnDestroy(GameObject go)
		{
			foreach (Component c in go.m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb != null && !mb.m_destroyed && mb.m_awoken) Call(mb, "OnDestroy");
			}
			foreach (Transform child in go.transform.m_children.ToArray()) CallOnDestroy(child.m_gameObject);
		}

		// Marks go, its components and its children destroyed and drops them from the loop, calling no game code.
		static void MarkDestroyed(GameObject go)
		{
			foreach (Component c in go.m_components)
			{
				c.m_destroyed = true;
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb != null)
				{
					StopCoroutines(mb);
					s_behaviours.Remove(mb);
				}
			}
			foreach (Transform child in go.transform.m_children.ToArray()) MarkDestroyed(child.m_gameObject);
			go.m_destroyed = true;
			s_objects.Remove(go);
		}

		// ---- scenes ----

		internal static void RequestSceneLoad(string sceneName, AsyncOperation op)
		{
			s_pendingScene = sceneName;
			s_pendingOp = op;
			s_pendingDelay = op == null ? 0 : 1;
		}

		static void RunSceneLoad()
		{
			if (s_pendingScene == null) return;
			// An async load always finishes after exactly one extra frame, with progress held at
			// 0.9 during that frame. A real Unity load takes as many frames as loading needs.
			if (s_pendingDelay > 0)
			{
				s_pendingDelay--;
				s_pendingOp.m_progress = 0.9f;
				return;
			}
			string sceneName = s_pendingScene;
			AsyncOperation op = s_pendingOp;
			s_pendingScene = null;
			s_pendingOp = null;

			Scene old = SceneManager.GetActiveScene();
			foreach (GameObject go in s_objects.ToArray())
			{
				if (!go.m_destroyed && (object)go.transform.m_parent == null && !go.m_dontDestroyOnLoad) DestroyNow(go);
			}
			SceneManager.SetActiveSceneName(sceneName);
			SceneManager.RaiseSceneUnloaded(old);
			// Unlike Unity, which loads the scene's saved objects, the new scene holds only what
			// SceneBuilder creates. With no builder set, it stays empty.
			if (SceneBuilder != null) SceneBuilder(sceneName);
			if (op != null)
			{
				op.m_progress = 1f;
				op.m_isDone = true;
			}
			SceneManager.RaiseSceneLoaded(SceneManager.GetActiveScene(), LoadSceneMode.Single);
		}
	}
}
