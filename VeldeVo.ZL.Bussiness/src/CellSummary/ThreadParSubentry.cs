/*
 * Summarizes a set of project nodes: it opens each node's cell document, reads the node's stored
 * cell data as a JSON list of named settings, and collects one SummaryParSubentryModel per node.
 * DoParSubentryReadCell fills _QueueDb with one SummaryCellData per node and then calls the
 * inherited MultiThreadEventTwo(4, 4). ProducerWork opens documents and moves them to _Queue,
 * while ComsumerWork parses them into the shared _plists. Each worker signals the
 * MutipleThreadResetEvent passed as its state when it ends. The workers coordinate through the
 * FinishEnQueue flag, the opened-document count and the first recorded error, which is rethrown
 * after MultiThreadEventTwo returns. DoParSubentryReadCellExt does the same work on the calling
 * thread without queues.
 */
using VeldeVo.ZL.Bussiness.ConfigOper;
using VeldeVo.ZL.Bussiness.TreeListOper;
using VeldeVo.ZL.Cell.WinCell.Base;
using VeldeVo.ZL.Core.AOP;
using VeldeVo.ZL.Core.Log;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.Entity.Entities.Template;
using VeldeVo.ZL.Objects.Convert;
using VeldeVo.ZL.GARTEREL.Pack;
using VeldeVo.ZL.GARTEREL.Pack.ConfigOper;
using VeldeVo.ZL.Service;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using ProjectOper = VeldeVo.ZL.GARTEREL.Pack.ProjectOper;

namespace VeldeVo.ZL.Bussiness.CellSummary
{
    /// <summary>
    /// 多线程分部分项工程
    /// </summary>
    public class ThreadParSubentry : ThreadBaseSummary
    {
        /// <summary>
        /// Static, so every instance shares it, and each constructor call replaces the manager used
        /// by all instances, including any run in progress.
        /// </summary>
        static IProjectMge ProjectMge = null;
        /// <summary>
        /// Consumers add to this list under a lock on the list itself, so its order follows
        /// completion, not input; each result's Id carries its input position.
        /// </summary>
        List<SummaryParSubentryModel> _plists = null;
        /// <summary>
        /// Opened documents waiting to be parsed; producers fill it and consumers drain it.
        /// </summary>
        ConcurrentQueue<SummaryCellData> _Queue = null;
        /// <summary>
        /// Unopened work items, one per node, built by DoParSubentryReadCell before any worker
        /// starts.
        /// </summary>
        ConcurrentQueue<SummaryCellData> _QueueDb = null;
        /// <summary>
        /// Node count for the run; producers compare the opened count with it to decide that
        /// enqueuing is complete.
        /// </summary>
        int _NeedEnQueueDbCount;
        int _CurEnQueueDbCount;
        /// <summary>
        /// First error from any worker; it is set only while still null, via
        /// Interlocked.CompareExchange, so later errors are dropped.
        /// </summary>
        Exception _WorkError = null;

        /// <summary>
        /// Guards only single reads and writes of the count; the increment in ProducerWork is a
        /// read then a write, and dbQueueLock keeps that pair atomic.
        /// </summary>
        object countLock = null;
        int CurEnQueueDbCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { lock (countLock) { return _CurEnQueueDbCount; } }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { lock (countLock) { _CurEnQueueDbCount = value; } }
        }

        private bool _FinishEnQueue;

