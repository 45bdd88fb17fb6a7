using Autodesk.Revit.DB;

namespace VeldeVo.Common.RevitClass.Utils
{
    public static partial class UnitTransUtils
    {
        public static double FeetToMM(double feet)
        {
            return feet * 304.8;
        }

        public static XYZ PointFeetToMM(XYZ pt)
        {
            return new XYZ(FeetToMM(pt.X), FeetToMM(pt.Y), FeetToMM(pt.Z));
        }
    }
}
