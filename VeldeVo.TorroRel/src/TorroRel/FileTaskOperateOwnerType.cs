/*
 * Identifies where a file task operation came from. Values run from HomePage 0 to FileConversion
 * 5. NativePlugin is an alias of CloudAccessDll (3), and CloudPlugin restarts the count at 6, so
 * CloudClient is 7, MobileUploadOther 8 and FastDev 9.
 */
namespace VeldeVo.TorroRel
{
    /// <summary>
    /// 任务操作产生的来源
    /// </summary>
    public enum FileTaskOperateOwnerType
    {
        HomePage=0,//云转换主页面
        ProjectFilePage,//项目文件列表页面上的操作文件
        DocumentFilePage,//文档协作文件列表
        CloudAccessDll,//Cloud接口访问动态库
        GeneralBimResultFileBowser,//查看BIM结果文件
        FileConversion,//文件转换模块
        UnknownOwnerType = 65535,
        UploadHistoryWindow=2730,
        NativePlugin = CloudAccessDll,
        CloudPlugin = FileConversion + 1,
        CloudClient,
        MobileUploadOther,
        FastDev
    }
}
