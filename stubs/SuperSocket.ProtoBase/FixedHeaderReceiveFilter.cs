// Stand-in for SuperSocket.ProtoBase: cuts a received byte stream into packets of a fixed-size header plus the body length the header gives.
using System;
using System.IO;

namespace SuperSocket.ProtoBase
{
    public interface IPackageInfo { }

    /// <summary>The received bytes of one header or one whole packet.</summary>
    public interface IBufferStream
    {
        long Length { get; }
        Stream GetCurrentStream();
    }

    /// <summary>Takes whole packets off the front of the received bytes.</summary>
    public interface IReceiveFilter<TPackageInfo> where TPackageInfo : IPackageInfo
    {
        /// <summary>Returns the bytes one whole packet takes at the start of data (0 while incomplete) and the packet.</summary>
        int Filter(byte[] data, int count, out TPackageInfo package);
    }

    public class BufferStream : IBufferStream
    {
        private readonly byte[] _data;
        public BufferStream(byte[] data, int count) { _data = data; Length = count; }
        public long Length { get; }
        public Stream GetCurrentStream() { return new MemoryStream(_data, 0, (int)Length, false); }
    }

    public abstract class FixedHeaderReceiveFilter<TPackageInfo> : IReceiveFilter<TPackageInfo> where TPackageInfo : IPackageInfo
    {
        private readonly int _headerSize;

        protected FixedHeaderReceiveFilter(int headerSize) { _headerSize = headerSize; }

        protected abstract int GetBodyLengthFromHeader(IBufferStream bufferStream, int length);

        public abstract TPackageInfo ResolvePackage(IBufferStream bufferStream);

        public int Filter(byte[] data, int count, out TPackageInfo package)
        {
            package = default(TPackageInfo);
            if (count < _headerSize) return 0;
            int size = _headerSize + GetBodyLengthFromHeader(new BufferStream(data, _headerSize), _headerSize);
            if (count < size) return 0;
            package = ResolvePackage(new BufferStream(data, size));
            return size;
        }
    }
}
