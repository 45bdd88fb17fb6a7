/*
 * Keeps template formula arrays in a cache, one entry per pack id, behind a single shared
 * instance. The public static methods all go through Instance to the private methods, which build
 * the cache key with GetKey. Adding never replaces an entry that already exists, so new data for a
 * pack only takes effect after that pack is removed first.
 */
using System.Collections.Generic;
using VeldeVo.SecDev.Cache;
using VeldeVo.ZL.Entity.Entities.Template;

namespace VeldeVo.ZL.GARTEREL.Pack.TreeListOper
{
    public class TemplateFormulaManager
    {
        private readonly IPmCache _cache;

        private TemplateFormulaManager()
        {
            _cache = new PmCacheHelper();
        }

        /// <summary>
        /// 单件模式
        /// </summary>
        private static TemplateFormulaManager _instance;
        /// <summary>
        /// 加锁
        /// </summary>
        private static readonly object Lock = new object();
        /// <summary>
        /// Both checks run inside the same lock, so at most one instance is created and each later
        /// call returns it.
        /// </summary>
        public static TemplateFormulaManager Instance
        {
            get
            {
                lock (Lock)
                {
                    if (_instance == null)
                    {
                        lock (Lock)
                        {
                            _instance = new TemplateFormulaManager();
                        }
                    }
                }

                return _instance;
            }
        }

        /// <summary>
        /// The key is the text of CacheModel.Template, a dot, then the id; callers pass a pack id
        /// here.
        /// </summary>
        private string GetKey(string typeId)
        {
            return string.Format("{0}.{1}",CacheModel.Template,typeId);
        }

        /// <summary>
        /// 添加数据到缓存中
        /// </summary>
        private void AddDataFromTemplate(string packId, DbTemplateFormula[] datas)
        {
            var key = GetKey(packId);
            // An existing entry for this key is kept as it is and the new array is ignored.
            var data = _cache.Get(key);
            if (data == null)
            {
                _cache.AddInstanceCacheItem(datas, key);
            }
        }
        /// <summary>
        /// 从缓存中移除数据
        /// </summary>
        private void RemoveDataFromTemplate(string packId)
        {
            var key = GetKey(packId);
            var data = _cache.Get(key);
            if (data != null)
            {
                _cache.Remove(key);
            }
        }

        /// <summary>
        /// 从缓存中读出
        /// </summary>
        private DbTemplateFormula[] GetTemplateFormula(string packId)
        {
            var key = GetKey(packId);
            var result = _cache.Get(key);
            // Returns null when no entry exists for the pack or when the cached value is not a
            // DbTemplateFormula array.
            return result as DbTemplateFormula[];
        }

        /// <summary>
        /// 临时用 调用此方法将模版公式放入缓存中
        /// </summary>
        public static void AddTemplateFormulaCache(string packId, DbTemplateFormula[] datas)
        {
            Instance.AddDataFromTemplate(packId, datas);
        }
        
        /// <summary>
        /// 临时用 调用此方法将模版公式移除
        /// </summary>
        public static void RemoveTemplateFormulaCache(string packId)
        {
            Instance.RemoveDataFromTemplate(packId);
        }


        /// <summary>
        /// 获取模版公式列表
        /// </summary>
        public static DbTemplateFormula[] GetTemplateFormulaByPackId(string packId)
        {
            return Instance.GetTemplateFormula(packId);
        }
    }
}
