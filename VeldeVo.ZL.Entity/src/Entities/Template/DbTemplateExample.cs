using System;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace VeldeVo.ZL.Entity.Entities.Template
{
    /// <summary>
    /// 案例类型模板的数据实体。
    /// </summary>
    [Table("Example")]
    public class DbTemplateExample
        : EntityBase<string>
    {
        /// <summary>
        /// 案例详细介绍文件路径。
        /// </summary>
        [MaxLength(500)]
        public string ExamplePath { get; set; }

        /// <summary>
        /// 案例模板的排序序列。
        /// </summary>
        public int OrderId { get; set; }

        /// <summary>
        /// 案例模板的分类编码。
        /// </summary>
        public int TypeId { get; set; }

        /// <summary>
        /// 案例名称。
        /// </summary>
        public string ExampleName { get; set; }

        /// <summary>
        /// 记录该案例模板的创建人。
        /// </summary>
        [MaxLength(50)]
        public string CreateUser { get; set; }

        /// <summary>
        /// 记录该案例模板的创建时间。
        /// </summary>
        public DateTime? CreateTime { get; set; }

        /// <summary>
        /// 记录该案例模板的修改人。
        /// </summary>
        [MaxLength(50)]
        public string ModifyUser { get; set; }

        /// <summary>
        /// 记录该案例模板的最后修改时间。
        /// </summary>
        public DateTime? LastModifyTime { get; set; }

        /// <summary>
        /// 保存模板的类型信息。
        /// </summary>
        private bool _isSystemTemplate;

        /// <summary>
        /// 确定模板类型是系统预置模板还是用户模板。
        /// </summary>
        public bool IsSysTemplate()
        {
            // The flag belongs to this instance and starts as false until SetSysTempalte sets it.
            return _isSystemTemplate;
        }

        /// <summary>
        /// 设置模板数据类型的。
        /// </summary>
        /// <param name="isSystemTemplate">系统预置模板为true;否则为false。</param>
        public void SetSysTempalte(bool isSystemTemplate)
        {
            // Writing here changes the answer of IsSysTemplate for this instance only. Entity
            // Framework does not map fields, so this value is never saved to or loaded from the
            // Example table.
            _isSystemTemplate = isSystemTemplate;
        }
    }
}