        object finishLock = null;
        /// <summary>
        /// Once true, producers stop taking items and consumers exit as soon as _Queue is empty.
        /// </summary>
        private bool FinishEnQueue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { lock (finishLock) { return _FinishEnQueue; } }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { lock (finishLock) { _FinishEnQueue = value; } }
        }

        object dbQueueLock = null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ThreadParSubentry(IProjectMge projectMge)
        {
            countLock = new object();
            finishLock = new object();
            dbQueueLock = new object();

            ProjectMge = projectMge;
            FinishEnQueue = false;
            _Queue = new ConcurrentQueue<SummaryCellData>();
        }

        /// <summary>
        /// 处理分部分项工程汇总
        /// </summary>
        /// <param name="parSubentryNodes"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<SummaryParSubentryModel> DoParSubentryReadCell(Entity.Entities.Project.DbProjectNodes[] parSubentryNodes)
        {
            // Resets every piece of per-run state, so the same instance can be used for a later
            // run.
            _NeedEnQueueDbCount = parSubentryNodes.Count();
            CurEnQueueDbCount = 0;
            FinishEnQueue = false;
            _WorkError = null;
            _QueueDb = new ConcurrentQueue<SummaryCellData>();
            _plists = new List<SummaryParSubentryModel>();

            DbTemplateBuildingStruct[] dbTemplateBuildingStructList = null;
            string tempPackId = string.Empty;

            for (int i = 0; i < _NeedEnQueueDbCount; ++i)
            {
                // Template structures are reloaded only when PackId differs from the previous
                // node's, so nodes sorted by pack load once per pack; packs A, A, B, A load three
                // times.
                if (tempPackId != parSubentryNodes[i].PackId)
                {
                    tempPackId = parSubentryNodes[i].PackId;
                    dbTemplateBuildingStructList = TemplateBuildingStructManager.GetTemplateBuildingStructByPackId(parSubentryNodes[i].PackId) ?? new List<DbTemplateBuildingStruct>().ToArray();
                }

                // Each work item gets its own PMCell and CellPack, because many items sit in the
                // queues at the same time.
                IPMCell pmCell = AopClassBuilder.GetInstance().ResolveNamed<IPMCell>("PMCell");
                CellPack pack = new CellPack();

                var tmpProjectTreeNode = ProjectMge.GetTreeNode(parSubentryNodes[i].Id);
                string name = string.Empty;
                // With no InspectionLot the name stays empty; with a lot that matches no template
                // Id it becomes null.
                if (parSubentryNodes[i].InspectionLot != null)
                {
                    name = dbTemplateBuildingStructList?.FirstOrDefault(m => m.Id.ToString() == parSubentryNodes[i].InspectionLot)?.NodeName;
                }

                // Id is the 1-based input position, the only link from a result back to its node.
                SummaryCellData summary = new SummaryCellData() { Id = i + 1, CellPack = pack, PMCell = pmCell, Name = name, Path = ProjectOper.GetDataPath(ProjectMge.DbFile, tmpProjectTreeNode.CellPath), DataId = tmpProjectTreeNode.DataId, DataUpdateType = tmpProjectTreeNode.DataUpdateType, ProjectId = tmpProjectTreeNode.ProjectId };

                _QueueDb.Enqueue(summary);
            }

            MultiThreadEventTwo(4, 4);
            // _WorkError is read only after MultiThreadEventTwo returns; the first stored error is
            // rethrown wrapped with its message, and the partial results are not returned.
            if (_WorkError != null)
            {
                throw new Exception(_WorkError.Message, _WorkError);
            }
            return _plists;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ProducerWork(object state)
        {
            // A producer stops when _QueueDb is empty, or once any producer failure has set
            // FinishEnQueue.
            while (!_QueueDb.IsEmpty && !FinishEnQueue)
            {
                SummaryCellData summary = null;
                try
                {
                    // Dequeue, open, delayed load, enqueue and count all run inside one lock, so
                    // producers handle one document at a time and the count always matches what
                    // reached _Queue.
                    lock (dbQueueLock)
                    {
                        if (_QueueDb.TryDequeue(out summary) && summary != null)
                        {
                            summary.CellPack.Open(summary.Path, summary.PMCell, false, true);
                            //延时加载
                            if (summary.DataUpdateType > 0)
                            {
                                DelayedLoad.DelayedLoading(ProjectMge, summary.CellPack, summary.DataId, summary.ProjectId, false);
                            }
                            _Queue.Enqueue(summary);
                            CurEnQueueDbCount++;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failed document ends the run for every thread; the error is passed to the caller.
                    PmLogFactory.Instance.Fatal(summary?.Path + "文档打开失败:" + ex.Message, ex);
                    Interlocked.CompareExchange(ref _WorkError, ex, null);
                    FinishEnQueue = true;
                }
            }
            // Only a producer that sees every node opened ends the run. With zero nodes the count
            // is 0 == 0, so the first producer sets the flag at once and the consumers exit
            // without work.
            if (CurEnQueueDbCount == _NeedEnQueueDbCount) { FinishEnQueue = true; }
            (state as MutipleThreadResetEvent).SetOne();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ComsumerWork(object state)
        {
            // Consumers keep draining _Queue after FinishEnQueue is set, so documents already
            // opened are still parsed even after a producer error.
            while (!FinishEnQueue || !_Queue.IsEmpty)
            {
                if (_Queue.IsEmpty)
                {
                    // Polls instead of waiting; the dequeue below can still fail, and the loop
                    // then simply retries.
                    Thread.Sleep(10);
                }

                SummaryCellData summary = null;
                if (_Queue.TryDequeue(out summary) && summary != null)
                {
                    try
                    {
                        // The result comes from the data record stored under DataId, not from the
                        // opened pack; a missing record gives null and so an empty model.
                        string mathResult = ProjectMge.DatasMge.Get(summary.DataId.ToString())?.CellData;
                        var parSubentry = GetSummaryParSubentryModel(mathResult);
                        parSubentry.Id = summary.Id;
                        parSubentry.InsideName = summary.Name;
                        lock (_plists) { _plists.Add(parSubentry); }
                    }
                    catch (Exception ex)
                    {
                        PmLogFactory.Instance.Fatal(summary.CellPack.Packfile + "文档解析失败:" + ex.Message, ex);
                        // The error is logged with its detail, then passed to the caller carrying the
                        // pack file path, so the caller can tell which document failed.
                        Interlocked.CompareExchange(ref _WorkError, new Exception(summary.CellPack.Packfile, ex), null);
                    }

                    summary = null;
                }
            }

            (state as MutipleThreadResetEvent).SetOne();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private SummaryParSubentryModel GetSummaryParSubentryModel(string cellData)
        {
            // Null or empty cellData returns a model with its four fields left unset. Otherwise
            // each field takes the Content of the first entry with the matching name, or an empty
            // string if there is none; for example, an entry named Area fills Region.
            SummaryParSubentryModel parSubentry = new SummaryParSubentryModel();

            if (!string.IsNullOrEmpty(cellData))
            {
                var _configList = Converter<List<CellDataConfig>>.JsonDeserialize(cellData);

                parSubentry.Capacity = _configList.FirstOrDefault(m => (m.ConfigName == "Capacity"))?.Content ?? string.Empty;
                parSubentry.Region = _configList.FirstOrDefault(m => (m.ConfigName == "Area"))?.Content ?? string.Empty;
                parSubentry.Inspect = _configList.FirstOrDefault(m => (m.ConfigName == "InspectionPrice"))?.Content ?? string.Empty;
                parSubentry.Result = _configList.FirstOrDefault(m => (m.ConfigName == "ResultTotal"))?.Content ?? string.Empty;
            }

            return parSubentry;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<SummaryParSubentryModel> DoParSubentryReadCellExt(Entity.Entities.Project.DbProjectNodes[] parSubentryNodes)
        {
            // Runs entirely on the calling thread, so results come back in input order and any
            // exception reaches the caller as thrown.
            _plists = new List<SummaryParSubentryModel>();

            DbTemplateBuildingStruct[] dbTemplateBuildingStructList = null;
            string tempPackId = string.Empty;

            // One PMCell and one CellPack are reused for every node; each node's document is
            // opened into the same pack in turn.
            IPMCell pmCell = AopClassBuilder.GetInstance().ResolveNamed<IPMCell>("PMCell");
            CellPack pack = new CellPack();

            for (int i = 0; i < parSubentryNodes.Count(); ++i)
            {
                if (tempPackId != parSubentryNodes[i].PackId)
                {
                    tempPackId = parSubentryNodes[i].PackId;
                    dbTemplateBuildingStructList = TemplateBuildingStructManager.GetTemplateBuildingStructByPackId(parSubentryNodes[i].PackId) ?? new List<DbTemplateBuildingStruct>().ToArray();
                }

                var tmpProjectTreeNode = ProjectMge.GetTreeNode(parSubentryNodes[i].Id);
                string name = string.Empty;
                if (parSubentryNodes[i].InspectionLot != null)
                {
                    name = dbTemplateBuildingStructList?.FirstOrDefault(m => m.Id.ToString() == parSubentryNodes[i].InspectionLot)?.NodeName;
                }

                SummaryCellData summary = new SummaryCellData() { Id = i + 1, CellPack = pack, PMCell = pmCell, Name = name, Path = ProjectOper.GetDataPath(ProjectMge.DbFile, tmpProjectTreeNode.CellPath), DataId = tmpProjectTreeNode.DataId, DataUpdateType = tmpProjectTreeNode.DataUpdateType, ProjectId = tmpProjectTreeNode.ProjectId };
                summary.CellPack.Open(summary.Path, summary.PMCell, false, true);
                //延时加载
                if (summary.DataUpdateType > 0)
                {
                    // Passes true where the threaded path in ProducerWork passes false for the
                    // same argument.
                    DelayedLoad.DelayedLoading(ProjectMge, summary.CellPack, summary.DataId, summary.ProjectId, true);
                }
                string mathResult = ProjectMge.DatasMge.Get(summary.DataId.ToString())?.CellData;
                var parSubentry = GetSummaryParSubentryModel(mathResult);
                parSubentry.Id = summary.Id;
                parSubentry.InsideName = summary.Name;
                _plists.Add(parSubentry);
            }

            return _plists;
        }
    }
}
