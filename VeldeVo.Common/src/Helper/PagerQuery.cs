/*
 * Builds SQL text for paged queries and their row counts from clause strings the caller sets,
 * choosing a dialect from the DBType app setting. Callers fill the clause properties, PageIndex
 * and PageSize, then call GenerateSql, GenerateCountSql or GenerateSqlIncludeTotalRecords. Each
 * public method switches on the setting and hands off to a private builder for that dialect; an
 * unknown or missing value falls back to the SQL2005 form. SQL2000 and Access share builders, and
 * so do SQLite and MySQL. Clause strings are pasted into the SQL as given, and the content
 * builders overwrite an empty SelectClause or SortClause, so those properties can change after a
 * call.
 */
using System;
using System.Linq;
using System.Text;
using System.Configuration;

namespace VeldeVo.Common.Helper
{
    /// <summary>
    /// 分页查询工具
    /// </summary>
    public class PagerQuery
    {
        /// <summary>
        /// Static, so it is read once for the whole process and shared by every instance. A missing
        /// key gives null, which matches no case, so each switch takes its default SQL2005 branch.
        /// </summary>
        private static string _DBType = ConfigurationManager.AppSettings["DBType"];
        /// <summary>
        /// PageIndex is 1-based in every paging formula below. A value of 0 or less selects the
        /// unpaged branch in the SQL2005 and SQL2000 builders.
        /// </summary>
        private int _pageIndex;
        private string _pk;
        private string _fromClause;
        private string _groupClause;
        private string _selectClause;
        private string _sortClause;
        private int _pageSize = 20;
        /// <summary>
        /// The constructor creates this, so the WhereClause.Length checks in the builders work on a
        /// fresh instance. A caller who assigns null through the setter makes those checks throw.
        /// </summary>
        private StringBuilder _whereClause;

        public PagerQuery() { _whereClause = new StringBuilder(); }

        public string PK
        {
            get { return _pk; }
            set { _pk = value; }
        }

        public string SelectClause
        {
            get { return _selectClause; }
            set { _selectClause = value; }
        }

        public string FromClause
        {
            get { return _fromClause; }
            set { _fromClause = value; }
        }

        public StringBuilder WhereClause
        {
            get { return _whereClause; }
            set { _whereClause = value; }
        }

        public string GroupClause
        {
            get { return _groupClause; }
            set { _groupClause = value; }
        }

        public string SortClause
        {
            get { return _sortClause; }
            set { _sortClause = value; }
        }

        public int PageIndex
        {
            get { return _pageIndex; }
            set { _pageIndex = value; }
        }

        public int PageSize
        {
            get { return _pageSize; }
            set { _pageSize = value; }
        }

        /// <summary>
        /// 日期过滤条件
        /// </summary>
        public DateTime DateFilter = DateTime.MinValue;

        /// <summary>
        /// 获取缓存的Key
        /// </summary>
        /// <returns></returns>
        public string GetCacheKey()
        {
            // Only the five clause texts go into the key. PK, PageIndex, PageSize and DateFilter
            // are left out, so queries that differ only in those values produce the same key.
            return string.Format("Pager-SC:{0}-FC:{1}-WC:{2}-GC:{3}-SC:{4}", new object[] { SelectClause, FromClause, WhereClause, GroupClause, SortClause });
        }

        /// <summary>
        /// 生成统计数sql语句
        /// </summary>
        /// <returns></returns>
        public string GenerateCountSql()
        {
            string sql = string.Empty;
            // The comparison is exact and case-sensitive, so a value such as "sqlite" falls to the
            // SQL2005 default.
            switch (_DBType)
            {
                case "SQL2005":
                    sql = GenerateCountSql_SQL2005();
                    break;
                case "SQL2000":
                    sql = GenerateCountSql_SQL2000();
                    break;
                case "Access":
                    sql = GenerateCountSql_Access();
                    break;
                case "SQLite":
                    sql = GenerateCountSql_SQLite();
                    break;
                case "MySQL":
                    sql = GenerateCountSql_MySQL();
                    break;
                default:
                    sql = GenerateCountSql_SQL2005();
                    break;
            }
            return sql;
        }

