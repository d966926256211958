// Stand-in for the Unity engine (headless): orthographic cameras, box colliders and ray casts, renderers,
// materials, meshes and text meshes. Nothing is drawn: these hold what a renderer would draw.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5;
		public float depth;
		public float nearClipPlane = 0.3f, fieldOfView = 60;
		public int cullingMask = -1;

		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}
		float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

		/// <summary>
		/// Always projects orthographically, even when orthographic is false, where Unity would
		/// cast a perspective ray from the camera.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 p)
		{
			Transform t = transform;
			Vector3 origin = t.position
				+ t.right * ((p.x / Screen.width - 0.5f) * 2 * HalfWidth)
				+ t.up * ((p.y / Screen.height - 0.5f) * 2 * orthographicSize);
			return new Ray(origin, t.forward);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Transform t = transform;
			Vector3 d = p - t.position;
			return new Vector3(
				(Vector3.Dot(d, t.right) / (2 * HalfWidth) + 0.5f) * Screen.width,
				(Vector3.Dot(d, t.up) / (2 * orthographicSize) + 0.5f) * Screen.height,
				Vector3.Dot(d, t.forward));
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		/// <summary>
		/// Only BoxCollider overrides this, so any other collider type is never hit by
		/// Physics.Raycast in this stub, unlike in Unity.
		/// </summary>
		internal virtual bool Intersect(Ray ray, out float distance) { distance = 0; return false; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override bool Intersect(Ray ray, out float distance)
		{
			// in the box's own space the ray stays a line with the same parameter
			Vector3 o = transform.InverseTransformPoint(ray.origin) - center;
			Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - center - o;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			distance = 0;
			for (int i = 0; i < 3; i++)
			{
				float h = size[i] / 2;
				if (Math.Abs(d[i]) < 1e-7f) { if (o[i] < -h || o[i] > h) return false; continue; }
				float t1 = (-h - o[i]) / d[i], t2 = (h - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			if (near > far || far < 0) return false;
			// A ray that starts inside the box gets a hit at distance 0, whereas Unity's Raycast
			// does not detect colliders that contain the ray's origin.
			distance = Math.Max(near, 0);
			return true;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
		public Vector3 point;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = new RaycastHit();
			float best = maxDistance;
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
				foreach (Collider c in go.GetComponents<Collider>())
				{
					float d;
					if (c.enabled && c.Intersect(ray, out d) && d <= best)
					{
						best = d;
						hit = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) };
					}
				}
			}
			return hit.collider != null;
		}
	}

	public class Texture : Object { public int width = 1, height = 1; }
	public class Texture2D : Texture { }

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Material() { }
		public Material(Material m) { name = m.name; color = m.color; mainTexture = m.mainTexture; foreach (var kv in m.colors) colors[kv.Key] = kv.Value; }
		public void SetColor(string property, Color c) { if (property == "_Color") color = c; else colors[property] = c; }
		public Color GetColor(string property) { Color c; return property == "_Color" ? color : colors.TryGetValue(property, out c) ? c : Color.white; }
		/// <summary>
		/// The property name is ignored and the texture always replaces mainTexture, unlike Unity,
		/// which sets the named property.
		/// </summary>
		public void SetTexture(string property, Texture t) { mainTexture = t; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		[NonSerialized] bool ownMaterial;
		/// <summary>The renderer's own copy of its material, made on first use as Unity does.</summary>
		public Material material
		{
			get
			{
				if (!ownMaterial && sharedMaterial != null) { sharedMaterial = new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" }; ownMaterial = true; }
				return sharedMaterial;
			}
			set { sharedMaterial = value; ownMaterial = true; }
		}
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh; }

	public class Mesh : Object
	{
		public Vector2[] uv = new Vector2[0];
		public Mesh() { }
		internal Mesh(Mesh m) { name = m.name + " Instance"; uv = (Vector2[])m.uv.Clone(); }
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		[NonSerialized] bool ownMesh;
		/// <summary>The filter's own copy of its mesh, made on first use as Unity does.</summary>
		public Mesh mesh
		{
			get
			{
				if (!ownMesh && sharedMesh != null) { sharedMesh = new Mesh(sharedMesh); ownMesh = true; }
				return sharedMesh;
			}
			set { sharedMesh = value; ownMesh = true; }
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}
}
