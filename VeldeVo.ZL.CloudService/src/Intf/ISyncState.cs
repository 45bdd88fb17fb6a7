/*
 * Declares one sync pass as five steps: fetch remote and local data, merge them, then update the
 * local and remote sides, with a progress event.
 */
using global::VeldeVo.ZL.CloudService.Common;
using global::VeldeVo.ZL.CloudService.Intf;
using global::VeldeVo.ZL.CloudService.Model;
using global::VeldeVo.ZL.CloudService.Model.RespEntity;
using global::VeldeVo.ZL.CloudService.Utility;
using global::VeldeVo.ZL.DBSqlite.Cache;
using global::VeldeVo.ZL.DBSqlite.DbContexts.Project;
using global::VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
using global::VeldeVo.ZL.Entity.EntityFrameworkBase.Attribute;
using global::VeldeVo.ZL.IModule;
using global::VeldeVo.ZL.Service;
using global::System;
using global::System.Collections.Generic;
using global::System.Linq;
using global::System.Text;
using global::System.Threading.Tasks;

namespace VeldeVo.ZL.CloudService.Intf
{
    public interface ISyncState
    {
        event PackProgressEvent PackEvent;
        /// <summary>
        /// Every step takes no arguments and returns nothing, so data handed from one step to the
        /// next must be kept in the implementing object.
        /// </summary>
        void GetRemoteData();

        void GetLocalData();

        void MergeData();

        void UpdateLocalData();

        void UpdateRemoteData();
    }
}
