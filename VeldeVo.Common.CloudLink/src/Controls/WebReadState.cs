/*
 * Groups a web request with the streams and byte buffer used while reading its data.
 */
using System.IO;
using System.Net;

namespace VeldeVo.Common.CloudLink.Controls
{
    internal class WebReadState
    {
        public WebRequest webRequest;
        public MemoryStream memoryStream;
        public Stream readStream;
        public byte[] buffer;
    }
}
