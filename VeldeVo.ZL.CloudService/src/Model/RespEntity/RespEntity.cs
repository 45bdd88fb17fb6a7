/*
 * Response models: each generic wrapper extends ReqRespRet and adds a content payload, and
 * RepRespGetMemberSpace holds used, free and total space as longs.
 */
using System.Collections.Generic;

namespace VeldeVo.ZL.CloudService.Model.RespEntity
{
    public class RepRespGetMemberSpace
    {
        public long UsedSpace { get; set; }

        public long FreeSpace { get; set; }

        public long TotalSpace { get; set; }
    }

    public class ReqListResp<T> : ReqRespRet
    {
        public List<T> content { get; set; }
    }

    public class ReqStringResp : ReqRespRet
    {
        public string content { get; set; }
    }

    public class ReqRespData<T> : ReqRespRet
    {
        public T Content { get; set; }
    }

    public class ReqResp<T> : ReqRespRet
    {
        /// <summary>
        /// The payload is a ReqRespDataList&lt;T&gt;, not a bare list as in ReqListResp&lt;T&gt;.
        /// </summary>
        public ReqRespDataList<T> content { get; set; }
    }
}
