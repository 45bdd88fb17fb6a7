/*
 * Splits the incoming byte stream into packages for EasyClient. The base filter waits for an
 * 8-byte header and asks GetBodyLengthFromHeader for the body length. It then hands the complete
 * frame to ResolvePackage, which decodes it through CloudPackageInfo.
 */
using System;
using SuperSocket.ProtoBase;
using System.IO;

namespace VeldeVo.TORMEZO.CloudSynchronous
{
    public class CloudReceiveFilter : FixedHeaderReceiveFilter<CloudPackageInfo>
    {
        public CloudReceiveFilter() : base(CloudPackageInfo.HeaderFullSize) { }
        protected override int GetBodyLengthFromHeader(IBufferStream bufferStream, int length)
        {
            var currentStream = bufferStream.GetCurrentStream();
            BinaryReader reader = new BinaryReader(currentStream);
            reader.ReadBytes( CloudPackageInfo.HeaderSize); //包类型
            // The length is read with BitConverter, so its byte order is the machine's, matching
            // how Send writes it.
            return BitConverter.ToInt32(reader.ReadBytes(CloudPackageInfo.HeaderSize), 0);
        }

        public override CloudPackageInfo ResolvePackage(IBufferStream stream)
        {
            var currentStream = stream.GetCurrentStream();
            BinaryReader reader = new BinaryReader(currentStream);
            // stream.Length covers header plus body, which is what Decode expects to read.
            var data = reader.ReadBytes((int)stream.Length);
            var req = new CloudPackageInfo();
            req.Decode(data);
            return req;
        }
    }
}
