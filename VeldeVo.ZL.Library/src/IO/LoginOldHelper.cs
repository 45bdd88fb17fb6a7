using System.IO;

namespace VeldeVo.ZL.Library.IO
{
    public static class LoginOldHelper
    {
        /// <summary>
        /// Reads the stream from its start to its end.
        /// </summary>
        public static byte[] StreamToBytes(Stream stream)
        {
            stream.Position = 0L;
            using (MemoryStream ms = new MemoryStream())
            {
                stream.CopyTo(ms);
                return ms.ToArray();
            }
        }
    }
}
