namespace VeldeVo.ZL.CloudService.Common
{
    /// <summary>
    /// 表数据同步的接口名
    /// </summary>
    public static class ReqUrlConstant
    {
        /// <summary>
        /// 上传表记录
        /// </summary>
        public const string UploadDataReqUrl = "pj.tb.upload";

        /// <summary>
        /// 某版本之后有变化的表记录
        /// </summary>
        public const string GetTableUpdateListReqUrl = "pj.tb.updlist";
    }
}
