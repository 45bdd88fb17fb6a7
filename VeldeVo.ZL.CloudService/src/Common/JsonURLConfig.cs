namespace CloudServiceCore.Config
{
    /// <summary>
    /// 双向同步用到的接口名
    /// </summary>
    public static class JsonURLConfig
    {
        /// <summary>
        /// 某版本之后有变化的表记录（与ReqUrlConstant.GetTableUpdateListReqUrl同一接口）
        /// </summary>
        public const string UpdTableRecord = VeldeVo.ZL.CloudService.Common.ReqUrlConstant.GetTableUpdateListReqUrl;
    }
}
