/*
 * Describes a drawable segment: two endpoints, pen color and pen width, defaulting to black with
 * width 1.
 */
using System.Drawing;

namespace VeldeVo.ZL.Bussiness.DrawerCellImage
{
    public class Line
    {
        public PointF StartPos=new PointF(0,0);
        public PointF EndPos =new PointF(0,0);
        public Color PenColor=Color.Black;
        public float PenSize = 1;
    } 
}
