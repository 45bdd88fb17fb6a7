/*
 * Keeps one array of building structure items per pack in a cache, reached through a lazily
 * created singleton. The static methods forward to Instance, and each array is stored under a key
 * built from the pack ID, so adding, removing and reading must use the same ID. Nothing in this
 * class fills the cache by itself; callers add an array before they read it.
 */
using System.Collections.Generic;
using VeldeVo.SecDev.Cache;
using VeldeVo.ZL.Core.AOP;
using VeldeVo.ZL.Entity.Entities.Template;

namespace VeldeVo.ZL.Bussiness.TreeListOper
{
    /// <summary>
    /// 主体构成项缓存管理
    /// </summary>
    public class TemplateBuildingStructManager
    {
        private readonly IPmCache _cache;

        private static TemplateBuildingStructManager _instance;

        public static TemplateBuildingStructManager Instance
        {
            get
            {
                // The lock ensures that only one instance is created when several threads ask for
                // it at once.
                lock (Lock)
                {
                    if (_instance == null)
                    {
                        _instance = new TemplateBuildingStructManager();
                    }
                }
                return _instance;
            }
        }

        private static readonly object Lock = new object();

        private TemplateBuildingStructManager()
        {
            _cache = new PmCacheHelper();
        }

        /// <summary>
        /// 获取缓存Key
        /// </summary>
        /// <param name="typeId"></param>
        /// <returns></returns>
        private string GetKey(string typeId)
        {
            // For packId abc the key is TemplateBuildingStruct_abc; a null packId gives
            // TemplateBuildingStruct_, because string.Format writes null as empty.
            return string.Format("{0}_{1}", @"TemplateBuildingStruct", typeId);
        }

        /// <summary>
        /// 添加主体构成项
        /// </summary>
        /// <param name="packId"></param>
        /// <param name="datas"></param>
        private void AddDataFromTemplate(string packId, DbTemplateBuildingStruct[] datas)
        {
            string key = GetKey(packId);
            // Adds only when the key is absent, so a second add for the same pack keeps the first
            // array and drops the new one.
            if (_cache.Get(key) == null)
            {
                _cache.AddInstanceCacheItem(datas, key);
            }
        }

        /// <summary>
        /// 移除主体构成项
        /// </summary>
        /// <param name="packId"></param>
        private void RemoveDataFromTemplate(string packId)
        {
            string key = GetKey(packId);
            // Removing a pack that has no entry does nothing.
            if (_cache.Get(key) != null)
            {
                _cache.Remove(key);
            }
        }

        /// <summary>
        /// 根据资料包ID获取一般项目
        /// </summary>
        /// <param name="packId"></param>
        private DbTemplateBuildingStruct[] GetTemplateBuildingStruct(string packId)
        {
            string key = GetKey(packId);
            var value = _cache.Get(key);
            // Returns null when nothing is cached for the pack or when the stored value is not a
            // DbTemplateBuildingStruct array.
            return value as DbTemplateBuildingStruct[];
        }

        /// <summary>
        /// 加载一般项目缓存
        /// </summary>
        /// <param name="packId"></param>
        /// <param name="datas"></param>
        public static void AddTemplateBuildingStructCache(string packId, DbTemplateBuildingStruct[] datas)
        {
            Instance.AddDataFromTemplate(packId, datas);
        }

        /// <summary>
        /// 移除缓存
        /// </summary>
        /// <param name="packId"></param>
        public static void RemoveTemplateBuildingStructCache(string packId)
        {
            Instance.RemoveDataFromTemplate(packId);
        }

        /// <summary>
        /// 根据资料包ID获取一般项目
        /// </summary>
        /// <param name="packId"></param>
        /// <returns></returns>
        public static DbTemplateBuildingStruct[] GetTemplateBuildingStructByPackId(string packId)
        {
            return Instance.GetTemplateBuildingStruct(packId);
        }
    }
}
