// Stand-in for the ComponentAce zlib port (ZOutputStream, ZInputStream): zlib streams with header over System.IO.Compression.ZLibStream.
using System;
using System.IO;
using System.IO.Compression;

namespace ComponentAce.Compression.Libs.zlib
{
	/// <summary>Compresses what is written into a zlib stream (with header and Adler-32 trailer) on the given stream; finish() ends it.</summary>
	public class ZOutputStream : Stream
	{
		readonly Stream output;
		ZLibStream z;

		public ZOutputStream(Stream output, int level)
		{
			this.output = output;
			CompressionLevel l;
			if (level == 0) l = CompressionLevel.NoCompression;
			else if (level >= 1 && level <= 3) l = CompressionLevel.Fastest;
			else if (level == 9) l = CompressionLevel.SmallestSize;
			else l = CompressionLevel.Optimal;
			z = new ZLibStream(output, l, true);
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			if (z == null) throw new ObjectDisposedException("ZOutputStream");
			z.Write(buffer, offset, count);
		}

		/// <summary>Writes the rest of the compressed data and the trailer; the underlying stream stays open.</summary>
		public void finish()
		{
			if (z == null) return;
			z.Dispose();
			z = null;
			output.Flush();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				finish();
				output.Dispose();
			}
			base.Dispose(disposing);
		}

		public override void Flush() { if (z != null) z.Flush(); }
		public override bool CanRead { get { return false; } }
		public override bool CanSeek { get { return false; } }
		public override bool CanWrite { get { return z != null; } }
		public override long Length { get { throw new NotSupportedException(); } }
		public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
		public override int Read(byte[] buffer, int offset, int count) { throw new NotSupportedException(); }
		public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
		public override void SetLength(long value) { throw new NotSupportedException(); }
	}

	/// <summary>Reads the data of a zlib stream (with header) from the given stream.</summary>
	public class ZInputStream : Stream
	{
		readonly Stream input;
		readonly ZLibStream z;

		public ZInputStream(Stream input)
		{
			this.input = input;
			z = new ZLibStream(input, CompressionMode.Decompress, true);
		}

		/// <summary>Returns the number of bytes read, 0 at the end of the data.</summary>
		public int read(byte[] buffer, int offset, int count)
		{
			return z.Read(buffer, offset, count);
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			return z.Read(buffer, offset, count);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				z.Dispose();
				input.Dispose();
			}
			base.Dispose(disposing);
		}

		public override void Flush() { }
		public override bool CanRead { get { return true; } }
		public override bool CanSeek { get { return false; } }
		public override bool CanWrite { get { return false; } }
		public override long Length { get { throw new NotSupportedException(); } }
		public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
		public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
		public override void SetLength(long value) { throw new NotSupportedException(); }
		public override void Write(byte[] buffer, int offset, int count) { throw new NotSupportedException(); }
	}
}
