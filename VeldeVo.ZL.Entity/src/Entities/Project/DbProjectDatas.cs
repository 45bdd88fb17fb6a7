/*
 * Maps one project data record onto the DbProjectDatas table, with the string key type supplied by
 * EntityBase<string>. Names and times are stored as text of up to 255 characters, and paths and
 * spare text up to 2000. DataType and DataUpdateType hold small coded values, the latter a byte
 * with a declared default of 0. The trailing NotMapped properties are not columns. FileName is
 * only an alias of CellPath, so setting either one changes the same stored path.
 */
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VeldeVo.ZL.Entity.Entities.Project
{
    /// <summary>
    /// 项目资料实体
    /// </summary>
    [Table("DbProjectDatas")]
    public class DbProjectDatas : EntityBase<string>
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public DbProjectDatas()
        {
            // An explicit 0 equals the int default, so a new record stays out of the
            // attach-on-create case unless TraitId is later set to 1.
            this.TraitId = 0;
        }

        /// <summary>
        /// 资料名称
        /// </summary>
        [MaxLength(255)]
        public string DataName { get; set; }

        /// <summary>
        /// 创建者
        /// </summary>
        [MaxLength(255)]
        public string CreateName { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        [MaxLength(255)]
        public string CreatedTime { get; set; }

        /// <summary>
        /// 修改者
        /// </summary>
        [MaxLength(255)]
        public string ModifyName { get; set; }

        /// <summary>
        /// 修改时间
        /// </summary>
        [MaxLength(255)]
        public string ModifyTime { get; set; }

        /// <summary>
        /// 数据附件路径
        /// </summary>
        [MaxLength(2000)]
        public string CellPath { get; set; }

        /// <summary>
        /// 暂时未用
        /// </summary>
        [MaxLength(2000)]
        public string ExplainPath { get; set; }

        /// <summary>
        /// 数据类型[0txt文本,1pdf文本,2word文本,3Excel文本,4地图,5图片,6视频,7文件链接]
        /// </summary>
        public int DataType { get; set; }

        /// <summary>
        /// 文件更新状态[0:最新数据，1:<0.5版，2:0.5-1.0版，3:1.0版上传]
        /// </summary>
        [DefaultValue(0)]
        public byte DataUpdateType { get; set; }

        /// <summary>
        /// 节点ID用于判断交底
        /// </summary>
        [MaxLength(36)]
        public string NodeId { get; set; }

        /// <summary>
        /// 当值为1时在创建物体的时候附加到矩阵里
        /// </summary>
        public int TraitId { get; set; }

        /// <summary>
        /// 暂时未用的文本信息
        /// </summary>
        [MaxLength(2000)]
        public string CellData { get; set; }

        #region 快速新建（ProjectOperation.QuickAddCell/QuickAddCellEx）使用的字段，不保存到数据库
        /// <summary>数据文件名（同 CellPath）</summary>
        [NotMapped] public string FileName { get => CellPath; set => CellPath = value; }
        /// <summary>
        /// NodeGuid is a Guid, unlike the 36-character string NodeId column. Because it and the
        /// fields below are NotMapped, their values live only in memory and are not restored when
        /// the entity is loaded again.
        /// </summary>
        [NotMapped] public global::System.Guid NodeGuid { get; set; }
        [NotMapped] public string PartId { get; set; }
        [NotMapped] public string TemplateId { get; set; }
        [NotMapped] public string TemplatePackGuid { get; set; }
        [NotMapped] public int DataSubType { get; set; }
        [NotMapped] public string Value { get; set; }
        [NotMapped] public string BValue { get; set; }
        [NotMapped] public string Comment { get; set; }
        [NotMapped] public int DataOrder { get; set; }
        [NotMapped] public string TreeId { get; set; }
        /// <summary>
        /// IsMappe, IsFill and CheckFlag start as false, false and 0 until a caller sets them.
        /// </summary>
        [NotMapped] public bool IsMappe { get; set; }
        [NotMapped] public bool IsFill { get; set; }
        [NotMapped] public int CheckFlag { get; set; }
        #endregion
    }
}
