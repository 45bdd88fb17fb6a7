using VeldeVo.ZL.Objects.Enu;

namespace VeldeVo.ZL.Objects.ProtoObject
{
    /// <summary>
    /// 搜索结果
    /// </summary>
    public class SearchPackDto
    {
        /// <summary>
        /// 模板名
        /// </summary>
        public string PackName { set; get; }

        /// <summary>
        /// 分类Id
        /// </summary>
        public int AreaId { set; get; }

        /// <summary>
        /// 专业Id
        /// </summary>
        public int SpecId { set; get; }

        /// <summary>
        /// 状态
        /// </summary>
        public int PackStatus { set; get; }
    }
}
