namespace VeldeVo.ZL.CloudService
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// Strongly typed access to Properties/Resources.resx (progress and log texts).
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new ResourceManager("VeldeVo.ZL.CloudService.Properties.Resources", typeof(Resources).Assembly));

        internal static CultureInfo Culture { get; set; }

        internal static string CloudUploadProjectOper_CheckDiskSpace_磁盘空间不足 => ResourceManager.GetString("CloudUploadProjectOper_CheckDiskSpace_磁盘空间不足", Culture);

        internal static string CloudUploadProjectOper_Finish_正在完成项目同步_ => ResourceManager.GetString("CloudUploadProjectOper_Finish_正在完成项目同步_", Culture);

        internal static string CloudUploadProjectOper_Init_正在创建项目副本 => ResourceManager.GetString("CloudUploadProjectOper_Init_正在创建项目副本", Culture);

        internal static string DownLoadFileOper_DownLoadFile_上传完成_0_ => ResourceManager.GetString("DownLoadFileOper_DownLoadFile_上传完成_0_", Culture);

        internal static string OssHelper_UploadFile__0__上传出错__失败次数_1_ => ResourceManager.GetString("OssHelper_UploadFile__0__上传出错__失败次数_1_", Culture);

        internal static string PackDataOper_PackDataOper___0__同步类型为__1__本地是否有更新_2___云端是否有更新_3__ => ResourceManager.GetString("PackDataOper_PackDataOper___0__同步类型为__1__本地是否有更新_2___云端是否有更新_3__", Culture);
    }
}
