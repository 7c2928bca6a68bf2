// Stand-in for Android.Graphics of Mono.Android: an in-memory ARGB bitmap that compresses to real
// PNG bytes (own small encoder: RGBA rows, zlib, CRC-32), BitmapFactory and Color.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using Android.Content.Res;

namespace Android.Graphics
{
    public struct Color
    {
        private readonly int argb;

        public Color(int argb)
        {
            this.argb = argb;
        }

        public static Color Red => new Color(unchecked((int)0xFFFF0000));
        public static Color Black => new Color(unchecked((int)0xFF000000));
        public static Color White => new Color(unchecked((int)0xFFFFFFFF));
        public static Color Transparent => new Color(0);

        public static implicit operator int(Color color) => color.argb;
    }

    public sealed class Bitmap : Java.Lang.Object
    {
        private readonly int[] pixels;

        private Bitmap(int width, int height)
        {
            Width = width;
            Height = height;
            pixels = new int[width * height];
        }

        public int Width { get; }
        public int Height { get; }

        public static Bitmap CreateBitmap(int width, int height, Config config)
        {
            if (width <= 0 || height <= 0)
                throw new Java.Lang.Exception("width and height must be > 0");
            return new Bitmap(width, height);
        }

        /// <summary>Copies ARGB colours from the array (row stride given) into the rectangle at x, y.</summary>
        public void SetPixels(int[] colors, int offset, int stride, int x, int y, int width, int height)
        {
            for (var row = 0; row < height; row++)
                Array.Copy(colors, offset + row * stride, pixels, (y + row) * Width + x, width);
        }

        public int GetPixel(int x, int y) => pixels[y * Width + x];

        /// <summary>
        /// Only PNG is written and the quality is ignored, as Android also ignores it for PNG, but
        /// JPEG throws NotSupportedException here, whereas Android encodes it.
        /// </summary>
        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            if (format != CompressFormat.Png)
                throw new NotSupportedException("The bitmap stand-in writes PNG only.");
            WritePng(stream);
            return true;
        }

        private void WritePng(Stream stream)
        {
            stream.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);

            var header = new byte[13];
            PutInt(header, 0, Width);
            PutInt(header, 4, Height);
            header[8] = 8;  // bits per sample
            header[9] = 6;  // RGBA
            WriteChunk(stream, "IHDR", header);

            var data = new MemoryStream();
            using (var z = new ZLibStream(data, CompressionLevel.Optimal, true))
            {
                var row = new byte[1 + Width * 4];  // filter byte 0 (none), then RGBA
                for (var y = 0; y < Height; y++)
                {
                    for (var x = 0; x < Width; x++)
                    {
                        var c = pixels[y * Width + x];
                        row[1 + x * 4] = (byte)(c >> 16);
                        row[2 + x * 4] = (byte)(c >> 8);
                        row[3 + x * 4] = (byte)c;
                        row[4 + x * 4] = (byte)(c >> 24);
                    }
                    z.Write(row, 0, row.Length);
                }
            }
            WriteChunk(stream, "IDAT", data.ToArray());
            WriteChunk(stream, "IEND", new byte[0]);
        }

        private static void WriteChunk(Stream stream, string type, byte[] data)
        {
            var buffer = new byte[12 + data.Length];
            PutInt(buffer, 0, data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, buffer, 4);
            Array.Copy(data, 0, buffer, 8, data.Length);
            PutInt(buffer, 8 + data.Length, (int)Crc32(buffer, 4, 4 + data.Length));
            stream.Write(buffer, 0, buffer.Length);
        }

        private static void PutInt(byte[] buffer, int at, int value)
        {
            buffer[at] = (byte)(value >> 24);
            buffer[at + 1] = (byte)(value >> 16);
            buffer[at + 2] = (byte)(value >> 8);
            buffer[at + 3] = (byte)value;
        }

        private static readonly uint[] CrcTable = MakeCrcTable();

        private static uint[] MakeCrcTable()
        {
            var table = new uint[256];
            for (uint n = 0; n < 256; n++)
            {
                var c = n;
                for (var k = 0; k < 8; k++)
                    c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                table[n] = c;
            }
            return table;
        }

        private static uint Crc32(byte[] buffer, int offset, int count)
        {
            var c = 0xFFFFFFFF;
            for (var i = offset; i < offset + count; i++)
                c = CrcTable[(c ^ buffer[i]) & 0xFF] ^ (c >> 8);
            return c ^ 0xFFFFFFFF;
        }

        public sealed class Config : Java.Lang.Object
        {
            private Config() { }

            public static Config Argb8888 { get; } = new Config();
        }

        public sealed class CompressFormat : Java.Lang.Object
        {
            private readonly string name;

            private CompressFormat(string name)
            {
                this.name = name;
            }

            public static CompressFormat Png { get; } = new CompressFormat("PNG");
            public static CompressFormat Jpeg { get; } = new CompressFormat("JPEG");

            public override string ToString() => name;
        }
    }

    public static class BitmapFactory
    {
        /// <summary>The app stand-in ships no drawables, so, as Android does for a resource it cannot decode, this gives null.</summary>
        public static Bitmap DecodeResource(Resources res, int id)
        {
            return null;
        }
    }
}