        /// <summary>
        /// 查询总数SQL生成处理(SQL2005数据库)
        /// </summary>
        /// <returns>返回生成好的SQL语句</returns>
        private string GenerateCountSql_SQL2005()
        {
            StringBuilder orgClause = new StringBuilder();

            // The shared tail has the shape " from F where 1=1 W group by G". The where and group
            // parts are added only when their clause is non-empty.
            orgClause.AppendFormat(" from {0}", FromClause);
            // WhereClause follows "where 1=1" directly, so its contents are expected to begin with
            // a connector such as "and ...".
            if (WhereClause.Length > 0) orgClause.AppendFormat(" where 1=1 {0}", this.WhereClause);
            if (!string.IsNullOrEmpty(GroupClause)) orgClause.AppendFormat(" group by {0}", this.GroupClause);

            string orgSql = string.Empty;
            orgSql = string.Format("Select count(0) {0}", orgClause);

            // With grouping, a plain count(0) returns one count per group. The grouped query is
            // therefore wrapped in a WITH t block and its rows are counted. For example, 3 groups
            // give a single row holding 3.
            if (!string.IsNullOrEmpty(GroupClause))
            {
                orgSql = string.Format("Select count(0) as counts {0}", orgClause);
                orgSql = string.Format("With t as ({0}) Select count(0) from t;", orgSql);
            }

            return orgSql;
        }

        /// <summary>
        /// 查询总数SQL生成处理(SQL2000数据库)
        /// </summary>
        /// <returns>返回生成好的SQL语句</returns>
        private string GenerateCountSql_SQL2000()
        {
            // Returns exactly the SQL2005 text, including the WITH wrapper when GroupClause is
            // set.
            return GenerateCountSql_SQL2005();
        }

        /// <summary>
        /// 查询总数SQL生成处理(Access数据库)
        /// </summary>
        /// <returns>返回生成好的SQL语句</returns>
        private string GenerateCountSql_Access()
        {
            return GenerateCountSql_SQL2005();
        }


        /// <summary>
        /// 查询总数SQL生成处理(SQLite数据库)
        /// </summary>
        /// <returns></returns>
        private string GenerateCountSql_SQLite()
        {
            StringBuilder orgClause = new StringBuilder();
            orgClause.AppendFormat(" from {0}", FromClause);
            if (WhereClause.Length > 0) orgClause.AppendFormat(" where 1=1 {0}", this.WhereClause);
            if (!string.IsNullOrEmpty(GroupClause)) orgClause.AppendFormat(" group by {0}", this.GroupClause);

            string orgSql = string.Empty;
            // Has no wrapper for grouping. With GroupClause set, this yields one count row per
            // group.
            orgSql = string.Format("Select count(*) {0}", orgClause);
            return orgSql;
        }


        /// <summary>
        /// 查询总数SQL生成处理(MySQL数据库)
        /// </summary>
        /// <returns></returns>
        private string GenerateCountSql_MySQL()
        {
            return GenerateCountSql_SQLite();
        }


        /// <summary>
        /// 生成计入总数的sql语句
        ///
        /// 如果是按天分组统计的时候，pk需要指定为groupByDate
        /// </summary>
        /// <returns></returns>
        public string GenerateSqlIncludeTotalRecords()
        {
            string sql = string.Empty;
            switch (_DBType)
            {
                case "SQL2005":
                    sql = GenerateSqlIncludeTotalRecords_SQL2005();
                    break;
                case "SQL2000":
                    sql = GenerateSqlIncludeTotalRecords_SQL2000();
                    break;
                case "Access":
                    sql = GenerateSqlIncludeTotalRecords_Access();
                    break;
                case "SQLite":
                    sql = GenerateSqlIncludeTotalRecords_SQLite();
                    break;
                case "MySQL":
                    sql = GenerateSqlIncludeTotalRecords_MySQL();
                    break;
                default:
                    sql = GenerateSqlIncludeTotalRecords_SQL2005();
                    break;
            }
            return sql;
        }

