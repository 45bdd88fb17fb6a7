/*
 * Wraps the position-type table in the shared base operations and adds lookups for the largest
 * existing Id or OrderId, returning 0 when the table is empty.
 */
using VeldeVo.ZL.Entity.Entities.System;
using System.Data.Entity;
using System.Linq;

namespace VeldeVo.ZL.DBSqlite.DbContexts.System
{
	/// <summary>
	/// 系统工序类型信息操作类
	/// </summary>
	public class SystemPositionTypeMge : DbOperationBase<int, DbSystemPositionType>, ISystemPositionTypeMge
	{
		/// <summary>
		/// 初始化一个<see cref="SystemPositionTypeMge"/>类型的实例
		/// </summary>
		/// <param name="node">数据信息</param>
		/// <param name="context">数据上下文</param>
		public SystemPositionTypeMge(IQueryable<DbSystemPositionType> node, DbContext context)
			: base(node, context)
		{
		}

		/// <summary>
		/// 已经存在的最大值，如果不存在则为0
		/// </summary>
		/// <returns>已经存在的最大值，如果不存在则为0</returns>
		public int GetMaxId()
		{
			// Max over an empty set of non-nullable ints throws, so the count is checked first;
			// rows with Ids 3 and 7 give 7, and no rows give 0.
			if (_Entities.Count() > 0)
			{
				return _Entities.Max(t => t.Id);
			}
			else
				return 0;
		}

		/// <summary>
		/// 已经存在的排序编号最大值，如果不存在则为0
		/// </summary>
		/// <returns>已经存在的排序编号最大值，如果不存在则为0</returns>
		public int GetMaxOrderId()
		{
			// Same guard as GetMaxId; OrderId values 1, 2 and 5 give 5.
			if (_Entities.Count() > 0)
			{
				return _Entities.Max(t => t.OrderId);
			}
			else
				return 0;
		}
	}
}
