// Stand-in for the Unity engine (headless): named animation states whose time runs and stops, and clips
// whose position curves move the animated transform.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public struct Keyframe
	{
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	/// <summary>A curve through its keys, straight between them.</summary>
	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
		public float Evaluate(float t)
		{
			if (keys.Length == 0) return 0;
			if (t <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (t <= keys[i].time)
					return Mathf.Lerp(keys[i - 1].value, keys[i].value, (t - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
			return keys[keys.Length - 1].value;
		}
	}

	public class AnimationClip : Object
	{
		public float length = 1;
		public WrapMode wrapMode;
		internal readonly List<KeyValuePair<string, AnimationCurve>> curves = new List<KeyValuePair<string, AnimationCurve>>();
		/// <summary>Curves on the animated transform's "localPosition.x", ".y" or ".z".</summary>
		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
		{
			// relativePath and type are ignored here, so every curve drives the transform of the
			// Animation's own object; Unity binds each curve to the object at that path and the
			// component of that type.
			curves.Add(new KeyValuePair<string, AnimationCurve>(propertyName, curve));
		}
	}

	public class AnimationState
	{
		public AnimationClip clip;
		public string name;
		public float time, speed = 1;
		public bool enabled;
		public WrapMode wrapMode;
		public float length { get { return clip.length; } }
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public AnimationClip[] clips = new AnimationClip[0];
		[NonSerialized] Dictionary<string, AnimationState> states;

		Dictionary<string, AnimationState> States
		{
			get
			{
				if (states == null)
				{
					states = new Dictionary<string, AnimationState>();
					foreach (AnimationClip c in clips) AddClip(c, c.name);
					if (clip != null && !states.ContainsKey(clip.name)) AddClip(clip, clip.name);
				}
				return states;
			}
		}

		public void AddClip(AnimationClip c, string newName)
		{
			States[newName] = new AnimationState { clip = c, name = newName, wrapMode = c.wrapMode };
		}
		public AnimationState this[string name] { get { AnimationState s; return States.TryGetValue(name, out s) ? s : null; } }
		public bool isPlaying { get { foreach (AnimationState s in States.Values) if (s.enabled) return true; return false; } }

		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string name)
		{
			AnimationState s = this[name];
			if (s == null) return false;
			foreach (AnimationState o in States.Values) if (o != s) { o.enabled = false; o.time = 0; }
			s.enabled = true;
			return true;
		}
		public void Stop() { foreach (AnimationState s in States.Values) { s.enabled = false; s.time = 0; } }

		internal void Advance(float dt)
		{
			if (!enabled || states == null) return;
			foreach (AnimationState s in states.Values)
			{
				if (!s.enabled) continue;
				s.time += dt * s.speed;
				// PingPong repeats from the start just as Loop does, whereas Unity plays it
				// forward and then backward.
				bool loop = s.wrapMode == WrapMode.Loop || s.wrapMode == WrapMode.PingPong;
				if (!loop && s.time >= s.length) s.time = s.length;
				Sample(s.clip, loop ? Mathf.Repeat(s.time, s.length) : s.time);
				if (!loop && s.time >= s.length && s.wrapMode != WrapMode.ClampForever) { s.enabled = false; s.time = 0; }
			}
		}

		void Sample(AnimationClip c, float t)
		{
			if (c.curves.Count == 0) return;
			Vector3 p = transform.localPosition;
			foreach (KeyValuePair<string, AnimationCurve> kv in c.curves)
				p[kv.Key.EndsWith("x") ? 0 : kv.Key.EndsWith("y") ? 1 : 2] = kv.Value.Evaluate(t);
			transform.localPosition = p;
		}
	}
}
