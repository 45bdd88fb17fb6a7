/*
 * Names three kinds of data exchange with fixed integer values starting at 1. The values are
 * explicit, so members can be reordered without changing what is stored or sent.
 */
using global::VeldeVo.ZL.CloudService.Intf;
using global::VeldeVo.ZL.CloudService.Model;
using global::VeldeVo.ZL.CloudService.Model.RespEntity;
using global::VeldeVo.ZL.CloudService.Utility;
using global::VeldeVo.ZL.DBSqlite.Cache;
using global::VeldeVo.ZL.DBSqlite.DbContexts.Project;
using global::VeldeVo.ZL.DBSqlite.Extension;
using global::VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
using global::VeldeVo.ZL.Entity.EntityFrameworkBase.Attribute;
using global::VeldeVo.ZL.IModule;
using global::VeldeVo.ZL.Service;
using global::System;
using global::System.Collections.Generic;
using global::System.Linq;
using global::System.Text;
using global::System.Threading.Tasks;

namespace VeldeVo.ZL.CloudService.Common
{
    /// <summary>
    /// Because members start at 1, the default value 0 matches no named member, so an unset field
    /// of this type can be told apart from Sync.
    /// </summary>
    public enum PackDataOperType
    {
        Sync = 1,            //同步数据
        UploadAll = 2,       //上传全部数据，全部表向远程同步
        DownloadAll = 3,     //下载全部数据
    }
}
