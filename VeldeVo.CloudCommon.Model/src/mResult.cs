using System;
using System.Collections.Generic;

namespace VeldeVo.CloudCommon.Model
{
    /// <summary>
    /// 服务端统一返回结果：单个结果放Item，列表放Items
    /// </summary>
    [Serializable]
    public class mResult<T>
    {
        public bool Success { get; set; }

        public eResultCode Code { get; set; }

        public string Msg { get; set; }

        public T Item { get; set; }

        public List<T> Items { get; set; }

        public int TotalCount { get; set; }
    }
}
