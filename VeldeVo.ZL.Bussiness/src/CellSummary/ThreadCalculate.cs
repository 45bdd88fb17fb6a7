/*
 * Runs the cell summary calculation for an array of SummaryCalculate items, with one pass for
 * subentry items and one for subsection items, each using a single thread-pool producer and a
 * caller-chosen number of thread-pool consumers. A pass resets its queue, finish flag and error
 * slot, then queues a producer that copies the array into a ConcurrentQueue and raises the flag.
 * Its consumers drain the queue until the flag is up and the queue is empty. The calling thread
 * waits on one event per consumer, then rethrows any captured calculation error; the Ext methods
 * do the same work sequentially.
 */
using VeldeVo.ZL.Bussiness.CellSummary;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.Entity.Entities.Project;
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace VeldeVo.ZL.Bussiness.CellSummary
{
    class ThreadCalculate
    {
        #region 属性

        /// <summary>
        /// Each pass replaces its queue with a new empty one at the start, and its single producer
        /// is the only writer.
        /// </summary>
        private ConcurrentQueue<SummaryCalculate> _QueueSubentry;
        private ConcurrentQueue<SummaryCalculate> _QueueSubSection;

        private bool _SubentryFinishEnQueue;
        private bool _SubSectionFinishEnQueue;
        private IProjectMge _ProjectMge;
        /// <summary>
        /// Holds an exception captured on a consumer thread so the waiting caller can rethrow it;
        /// null means no calculation failed.
        /// </summary>
        private ExceptionDispatchInfo _SubentryError;
        private ExceptionDispatchInfo _SubSectionError;

        /// <summary>
        /// 结束单元工程单元格生产
        /// </summary>
        private bool SubentryFinishEnQueue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The flag fields are touched only under this lock, which makes the producer's
                // write visible to consumers polling the flag on other threads.
                lock (this)
                {
                    return this._SubentryFinishEnQueue;
                }
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                lock (this)
                {
                    this._SubentryFinishEnQueue = value;
                }
            }
        }

        /// <summary>
        /// 结束分部工程单元格生产
        /// </summary>
        private bool SubSectionFinishEnQueue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                lock (this)
                {
                    return this._SubSectionFinishEnQueue;
                }
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                lock (this)
                {
                    this._SubSectionFinishEnQueue = value;
                }
            }
        }

        #endregion

        #region 构造函数
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ThreadCalculate(IProjectMge projectMge)
        {
            _ProjectMge = projectMge;
        }

        #endregion

        #region 单元工程单元格计算

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DoSubentry(SummaryCalculate[] summaryCalculates, int count)
        {
            // The flag is cleared and the queue replaced before anything is queued, so consumers
            // of this pass cannot see a previous pass's finished state and exit at once.
            SubentryFinishEnQueue = false;
            _SubentryError = null;
            _QueueSubentry = new ConcurrentQueue<SummaryCalculate>();

            // count is the number of consumers, not items: 10 items with count 4 gives one
            // producer, 4 consumers sharing those 10 items, and 4 events to wait on.
            ManualResetEvent[] ManualEventsSubentry = new ManualResetEvent[count];

            MultiThreadSubentry(summaryCalculates, ManualEventsSubentry);

            WaitHandle[] waitHandles = ManualEventsSubentry;
            WaitAll(waitHandles);

            // Checked only after every consumer has signalled; ExceptionDispatchInfo.Throw raises
            // it on the caller's thread with the stack trace from where the calculation failed.
            if (_SubentryError != null)
            {
                _SubentryError.Throw();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MultiThreadSubentry(SummaryCalculate[] summaryCalculates, ManualResetEvent[] ManualEventsSubentry)
        {
            //producer
            ThreadPool.QueueUserWorkItem(this.ProduceSubentry, summaryCalculates);

            //comsumer
            for (int i = 0; i < ManualEventsSubentry.Length; i++)
            {
                // Each consumer sets its own event only after leaving its drain loop, so once all
                // events are set the queue has been fully processed.
                ManualEventsSubentry[i] = new ManualResetEvent(false);
                ThreadPool.QueueUserWorkItem(this.ComsumeSubentry, ManualEventsSubentry[i]);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ProduceSubentry(object state)
        {
            SummaryCalculate[] summaryCalculates = (SummaryCalculate[])state;

            // Every item is enqueued before the finish flag is raised, which lets consumers treat
            // flag-up-and-queue-empty as the end of work.
            for (int i = 0; i < summaryCalculates.Count(); i++)
            {
                this._QueueSubentry.Enqueue(summaryCalculates[i]);
            }

            SubentryFinishEnQueue = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ComsumeSubentry(object state)
        {
            // Because the flag is set after the last enqueue, seeing it true and the queue empty
            // means no item is left. A failed TryDequeue just loops again, so an idle consumer
            // keeps polling rather than blocking.
            while (!this.SubentryFinishEnQueue || !this._QueueSubentry.IsEmpty)
            {
                SummaryCalculate summaryCalculate = null;
                if (_QueueSubentry.TryDequeue(out summaryCalculate))
                {
                    // Null entries in the input array are dequeued and skipped without any
                    // calculation.
                    if (summaryCalculate != null)
                    {
                        // If this throws, the error is kept and DoSubentry rethrows it after all
                        // consumers finish.
                        try
                        {
                            this.SubentryCalculateTwo(summaryCalculate.WriteCell, summaryCalculate.CollectNodes, summaryCalculate.CurSummaryNode);
                        }
                        catch (Exception ex)
                        {
                            // Catching here lets this consumer keep draining and still set its
                            // event, so the caller's wait does not hang on a failed item.
                            _SubentryError = ExceptionDispatchInfo.Capture(ex);
                        }
                    }
                }
            }

            (state as ManualResetEvent).Set();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DoSubentryExt(SummaryCalculate[] summaryCalculates)
        {
            // Runs on the calling thread, so the first exception propagates directly and the
            // remaining items are not calculated.
            foreach (SummaryCalculate summaryCalculate in summaryCalculates)
            {
                this.SubentryCalculateTwo(summaryCalculate.WriteCell, summaryCalculate.CollectNodes, summaryCalculate.CurSummaryNode);
            }
        }

        #endregion

        #region 分部工程单元格计算

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DoSubSection(SummaryCalculate[] summaryCalculates, int count)
        {
            // Same reset order as DoSubentry, applied to the subsection fields, which are separate
            // from the subentry ones.
            SubSectionFinishEnQueue = false;
            _SubSectionError = null;
            _QueueSubSection = new ConcurrentQueue<SummaryCalculate>();

            ManualResetEvent[] ManualEventsSubSection = new ManualResetEvent[count];

            MultiThreadSubSection(summaryCalculates, ManualEventsSubSection);

            WaitHandle[] waitHandles = ManualEventsSubSection;
            WaitAll(waitHandles);

            if (_SubSectionError != null)
            {
                _SubSectionError.Throw();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MultiThreadSubSection(SummaryCalculate[] summaryCalculates, ManualResetEvent[] ManualEventsSubentry)
        {
            //producer
            ThreadPool.QueueUserWorkItem(this.ProduceSubSection, summaryCalculates);

            //comsumer
            for (int i = 0; i < ManualEventsSubentry.Length; i++)
            {
                ManualEventsSubentry[i] = new ManualResetEvent(false);
                ThreadPool.QueueUserWorkItem(this.ComsumeSubSection, ManualEventsSubentry[i]);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ProduceSubSection(object state)
        {
            SummaryCalculate[] summaryCalculates = (SummaryCalculate[])state;

            // Items go into the subsection queue in array order, and the finish flag is raised
            // only after the last one.
            for (int i = 0; i < summaryCalculates.Count(); i++)
            {
                this._QueueSubSection.Enqueue(summaryCalculates[i]);
            }

            SubSectionFinishEnQueue = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ComsumeSubSection(object state)
        {
            // Same exit rule as the subentry consumer: keep polling until the subsection producer
            // has finished and its queue is drained.
            while (!this.SubSectionFinishEnQueue || !this._QueueSubSection.IsEmpty)
            {
                SummaryCalculate summaryCalculate = null;

                if (this._QueueSubSection.TryDequeue(out summaryCalculate))
                {
                    if (summaryCalculate != null)
                    {
                        // If this throws, the error is kept and DoSubSection rethrows it after
                        // all consumers finish.
                        try
                        {
                            this.SubSectionCalculateTwo(summaryCalculate.WriteCell, summaryCalculate.CollectNodes, summaryCalculate.CurSummaryNode);
                        }
                        catch (Exception ex)
                        {
                            _SubSectionError = ExceptionDispatchInfo.Capture(ex);
                        }
                    }
                }
            }

            (state as ManualResetEvent).Set();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DoSubSectionExt(SummaryCalculate[] summaryCalculates)
        {
            // Subsection items are calculated one by one on the calling thread, and an exception
            // stops the loop immediately.
            foreach (SummaryCalculate summaryCalculate in summaryCalculates)
            {
                this.SubSectionCalculateTwo(summaryCalculate.WriteCell, summaryCalculate.CollectNodes, summaryCalculate.CurSummaryNode);
            }
        }

        #endregion

        //WaitHandle.WaitAll的单线程实现
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WaitAll(WaitHandle[] waitHandles)
        {
            // WaitHandle.WaitAll over several handles is not supported on an STA thread, so there
            // each consumer event is awaited one at a time; either branch returns only once all
            // are signalled.
            if (Thread.CurrentThread.GetApartmentState() == ApartmentState.STA)
            {
                foreach (WaitHandle waitHandle in waitHandles)
                    WaitHandle.WaitAny(new WaitHandle[] { waitHandle });
            }
            else
            {
                WaitHandle.WaitAll(waitHandles);
            }
        }

        /// <summary>
        /// 计算单元工程
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SubentryCalculateTwo(WriteCellDataTwo _writeCellTwo, DbProjectNodes[] subSectionAllCldNodes, DbProjectNodes subentryCollectNode)
        {
            // An item whose WriteCell is null is skipped; otherwise the calculation runs with the
            // project manager given to the constructor.
            if (_writeCellTwo != null)
            {
                _writeCellTwo.SubentryCalculate(_ProjectMge, subSectionAllCldNodes, subentryCollectNode);
            }
        }

        /// <summary>
        /// 计算分部工程
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SubSectionCalculateTwo(WriteCellDataTwo _writeCellTwo, DbProjectNodes[] subentryCollectNodes, DbProjectNodes subSectionCollectNode)
        {
            if (_writeCellTwo != null)
            {
                _writeCellTwo.SubSectionCalculate(_ProjectMge, subentryCollectNodes, subSectionCollectNode);
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SectionCalculateTwo(WriteCellDataTwo _writeCellTwo, DbProjectNodes sectionCollectNode)
        {
            if (_writeCellTwo != null)
            {
                // Takes only the section node, with no child node array, and passes the
                // constructor's project manager like the other two calculations.
                _writeCellTwo.SectionCalculate(_ProjectMge, sectionCollectNode);
            }
        }
    }
}
