using VeldeVo.ZL.Entity.Entities.System;
using System.Data.Entity;
using System.Linq;

namespace VeldeVo.ZL.DBSqlite.DbContexts.System
{
	/// <summary>
	/// 系统网点信息操作类
	/// </summary>
	public class SystemAreaMge : DbOperationBase<int, DbSystemArea>, ISystemAreaMge
	{
		/// <summary>
		/// 初始化一个<see cref="SystemAreaMge"/>类型的实例
		/// </summary>
		/// <param name="area">数据信息集合</param>
		/// <param name="context">数据上下文</param>
		public SystemAreaMge(IQueryable<DbSystemArea> area, DbContext context)
			: base(area, context)
		{
		}
	}
}
