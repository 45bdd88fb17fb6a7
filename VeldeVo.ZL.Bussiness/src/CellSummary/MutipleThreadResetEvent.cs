/*
 * Counts down a fixed number of worker completions and releases a waiting thread when the count
 * reaches zero. Each worker calls SetOne when it finishes, and a coordinating thread blocks in
 * WaitAll until that happens.
 */
using System;
using System.Threading;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Cell.WinCell.Base;

namespace VeldeVo.ZL.Bussiness.CellSummary
{
    /// <summary>
    /// 多线程里面，等待其它线程都执行完，再执行下一步操作
    /// </summary>
    public class MutipleThreadResetEvent : IDisposable
    {
        private readonly ManualResetEvent done;
        private readonly int total;
        private long current;

        public MutipleThreadResetEvent(int total)
        {
            this.total = total;
            current = total;
            done = new ManualResetEvent(false);
        }

        /// <summary>
        /// 当前计数减一
        /// </summary>
        public void SetOne()
        {
            // Interlocked makes the decrement atomic across threads, and only the call that hits
            // exactly zero signals. With total 3, the third SetOne releases WaitAll; further calls
            // go negative and never signal again.
            if (Interlocked.Decrement(ref current) == 0)
            {
                done.Set();
            }
        }

        /// <summary>
        /// 等待计数到0
        /// </summary>
        public void WaitAll()
        {
            done.WaitOne();
        }

        public void Dispose()
        {
            done.Dispose();
        }
    }
}
