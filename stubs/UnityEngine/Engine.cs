// Stand-in for the Unity engine (headless): the player loop. The host (the program that plays Unity's
// part) declares tags, layers and script order, registers a builder for each scene and drives frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		// --- host settings ---
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static readonly HashSet<string> tags = new HashSet<string> { "Untagged", "MainCamera" };
		public static readonly List<string> layers = new List<string> { "Default" };
		public static readonly List<Type> scriptOrder = new List<Type>();   // these update first, in this order
		public static float frameStep = 0.02f;
		public static event Action<string> Report;   // level loads, opened addresses, quitting, errors
		public static bool quit;
		public static readonly List<string> soundsPlayed = new List<string>();
		public static readonly List<string> guiTexts = new List<string>();

		// --- state ---
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		internal static bool buildingPrefab;
		static int building;
		internal static string pendingLevel;
		static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();

		/// <summary>Objects made inside this call are prefabs (assets): never awakened or updated.</summary>
		public static GameObject Prefab(Func<GameObject> make)
		{
			bool old = buildingPrefab; buildingPrefab = true;
			try { return make(); } finally { buildingPrefab = old; }
		}

		internal static void Say(string line) { if (Report != null) Report(line); }

		internal static void Register(GameObject go) { objects.Add(go); }
		internal static IEnumerable<GameObject> SceneObjects()
		{
			return objects.Where(o => !o.prefab && !o.destroyed).ToArray();
		}

		internal static void Added(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			// Outside a scene build, an active behaviour that is not a prefab is awakened as soon
			// as it is added, as in Unity. During a build (building > 0) its Awake waits until
			// LoadScene has built the whole scene, while Unity runs Awake at AddComponent.
			if (mb != null && building == 0 && !c.gameObject.prefab && c.gameObject.activeInHierarchy) Awake(mb);
		}

		static void Awake(MonoBehaviour mb)
		{
			if (mb.awoken) return;
			mb.awoken = true;
			Send(mb, "Awake");
		}

		internal static void AwakeHierarchy(GameObject root)
		{
			if (building > 0 || root.prefab) return;
			foreach (Transform t in root.transform.AllChildren())
				if (t.gameObject.activeInHierarchy)
					foreach (Component c in t.gameObject.components.ToArray())
						if (c is MonoBehaviour) Awake((MonoBehaviour)c);
		}

		/// <summary>Calls a message method by name: the one declared by the most derived class, private or not.</summary>
		public static void Send(MonoBehaviour mb, string method, params object[] args)
		{
			if (mb == null) return;
			Type type = mb.GetType();
			string key = type.FullName + ":" + method;
			MethodInfo m;
			if (!messages.TryGetValue(key, out m))
			{
				for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
				messages[key] = m;
			}
			if (m == null) return;
			try { m.Invoke(mb, args); }
			catch (TargetInvocationException e)
			{
				Say("error: " + e.InnerException.GetType().Name + " in " + type.Name + "." + method + ": " + e.InnerException.Message);
			}
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in SceneObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is MonoBehaviour && ((MonoBehaviour)c).awoken) list.Add((MonoBehaviour)c);
			return list.OrderBy(b => Order(b.GetType())).ToList();
		}
		static int Order(Type t)
		{
			for (; t != null; t = t.BaseType) { int i = scriptOrder.IndexOf(t); if (i >= 0) return i - scriptOrder.Count; }
			return 0;
		}

		static void Each(List<MonoBehaviour> list, string method)
		{
			foreach (MonoBehaviour b in list)
				if (!b.destroyed && b.enabled && b.gameObject.activeInHierarchy && b.started) Send(b, method);
		}

		/// <summary>Ends every object, kept ones too, and starts the clock again: a new run of the player.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) DestroyNow(go);
			objects.Clear();
			destroyQueue.Clear();
			pendingLevel = null;
			quit = false;
			Time.timeScale = 1;
			Random.Reset();
			Screen.Load();
			soundsPlayed.Clear();
		}

		/// <summary>Builds a scene at once, as the player does with the first scene.</summary>
		public static void LoadScene(string name)
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.keep && !go.destroyed && go.transform.parent == null) DestroyNow(go);
			objects.RemoveAll(o => o.destroyed);
			destroyQueue.Clear();
			Action build;
			if (!scenes.TryGetValue(name, out build))
			{
				Say("error: Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			Application.loadedLevelName = name;
			Time.timeSinceLevelLoad = 0;
			building++;
			try { build(); } finally { building--; }
			foreach (GameObject go in SceneObjects()) if (go.transform.parent == null) AwakeHierarchy(go);
			Say("level loaded: " + name);
		}

		/// <summary>One frame of the player loop.</summary>
		public static void Frame()
		{
			Time.BeginFrame(frameStep);
			Input.BeginFrame();
			List<MonoBehaviour> list = Behaviours();
			foreach (MonoBehaviour b in list)
				if (!b.started && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy) { b.started = true; Send(b, "Start"); }
			if (Input.GetMouseButtonDown(0)) MouseDown();
			Each(list, "Update");
			foreach (GameObject go in SceneObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
					{
						if (c is Animation) ((Animation)c).Advance(Time.deltaTime);
						if (c is AudioSource) ((AudioSource)c).Advance(frameStep);
					}
			Each(list, "LateUpdate");
			guiTexts.Clear();
			GUI.BeginFrame();
			Each(list, "OnGUI");
			Input.EndFrame();
			foreach (KeyValuePair<Object, float> d in destroyQueue.ToArray())
				if (d.Value <= Time.time) { destroyQueue.Remove(d); DestroyNow(d.Key); }
			objects.RemoveAll(o => o.destroyed);
			if (pendingLevel != null) { string l = pendingLevel; pendingLevel = null; LoadScene(l); }
		}

		// OnMouseDown goes to the behaviours of the collider under the pointer, seen by the nearest camera first
		static void MouseDown()
		{
			foreach (Camera cam in Object.FindObjectsOfType<Camera>().OrderByDescending(c => c.depth))
			{
				RaycastHit hit;
				if (!cam.enabled || !Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit, float.MaxValue, cam.cullingMask)) continue;
				foreach (MonoBehaviour b in hit.collider.GetComponents<MonoBehaviour>()) Send(b, "OnMouseDown");
				return;
			}
		}

		internal static void RequestDestroy(Object obj, float t) { destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform t in go.transform.AllChildren().Reverse())
				{
					foreach (Component c in t.gameObject.components.ToArray()) DestroyNow(c);
					t.gameObject.destroyed = true;
				}
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				return;
			}
			MonoBehaviour mb = obj as MonoBehaviour;
			if (mb != null && mb.awoken) Send(mb, "OnDestroy");
			obj.destroyed = true;
			Component comp = obj as Component;
			if (comp != null && !(comp is Transform)) comp.gameObject.components.Remove(comp);
		}

		internal static void Quit()
		{
			foreach (MonoBehaviour b in Behaviours()) Send(b, "OnApplicationQuit");
			quit = true;
			Say("application quit");
		}

		// --- Instantiate: copies a hierarchy with its components and serialized fields ---
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>();
			building++;
			GameObject copy;
			try
			{
				copy = CloneObject(src, null, map);
				foreach (KeyValuePair<object, object> pair in map.ToArray())
					if (pair.Key is Component) CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
			}
			finally { building--; }
			copy.name = src.name + "(Clone)";
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			AwakeHierarchy(copy);
			return (Object)map[original];
		}

		static GameObject CloneObject(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(src.name);
			copy.tag = src.tag; copy.layer = src.layer; copy.activeSelfValue = src.activeSelfValue;
			map[src] = copy;
			map[src.transform] = copy.transform;
			foreach (Component c in src.components)
				if (!(c is Transform)) map[c] = copy.AddComponent(c.GetType());
			copy.transform.parentValue = parent;
			if (parent != null) parent.children.Add(copy.transform);
			foreach (Transform child in src.transform.children) CloneObject(child.gameObject, copy.transform, map);
			return copy;
		}

		static void CopyFields(object from, object to, Type type, Dictionary<object, object> map)
		{
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Engine).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly) continue;
					if (!engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
					if (!engine && !Serializable(f.FieldType)) continue;
					f.SetValue(to, Map(f.GetValue(from), map));
				}
			}
		}

		static bool Serializable(Type t)
		{
			if (t.IsArray) return Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsValueType || PlainSerializable(t);
		}

		// a plain [Serializable] class (GUIStyle): Unity serializes it by value, so a copy gets its own
		static bool PlainSerializable(Type t)
		{
			return t.IsClass && !t.IsGenericType && !typeof(Delegate).IsAssignableFrom(t) && !typeof(Object).IsAssignableFrom(t)
				&& t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly;
		}

		static object Map(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			object m;
			if (map.TryGetValue(v, out m)) return m;
			if (v is Object) return v;
			Array a = v as Array;
			if (a != null)
			{
				Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(Map(a.GetValue(i), map), i);
				return copy;
			}
			IList list = v as IList;
			if (list != null && v.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (object o in list) copy.Add(Map(o, map));
				return copy;
			}
			if (PlainSerializable(v.GetType()))
			{
				object copy = Activator.CreateInstance(v.GetType(), true);
				CopyFields(v, copy, v.GetType(), map);
				return copy;
			}
			return v;
		}
	}
}
