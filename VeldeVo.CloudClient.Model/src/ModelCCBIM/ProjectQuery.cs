namespace VeldeVo.CloudClient.Model.ModelCCBIM
{
    /// <summary>
    /// 项目列表查询条件（分页）
    /// </summary>
    public class ProjectQuery
    {
        public int? pageSize { get; set; }
        public int? currentPage { get; set; }
        public int? coId { get; set; }
        public int? projectType { get; set; }
        public int? deadLineStatus { get; set; }
        public string searchName { get; set; }
    }
}
