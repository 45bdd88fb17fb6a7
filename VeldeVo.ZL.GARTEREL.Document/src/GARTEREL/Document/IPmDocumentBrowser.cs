#region

using System;
using System.IO;

#endregion

namespace VeldeVo.ZL.GARTEREL.Document
{
    /// <summary>
    /// 文件浏览接口
    /// </summary>
    public interface IPmDocumentBrowser : IDisposable
    {
        #region 方法

        /// <summary>
        /// 装载文件
        /// </summary>
        bool LoadFile(string fileName, bool readOnly);

        /// <summary>
        /// 装载文件
        /// </summary>
        bool LoadFile(Stream fileStream, bool readOnly);

        /// <summary>
        /// 保存文件
        /// </summary>
        bool Save();

        /// <summary>
        /// 保存文件
        /// </summary>
        bool Save(string fileName);
  
        #endregion
        #region 属性

        /// <summary>
        /// 视图类型
        /// </summary>
        BrowserType BrowserType { get; }

        /// <summary>
        /// 只读模式
        /// </summary>
        bool ReadOnly { get; }

        #endregion

        /// <summary>
        /// 加载对应文档
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <param name="ext">文件类型</param>
        /// <param name="nodeName">节点名字</param>
        void LoadData(string filePath, string ext, string nodeName);

    }
}
