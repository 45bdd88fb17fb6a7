using System;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.Library.IO;

namespace VeldeVo.ZL.Bussiness
{
    /// <summary>
    /// 同步工程的快速新建
    /// </summary>
    public static class ProjectTreeSync
    {
        /// <summary>
        /// 把模板节点快速新建到同步的工程。同步工程的来源记录（ScrProjectId、TemplateId）这里的数据库不保存，
        /// 所以无法执行。
        /// </summary>
        public static void QuickAdd(this IProjectTreeMge projectTreeMge, FileCopier copier, string srcProjectId, string packDbFile, string templateId, string projectId)
        {
            throw new NotSupportedException("同步工程的快速新建需要来源工程记录，本项目数据库不保存这些字段");
        }
    }
}

namespace VeldeVo.ZL.SystemParame
{
    /// <summary>
    /// 模板包文件
    /// </summary>
    public static class GetPackFileContainer
    {
        /// <summary>
        /// 模板包临时数据库文件
        /// </summary>
        public static string GetTempFileFullDbPath()
        {
            return System.IO.Path.Combine(VeldeVo.ZL.Entity.Constant.Variable.TempFloder, "PackFile.db");
        }
    }
}
