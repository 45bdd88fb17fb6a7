/*
 * Reads undeleted Project_DataInfo rows and sibling nodes. The data queries block on
 * ToListAsync().Result, so callers wait synchronously. GetInspectNodes looks up the node through
 * NodesMge, then queries NodesMge again for its siblings.
 */
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Context;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.Enum;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Linq.Expressions;
using System;
using System.Runtime.CompilerServices;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Project {
	public partial class ProjectDbContext : SqliteContextBase , IProjectMge , ISqliteOperation {
		[ MethodImpl(MethodImplOptions.NoInlining) ]
		public List<DbProjectDatas> GetDatasByProjectId( string projectId ) {
			var sql = "select * from Project_DataInfo where ProjectId = @p0 and  is_delete = 0 ";

			var sqlQuery = Database.SqlQuery<DbProjectDatas>( sql , projectId );

			// Result blocks until the query finishes; a failure surfaces wrapped in an
			// AggregateException.
			return sqlQuery.ToListAsync().Result;
		}

		[ MethodImpl(MethodImplOptions.NoInlining) ]
		public List<DbProjectDatas> GetDelayedDatasByProjectId( List<string> projectIds , FileType dataType ) {
			string sql = "select * from Project_DataInfo where is_delete = 0";
			// Type 1 rows qualify regardless of delayedImplementation; dataType is written into
			// the SQL as its integer value.
			sql += string.Format(" and (( Type = {0} and delayedImplementation = 1) or type = 1) " , (int) dataType);

			//数据补丁
			sql += string.Format(" and length(IfNull(Project_DataInfo.relativePath, '')) > 0 ");

			// An empty list adds no project filter, so matching rows from every project are
			// returned.
			if( projectIds.Count > 0 ) {
				// Each id is single-quoted with inner quotes doubled, e.g. a'b becomes 'a''b'; a
				// null id becomes ''.
				sql += string.Format( " and ProjectId in ( {0} )" , string.Join( "," , projectIds.Select( c => { return "'" + ( c ?? string.Empty ).Replace( "'" , "''" ) + "'"; } ) ) );
			}

			var sqlQuery = Database.SqlQuery<DbProjectDatas>( sql );

			return sqlQuery.ToListAsync().Result;
		}

		[ MethodImpl(MethodImplOptions.NoInlining) ]
		public List<DbProjectNodes> GetInspectNodes( string nodeId ) {
			var node = NodesMge.Get(n => n.NodeId == nodeId ).FirstOrDefault();
			// An unknown nodeId yields an empty list.
			if( node == null ) {
				return new List<DbProjectNodes>();
			}
			// SubSection matches when equal or when either side is empty; the node itself is
			// excluded.
			return NodesMge
					   .Get(n => n.Section == node.Section
					                && (string.IsNullOrEmpty( node.SubSection ) || string.IsNullOrEmpty( n.SubSection ) || n.SubSection == node.SubSection)
					                && n.Subentry == node.Subentry
					                && n.NodeId != node.NodeId
					                && n.ParentId == node.ParentId
					         ).ToList();
		}
	}
}
