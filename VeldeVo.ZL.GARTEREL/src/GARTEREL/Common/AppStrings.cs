using System;
using System.Collections.Generic;
using VeldeVo.ZL.Library.IO;

namespace VeldeVo.ZL.GARTEREL
{
    /// <summary>
    /// 界面多语言文本：从程序目录下 Language\zh-CN.ini 的 [Strings] 节按键读取，
    /// 没有该文件或该键时返回键本身。
    /// </summary>
    public static class LanguageHelper
    {
        private static readonly IniFile LanguageFile = new IniFile(FileHelper.GetAppPath() + @"Language\zh-CN.ini");

        public static string GetString(string key)
        {
            return LanguageFile.ReadString("Strings", key, key);
        }
    }

    /// <summary>
    /// 按编号取多语言文本（键为编号名）
    /// </summary>
    public static class LanguageInfo
    {
        public static string GetText(LanguageId id)
        {
            return LanguageHelper.GetString(id.ToString());
        }
    }

    public enum LanguageId
    {
        S20012, S20036, S20066, S20092, S20116, S20142, S20160, S20192, S20214, S20242, S20248, S20254, S20276, S20304, S20326
    }

    /// <summary>
    /// 按键取多语言文本
    /// </summary>
    public static class MultilingualService
    {
        public static string GetValueByKey(string key)
        {
            return LanguageHelper.GetString(key);
        }
    }

    public static class StringTable
    {
        public const string CLOUD_DATAISDELETED = "CLOUD_DATAISDELETED";
    }

    /// <summary>
    /// 本地化服务：按资源编号取文本
    /// </summary>
    public interface ILocalizeService
    {
        string GetStringResource(int key);
    }

    public enum StringResourceKey
    {
        CL_Create
    }

    /// <summary>
    /// 程序内服务的取得入口
    /// </summary>
    public static class ZLService
    {
        private static readonly Dictionary<Type, object> Services = new Dictionary<Type, object>
        {
            { typeof(ILocalizeService), new LocalizeService() }
        };

        public static T GetService<T>()
        {
            return (T)Services[typeof(T)];
        }

        private class LocalizeService : ILocalizeService
        {
            public string GetStringResource(int key)
            {
                return LanguageHelper.GetString(((StringResourceKey)key).ToString());
            }
        }
    }

    public static class Strings
    {
        public const string WaitingText = "正在{0}，请稍候...";
        public const string OperateFail = "操作失败！";
    }

    public static class ComResources
    {
        public const string NotInputNewProject = "请输入新工程名称！";
        public const string NotSelectProject = "请选择工程！";
    }

    public static class CustomInfoTips
    {
        public const string TemplateHasBeenDeleted = "模板已被删除！";
        public const string NeedPartsForNewCell = "请输入构件名称！";
    }

    public static class SplashMessage
    {
        public const string AddCellInTreeList = "正在添加{0}，请稍候...";
    }

    public static class InfomationStringResource
    {
        public const string PositionNeedToBeExported = "请先导出构件位置！";
    }

    public static class AppLanguage
    {
        public static class ListDictionary
        {
            public static class Main
            {
                public const string AutoBackSetError = "自动备份设置错误！";
                public const string AutoBackProjectPathNull = "自动备份路径为空！";
                public const string BackProjectPathTranslationNull = "当前工程文件目录为空！";
                public const string ThereAreMemoryManagement = "磁盘空间不足，无法备份！";
                public const string BackProjectExist = "备份文件已存在！";
                public const string ZipTitleConten = "工程备份";
                public const string ZipMessageHead = "正在备份：";
                public const string BackProjectSucess = "备份成功！";
                public const string BackProjectFaild = "备份失败！";
            }
        }
    }
}

namespace VeldeVo.ZL.GARTEREL.ViewModels.Resources
{
    /// <summary>
    /// 打开工程界面的文本
    /// </summary>
    public static class Resource
    {
        public const string PM_RecentProject = "最近工程";
        public const string PM_OpenProjectFile = "打开工程文件";
        public const string PM_OpenFileRect = "打开工程";
        public const string PM_ProjectSet = "工程文件";
        public const string PM_LoadPackFail = "加载工程失败！";
        public const string PM_SendingTasksToCloudService = "正在向云端提交任务...";
        public const string PM_StartToSendFiles = "开始上传文件...";
        public const string PM_GetFileFolderFail = "获取文件目录失败！";
        public const string PM_UploadFileFail = "上传文件失败！";
        public const string PM_FormatPackDetails = "正在整理工程信息...";
        public const string PM_SendFilesToCloudServiceSuccess = "上传到云端成功！";
    }
}
