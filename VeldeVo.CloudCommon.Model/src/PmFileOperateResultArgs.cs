using System;

namespace VeldeVo.CloudCommon.Model
{
    /// <summary>
    /// 上传下载完成的结果信息
    /// </summary>
    [Serializable]
    public class PmFileOperateResultArgs : EventArgs
    {
        /// <summary>
        /// 上传下载完成的结果信息构造方法
        /// </summary>
        /// <param name="operateId">操作Id</param>
        /// <param name="operateResult">操作结果</param>
        /// <param name="data"></param>
        public PmFileOperateResultArgs(string operateId, int operateResult,
            object data )
        {
            // OperateType, ResultType and UploadResult are left at defaults; UploadResult stays
            // null unless the caller sets it.
            this.OperateId = operateId;
            // Compare the value with the constants in OperateResult, where 0 means success.
            this.OperateResult = operateResult;
            this.Data = data;
        }

        /// <summary>
        /// 操作结果
        /// </summary>
        public int OperateResult { get; set; }

        /// <summary>
        /// 操作Id
        /// </summary>
        public string OperateId { get; set; }
       
        /// <summary>
        /// 回调函数参数传递
        /// </summary>
        public Object Data { get; set; }
        /// <summary>
        /// 操作类型
        /// </summary>
        /// <returns></returns>
        public FileOperateType OperateType { get; set; }
        /// <summary>
        /// 结果类型
        /// </summary>
        /// <returns></returns>
        public ResultType ResultType { get; set; }
        /// <summary>
        /// 上传结果中
        /// </summary>
        /// <returns></returns>
        public UploadFileResult UploadResult{ get; set; }
    }
}
