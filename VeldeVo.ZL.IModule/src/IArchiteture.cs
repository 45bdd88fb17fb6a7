using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.DBSqlite.DbContexts.Template;

namespace VeldeVo.ZL.IModule
{
    /// <summary>
    /// 提供建筑模型实现
    /// </summary>
    public interface IArchiteture
    {
        /// <summary>
        /// 编辑建筑模型相关接口-目录
        /// </summary>
        void EditArchitetureCatalog(IProjectMge project, ITemplateMge templateMge);
        /// <summary>
        /// 编辑建筑模型相关接口-生成
        /// </summary>
        void CreateCellByArchiteture(IProjectMge project, ITemplateMge templateMge);

        /// <summary>
        /// 确认接口是否开放
        /// </summary>
        bool Support { get; }

        /// <summary>
        /// 编辑造价图及土建造价引用
        /// </summary>
        void EditPlanCreateCell(IProjectMge project, ITemplateMge templateMge);
    }
}
