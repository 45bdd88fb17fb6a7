/*
 * Declares a string Id and two read-write integer fields, OptType and MoveOper, that every
 * implementing table entity must expose.
 */
using global::VeldeVo.ZL.CloudService.Model.RespEntity;
using global::VeldeVo.ZL.CloudService.Model.TableEntity;
using global::System;
using global::System.Collections.Generic;
using global::System.Linq;
using global::System.Text;
using global::System.Threading.Tasks;

namespace VeldeVo.ZL.CloudService.Model.TableEntity
{
    public interface ITableEntity
    {
        String Id { get; set; }

        int OptType { get; set; }

        int MoveOper { get; set; }
    }
}
