/*
 * Keeps a registry of packs keyed by GUID, each with the soft, area and module ids it needs, and
 * answers whether the attached lock grants that module. The verdict is fetched lazily from
 * LockManager.HasModulePrivilege on the first CheckPackAuthority after a pack is added or after
 * ClearStatus, then cached in the entry's Status. AddPack, RemovePack and CheckPackAuthority
 * serialise on the same static Lock that guards singleton creation. The class serves as its own
 * subject data, so observers receive the manager itself.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using VeldeVo.ZL.Core.Log;
using VeldeVo.ZL.Core.Observable;

namespace VeldeVo.ZL.Authority
{
    class PackAuthorityInfomation
    {
        public String PackGuid { get; set; }

        public int SoftId { get; set; }

        public int AreaId { get; set; }

        public int ModuleId { get; set; }

        public PackAuthorityStatus Status { get; set; }
    }

    public class PackAuthorityMan :AbstractSubject<PackAuthorityMan>, IDisposable
    {
        /// <summary>
        /// Keyed by pack GUID with the default ordinal comparer, so keys that differ only in case
        /// are separate packs.
        /// </summary>
        private Dictionary<String, PackAuthorityInfomation> _authorityInfomations;

        
        private static PackAuthorityMan _instance;
        private static readonly object Lock = new object();
        private bool disposedValue = false; // To detect redundant calls

        [MethodImpl(MethodImplOptions.NoInlining)]
        private PackAuthorityMan()
        {
            this.disposedValue = false;
            _authorityInfomations = new Dictionary<string, PackAuthorityInfomation>();
        }

        /// <summary>
        /// 增加Pack模块
        /// </summary>
        /// <param name="packGuid">唯一值</param>
        /// <param name="softId">softId</param>
        /// <param name="areaId">区域Id</param>
        /// <param name="moduleId">模块Id</param>
        /// <returns>返回模式 1:新增 2:修改</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int AddPack(String packGuid, int softId, int areaId, int moduleId)
        {
            lock (Lock)
            {
                if (String.IsNullOrEmpty(packGuid)) throw new ArgumentException("packGuid");
                // Re-adding an existing GUID updates its ids in place and returns 2 but keeps the
                // cached Status; ClearStatus makes the new ids get checked.
                if (_authorityInfomations.ContainsKey(packGuid))
                {
                    _authorityInfomations[packGuid].AreaId = areaId;
                    _authorityInfomations[packGuid].ModuleId = moduleId;
                    _authorityInfomations[packGuid].SoftId = softId;
                    return 2;
                }
                else
                {
                    // New entries start as PasUnknow, so the first check for them queries the
                    // lock.
                    _authorityInfomations.Add(packGuid,
                        new PackAuthorityInfomation()
                        {
                            AreaId = areaId,
                            ModuleId = moduleId,
                            SoftId = softId,
                            Status = PackAuthorityStatus.PasUnknow
                        });
                    return 1;
                }
            }
        }

        /// <summary>
        /// 移除Pack
        /// </summary>
        /// <param name="packGuid"></param>
        /// <returns>-1:不存在; 1:已移除</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int RemovePack(String packGuid)
        {
            lock (Lock)
            {
                // An empty GUID throws here, while CheckPackAuthority returns -1 for the same
                // input.
                if (String.IsNullOrEmpty(packGuid)) throw new ArgumentException("packGuid");
                if (_authorityInfomations.ContainsKey(packGuid))
                {
                    _authorityInfomations.Remove(packGuid);
                    return 1;
                }
                else
                {
                    return -1;
                }
            }
        }

        /// <summary>
        /// 检测Pack是否有授权
        /// </summary>
        /// <param name="packGuid"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int CheckPackAuthority(String packGuid)
        {
            lock (Lock)
            {
                // Return codes: -1 for an empty or unregistered GUID, 1 if the module is granted,
                // 0 if it is not.
                int result = -1;
                if (String.IsNullOrEmpty(packGuid)) 
                    return -1;

                if (_authorityInfomations.ContainsKey(packGuid))
                {
                    var info = _authorityInfomations[packGuid];
                    if (info.Status == PackAuthorityStatus.PasUnknow)
                    {
                        // The lock is queried while Lock is held, so concurrent calls wait for it;
                        // a false from HasModulePrivilege, including a failed challenge, is cached
                        // as PasNoModule until ClearStatus.
                        info.Status = LockManager.Instance.HasModulePrivilege(info.SoftId, info.ModuleId, info.AreaId) ? PackAuthorityStatus.PasHasModule : PackAuthorityStatus.PasNoModule;
                    }
                    result = info.Status == PackAuthorityStatus.PasHasModule ? 1 : 0;
                }
                // Logged at Error level on every call that gets past the empty-GUID check,
                // unregistered GUIDs included.
                PmLogFactory.Instance.Error($"result = {result}");
                return result;
            }
        }

        /// <summary>
        /// 清空模块状态
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ClearStatus()
        {
            // Resetting each entry makes the next CheckPackAuthority for each pack query the lock
            // again.
            foreach (var keyValuePair in _authorityInfomations)
            {
                keyValuePair.Value.Status = PackAuthorityStatus.PasUnknow;
            }
        }
        
        public static PackAuthorityMan Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (_instance == null)
                    lock (Lock)
                    {
                        if (_instance == null) _instance = new PackAuthorityMan();
                    }

                   return _instance;
            }
        }
        #region IDisposable Support


        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposedValue)
            {
                if (disposing)
                {
                    _authorityInfomations?.Clear();
                }
                // Once disposed, the dictionary is null while the singleton stays in _instance, so
                // the instance must not be used again.
                _authorityInfomations = null;
                this.disposedValue = true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            this.Dispose(true);
        }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override PackAuthorityMan GetData()
        {
            // Observers get the live manager, not a copy.
            return this;
        }
    }
}
