using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
using System.ComponentModel.DataAnnotations.Schema;

namespace VeldeVo.ZL.Entity.Entities.System
{
    /// <summary>
    /// Tb_CompanyItems
    /// </summary>
    [Table("CompanyItems")]
    public class DbSystemCompanyItem : EntityBase<string>
    {
        /// <summary>
        /// Name
        /// </summary>		
        public string Name { get; set; }
        /// <summary>
        /// CompanyId
        /// </summary>		
        public int CompanyId { get; set; }
        /// <summary>
        /// Content
        /// </summary>		
        public string Content { get; set; }
        /// <summary>
        /// RefrenceId
        /// </summary>		
        public string RefrenceId { get; set; }
    }
}
