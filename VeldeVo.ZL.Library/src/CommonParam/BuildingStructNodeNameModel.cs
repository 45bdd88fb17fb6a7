namespace VeldeVo.ZL.Library.CommonParam
{
    /// <summary>
    /// 结构节点（分区、子分部、子分项、子工序）的名称和编号
    /// </summary>
    public class BuildingStructNodeNameModel
    {
        public string Section { get; set; }

        public string SubSection { get; set; }

        public string Subentry { get; set; }

        public string SubentryPart { get; set; }

        public string SectionNumber { get; set; }

        public string SubSectionNumber { get; set; }

        public string SubentryNumber { get; set; }

        public string SubentryPartNumber { get; set; }
    }
}
