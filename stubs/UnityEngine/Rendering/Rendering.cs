// Part of the stand-in of the game engine: cameras, textures, materials, renderers, meshes, particles; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum FilterMode
	{
		Point,
		Bilinear,
		Trilinear,
	}

	public enum TextureWrapMode
	{
		Repeat,
		Clamp,
		Mirror,
		MirrorOnce,
	}

	public enum TextureFormat
	{
		Alpha8 = 1,
		RGB24 = 3,
		RGBA32 = 4,
		ARGB32 = 5,
	}

	/// <summary>
	/// A camera: keeps its settings; rendering does nothing and screen and world points are the same.
	/// </summary>
	public class Camera : Behaviour
	{
		public float depth;
		public float orthographicSize = 5f;
		public bool orthographic;
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public int cullingMask = -1;
		public Color backgroundColor = Color.black;
		public RenderTexture targetTexture;

		/// <summary>
		/// The first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach (Camera lCamera in FindObjectsOfType<Camera>())
				{
					if (lCamera.isActiveAndEnabled && lCamera.CompareTag("MainCamera"))
					{
						return lCamera;
					}
				}
				return null;
			}
		}

		public static Camera[] allCameras
		{
			get { return Array.FindAll(FindObjectsOfType<Camera>(), c => c.isActiveAndEnabled); }
		}

		public int pixelWidth
		{
			get { return targetTexture != null ? targetTexture.width : Screen.width; }
		}

		public int pixelHeight
		{
			get { return targetTexture != null ? targetTexture.height : Screen.height; }
		}

		public void Render() { }

		public Ray ScreenPointToRay(Vector3 position)
		{
			// The screen point itself becomes the ray's origin, pointing along the camera's
			// forward axis; Unity casts from the camera through that point of the view.
			return new Ray(position, transform.forward);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return position;
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			return position;
		}
	}

	public struct Ray
	{
		private Vector3 m_Origin;
		private Vector3 m_Direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			m_Origin = origin;
			m_Direction = direction.normalized;
		}

		public Vector3 origin { get { return m_Origin; } set { m_Origin = value; } }
		public Vector3 direction { get { return m_Direction; } set { m_Direction = value.normalized; } }

		public Vector3 GetPoint(float distance)
		{
			return m_Origin + m_Direction * distance;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public float distance { get; set; }
		public Transform transform { get; set; }
	}

	/// <summary>
	/// A hit volume, as the engine's colliders: here a sphere of the given radius around the
	/// object's position, which is all that a tap on a board needs.
	/// </summary>
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public float radius = 0.5f;
	}

	/// <summary>
	/// Rays hit the nearest enabled collider of an active object in front of them.
	/// </summary>
	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			return Raycast(new Ray(origin, direction), out hitInfo);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = default(RaycastHit);
			bool lHit = false;
			foreach (Collider lCollider in Object.FindObjectsOfType<Collider>())
			{
				Vector3 lCenter = lCollider.transform.position;
				float lAlong = Vector3.Dot(lCenter - ray.origin, ray.direction);
				if (!lCollider.enabled || lAlong < 0f || (lHit && lAlong >= hitInfo.distance)
					|| Vector3.Distance(ray.GetPoint(lAlong), lCenter) > lCollider.radius)
				{
					continue;
				}
				// The hit point and distance are those of the ray's point nearest the collider's
				// centre, not the point where the ray enters the sphere as in Unity.
				hitInfo = new RaycastHit { point = ray.GetPoint(lAlong), distance = lAlong, transform = lCollider.transform };
				lHit = true;
			}
			return lHit;
		}
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public FilterMode filterMode { get; set; }
		public TextureWrapMode wrapMode { get; set; }
	}

	/// <summary>
	/// A texture: keeps its size and pixels' bytes; no image is decoded.
	/// </summary>
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height)
		{
		}

		public void SetPixels32(Color32[] colors) { }
		public void Apply() { }
		public void Apply(bool updateMipmaps, bool makeNoLongerReadable = false) { }

		/// <summary>
		/// Reports success without reading the bytes, so the size stays unchanged; Unity decodes
		/// PNG or JPG data, resizes the texture and returns false on bad data.
		/// </summary>
		public bool LoadImage(byte[] data)
		{
			return true;
		}
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
		}

		public static RenderTexture active { get; set; }

		public void Release() { }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, rect = rect, pivot = pivot };
		}
	}

	public class Shader : Object
	{
		public static Shader Find(string name)
		{
			// Always gives a new shader, where Unity returns null for an unknown name.
			return new Shader { name = name };
		}
	}

	/// <summary>
	/// A material: keeps its colours and floats by property name.
	/// </summary>
	public class Material : Object
	{
		[NonSerialized]
		private Dictionary<string, object> m_Properties = new Dictionary<string, object>();
		public Shader shader;

		private Material()
		{
		}

		public Material(Shader shader)
		{
			this.shader = shader;
		}

		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			m_Properties = new Dictionary<string, object>(source.m_Properties);
		}

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public void SetColor(string name, Color value) { m_Properties[name] = value; }
		public void SetFloat(string name, float value) { m_Properties[name] = value; }
		public Color GetColor(string name) { object lValue; return m_Properties.TryGetValue(name, out lValue) ? (Color)lValue : Color.white; }
		public float GetFloat(string name) { object lValue; return m_Properties.TryGetValue(name, out lValue) ? (float)lValue : 0f; }
		/// <summary>
		/// True only for names set on this material; Unity asks whether its shader declares the
		/// property.
		/// </summary>
		public bool HasProperty(string name) { return m_Properties.ContainsKey(name); }
	}

	/// <summary>
	/// A renderer: material and materials are per-object copies made on first use, as in the engine.
	/// </summary>
	public class Renderer : Component
	{
		[SerializeField]
		private Material[] m_SharedMaterials = new Material[0];
		[NonSerialized]
		private Material[] m_Materials;
		[SerializeField]
		private bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		public Material sharedMaterial
		{
			get { return m_SharedMaterials.Length > 0 ? m_SharedMaterials[0] : null; }
			set { sharedMaterials = new[] { value }; }
		}

		public Material[] sharedMaterials
		{
			get { return m_SharedMaterials; }
			set { m_SharedMaterials = value; m_Materials = null; }
		}

		public Material[] materials
		{
			get
			{
				if (m_Materials == null)
				{
					m_Materials = Array.ConvertAll(m_SharedMaterials, m => m != null ? new Material(m) : new Material((Shader)null));
					if (m_Materials.Length == 0)
					{
						m_Materials = new[] { new Material((Shader)null) };
					}
				}
				return m_Materials;
			}
			set { m_SharedMaterials = value; m_Materials = value; }
		}

		public Material material
		{
			get { return materials[0]; }
			set { materials = new[] { value }; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Color32[] colors32 = new Color32[0];
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;

		/// <summary>
		/// The object's mesh (made empty if none was given).
		/// </summary>
		public Mesh mesh
		{
			get
			{
				// Gives the shared mesh itself, where Unity's mesh getter hands out a per-object
				// copy on first use; here, edits reach every user of that mesh.
				if (sharedMesh == null)
				{
					sharedMesh = new Mesh();
				}
				return sharedMesh;
			}
			set { sharedMesh = value; }
		}
	}

	/// <summary>
	/// A particle system: plays nothing visible.
	/// </summary>
	public class ParticleSystem : Component
	{
		[NonSerialized]
		private bool m_Playing;

		public bool isPlaying { get { return m_Playing; } }
		public void Play() { m_Playing = true; }
		public void Play(bool withChildren) { m_Playing = true; }
		public void Stop() { m_Playing = false; }
		public void Stop(bool withChildren) { m_Playing = false; }
		public void Clear() { }
	}
}
