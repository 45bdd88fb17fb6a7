/*
 * Wraps an operation's outcome as a result type, an optional message and an optional payload,
 * serialized by protobuf-net. Each shorter constructor chains to the three-argument one, so the
 * parameterless one yields Success with null message and data.
 */
using System.ComponentModel;
using ProtoBuf;

namespace VeldeVo.ZL.Objects.ProtoObject
{
    /// <summary>
    /// 操作结果
    /// </summary>
	[ProtoContract]
    public class OperationResult
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public OperationResult()
            : this(OperationResultType.Success)
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public OperationResult(OperationResultType type)
            : this(type, null)
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public OperationResult(OperationResultType type, string message)
            : this(type, message, null)
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public OperationResult(OperationResultType type, string message, object data)
        {
            ResultType = type;
            // Message keeps whatever was passed, null included; the DefaultValue("") attribute
            // does not change what this constructor assigns.
            Message = message;
            // Data is a ProtoMember with DynamicType, so protobuf-net records the runtime type
            // along with the value.
            Data = data;
        }

        /// <summary>
        /// 结果类型
        ///  </summary>
        [ProtoMember(1)]
        public OperationResultType ResultType { get; set; }
		
        /// <summary>
        /// 消息内容
        /// </summary>
        [DefaultValue("")]
        [ProtoMember(2)]
        public string Message { get; set; }
		/// <summary>
		/// 传递数据
		/// </summary>
		[ProtoMember(3, DynamicType = true)]
		[DefaultValue(null)]
        public object Data { get; set; }

    }
}
