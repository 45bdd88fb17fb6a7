using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;

namespace VeldeVo.ZL.CloudService.Model.TableEntity
{
    /// <summary>
    /// Carries a building-structure record together with the OptType and MoveOper fields that every
    /// ITableEntity in this namespace adds. OptType and MoveOper are plain ints, so any value
    /// passes and their meaning is set by the code that reads them.
    /// </summary>
    public class TableEntityBuildingStruct : DbProjectBuildingStruct, ITableEntity
    {
        /// <summary>
        /// 操作类型
        /// </summary>
        public int OptType { get; set; }

        /// <summary>
        /// 是否移动数据
        /// </summary>
        public int MoveOper { get; set; }
    }

    /// <summary>
    /// Same two sync fields, added to a company item record.
    /// </summary>
    public class TableEntityComanyItem : DbProjectComanyItem, ITableEntity
    {
        /// <summary>
        /// 操作类型
        /// </summary>
        public int OptType { get; set; }

        /// <summary>
        /// 是否移动数据
        /// </summary>
        public int MoveOper { get; set; }
    }

    /// <summary>
    /// Same two sync fields, added to a company record.
    /// </summary>
    public class TableEntityCompanies : DbProjectCompanies, ITableEntity
    {
        /// <summary>
        /// 操作类型
        /// </summary>
        public int OptType { get; set; }

        /// <summary>
        /// 是否移动数据
        /// </summary>
        public int MoveOper { get; set; }
    }

    /// <summary>
    /// Same two sync fields on an attachment record. The attached file's size, checksum, bucket and
    /// key travel separately in TableEntityFile.
    /// </summary>
    public class TableEntityDataAttach : DbProjectDataAttach, ITableEntity
    {
        /// <summary>
        /// 操作类型
        /// </summary>
        public int OptType { get; set; }

        /// <summary>
        /// 是否移动数据
        /// </summary>
        public int MoveOper { get; set; }
    }

    /// <summary>
    /// Same two sync fields, added to a project data record.
    /// </summary>
    public class TableEntityDatas : DbProjectDatas, ITableEntity
    {
        /// <summary>
        /// 操作类型
        /// </summary>
        public int OptType { get; set; }

        /// <summary>
        /// 是否移动数据
        /// </summary>
        public int MoveOper { get; set; }
    }

    /// <summary>
    /// Same two sync fields, added to a data sample type record.
    /// </summary>
    public class TableEntityDataSampType : DbProjectDataSampType, ITableEntity
    {
        /// <summary>
        /// 操作类型
        /// </summary>
        public int OptType { get; set; }

        /// <summary>
        /// 是否移动数据
        /// </summary>
        public int MoveOper { get; set; }
    }

    /// <summary>
    /// Carries no table columns beyond the EntityBase string key, so a delete travels as just an id
    /// plus the two sync fields.
    /// </summary>
    public class TableEntityDelete : EntityBase<string>, ITableEntity
    {
        /// <summary>
        /// 操作类型
        /// </summary>
        public int OptType { get; set; }

        /// <summary>
        /// 是否移动数据
        /// </summary>
        public int MoveOper { get; set; }
    }

    /// <summary>
    /// Describes one stored file. fileBuket and fileKey together locate the object in the cloud
    /// store. md5 and fileSize are kept beside them, and long allows sizes beyond 2 GB.
    /// </summary>
    public class TableEntityFile : EntityBase<string>, ITableEntity
    {
        /// <summary>
        /// 操作类型
        /// </summary>
        public int OptType { get; set; }

        /// <summary>
        /// 是否移动数据
        /// </summary>
        public int MoveOper { get; set; }

        /// <summary>
        /// 本地文件id
        /// </summary>
        public string localFileId { get; set; }

        /// <summary>
        /// 文件UUID
        /// </summary>
        public string fileUuid { get; set; }

        /// <summary>
        /// 文件大小
        /// </summary>
        public long fileSize { get; set; }

