// Part of a stand-in of the Unity 3.5 engine: textures, materials, meshes, renderers, cameras and text meshes; they keep state and draw nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Textures, materials, meshes, renderers and cameras here only keep state and draw nothing.
	/// Reading a renderer's material or a filter's mesh first swaps in a copy of the shared one.
	/// The camera maps screen, viewport and world points through its transform, field of view and
	/// pixel rect.
	/// </summary>
	public enum TextureFormat
	{
		Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12,
		PVRTC_RGB2 = 30, PVRTC_RGBA2 = 31, PVRTC_RGB4 = 32, PVRTC_RGBA4 = 33, ETC_RGB4 = 34
	}

	public abstract class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public sealed class Texture2D : Texture
	{
		public TextureFormat format { get; private set; } = TextureFormat.ARGB32;
		Color[] pixels;
		Texture2D() : this(64, 64) { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { this.format = format; }
		public void SetPixel(int x, int y, Color color)
		{
			if (x < 0 || y < 0 || x >= width || y >= height) return;
			if (pixels == null) pixels = new Color[width * height];
			pixels[y * width + x] = color;
		}
		/// <summary>
		/// Outside the texture this gives clear, where Unity clamps or repeats the coordinates by
		/// the wrap mode.
		/// </summary>
		public Color GetPixel(int x, int y) => pixels == null || x < 0 || y < 0 || x >= width || y >= height ? Color.clear : pixels[y * width + x];
		/// <summary>
		/// Empty here, unlike Unity, where Apply uploads the set pixels to the graphics card.
		/// </summary>
		public void Apply() { }
		public void Apply(bool updateMipmaps) { }
		public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
		/// <summary>
		/// Always DXT5 here, where Unity picks DXT1 for a texture without alpha.
		/// </summary>
		public void Compress(bool highQuality) { format = TextureFormat.DXT5; }
		/// <summary>Nothing is decoded: the texture takes the image's size when it is a PNG or a JPEG.</summary>
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 24) return false;
			pixels = null;
			if (data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
			{
				width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
				height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
				return true;
			}
			for (int i = 2; data[0] == 0xFF && data[1] == 0xD8 && i + 8 < data.Length;)
			{
				if (data[i] != 0xFF) return false;
				byte m = data[i + 1];
				if (m >= 0xC0 && m <= 0xC3) { height = data[i + 5] << 8 | data[i + 6]; width = data[i + 7] << 8 | data[i + 8]; return true; }
				i += 2 + (data[i + 2] << 8 | data[i + 3]);
			}
			return false;
		}
		internal override void OnCopied() { pixels = (Color[])pixels?.Clone(); }
	}

	public sealed class Shader : Object
	{
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
		Shader() { }
		/// <summary>Every shader name is known here.</summary>
		public static Shader Find(string name)
		{
			// Unity gives null for a shader it cannot find; here any name makes one.
			if (!shaders.TryGetValue(name, out var s) || !s) shaders[name] = s = new Shader { objName = name };
			return s;
		}
	}

	public class Material : Object
	{
		Dictionary<string, object> props = new Dictionary<string, object>();
		Material() { shader = Shader.Find("Diffuse"); }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; renderQueue = source.renderQueue; props = new Dictionary<string, object>(source.props); objName = source.objName; }
		public Shader shader { get; set; }
		public int renderQueue { get; set; } = 2000;
		public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public void SetTexture(string propertyName, Texture texture) => props[propertyName] = texture;
		public Texture GetTexture(string propertyName) => props.TryGetValue(propertyName, out var v) ? v as Texture : null;
		public void SetColor(string propertyName, Color color) => props[propertyName] = color;
		public Color GetColor(string propertyName) => props.TryGetValue(propertyName, out var v) && v is Color c ? c : Color.white;
		/// <summary>
		/// Always true and readies nothing, unlike Unity, which sets the pass up for drawing.
		/// </summary>
		public bool SetPass(int pass) => true;
		internal override void OnCopied() { props = new Dictionary<string, object>(props); }
	}

	public sealed class Font : Object
	{
		Material mat;
		public Material material { get => mat ?? (mat = new Material(Shader.Find("GUI/Text Shader"))); set => mat = value; }
	}

	public struct CombineInstance
	{
		public Mesh mesh;
		public int subMeshIndex;
		public Matrix4x4 transform;
	}

	public sealed class Mesh : Object
	{
		public int subMeshCount { get; set; } = 1;
		/// <summary>
		/// Only the submesh count changes; Unity also merges the meshes' vertices and triangles.
		/// </summary>
		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices) => subMeshCount = mergeSubMeshes ? 1 : Math.Max(1, combine.Length);
	}

	public sealed class MeshFilter : Component
	{
		public Mesh sharedMesh;
		/// <summary>Like Unity, reading mesh makes the filter's own copy of a shared mesh.</summary>
		public Mesh mesh
		{
			get { if (!own || !sharedMesh) { sharedMesh = sharedMesh ? (Mesh)Instantiate(sharedMesh) : new Mesh(); own = true; } return sharedMesh; }
			set { sharedMesh = value; own = true; }
		}
		[NonSerialized] bool own;
	}

	public abstract class Renderer : Component
	{
		public bool enabled = true;
		public Material[] sharedMaterials = new Material[0];
		[NonSerialized] bool own;
		public Material sharedMaterial { get => sharedMaterials.Length > 0 ? sharedMaterials[0] : null; set => sharedMaterials = new[] { value }; }
		/// <summary>Like Unity, reading material makes the renderer's own copy of a shared one (a blank one when it has none).</summary>
		public Material material
		{
			get
			{
				if (!own)
				{
					sharedMaterials = sharedMaterials.Length == 0 ? new[] { new Material(Shader.Find("Diffuse")) } : Array.ConvertAll(sharedMaterials, m => m ? (Material)Instantiate(m) : m);
					own = true;
				}
				return sharedMaterials[0];
			}
			set { sharedMaterial = value; own = true; }
		}
		public Material[] materials { get { _ = material; return sharedMaterials; } set { sharedMaterials = value; own = true; } }
		/// <summary>No mesh here: a box at the transform, its size the world scale.</summary>
		public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
	}
	public sealed class MeshRenderer : Renderer { }
	public sealed class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh;
		public bool updateWhenOffscreen;
	}

	public sealed class Camera : Behaviour
	{
		public float fieldOfView = 60f, orthographicSize = 5f, nearClipPlane = 0.3f, farClipPlane = 1000f, depth;
		public bool isOrthoGraphic;
		public int cullingMask = -1;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0.02f);
		public Rect rect = new Rect(0, 0, 1, 1);
		public Rect pixelRect
		{
			get => new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height);
			set => rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height);
		}
		public float aspect => pixelRect.height > 0 ? pixelRect.width / pixelRect.height : 1f;

		/// <summary>The enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (var g in GameObject.FindGameObjectsWithTag("MainCamera"))
					foreach (var c in g.comps) if (c is Camera cam && cam.enabled) return cam;
				return null;
			}
		}

		// view space: x right, y up, z along the camera's forward
		Vector3 ViewToWorld(Vector2 ndc, float z)
		{
			float hh = isOrthoGraphic ? orthographicSize : z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
			return transform.position + transform.rotation * new Vector3(ndc.x * hh * aspect, ndc.y * hh, z);
		}
		Vector2 ScreenToNdc(Vector3 p) { Rect r = pixelRect; return new Vector2((p.x - r.x) / r.width * 2f - 1f, (p.y - r.y) / r.height * 2f - 1f); }
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector2 n = ScreenToNdc(position);
			Vector3 near = ViewToWorld(n, nearClipPlane);
			return new Ray(near, isOrthoGraphic ? transform.forward : near - transform.position);
		}
		public Vector3 ScreenToWorldPoint(Vector3 position) => ViewToWorld(ScreenToNdc(position), position.z);
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float hh = isOrthoGraphic ? orthographicSize : Math.Max(Math.Abs(v.z), 1e-6f) * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
			Rect r = pixelRect;
			return new Vector3(r.x + (v.x / (hh * aspect) + 1f) / 2f * r.width, r.y + (v.y / hh + 1f) / 2f * r.height, v.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 position) => ViewToWorld(new Vector2(position.x * 2f - 1f, position.y * 2f - 1f), position.z);
		public Vector3 ScreenToViewportPoint(Vector3 position) { Rect r = pixelRect; return new Vector3((position.x - r.x) / r.width, (position.y - r.y) / r.height, position.z); }
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 s = WorldToScreenPoint(position);
			Rect r = pixelRect;
			return new Vector3((s.x - r.x) / r.width, (s.y - r.y) / r.height, s.z);
		}
	}

	public static class Graphics
	{
		/// <summary>
		/// Draws nothing, unlike Unity.
		/// </summary>
		public static void DrawMeshNow(Mesh mesh, Vector3 position, Quaternion rotation) { }
		public static void DrawMeshNow(Mesh mesh, Matrix4x4 matrix) { }
	}

	[RequireComponent(typeof(MeshRenderer))]
	public sealed class TextMesh : Component
	{
		public string text = "";
		public Font font;
		public int fontSize;
		public float lineSpacing = 1f, characterSize = 1f, offsetZ;
		public TextAnchor anchor;
		public TextAlignment alignment;
	}

	public sealed class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public struct LayerMask
	{
		/// <summary>Unity's built-in layers and the ones this game's constants number.</summary>
		static readonly string[] names = {
			"Default", "TransparentFX", "Ignore Raycast", "", "Water", "", "", "", "Block", "Floor", "Ground", "Drag", "Dog", "Item", "BG", "",
			"", "", "", "", "Shop1", "Shop2", "Cursor", "Gift", "", "", "", "", "Sync", "", "", "" };
		int mask;
		public int value { get => mask; set => mask = value; }
		public static implicit operator int(LayerMask m) => m.mask;
		public static implicit operator LayerMask(int i) => new LayerMask { mask = i };
		/// <summary>A name not known takes the next free user layer, as the project's layer settings would have it.</summary>
		public static int NameToLayer(string layerName)
		{
			int i = Array.IndexOf(names, layerName);
			// Unity gives -1 for an unknown name.
			if (i >= 0 || string.IsNullOrEmpty(layerName)) return i;
			i = Array.FindIndex(names, 8, n => n.Length == 0);
			if (i > 0) names[i] = layerName;
			return i;
		}
	}
}
