namespace VeldeVo.CloudClient.Model.ModelCCBIM
{
    /// <summary>
    /// 团队
    /// </summary>
    public class Company_CCBIM
    {
        /// <summary>
        /// 团队Id
        /// </summary>
        public int? coId { get; set; }

        /// <summary>
        /// 团队名称
        /// </summary>
        public string coName { get; set; }
    }
}
