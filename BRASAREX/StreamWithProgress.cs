/*
 * Wraps a readable stream and counts the bytes each Read passes through, so a caller can check
 * progress against a length given up front. The stream only reads forward: setting Position,
 * seeking, writing and setting the length all throw NotSupportedException.
 */
using System;
using System.IO;

namespace BRASAREX
{
	/// <summary>
	/// Поток для скачивания обновления, считающий прочитанные байты
	/// </summary>
	internal class StreamWithProgress : Stream
	{
		private readonly Stream _stream;
		private readonly long _length;

		public StreamWithProgress(Stream stream, long length)
		{
			_stream = stream ?? throw new ArgumentNullException(nameof(stream));
			_length = length;
		}

		public long BytesRead { get; private set; }

		/// <summary>
		/// Прочитано в процентах от заявленной длины (0 - 100)
		/// </summary>
		public double ProgressInPercents()
		{
			// The length is only what the caller passed in. Zero or a negative length gives 0, and
			// reading past it is capped at 100. For example, 512 bytes read of 2048 gives 25.
			return _length > 0 ? Math.Min(100.0, 100.0 * BytesRead / _length) : 0;
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			int read = _stream.Read(buffer, offset, count);
			// A read that returns 0 at end of stream leaves the count unchanged, so BytesRead
			// always equals the total the inner stream handed out.
			BytesRead += read;
			return read;
		}

		public override bool CanRead => true;
		public override bool CanSeek => false;
		public override bool CanWrite => false;
		public override long Length => _length;
		public override long Position { get => BytesRead; set => throw new NotSupportedException(); }
		public override void Flush() { }
		public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
		public override void SetLength(long value) => throw new NotSupportedException();
		public override void Write(byte[] buffer, int offset, int count) => throw new NotSupportedException();
	}
}
