using VeldeVo.ZL.Entity.Entities.System;
using System.Data.Entity;
using System.Linq;

namespace VeldeVo.ZL.DBSqlite.DbContexts.System
{
	/// <summary>
	/// 系统软件信息操作类
	/// </summary>
	public class SystemSoftInfoMge : DbOperationBase<int, DbSystemSoftInfo>, ISystemSoftInfoMge
	{
		/// <summary>
		/// 初始化一个<see cref="SystemSoftInfoMge"/>类型的实例
		/// </summary>
		/// <param name="area">数据信息集合</param>
		/// <param name="context">数据上下文</param>
		public SystemSoftInfoMge(IQueryable<DbSystemSoftInfo> area, DbContext context)
			: base(area, context)
		{
		}

		/// <summary>
		/// 已经存在的最大值，如果不存在则为0
		/// </summary>
		/// <returns>已经存在的最大值，如果不存在则为0</returns>
		public int GetMaxId()
		{
			// Guards against Max on an empty table, which would fail on the NULL result. An empty
			// table yields 0, so a caller adding 1 gets 1 as the first Id.
			if (_Entities.Count() > 0)
			{
				return _Entities.Max(t => t.Id);
			}
			else
				return 0;
		}
	}
}
