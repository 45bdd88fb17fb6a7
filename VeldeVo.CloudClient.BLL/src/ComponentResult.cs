/*
 * Response shapes read back from the server: ComponentResult holds one item in result, while
 * ComponentResults wraps a sequence under result.jsons.
 */
using System.Collections.Generic;

namespace VeldeVo.CloudClient.BLL
{
    /// <summary>
    /// response 返回值 单数据
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ComponentResult<T>
    {
        public string errorCode { get; set; }
        public string errorMsg { get; set; }



        public string msg { get; set; }

        public T result { get; set; }

        /// <summary>
        /// success is kept as text rather than a bool, so callers compare its string value.
        /// </summary>
        public string success { get; set; }
    }

    /// <summary>
    /// response 返回值 多数据
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ComponentResults<T>
    {
        public string errorCode { get; set; }
        public string errorMsg { get; set; }



        public string msg { get; set; }

        public ComponentResultresult<T> result { get; set; }

        public string success { get; set; }

        /// <summary>
        /// Its type parameter t is separate from the outer T; the result property binds it to T.
        /// </summary>
        public class ComponentResultresult<t>
        {
            public IEnumerable<t> jsons { get; set; }

        }
    }
}
