namespace VeldeVo.CloudClient.Model.ModelCCBIM
{
    /// <summary>
    /// CCBIM项目表
    /// </summary>
    public class Project_CCBIM
    {
        /// <summary>
        /// 项目Id
        /// </summary>
        public string pjId { get; set; }

        /// <summary>
        /// 项目名称
        /// </summary>
        public string pjName { get; set; }

        /// <summary>
        /// 项目类型
        /// </summary>
        public int? pjType { get; set; }

        /// <summary>
        /// 团队Id
        /// </summary>
        public int? coId { get; set; }

        /// <summary>
        /// 云服务_项目空间Id
        /// </summary>
        public string cId { get; set; }

        /// <summary>
        /// 云服务_项目模块Id
        /// </summary>
        public string mId { get; set; }

        /// <summary>
        /// 项目类型名称
        /// </summary>
        public string categoryName { get; set; }

        /// <summary>
        /// 项目截至日期
        /// </summary>
        public string deadLineStr { get; set; }

        /// <summary>
        /// 项目截至服务时间
        /// </summary>
        public long? deadLine { get; set; }

        /// <summary>
        /// 项目截至服务状态
        /// </summary>
        public int? deadLineStatus { get; set; }


        /// <summary>
        /// 使用过的空间数据(压缩后) 单位 byte
        /// </summary>
        public long? usedSpace { get; set; }

        /// <summary>
        /// 项目总空间(压缩后) 单位 M
        /// </summary>
        public long? allSpace { get; set; }

        /// <summary>
        /// 头像地址
        /// </summary>
        public string pcImageUrl { get; set; }
    }
}
