/*
 * Declares a single-method command contract whose Execute returns a Boolean outcome.
 */
using global::VeldeVo.ZL.CloudService.Common;
using System;

namespace VeldeVo.ZL.CloudService.Intf
{
    public interface IDataCommand
    {
        Boolean Execute();
    }
}
