using System;

namespace VeldeVo.CloudCommon.Model {
    /// <summary>
    /// 版本
    /// 数据模型:mNodeRevision
    /// </summary>
    [Serializable]
    public class mNodeRevisionExt : mNodeRevision {
        /// <summary>
        /// 文件信息
        /// </summary>
        public mProjectFileExt ProjectFile { get; set; }
    }
}
