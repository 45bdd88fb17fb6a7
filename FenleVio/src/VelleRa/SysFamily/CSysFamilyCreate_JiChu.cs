using FenleVio.Data;

namespace FenleVio.VelleRa.SysFamily
{
    /// <summary>
    /// 基础的系统族：由模型构件的尺寸参数得出族类型名称
    /// </summary>
    internal abstract class CSysFamilyCreate_JiChu
    {
        public abstract string GetTypeName(CBimComponentInfo bimComponetInfo);
    }
}
