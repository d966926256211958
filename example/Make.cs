using System;
using UnityEngine;

// The pieces a scene is made of, set as an inspector would set them. Art is a blank placeholder:
// meshes, materials, textures and clips are empty objects with a name (and a length for clips).
public static class Make
{
	public static int GUI { get { return LayerMask.NameToLayer("GUI"); } }
	public static int JOB { get { return LayerMask.NameToLayer("Job"); } }
	public static int BLOCK { get { return LayerMask.NameToLayer("Block"); } }

	public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null) { go.transform.parent = parent; go.layer = parent.gameObject.layer; }
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>An object with a placeholder mesh and renderer.</summary>
	public static GameObject Visual(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = Obj(name, parent, x, y, z);
		go.AddComponent<MeshFilter>().sharedMesh = Mesh(name);
		go.AddComponent<MeshRenderer>().sharedMaterial = Material(name);
		return go;
	}

	/// <summary>A visual with a box collider of that size.</summary>
	public static GameObject Box(string name, Transform parent, float x, float y, float z, float size = 1)
	{
		GameObject go = Visual(name, parent, x, y, z);
		go.AddComponent<BoxCollider>().size = new Vector3(size, size, size);
		return go;
	}

	/// <summary>A 3D GUI button (on the GUI layer, under a GUI parent).</summary>
	public static T Button<T>(string name, Transform parent, int id, float x, float y) where T : MGUIButton
	{
		GameObject go = Box(name, parent, x, y, 0);
		go.layer = GUI;
		T b = go.AddComponent<T>();
		b.ButtonID = id;
		return b;
	}
	public static MGUIButton Button(string name, Transform parent, int id, float x, float y) { return Button<MGUIButton>(name, parent, id, x, y); }

	public static TextMesh Text(string name, Transform parent, string text = "", float x = 0, float y = 0)
	{
		GameObject go = Obj(name, parent, x, y, 0);
		go.AddComponent<MeshRenderer>().sharedMaterial = Material(name);
		TextMesh t = go.AddComponent<TextMesh>();
		t.text = text;
		return t;
	}

	public static Mesh Mesh(string name) { return new Mesh { name = name }; }
	public static Material Material(string name) { return new Material { name = name }; }
	public static Texture Texture(string name) { return new Texture2D { name = name }; }
	public static AudioClip Clip(string name, float length = 1) { return new AudioClip { name = name, length = length }; }
	public static AudioClip[] Clips(string name, int count)
	{
		AudioClip[] c = new AudioClip[count];
		for (int i = 0; i < count; i++) c[i] = Clip(name + i);
		return c;
	}
	public static AnimationClip Anim(string name, float length, WrapMode wrap = WrapMode.Once)
	{
		return new AnimationClip { name = name, length = length, wrapMode = wrap };
	}

	/// <summary>Objects made here are prefabs: assets that only their copies bring to life.</summary>
	public static GameObject Prefab(Func<GameObject> make) { return Engine.Prefab(make); }

	/// <summary>The two cameras: the world's, looking down on the ground, and the GUI's, which holds the panels.</summary>
	public static Transform Cameras()
	{
		GameObject main = Obj("Main Camera", null, 0, 20, 0);
		main.tag = "MainCamera";
		main.transform.rotation = Quaternion.Euler(90, 0, 0);
		Camera cm = main.AddComponent<Camera>();
		cm.orthographicSize = 10;
		cm.cullingMask = ~(1 << GUI);
		GameObject gui = Obj("GUI Camera", null, 1000, 0, 0);
		gui.tag = "CameraGUI";
		gui.layer = GUI;
		Camera cg = gui.AddComponent<Camera>();
		cg.orthographicSize = 5;
		cg.depth = 1;
		cg.cullingMask = 1 << GUI;
		return gui.transform;
	}

	/// <summary>Every level and menu scene has these: input, pause, fade.</summary>
	public static void Common(Transform gui)
	{
		GameObject c = Obj("Controllers");
		c.AddComponent<ControllerInput>();
		c.AddComponent<TimePause>();
		ScreenFade fade = Box("ScreenFade", gui, 0, 0, 1, 0).AddComponent<ScreenFade>();
		fade.gameObject.layer = GUI;
	}
}
