namespace VeldeVo.ZL.Objects.ProtoObject
{
    /// <summary>
    /// 数据搜索分页对象
    /// </summary>
    public class DataSearchPageDto:PageBaseDto
    {
        /// <summary>
        /// 搜索数据对象
        /// </summary>
        public SearchDataDto SearchInfo { get; set; }
    }
}
