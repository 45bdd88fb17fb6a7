namespace VeldeVo.ZL.CloudService.Common
{
    /// <summary>
    /// 云端工程接口名
    /// </summary>
    public static class ApiConst
    {
        /// <summary>
        /// 新建云端工程
        /// </summary>
        public const string HttpPostAddProject = "PackInfo/AddProject";
    }
}
