/*
 * A bounded first-in-first-out queue whose operations all run under one private lock, so several
 * threads can share it. The inner queue does not exist until InitQueue is called. Before that, and
 * after DestroyQueue, EnQueue and DeQueue just return false. IsEmpty and IsFull read the inner
 * queue directly, so InitQueue must run first. The constructor's capacity is kept for the
 * parameterless InitQueue, while DestroyQueue resets it to zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VeldeVo.ZL.Bussiness.CellSummary
{
    /// <summary>
    /// 先进先出队列类，可以用于是否有表格需要生成样例的控制
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class PMQueue<T>
    {
        private Queue<T> mInnnerQueue = null;

        private int mCapacity = 0;

        private object mLock = null;

        public PMQueue(int Capacity)
        {
            mLock = new object();
            mCapacity = Capacity;
        }

        /// <summary>
        /// A capacity of 0 makes EnQueue reject every item until InitQueue(int) sets a positive
        /// capacity.
        /// </summary>
        public PMQueue(): this(0)
        {

        }


        /// <summary>
        /// Runs when the object is collected: it empties and drops the inner queue under the lock.
        /// </summary>
        ~PMQueue()
        {
            //清空数据
            DestroyQueue();
            mLock = null;
        }

        /// <summary>
        /// 清空队列
        /// </summary>
        public void DestroyQueue()
        {
            lock (mLock)
            {
                if(mInnnerQueue != null)
                {
                    mInnnerQueue.Clear();
                    mInnnerQueue = null;
                }

                // After this reset, a parameterless InitQueue builds a queue that accepts nothing,
                // so reuse needs InitQueue(int).
                mCapacity = 0;
            }
        }

        /// <summary>
        /// 初始化队列的大小
        /// </summary>
        /// <param name="Capacity"></param>
        public void InitQueue(int Capacity)
        {
            lock(mLock)
            {
                // Replaces any existing inner queue, so items still waiting in it are dropped.
                mInnnerQueue = new Queue<T>(Capacity);
                mCapacity = Capacity;
            }
        }

        /// <summary>
        /// 初始化内部队列
        /// </summary>
        public void InitQueue()
        {
            InitQueue(mCapacity);
        }

        /// <summary>
        /// 将对象加入队列
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public bool EnQueue(T item)
        {
            lock (mLock)
            {
                // Rejects instead of blocking or growing. With capacity 2 and two items queued, a
                // third EnQueue returns false and the caller decides whether to retry.
                if (mInnnerQueue != null && mInnnerQueue.Count < mCapacity)
                {
                    mInnnerQueue.Enqueue(item);
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// 出队操作
        /// </summary>
        /// <returns></returns>
        public bool DeQueue(ref T item)
        {
            lock (mLock)
            {
                // When false is returned, item keeps whatever value the caller passed in, so check
                // the result before using it.
                if (mInnnerQueue != null && mInnnerQueue.Count > 0)
                {
                    item = mInnnerQueue.Dequeue();
                    return true;
                }
                else
                {
                    return false;
                }
            }

        }

        /// <summary>
        /// 判断队列是否为空
        /// </summary>
        /// <returns></returns>
        public bool IsEmpty()
        {
            bool IsEmpty = false;
            lock (mLock)
            {
                IsEmpty = mInnnerQueue.Count == 0;
            }
            return IsEmpty;
        }

        /// <summary>
        /// 判断队列是否已经满了
        /// </summary>
        /// <returns></returns>
        public bool IsFull()
        {
            bool IsFull = false;
            lock (mLock)
            {
                // With capacity 0, an initialized empty queue already counts as full.
                IsFull = mInnnerQueue.Count >= mCapacity;
            }
            return IsFull;
        }

    }
}
