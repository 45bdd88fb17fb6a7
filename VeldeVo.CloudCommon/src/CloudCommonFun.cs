/*
 * Static helpers that turn Model.OperateResult codes into display text and shape message text.
 * OperateResultDescription finds a code's Description attribute by reflection, and the
 * two-argument overload appends a detail after a colon. OperateMassageContent breaks a message
 * into fixed-width lines, and GetDllPath reports the folder of the assembly that holds this code.
 */
using System.ComponentModel;
using System.Reflection;
using VeldeVo.CloudCommon.Model;

namespace VeldeVo.CloudCommon
{
    public static  class CloudCommonFun
    {
        /// <summary>
        /// 界面按名称判断的操作结果（取值同Model.OperateResult）
        /// </summary>
        public enum OperateResult
        {
            /// <summary>
            /// Shares its number with Model.OperateResult.NotEnoughSpace, so casting between the
            /// two enums keeps the same value.
            /// </summary>
            文件大小超限制 = Model.OperateResult.NotEnoughSpace
        }

        /// <summary>
        /// 获得当前DLL文件所在路径
        /// </summary>
        /// <returns></returns>
        public static string GetDllPath()
        {
            // GetExecutingAssembly is this library, not the host program; when GetDirectoryName
            // returns null, as for a root path, the result is an empty string.
            return System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) ?? string.Empty;
        }

        /// <summary>
        /// 得到操作结果定义描述，即操作结果枚举成员上的Description特性文本
        /// </summary>
        /// <param name="operateResult">操作结果枚举</param>
        /// <returns>返回</returns>
        public static string OperateResultDescription(this int operateResult)
        {
            // Each public static field of an enum is one of its members; the unboxing cast below
            // expects the enum's underlying type to be int.
            FieldInfo[] fs = typeof(Model.OperateResult).GetFields(BindingFlags.Static | BindingFlags.Public);
            foreach (FieldInfo f in fs)
            {
                if ((int)f.GetValue(null) == operateResult)
                {
                    // The first DescriptionAttribute on the first matching member wins; a matching
                    // member without one lets the scan go on to later members that share its
                    // value.
                    foreach (object id in f.GetCustomAttributes(false))
                    {
                        if (id is DescriptionAttribute)
                        {
                            return ((DescriptionAttribute)id).Description;
                        }
                    }
                }
            }
            // Returned when no member has this value, or when no matching member carries a
            // Description.
            return "未知";
        }
        /// <summary>
        /// 得到操作结果定义描述，并在其后附加“:detail”
        /// </summary>
        /// <param name="operateResult">操作结果枚举</param>
        /// <param name="detail">错误详情</param>
        /// <returns>操作结果类型的详细描述</returns>
        public static string OperateResultDescription(int operateResult, string detail)
        {
            // Example: a code whose description is D with detail x gives D:x, and an unknown code
            // puts the fallback text before the colon.
            return OperateResultDescription(operateResult) + ":" + detail;
        }
        /// <summary>
        /// 调整消息内容的显示长度，以在消息提示框中正常的显示消息内容
        /// </summary>
        /// <param name="messageContent">消息内容</param>
        /// <param name="length">消息内容显示长度</param>
        /// <returns>显示的消息内容</returns>
        public static string OperateMassageContent(string messageContent, int length)
        {
            // Each pass cuts off length characters and puts a newline in front of them, so the
            // result always starts with a line break. Example: abcdefg with length 3 gives newline
            // abc, newline def, newline g.
            var hasMore = true;
            var sourceContent = messageContent;
            string disstr = string.Empty;
            while (hasMore)
            {
                if (sourceContent.Length > length)
                {
                    var str = sourceContent.Substring(0, length);
                    disstr = disstr + System.Environment.NewLine + str;
                    sourceContent = sourceContent.Substring(length, sourceContent.Length - length);
                    hasMore = true;
                }
                else
                {
                    // The last chunk, at most length characters, ends the loop; an empty message
                    // yields a single newline.
                    disstr = disstr + System.Environment.NewLine + sourceContent;
                    hasMore = false;
                }
            }
            return disstr;
        }
    }
}
