/*
 * Builds one summary model per project tree node, either on worker threads or sequentially.
 * DoSubentryReadCell resets the shared state and fills _QueueDb with one descriptor per node, then
 * calls the base class's MultiThreadEventTwo. The producer side opens each descriptor's cell pack
 * and moves it onto _Queue. The consumer side takes items from _Queue, loads each node's stored
 * cell data and parses its JSON settings into a model. Producer progress and failures reach the
 * consumers through a counter, a finish flag and a first-error field. DoSubentryReadCellExt does
 * the same work on the calling thread, with no queues.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Web;
using DevExpress.XtraPrinting.Native;
using VeldeVo.ZL.Bussiness.ConfigOper;
using VeldeVo.ZL.Cell.WinCell.Base;
using VeldeVo.ZL.Core.AOP;
using VeldeVo.ZL.Core.Log;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Objects;
using VeldeVo.ZL.Objects.Convert;
using VeldeVo.ZL.GARTEREL.Pack;
using VeldeVo.ZL.GARTEREL.Pack.ConfigOper;
using VeldeVo.ZL.Service;
using ProjectOper = VeldeVo.ZL.GARTEREL.Pack.ProjectOper;

namespace VeldeVo.ZL.Bussiness.CellSummary
{
    public class ThreadSubentry : ThreadBaseSummary
    {
        /// <summary>
        /// Each lock guards only its own property, so that property's reads and writes each happen
        /// under a lock.
        /// </summary>
        private object countLock = new object();
        private object finishLock = new object();
        /// <summary>
        /// Held around each whole dequeue, open and enqueue step, so only one pack is opened at a
        /// time however many producers run.
        /// </summary>
        private object dbQueueLock = new object();
        /// <summary>
        /// Static, so it is shared by every instance, and each new instance replaces it for all of
        /// them.
        /// </summary>
        private static IProjectMge ProjectMge;
        private List<SummarySubentryModel> _slists;
        /// <summary>
        /// Holds opened items waiting for consumers; it is created once in the constructor and
        /// reused across calls.
        /// </summary>
        private ConcurrentQueue<SummaryCellData> _Queue;

        private ConcurrentQueue<SummaryCellData> _QueueDb;
        /// <summary>
        /// The producer compares CurEnQueueDbCount against this total to decide that every node has
        /// been enqueued.
        /// </summary>
        private int _NeedEnQueueDbCount;
        private int _CurEnQueueDbCount;
        /// <summary>
        /// Consumers keep looping while this is false or _Queue still has items; it becomes true
        /// when every item is enqueued or when a producer fails.
        /// </summary>
        private bool _FinishEnQueue;
        /// <summary>
        /// Only the first error is kept, because CompareExchange sets it only while it is still
        /// null.
        /// </summary>
        private Exception _WorkError;

        /// <summary>
        /// CurEnQueueDbCount++ takes countLock once to read and again to write, so the increment as
        /// a whole is not atomic; in ProducerWork it runs inside dbQueueLock.
        /// </summary>
        private int CurEnQueueDbCount
        {
            get
            {
                lock (countLock)
                {
                    return _CurEnQueueDbCount;
                }
            }
            set
            {
                lock (countLock)
                {
                    _CurEnQueueDbCount = value;
                }
            }
        }

        private bool FinishEnQueue
        {
            get
            {
                lock (finishLock)
                {
                    return _FinishEnQueue;
                }
            }
            set
            {
                lock (finishLock)
                {
                    _FinishEnQueue = value;
                }
            }
        }

        public ThreadSubentry(IProjectMge projectMge)
        {
            ProjectMge = projectMge;
            FinishEnQueue = false;
            _Queue = new ConcurrentQueue<SummaryCellData>();
        }

        /// <summary>
        /// An empty node array gives a count of 0, so the producer loop never runs, 0 equals 0, and
        /// the finish flag is set at once.
        /// </summary>
        public List<SummarySubentryModel> DoSubentryReadCell(DbProjectNodes[] subentrySummaryCellNodes, string subSectionNodeName)
        {
            _NeedEnQueueDbCount = subentrySummaryCellNodes.Count();
            CurEnQueueDbCount = 0;
            FinishEnQueue = false;
            _QueueDb = new ConcurrentQueue<SummaryCellData>();
            _slists = new List<SummarySubentryModel>();
            _WorkError = null;

            for (int i = 0; i < _NeedEnQueueDbCount; i++)
            {
                // Every descriptor gets its own resolved IPMCell and its own new CellPack.
                IPMCell cell = AopClassBuilder.GetInstance().ResolveNamed<IPMCell>("win");
                CellPack pack = new CellPack();
                var item = ProjectMge.GetTreeNode(subentrySummaryCellNodes[i].Id);
                string path = ProjectOper.GetDataPath(ProjectMge.DbFile, item.CellPath);

                // Id keeps the node's 1-based position, so the third node gets 3, whatever order
                // consumers add results in.
                _QueueDb.Enqueue(new SummaryCellData()
                {
                    Id = (i + 1),
                    CellPack = pack,
                    PMCell = cell,
                    Name = subSectionNodeName,
                    Path = path,
                    DataId = item.DataId,
                    DataUpdateType = item.DataUpdateType,
                    ProjectId = item.ProjectId
                });
            }
            MultiThreadEventTwo(3, 1);
            // This check runs after MultiThreadEventTwo returns, so errors recorded by producer or
            // consumer code are raised here.
            if (_WorkError != null)
            {
                throw new Exception(_WorkError.Message, _WorkError);
            }

            return _slists;
        }

        /// <summary>
        /// If another thread takes the last item after the IsEmpty check, TryDequeue fails and the
        /// loop checks again.
        /// </summary>
        public override void ProducerWork(object state)
        {
            while (!_QueueDb.IsEmpty && !FinishEnQueue)
            {
                SummaryCellData summaryCellData = null;
                try
                {
                    lock (dbQueueLock)
                    {
                        if (_QueueDb.TryDequeue(out summaryCellData))
                        {
                            if (summaryCellData != null)
                            {
                                summaryCellData.CellPack.Open(summaryCellData.Path, summaryCellData.PMCell, false, true);
                                // Delayed loading runs only for a positive update type, and only
                                // after the pack has been opened.
                                if(summaryCellData.DataUpdateType>0)
                                {
                                    PmLogFactory.Instance.Info("调用通用接口完成数据延时填报,WaterMarkPath" +
                                 summaryCellData.Path.ToString());
                                    DelayedLoad.DelayedLoading(ProjectMge, summaryCellData.CellPack,
                                    summaryCellData.DataId, summaryCellData.ProjectId, false);
                                }
                                _Queue.Enqueue(summaryCellData);
                                // The count goes up only after the item is visible on _Queue.
                                CurEnQueueDbCount++;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failed sheet ends the run for every thread; the error is passed to the caller.
                    PmLogFactory.Instance.Fatal(summaryCellData?.Path + "[ProducerWork Exception]:" + ex.Message, ex);
                    Interlocked.CompareExchange(ref _WorkError, ex, null);
                    // Setting the flag stops the other producers, while consumers still drain
                    // whatever is queued.
                    FinishEnQueue = true;
                }
            }

            // When five nodes were all enqueued, 5 equals 5 and the finish flag is set. After a
            // failure the flag is already true.
            if (CurEnQueueDbCount == _NeedEnQueueDbCount)
            {
                FinishEnQueue = true;
            }
            ((MutipleThreadResetEvent)state).SetOne();
        }

        public override void ComsumerWork(object state)
        {
            // The loop exits only when producers are finished and _Queue is empty. An empty queue
            // costs a 10 ms sleep instead of a busy spin.
            while (!FinishEnQueue || !_Queue.IsEmpty)
            {
                if (_Queue.IsEmpty)
                {
                    Thread.Sleep(10);
                }

                SummaryCellData summaryCellData = null;
                if (_Queue.TryDequeue(out summaryCellData))
                {
                    try
                    {
                        #region 根据单元格数据提取摘要(提取摘要单元格的JSON设置信息)
                        if (summaryCellData != null)
                        {
                            // If no stored entry is found for the DataId, the data is null and
                            // GetSummarySubentryModel returns a model with unset fields.
                            var summaryData = ProjectMge.DatasMge.Get(summaryCellData.DataId.ToString());
                            string data = summaryData?.CellData;
                            SummarySubentryModel summary = GetSummarySubentryModel(data);
                            summary.Id = summaryCellData.Id;
                            summary.SubSectionName = summaryCellData.Name;
                            _slists.Add(summary);
                        }
                        #endregion
                    }
                    catch (Exception ex)
                    {
                        // The log keeps the message and stack; the exception passed to the caller
                        // carries the pack file name with the original as inner exception.
                        PmLogFactory.Instance.Fatal(summaryCellData.CellPack.Packfile + "[ComsumerWork Exception]:" + ex.Message, ex);
                        // A consumer failure does not set the finish flag, so the remaining items
                        // are still processed before the caller sees the error.
                        Interlocked.CompareExchange(ref _WorkError, new Exception(summaryCellData.CellPack.Packfile, ex), null);
                    }
                    summaryCellData = null;
                }
            }
            ((MutipleThreadResetEvent)state).SetOne();
        }

        /// <summary>
        /// Non-empty data is deserialized into a list of configs, and each field takes the Content
        /// of the first entry with the matching ConfigName. For example, JSON containing only
        /// "result" fills Result and leaves the other three fields as string.Empty.
        /// </summary>
        private SummarySubentryModel GetSummarySubentryModel(string cellData)
        {
            SummarySubentryModel summary = new SummarySubentryModel(); ;
            if (!string.IsNullOrEmpty(cellData))
            {
                List<CellDataConfig> cellDataConfigModels = Converter<List<CellDataConfig>>.JsonDeserialize(cellData);
                summary.SubentryName = cellDataConfigModels.FirstOrDefault(m => m.ConfigName == "subentry_name")?.Content ?? string.Empty; // 子项名称
                summary.ParSubentryCount = cellDataConfigModels.FirstOrDefault(m => m.ConfigName == "par_subject_count")?.Content ?? string.Empty; // 参检数量
                summary.Inspect = cellDataConfigModels.FirstOrDefault(m => m.ConfigName == "inspect_num")?.Content ?? string.Empty; // 检验数量
                summary.Result = cellDataConfigModels.FirstOrDefault(m => m.ConfigName == "result")?.Content ?? string.Empty; // 合格率
            }
            return summary;
        }

        /// <summary>
        /// Runs on the calling thread with one IPMCell and one CellPack, reopened for every node.
        /// It never touches the queues, counters or error field, so any exception propagates
        /// directly and unwrapped.
        /// </summary>
        public List<SummarySubentryModel> DoSubentryReadCellExt(DbProjectNodes[] subentrySummaryCellNodes, string subSectionNodeName)
        {
            _slists = new List<SummarySubentryModel>();
            IPMCell cell = AopClassBuilder.GetInstance().ResolveNamed<IPMCell>("win");
            CellPack pack = new CellPack();

            for (int i = 0; i < subentrySummaryCellNodes.Count(); i++)
            {
                var item = ProjectMge.GetTreeNode(subentrySummaryCellNodes[i].Id);
                string path = ProjectOper.GetDataPath(ProjectMge.DbFile, item.CellPath);

                SummaryCellData summary = new SummaryCellData()
                {
                    Id = (i + 1),
                    CellPack = pack,
                    PMCell = cell,
                    Name = subSectionNodeName,
                    Path = path,
                    DataId = item.DataId,
                    DataUpdateType = item.DataUpdateType,
                    ProjectId = item.ProjectId
                };

                summary.CellPack.Open(summary.Path, summary.PMCell, false, true);
                if (summary.DataUpdateType > 0)
                {
                    DelayedLoad.DelayedLoading(ProjectMge, summary.CellPack, summary.DataId, summary.ProjectId, false);
                }

                var summaryData = ProjectMge.DatasMge.Get(summary.DataId.ToString());
                string data = summaryData?.CellData;
                SummarySubentryModel sementry = new SummarySubentryModel();
                sementry = GetSummarySubentryModel(data);
                sementry.Id = summary.Id;
                sementry.SubSectionName = summary.Name;
                _slists.Add(sementry);
            }
            return _slists;
        }
    }
}
