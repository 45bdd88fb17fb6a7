/*
 * Request data pairing an integer PackId with a SearchText string; no logic.
 */
using VeldeVo.ZL.Objects.Enu;

namespace VeldeVo.ZL.Objects.ProtoObject
{
    /// <summary>
    /// 简写编码查询
    /// </summary>
    public sealed class SearchRequest
    {
        public int PackId { set; get; }

        public string SearchText { set; get; }
    }
}
