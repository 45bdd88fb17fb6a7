/*
 * Integer result codes for file operations, each with a Description attribute holding display
 * text; 0 means success and 65535 an unknown failure.
 */
using System.ComponentModel;

namespace VeldeVo.Common
{
    public class CommonOperateResult
    {
        [Description("操作成功")]
        public const int Succeed = 0;
        [Description("文件不存在")]
        public const int FileNotExits = 51;
        [Description("文件正被占用")]
        public const int FileInUse = 52;
        [Description("不正确的Md5值")]
        public const int InvalidFileMd5 = 53;

        [Description("未知异常")]
        public const int Unknown = 65535;
    }
}