        /// <summary>
        /// 生成计入总数的sql语句(SQL2005数据库)
        /// </summary>
        /// <returns></returns>
        private string GenerateSqlIncludeTotalRecords_SQL2005()
        {
            StringBuilder orgClause = new StringBuilder();

            #region 初始化检查
            // These assignments persist on the instance. After any content builder runs, an empty
            // SortClause stays equal to PK for later calls.
            if (String.IsNullOrEmpty(SelectClause)) SelectClause = "*";
            if (String.IsNullOrEmpty(SortClause)) SortClause = PK;
            #endregion

            #region 基础数据计算
            // This is the 1-based first row number of the page. For PageIndex 3 and PageSize 20:
            // (3-1)*20+1 = 41, and the page spans rows 41 to 60.
            int startIndex = (PageIndex - 1) * PageSize + 1;
            orgClause.AppendFormat(" from {0}", FromClause);
            if (WhereClause.Length > 0) orgClause.AppendFormat(" where 1=1 {0}", this.WhereClause);
            if (!string.IsNullOrEmpty(GroupClause)) orgClause.AppendFormat(" group by {0}", this.GroupClause);

            // Unlike GenerateCountSql_SQL2005, this count has no WITH wrapper when GroupClause is
            // set.
            string countSql = String.Format("Select count(0) {0};", orgClause);
            #endregion

            #region 数据条目
            // Rows are numbered in SortClause order, and the number is exposed as row_number.
            // SelectClause follows a comma, so the default "*" becomes "row_number,*".
            string sql = String.Format("WITH t AS (SELECT ROW_NUMBER() OVER(ORDER BY {0}) as row_number,{1}{2}) ", SortClause,SelectClause, orgClause);
            if (PageIndex > 0 && PageSize > 0)
            {
                sql += String.Format(" Select * from t where row_number BETWEEN {0} and {1} ", startIndex, startIndex + PageSize - 1);
            }
            else
            {
                // The unpaged branch takes the first PageSize rows when PageSize is positive, and
                // all rows otherwise.
                sql += " select ";
                if (PageSize > 0) sql += String.Format(" top {0}", PageSize);
                sql += " * ";
                sql += " from t";
            }
            sql += " order by row_number ;";
            #endregion

            // Both statements go out as one batch, giving two result sets: first the page rows,
            // then the count.
            return sql + countSql ;
        }
        /// <summary>
        /// 生成计入总数的sql语句(SQL2000数据库)
        /// </summary>
        /// <returns></returns>
        private string GenerateSqlIncludeTotalRecords_SQL2000()
        {
            StringBuilder orgClause = new StringBuilder();

            if (String.IsNullOrEmpty(SelectClause)) SelectClause = "*";
            if (String.IsNullOrEmpty(SortClause)) SortClause = PK;

            orgClause.AppendFormat(" from {0}", FromClause);
            if (WhereClause.Length > 0) orgClause.AppendFormat(" where 1=1 {0}", this.WhereClause);
            if (!string.IsNullOrEmpty(GroupClause)) orgClause.AppendFormat(" group by {0}", this.GroupClause);

            string countSql = String.Format("Select count(0) {0};", orgClause);

            string sql = string.Empty;
            if (PageIndex > 0 && PageSize > 0)
            {
                // Skips the first (PageIndex-1)*PageSize PK values in SortClause order, then takes
                // the top PageSize rows. For page 3 of size 20, this excludes the first 40 keys.
                // PK must name a column of FromClause, and this page query does not use
                // GroupClause.
                sql = String.Format("select top {0} {1} from {2} where {3} not in (select top {4} {3} from {2} where 1=1 {5} order by {6}) {5} order by {6};", PageSize, SelectClause, FromClause, PK, (PageIndex - 1) * PageSize, WhereClause, SortClause);
            }
            else
            {
                sql += "select ";
                if (PageSize > 0) sql += String.Format(" top {0}", PageSize);
                // The unpaged form keeps the same ordering and applies top only when PageSize is
                // positive.
                sql += String.Format(" {0} from {1} where 1=1 {2} order by {3};", SelectClause, FromClause, WhereClause, SortClause);
            }
            return sql + countSql;
        }
        /// <summary>
        /// 生成计入总数的sql语句(Access数据库)
        /// </summary>
        /// <returns></returns>
        private string GenerateSqlIncludeTotalRecords_Access()
        {
            // Access uses the same top / not in form as SQL2000.
            return GenerateSqlIncludeTotalRecords_SQL2000();
        }

