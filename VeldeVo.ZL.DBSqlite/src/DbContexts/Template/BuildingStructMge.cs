namespace VeldeVo.ZL.DBSqlite.DbContexts.Template
{
    using global::System.Data.Entity;
    using global::System.Linq;
    using Entity.Entities.Template;

    /// <summary>
    /// 建筑结构定义表
    /// </summary>
    public class BuildingStructMge : DbOperationBase<string, DbTemplateBuildingStruct>, IBuildingStruct
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BuildingStructMge" /> class.
        /// </summary>
        /// <param name="buildingStruct">The building struct.</param>
        /// <param name="context">The context.</param>
        public BuildingStructMge(IQueryable<DbTemplateBuildingStruct> buildingStruct, DbContext context)
            : base(buildingStruct, context)
        {
        }

        /// <summary>
        /// 通过节点查询节点名
        /// </summary>
        /// <param name="id">节点Id</param>
        /// <returns>返回匹配至结点名,若节点不存在，则返回null</returns>
        public string GetNodeNameById(string id)
        {
            // Get looks the record up by its string key. An unknown id gives null, which the
            // null-conditional passes on as a null name.
            var da = Get(id);
            return da?.NodeName;
        }
    }
}