        /// <summary>
        /// 文件Md5
        /// </summary>
        public string md5 { get; set; }

        /// <summary>
        /// 存储空间
        /// </summary>
        public string fileBuket { get; set; }

        /// <summary>
        /// 存储空间中文件的key
        /// </summary>
        public string fileKey { get; set; }

        /// <summary>
        /// 文件类型
        /// </summary>
        public int fileType { get; set; }

    }

    /// <summary>
    /// Same two sync fields, added to an info store record.
    /// </summary>
    public class TableEntityInfoStore : DbProjectInfoStore, ITableEntity
    {
        /// <summary>
        /// 操作类型
        /// </summary>
        public int OptType { get; set; }

        /// <summary>
        /// 是否移动数据
        /// </summary>
        public int MoveOper { get; set; }
    }

    /// <summary>
    /// Same two sync fields, added to a pack info record.
    /// </summary>
    public class TableEntityPackInfo : DbProjectPackInfo, ITableEntity
    {
        /// <summary>
        /// 操作类型
        /// </summary>
        public int OptType { get; set; }

        /// <summary>
        /// 是否移动数据
        /// </summary>
        public int MoveOper { get; set; }
    }

    /// <summary>
    /// Same two sync fields, added to a pre-info store record.
    /// </summary>
    public class TableEntityPreInfoStore : DbProjectPreInfoStore, ITableEntity
    {
        /// <summary>
        /// 操作类型
        /// </summary>
        public int OptType { get; set; }

        /// <summary>
        /// 是否移动数据
        /// </summary>
        public int MoveOper { get; set; }
    }

    /// <summary>
    /// Same two sync fields, added to a project tree node.
    /// </summary>
    public class TableEntityProjectTree : DbProjectProjectTree, ITableEntity
    {
        /// <summary>
        /// 操作类型
        /// </summary>
        public int OptType { get; set; }

        /// <summary>
        /// 是否移动数据
        /// </summary>
        public int MoveOper { get; set; }
    }

    /// <summary>
    /// Same two sync fields, added to a template pack record.
    /// </summary>
    public class TableEntityTemplatePacks : DbProjectTemplatePacks, ITableEntity
    {
        /// <summary>
        /// 操作类型
        /// </summary>
        public int OptType { get; set; }

        /// <summary>
        /// 是否移动数据
        /// </summary>
        public int MoveOper { get; set; }
    }

    /// <summary>
    /// Same two sync fields, added to a nodes record.
    /// </summary>
    public class TableEntityNodes : DbProjectNodes, ITableEntity
    {
        /// <summary>
        /// 操作类型
        /// </summary>
        public int OptType { get; set; }

        /// <summary>
        /// 是否移动数据
        /// </summary>
        public int MoveOper { get; set; }
    }

    /// <summary>
    /// Same two sync fields, added to an architecture catalog record.
    /// </summary>
    public class TableEntityArchitectureCatalog : DbProjectArchitectureCatalog, ITableEntity
    {
        /// <summary>
        /// 操作类型
        /// </summary>
        public int OptType { get; set; }

        /// <summary>
        /// 是否移动数据
        /// </summary>
        public int MoveOper { get; set; }
    }

    /// <summary>
    /// Same two sync fields, added to an architecture parts record.
    /// </summary>
    public class TableEntityArchitectureParts : DbProjectArchitectureParts, ITableEntity
    {
        /// <summary>
        /// 操作类型
        /// </summary>
        public int OptType { get; set; }

        /// <summary>
        /// 是否移动数据
        /// </summary>
        public int MoveOper { get; set; }
    }

    /// <summary>
    /// A synced row of any table, seen only through its id and the two sync fields.
    /// </summary>
    public abstract class TableEntityBase : EntityBase<string>, ITableEntity
    {
        public int OptType { get; set; }

        public int MoveOper { get; set; }
    }
}