        /// <summary>
        /// 生成计入总数的sql语句(SQLite数据库)
        /// </summary>
        /// <returns></returns>
        private string GenerateSqlIncludeTotalRecords_SQLite()
        {
            StringBuilder orgClause = new StringBuilder();

            #region 初始化检查
            if (String.IsNullOrEmpty(SelectClause)) SelectClause = "*";
            if (String.IsNullOrEmpty(SortClause)) SortClause = PK;
            #endregion

            #region 基础数据计算
            // This offset is 0-based, unlike the SQL2005 row number. For PageIndex 3 and PageSize
            // 20, "limit 40,20" skips 40 rows and returns the next 20. There is no unpaged branch,
            // so PageIndex 0 gives an offset of -PageSize.
            int startIndex = (PageIndex - 1) * PageSize;
            orgClause.AppendFormat(" from {0}", FromClause);
            if (WhereClause.Length > 0) orgClause.AppendFormat(" where 1=1 {0}", this.WhereClause);
            if (!string.IsNullOrEmpty(GroupClause)) orgClause.AppendFormat(" group by {0}", this.GroupClause);

            string countSql = String.Format("Select count(*) {0};", orgClause);
            #endregion

            #region 数据条目
            // Uses the "limit offset,count" form, which both SQLite and MySQL accept. That is why
            // the MySQL builder reuses this one.
            string sql = String.Format(@"SELECT {0}{1} order by {2} limit {3},{4};", SelectClause, orgClause, SortClause, startIndex, PageSize);            
            #endregion

            // Like the SQL2005 version, this returns two statements: the page first, then the
            // count.
            return sql + countSql;
        }

        /// <summary>
        /// 生成计入总数的sql语句(MySQL数据库)
        /// </summary>
        /// <returns></returns>
        private string GenerateSqlIncludeTotalRecords_MySQL()
        {
            return GenerateSqlIncludeTotalRecords_SQLite();
        }

        /// <summary>
        /// 生成内容的sql语句
        /// 如果是按天分组统计的时候，pk需要指定为groupByDate
        /// </summary>
        /// <returns></returns>
        public string GenerateSql()
        {
            string sql = string.Empty;
            switch (_DBType)
            {
                case "SQL2005":
                    sql = GenerateSql_SQL2005();
                    break;
                case "SQL2000":
                    sql = GenerateSql_SQL2000();
                    break;
                case "Access":
                    sql = GenerateSql_Access();
                    break;
                case "SQLite":
                    sql = GenerateSql_SQLite();
                    break;
                case "MySQL":
                    sql = GenerateSql_MySQL();
                    break;
                default:
                    sql = GenerateSql_SQL2005();
                    break;
            }
            return sql;
        }

