/*
 * Runs batch delayed loading over project data files. For each record, the methods resolve the
 * file path, open the file in a CellPack with the "RedCell" IPMCell operator, and pass it to
 * ConfigOper.DelayedLoad.DelayedLoading. BatchPrintDataOper and the first ProcessAll call
 * StaticCommon.ReflashDirBatchDelayed and InitBatchDatas before their loop and ClearBatchDatas
 * after it; the project-id overload of ProcessAll does none of these. Every method drives the
 * ProgressView. The ProcessAll overloads let the user cancel through a delegate that sets a local
 * flag, which turns the result into Error.
 */
using System;
using VeldeVo.ZL.Library;
using VeldeVo.ZL.Library.IO;
using VeldeVo.ZL.Core.AOP;
using VeldeVo.ZL.Cell.WinCell.Base;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.GARTEREL.Controls;
using VeldeVo.ZL.GARTEREL.Controls.CommonControls;
using System.Collections.Generic;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
using VeldeVo.ZL.Service;
using System.IO;
using System.Threading.Tasks;
using VeldeVo.ZL.GARTEREL.Pack;
using VeldeVo.ZL.Service.Configuration.UserConfigService;
using VeldeVo.ZL.Entity.Enum;
using System.Windows;
using VeldeVo.ZL.Bussiness.ConfigOper;
using VeldeVo.ZL.Entity.Models;
using ProjectOper = VeldeVo.ZL.GARTEREL.Pack.ProjectOper;


namespace VeldeVo.ZL.Bussiness
{
    /// <summary>
    /// 报文单元格延迟加载操作服务类
    /// </summary>
    public class CellDelayedLoadService
    {
        /// <summary>
        /// 批量打印时对报文进行计算
        /// </summary>
        /// <param name="projectMge">项目管理类</param>
        /// <param name="list">需要批量计算的过滤数据</param>
        /// <param name="tempPath">报文中间件临时目录</param>
        /// <returns></returns>
        public static TaskExecuteResult BatchPrintDataOper(IProjectMge projectMge, List<ProjectPrintModel> list, out string tempPath)
        {
            ProgressView.ShowTitle("正在批量计算报文...");
            ProgressView.Show("正在批量计算报文......");

            // Each call builds its own folder under TempFiles, named by a new GUID, and hands it
            // back through tempPath, so files from separate batches go to separate folders.
            tempPath = Path.Combine(FileHelper.GetAppPath(), "TempFiles", Guid.NewGuid().ToString());
            if (!Directory.Exists(tempPath)) Directory.CreateDirectory(tempPath);
            // The progress view is closed even when a file operation throws. The exception still
            // reaches the caller, and tempPath has already been assigned by then.
            try
            {
                // A single CellPack and a single operator are reused for every item, unlike the
                // first ProcessAll, which creates a new CellPack for each file.
                CellPack cellPacket = new CellPack();
                var oper = AopClassBuilder.GetInstance().ResolveNamed<IPMCell>("RedCell");
                int i = 0;
                StaticCommon.ReflashDirBatchDelayed();

                ConfigOper.DelayedLoad.InitBatchDatas(projectMge);

                foreach (var item in list)
                {
                    var path = ProjectOper.GetDataPath(projectMge.DbFile, item.CellPath);
                    if (File.Exists(path))
                    {
                        // Items whose data file does not exist are skipped and keep their original
                        // CellPath.
                        var tempDatapath = Path.Combine(tempPath, string.Format("{0}.tmp", Guid.NewGuid()));
                        if (cellPacket.Open(path, oper, false, true))
                        {
                            ConfigOper.DelayedLoad.DelayedLoading(projectMge, cellPacket, item.DataId, item.ProjectId, true);
                        }
                        // The copy is taken after delayed loading has run, and it is made even
                        // when Open returned false. Every item whose source file exists therefore
                        // ends up pointing at a copy inside tempPath.
                        File.Copy(path, tempDatapath);
                        item.CellPath = tempDatapath;
                    }
                    i++;
                    // The counter includes skipped items, so after the third of ten items the bar
                    // shows SetProgress(3, 10).
                    ProgressView.SetProgress(i, list.Count);
                }

                ConfigOper.DelayedLoad.ClearBatchDatas();
            }
            finally
            {
                ProgressView.Close();
            }

            return TaskExecuteResult.OK;
        }

