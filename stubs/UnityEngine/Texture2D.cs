using System;
using System.IO;
using System.IO.Compression;

// Stand-in for the engine's Texture2D: pixels in memory; LoadImage keeps PNG bytes and reads the size, EncodeToPNG writes them back or encodes the pixels.
namespace UnityEngine {
	public sealed class Texture2D : Texture {
		private Color[] pixels;
		private byte[] pngBytes;

		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		/// <summary>
		/// The format and mip flag are ignored, so pixels are always kept as full Color values.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height) { }

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight) {
			if (x < 0 || y < 0 || x + blockWidth > width || y + blockHeight > height)
				throw new ArgumentException("Texture rectangle is out of bounds");
			var block = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
				Array.Copy(pixels, (y + j) * width + x, block, j * blockWidth, blockWidth);
			return block;
		}

		public void SetPixels(Color[] colors) {
			if (colors.Length != pixels.Length) throw new ArgumentException("SetPixels needs width * height colours");
			pixels = (Color[]) colors.Clone();
			pngBytes = null;
		}

		public void SetPixel(int x, int y, Color color) {
			pixels[y * width + x] = color;
			pngBytes = null;
		}

		public Color GetPixel(int x, int y) { return pixels[y * width + x]; }

		/// <summary>
		/// Empty, since there is no GPU copy to upload as Unity's Apply does.
		/// </summary>
		public void Apply() { }

		/// <summary>
		/// Leaves every pixel at the default colour and rejects JPG data, unlike Unity, which
		/// decodes PNG and JPG images.
		/// </summary>
		public bool LoadImage(byte[] data) {
			if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
			width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
			height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			pixels = new Color[width * height];
			pngBytes = (byte[]) data.Clone();
			return true;
		}

		public byte[] EncodeToPNG() {
			if (pngBytes != null) return (byte[]) pngBytes.Clone();
			var raw = new MemoryStream();
			for (int y = height - 1; y >= 0; y--) {
				raw.WriteByte(0);
				for (int x = 0; x < width; x++) {
					Color c = pixels[y * width + x];
					foreach (float f in new[] { c.r, c.g, c.b, c.a }) raw.WriteByte((byte) Mathf.RoundToInt(Mathf.Clamp(f, 0, 1) * 255));
				}
			}
			var packed = new MemoryStream();
			using (var z = new ZLibStream(packed, CompressionLevel.Optimal, true)) raw.WriteTo(z);
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			var header = new byte[13];
			WriteInt(header, 0, width);
			WriteInt(header, 4, height);
			header[8] = 8;
			header[9] = 6;
			WriteChunk(png, "IHDR", header);
			WriteChunk(png, "IDAT", packed.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		private static void WriteInt(byte[] pTo, int pAt, int pValue) {
			pTo[pAt] = (byte) (pValue >> 24);
			pTo[pAt + 1] = (byte) (pValue >> 16);
			pTo[pAt + 2] = (byte) (pValue >> 8);
			pTo[pAt + 3] = (byte) pValue;
		}

		private static void WriteChunk(Stream pTo, string pType, byte[] pData) {
			var head = new byte[8];
			WriteInt(head, 0, pData.Length);
			for (int i = 0; i < 4; i++) head[4 + i] = (byte) pType[i];
			pTo.Write(head, 0, 8);
			pTo.Write(pData, 0, pData.Length);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8 + pData.Length; i++) {
				crc ^= i < 8 ? head[i] : pData[i - 8];
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			var tail = new byte[4];
			WriteInt(tail, 0, (int) ~crc);
			pTo.Write(tail, 0, 4);
		}
	}
}
