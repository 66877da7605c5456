// Stand-in for the game's server: the scrapbook image it serves, a blank (white) 2x1 PNG built in code.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace GameServer
{
	public static class BlankPng
	{
		// 2:1, the shape the app cuts into 4 x 2 pieces.
		const int Width = 2;
		const int Height = 1;

		public static readonly byte[] Bytes = Build();

		static byte[] Build()
		{
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);

			byte[] header = new byte[13];
			WriteInt(header, 0, Width);
			WriteInt(header, 4, Height);
			header[8] = 8;   // bit depth
			header[9] = 2;   // colour type: RGB
			header[10] = 0;  // deflate
			header[11] = 0;  // adaptive filtering
			header[12] = 0;  // no interlace
			WriteChunk(png, "IHDR", header);

			// Each row: filter byte 0, then white pixels.
			byte[] raw = new byte[Height * (1 + Width * 3)];
			for (int y = 0; y < Height; y++)
			{
				int row = y * (1 + Width * 3);
				raw[row] = 0;
				for (int i = 1; i <= Width * 3; i++)
				{
					raw[row + i] = 0xFF;
				}
			}
			MemoryStream compressed = new MemoryStream();
			using (ZLibStream zlib = new ZLibStream(compressed, CompressionLevel.Optimal, true))
			{
				zlib.Write(raw, 0, raw.Length);
			}
			WriteChunk(png, "IDAT", compressed.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void WriteChunk(Stream png, string type, byte[] data)
		{
			byte[] length = new byte[4];
			WriteInt(length, 0, data.Length);
			png.Write(length, 0, 4);
			byte[] typeAndData = new byte[4 + data.Length];
			Encoding.ASCII.GetBytes(type, 0, 4, typeAndData, 0);
			Array.Copy(data, 0, typeAndData, 4, data.Length);
			png.Write(typeAndData, 0, typeAndData.Length);
			byte[] crc = new byte[4];
			WriteInt(crc, 0, (int)Crc32(typeAndData));
			png.Write(crc, 0, 4);
		}

		static void WriteInt(byte[] buffer, int offset, int value)
		{
			buffer[offset] = (byte)(value >> 24);
			buffer[offset + 1] = (byte)(value >> 16);
			buffer[offset + 2] = (byte)(value >> 8);
			buffer[offset + 3] = (byte)value;
		}

		// CRC-32 (polynomial 0xEDB88320) over chunk type and data, as PNG requires.
		static uint Crc32(byte[] bytes)
		{
			uint crc = 0xFFFFFFFF;
			foreach (byte b in bytes)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++)
				{
					crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
				}
			}
			return crc ^ 0xFFFFFFFF;
		}
	}
}
