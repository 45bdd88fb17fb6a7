/*
 * TampPackDetialDto inherits Id and PackName from TampPackBaseDto and adds area, spec and soft
 * names, version and status.
 */
using VeldeVo.ZL.Objects.Enu;
using System;

namespace VeldeVo.ZL.Objects.ProtoObject
{
    public class TampPackBaseDto
    {
        public int Id { set; get; }

        public string PackName { set; get; }
    }

    /// <summary>
    /// 粗略模板信息
    /// </summary>
    public class TampPackDetialDto : TampPackBaseDto
    {
        public string AreaName { set; get; }

        public string SpecName { set; get; }

        public string SoftName { set; get; }

        public int PackVersion { set; get; }

        /// <summary>
        /// A Guid identity, kept apart from the integer Id inherited from the base.
        /// </summary>
        public Guid PackGuid { set; get; }

        public int PackStatus { set; get; }
    }
}
