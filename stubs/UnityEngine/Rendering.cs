// Stand-in for the Unity engine: renderers, materials, shaders, textures (blank PNG), cameras, lights and the Animator.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Vector3 m_Size;

		// Nothing is drawn: the bounds are the transform's position with the size last set.
		public Bounds bounds
		{
			get { return new Bounds(transform.position, m_Size); }
			set { m_Size = value.size; }
		}

		// One material, shared: no per-renderer copies.
		public Material material;
	}

	public class MeshRenderer : Renderer { }

	public sealed class Shader : Object
	{
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

		Shader(string name) { m_Name = name; }

		// Always the same shader for a name.
		public static Shader Find(string name)
		{
			Shader s;
			if (!shaders.TryGetValue(name, out s))
			{
				s = new Shader(name);
				shaders[name] = s;
			}
			return s;
		}
	}

	public class Material : Object
	{
		public Shader shader;

		public Material(Shader shader) { this.shader = shader; }

		public Material(Material source)
		{
			shader = source.shader;
			m_Name = source.m_Name;
		}

		internal override Object CloneAsset() { return new Material(this); }

		// Nothing is drawn, so the properties are not kept.
		public void SetTexture(string name, Texture value) { }
		public void SetFloat(string name, float value) { }
	}

	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public enum TextureFormat
	{
		RGB24 = 3,
		RGBA32 = 4
	}

	public class Texture2D : Texture
	{
		public readonly TextureFormat format;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			this.width = width;
			this.height = height;
			this.format = format;
		}

		// Nothing is rendered, so the pixels stay blank.
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }

		// A valid PNG of the texture's size, all pixels black (and clear with alpha).
		public byte[] EncodeToPNG()
		{
			bool alpha = format != TextureFormat.RGB24;
			int channels = alpha ? 4 : 3;
			byte[] raw = new byte[(width * channels + 1) * height];
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] header = new byte[13];
			BigEndian(header, 0, width);
			BigEndian(header, 4, height);
			header[8] = 8;
			header[9] = (byte)(alpha ? 6 : 2);
			Chunk(png, "IHDR", header);
			var data = new MemoryStream();
			using (var z = new ZLibStream(data, CompressionLevel.Optimal, true))
			{
				z.Write(raw, 0, raw.Length);
			}
			Chunk(png, "IDAT", data.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void BigEndian(byte[] b, int at, int v)
		{
			b[at] = (byte)(v >> 24);
			b[at + 1] = (byte)(v >> 16);
			b[at + 2] = (byte)(v >> 8);
			b[at + 3] = (byte)v;
		}

		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] b = new byte[12 + data.Length];
			BigEndian(b, 0, data.Length);
			Encoding.ASCII.GetBytes(type, 0, 4, b, 4);
			Array.Copy(data, 0, b, 8, data.Length);
			BigEndian(b, 8 + data.Length, (int)Crc32(b, 4, 4 + data.Length));
			s.Write(b, 0, b.Length);
		}

		static uint[] crcTable;

		static uint Crc32(byte[] b, int start, int count)
		{
			if (crcTable == null)
			{
				crcTable = new uint[256];
				for (uint n = 0; n < 256; n++)
				{
					uint c = n;
					for (int k = 0; k < 8; k++)
					{
						c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
					}
					crcTable[n] = c;
				}
			}
			uint crc = 0xFFFFFFFFu;
			for (int i = start; i < start + count; i++)
			{
				crc = crcTable[(crc ^ b[i]) & 0xFF] ^ (crc >> 8);
			}
			return crc ^ 0xFFFFFFFFu;
		}
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;

		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public RenderTexture targetTexture;

		// Nothing is drawn.
		public void Render() { }
	}

	public enum LightShadows
	{
		None,
		Hard
	}

	public class Light : Behaviour
	{
		public LightShadows shadows = LightShadows.None;
	}

	public struct AnimatorStateInfo
	{
		internal string m_Name;
		internal float m_Time;

		// One per second since Play.
		public float normalizedTime { get { return m_Time; } }

		public bool IsName(string name)
		{
			return m_Name != null && (name == m_Name || name == "Base Layer." + m_Name);
		}
	}

	// No animation data: the state is the name last played, its time runs while the animator
	// is enabled and active, and it goes back to no state when its object is deactivated.
	public class Animator : Behaviour
	{
		string m_State;
		float m_Time;

		public void Play(string stateName)
		{
			m_State = stateName;
			m_Time = 0f;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { m_Name = m_State, m_Time = m_Time };
		}

		internal void Advance(float dt) { m_Time += dt; }

		internal override void OnDeactivated()
		{
			m_State = null;
			m_Time = 0f;
		}
	}
}
