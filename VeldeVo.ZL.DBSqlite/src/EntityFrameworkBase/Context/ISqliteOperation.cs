namespace VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Context
{
    /// <summary>
    /// Sqlite 数据库操作
    /// </summary>
    public interface ISqliteOperation
    {
        /// <summary>
        /// 开始事物
        /// </summary>
        void BeginTransation();

        /// <summary>
        /// 提交事物
        /// </summary>
        void Commit();

        /// <summary>
        /// 回滚事物
        /// </summary>
        void RollBack();

        /// <summary>
        /// 打开连接
        /// </summary>
        void Open();

        /// <summary>
        /// 关闭连接
        /// </summary>
        void Close();
    }
}