        /// <summary>
        /// 生成内容的sql语句(SQL2005数据库)
        /// </summary>
        /// <returns></returns>
        private string GenerateSql_SQL2005()
        {
            StringBuilder orgClause = new StringBuilder();

            #region 初始化检查
            if (String.IsNullOrEmpty(SelectClause)) SelectClause = "*";
            if (String.IsNullOrEmpty(SortClause)) SortClause = PK;
            #endregion

            #region 基础数据计算
            int startIndex = (PageIndex - 1) * PageSize + 1;
            orgClause.AppendFormat(" from {0}", FromClause);
            if (WhereClause.Length > 0) orgClause.AppendFormat(" where 1=1 {0}", this.WhereClause);
            if (!string.IsNullOrEmpty(GroupClause)) orgClause.AppendFormat(" group by {0}", this.GroupClause);
            #endregion

            #region 数据条目
            // Same WITH/ROW_NUMBER construction as the builder that includes totals.
            string sql = String.Format("WITH t AS (SELECT ROW_NUMBER() OVER(ORDER BY {0}) as row_number,{1}{2}) ", SortClause, SelectClause, orgClause);
            if (PageIndex > 0 && PageSize > 0)
            {
                sql += String.Format(" Select * from t where row_number BETWEEN {0} and {1} ", startIndex, startIndex + PageSize - 1);
            }
            else
            {
                sql += " select ";
                if (PageSize > 0) sql += String.Format(" top {0}", PageSize);
                sql += " * ";
                sql += " from t";
            }
            #endregion

            // No outer "order by row_number" is appended here, unlike
            // GenerateSqlIncludeTotalRecords_SQL2005.
            return sql;
        }
        /// <summary>
        /// 生成内容的sql语句(SQL2000数据库)
        /// </summary>
        /// <returns></returns>
        private string GenerateSql_SQL2000()
        {
            if (String.IsNullOrEmpty(SelectClause)) SelectClause = "*";
            if (String.IsNullOrEmpty(SortClause)) SortClause = PK;

            string sql = string.Empty;
            if (PageIndex > 0 && PageSize > 0)
            {
                // Same top / not in paging as GenerateSqlIncludeTotalRecords_SQL2000, without the
                // trailing count statement.
                sql = String.Format("select top {0} {1} from {2} where {3} not in (select top {4} {3} from {2} where 1=1 {5} order by {6}) {5} order by {6};", PageSize, SelectClause, FromClause, PK, (PageIndex - 1) * PageSize, WhereClause, SortClause);
            }
            else
            {
                sql += "select ";
                if (PageSize > 0) sql += String.Format(" top {0}", PageSize);
                sql += String.Format(" {0} from {1} where 1=1 {2} order by {3};", SelectClause, FromClause, WhereClause, SortClause);
            }
            return sql;
        }
        /// <summary>
        /// 生成内容的sql语句(Access数据库)
        /// </summary>
        /// <returns></returns>
        private string GenerateSql_Access()
        {
            return GenerateSql_SQL2000();
        }

        /// <summary>
        /// 生成内容的sql语句(SQLite数据库)
        /// </summary>
        /// <returns></returns>
        private string GenerateSql_SQLite()
        {
            StringBuilder orgClause = new StringBuilder();

            #region 初始化检查
            if (String.IsNullOrEmpty(SelectClause)) SelectClause = "*";
            if (String.IsNullOrEmpty(SortClause)) SortClause = PK;
            #endregion

            #region 基础数据计算
            int startIndex = (PageIndex - 1) * PageSize;
            orgClause.AppendFormat(" from {0}", FromClause);
            if (WhereClause.Length > 0) orgClause.AppendFormat(" where 1=1 {0}", this.WhereClause);
            if (!string.IsNullOrEmpty(GroupClause)) orgClause.AppendFormat(" group by {0}", this.GroupClause);
            #endregion

            #region 数据条目
            // Same offset arithmetic as the SQLite builder that includes totals: page 2 of size 10
            // gives "limit 10,10".
            string sql = String.Format(@"SELECT {0}{1} order by {2} limit {3},{4};", SelectClause, orgClause, SortClause, startIndex, PageSize);
            #endregion

            return sql;
        }

        /// <summary>
        /// 生成内容的sql语句(MySQL数据库)
        /// </summary>
        /// <returns></returns>
        private string GenerateSql_MySQL()
        {
            return GenerateSql_SQLite();
        }
    }
}
