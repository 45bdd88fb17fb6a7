/*
 * Base for an observer-pattern subject that holds observers as weak references in a concurrent
 * dictionary keyed by hash code. Notify asks the subclass for data through GetData and passes it
 * to each observer that is still alive.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace VeldeVo.ZL.Core.Observable
{
    /// <summary>
    /// 抽象目标类
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class AbstractSubject<T> : ISubject<T>
    {
        /// <summary>
        /// The key is the observer's hash code, so two observers with equal hash codes count as
        /// one. Weak references do not keep observers alive; entries for collected observers stay
        /// here but are skipped by Notify.
        /// </summary>
        protected readonly ConcurrentDictionary<int, WeakReference<IObserver<T>>> Observers;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected AbstractSubject()
        {
            Observers = new ConcurrentDictionary<int, WeakReference<IObserver<T>>>();
        }
        /// <summary>
        /// 添加观察者
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Attach(IObserver<T> observer)
        {
            // An observer whose hash code is already present is ignored, not replaced.
            if (Observers.ContainsKey(observer.GetHashCode()))
                return;
            Observers.TryAdd(observer.GetHashCode(), new WeakReference<IObserver<T>>(observer));
        }

        /// <summary>
        /// 移除观察者
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Detach(IObserver<T> observer)
        {
            if (Observers.ContainsKey(observer.GetHashCode()))
            {
                WeakReference<IObserver<T>> temp;
                Observers.TryRemove(observer.GetHashCode(), out temp);
            }
        }

        /// <summary>
        /// 通知
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Notify()
        {
            // Enumerating a ConcurrentDictionary does not throw when other threads Attach or
            // Detach during the loop.
            foreach (KeyValuePair<int, WeakReference<IObserver<T>>> observer in Observers)
            {
                IObserver<T> obs;
                // GetData is called once for each live observer, so with three observers it runs
                // three times in one Notify.
                if(observer.Value.TryGetTarget(out obs))
                    obs.Update(GetData());
            }
        }

        /// <summary>
        /// 获取观察目标属性
        /// </summary>
        /// <returns></returns>
        protected abstract T GetData();
    }
}
