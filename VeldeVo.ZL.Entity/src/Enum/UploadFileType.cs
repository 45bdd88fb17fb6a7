/*
 * Upload kinds: NodeDataFile is 1 and DataDwgFile is 2. The value 0 names neither.
 */
namespace VeldeVo.ZL.Entity.Enum
{
    using System;
    using System.Runtime.CompilerServices;

    public enum UploadFileType
    {
        DataDwgFile = 2,
        NodeDataFile = 1
    }
}
