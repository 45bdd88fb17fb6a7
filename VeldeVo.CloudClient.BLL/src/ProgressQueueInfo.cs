/*
 * Keeps progress objects in one process-wide concurrent dictionary keyed by operation id, where
 * each entry's own ID groups several operations for GetList. Callers add an item, read it back
 * cast to the type they expect, and remove it when done.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Concurrent;

namespace VeldeVo.CloudClient.BLL
{
    [Serializable]
   public class ProgressQueueInfo
    {
        public string ID { get; set; }

        public object Obj { get; set; }
    }

    [Serializable]
    public static class ProgressQueue
    {
       
        static public ConcurrentDictionary<string, ProgressQueueInfo> Stacks = new ConcurrentDictionary<string, ProgressQueueInfo>();

        static ProgressQueue()
        {

        }

        /// <summary>
        /// 添加 
        /// </summary>
        /// <param name="item"></param>
        static public void AddProgressItem(string OperateId,ProgressQueueInfo item)
        {
            // TryAdd leaves an existing entry unchanged when the id is already present.
            Stacks.TryAdd(OperateId, item);
        }

        /// <summary>
        /// 获取进度类
        /// </summary>
        /// <param name="operateId">ID</param>
        /// <returns></returns>
        public static T GetProgressItem<T>(string operateId) where T :new()
        {
            // A missing id gives default(T), which is null for class types, and a stored Obj of
            // another type makes the cast throw.
            if (!Stacks.ContainsKey(operateId))
                return default(T);

            return (T)Stacks[operateId].Obj;
        }

        /// <summary>
        /// 获取进度类集合
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        public static List<T> GetList<T>(string Id) where T : new()
        {
            List<T> List = new List<T>();
            // Entries are matched by their ID property, not the dictionary key, and the order of
            // the returned list is not defined.
            var matches = Stacks.Where(v => v.Value.ID == Id);
            foreach (var item in matches)
            {
                List.Add((T)item.Value.Obj);
            }

            return List;
        }

        /// <summary>
        /// 移除
        /// </summary>
        /// <param name="operateId"></param>
        public static void RemoveProgressItem(string operateId)
        {
                ProgressQueueInfo Info = null;
                // Removing an id that is absent does nothing.
                Stacks.TryRemove(operateId, out Info);

        }

    }

}
