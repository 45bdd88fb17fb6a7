using System.Collections.Generic;

namespace VeldeVo.Common.Helper
{
    /// <summary>
    /// 泛型返回对象，为了兼容之前的mJsonResult，特新建本类
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class mJsonResult<T>
    {
        /// <summary>
        /// All members start null or default, and nothing is initialised.
        /// </summary>
        public mJsonResult() { }

        public mJsonResult(string _id, string _text)
        {
            this.id = _id;
            this.text = _text;
        }

        /// <summary>
        /// Gets Total
        /// </summary>
        public int total { get; set; }

        /// <summary>
        /// Gets IsSuccess
        /// </summary>
        public bool success { get; set; }

        /// <summary>
        /// Gets M 消息
        /// </summary>
        public string msg { get; set; }

        /// <summary>
        /// Gets or sets OJ
        /// </summary>
        public T obj { get; set; }

        /// <summary>
        /// Gets D
        /// </summary>
        public List<T> rows { get; set; }

        public string id { get; set; }

        public string text { get; set; }

        public List<mJsonResult> children { get; set; }
    }
}
