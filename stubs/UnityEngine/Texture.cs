// Stand-in for the Unity engine (not the real engine): textures keep their size and pixels and
// are never drawn. Texture2D.LoadImage decodes PNG (8/16-bit grey, grey+alpha, RGB, RGBA and
// 1/2/4/8-bit palette, non-interlaced); other data leaves the texture as it was and returns false.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public enum TextureFormat
	{
		RGBA32 = 4,
		ARGB32 = 5,
	}

	public enum FilterMode
	{
		Point = 0,
		Bilinear = 1,
	}

	public enum TextureWrapMode
	{
		Repeat = 0,
		Clamp = 1,
	}

	public class Texture : Object
	{
		public virtual int width { get { return 0; } }
		public virtual int height { get { return 0; } }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
		public TextureWrapMode wrapMode { get; set; } = TextureWrapMode.Repeat;
	}

	public class RenderTexture : Texture
	{
	}

	public class Texture2D : Texture
	{
		private int width_;
		private int height_;
		/// <summary>Row 0 is the bottom row, as in Unity.</summary>
		private Color[] pixels_;

		public Texture2D(int width, int height)
		{
			width_ = width;
			height_ = height;
			pixels_ = new Color[width * height];
		}

		/// <summary>
		/// The format and mip-chain arguments are ignored, unlike in Unity. Pixels are always kept
		/// as Color values of the given size.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height)
		{
		}

		public override int width { get { return width_; } }
		public override int height { get { return height_; } }

		/// <summary>
		/// The coordinates index the array directly as y times width plus x. Unity clamps or
		/// repeats coordinates outside the texture according to wrapMode, and this stub does
		/// neither.
		/// </summary>
		public void SetPixel(int x, int y, Color color)
		{
			pixels_[y * width_ + x] = color;
		}

		/// <summary>
		/// Nothing happens here, whereas Unity's Apply uploads the pixels set since the last call
		/// to the GPU so that they are drawn.
		/// </summary>
		public void Apply()
		{
		}

		/// <summary>Replaces size and pixels with the decoded PNG.</summary>
		public bool LoadImage(byte[] data)
		{
			try
			{
				return decodePng(data);
			}
			catch (Exception)
			{
				return false;
			}
		}

		private static int be32(byte[] b, int i)
		{
			return (b[i] << 24) | (b[i + 1] << 16) | (b[i + 2] << 8) | b[i + 3];
		}

		private bool decodePng(byte[] data)
		{
			byte[] sig = { 137, 80, 78, 71, 13, 10, 26, 10 };
			if (data == null || data.Length < 8)
			{
				return false;
			}
			for (int i = 0; i < 8; i++)
			{
				if (data[i] != sig[i])
				{
					return false;
				}
			}
			int w = 0, h = 0, depth = 0, type = 0, interlace = 0;
			byte[] palette = null, trns = null;
			MemoryStream idat = new MemoryStream();
			for (int pos = 8; pos + 8 <= data.Length; )
			{
				int len = be32(data, pos);
				string name = System.Text.Encoding.ASCII.GetString(data, pos + 4, 4);
				int start = pos + 8;
				if (name == "IHDR")
				{
					w = be32(data, start);
					h = be32(data, start + 4);
					depth = data[start + 8];
					type = data[start + 9];
					interlace = data[start + 12];
				}
				else if (name == "PLTE")
				{
					palette = new byte[len];
					Array.Copy(data, start, palette, 0, len);
				}
				else if (name == "tRNS")
				{
					trns = new byte[len];
					Array.Copy(data, start, trns, 0, len);
				}
				else if (name == "IDAT")
				{
					idat.Write(data, start, len);
				}
				else if (name == "IEND")
				{
					break;
				}
				pos = start + len + 4;
			}
			int channels = type == 0 ? 1 : type == 2 ? 3 : type == 3 ? 1 : type == 4 ? 2 : type == 6 ? 4 : 0;
			if (w <= 0 || h <= 0 || channels == 0 || interlace != 0 || (type == 3 && palette == null))
			{
				return false;
			}

			// Inflate and undo the per-row filters.
			int bpp = Math.Max(1, channels * depth / 8);
			int stride = (w * channels * depth + 7) / 8;
			byte[] raw = new byte[h * (stride + 1)];
			idat.Position = 0;
			using (ZLibStream z = new ZLibStream(idat, CompressionMode.Decompress))
			{
				int got = 0, n;
				while (got < raw.Length && (n = z.Read(raw, got, raw.Length - got)) > 0)
				{
					got += n;
				}
				if (got < raw.Length)
				{
					return false;
				}
			}
			byte[] img = new byte[h * stride];
			for (int y = 0; y < h; y++)
			{
				int filter = raw[y * (stride + 1)];
				int src = y * (stride + 1) + 1;
				int dst = y * stride;
				for (int i = 0; i < stride; i++)
				{
					int a = i >= bpp ? img[dst + i - bpp] : 0;
					int b = y > 0 ? img[dst - stride + i] : 0;
					int c = i >= bpp && y > 0 ? img[dst - stride + i - bpp] : 0;
					int x = raw[src + i];
					switch (filter)
					{
						case 1: x += a; break;
						case 2: x += b; break;
						case 3: x += (a + b) / 2; break;
						case 4:
							int p = a + b - c, pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
							x += pa <= pb && pa <= pc ? a : pb <= pc ? b : c;
							break;
					}
					img[dst + i] = (byte)x;
				}
			}

			// Samples to colours; PNG rows go top-down, texture rows bottom-up.
			Color[] pixels = new Color[w * h];
			int max = (1 << Math.Min(depth, 8)) - 1;
			int[] s = new int[channels];
			for (int y = 0; y < h; y++)
			{
				for (int x = 0; x < w; x++)
				{
					for (int k = 0; k < channels; k++)
					{
						int index = x * channels + k;
						if (depth == 16)
						{
							s[k] = img[y * stride + index * 2];
						}
						else if (depth == 8)
						{
							s[k] = img[y * stride + index];
						}
						else
						{
							int bit = index * depth;
							s[k] = (img[y * stride + bit / 8] >> (8 - depth - bit % 8)) & max;
						}
					}
					float r, g, bl, al = 1f;
					if (type == 3)
					{
						r = palette[s[0] * 3] / 255f;
						g = palette[s[0] * 3 + 1] / 255f;
						bl = palette[s[0] * 3 + 2] / 255f;
						if (trns != null && s[0] < trns.Length)
						{
							al = trns[s[0]] / 255f;
						}
					}
					else if (type == 0 || type == 4)
					{
						r = g = bl = s[0] / (float)max;
						if (type == 4)
						{
							al = s[1] / (float)max;
						}
						else if (trns != null && trns.Length >= 2 && s[0] == ((trns[0] << 8 | trns[1]) >> (depth == 16 ? 8 : 0)))
						{
							al = 0f;
						}
					}
					else
					{
						r = s[0] / 255f;
						g = s[1] / 255f;
						bl = s[2] / 255f;
						if (type == 6)
						{
							al = s[3] / 255f;
						}
						else if (trns != null && trns.Length >= 6 && s[0] == trns[1] && s[1] == trns[3] && s[2] == trns[5] && depth == 8)
						{
							al = 0f;
						}
					}
					pixels[(h - 1 - y) * w + x] = new Color(r, g, bl, al);
				}
			}
			width_ = w;
			height_ = h;
			pixels_ = pixels;
			return true;
		}
	}
}
