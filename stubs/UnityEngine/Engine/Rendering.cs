// Stand-in for the Unity engine (renderers, materials, shaders, textures, meshes, lights, projectors, particle
// systems, Gizmos, ProceduralMaterial/ProceduralTexture, UnityEngine.Rendering.ShadowCastingMode): plain .NET code
// so the client runs without the engine. Nothing is drawn: these keep the values they are given. Texture2D keeps
// its pixels in memory; LoadImage reads the size of a PNG or JPEG.
using System;
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode
	{
		Off = 0,
		On = 1,
	}
}

namespace UnityEngine
{
	public enum TextureFormat
	{
		ARGB32 = 5,
		RGBA32 = 4,
	}

	public enum TextureWrapMode
	{
		Repeat = 0,
		Clamp = 1,
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

		/// <summary>A shader object for the name (the same object for the same name); nothing is compiled.</summary>
		public static Shader Find(string name)
		{
			Shader shader;
			// Any name gives a shader, made on first request and reused after that; Unity returns
			// null for a shader it cannot find.
			if (!s_Shaders.TryGetValue(name, out shader))
			{
				shader = new Shader();
				shader.name = name;
				s_Shaders[name] = shader;
			}
			return shader;
		}
	}

	public class Texture : Object
	{
		internal int m_Width;
		internal int m_Height;

		public virtual int width
		{
			get { return m_Width; }
			set { m_Width = value; }
		}

		public virtual int height
		{
			get { return m_Height; }
			set { m_Height = value; }
		}

		public TextureWrapMode wrapMode { get; set; }
	}

	public sealed class Texture2D : Texture
	{
		Color[] m_Pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
		{
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height, format, mipmap, false)
		{
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear)
		{
			// Only the size is kept: format, mipmap and linear are ignored, unlike Unity, where
			// they set the texture's format, mip chain and colour space.
			Resize(width, height);
		}

		void Resize(int width, int height)
		{
			m_Width = Math.Max(0, width);
			m_Height = Math.Max(0, height);
			m_Pixels = new Color[m_Width * m_Height];
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x >= 0 && y >= 0 && x < m_Width && y < m_Height)
			{
				m_Pixels[y * m_Width + x] = color;
			}
		}

		public Color GetPixel(int x, int y)
		{
			if (m_Width == 0 || m_Height == 0)
			{
				return new Color(0f, 0f, 0f, 0f);
			}
			// Coordinates out of range are always clamped, whatever wrapMode is. For example, (-3,
			// 99) on a 4x4 texture reads (0, 3). Unity clamps or repeats them by the wrap mode.
			x = Math.Min(Math.Max(x, 0), m_Width - 1);
			y = Math.Min(Math.Max(y, 0), m_Height - 1);
			return m_Pixels[y * m_Width + x];
		}

		/// <summary>Nothing to upload: the pixels stay as set.</summary>
		public void Apply()
		{
		}

