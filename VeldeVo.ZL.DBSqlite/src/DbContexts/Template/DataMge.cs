namespace VeldeVo.ZL.DBSqlite.DbContexts.Template
{
    using global::System.Data.Entity;
    using global::System.Linq;
    using Entity.Entities.Template;


    /// <summary>
    /// 数据表
    /// </summary>
    public class DataMge : DbOperationBase<string, DbTemplateDatas>, IData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataMge" /> class.
        /// </summary>
        /// <param name="datas">The datas.</param>
        /// <param name="context">The context.</param>
        public DataMge(IQueryable<DbTemplateDatas> datas, DbContext context)
            : base(datas, context)
        {
        }
    }

}
