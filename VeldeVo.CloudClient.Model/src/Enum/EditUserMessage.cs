using System;
using System.ComponentModel;

namespace VeldeVo.CloudClient.Model.Enum
{
    /// <summary>
    /// The Description text is the message shown for each case; values count up from 1, ConfirmPasswdIsNull
    /// is 6 and PasswdNotMatch is explicitly 4, so SoftPowerIsNull is 5.
    /// </summary>
    public enum EditUserMessage
    {
        /// <summary>
        /// 姓名不能为空
        /// </summary>
        [Description("姓名不能为空")]
        UserTrueNameIsNull = 1,

        /// <summary>
        /// 账号不能为空
        /// </summary>
        [Description("账号不能为空")]
        UserAccountIsNull,

        /// <summary>
        /// 密码不能为空
        /// </summary>
        [Description("密码不能为空")]
        PasswdIsNull,

        /// <summary>
        /// 确认密码不能为空
        /// </summary>
        [Description("确认密码不能为空")]
        ConfirmPasswdIsNull = 6,

        /// <summary>
        /// 密码不一致
        /// </summary>
        [Description("密码不匹配")]
        PasswdNotMatch = 4,

        /// <summary>
        /// 用户权限不能为空
        /// </summary>
        [Description("用户最少应有一项权限")]
        SoftPowerIsNull
    }

}
