/*
 * Maps rows of the SoftInfo table to string Key and Value pairs, on an EntityBase with an int type
 * argument.
 */
using System.ComponentModel.DataAnnotations.Schema;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
namespace VeldeVo.ZL.Entity.Entities.System
{
    /// <summary>
    /// 软件基础信息表
    /// </summary>
    [Table("SoftInfo")]
    public class DbSystemSoftInfo: EntityBase<int>
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
