// Represents the Win32 API RECT structure.
namespace VeldeVo.ZL.Win32
{
    /// <summary>
    /// 表示windows Rect结构
    /// </summary>
    public struct Rect
    {
        /// <summary>
        /// Field order must stay Left, Top, Right, Bottom to match the native RECT layout.
        /// </summary>
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
    }
}
