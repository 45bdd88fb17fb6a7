namespace VeldeVo.Common.RevitClass.Utils
{
    /// <summary>
    /// 单位换算：模型内部长度单位为英尺
    /// </summary>
    public static partial class UnitTransUtils
    {
        public static double MMToFeet(double mm)
        {
            return mm / 304.8;
        }
    }
}
