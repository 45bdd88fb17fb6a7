/*
 * Data-transfer shapes for scan-store items: a full item record, an ItemName and Valid pair for
 * flag updates, and list wrappers for batch calls.
 */
using System;
using System.Collections.Generic;

namespace VeldeVo.ZL.Objects.ProtoObject
{
    public class AutoScanStoreDto
    {
        public Guid Id { get; set; }
        public Guid ItemName { get; set; }
        public int ItemSort { get; set; }
        public string KeyWords { get; set; }
        public string PositionExt { get; set; }
        public int ScanType { get; set; }

        public bool Valid { get; set; }

        public string UserName { get; set; }
    }

    public class BatchAutoScanStoreDto
    {
        public List<AutoScanStoreDto> AutoScanStoreDtos { get; set; }
    }

    public class UpdateValidDto
    {
        public Guid ItemName { get; set; }
        public bool Valid { get; set; }
    }
    public class BatchUpdateValidDto
    {
        public List<UpdateValidDto> UpdateValidDtos { get; set; }
    }

    public class BatchDeleteIds
    {
        /// <summary>
        /// This is a public field, so it stays null until the caller assigns a list.
        /// </summary>
        public List<Guid> Ids;
    }
}
