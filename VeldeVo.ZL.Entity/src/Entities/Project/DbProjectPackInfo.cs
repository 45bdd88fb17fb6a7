/*
 * Maps a template pack record to the PackBaseInfo table with a string key, holding its name, Guid
 * string, version, number code and int and short classification ids.
 */
namespace VeldeVo.ZL.Entity.Entities.Project
{
    using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
    using global::System.Collections.Concurrent;
    using global::System.ComponentModel.DataAnnotations;
    using global::System.ComponentModel.DataAnnotations.Schema;

    [Table("PackBaseInfo")]
    public class DbProjectPackInfo : EntityBase<string>
    {
        [MaxLength(500)]
        public string PackName { get; set; }

        /// <summary>
        /// Up to 36 characters, room for a Guid in its standard hyphenated text form.
        /// </summary>
        [MaxLength(36)]
        public string PackGuid { get; set; }

        public int SpecId { get; set; }

        public int AreaId { get; set; }

        public int SoftId { get; set; }

        public int PackVersion { get; set; }

        [MaxLength(0xff)]
        public string NumberCode { get; set; }

        public short ProjectType { get; set; }

        public short StructType { get; set; }
    }
}
