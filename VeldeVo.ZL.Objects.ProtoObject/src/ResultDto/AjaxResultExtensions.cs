/*
 * Turns an OperationResult into an AjaxResult and maps its result type onto the coarser
 * AjaxResultType. ToAjaxResult depends on the two enum helpers here. ToDescription supplies a
 * fallback message from the enum member's Description attribute. ToAjaxResultType picks the Ajax
 * type.
 */
using System.ComponentModel;
using System.Reflection;
using System;

namespace VeldeVo.ZL.Objects.ProtoObject.ResultDto
{
    public static class AjaxResultExtensions
    {
        /// <summary>
        /// 操作结果转换为Ajax返回结果
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public static AjaxResult ToAjaxResult(this OperationResult result)
        {
            // Only a null Message falls back to the description, so an empty Message is kept as it
            // is. A member without a Description attribute gives an empty string.
            string message = result.Message ?? result.ResultType.ToDescription();
            AjaxResultType type = result.ResultType.ToAjaxResultType();

            return new AjaxResult(message, type, result.Data);
        }

        public static AjaxResultType ToAjaxResultType(this OperationResultType resultType)
        {
            switch (resultType)
            {
                // NoChanged becomes Info and Success stays Success. Every other value becomes
                // Error.
                case OperationResultType.NoChanged:
                    return AjaxResultType.Info;
                case OperationResultType.Success:
                    return AjaxResultType.Success;
                default:
                    return AjaxResultType.Error;
            }
        }

        public static string ToDescription(this Enum value)
        {
            var type = value.GetType();
            // Enum.GetName returns null when the value is not a named member, such as a combined
            // flags value. GetField then gets null and throws, so the value must be a declared
            // member.
            var desc = Attribute.GetCustomAttribute(type.GetField(Enum.GetName(type, value)), typeof(DescriptionAttribute)) as DescriptionAttribute;
            return desc == null ? string.Empty : desc.Description;
        }

        public static bool IsError(this OperationResultType resultType)
        {
            // Only QueryNull, ParameterError and Error return true here. Success, NoChanged and
            // all other values return false.
            return resultType == OperationResultType.QueryNull || resultType == OperationResultType.ParameterError || resultType == OperationResultType.Error;
        }
    }
}
