#region

using System;
using System.IO;
using VeldeVo.ZL.Cell.WinCell.Base;

#endregion

namespace VeldeVo.ZL.GARTEREL.Document
{
    /// <summary>
    /// 文档服务接口
    /// </summary>
    public interface IDocumentService : IDisposable
    {
        /// <summary>
        /// 按文档文件名称加载
        /// </summary>
        bool LoadFile(string fileName);

        /// <summary>
        /// 按流加载文档
        /// </summary>
        bool LoadFile(Stream fileStream);

        /// <summary>
        /// 打印
        /// </summary>
        bool Print(PrintSet setting);
    }
}
