using VeldeVo.ZL.Entity.Entities.System;
using System.Data.Entity;
using System.Linq;

namespace VeldeVo.ZL.DBSqlite.DbContexts.System
{
	/// <summary>
	/// 系统规格型号信息操作类
	/// </summary>
	public class SystemSpecMge : DbOperationBase<int, DbSystemSpec>, ISystemSpecMge
	{
		/// <summary>
		/// 初始化一个<see cref="SystemSpecMge"/>类型的实例
		/// </summary>
		/// <param name="spec">数据信息集合</param>
		/// <param name="context">数据上下文</param>
		public SystemSpecMge(IQueryable<DbSystemSpec> spec, DbContext context)
			: base(spec, context)
		{
		}
	}
}
