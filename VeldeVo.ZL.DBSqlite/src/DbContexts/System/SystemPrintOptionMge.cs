using VeldeVo.ZL.Entity.Entities.System;
using System.Data.Entity;
using System.Linq;

namespace VeldeVo.ZL.DBSqlite.DbContexts.System
{
	/// <summary>
	/// 系统打印选项信息操作类
	/// </summary>
	public class SystemPrintOptionMge : DbOperationBase<string, DbSystemPrintOption>, ISystemPrintOption
	{
		/// <summary>
		/// 初始化一个<see cref="SystemPrintOptionMge"/>类型的实例
		/// </summary>
		/// <param name="printoptions">数据信息集合</param>
		/// <param name="context">数据上下文</param>
		public SystemPrintOptionMge(IQueryable<DbSystemPrintOption> printoptions, DbContext context)
			: base(printoptions, context)
		{
		}
	}
}
