using VeldeVo.ZL.Entity.Entities.System;
using System.Data.Entity;
using System.Linq;

namespace VeldeVo.ZL.DBSqlite.DbContexts.System
{
	/// <summary>
	/// 系统高程信息操作类
	/// </summary>
	public class SystemInfoStoreMge : DbOperationBase<string, DbSystemInfoStore>, ISystemInfoStoreMge
	{
		/// <summary>
		/// 初始化一个<see cref="SystemInfoStoreMge"/>类型的实例
		/// </summary>
		/// <param name="infoStores">数据信息集合</param>
		/// <param name="context">数据上下文</param>
		public SystemInfoStoreMge(IQueryable<DbSystemInfoStore> infoStores, DbContext context)
			: base(infoStores, context)
		{
		}
	}
}
