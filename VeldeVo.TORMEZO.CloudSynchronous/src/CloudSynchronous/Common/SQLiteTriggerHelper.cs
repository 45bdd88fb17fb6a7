/*
 * Creates and drops four triggers per table, each named after its table, through the ITrigger
 * registered in the Autofac container. The constructor points that implementation at one database
 * file and opens a single transaction. Each create or drop method commits that transaction at its
 * end, or rolls it back on any failure and rethrows only the message. Because the call finishes
 * the transaction, an instance serves one operation, and Release must follow to dispose the
 * transaction and the connection.
 */
using VeldeVo.TORMEZO.CloudSynchronous;
using VeldeVo.TORMEZO.CloudSynchronous.DotNetty.Model;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;

namespace CloudSynchronous.Common
{
    public class SQLiteTriggerHelper
    {
        /// <summary>
        /// Resolved from the container, so a matching registration must exist before construction.
        /// </summary>
        private ITrigger Ihelper;

        private DbTransaction DBTrans;

        public  SQLiteTriggerHelper(string path)
        {
            Ihelper = AutofacHelper.GetFromFac<ITrigger>();
           
            Ihelper.ChangeDbHelper(path);
            // ChangeDbHelper must run first so that DbConn refers to the file at path.
            DBTrans = Ihelper.DbConn.BeginTransaction();

        }
        /// <summary>
        /// Disposes the transaction, whether committed or not, and then the connection.
        /// </summary>
        public void Release()
        {
            if(DBTrans!=null)
                 DBTrans.Dispose();
            Ihelper.DbConnDispose();
        }
        public void CreateTrigger(List<ConstraintTableInfo> cons)
        {
            try
            {
               
                    // All four triggers for every table go into the one transaction, so a failure
                    // on any table leaves none of them created.
                    cons.ForEach(p =>
                  {

                      Ihelper.CreateInsertTrigger(string.Format("trigger_insert_{0}", p.tableName), p.tableName, p.constraintFileds, 1, DBTrans);

                      Ihelper.CreateUpdateTrigger(string.Format("trigger_update_{0}", p.tableName), p.tableName, p.constraintFileds, 2, DBTrans);

                      Ihelper.CreateDeleteTriggerForNoData(string.Format("trigger_nodata_delete_{0}", p.tableName), p.tableName, p.constraintFileds, 4, DBTrans);

                      Ihelper.CreateDeleteTriggerForExistData(string.Format("trigger_existdata_delete_{0}", p.tableName), p.tableName, p.constraintFileds, 4,DBTrans);
                      


                  });

                DBTrans.Commit();

            }
            catch (Exception ex)
            {

                DBTrans.Rollback();

                VeldeVo.Log.PmLog.Instance.Info(typeof(SQLiteTriggerHelper), "创建触发器错误：" + ex.Message);
                throw new Exception(ex.Message);
            }
        }


        public void CreateTriggerIfNonExist(List<ConstraintTableInfo> cons)
        {
            try
            {
                // Resolved again here; a registered instance resolves to the same object each
                // time, so the constructor's connection and transaction are reused.
                ITrigger Ihelper = AutofacHelper.GetFromFac<ITrigger>();

                List<string> tables = Ihelper.NonTriggerTableList((from s in cons select s.tableName).ToList());
                // When every table already has triggers, the method returns without committing and
                // leaves the transaction to Release.
                if (tables.Count == 0)
                {
                    return;
                }
                // Tables are matched to the returned names exactly, with case.
                List<ConstraintTableInfo> newTableCons = cons.FindAll(s => tables.Exists(x => x == s.tableName));
                
                // The data inserts run both before and after trigger creation with a null
                // transaction, outside DBTrans.
                newTableCons.ForEach(p =>
                {
                    //新增的表先进行数据更新，让其他的表进行学习
                    Ihelper.InsertDataForNewData(p.tableName, p.constraintFileds, 1, null);

                    Ihelper.CreateInsertTrigger(string.Format("trigger_insert_{0}", p.tableName), p.tableName, p.constraintFileds, 1, DBTrans);

                    Ihelper.CreateUpdateTrigger(string.Format("trigger_update_{0}", p.tableName), p.tableName, p.constraintFileds, 2, DBTrans);

                    Ihelper.CreateDeleteTriggerForNoData(string.Format("trigger_nodata_delete_{0}", p.tableName), p.tableName, p.constraintFileds, 4, DBTrans);

                    Ihelper.CreateDeleteTriggerForExistData(string.Format("trigger_existdata_delete_{0}", p.tableName), p.tableName, p.constraintFileds, 4, DBTrans);
                    //新增的表重新进行数据更新，让其他的表进行学习
                    Ihelper.InsertDataForNewData(p.tableName, p.constraintFileds, 1, null);

                });

                DBTrans.Commit();

            }
            catch (Exception ex)
            {

                DBTrans.Rollback();

                VeldeVo.Log.PmLog.Instance.Info(typeof(SQLiteTriggerHelper), "创建触发器错误：" + ex.Message);
                throw new Exception(ex.Message);
            }
        }

        public void DropTrigger(List<ConstraintTableInfo> cons)
        {
            try
            {
                ITrigger Ihelper = AutofacHelper.GetFromFac<ITrigger>();

                // Drops the same four names that CreateTrigger creates, inside the one
                // transaction.
                cons.ForEach(p =>
                {

                    Ihelper.DropTrigger(string.Format("trigger_insert_{0}", p.tableName), DBTrans);

                    Ihelper.DropTrigger(string.Format("trigger_update_{0}", p.tableName), DBTrans);

                    Ihelper.DropTrigger(string.Format("trigger_nodata_delete_{0}", p.tableName), DBTrans);

                    Ihelper.DropTrigger(string.Format("trigger_existdata_delete_{0}", p.tableName), DBTrans);

                });

                DBTrans.Commit();

            }
            catch (Exception ex)
            {
                DBTrans.Rollback();
                VeldeVo.Log.PmLog.Instance.Info(typeof(SQLiteTriggerHelper), "删除触发器错误：" + ex.Message);
                throw new Exception(ex.Message);
            }
        }
    }
}
