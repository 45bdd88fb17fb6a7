using VeldeVo.ZL.Entity.Entities.Template;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Template
{
    /// <summary>
    /// 节点信息管理
    /// </summary>
    public interface IBuildingStruct : ITableOperationBase<string, DbTemplateBuildingStruct>
    {
        /// <summary>
        /// 根据模板ID返回节点名称
        /// </summary>
        /// <param name="id">节点唯一ID</param>
        /// <returns></returns>
        string GetNodeNameById(string id);
    }
}
