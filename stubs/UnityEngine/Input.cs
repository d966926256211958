// Stand-in for the Unity engine (headless): touches, a mouse that mirrors the first touch, keys and typed characters.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
	}

	public static class Input
	{
		static readonly List<Touch> touchList = new List<Touch>();
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		static readonly Queue<char> typed = new Queue<char>();

		// --- what the host feeds in, for the next frame ---
		/// <summary>Sets the first finger's touch for the next frame, or lifts it (null).</summary>
		public static void SetTouch(Vector2 position, TouchPhase phase)
		{
			touchList.Clear();
			touchList.Add(new Touch { position = position, phase = phase });
		}
		public static void ClearTouches() { touchList.Clear(); }
		public static void PressKey(KeyCode key) { held.Add(key); down.Add(key); }
		public static void ReleaseKey(KeyCode key) { held.Remove(key); }
		public static void Type(string text) { foreach (char c in text) typed.Enqueue(c); }

		internal static void BeginFrame() { Event.current.character = typed.Count > 0 ? typed.Dequeue() : '\0'; }
		internal static void EndFrame() { down.Clear(); }

		public static Touch[] touches { get { return touchList.ToArray(); } }

		public static Vector3 mousePosition { get { return touchList.Count > 0 ? (Vector3)touchList[0].position : Vector3.zero; } }
		static bool Phase(TouchPhase p) { return touchList.Count > 0 && touchList[0].phase == p; }
		/// <summary>
		/// Only button 0 can report here: buttons 1 and 2 always give false, where Unity reports
		/// the right and middle mouse buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int b) { return b == 0 && Phase(TouchPhase.Began); }
		public static bool GetMouseButtonUp(int b) { return b == 0 && Phase(TouchPhase.Ended); }
		public static bool GetMouseButton(int b) { return b == 0 && touchList.Count > 0 && !Phase(TouchPhase.Ended); }

		public static bool GetKey(KeyCode k) { return held.Contains(k); }
		public static bool GetKeyDown(KeyCode k) { return down.Contains(k); }
		public static bool anyKey { get { return held.Count > 0 || GetMouseButton(0); } }
		public static bool anyKeyDown { get { return down.Count > 0 || GetMouseButtonDown(0); } }
	}

	public class Event
	{
		public static Event current = new Event();
		public char character;
	}
}
