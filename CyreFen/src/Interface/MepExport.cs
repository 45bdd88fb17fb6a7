using System;
using VeldeVo.CivilProject.Calc.Common.CivilData;

namespace CyreFen.Interface
{
    /// <summary>
    /// 一类安装构件的导出：DataIni 按楼层取出构件与其类型，DoMepExport 写入所连接的模型数据集
    /// </summary>
    public abstract class MepExport : IDisposable
    {
        public abstract bool DataIni(RevitLevel revitL);
        public abstract bool DoMepExport();
        public abstract void Dispose();
    }
}
