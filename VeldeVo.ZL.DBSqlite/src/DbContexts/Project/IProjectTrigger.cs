namespace VeldeVo.ZL.DBSqlite.DbContexts.Project
{
    /// <summary>
    /// Controls the database triggers that record table changes for sync.
    /// </summary>
    public interface IProjectTrigger
    {
        /// <summary>
        /// 创建触发器
        /// </summary>
        void CreateTrigger();

        /// <summary>
        /// 删除触发器
        /// </summary>
        void DropTrigger();
    }
}
