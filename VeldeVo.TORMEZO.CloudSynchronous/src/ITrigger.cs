using System.Collections.Generic;
using System.Data.Common;

namespace VeldeVo.TORMEZO.CloudSynchronous
{
    /// <summary>
    /// 业务库变更触发器；由调用方通过 CloudService.RegisterTriggerInterface 注入
    /// </summary>
    public interface ITrigger
    {
        DbConnection DbConn { get; }
        void ChangeDbHelper(string path);
        void DbConnDispose();
        void CreateInsertTrigger(string triggerName, string tableName, List<string> constraintFileds, int operType, DbTransaction trans);
        void CreateUpdateTrigger(string triggerName, string tableName, List<string> constraintFileds, int operType, DbTransaction trans);
        void CreateDeleteTriggerForNoData(string triggerName, string tableName, List<string> constraintFileds, int operType, DbTransaction trans);
        void CreateDeleteTriggerForExistData(string triggerName, string tableName, List<string> constraintFileds, int operType, DbTransaction trans);
        void DropTrigger(string triggerName, DbTransaction trans);
        /// <summary>给出的表中还没有触发器的表</summary>
        List<string> NonTriggerTableList(List<string> tableNames);
        void InsertDataForNewData(string tableName, List<string> constraintFileds, int operType, DbTransaction trans);
    }
}
