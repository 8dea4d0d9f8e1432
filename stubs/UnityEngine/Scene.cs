// Stand-in for Unity's cameras, colliders and drawing components (UnityEngine is a host program, not
// rebuilt here). Nothing is drawn: colours, texts and meshes are kept as state for the host to read.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;

		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public class Collider : Component
	{
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
	}

	public static class Physics
	{
		// Against the box colliders of the scene, as boxes along the world axes.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (BoxCollider box in Host.Components<BoxCollider>())
			{
				if (!box.gameObject.activeInHierarchy)
				{
					continue;
				}
				Vector3 center = box.transform.TransformPoint(box.center);
				Vector3 half = Vector3.Scale(box.transform.lossyScale, box.size) * 0.5f;
				float distance;
				if (Hit(ray, center, half, out distance) && distance < nearest)
				{
					nearest = distance;
					hitInfo.collider = box;
				}
			}
			return hitInfo.collider != null;
		}

		static bool Hit(Ray ray, Vector3 center, Vector3 half, out float distance)
		{
			// near starts at 0, so a ray whose origin lies inside a box hits it at distance 0.
			// Unity's Raycast does not detect colliders that contain the ray's origin.
			float near = 0f;
			float far = float.MaxValue;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z };
			float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] c = { center.x, center.y, center.z };
			float[] h = { Mathf.Abs(half.x), Mathf.Abs(half.y), Mathf.Abs(half.z) };
			distance = 0f;
			for (int i = 0; i < 3; i++)
			{
				if (Mathf.Abs(d[i]) < 1e-7f)
				{
					if (o[i] < c[i] - h[i] || o[i] > c[i] + h[i])
					{
						return false;
					}
					continue;
				}
				float t1 = (c[i] - h[i] - o[i]) / d[i];
				float t2 = (c[i] + h[i] - o[i]) / d[i];
				near = Mathf.Max(near, Mathf.Min(t1, t2));
				far = Mathf.Min(far, Mathf.Max(t1, t2));
			}
			distance = near;
			return near <= far;
		}
	}

	public class Camera : Behaviour
	{
		public float depth;
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;

		// The enabled camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (Camera camera in Host.Components<Camera>())
				{
					if (camera.enabled && camera.tag == "MainCamera" && camera.gameObject.activeInHierarchy)
					{
						return camera;
					}
				}
				return null;
			}
		}

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		// Orthographic: the screen spans 2 * orthographicSize high around the camera; z is the distance in front.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float x = (position.x / Screen.width * 2f - 1f) * orthographicSize * aspect;
			float y = (position.y / Screen.height * 2f - 1f) * orthographicSize;
			return transform.position + transform.rotation * new Vector3(x, y, position.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			return new Ray(origin, transform.rotation * Vector3.forward);
		}
	}

	public class Material
	{
		public Color color = Color.white;

		public Material()
		{
		}

		public Material(Material source)
		{
			color = source.color;
		}

		// Only the main colour, _Color, is kept.
		public void SetColor(string propertyName, Color value)
		{
			if (propertyName == "_Color")
			{
				color = value;
			}
		}
	}

	public class Renderer : Component
	{
		Material ownMaterial;

		public Material material
		{
			get
			{
				// The first read creates a new white material in this stub. Unity's
				// renderer.material instead gives a per-renderer copy of the shared material.
				if (ownMaterial == null)
				{
					ownMaterial = new Material();
				}
				return ownMaterial;
			}
			set { ownMaterial = value; }
		}

		// The mesh's vertices in the world where there is a mesh, a text mesh's box (anchored at its upper
		// left, one unit per character across and per line down), else a unit square scaled by the transform.
		public Bounds bounds
		{
			get
			{
				MeshFilter filter = GetComponent<MeshFilter>();
				TextMesh textMesh = GetComponent<TextMesh>();
				Vector3[] points;
				if (textMesh != null)
				{
					string[] lines = textMesh.text.Split('\n');
					int longest = 0;
					foreach (string line in lines)
					{
						longest = Mathf.Max(longest, line.Length);
					}
					points = new Vector3[] { new Vector3(0f, -lines.Length, 0f), new Vector3(longest, 0f, 0f) };
				}
				else if (filter == null || filter.mesh.vertices.Length == 0)
				{
					return new Bounds(transform.position, transform.lossyScale);
				}
				else
				{
					points = filter.mesh.vertices;
				}
				Vector3 min = transform.TransformPoint(points[0]);
				Vector3 max = min;
				foreach (Vector3 v in points)
				{
					Vector3 w = transform.TransformPoint(v);
					min = new Vector3(Mathf.Min(min.x, w.x), Mathf.Min(min.y, w.y), Mathf.Min(min.z, w.z));
					max = new Vector3(Mathf.Max(max.x, w.x), Mathf.Max(max.y, w.y), Mathf.Max(max.z, w.z));
				}
				return new Bounds((min + max) * 0.5f, max - min);
			}
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Mesh
	{
		public Vector3[] vertices = new Vector3[0];
		public Color[] colors = new Color[0];

		public Mesh()
		{
		}

		public Mesh(Mesh source)
		{
			vertices = (Vector3[])source.vertices.Clone();
			colors = (Color[])source.colors.Clone();
		}
	}

	public class MeshFilter : Component
	{
		public Mesh mesh = new Mesh();
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public Material material = new Material();
	}

	public struct AnimatorStateInfo
	{
		internal string stateName;

		public bool IsName(string name)
		{
			return stateName == name;
		}
	}

	// Keeps parameters, triggers and the current state; it plays no clips, so animation events are sent
	// by the host with SendMessage.
	public class Animator : Behaviour
	{
		public string currentState = "";
		public Dictionary<string, object> parameters = new Dictionary<string, object>();
		public List<string> triggers = new List<string>();

		public void SetTrigger(string name)
		{
			// Each call adds another entry, so a trigger set twice needs two ResetTrigger calls to
			// clear here. In Unity a trigger is a single flag that one reset clears.
			triggers.Add(name);
		}

		public void ResetTrigger(string name)
		{
			triggers.Remove(name);
		}

		public void SetInteger(string name, int value)
		{
			parameters[name] = value;
		}

		public void Play(string stateName)
		{
			currentState = stateName;
		}

		/// <summary>
		/// layer and normalizedTime are ignored in this stub. Unity plays the state on that layer
		/// from that point in its clip.
		/// </summary>
		public void Play(string stateName, int layer, float normalizedTime)
		{
			currentState = stateName;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			AnimatorStateInfo info = new AnimatorStateInfo();
			info.stateName = currentState;
			return info;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
	}
}
