using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
namespace VeldeVo.ZL.Entity.Entities.Template
{
    /// <summary>
    /// 数据资源模板实体对象
    /// </summary>
    [Table("Datas")]
    public class DbTemplateDatas : EntityBase<string>
    {
        /// <summary>
        /// 数据资源名称
        /// </summary>
        public string DataName { get; set; }

        /// <summary>
        /// 创建人姓名
        /// </summary>
        [MaxLength(50)]
        public string CreateName { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreatedTime { get; set; }

        /// <summary>
        /// 修改人姓名
        /// </summary>
        [MaxLength(50)]
        public string ModifyName { get; set; }

        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime? ModifyTime { get; set; }

        /// <summary>
        /// 数据资源库的文件所存储的路径
        /// </summary>
        public string CellPath { get; set; }

        /// <summary>
        /// 说明文档资源库的文件所存储的路径
        /// </summary>
        public string ExplainPath { get; set; }

        /// <summary>
        /// 数据资源的类型（用代码表示）
        /// </summary>
        public int DataType { get; set; }

        /// <summary>
        /// 数据特征（用代码表示）
        /// </summary>
        public int TraitId { get; set; }
    }
}