		/// <summary>Reads a screen area; there is no screen, so the pixels become transparent black.</summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int y = 0; y < (int)source.height; y++)
			{
				for (int x = 0; x < (int)source.width; x++)
				{
					SetPixel(destX + x, destY + y, new Color(0f, 0f, 0f, 0f));
				}
			}
		}

		/// <summary>Takes the size of a PNG or JPEG image (its pixels are not decoded); false if the bytes are neither.</summary>
		public bool LoadImage(byte[] data)
		{
			return LoadImage(data, false);
		}

		public bool LoadImage(byte[] data, bool markNonReadable)
		{
			int width, height;
			if (data == null || !(ReadPngSize(data, out width, out height) || ReadJpegSize(data, out width, out height)))
			{
				return false;
			}
			Resize(width, height);
			return true;
		}

		static bool ReadPngSize(byte[] d, out int width, out int height)
		{
			width = height = 0;
			if (d.Length < 24 || d[0] != 0x89 || d[1] != 'P' || d[2] != 'N' || d[3] != 'G')
			{
				return false;
			}
			width = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
			height = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
			return width > 0 && height > 0;
		}

		static bool ReadJpegSize(byte[] d, out int width, out int height)
		{
			width = height = 0;
			if (d.Length < 4 || d[0] != 0xFF || d[1] != 0xD8)
			{
				return false;
			}
			int i = 2;
			while (i + 9 < d.Length)
			{
				if (d[i] != 0xFF)
				{
					return false;
				}
				byte marker = d[i + 1];
				int length = (d[i + 2] << 8) | d[i + 3];
				if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
				{
					height = (d[i + 5] << 8) | d[i + 6];
					width = (d[i + 7] << 8) | d[i + 8];
					return width > 0 && height > 0;
				}
				i += 2 + length;
			}
			return false;
		}
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth)
		{
			m_Width = width;
			m_Height = height;
			m_Depth = depth;
		}

		readonly int m_Depth;

		public static RenderTexture active { get; set; }
	}

	public class ProceduralTexture : Texture
	{
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();

		public Material(Shader shader)
		{
			this.shader = shader;
		}

		public Material(Material source)
		{
			if (source != null)
			{
				shader = source.shader;
				renderQueue = source.renderQueue;
				foreach (var pair in source.m_Colors) m_Colors[pair.Key] = pair.Value;
				foreach (var pair in source.m_Textures) m_Textures[pair.Key] = pair.Value;
				foreach (var pair in source.m_Offsets) m_Offsets[pair.Key] = pair.Value;
				name = source.name;
			}
		}

		public Shader shader { get; set; }
		public int renderQueue { get; set; } = -1;

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public void SetColor(string propertyName, Color color)
		{
			m_Colors[propertyName] = color;
		}

		// A property id (as Shader.PropertyToID gives) keeps its colour under the id's text.
		public void SetColor(int nameID, Color color)
		{
			m_Colors[nameID.ToString()] = color;
		}

		Color GetColor(string propertyName)
		{
			Color color;
			return m_Colors.TryGetValue(propertyName, out color) ? color : Color.white;
		}

		public void SetTexture(string propertyName, Texture texture)
		{
			m_Textures[propertyName] = texture;
		}

		public Texture GetTexture(string propertyName)
		{
			Texture texture;
			m_Textures.TryGetValue(propertyName, out texture);
			return texture;
		}

		public void SetTextureOffset(string propertyName, Vector2 offset)
		{
			m_Offsets[propertyName] = offset;
		}
	}

	/// <summary>A Substance material: keeps the values set; there is no generator, so it never is processing.</summary>
	public sealed class ProceduralMaterial : Material
	{
		readonly Dictionary<string, object> m_Inputs = new Dictionary<string, object>();

		internal ProceduralMaterial(Shader shader) : base(shader)
		{
		}

		public bool isProcessing
		{
			get { return false; }
		}

		public bool HasProceduralProperty(string inputName)
		{
			// True only for inputs set through the SetProcedural methods, unlike Unity, which
			// answers for the inputs the Substance defines.
			return m_Inputs.ContainsKey(inputName);
		}

		public void SetProceduralColor(string inputName, Color value)
		{
			m_Inputs[inputName] = value;
		}

		public Color GetProceduralColor(string inputName)
		{
			object value;
			return m_Inputs.TryGetValue(inputName, out value) && value is Color ? (Color)value : new Color(0f, 0f, 0f, 0f);
		}

		public void SetProceduralFloat(string inputName, float value)
		{
			m_Inputs[inputName] = value;
		}

		public void SetProceduralVector(string inputName, Vector4 value)
		{
			m_Inputs[inputName] = value;
		}

		public void SetProceduralTexture(string inputName, Texture2D value)
		{
			m_Inputs[inputName] = value;
		}

		public ProceduralTexture GetGeneratedTexture(string textureName)
		{
			// Always null, as nothing is generated; Unity gives the generated texture of that
			// name.
			return null;
		}

		public void RebuildTextures()
		{
		}

		public void RebuildTexturesImmediately()
		{
		}

		public static void StopRebuilds()
		{
		}

		public void ClearCache()
		{
		}
	}

	public sealed class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public int[] triangles { get; set; } = new int[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Color32[] colors32 { get; set; } = new Color32[0];

		public void Clear()
		{
			vertices = new Vector3[0];
			triangles = new int[0];
			uv = new Vector2[0];
			colors32 = new Color32[0];
		}

		public void RecalculateNormals()
		{
		}

		public void RecalculateBounds()
		{
		}
	}

	public sealed class MeshFilter : Component
	{
		public Mesh sharedMesh { get; set; }

		public Mesh mesh
		{
			get
			{
				// Returns the shared mesh itself, making an empty one if there is none; Unity's
				// mesh gives this renderer its own copy of the shared mesh.
				if (sharedMesh == null)
				{
					sharedMesh = new Mesh();
				}
				return sharedMesh;
			}
			set { sharedMesh = value; }
		}
	}

	public class Renderer : Component
	{
		Material[] m_Materials = new Material[0];

		public bool enabled { get; set; } = true;
		public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;

		public Material sharedMaterial
		{
			get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set { m_Materials = new Material[] { value }; }
		}

		public Material material
		{
			// The shared material itself; Unity's material gives this renderer its own copy of the
			// shared one.
			get { return sharedMaterial; }
			set { sharedMaterial = value; }
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])m_Materials.Clone(); }
			set { m_Materials = value != null ? (Material[])value.Clone() : new Material[0]; }
		}

		public Material[] materials
		{
			get { return sharedMaterials; }
			set { sharedMaterials = value; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	public sealed class LineRenderer : Renderer
	{
		Vector3[] m_Positions = new Vector3[0];

		public void SetVertexCount(int count)
		{
			Array.Resize(ref m_Positions, Math.Max(0, count));
		}

		public void SetPosition(int index, Vector3 position)
		{
			if (index >= 0 && index < m_Positions.Length)
			{
				m_Positions[index] = position;
			}
		}
	}

	public sealed class ParticleSystemRenderer : Renderer
	{
	}

	/// <summary>Keeps its settings and play state; no particles are made.</summary>
	public sealed class ParticleSystem : Component
	{
		bool m_Playing;
		bool m_Paused;

		public bool enableEmission { get; set; } = true;
		public float startSize { get; set; } = 1f;
		public Color startColor { get; set; } = Color.white;
		public float duration { get; set; } = 5f;

		public bool isPlaying
		{
			// Stays true from Play until Stop or Pause. Nothing runs over time, so unlike Unity a
			// system that does not loop never stops by itself after its duration.
			get { return m_Playing && !m_Paused; }
		}

		public void Play(bool withChildren)
		{
			m_Playing = true;
			m_Paused = false;
		}

		public void Stop(bool withChildren)
		{
			m_Playing = false;
			m_Paused = false;
		}

		public void Pause()
		{
			m_Paused = true;
		}

		public void Clear(bool withChildren)
		{
		}
	}

	public sealed class Light : Behaviour
	{
	}

	public sealed class Projector : Behaviour
	{
	}

	/// <summary>Editor drawing aids: nothing is drawn.</summary>
	public sealed class Gizmos
	{
		public static Color color { get; set; } = Color.white;

		public static void DrawLine(Vector3 from, Vector3 to)
		{
		}

		public static void DrawWireSphere(Vector3 center, float radius)
		{
		}
	}
}
