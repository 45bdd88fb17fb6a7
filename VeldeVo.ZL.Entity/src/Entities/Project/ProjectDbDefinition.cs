/*
 * Defines the shapes of a project directory tree and its sync bookkeeping. Three Entity Framework
 * table entities (ProjectTree, DbProjectSyncData, TemplatePacks) are mapped with Table attributes
 * on a string-keyed generic base, and two plain node classes have no Table attribute or base
 * class. The tree is stored as flat rows linked by NodeId and ParentId and ordered by OrderId, so
 * callers rebuild the hierarchy by matching each ParentId to another row's NodeId. NotMapped
 * members carry transient values for sync or quick-create work and are not written to the table.
 * The only logic is the PackId and lowercase aliases and the computed IsGroup flag.
 */
using System;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VeldeVo.ZL.Entity.Entities.Project
{
    /// <summary>
    /// 项目目录树
    /// </summary>
    [Table("ProjectTree")]
    public class DbProjectProjectTree : VeldeVo.ZL.Entity.EntityFrameworkBase.Entity.EntityBase<String>
    {
        /// <summary>
        /// 同步来源工程Id（同步工程时使用，不保存到数据库）
        /// </summary>
        [NotMapped]
        public string ScrProjectId { get; set; }

        /// <summary>
        /// 同步工程使用的模板Id（不保存到数据库）
        /// </summary>
        [NotMapped]
        public string TemplateId { get; set; }

        /// <summary>
        /// 节点Id
        /// </summary>
        [MaxLength(36)]
        public string NodeId
        {
            // NoInlining stops the JIT from inlining this accessor into callers; the same pair
            // recurs on the auto-properties below and changes only how calls are compiled, never
            // what is stored. The 36-character limit fits a hyphenated Guid string, which is
            // exactly 36 characters.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// 父级节点Id
        /// </summary>
        [MaxLength(36)]
        public string ParentId
        {
            // Uses the same 36-character limit as NodeId because it holds another node's Id, which
            // is what links these flat rows into a tree.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// 排序Id
        /// </summary>
        public int OrderId
        {
            // Sibling order comes from this value; nothing here enforces uniqueness or a range, so
            // equal values leave their relative order to the query.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// 类型Id =0目录 =1叶子节点
        /// </summary>
        public short TypeId
        {
            // Declared short, unlike the int TypeId on the node classes below, which uses a
            // different code set (0 to 3); values outside 0 and 1 are not rejected.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// 项目类型 -1未知,1-市政，2-交通 3-水利 4-园林 5-建筑，6-景观，7-绿化
        /// </summary>
        public int ProjectType
        {
            // Any int is accepted; -1 is the documented "unknown" code, so code that reads it
            // should handle that value and not only 1 to 7.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// 目录类型 =0 预算表文档 =1电子文档 =2勘察设计图纸
        /// </summary>
        public int StructType
        {
            // Plain int code with no enum, so callers must use the 0, 1 and 2 meanings listed
            // above consistently.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// 名称
        /// </summary>
        [MaxLength(500)]
        public string ProjectName
        {
            // With Entity Framework, MaxLength sizes the column and feeds validation; it does not
            // truncate, so a 501-character name fails rather than being cut.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// 是否已同步
        /// </summary>
        public bool IsSync
        {
            // Unlike ScrProjectId and TemplateId above, this flag is mapped, so sync state
            // survives a save while the sync source and template do not.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
    }
    /// <summary>
    /// 同步数据
    /// </summary>
    [Table("DbProjectSyncData")]
    public class DbProjectSyncData : VeldeVo.ZL.Entity.EntityFrameworkBase.Entity.EntityBase<String>
    {
        /// <summary>
        /// 节点Id
        /// </summary>
        [MaxLength(36)]
        public string NodeId
        {
            // Same 36-character limit as ProjectTree.NodeId, so a sync record can carry a tree
            // node's Id unchanged.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// 表名
        /// </summary>
        [MaxLength(255)]
        public string TableName
        {
            // Holds a table name as plain text up to 255 characters; nothing here checks that the
            // table exists.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// 操作类型
        /// </summary>
        public int OptType
        {
            // Operation kind as a bare int; no codes are defined in this class, so every writer
            // and reader must agree on them.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// 移动节点时判断源节点状态或目标节点的状态
        /// </summary>
        public int MoveOper
        {
            // Int state code used when a node is moved; like OptType, its values are not
            // constrained here.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
    }
    /// <summary>
    /// 模板包表
    /// </summary>
    [Table("TemplatePacks")]
    public class DbProjectTemplatePacks : VeldeVo.ZL.Entity.EntityFrameworkBase.Entity.EntityBase<String>
    {
        /// <summary>模板包Id：节点的 PackId 存的是模板包Guid（同 PackGuid）；与后两项同为快速新建使用，不保存到数据库</summary>
        [NotMapped] public string PackId { get => PackGuid; set => PackGuid = value; }
        /// <summary>
        /// Transient here, whereas DbProjectProjectTree.IsSync is stored: the same name has a
        /// different lifetime on each class.
        /// </summary>
        [NotMapped] public bool IsSync { get; set; }
        /// <summary>
        /// Transient flag for quick creation; it is never written to the TemplatePacks table.
        /// </summary>
        [NotMapped] public bool IsAddLockPrivilege { get; set; }

        /// <summary>
        /// 是否受保护（受保护的模板包不随删除操作删除）
        /// </summary>
        public bool Protect { get; set; }

        /// <summary>
        /// 模板包Guid
        /// </summary>
        [MaxLength(36)]
        public string PackGuid
        {
            // Backing value for the NotMapped PackId alias: setting PackId = "p1" sets PackGuid to
            // "p1", and the reverse also holds, so the two can never differ.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// 模板包中文名称
        /// </summary>
        [MaxLength(500)]
        public string PackName
        {
            // Display name up to 500 characters, matching the ProjectName limit on the tree
            // entity.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// 软件Id
        /// </summary>
        public int SoftId
        {
            // Integer id with no range or enum shown; zero is a valid stored value.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// 模板包省份
        /// </summary>
        [MaxLength(255)]
        public string AreaName
        {
            // Province text, up to 255 characters.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// 专业划分
        /// </summary>
        [MaxLength(255)]
        public string SpecName
        {
            // Specialty text, up to 255 characters.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// 是否默认 
        /// </summary>
        [DefaultValue(false)]
        public bool IsDefault
        {
            // The System.ComponentModel DefaultValue attribute is metadata only and sets nothing;
            // a new instance is false because that is the default for bool.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
    }
    /// <summary>
    /// 左边树节点基本实体，包含分类节点和结构节点
    /// </summary>
    public class DbProjectTreeNodeInfor
    {
        /// <summary>快速新建（ProjectOperation.QuickAddCell/QuickAddCellEx）使用的名称：id 同 NodeId，nodeId 同 Id，pid 同 ParentId</summary>
        public string id => NodeId;
        /// <summary>
        /// The aliases cross over: id returns NodeId, but nodeId returns Id. With Id = "a" and
        /// NodeId = "b", id gives "b" and nodeId gives "a". All three are read-only, so writes must
        /// go to the underlying properties.
        /// </summary>
        public string nodeId => Id;
        public string pid => ParentId;
        /// <summary>
        /// These Guid properties are separate from the string NodeId and ParentId; nothing here
        /// keeps the two forms in step.
        /// </summary>
        public Guid NodeGuid { get; set; }
        public Guid PNodeGuid { get; set; }
        /// <summary>
        /// Times are kept as strings with no format enforced, so comparing or sorting them depends
        /// on how callers write them.
        /// </summary>
        public string XZTime { get; set; }
        public string XGTime { get; set; }

        /// <summary>
        /// 节点Id
        /// </summary>
        public string Id
        {
            // Id and NodeId are two separate strings here; the lowercase aliases above read them
            // crosswise.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// 类型Id 0分类节点 1预算书节点 2勘察设计图节点 3电子文档节点
        /// </summary>
        public int TypeId
        {
            // Int coding 0 to 3, which differs from the short 0 or 1 TypeId on
            // DbProjectProjectTree; converting between them is not a direct copy.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// 数据Id=预算书DocumentId=勘察设计图DwgId=电子文档Id
        /// </summary>
        public string DataId
        {
            // One field holds whichever id fits TypeId, so its meaning depends on TypeId being
            // read with it.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// 节点唯一Id
        /// </summary>
        public string NodeId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// 父级节点Id
        /// </summary>
        public string ParentId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// 排序Id
        /// </summary>
        public int OrderId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// 节点名称
        /// </summary>
        public string NodeName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// 节点路径
        /// </summary>
        public string CellPath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
    }
    /// <summary>
    /// 与树节点关联的数据存储表
    /// 注意：在实体类无法通过键或外键关系进行关联的关系建立类似左表一对多右表的Save方法，所有左右表数据保存动作将在存储过程中完成
    /// </summary>
    public class DbProjectTreeNode
    {
        /// <summary>
        /// 是否为分组节点：没有表格数据为1，否则为0
        /// </summary>
        public int IsGroup
        {
            // Computed on every read. DataId null or "" gives 1. A string equal to
            // Guid.Empty.ToString() also gives 1. Any real Guid string gives 0. The == check is
            // ordinal and case-sensitive, so an uppercase or braced empty-Guid string counts as
            // data and gives 0.
            get { return string.IsNullOrEmpty(DataId) || DataId == Guid.Empty.ToString() ? 1 : 0; }
        }

        /// <summary>
        /// 节点唯一Id
        /// </summary>
        public string NodeId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// 父级节点Id
        /// </summary>
        public string ParentId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// 排序Id
        /// </summary>
        public int OrderId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// 节点名称
        /// </summary>
        public string NodeName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// 节点路径
        /// </summary>
        public string CellPath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// 模板包Guid
        /// </summary>
        public string TemplatePackGuid
        {
            // Pack Guid kept as a string with no length limit here, unlike the 36-character
            // PackGuid column.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// 数据主键Id
        /// </summary>
        public string Id
        {
            // Separate from NodeId; this is the key of the data row, while NodeId identifies the
            // node.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// 节点类型Id
        /// </summary>
        public int TypeId
        {
            // Plain int with no codes defined in this class.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// 节点中数据的原唯一Id，用于查询详细数据
        /// </summary>
        public string DataId
        {
            // The only input to IsGroup, so changing it also changes whether the node counts as a
            // group.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// 数据类型 0
        /// </summary>
        public int DataType
        {
            // Int code whose only documented value is 0.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// 模板Id
        /// </summary>
        public string TemplateId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// 所属项目Id
        /// </summary>
        public string ProjectId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// 是否存在子节点
        /// </summary>
        public bool HasChildren
        {
            // A stored flag set by whoever builds the node; it is not worked out from other nodes'
            // ParentId.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// 是否汇总打印
        /// </summary>
        public bool IsPrint
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// 类型范围框内节点
        /// </summary>
        public string InsideName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// 绑定节点Id
        /// </summary>
        public string BindingNode
        {
            // Holds another node's id as a string; nothing here checks that the node exists.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// 创建时间
        /// </summary>
        public string CreatedDate
        {
            // Creation time kept as a string, like XZTime and XGTime, with no format enforced.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// 节点路径说明
        /// </summary>
        public string ExplainPath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// 是否已经同步
        /// </summary>
        public bool IsSync
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// 数据更新标识Id
        /// </summary>
        public int DataUpdateType
        {
            // Int marker for the kind of data update; its codes are not defined here.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// 是否为人材机表
        /// </summary>
        public int TraitId
        {
            // Declared int although described as a yes/no flag, so callers must agree which
            // numbers mean yes.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// 初始化
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbProjectTreeNode()
        {
        }
    }
}
