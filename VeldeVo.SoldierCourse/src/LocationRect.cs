/*
 * Four integer edges of a rectangle; a default instance is all zeros.
 */
namespace VeldeVo.SoldierCourse
{
    /// <summary>
    /// 虚线框的位置
    /// </summary>
    public struct LocationRect
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
    }
}
