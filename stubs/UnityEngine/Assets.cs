// Stand-in for the Unity 4 engine's assets (not the engine): Resources read from the output's
// Resources/ folder, textures with real pixels and sampling, sounds, meshes and materials.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		// A missing path gives null, as in the engine.
		public static Object Load(string path)
		{
			Object asset;
			if (loaded.TryGetValue(path, out asset))
				return asset;
			string folder = Path.Combine(Root, Path.GetDirectoryName(path) ?? string.Empty);
			string file = null;
			if (Directory.Exists(folder))
				foreach (string f in Directory.GetFiles(folder))
					if (Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path))
						file = f;
			asset = file == null ? null : Read(file);
			loaded[path] = asset;
			return asset;
		}

		public static Object[] LoadAll(string path)
		{
			List<Object> all = new List<Object>();
			string folder = Path.Combine(Root, path);
			if (Directory.Exists(folder))
			{
				string[] files = Directory.GetFiles(folder);
				Array.Sort(files, StringComparer.Ordinal);
				foreach (string f in files)
				{
					Object asset = Load(path + "/" + Path.GetFileNameWithoutExtension(f));
					if (asset != null)
						all.Add(asset);
				}
			}
			return all.ToArray();
		}

		static Object Read(string file)
		{
			Object asset;
			switch (Path.GetExtension(file).ToLowerInvariant())
			{
				case ".json":
				case ".txt":
					asset = new TextAsset(File.ReadAllText(file));
					break;
				case ".png":
					byte[] png = File.ReadAllBytes(file);
					asset = new Texture2D(BigEndian(png, 16), BigEndian(png, 20));
					break;
				case ".wav":
					byte[] wav = File.ReadAllBytes(file);
					asset = new AudioClip(BitConverter.ToInt32(wav, 40) / (float)BitConverter.ToInt32(wav, 28));
					break;
				case ".guiskin":
					asset = GUISkin.Parse(File.ReadAllText(file));
					break;
				default:
					return null;
			}
			asset.name = Path.GetFileNameWithoutExtension(file);
			return asset;
		}

		static int BigEndian(byte[] b, int at)
		{
			return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3];
		}
	}

	public class TextAsset : Object
	{
		public string text { get; private set; }
		public TextAsset(string text) { this.text = text; }
	}

	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public enum TextureWrapMode { Repeat, Clamp }

	public class Texture : Object
	{
		public virtual int width { get; protected set; }
		public virtual int height { get; protected set; }
		public TextureWrapMode wrapMode;
	}

	public class Texture2D : Texture
	{
		Color[] pixels;
		public TextureFormat format { get; private set; }

		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) { }

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			this.format = format;
			pixels = new Color[width * height];
		}

		public Color[] GetPixels(int miplevel = 0) { return (Color[])pixels.Clone(); }

		public void SetPixels(Color[] colors, int miplevel = 0) { Array.Copy(colors, pixels, pixels.Length); }

		public void SetPixel(int x, int y, Color color) { pixels[y * width + x] = color; }

		public Color GetPixel(int x, int y)
		{
			if (wrapMode == TextureWrapMode.Repeat)
			{
				x = ((x % width) + width) % width;
				y = ((y % height) + height) % height;
			}
			else
			{
				x = Math.Max(0, Math.Min(width - 1, x));
				y = Math.Max(0, Math.Min(height - 1, y));
			}
			return pixels[y * width + x];
		}

		// Pixel centres lie at (i + 0.5) / size; between them the four nearest pixels are blended.
		public Color GetPixelBilinear(float u, float v)
		{
			float fx = u * width - 0.5f;
			float fy = v * height - 0.5f;
			int x0 = (int)Math.Floor(fx);
			int y0 = (int)Math.Floor(fy);
			float tx = fx - x0;
			float ty = fy - y0;
			Color bottom = GetPixel(x0, y0) * (1 - tx) + GetPixel(x0 + 1, y0) * tx;
			Color top = GetPixel(x0, y0 + 1) * (1 - tx) + GetPixel(x0 + 1, y0 + 1) * tx;
			return bottom * (1 - ty) + top * ty;
		}

		public void Apply() { }
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }
		public AudioClip(float length) { this.length = length; }
	}

	public class Font : Object { }

	public class PhysicMaterial : Object { }

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];
		public Vector3[] normals = new Vector3[0];
		public int vertexCount { get { return vertices.Length; } }

		public void Clear()
		{
			vertices = new Vector3[0];
			uv = new Vector2[0];
			triangles = new int[0];
			normals = new Vector3[0];
		}

		// Each vertex's normal is the normalized sum of the faces around it.
		public void RecalculateNormals()
		{
			normals = new Vector3[vertices.Length];
			for (int t = 0; t + 2 < triangles.Length; t += 3)
			{
				Vector3 a = vertices[triangles[t]], b = vertices[triangles[t + 1]], c = vertices[triangles[t + 2]];
				Vector3 face = Vector3.Cross(b - a, c - a);
				for (int k = 0; k < 3; k++)
					normals[triangles[t + k]] += face;
			}
			for (int i = 0; i < normals.Length; i++)
				normals[i] = normals[i].normalized;
		}
	}
}
