/*
 * Defines a callback type, SyncResultDelegate, that takes a single CloudUpdateStatus value and
 * returns nothing.
 */
using global::VeldeVo.ZL.Common;
using global::VeldeVo.ZL.CloudService.Model.TableEntity;
using global::VeldeVo.ZL.CloudService.Model.RespEntity;
using global::VeldeVo.ZL.CloudService.Common;
using global::VeldeVo.ZL.CloudService.Services.NetRequest;
using global::VeldeVo.ZL.DBSqlite.DbContexts.Project;
using global::VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
using global::VeldeVo.ZL.DBSqlite.Extension;
using global::VeldeVo.ZL.DBSqlite.Cache;
using global::VeldeVo.ZL.Service;
using global::System;
using global::System.Collections.Generic;
using global::System.Text;
using global::System.Threading.Tasks;
using global::VeldeVo.ZL.CloudService.Model;
using global::VeldeVo.ZL.CloudService.Model.Request;
using global::VeldeVo.ZL.IModule;
using global::System.Linq;
using global::System.Data;
using global::System.Data.Common;
using global::System.Data.SQLite;
using global::Dapper;
using global::VeldeVo.ZL.DBSqlite.Utility;
using global::Newtonsoft.Json;

namespace VeldeVo.ZL.CloudService.Services
{
    /// <summary>
    /// Any method with a matching signature can be assigned. When several handlers are combined
    /// into one delegate of this type, each is called in turn with the same status value.
    /// </summary>
    public delegate void SyncResultDelegate(CloudUpdateStatus result);
}
