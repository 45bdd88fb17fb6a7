/*
 * Business kinds count up from 1: FileDwg is 2, ZenveBexBim 4.
 */
using System;

namespace VeldeVo.CloudClient.Model.Enum
{
    /// <summary>
    /// 文件业务类型
    /// </summary>
    public enum eFileBusinessType
    {
        FileModel = 1,
        FileDwg,
        FileNormal,
        ZenveBexBim
    }
}
