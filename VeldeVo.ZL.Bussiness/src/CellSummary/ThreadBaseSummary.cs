/*
 * Queues producer and consumer work items on the thread pool and blocks until every item has
 * signalled. MultiThreadEvent gives each item its own ManualResetEvent stored in caller-supplied
 * arrays, while MultiThreadEventTwo shares one MutipleThreadResetEvent among all items.
 * ProducerWork and ComsumerWork only signal the handle they receive, and WaitAll waits in a way
 * that also works on STA threads.
 */
using System.Threading;
using System.Runtime.CompilerServices;

namespace VeldeVo.ZL.Bussiness.CellSummary
{
    public class ThreadBaseSummary
    {
        /// <summary>
        /// 多线程问题
        /// </summary>

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void MultiThreadEvent(ManualResetEvent[] producerEvents, ManualResetEvent[] comsumerEvents)
        {

            //producer
            for (int i = 0; i < producerEvents.Length; i++)
            {
                // Events are created into the caller's array, so its length sets how many
                // producers run, and WaitAll later waits on these same entries.
                producerEvents[i] = new ManualResetEvent(false);
                ThreadPool.QueueUserWorkItem(this.ProducerWork, producerEvents[i]);
            }

            //comsumer
            for (int j = 0; j < comsumerEvents.Length; j++)
            {
                comsumerEvents[j] = new ManualResetEvent(false);
                ThreadPool.QueueUserWorkItem(this.ComsumerWork, comsumerEvents[j]);
            }

            WaitAll(producerEvents);
            WaitAll(comsumerEvents);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void MultiThreadEventTwo(int producerCount, int comsumerCount)
        {
            // Sized to the total number of items queued below, each of which calls SetOne once;
            // the using block disposes it only after WaitAll returns.
            using (MutipleThreadResetEvent mutipleThreadResetEvent = new MutipleThreadResetEvent(producerCount + comsumerCount))
            {
                //producer
                for (int i = 0; i < producerCount; i++)
                {
                    ThreadPool.QueueUserWorkItem(this.ProducerWork, mutipleThreadResetEvent);
                }

                //comsumer
                for (int j = 0; j < comsumerCount; j++)
                {
                    ThreadPool.QueueUserWorkItem(this.ComsumerWork, mutipleThreadResetEvent);
                }

                mutipleThreadResetEvent.WaitAll();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void ProducerWork(object state)
        {
            // state is a MutipleThreadResetEvent when queued by MultiThreadEventTwo and a
            // ManualResetEvent when queued by MultiThreadEvent; any other type fails the cast.
            MutipleThreadResetEvent mutipleThreadResetEvent = state as MutipleThreadResetEvent;
            if (mutipleThreadResetEvent != null)
                mutipleThreadResetEvent.SetOne();
            else
                ((ManualResetEvent)state).Set();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void ComsumerWork(object state)
        {
            MutipleThreadResetEvent mutipleThreadResetEvent = state as MutipleThreadResetEvent;
            if (mutipleThreadResetEvent != null)
                mutipleThreadResetEvent.SetOne();
            else
                ((ManualResetEvent)state).Set();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void WaitAll(WaitHandle[] waitHandles)
        {
            // WaitHandle.WaitAll over several handles is not supported on an STA thread, so there
            // each handle is awaited in turn.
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
    }
}
