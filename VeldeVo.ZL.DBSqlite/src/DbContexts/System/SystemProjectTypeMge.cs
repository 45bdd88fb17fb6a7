using VeldeVo.ZL.Entity.Entities.System;
using System.Data.Entity;
using System.Linq;

namespace VeldeVo.ZL.DBSqlite.DbContexts.System
{
	/// <summary>
	/// 系统项目类别信息操作类
	/// </summary>
	public class SystemProjectTypeMge : DbOperationBase<int, DbSystemProjectType>, ISystemProjectTypeMge
	{
		/// <summary>
		/// 初始化一个<see cref="SystemProjectTypeMge"/>类型的实例
		/// </summary>
		/// <param name="projectTypes">数据信息集合</param>
		/// <param name="context">数据上下文</param>
		public SystemProjectTypeMge(IQueryable<DbSystemProjectType> projectTypes, DbContext context)
			: base(projectTypes, context)
		{

		}
	}
}
