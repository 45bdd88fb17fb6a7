using System.IO;

namespace VeldeVo.ZL.Cell.WinCell.Properties
{
    /// <summary>
    /// 标记图标资源（三角、圆、方框、横线），作为嵌入资源编入程序集
    /// </summary>
    internal static class Resource
    {
        internal static byte[] Triangle => Read("Triangle.ico");

        internal static byte[] Circle => Read("Circle.ico");

        internal static byte[] Rectangle => Read("Rectangle.ico");

        internal static byte[] HLine => Read("HLine.ico");

        private static byte[] Read(string name)
        {
            using (var stream = typeof(Resource).Assembly.GetManifestResourceStream("VeldeVo.ZL.Cell.WinCell.Properties." + name))
            using (var buffer = new MemoryStream())
            {
                stream.CopyTo(buffer);
                return buffer.ToArray();
            }
        }
    }
}
