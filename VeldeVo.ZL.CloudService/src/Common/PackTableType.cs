/*
 * Names five kinds of table with values 1 to 5, leaving the default 0 unnamed.
 */
using global::System;

namespace VeldeVo.ZL.CloudService.Common
{
    public enum PackTableType
    {
        GeneralTable = 1,
        GeneralTreeTable = 2,
        NodeTreeTable = 3,
        FileTable = 4,
        AttachTable = 5,
    }
}
