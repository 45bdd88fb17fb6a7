/*
 * Where data comes from, with eight distinct values from 0 to 7 and aliases on 0 to 3. Default,
 * None, MainProject, LastMainProject, Project and SubProject all parse by name, but ToString
 * yields only one name per value.
 */
namespace VeldeVo.ZL.Entity.Enum
{
    using System;
    using System.Runtime.CompilerServices;

    public enum DataSourceType
    {
        DstFromMainProject = 1,
        DstFromNone = 0,
        DstFromProject = 2,
        DstFromSubProject = 3,
        New = 4,
        BasePathCopy = 5,
        TmplatePathCopy = 6,
        OtherProjectCopy = 7,
        Default = DstFromNone,
        None = DstFromNone,
        MainProject = DstFromMainProject,
        LastMainProject = DstFromMainProject,
        Project = DstFromProject,
        SubProject = DstFromSubProject,
    }
}
