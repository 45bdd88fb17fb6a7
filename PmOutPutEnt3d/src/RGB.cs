namespace PmOutPutEnt3d
{
    /// <summary>
    /// 颜色的红、绿、蓝分量（0~255）
    /// </summary>
    public class RGB
    {
        public RGB(int r, int g, int b)
        {
            R = r;
            G = g;
            B = b;
        }

        public int R { get; private set; }
        public int G { get; private set; }
        public int B { get; private set; }

        public override string ToString()
        {
            return string.Format("{0},{1},{2}", R, G, B);
        }
    }
}