        /// <summary>
        /// 文件批量计算入口
        /// </summary>
        /// <param name="projectMge"></param>
        public static TaskExecuteResult ProcessAll(IProjectMge projectMge)
        {
            bool cancelFlag = false;
            ProgressView.Show("正在批量计算报文...");
            // A null result from GetAllDelayedLoadDatas is treated as an empty list, which returns
            // OK without processing anything.
            var allNodes = projectMge.GetAllDelayedLoadDatas() ?? new List<DbProjectTreeNode>();
            if (allNodes.Count == 0)
            {
                return TaskExecuteResult.OK;
            }
            cancelFlag = false;

            // The loop runs inside Dispatcher.Invoke on the UI thread and this method waits for
            // it, so the check of cancelFlag below sees whether the user cancelled through the
            // progress view (its cancel button runs on the splash screen's own thread).
            Application.Current.Dispatcher.Invoke(() =>
            {
                ProgressView.Show("正在批量计算报文......");
                ProgressView.SetCancelDelegete(() =>
                {
                    cancelFlag = true;
                });

                CellPack cellPacket = new CellPack();
                int i = 0;
                StaticCommon.ReflashDirBatchDelayed();

                ConfigOper.DelayedLoad.InitBatchDatas(projectMge);

                foreach (var n in allNodes)
                {
                    if (cancelFlag) break;

                    //计算方法
                    var path = ProjectOper.GetDataPath(projectMge.DbFile, n.CellPath);
                    if (File.Exists(path))
                    {
                        // A fresh CellPack and operator are created for each node. The pack is
                        // disposed and a collection is forced only when DelayedLoading returns
                        // true.
                        cellPacket = new CellPack();
                        var oper = AopClassBuilder.GetInstance().ResolveNamed<IPMCell>("RedCell");
                        if (cellPacket.Open(path, oper, false, true))
                        {
                            //执行延迟加载
                            if (ConfigOper.DelayedLoad.DelayedLoading(projectMge, cellPacket, n.DataId, n.ProjectId, true))
                            {
                                cellPacket.Dispose();
                                cellPacket = null;
                                GC.Collect();
                            }
                        }
                    }

                    i++;
                    // The caption shows the count done against the total, for example "3/10",
                    // followed by the text from Functions.RemainMessage.
                    ProgressView.SetCaption(i + "/" + allNodes.Count + Functions.RemainMessage(allNodes.Count, i));
                    ProgressView.SetProgress(i, allNodes.Count);
                }

                ConfigOper.DelayedLoad.ClearBatchDatas();
                // The cancel button is hidden once the loop ends, whether it finished or broke on
                // cancel.
                ProgressView.SetBtnCancelVisibility(Visibility.Hidden);
            });
            if (!cancelFlag)
            { return TaskExecuteResult.OK; }
            else
            {
                // Error here means the user cancelled. Nodes processed before the cancel stay
                // processed.
                return TaskExecuteResult.Error;
            }
        }

        /// <summary>
        /// 文件批量计算入口
        /// </summary>
        /// <param name="projectMge"></param>
        /// <param name="projectIds"></param>
        public static TaskExecuteResult ProcessAll(IProjectMge projectMge, List<string> projectIds)
        {
            bool cancelFlag = false;

            // Maps each data record to the project id it was fetched for. Projects are queried one
            // at a time so each record keeps its own id. Dictionary.Add throws if the same key is
            // returned twice.
            Dictionary<DbProjectDatas, string> allNodes = new Dictionary<DbProjectDatas, string>();
            foreach (var m in projectIds)
            {
                foreach (var n in projectMge.GetDelayedDatasByProjectId(new List<string>() { m }, FileType.DbPath))
                {
                    allNodes.Add(n, m);
                }
            }
            if (allNodes.Count == 0)
            {
                return TaskExecuteResult.OK;
            }
            cancelFlag = false;
            ProgressView.ShowTitle("正在批量计算报文(请不要操作数据)...");
            ProgressView.Show("正在批量计算报文......");
            try
            {
                ProgressView.SetCancelDelegete(() =>
                {
                    cancelFlag = true;
                });

                CellPack cellPacket = new CellPack();
                var oper = AopClassBuilder.GetInstance().ResolveNamed<IPMCell>("RedCell");
                int i = 0;

                foreach (var n in allNodes.Keys)
                {
                    if (cancelFlag) break;

                    //计算方法
                    var path = ProjectOper.GetDataPath(projectMge.DbFile, n.CellPath);
                    // The && short-circuits, so Open is only attempted on files that exist.
                    if (File.Exists(path) && cellPacket.Open(path, oper, false, true))
                    {
                        //执行延迟加载
                        ConfigOper.DelayedLoad.DelayedLoading(projectMge, cellPacket, n.Id, allNodes[n], false);
                    }
                    i++;
                    // The progress bar is updated only on every 20th item. With 45 items it moves
                    // at 20 and 40, and the view closes without showing 45/45.
                    if (i % 20 == 0)
                        ProgressView.SetProgress(i, allNodes.Count);
                }
            }
            finally
            {
                ProgressView.Close();
            }

            if (!cancelFlag)
            { return TaskExecuteResult.OK; }
            else
            { return TaskExecuteResult.Error; }
        }
    }
}
