/*
 * Defines an Entity Framework entity holding a report's name, pack GUID string, order number and
 * default flag.
 */
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity.Spatial;

namespace VeldeVo.ZL.Entity.Entities.Template
{
    /// <summary>
    /// Entity Framework maps this class to the ReportManagement table, not one named after the
    /// class.
    /// </summary>
    [global::System.ComponentModel.DataAnnotations.Schema.Table("ReportManagement")]
    public class DbTemplateReportManagement : EntityBase<string>
    {
        public string Name { get; set; }

        public string PackGuid { get; set; }

        public int OrderId { get; set; }

        public bool IsDefault { get; set; }
    }
}
