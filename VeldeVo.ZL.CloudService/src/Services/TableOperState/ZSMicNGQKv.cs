/*
 * Defines a generic callback that takes the string a post returned plus an object of type T, and
 * answers with a Boolean.
 */
using global::VeldeVo.ZL.CloudService.Model.RespEntity;
using global::VeldeVo.ZL.CloudService.Model.TableEntity;
using global::VeldeVo.ZL.CloudService.Services.NetRequest;
using global::VeldeVo.ZL.DBSqlite.Cache;
using global::VeldeVo.ZL.DBSqlite.DbContexts.Project;
using global::VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
using global::VeldeVo.ZL.IModule;
using global::VeldeVo.ZL.Service;
using global::System;
using global::System.Collections.Generic;
using global::System.Linq;
using global::System.Text;
using global::System.Threading.Tasks;

namespace VeldeVo.ZL.CloudService.Services.TableOperState
{
    /// <summary>
    /// The type parameter T lets one signature serve any item type passed alongside the response
    /// text.
    /// </summary>
    public delegate Boolean RepeatWebReqDelegate<T>(String postRet,T obj);
}
