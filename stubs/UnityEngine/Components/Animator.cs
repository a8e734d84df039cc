// Stand-in for Unity's engine: Animator, AnimatorStateInfo, StateMachineBehaviour, RuntimeAnimatorController,
// AnimationClip, Animation, AnimationCurve, Keyframe. No state machine runs: the Animator keeps the parameters
// set on it (a trigger reads as a true bool until it is consumed, which nothing does here), and the state
// machine behaviours' callbacks are called by the host or a test.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public AnimationClip() { }
	}

	public class RuntimeAnimatorController : Object
	{
		public RuntimeAnimatorController() { }
		public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
	}

	public struct AnimatorStateInfo
	{
		public float normalizedTime { get; set; }
		public float length { get; }
	}

	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		Dictionary<string, float> floats = new Dictionary<string, float>();
		Dictionary<string, int> ints = new Dictionary<string, int>();

		public float speed { get; set; } = 1f;
		public bool applyRootMotion { get; set; }
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }

		public static int StringToHash(string name)
		{
			int h = 0;
			foreach (char c in name ?? "") h = unchecked(h * 31 + c);
			return h;
		}

		public void SetTrigger(string name) { bools[name] = true; }
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) { float v; floats.TryGetValue(name, out v); return v; }
		public void SetInteger(string name, int value) { ints[name] = value; }
		public int GetInteger(string name) { int v; ints.TryGetValue(name, out v); return v; }

		// There is no controller asset: a state exists when the controller has a clip of that name.
		public bool HasState(int layerIndex, int stateID)
		{
			if (runtimeAnimatorController == null) return false;
			foreach (AnimationClip clip in runtimeAnimatorController.animationClips)
				if (clip != null && StringToHash(clip.name) == stateID) return true;
			return false;
		}
	}

	public abstract class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	public sealed class Animation : Behaviour
	{
		public bool Play() { return true; }
		public void Stop() { }
	}

	public struct Keyframe
	{
		public float time { get; }
		public float value { get; }
		public float inTangent { get; }
		public float outTangent { get; }

		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
		}
	}

	// Evaluates as a cubic Hermite curve through its keys with their tangents, clamped outside the keys.
	public class AnimationCurve
	{
		public Keyframe[] keys { get; set; }

		public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }

		public float Evaluate(float time)
		{
			if (keys.Length == 0) return 0f;
			if (time <= keys[0].time) return keys[0].value;
			Keyframe last = keys[keys.Length - 1];
			if (time >= last.time) return last.value;
			for (int i = 0; i < keys.Length - 1; i++)
			{
				Keyframe a = keys[i], b = keys[i + 1];
				if (time > b.time) continue;
				float dt = b.time - a.time;
				float t = (time - a.time) / dt;
				float t2 = t * t, t3 = t2 * t;
				return (2 * t3 - 3 * t2 + 1) * a.value + (t3 - 2 * t2 + t) * dt * a.outTangent
					+ (-2 * t3 + 3 * t2) * b.value + (t3 - t2) * dt * b.inTangent;
			}
			return last.value;
		}
	}
}
