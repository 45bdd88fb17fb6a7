using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace VeldeVo.TORMEZO.CloudSynchronous
{
    /// <summary>
    /// 业务库数据访问；由调用方通过 CloudService.RegisterDalInterface 注入
    /// </summary>
    public interface IDal
    {
        DbConnection DbConn { get; }
        void StartConnection(string path);
        void DbConnDispose();
        List<string> GetAllTables();
        /// <summary>有本地变更记录的表</summary>
        List<string> GetUpdateTable();
        /// <summary>列序号 => 列名</summary>
        Dictionary<int, string> GetTableInfo(string tableName);
        /// <summary>唯一或主键索引的列序号 => 列名</summary>
        Dictionary<int, string> GetUniqueOrPrimaryIndexInfo(string tableName);
        /// <summary>本地变更记录（列 DataKey）</summary>
        DataTable GetUpdateDataRec(string tableName, DbTransaction trans);
        /// <summary>本地已存在的行（列 DataKey）</summary>
        DataTable GetUpdateData(string tableName, List<List<object>> data, List<string> constraintFileds, List<string> columns, DbTransaction trans);
        void SetNewData(string tableName, List<string> columns, List<List<object>> data, DbTransaction trans);
        void SetModifyData(string tableName, List<string> constraintFileds, List<string> columns, List<List<object>> data, DbTransaction trans);
        void SetRemoveData(string tableName, List<string> constraintFileds, List<string> dataKeys, DbTransaction trans);
        void ClearUpdateDataRec();
        bool IntegrityCheck();
        DataTable GetModifyData(string tableName, List<string> fields, List<string> constraintFileds, int operType, int pageSize, int page, DbTransaction trans);
        List<string> GetRemoveData(string tableName, int operType, int pageSize, int page, DbTransaction trans);
    }
}
