/*
 * Carries the outcome of an Ajax call as a result type, a message and an optional data object. All
 * constructors end in the three-argument one. The parameterless form therefore gives an Error
 * result with null content and null data. Successed and Error look only at Type, and Success
 * builds a Success result with empty content.
 */
using System;

namespace VeldeVo.ZL.Objects.ProtoObject.ResultDto
{
    /// <summary>
    /// Ajax操作返回结果
    /// </summary>
    public class AjaxResult
    {
        #region Constructors

        public AjaxResult()
            : this(null, AjaxResultType.Error)
        {
        }

        /// <summary>
        /// The arguments are reordered into the (content, data, type) constructor, so passing only
        /// content still gives an Error result.
        /// </summary>
        public AjaxResult(string content, AjaxResultType type = AjaxResultType.Error, object data = null)
            : this(content, data, type)
        {
        }

        public AjaxResult(string content, object data, AjaxResultType type = AjaxResultType.Error)
        {
            Type = type;
            Content = content;
            Data = data;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Ajax结果类型
        /// </summary>
        public AjaxResultType Type { get; set; }

        /// <summary>
        /// 消息内容
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// 结果对象
        /// </summary>
        public object Data { get; set; }

        #endregion Properties

        #region Methods

        public bool Successed() { return Type == AjaxResultType.Success; }

        public bool Error() { return Type == AjaxResultType.Error; }


        public static AjaxResult Success(object data)
        {
            return new AjaxResult("", AjaxResultType.Success, data);
        }

        #endregion Methods
    }
}
